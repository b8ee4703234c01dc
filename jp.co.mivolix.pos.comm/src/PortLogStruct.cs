using System;


namespace jp.co.mivolix.pos.comm
{
    /// <summary>
    /// The parameter class of the port debug
    /// </summary>
    public class PortLogStruct
    {
        /////////////////////////////////////////////////////////////////////
        // constructor
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor
        /// </summary>
        public PortLogStruct(){}


        /////////////////////////////////////////////////////////////////////
        // protected variable
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The variable to retain debug information save file name.
        /// </summary>
        protected      string              m_strLogFileName       = "";


        /// <summary>
        /// The variable to retain debug class name.
        /// </summary>
        protected      string              m_strLogClassName      = "";


        /// <summary>
        /// The variable to retain debug library extension.
        /// </summary>
        protected      string              m_strLogAssemblyName   = "";


        /// <summary>
        /// The variable to retain log level.
        /// </summary>
        protected      int                 m_iLogLevel            = 1;


        /// <summary>
        /// The variable to retain debug information save file size.
        /// </summary>
        protected      int                 m_iLogMaxSize          = 10240;


        /////////////////////////////////////////////////////////////////////
        // protected method
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Debug information save file name acquisition method
        /// </summary>
        ///
        /// <returns>Debug information save file name</returns>
        public virtual string GetLogFileName()
        {
            return m_strLogFileName;
        }

        /// <summary>
        /// Debug information save file name setting method
        /// </summary>
        ///
        /// <param name="strLogFileName">Debug information save file name</param>
        public virtual void SetLogFileName(String strLogFileName)
        {
            // A null name throws NullReferenceException from ToString, so this setter never makes
            // the field null.
            m_strLogFileName = strLogFileName.ToString();
        }


        /// <summary>
        /// Debug class name acquisition method
        /// </summary>
        ///
        /// <returns>Debug class name</returns>
        public virtual string GetLogClassName()
        {
            return m_strLogClassName;
        }

        /// <summary>
        /// Debug class name setting method
        /// </summary>
        ///
        /// <param name="strLogClassName">Debug class name</param>
        public virtual void SetLogClassName(string strLogClassName)
        {
            // Same null rule as SetLogFileName.
            m_strLogClassName = strLogClassName.ToString();
        }


        /// <summary>
        /// Debug library name acquisition method
        /// </summary>
        ///
        /// <returns>Debug library name</returns>
        public virtual string GetLogAssemblyName()
        {
            return m_strLogAssemblyName;
        }

        /// <summary>
        /// Debug library name setting method
        /// </summary>
        ///
        /// <param name="strLogAssemblyName">Debug library name</param>
        public virtual void SetLogAssemblyName(string strLogAssemblyName)
        {
            // Same null rule as SetLogFileName.
            m_strLogAssemblyName = strLogAssemblyName.ToString();
        }


        /// <summary>
        /// Log level acquisition method
        /// </summary>
        ///
        /// <returns>Log level</returns>
        public virtual int GetLogLevel()
        {
            return m_iLogLevel;
        }

        /// <summary>
        /// Log level setting method
        /// </summary>
        ///
        /// <param name="iLevel">Log level</param>
        public virtual void SetLogLevel(int iLevel)
        {
            // Stored without a range check, 1 by default.
            m_iLogLevel = iLevel;
        }


        /// <summary>
        /// Debug information save file size acquisition method
        /// </summary>
        ///
        /// <returns>Debug information save file size</returns>
        public int GetLogMaxSize()
        {
            return m_iLogMaxSize;
        }

        /// <summary>
        /// Debug information save file size setting method
        /// </summary>
        ///
        /// <param name="iMax">Debug information save file size</param>
        public void SetLogMaxSize(int iMax)
        {
            // Not virtual, unlike the other accessors. It is stored without a range check and
            // takes no part in Equals.
            m_iLogMaxSize = iMax;
        }


        /// <summary>
        /// Equals method
        /// </summary>
        ///
        /// <param name="objEquals">The comparison source object.</param>
        /// <returns>The comparison result.</returns>
        public override bool Equals(Object objEquals)
        {
            // Not the comparison source object, it is False.
            if ( !( objEquals is PortLogStruct ) )
            {
                // Also false for null, since null is not a PortLogStruct.
                return false;
            }
            else
            {
                // Down casting.
                PortLogStruct pls = (PortLogStruct)objEquals;

                // Compare itself.
                if ((m_strLogFileName.Equals(pls.m_strLogFileName))    &&
                    (m_strLogClassName.Equals(pls.m_strLogClassName))  &&
                    (m_strLogAssemblyName.Equals(pls.m_strLogAssemblyName)) &&
                    (m_iLogLevel == pls.m_iLogLevel))
                {
                    // m_iLogMaxSize is not compared, so settings that differ only in maximum size
                    // are equal. Names compare ordinally and case-sensitively.
                    return true;
                }
                // Not the same, it is False.
                else
                    return false;

            }
        }
    }
}
