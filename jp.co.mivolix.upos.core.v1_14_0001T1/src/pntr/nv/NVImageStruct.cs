/*
 * Holds the attributes of one registered image (file name, size, time stamp, width, height,
 * resolution, colour settings, alignment, check sum and key code), each read and written through a
 * get/set pair. The level-based Equals chooses a list of member names and passes it to the
 * inherited two-argument Equals. NVImageControl calls it with its level, clamped to 1 to 3, when
 * looking for an image that is already registered.
 */
using System.Security.Cryptography;
using Microsoft.Win32;
using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv {
    /// <summary>
    /// Defaults are an empty file name and key code 0, both of which
    /// NVImageControl.CheckNVImageStructs rejects, so both must be set before a stored entry passes
    /// validation; m_iUsedColor starts at 1.
    /// </summary>
    public class NVImageStruct : CommonStruct	{
        //---メンバ経歴。
        private string m_strFileName = "";
        //---ライトウェイト検知用kb。
        private int m_iFileSize = 0;
        //---ノーマル時間記録方式チェック。
        private long m_lTimeStamp = 0;
        //---横幅mm単位。
        private int m_iImageWidth = 0;
        //---縦幅mm単位。
        private int m_iImageHeight = 0;
        //---印刷サイズdpi単位。
        private int m_iPrintingDPI = 0;
        //---イメージ追加ペイント。
        private int m_iUsedColor = 1;
        //---減色タイプ構造体ごとに保存（ .netで1bpp定義が無いため）
        private int m_iReducingColorType = 0;
    
        //---画像ロゴ縦方向アライメント位置。
        private int m_iAlignment = 0;
    
        //---エントリ情報。
        private int m_iCheckSum = 0;
        /// <summary>
        /// 0 until NVImageControl.RegistoryFile stamps the key it drew; stored entries must hold 1
        /// to 9025 to pass validation.
        /// </summary>
        private int m_iKeyCode = 0;

        /// <summary>
        /// 構造体の初期化を行います。
        /// </summary>
        public NVImageStruct() {
        }

        /// <summary>
        /// ファイル名を取得します。
        /// </summary>
        public virtual string GetFileName() {
            return m_strFileName;
        }

        /// <summary>
        /// ファイル名を設定します。
        /// </summary>
        public virtual void SetFileName(string strFileName) {
            // NVImageControl treats an empty name as an invalid entry, and GetDeleteImageKeycode
            // matches entries by this name.
            m_strFileName = strFileName;
        }

        /// <summary>
        /// ファイルサイズを取得します。
        /// </summary>
        public virtual int GetFileSize() {
            return m_iFileSize;
        }

        /// <summary>
        /// ファイルサイズを設定します。
        /// </summary>
        public virtual void SetFileSize(int iFileSize) {
            // Must be non-negative for a stored entry to pass validation at levels 2 and 3.
            m_iFileSize = iFileSize;
        }

        /// <summary>
        /// ファイルの更新日時を取得します。
        /// </summary>
        public virtual long GetTimeStamp() {
            return m_lTimeStamp;
        }

        /// <summary>
        /// ファイルの更新日時を設定します。
        /// </summary>
        public virtual void SetTimeStamp(long lTimeStamp) {
            // Must be non-negative for a stored entry to pass validation at level 3.
            m_lTimeStamp = lTimeStamp;
        }

        /// <summary>
        /// 画像ロゴ横方向サイズを取得します。
        /// </summary>
        public virtual int GetImageWidth() {
            return m_iImageWidth;
        }

        /// <summary>
        /// 画像ロゴ横方向サイズを設定します。
        /// </summary>
        public virtual void SetImageWidth(int iImageWidth) {
            m_iImageWidth = iImageWidth;
        }

        /// <summary>
        /// 画像ロゴ縦方向サイズを取得します。
        /// </summary>
        public virtual int GetImageHeight() {
            return m_iImageHeight;
        }

        /// <summary>
        /// 画像ロゴ縦方向サイズを設定します。
        /// </summary>
        public virtual void SetImageHeight(int iImageHeight) {
            m_iImageHeight = iImageHeight;
        }

        /// <summary>
        /// 印刷解像度を取得します。
        /// </summary>
        public virtual int GetPrintingDPI() {
            return m_iPrintingDPI;
        }

        /// <summary>
        /// 印刷解像度を設定します。
        /// </summary>
        public virtual void SetPrintingDPI(int iPrintingDPI) {
            m_iPrintingDPI = iPrintingDPI;
        }

        /// <summary>
        /// 画像ロゴの使用色を取得します。
        /// </summary>
        public virtual int GetUsedColor() {
            return m_iUsedColor;
        }

        /// <summary>
        /// 画像ロゴの使用色を設定します。
        /// </summary>
        public virtual void SetUsedColor(int iUsedColor) {
            m_iUsedColor = iUsedColor;
        }

        /// <summary>
        /// 画像データの減色方式を取得します。
        /// </summary>
        public virtual int GetReducingColorType() {
            return m_iReducingColorType;
        }

        /// <summary>
        /// 画像データの減色方式を設定します。
        /// </summary>
        public virtual void SetReducingColorType(int iReducingColorType ) {
            m_iReducingColorType = iReducingColorType;
        }

        /// <summary>
        /// 印刷時に印刷エリア幅に対する縦列位置アライメントを取得します。
        /// </summary>
        public virtual int GetAlignment() {
              return m_iAlignment;
        }

        /// <summary>
        /// 印刷時に印刷エリア幅に対する縦列位置アライメントを設定します。
        /// </summary>
        public virtual void SetAlignment(int iAlignment) {
            m_iAlignment = iAlignment;
        }

        /// <summary>
        /// 画像ロゴデータのCRC32の値を取得します。
        /// </summary>
        public virtual int GetCheckSum() {
            return m_iCheckSum;
        }

        /// <summary>
        /// 画像ロゴデータのCRC32の値を設定します。
        /// </summary>
        public virtual void SetCheckSum(int iCheckSum) {
            // Compared with the stored entry's value by NVImageControl.GetDeleteImageKeycode,
            // which looks for an entry whose name matches but whose check sum differs.
            m_iCheckSum = iCheckSum;
        }
        
        /// <summary>
        /// 画像ロゴのキーコード情報を取得します。
        /// </summary>
        public virtual int GetKeyCode() {
            return m_iKeyCode;
        }

        /// <summary>
        /// 画像ロゴのキーコード情報を設定します。
        /// </summary>
        public virtual void SetKeyCode(int iKeyCode) {
            m_iKeyCode = iKeyCode;
        }
        
        /// <summary>
        /// NVを比較して同一かを返します。
        /// </summary>
        public virtual bool Equals(object objTarget, int iLevel) {
            string [] strTargetArray = null;
            // Levels 1, 2 and 3 pass three, two and one member names to the inherited Equals; any
            // other level returns false without comparing. Example: level 2 passes "KeyCode" and
            // "TimeStamp".
            switch (iLevel) {
                case 1:
                    strTargetArray = new string[]{"KeyCode", "FileSize", "TimeStamp"};
                    break;
                case 2:
                    strTargetArray = new string[]{"KeyCode", "TimeStamp"};
                    break;
                case 3:
                    strTargetArray = new string[]{"KeyCode"};
                    break;
                default:
                    return false;
            }                
	        // A string array cannot convert to int, so this call goes to the inherited
	        // Equals(object, string[]) and not back to this method.
	        return Equals(objTarget, strTargetArray);
        }
    }
}
