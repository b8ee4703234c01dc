using System;

namespace jp.co.mivolix.pos.comm.v2_0002
{
    //------------------------------------------------------------------------------------
    /// <summary>
    ///     Serial communication log setting class.<br />
    /// </summary>
    /// <include file="../jp.co.mivolix.pos.comm_doc/PortLogStruct.xml" path='/Comment[@name="PortLogStruct"]/member[@name=""]'/>
    //------------------------------------------------------------------------------------
    public class PortLogStruct
    {
        //------------------------------------------------------------------------------------
        // Member data.
        //------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Log file name.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected string m_strLogFileName = "";

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Name of the component whose log is collected.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected string m_strLogClassName = "";

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Name of the assembly whose log is collected.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected string m_strLogAssemblyName = "";

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Log level.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected int m_iLogLevel = 1;

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Maximum size of a log file (KB).
        /// </summary>
        //------------------------------------------------------------------------------------
        protected int m_iLogMaxSize = 10240;

        //------------------------------------------------------------------------------------
        // Method name.
        //------------------------------------------------------------------------------------

        //------------------------------------------------------------------------------------
        // Constructor.
        //------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/PortLogStruct.xml" path='/Comment[@name="constructor"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public PortLogStruct()
        {

        }

        //------------------------------------------------------------------------------------
        // Class property access function.
        //------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the log file name.
        /// </summary>
        /// <returns>
        /// A string containing the log file name.<br />
        /// If no log file name was set, "" for device file is returned.
        /// </returns>
        //------------------------------------------------------------------------------------
        public virtual System.String GetLogFileName() => m_strLogFileName;
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the log file name.
        /// </summary>
        /// <param name="strLogFileName">
        /// Log file name.
        /// </param>
        //------------------------------------------------------------------------------------
        public virtual void SetLogFileName(string strLogFileName) => m_strLogFileName = strLogFileName.ToString();
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the name of the component whose log is to be collected.
        /// </summary>
        /// <returns>
        /// The component's name, or "" if all components are targets of log getting.
        /// </returns>
        //------------------------------------------------------------------------------------
        public virtual System.String GetLogClassName() => m_strLogClassName;
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the name of the component whose log is to be collected.
        /// </summary>
        /// <param name="strLogClassName">
        /// Component name, or "" if all components are targets of log getting.<br />
        /// </param>
        //------------------------------------------------------------------------------------
        public virtual void SetLogClassName(string strLogClassName) => m_strLogClassName = strLogClassName.ToString();
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the name of the assembly whose log is to be collected.
        /// </summary>
        /// <returns>
        /// Assembly name, or "" if all assemblies are targets of log getting.<br />
        /// </returns>
        //------------------------------------------------------------------------------------
        public virtual System.String GetLogAssemblyName() => m_strLogAssemblyName;
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the name of the assembly whose log is to be collected.
        /// </summary>
        /// <param name="strLogAssemblyName">
        /// Assembly name, or "" if all assemblies are targets of log getting.<br />
        /// </param>
        //------------------------------------------------------------------------------------
        public virtual void SetLogAssemblyName(string strLogAssemblyName) => m_strLogAssemblyName = strLogAssemblyName.ToString();
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the log level.
        /// </summary>
        /// <returns>
        /// Log level to collect.
        /// </returns>
        //------------------------------------------------------------------------------------
        public virtual int GetLogLevel() => m_iLogLevel;
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the log level.
        /// </summary>
        /// <param name="iLevel">
        /// Log level to collect.<br />
        /// If a value smaller than 1 is specified,the log won't be collected.<br />
        /// If a value greater than 4 is specified,all log will be collected.
        /// </param>
        //------------------------------------------------------------------------------------
        public virtual void SetLogLevel(int iLevel) => m_iLogLevel = iLevel;
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the maximum size of a log file.
        /// </summary>
        /// <returns>
        /// Maximum size of a log file to get.
        /// </returns>
        //------------------------------------------------------------------------------------
        public int GetLogMaxSize() => m_iLogMaxSize;
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the maximum size of a log file.
        /// </summary>
        /// <param name="iMax">
        /// Maximum size of the log file to get(KB).
        /// </param>
        //------------------------------------------------------------------------------------
        public void SetLogMaxSize(int iMax) => m_iLogMaxSize = iMax;
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Checks whether this object is equal to the object specified in the argument.
        /// </summary>
        /// <param name = "objEquals">
        /// Object to compare to this object.<br />
        /// </param>
        /// <return>
        /// A value indicating whether the objects are equal.
        /// </return>
        //------------------------------------------------------------------------------------
        public override bool Equals(object objEquals)
        {
            //type check.
            if (!(objEquals is PortLogStruct))
            {
                // Any object that is not a PortLogStruct, including null, compares as unequal.
                // Derived types still pass this test.
                return false;
            }
            //cast object.
            PortLogStruct tmLogStruct = (PortLogStruct)objEquals;

            //Compare member.
            if (!m_strLogFileName.Equals(tmLogStruct.m_strLogFileName))
            {
                // String fields are compared ordinally and case-sensitively with string.Equals.
                // The setters call ToString on their argument, so a null argument throws there
                // instead of storing null.
                return false;
            }
            if (!m_strLogClassName.Equals(tmLogStruct.m_strLogClassName))
            {
                return false;
            }
            if (!m_strLogAssemblyName.Equals(tmLogStruct.m_strLogAssemblyName))
            {
                return false;
            }
            // Only the file name, class name, assembly name and level are compared. Two settings
            // that differ only in m_iLogMaxSize are therefore treated as equal.
            if (m_iLogLevel != tmLogStruct.m_iLogLevel)
            {
                return false;
            }
            // Equals is overridden but GetHashCode is not shown. Hash-based collections may not
            // group equal instances together.
            return true;
        }

    }
}
