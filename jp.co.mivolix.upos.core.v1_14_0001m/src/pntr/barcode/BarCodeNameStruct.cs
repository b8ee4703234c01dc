/*
 * Holds four names as strings: a barcode-creating class and its assembly, and a command-factory
 * class and its assembly. Each starts as an empty string and every setter turns null into an empty
 * string, so the getters never return null unless a subclass overrides them.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
    public class BarCodeNameStruct
    {
        private string m_strCreateBarCodeClassName = "";
        private string m_strCreateBarCodeClassNameAssem = "";
        private string m_strCommandFactoryClassName = "";
        private string m_strCommandFactoryClassAssemName = "";
        public BarCodeNameStruct()
        {
        }
        /// <summary>
        /// All accessors are virtual, so a derived class can return names from elsewhere instead of
        /// these fields.
        /// </summary>
        public virtual string GetCreateBarCodeClassName()
        {
            return m_strCreateBarCodeClassName;
        }
        /// <summary>
        /// Only null is replaced; any other string, including one that names no real class, is
        /// stored exactly as given.
        /// </summary>
        public virtual void SetCreateBarCodeClassName(string strClassName)
        {
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strCreateBarCodeClassName = strClassName;
        }
        public virtual string GetCreateBarCodeClassAssemName()
        {
            return m_strCreateBarCodeClassNameAssem;
        }
        public virtual void SetCreateBarCodeClassAssemName(string strClassAssemName)
        {
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strCreateBarCodeClassNameAssem = strClassAssemName;
        }
        public virtual string GetCommandFactoryClassName()
        {
            return m_strCommandFactoryClassName;
        }
        public virtual void SetCommandFactoryClassName(string strClassName)
        {
            if (strClassName == null)
            {
                strClassName = "";
            }
            m_strCommandFactoryClassName = strClassName;
        }
        public virtual string GetCommandFactoryClassAssemName()
        {
            return m_strCommandFactoryClassAssemName;
        }
        public virtual void SetCommandFactoryClassAssemName(string strClassAssemName)
        {
            if (strClassAssemName == null)
            {
                strClassAssemName = "";
            }
            m_strCommandFactoryClassAssemName = strClassAssemName;
        }
    }
}
