namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io {
	using System;
	using jp.co.mivolix.pos.comm.v2_0002;
	using jp.co.mivolix.pos.comm.v3_0001;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	/// <summary>
	/// <p>This class stores the information to initialize the port.</p>
	/// </summary>
	/// <remarks>
	/// <p>The structure of the object for the POS for .NET specification. </p>
	/// </remarks>
	/// <since> Common-V1.0.0
	/// </since>
	public class DisplayPortStruct : CommonStruct {
		/// <summary>
		/// <p>Stores the port type.</p>
		/// </summary>
		/// <since> Common-V1.0.0
		/// </since>
		private int m_iPortType;

		/// <summary>
		/// <p>Stores the connection method</p>
		/// <p>  DISPLAY_CONNECT_NONE : None</p>
		/// <p>  DISPLAY_CONNECT_PERMANENT : Permanent (Not support)</p>
		/// <p>  DISPLAY_CONNECT_DEMAND : On Demand</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private int m_iConnectType;

		/// <summary>
		/// <p>Stores the flow control method</p>
		/// <p>  DISPLAY_FLOW_CONTROL_NONE : No flow control</p>
		/// <p>  DISPLAY_FLOW_CONTROL_XONXOFF : XON/XOFF</p>
		/// <p>  DISPLAY_FLOW_CONTROL_DTRDSR : DTR/DSR</p>
		/// <p>  DISPLAY_FLOW_CONTROL_RTSCTS : RTS/CTS</p>
		/// <p>  DISPLAY_FLOW_CONTROL_BIDIRECTION : Bidirectional</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private int m_iFlowType = 1;

		/// <summary>
		/// <p>Stores the name of the Printer the Display is connected to.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private string m_strPOSPrinterName = "";

		/// <summary>
		/// <p>Stores the PortInitStruct object for access port proc.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private PortInitStruct m_objPortInitStruct;

		/// <summary>
		/// <p> Specifies whether statistics are supported.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private bool m_bSupportStatistics;

		/// <summary>
		/// <p>Switches the availabilty of the printer print memory check process</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private int m_iPrinterMemorySwitch;

		/// <summary>
		/// <p>Stores Printer Initialization timeout value that was received from the configuration file.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private int m_iPrinterInitResponseTimeout;

		/// <summary>
		/// <p>Stores Printer Initialization thread sleep time value that was received from the configuration file.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private int m_iPrinterInitThreadInterval;

		/// <summary>
		/// <p>Stores Printer Initialization class name value that was received from the configuration file.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private string m_strPrinterInitClassName = "";

		/// <summary>
		/// <p>Stores Printer Initialization assembly name value that was received from the configuration file.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private string m_strPrinterInitAssemName = "";

		/// <summary>
		/// <p>Stores Printer Analyzer class name value that was received from the configuration file.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private string m_strPrinterAnalyzerClassName = "";

		/// <summary>
		/// <p>Stores Printer Analyzer assembly name value that was received from the configuration file.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		private string m_strPrinterAnalyzerAssemName = "";

		/// <since> Common-V1.0.0</since>
		public DisplayPortStruct() : base() { }

		/// <summary>
		/// <p>PortType property (Get)</p>
		/// </summary>
		/// <returns> <p>Port Type property's value in Display.</p>
		/// </returns>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual int GetPortType() {
			// The port type starts at 0 until it is set.
			return m_iPortType;
		}

		/// <summary>
		/// <p>PortType property (Set)</p>
		/// </summary>
		/// <param name="iPortType"> <p>Port Type property's value that from the Display class</p>
		/// </param>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual void SetPortType(int iPortType) {
			m_iPortType = iPortType;
		}

		/// <summary>
		/// <p>Gets the acceess mode</p>
		/// </summary>
		/// <returns> <p>Access mode property value on Display.</p>
		/// </returns>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual int GetConnectType() {
			// The connect type starts at 0 until it is set.
			return m_iConnectType;
		}

		/// <summary>
		/// <p>Sets the access mode</p>
		/// </summary>
		/// <param name="iConnectType"> <p>Access mode property value specified from the Display class</p>
		/// </param>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual void SetConnectType(int iConnectType) {
			m_iConnectType = iConnectType;
		}

		/// <summary>
		/// <p>Returns the flow controll method</p>
		/// </summary>
		/// <returns> <p>Flow control property value in Display.</p>
		/// </returns>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual int GetFlowType() {
			// The flow type starts at 1 rather than 0.
			return m_iFlowType;
		}

		/// <summary>
		/// <p>Sets the flow control method</p>
		/// </summary>
		/// <param name="iFlowType"> <p>Flow control property value from the Display class</p>
		/// </param>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual void SetFlowType(int iFlowType) {
			m_iFlowType = iFlowType;
		}

		/// <summary>
		/// <p>Gets the printer name</p>
		/// </summary>
		/// <returns> <p>The printer name that connected to Display.</p>
		/// </returns>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual string GetPOSPrinterName() {
			// The printer name starts as an empty string, not null.
			return m_strPOSPrinterName;
		}

		/// <summary>
		/// <p>Sets the printer name</p>
		/// </summary>
		/// <param name="strPOSPrinterName"> <p>The printer name that connected to Display</p>
		/// </param>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual void SetPOSPrinterName(string strPOSPrinterName) {
			m_strPOSPrinterName = strPOSPrinterName;
		}

		/// <summary>
		/// <p>Get the port properties used in the POS Comm Library class to initialize the Port.</p>
		/// </summary>
		/// <returns> <p>PortInitStruct object.</p>
		/// </returns>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual jp.co.mivolix.pos.comm.v3_0001.PortInitStruct GetPortInitStruct() {
			// Returns null until SetPortInitStruct is called; the stored reference is returned as
			// is.
			return m_objPortInitStruct;
		}

		/// <summary>
		/// <p>Sets the Port properties specified to initialize the Port.</p>
		/// </summary>
		/// <param name="objPortInitStruct"> <p>A PortInitStruct object to be used.</p>
		/// </param>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual void SetPortInitStruct(jp.co.mivolix.pos.comm.v3_0001.PortInitStruct objPortInitStruct) {
			// The reference is stored without copying, so later changes made through it also show
			// here.
			m_objPortInitStruct = objPortInitStruct;
		}

		/// <summary>
		/// <p> Returns whether statistics are supported.</p>
		/// </summary>
		/// <returns> <p> Specifies whether statistics are supported.</p>
		/// </returns>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual bool GetSupportStatistics() {
			return m_bSupportStatistics;
		}

		/// <summary>
		/// <p>Specifies whether statistics are supported.</p>
		/// </summary>
		/// <param name="bSupportStatistics"> <p>Statistics support availability(true available / false unavailale )</p>
		/// </param>
		/// <since> Common-V1.0.0
		/// </since>
		public virtual void SetSupportStatistics(bool bSupportStatistics) {
			m_bSupportStatistics = bSupportStatistics;
		}

		/// <summary>
		/// <p>Gets Printer Memory Switch value that was received from the configuration file.</p>
		/// </summary>
		/// <returns>
		/// <p> Printer Memory Switch value is returned.</p>
		/// <p> 0 : Default value</p>
		/// <p> 1 : The printer object throws an exception which has POSPrinterException and set "ResultCode" property to JPOS_E_NOHARDWARE.</p>
		/// </returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetPrinterMemorySwitch() {
			// Per the documented values, 0 is the default and 1 makes the printer object throw
			// POSPrinterException with JPOS_E_NOHARDWARE.
			return m_iPrinterMemorySwitch;
		}

		/// <summary>
		/// <p>Set the Printer Memory Check Switch.</p>
		/// </summary>
		/// <param name="iPrinterMemorySwitch">Printer Memory Check Switch</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetPrinterMemorySwitch(int iPrinterMemorySwitch) {
			m_iPrinterMemorySwitch = iPrinterMemorySwitch;
		}

		/// <summary>
		/// <p> Gets set Printer Initialization timeout constant that was received from the configuration (*.xml) file.</p>
		/// </summary>
		/// <returns>Printer Initialization timeout constant set by the user.</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetPrinterInitResponseTimeout() {
			// The timeout starts at 0 until it is set from configuration.
			return m_iPrinterInitResponseTimeout;
		}

		/// <summary>
		/// <p> Sets a Printer Initialization Timeout-Specific Constant.</p>
		/// </summary>
		/// <param name="iPrinterInitResponseTimeout">Printer Initialization Timeout-Specific Constant that was specified by the user.</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetPrinterInitResponseTimeout(int iPrinterInitResponseTimeout) {
			m_iPrinterInitResponseTimeout = iPrinterInitResponseTimeout;
		}

		/// <summary>
		/// <p> Gets a Printer Initialization thread sleep time constant that is retrived from 
		/// 		property settings file.</p>
		/// </summary>
		/// <returns>Printer Initialization sleep time specified by the user.</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetPrinterInitThreadInterval() {
			// The interval starts at 0 until it is set from configuration.
			return m_iPrinterInitThreadInterval;
		}

		/// <summary>
		/// <p> Sets the printer initialization thread sleep interval.</p>
		/// </summary>
		/// <param name="iPrinterInitThreadInterval">Printer initialization thread sleep interval value 
		/// 										 that was specified by the user.</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetPrinterInitThreadInterval(int iPrinterInitThreadInterval) {
			m_iPrinterInitThreadInterval = iPrinterInitThreadInterval;
		}

		/// <summary>
		/// <p> Gets the printer initialization class name</p>
		/// </summary>
		/// <returns>Printer initialzation class name value</returns>
		/// <since> Common-V1.0.0</since>
		public virtual string GetPrinterInitClassName() {
			// The class and assembly name fields start as empty strings, not null.
			return m_strPrinterInitClassName;
		}

		/// <summary>
		/// <p> Sets the printer initialzation class name</p>
		/// </summary>
		/// <param name="strPrinterInitClassName">Printer initialzation class name value</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetPrinterInitClassName(string strPrinterInitClassName) {
			m_strPrinterInitClassName = strPrinterInitClassName;
		}

		/// <summary>
		/// <p> Gets the printer initialzation assembly name</p>
		/// </summary>
		/// <returns>Printer initialzation assembly name value</returns>
		/// <since> Common-V1.0.0</since>
		public virtual string GetPrinterInitAssemName() {
			return m_strPrinterInitAssemName;
		}

		/// <summary>
		/// <p> Sets the printer initialzation assembly name</p>
		/// </summary>
		/// <param name="strPrinterInitAssemName">Printer initialzation assembly name value</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetPrinterInitAssemName(string strPrinterInitAssemName) {
			m_strPrinterInitAssemName = strPrinterInitAssemName;
		}

		/// <summary>
		/// <p> Gets the printer analysis class name</p>
		/// </summary>
		/// <returns>Printer print data analysis class name value</returns>
		/// <since> Common-V1.0.0</since>
		public virtual string GetPrinterAnalyzerClassName() {
			return m_strPrinterAnalyzerClassName;
		}

		/// <summary>
		/// <p> Sets the printer analysis class name</p>
		/// </summary>
		/// <param name="strPrinterAnalyzerClassName">Printer print data analysis class name value</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetPrinterAnalyzerClassName(string strPrinterAnalyzerClassName) {
			m_strPrinterAnalyzerClassName = strPrinterAnalyzerClassName;
		}

		/// <summary>
		/// <p> Gets the printer analysis assembly name</p>
		/// </summary>
		/// <returns>Printer print data analysis assembly name value</returns>
		/// <since> Common-V1.0.0</since>
		public virtual string GetPrinterAnalyzerAssemName() {
			return m_strPrinterAnalyzerAssemName;
		}

		/// <summary>
		/// <p> Sets the printer analysis assembly name</p>
		/// </summary>
		/// <param name="strPrinterAnalyzerAssemName">Printer print data analysis assembly name value</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetPrinterAnalyzerAssemName(string strPrinterAnalyzerAssemName) {
			m_strPrinterAnalyzerAssemName = strPrinterAnalyzerAssemName;
		}
	}
}
