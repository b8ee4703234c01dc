// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/image/ImageClassNameStruct.cs: core v1_11_0002 names this type and holds no copy of it.
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
    /// <summary>
    /// イメージ印刷指示クラス名情報構造体
    /// </summary>
    public class ImageClassNameStruct : CommonStruct
    {
        /// <summary>
        /// BitmapPrinter と BitmapConverter が対応するイメージクラスのクラス名で、
        /// ImagePrinter クラスを継承し、イメージ印刷指示のクラスのクラス名
        /// </summary>
        private string m_strPrintBitmapClassName = "";

        /// <summary>
        /// BitmapPrinter と BitmapConverter が対応するイメージクラスのクラス名が
        /// 所属するアセンブリ名
        /// </summary>
        private string m_strPrintBitmapClassAssemName = "";

        /// <summary>
        /// BitmapConverter と BitmapConverter が対応するイメージクラスの
        /// クラス名で、ImageConvertorクラスを継承し、イメージ取得のクラスの
        /// クラス名
        /// </summary>
        private string m_strSetBitmapClassName = "";

        /// <summary>
        /// BitmapConverter と BitmapConverter が対応するイメージクラスの
        /// クラス名が所属するアセンブリ名
        /// </summary>
        private string m_strSetBitmapClassAssemName = "";

        /// <summary>
        /// CommandFactory クラスのクラス名
        /// </summary>
        private string m_strCommandFactoryClassName = "";

        /// <summary>
        /// CommandFactory クラスのクラス名が
        /// 所属するアセンブリ名
        /// </summary>
        private string m_strCommandFactoryClassAssemName = "";

        /// <summary>
        /// CheckImageFile クラスのクラス名
        /// </summary>
        private string m_strCheckImageFileClassName = "";

        /// <summary>
        /// CheckImageFile クラスのクラス名
        /// が所属するアセンブリ名
        /// </summary>
        private string m_strCheckImageFileClassAssemName = "";

        /// <summary>
        /// BitmapPrinter と BitmapConverter が対応するイメージクラスのクラス名で、
        /// ImagePrinter クラスを継承し、イメージ印刷指示のクラスのクラス名 の 取得
        /// </summary>
        /// <returns>
        /// イメージ印刷指示のクラスのクラス名
        /// </returns>
        public virtual string GetPrintBitmapClassName()
        {
            return m_strPrintBitmapClassName;
        }

        /// <summary>
        /// BitmapPrinter と BitmapConverter が対応するイメージクラスのクラス名で、
        /// ImagePrinter クラスを継承し、イメージ印刷指示のクラスのクラス名 の 設定
        /// </summary>
        /// <param name="strClassName">
        /// イメージ印刷指示のクラスのクラス名
        /// </param>
        public virtual void SetPrintBitmapClassName(string strClassName)
        {
            // Null is stored as an empty string, so the getters never return null. The same
            // applies to every setter in this struct.
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strPrintBitmapClassName = strClassName;
        }

        /// <summary>
        ///  BitmapPrinter と BitmapConverter が対応するイメージクラスのクラス名が
        /// 所属するアセンブリ名の取得
        /// </summary>
        /// <returns>
        ///  BitmapPrinter と BitmapConverter が対応するイメージクラスのクラス名が
        /// 所属するアセンブリ名
        /// </returns>
        public virtual string GetPrintBitmapClassAssemName()
        {
            return m_strPrintBitmapClassAssemName;
        }

        /// <summary>
        /// BitmapPrinter と BitmapConverter が対応するイメージクラスのクラス名が
        /// 所属するアセンブリ名の設定
        /// </summary>
        /// <param name="strClassAssemName">
        /// BitmapPrinter と BitmapConverter が対応するイメージクラスのクラス名が
        /// 所属するアセンブリ名
        /// </param>
        public virtual void SetPrintBitmapClassAssemName(string strClassAssemName)
        {
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strPrintBitmapClassAssemName = strClassAssemName;
        }


        /// <summary>
        /// BitmapConverter と BitmapConverter が対応するイメージクラスの
        /// クラス名で、ImageConvertorクラスを継承し、イメージ取得のクラスの
        /// クラス名の取得
        /// </summary>
        /// <returns>
        /// ImageConvertorクラスを継承し、イメージ取得のクラスのクラス名
        /// </returns>
        public virtual string GetSetBitmapClassName()
        {
            return m_strSetBitmapClassName;
        }

        /// <summary>
        ///  BitmapConverter と BitmapConverter が対応するイメージクラスの
        /// クラス名で、ImageConvertorクラスを継承し、イメージ取得のクラスの
        /// クラス名の設定
        /// </summary>
        /// <param name="strClassName">
        /// ImageConvertorクラスを継承し、イメージ取得のクラスのクラス名
        /// </param>
        public virtual void SetSetBitmapClassName(string strClassName)
        {
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strSetBitmapClassName = strClassName;
        }

        /// <summary>
        ///  BitmapConverter と BitmapConverter が対応するイメージクラスの
        /// クラス名が所属するアセンブリ名の取得
        /// </summary>
        /// <returns>
        ///  BitmapConverter と BitmapConverter が対応するイメージクラスの
        /// クラス名が所属するアセンブリ名
        /// </returns>
        public virtual string GetSetBitmapClassAssemName()
        {
            return m_strSetBitmapClassAssemName;
        }

        /// <summary>
        /// BitmapConverter と BitmapConverter が対応するイメージクラスの
        /// クラス名が所属するアセンブリ名の設定
        /// </summary>
        /// <param name="strClassAssemName">
        /// BitmapConverter と BitmapConverter が対応するイメージクラスの
        /// クラス名が所属するアセンブリ名
        /// </param>
        public virtual void SetSetBitmapClassAssemName(string strClassAssemName)
        {
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strSetBitmapClassAssemName = strClassAssemName;
        }

        /// <summary>
        ///  CommandFactory クラスのクラス名の取得
        /// </summary>
        /// <returns>
        ///  CommandFactory クラスのクラス名
        /// </returns>
        public virtual string GetCommandFactoryClassName()
        {
            return m_strCommandFactoryClassName;
        }

        /// <summary>
        /// CommandFactory クラスのクラス名の設定
        /// </summary>
        /// <param name="strClassName">
        ///CommandFactory クラスのクラス名
        /// </param>
        public virtual void SetCommandFactoryClassName(string strClassName)
        {
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strCommandFactoryClassName = strClassName;
        }

        /// <summary>
        ///  CommandFactory クラスのクラス名
        /// が所属するアセンブリ名の取得
        /// </summary>
        /// <returns>
        ///  CommandFactory クラスのクラス名
        /// が所属するアセンブリ名
        /// </returns>
        public virtual string GetCommandFactoryClassAssemName()
        {
            return m_strCommandFactoryClassAssemName;
        }

        /// <summary>
        /// CommandFactory クラスのクラス名
        /// が所属するアセンブリ名の設定
        /// </summary>
        /// <param name="strClassAssemName">
        /// CommandFactory クラスのクラス名
        /// が所属するアセンブリ名
        /// </param>
        public virtual void SetCommandFactoryClassAssemName(string strClassAssemName)
        {
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strCommandFactoryClassAssemName = strClassAssemName;
        }


        /// <summary>
        /// CheckImageFile クラスのクラス名の取得
        /// </summary>
        /// <returns>
        /// CheckImageFile クラスのクラス名
        /// </returns>
        public virtual string GetCheckImageFileClassName()
        {
            return m_strCheckImageFileClassName;
        }

        /// <summary>
        ///  CheckImageFile クラスのクラス名の設定
        /// </summary>
        /// <param name="strClassName">
        /// CheckImageFile クラスのクラス名
        /// </param>
        public virtual void SetCheckImageFileClassName(string strClassName)
        {
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strCheckImageFileClassName = strClassName;
        }

        /// <summary>
        ///  CheckImageFile クラスのクラス名
        /// が所属するアセンブリ名の取得
        /// </summary>
        /// <returns>
        ///  CheckImageFile クラスのクラス名
        /// が所属するアセンブリ名
        /// </returns>
        public virtual string GetCheckImageFileClassAssemName()
        {
            return m_strCheckImageFileClassAssemName;
        }

        /// <summary>
        ///  CheckImageFile クラスのクラス名
        /// が所属するアセンブリ名の設定
        /// </summary>
        /// <param name="strClassAssemName">
        /// CheckImageFile クラスのクラス名
        /// が所属するアセンブリ名
        /// </param>
        public virtual void SetCheckImageFileClassAssemName(string strClassAssemName)
        {
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strCheckImageFileClassAssemName = strClassAssemName;
        }
    }
}
