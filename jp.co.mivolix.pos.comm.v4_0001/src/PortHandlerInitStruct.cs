namespace jp.co.mivolix.pos.comm.v4_0001
{
    /// <summary>
    ///     Port handler init structure.
    /// </summary>
    public class PortHandlerInitStruct : PortInitStruct
    {
        /// <summary>
        /// The logical name of the port.
        /// </summary>
        protected internal string m_strLogicalPortName = "";	// Logical port name

        /// <summary>
        /// The remote service URL.
        /// </summary>
        protected string m_strRemoteServiceURL = "";                //Remote service URL

        /// <summary>
        /// The device type.
        /// </summary>
        protected int m_nDeviceType = 0;                            //Device type

        /// <summary>
        /// Initializes a new instance of the <see cref="PortHandlerInitStruct"/> class.
        /// </summary>
        /// <remarks>
        ///  Constructor
        /// </remarks>
        public PortHandlerInitStruct()
        {

        }

        //=========================================
        //
        //		Get set for member variable
        //
        //=========================================
        /// <summary>
        /// Gets the logical port name.
        /// </summary>
        /// <returns>
        /// Logical Port Name.
        /// </returns>
        public string GetLogicalPortName()
        {
            return m_strLogicalPortName;
        }

        /// <summary>
        /// Sets the Logical port name.
        /// </summary>
        /// <param name="strLogicalPortName">Logical Port Name.</param>
        public void SetLogicalPortName(string strLogicalPortName)
        {
            // ToString on a null argument throws, so null cannot be stored here.
            m_strLogicalPortName = strLogicalPortName.ToString();
        }

        /// <summary>
        /// Gets the Remote service URL.
        /// </summary>
        /// <returns>
        /// Remote service URL.
        ///</returns>
        public string GetRemoteServiceURL()
        {
            return m_strRemoteServiceURL;
        }

        /// <summary>
        /// Sets the remote service URL.
        /// </summary>
        /// <param name="strRemoteServiceURL">Remote service ruL.</param>
        public void SetRemoteServiceURL(string strRemoteServiceURL)
        {
            // As above, null is rejected by the ToString call.
            m_strRemoteServiceURL = strRemoteServiceURL.ToString();
        }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        /// <returns>
        /// Device type.
        /// </returns>
        public int GetDeviceType()
        {
            return m_nDeviceType;
        }

        /// <summary>
        /// Sets the device type.
        /// </summary>
        /// <param name="nDeviceType">Device type.</param>
        public void SetDeviceType(int nDeviceType)
        {
            m_nDeviceType = nDeviceType;
        }

        /// <summary>
        /// Compares two ${PortInitStruct} instance.
        /// </summary>
        /// <param name="objEquals">Object Equals.</param>
        /// <returns>
        /// A value of "true" if their structures are the same. 
        /// The same structure is as follows.
        /// Compare two structures copied data member.
        /// Except what to compare method object and NULL members.
        /// </returns>
        public override bool Equals(object objEquals)
        {
            //class instance resolution
            if (!(objEquals is PortHandlerInitStruct))
            {
                // This type check also makes a plain PortInitStruct unequal to a port handler
                // structure.
                return false;
            }

            //Down cast and sign declaration
            PortHandlerInitStruct	phis = (PortHandlerInitStruct)objEquals;

            //Compare member variables
            if (m_strLogicalPortName.Equals(phis.m_strLogicalPortName) == false)
            {
                return false;
            }
            // The factory relies on this comparison, so two structures that differ in URL or
            // device type get separate PortControl instances.
            if (m_strRemoteServiceURL.Equals(phis.m_strRemoteServiceURL) == false)
            {
                return false;
            }
            if (m_nDeviceType != phis.m_nDeviceType)
            {
                return false;
            }

            // The base comparison runs last, so the base fields must match as well.
            return base.Equals(objEquals);
        }


    }
}
