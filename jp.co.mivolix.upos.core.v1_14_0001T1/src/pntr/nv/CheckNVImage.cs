/*
 * Brings the NV image registrations kept for one printer into line with the key codes reported for
 * that printer. GetNVImageSetting gets the shared NVImageControl for the logical name from NVImage
 * and turns the byte key codes into an int array. It compares that array with the stored
 * registrations and deletes registrations by key code according to the comparison result. The
 * control is left in m_nvControl, so AddNVImage works only after GetNVImageSetting has run. The
 * two delete builders only produce byte sequences and change no stored state.
 */
using System.IO;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv
{
    //
    // NVイメージの確認処理
    //

    /// <summary>
    /// NVイメージの確認処理
    /// </summary>
    public class CheckNVImage
    {
        // NVイメージ情報コントローラー
        /// <summary>
        /// NVイメージ情報コントローラー
        /// </summary>
        protected NVImageControl m_nvControl;

        /// <summary>
        /// NVイメージの登録状態を確認し、一致しないキーコードの登録情報を削除します。
        /// </summary>
        /// <param name="strLogicalName">デバイス管理キー</param>
        /// <param name="abyCurrentKeyCode">検索キー</param>
        /// <param name="iLevel">レベル</param>
        /// <returns>空の配列</returns>
        public virtual byte[] GetNVImageSetting(string strLogicalName, byte[] abyCurrentKeyCode, int iLevel)
        {
            // Nothing is ever written into this array, so callers always get zero bytes back; the
            // useful work is the deletions made on the shared control below.
            byte[] abyVal = new byte[0];

            // 管理オブジェクト作成
            m_nvControl = NVImage.GetInstance(strLogicalName, iLevel);

            // KeyCode文字列を検索用のIntArrayへ変換
            int[] aiNewEntry = NVImageControl.ConvertKeyCodeStringToIntArray(new string(CommonConvert.ToCharArray(abyCurrentKeyCode)), false);

            // ブランクキーの存在を設定ファイルから取得した値と比較する
            int iRc = m_nvControl.CompareKeyCode(aiNewEntry, false);

            // 取得失敗したキーコードを取得する
            int[] aiNoMatchKeyCode = m_nvControl.GetFailureKeyCode();

            // 完全一致の場合
            if (iRc == 1)
            {
                // With a full match and no failed key codes, DeleteKeyCode is given -1 in place of
                // a key code; with a failure list, each failed code is deleted one at a time
                // instead.
                if (aiNoMatchKeyCode == null || aiNoMatchKeyCode.Length == 0)
                {
                    // 全削除
                    m_nvControl.DeleteKeyCode(-1);
                }
                else
                {
                    // 該当キー削除
                    for (int i = 0; i < aiNoMatchKeyCode.Length; ++i)
                    {
                        m_nvControl.DeleteKeyCode(aiNoMatchKeyCode[i]);
                    }
                }
            }
            // いずれにも該当しない場合
            else if (iRc == -1)
            {
                // 該当キー削除
                for (int i = 0; i < aiNoMatchKeyCode.Length; ++i)
                {
                    m_nvControl.DeleteKeyCode(aiNoMatchKeyCode[i]);
                }
            }

            // Any comparison result other than 1 or -1 deletes nothing and reaches this return
            // directly.
            return abyVal;
        }

        /// <summary>
        /// NVイメージ定義コマンド生成処理
        /// </summary>
        /// <param name="aiNoMatchKeyCode">キーコードリスト</param> 
        /// <returns>デバイスに送信するコマンド群</returns>
        protected virtual byte[] AddNVImage(int[] aiNoMatchKeyCode)
        {
            // Uses m_nvControl as set by the most recent GetNVImageSetting call, so the commands
            // are built against that printer's registrations.
            return m_nvControl.GetNVCommand(aiNoMatchKeyCode);
        }

        /// <summary>
        /// NVイメージ削除コマンド生成処理
        /// </summary>
        /// <param name="aiNoMatchKeyCode">キーコードリスト</param> 
        /// <returns>デバイスに送信するコマンド群</returns>
        protected virtual byte[] DeleteNVImage(int[] aiNoMatchKeyCode)
        {
            MemoryStream objStream = new MemoryStream();

            // The same seven bytes are written in front of every key code in the output.
            byte[] bySendKeyCode = new byte[] { 0x1d, 0x28, 0x4c, 0x04, 0x00, 0x30, 0x42 };

            byte[] bySendData = new byte[] { 0x00, 0x00 };
            // An empty list gives an empty array; for codes {a, b} the output is the prefix, the
            // device form of a, the prefix again, then the device form of b.
            for (int i = 0; i < aiNoMatchKeyCode.Length; ++i)
            {
                bySendData = CommonConvert.ToByteArray(NVImageControl.ConvertIntToDeviceKeyCode(aiNoMatchKeyCode[i]));

                // コマンド列作成
                try
                {
                    // An IOException is swallowed, so that code's bytes may be missing or only
                    // partly written while the loop goes on with the next code.
                    objStream.Write(bySendKeyCode, 0, bySendKeyCode.Length);
                    objStream.Write(bySendData, 0, bySendData.Length);
                }
                catch (IOException)
                {
                    // 特に何もしない
                }
            }

            return objStream.ToArray();
        }

        /// <summary>
        /// NVイメージ全削除コマンド生成処理
        /// </summary>
        /// <returns>デバイスに送信するコマンド群</returns>
        protected virtual byte[] DeleteAllNVImage()
        {
            // 全削除送信コマンド
            return new byte[] { 0x1d, 0x28, 0x4c, 0x05, 0x00, 0x30, 0x41, 0x43, 0x4c, 0x52 };
        }
    }
}
