/*
 * Holds four pairs of strings, each made of a class name and the matching assembly file name:
 * print bitmap, set bitmap, command factory and check image file. Each getter returns its field as
 * last set. Each setter turns null into an empty string, and every field starts empty, so no
 * getter ever returns null. Nothing here validates, parses or checks the names against one
 * another.
 */
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
    /// <summary>
    /// Plain value holder on top of CommonStruct. The pairs are independent, so a class name can be
    /// set without its assembly name, and the reverse.
    /// </summary>
    public class ImageClassNameStruct : CommonStruct
    {
        /// <summary> 印刷ビットマップデータ操作クラス名 </summary>
        private string m_strPrintBitmapClassName = "";
        /// <summary> 印刷ビットマップデータ操作クラスファイル名 </summary>
        private string m_strPrintBitmapClassAssemName = "";
        /// <summary> NVイメージデータ操作クラス名 </summary>
        private string m_strSetBitmapClassName = "";
        /// <summary> NVイメージデータ操作クラスファイル名 </summary>
        private string m_strSetBitmapClassAssemName = "";
        /// <summary> 印字コマンド生成ファクトリークラス名 </summary>
        private string m_strCommandFactoryClassName = "";
        /// <summary> 印字コマンド生成ファクトリークラスファイル名 </summary>
        private string m_strCommandFactoryClassAssemName = "";
        /// <summary> ビットマップファイル操作クラス名 </summary>
        private string m_strCheckImageFileClassName = "";
        /// <summary> ビットマップファイル操作クラスファイル名 </summary>
        private string m_strCheckImageFileClassAssemName = "";
		
        /// <summary>
        /// 印刷ビットマップデータ操作クラス名取得<p>
        /// </summary>
        /// <returns>印刷ビットマップデータ操作クラス名</returns>
        public virtual string GetPrintBitmapClassName()
        {
            // Empty until SetPrintBitmapClassName receives a non-null value.
            return m_strPrintBitmapClassName;
        }
		
        /// <summary>
        /// 印刷ビットマップデータ操作クラス名設定<p>
        /// </summary>
        /// <param name="strClassName">印刷ビットマップデータ操作クラス名</param>
        public virtual void SetPrintBitmapClassName(string strClassName)
        {
            // Null is stored as an empty string, which keeps the matching getter free of null
            // results.
            if (strClassName == null)
                strClassName = "";
            m_strPrintBitmapClassName = strClassName;
        }
		
        /// <summary>
        /// 印刷ビットマップデータ操作クラスファイル名取得<p>
        /// </summary>
        /// <returns>印刷ビットマップデータ操作クラスファイル名</returns>
        public virtual string GetPrintBitmapClassAssemName()
        {
            // Returns the print bitmap assembly file name, or an empty string if none was set.
            return m_strPrintBitmapClassAssemName;
        }
		
        /// <summary>
        /// 印刷ビットマップデータ操作クラスファイル名設定<p>
        /// </summary>
        /// <param name="strClassAssemName">印刷ビットマップデータ操作クラスファイル名</param>
        public virtual void SetPrintBitmapClassAssemName(string strClassAssemName)
        {
            // Same null-to-empty rule as the class name setter; the value is stored as given,
            // without trimming or path checks.
            if (strClassAssemName == null)
                strClassAssemName = "";
            m_strPrintBitmapClassAssemName = strClassAssemName;
        }
		
        /// <summary>
        /// NVイメージデータ操作クラス名取得<p>
        /// </summary>
        /// <returns>NVイメージデータ操作クラス名</returns>
        public virtual string GetSetBitmapClassName()
        {
            // Empty until SetSetBitmapClassName receives a non-null value.
            return m_strSetBitmapClassName;
        }
		
        /// <summary>
        /// NVイメージデータ操作クラス名設定<p>
        /// </summary>
        /// <param name="strClassName">NVイメージデータ操作クラス名</param>
        public virtual void SetSetBitmapClassName(string strClassName)
        {
            // Null is replaced by an empty string before storing, so an explicit null resets the
            // name to empty.
            if (strClassName == null)
                strClassName = "";
            m_strSetBitmapClassName = strClassName;
        }
		
        /// <summary>
        /// NVイメージデータ操作クラスファイル名取得<p>
        /// </summary>
        /// <returns>NVイメージデータ操作クラスファイル名</returns>
        public virtual string GetSetBitmapClassAssemName()
        {
            // Returns the set bitmap assembly file name, or an empty string if none was set.
            return m_strSetBitmapClassAssemName;
        }
		
        /// <summary>
        /// NVイメージデータ操作クラスファイル名設定<p>
        /// </summary>
        /// <param name="strClassAssemName">NVイメージデータ操作クラスファイル名</param>
        public virtual void SetSetBitmapClassAssemName(string strClassAssemName)
        {
            // Null becomes an empty string; any other string is stored unchanged, including
            // whitespace.
            if (strClassAssemName == null)
                strClassAssemName = "";
            m_strSetBitmapClassAssemName = strClassAssemName;
        }
		
        /// <summary>
        /// 印字コマンド生成ファクトリークラス名取得<p>
        /// </summary>
        /// <returns>印字コマンド生成ファクトリークラス名</returns>
        public virtual string GetCommandFactoryClassName()
        {
            // Empty until SetCommandFactoryClassName receives a non-null value.
            return m_strCommandFactoryClassName;
        }
		
        /// <summary>
        /// 印字コマンド生成ファクトリークラス名設定<p>
        /// </summary>
        /// <param name="strClassName">印字コマンド生成ファクトリークラス名</param>
        public virtual void SetCommandFactoryClassName(string strClassName)
        {
            // Passing null clears the factory class name to an empty string instead of storing
            // null.
            if (strClassName == null)
                strClassName = "";
            m_strCommandFactoryClassName = strClassName;
        }
		
        /// <summary>
        /// 印字コマンド生成ファクトリークラスファイル名取得<p>
        /// </summary>
        /// <returns>印字コマンド生成ファクトリークラスファイル名</returns>
        public virtual string GetCommandFactoryClassAssemName()
        {
            // Returns the command factory assembly file name, or an empty string if none was set.
            return m_strCommandFactoryClassAssemName;
        }
		
        /// <summary>
        /// 印字コマンド生成ファクトリークラスファイル名設定<p>
        /// </summary>
        /// <param name="strClassAssemName">印字コマンド生成ファクトリークラスファイル名</param>
        public virtual void SetCommandFactoryClassAssemName(string strClassAssemName)
        {
            // Null becomes an empty string, keeping this field in step with the other seven.
            if (strClassAssemName == null)
                strClassAssemName = "";
            m_strCommandFactoryClassAssemName = strClassAssemName;
        }
		
        /// <summary>
        /// ビットマップファイル操作クラス名取得<p>
        /// </summary>
        /// <returns>ビットマップファイル操作クラス名</returns>
        public virtual string GetCheckImageFileClassName()
        {
            // Empty until SetCheckImageFileClassName receives a non-null value.
            return m_strCheckImageFileClassName;
        }
		
        /// <summary>
        /// ビットマップファイル操作クラス名設定<p>
        /// </summary>
        /// <param name="strClassName">ビットマップファイル操作クラス名</param>
        public virtual void SetCheckImageFileClassName(string strClassName)
        {
            // Passing null clears the check image file class name to an empty string.
            if (strClassName == null)
                strClassName = "";
            m_strCheckImageFileClassName = strClassName;
        }
		
        /// <summary>
        /// ビットマップファイル操作クラスファイル名取得<p>
        /// </summary>
        /// <returns>ビットマップファイル操作クラスファイル名</returns>
        public virtual string GetCheckImageFileClassAssemName()
        {
            // Returns the check image file assembly file name, or an empty string if none was set.
            return m_strCheckImageFileClassAssemName;
        }
		
        /// <summary>
        /// ビットマップファイル操作クラスファイル名設定<p>
        /// </summary>
        /// <param name="strClassAssemName">ビットマップファイル操作クラスファイル名</param>
        public virtual void SetCheckImageFileClassAssemName(string strClassAssemName)
        {
            // Null becomes an empty string; the last call wins, since earlier values are simply
            // overwritten.
            if (strClassAssemName == null)
                strClassAssemName = "";
            m_strCheckImageFileClassAssemName = strClassAssemName;
        }
    }
}
