using System.Collections;
using opos.process;

namespace jp.co.mivolix.uposcommon.core.v1_11_0003.util
{
    //**********************************************************************
    //ユニコードコンバータ管理クラス
    //
    //説明:ユニコードコンバータクラスを管理する
    //**********************************************************************
    public class UnicodeConvManager
    {
        //コンバータのコレクション
        public static Hashtable m_objConverterObj = Hashtable.Synchronized(new Hashtable());

        //************************************************************************
        //インスタンスを返す
        //
        // 解説：
        //	クラスへのインスタンスを返す
        //
        // 記述例：
        //	GetConverter(strDeviceName)；
        //
        // 注意事項：
        //	なし
        //
        // 引数：
        // strDeviceName	ユニバーサルアドレス
        //
        // 戻り値：
        //	UnicodeToEscPosConverter　	インスタンスクラス
        //************************************************************************
        public static UnicodeToEscPosConverter GetConverter(System.String strDeviceName)
        {
            if (!m_objConverterObj.ContainsKey(strDeviceName))
            {
                //設定したインスタンスを生成
                UnicodeToEscPosConverter objConverter = new UnicodeToEscPosConverter(strDeviceName, null, null);

                //マップに登録する
                m_objConverterObj[strDeviceName] = objConverter;
            }

            //インスタンスを返す
            return (UnicodeToEscPosConverter)m_objConverterObj[strDeviceName];
        }

        //************************************************************************
        //インスタンスを返す
        //
        // 解説：
        //	クラスへのインスタンスを返す
        //
        // 記述例：
        //	GetConverter(strDeviceName, iaUnicodeSupportBlankPage, iaOutOfTargetPage)；
        //
        // 注意事項：
        //	なし
        //
        // 引数：
        // strDeviceName	ユニバーサルアドレス
        //
        // 戻り値：
        //	UnicodeToEscPosConverter　	インスタンスクラス
        //************************************************************************
        public static UnicodeToEscPosConverter GetConverter(System.String strDeviceName, int[] iaUnicodeSupportBlankPage,
            int[] iaOutOfTargetPage)
        {
            if (!m_objConverterObj.ContainsKey(strDeviceName))
            {
                //設定したインスタンスを生成
                UnicodeToEscPosConverter objConverter = new UnicodeToEscPosConverter(strDeviceName, iaUnicodeSupportBlankPage, iaOutOfTargetPage);

                //マップに登録する
                m_objConverterObj[strDeviceName] = objConverter;
            }

            //インスタンスを返す
            return (UnicodeToEscPosConverter)m_objConverterObj[strDeviceName];
        }
    }
}
