/*
 * Holds four class names used for bar code handling: a bar code generator class and a command
 * factory class, each as a short name for parameter checks and as a second, qualified form. Every
 * field starts as an empty string, and every setter turns null into an empty string, so all four
 * getters always return a non-null string. Nothing here checks that a name is valid or that the
 * short and qualified forms of a class agree.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
    /// <summary>
    /// バーコードのクラス名構造体クラス。
    /// </summary>
    public class BarCodeNameStruct
    {

        #region バーコードのクラス名情報。

        /// <summary>
        /// バーコード生成用クラス名。(パラメータチェック用)
        /// </summary>
        private string m_strCreateBarCodeClassName = "";
        /// <summary>
        /// バーコード生成用クラス名。(DLL名+ExeName付き)
        /// </summary>
        private string m_strCreateBarCodeClassNameAssem = "";
        /// <summary>
        /// コマンド生成用クラス名。(パラメータチェック用)
        /// </summary>
        private string m_strCommandFactoryClassName = "";
        /// <summary>
        /// コマンド生成用クラス名。(DLL名+ExeName付き)
        /// </summary>
        private string m_strCommandFactoryClassAssemName = "";

        /// <summary>
        /// バーコード生成用クラス名を返す。
        /// </summary>
        /// <returns>バーコード生成用クラス名。</returns>
        public virtual string GetCreateBarCodeClassName()
        {
            // Returns an empty string until SetCreateBarCodeClassName stores a non-empty name.
            return m_strCreateBarCodeClassName;
        }
        /// <summary>
        /// バーコード生成用クラス名を設定する。
        /// </summary>
        /// <param name="strClassName">バーコード生成用クラス名。</param>
        public virtual void SetCreateBarCodeClassName(string strClassName)
        {
            // Null becomes an empty string, so callers can compare or concatenate the result
            // without a null check. Any other value, including whitespace, is stored exactly as
            // given.
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strCreateBarCodeClassName = strClassName;
        }

        /// <summary>
        /// バーコード生成用クラス名を返す。<br />
        /// 名前空間付き。
        /// </summary>
        /// <returns>バーコード生成用クラス名。</returns>
        public virtual string GetCreateBarCodeClassAssemName()
        {
            return m_strCreateBarCodeClassNameAssem;
        }
        /// <summary>
        /// バーコード生成用クラス名を設定する。<br />
        /// 名前空間付き。
        /// </summary>
        /// <param name="strClassAssemName">バーコード生成用クラス名。</param>
        public virtual void SetCreateBarCodeClassAssemName(string strClassAssemName)
        {
            // Same null-to-empty rule as the short name. The two forms are stored independently,
            // so setting one never changes the other.
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strCreateBarCodeClassNameAssem = strClassAssemName;
        }
        /// <summary>
        /// コマンド生成用クラス名を返す。
        /// </summary>
        /// <returns>コマンド生成用クラス名。</returns>
        public virtual string GetCommandFactoryClassName()
        {
            return m_strCommandFactoryClassName;
        }
        /// <summary>
        /// コマンド生成用クラス名を設定する。
        /// </summary>
        /// <param name="strClassName">コマンド生成用クラス名。</param>
        public virtual void SetCommandFactoryClassName(string strClassName)
        {
            // Null is stored as an empty string, keeping GetCommandFactoryClassName non-null.
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strCommandFactoryClassName = strClassName;
        }

        /// <summary>
        /// コマンド生成用クラス名を返す。<br />
        /// 名前空間付き。
        /// </summary>
        /// <returns>コマンド生成用クラス名。</returns>
        public virtual string GetCommandFactoryClassAssemName()
        {
            return m_strCommandFactoryClassAssemName;
        }
        /// <summary>
        /// コマンド生成用クラス名を設定する。<br />
        /// 名前空間付き。
        /// </summary>
        /// <param name="strClassAssemName">コマンド生成用クラス名。</param>
        public virtual void SetCommandFactoryClassAssemName(string strClassAssemName)
        {
            // Null becomes an empty string here as well; no trimming or validation is applied.
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strCommandFactoryClassAssemName = strClassAssemName;
        }

        #endregion
    }
}
