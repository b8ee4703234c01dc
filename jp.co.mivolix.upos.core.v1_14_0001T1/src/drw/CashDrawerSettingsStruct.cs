// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/drw/CashDrawerSettingsStruct.cs).
using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.drw;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
	///<summary>
	///Declaration of cash drawer setting structure
	///</summary>
	public class CashDrawerSettingsStruct : CommonStruct
	{
		#region Initilization

		/// <summary>Constructor</summary>
		public CashDrawerSettingsStruct()
		{
			
		}
		
		#endregion
		#region Member Variable
		
		/// <summary>Name of the printer</summary>
        private string m_strPrinterName					= "";
		/// <summary>pin number of send drive pulse</summary>
        private int		m_iPinNumber						;
		/// <summary>send drive pulse on time (init 100 [ms])</summary>
		private int		m_iOnTime = 100		;
		/// <summary>send drive pulse off time (init 400 [ms])</summary>
		private int		m_iOffTime = 400	;
		/// <summary>Open pulse level</summary>
		private int		m_iOpenPulseLevel = 1	;
		/// <summary>Wait Open Timeout</summary>
        private int		m_iWaitOpenTimeout = 5000	;
        /// <summary>Support force send</summary>
		private bool	m_bForceSendSupport					;
        /// <summary>Support Status multi drawer detect</summary>
		private bool	m_bStatusMultiDrawerDetect			;
        /// <summary>Pulse data on (Example: milliseconds)</summary>
		private int		m_iPulsStep = 100			;
		/// <summary>Definition of printer service object for cash drawer service object</summary>
		private string	m_strPrinterInitClassName = ""		;
		/// <summary>Definition of printer assembly file for cash drawer service object</summary>
		private string	m_strPrinterInitAssemName = ""		;
		/// <summary>Definition of printer analyzer service object for cash drawer service object</summary>
		private string	m_strPrinterAnalyzerClassName = ""	;
		/// <summary>Definition of printer assembly file for cash drawer service object</summary>
		private string	m_strPrinterAnalyzerAssemName = ""	;
		/// <summary>
		/// Definition of wait time (ms) in case when ThreadTime does not yet finish initialization response of the printer, when   
		/// printer service object for cash drawer service object requests initialization of an printer.
		/// </summary>
		private int		m_iXmlInitThreadTime = 1000;
		/// <summary>
		/// Definition of time-out (ms) in case when printer driver does not respond to the initialization request, when server  
		/// side service object for cash drawer service object requests initialization of an printer.
		/// </summary>
		private int		m_iXmlInitializeResponseTimeout = 1000;//Sec#43
		/// <summary>
		/// Setting of memory switch when initializing printer service.
		/// </summary>
		private int		m_iMemorySwitch;	//Sec#81
		/// <summary>
		/// Is the statistics information supported? 
		/// </summary>
		private bool	m_bSupportStatistics;

		//Sec#104 >>
		/// <summary>
		/// It is a class name of error with drawer service.
		/// </summary>
		private string	m_strExceptionClassName;
		//Sec#104 <<

		#endregion

		#region Getting and Setting Method

		/// <summary>Acquire of pin number of send drive pulse</summary>
		/// <returns>pin number of send drive pulse</returns>
		public virtual int GetPinNumber()
		{
			return m_iPinNumber;
		}
		/// <summary>Setting of pin number of send drive pulse</summary>
		/// <param name="iPinNumber">pin number of send drive pulse</param>
		public virtual void SetPinNumber( int iPinNumber )
		{
			m_iPinNumber = iPinNumber;
		}
		/// <summary>Acquire of send drive pulse on time</summary>
		/// <param name="bRealTime">True:Real-time FALSE:non REAL-TIME</param>
		/// <returns>send drive pulse on time</returns>
		public virtual int GetOnTime( bool bRealTime )
		{
			// The stored time is in ms and is converted to pulse-step units, then rounded and
			// clamped to 1..8 in real-time mode or 1..255 otherwise. For example, 100 ms with a
			// 100 ms step gives 1, and 950 ms gives 10 (clamped to 8 in real-time mode).
			float	fOnTime = m_iOnTime;
				
			int		iOnTime = 0;
				
			// A pulse step of zero makes the float division yield infinity or NaN instead of
			// throwing.
			fOnTime /= m_iPulsStep;
				
			iOnTime = (int)System.Math.Round( fOnTime );
			// Modified to check REAL-TIME mode and non REAL-TIME mode for send drive pulse range
			if ( bRealTime )
			{
				if ( iOnTime < 1 )
				{
					iOnTime = 1;
				}
				else if ( iOnTime > 8 )
				{
					iOnTime = 8;
				}
			}
			else
			{
				if ( iOnTime < 1 )
				{
					iOnTime = 1;
				}
				else if ( iOnTime > 255 )
				{
					iOnTime = 255;
				}
			}
			return iOnTime;
		}
		/// <summary>Setting of send drive pulse on time</summary>
		/// <param name="iOnTime">send drive pulse on time</param>
		public virtual void SetOnTime( int iOnTime )
		{
			m_iOnTime = iOnTime;
		}
		/// <summary>Acquire of send drive pulse off time</summary>
		/// <param name="bRealTime">True:Real-time FALSE:non REAL-TIME</param>
		/// <returns>send drive pulse off time</returns>
		public virtual int GetOffTime( bool bRealTime )
		{
			// Modified not to convert off-time when REAL-TIME mode.
			float	fOffTime = m_iOffTime;
				
			int		iOffTime = 0;

			// In real-time mode no off-time is sent, so 0 is returned.
			if ( !bRealTime )
			{
				// For example, the default 400 ms with a 100 ms step gives 4, clamped to 1..255.
				fOffTime /= m_iPulsStep;
				
				iOffTime = (int)System.Math.Round( fOffTime );

				if ( iOffTime < 1 )
				{
					iOffTime = 1;
				}
				else if ( iOffTime > 255 )
				{
					iOffTime = 255;
				}
			}
			return iOffTime;
		}
		/// <summary>Setting of send drive pulse off time</summary>
		/// <param name="iOffTime">send drive pulse off time</param>
		public virtual void SetOffTime( int iOffTime )
		{
			m_iOffTime = iOffTime;
		}
		/// <summary>Acquire of Open pulse level</summary>
		/// <returns>Open pulse level</returns>
		public virtual int GetOpenPulseLevel()
		{
			return m_iOpenPulseLevel;
		}
		/// <summary>Setting of Open pulse level</summary>
		/// <param name="iLevel">Open pulse level</param>
		public virtual void SetOpenPulseLevel( int iLevel )
		{
			m_iOpenPulseLevel = iLevel;
		}
		/// <summary>Acquire of Wait Open Timeout</summary>
		/// <returns>Wait Open Timeout</returns>
		public virtual int GetWaitOpenTimeout()
		{
			return m_iWaitOpenTimeout;
		}
		/// <summary>Setting of Wait Open Timeout</summary>
		/// <param name="iTimeout">Wait Open Timeout</param>
		public virtual void SetWaitOpenTimeout( int iTimeout )
		{
			m_iWaitOpenTimeout = iTimeout;
		}
		/// <summary>Acquire of Support force send</summary>
		/// <returns>True:support False:non support</returns>
		public virtual bool GetForceSendSupport()
		{
			return m_bForceSendSupport;
		}
		/// <summary>Setting of Support force send</summary>
		/// <param name="bSupport">True:support False:non support</param>
		public virtual void SetForceSendSupport( bool bSupport )
		{
			m_bForceSendSupport = bSupport;
		}
		/// <summary>Acquire of Support Status multi drawer detect</summary>
		/// <returns>True:support False:non support</returns>
		public virtual bool GetStatusMultiDrawerDetect()
		{
			return m_bStatusMultiDrawerDetect;
		}
		/// <summary>Setting of Support Status multi drawer detect</summary>
		/// <param name="bSupport">True:support False:non support</param>
		public virtual void SetStatusMultiDrawerDetect( bool bSupport )
		{
			m_bStatusMultiDrawerDetect = bSupport;
		}
		/// <summary>Acquire of printer name</summary>
		/// <returns>printer name</returns>
		public virtual string GetPrinterName()
		{
			return m_strPrinterName;
		}
		/// <summary>Setting of printer name</summary>
		/// <param name="strPrinterName">printer name</param>
		public virtual void SetPrinterName( string strPrinterName )
		{
			m_strPrinterName = strPrinterName;
		}
		/// <summary>Acquire of printer service object name</summary>
		/// <returns>printer service object name</returns>
		public virtual string GetPrinterInitClassName()
		{
			return m_strPrinterInitClassName;
		}
		/// <summary>Setting of printer service object name</summary>
		/// <param name="strClassName">printer service object name</param>
		public virtual void SetPrinterInitClassName( string strClassName )
		{
			m_strPrinterInitClassName = strClassName;
		}
		/// <summary>
		/// Acquire of printer assembly file for cash drawer service object
		/// </summary>
		/// <returns>printer assembly file</returns>
		public virtual string GetPrinterInitAssemName()
		{
			return m_strPrinterInitAssemName;
		}
		/// <summary>
		/// Setting of printer assembly file for cash drawer service object
		/// </summary>
		/// <param name="strAssemName">printer assembly file</param>
		public virtual void SetPrinterInitAssemName( string strAssemName )
		{
			m_strPrinterInitAssemName = strAssemName;
		}
		/// <summary>
		/// Acquire of printer analyzer service object name
		/// </summary>
		/// <returns>printer analyzer service object name</returns>
		public virtual string GetPrinterAnalyzerClassName()
		{
			return m_strPrinterAnalyzerClassName;
		}
		/// <summary>
		/// Setting of printer analyzer service object name
		/// </summary>
		/// <param name="strClassName">printer analyzer service object name</param>
		public virtual void SetPrinterAnalyzerClassName( string strClassName )
		{
			m_strPrinterAnalyzerClassName = strClassName;
		}
		/// <summary>
		/// Acquire of printer assembly file name of printer analyzer
		/// </summary>
		/// <returns>printer assembly file name of printer analyzer</returns>
		public virtual string GetPrinterAnalyzerAssemName()
		{
			return m_strPrinterAnalyzerAssemName;
		}
		/// <summary>
		/// Setting of printer assembly file name of printer analyzer
		/// </summary>
		/// <param name="strAssemName">printer assembly file name of printer analyzer</param>
		public virtual void SetPrinterAnalyzerAssemName( string strAssemName )
		{
			m_strPrinterAnalyzerAssemName = strAssemName;
		}
		/// <summary>Acquire of pulse data on </summary>
		/// <returns>pulse data on(ms)</returns>
		public virtual int GetPulseStep()
		{
			return m_iPulsStep;
		}
		/// <summary>Setting of pulse data on</summary>
		/// <param name="iStep">pulse data on(ms)</param>
		public virtual void SetPulseStep( int iStep )
		{
			m_iPulsStep = iStep;
		}
		/// <summary>
		/// Acquire of the time-out value for printer driver response to the initialization request from CashDrawer,
		/// and waiting time to get response from the printer driver
		/// </summary>
		/// <returns>Time-out value for printer driver in the initialization request</returns>
		public virtual int GetInitThreadTime()
		{
			return m_iXmlInitThreadTime;
		}
		/// <summary>
		/// Setting of the time-out value for printer driver response to the initialization request from CashDrawer,
		/// and waiting time to get response from the printer driver
		/// </summary>
		/// <param name="iTime">Time-out value for printer driver in the initialization request</param>
		public virtual void SetInitThreadTime( int iTime )
		{
			m_iXmlInitThreadTime = iTime;
		}
		/// <summary>
		/// Get the initialization timeout
		/// </summary>
		/// <returns>Seconds NOIECETE be timed output by the initial request from CashDrawer</returns>
		public virtual int GetInitResponseTimeout()
		{
			return m_iXmlInitializeResponseTimeout;
		}
		/// <summary>
		/// Setting of Initialization timeout
		/// </summary>
		/// <param name="iTimeout">Time-out source by the initial request from the CashDrawer seconds</param>
		public virtual void SetInitResponseTimeout( int iTimeout )
		{
			m_iXmlInitializeResponseTimeout = iTimeout;
		}
		/// <summary>
		/// get switch of function change of printer unit
		/// </summary>
		/// <returns>Function change of printer unit</returns>
		//Sec#81 >>
		public virtual int GetMemorySwitch()
		{
			return m_iMemorySwitch;
		}
		/// <summary>
		/// Setting of switch of function change of printer unit.
		/// <param name="iSwitch">Function change of printer unit.</param>
		/// </summary>
		public virtual void SetMemorySwitch( int iSwitch )
		{
			m_iMemorySwitch = iSwitch;
		}
		//Sec#81 <<
		/// <summary>
		/// Acquire the value which is statistics information.
		/// </summary>
		/// <returns>Statistics information(true:support,false:non support)</returns>
		public virtual bool GetSupportStatistics()
		{
			return m_bSupportStatistics;
		}
		/// <summary>
		/// Setting of the value which is statistics information.
		/// </summary>
		/// <param name="bSupport">Becomes setting object(true:support,false:non support)</param>
		public virtual void SetSupportStatistics( bool bSupport )
		{
			m_bSupportStatistics = bSupport;
		}

		#region Sec#104 >>

		/// <summary>
		/// The class name of the error class with the drawer service is acquired.
		/// </summary>
		/// <returns>Class name of the error class</returns>
		public virtual string GetExceptionClassName()
		{
			return m_strExceptionClassName;
		}

		/// <summary>
		/// Setting of class name of error class with the drawer service.
		/// </summary>
		/// <param name="strClassName">Class name of error class</param>
		public virtual void SetExceptionClassName( string strClassName )
		{
			m_strExceptionClassName = strClassName;
		}

		#endregion Sec#104 <<

		#endregion

		#region Common Processing

		#region Equality Determination
		
		/// <summary>Comparing of specified objects</summary>
		/// <param name="objTarget">Specified target object</param>
		/// <returns>equality (TRUE/FALSE)</returns>
		public override bool Equals( object objTarget )
		{
			if ( objTarget == null )
			{
				return false;
			}

			CashDrawerSettingsStruct	itemObj;
			bool						bSame;
			// The on and off times are excluded from the base comparison and compared in converted
			// non-real-time units instead, so raw values that round to the same step count are
			// equal.
			string[]					targets = { "GetOnTime", "GetOffTime" };

			bSame = base.Equals( objTarget, targets );

			// A target of another type throws InvalidCastException here rather than returning
			// false.
			itemObj = (CashDrawerSettingsStruct)objTarget;

			if ( itemObj.GetOnTime( false ) != this.GetOnTime( false ) )
			{
				bSame = false;
			}

			if ( itemObj.GetOffTime( false ) != this.GetOffTime( false ) )
			{
				bSame = false;
			}

			return bSame;
		}

		#endregion

		#region Hash Code
		
		/// <summary>calculation of hash code from member variable of this instance</summary>
		/// <returns>hash code</returns>
		public override int GetHashCode()
		{
			// This hash comes from the base class and may not agree with the unit-based Equals
			// above.
			return base.GetHashCode();
		}

		#endregion
		#region Clone

		/// <summary>Clone processing</summary>
		/// <returns>Cloned object. With deep copy, when "ICloneable" is installed in the member variable side.</returns>
		public override object Clone()
		{
			CashDrawerSettingsStruct clone = new CashDrawerSettingsStruct();
			// Copies the raw ms values, not the converted units that the getters return.
			clone.SetOffTime( this.m_iOffTime );
			clone.SetOnTime( this.m_iOnTime );
			clone.SetOpenPulseLevel( this.m_iOpenPulseLevel );
			clone.SetPulseStep( this.m_iPulsStep );
			clone.SetPinNumber( this.m_iPinNumber );
			clone.SetForceSendSupport( this.m_bForceSendSupport );
			clone.SetWaitOpenTimeout( this.m_iWaitOpenTimeout );
			clone.SetStatusMultiDrawerDetect( this.m_bStatusMultiDrawerDetect );
			clone.SetPrinterAnalyzerAssemName( this.m_strPrinterAnalyzerAssemName );
			clone.SetPrinterAnalyzerClassName( this.m_strPrinterAnalyzerClassName );
			clone.SetPrinterInitAssemName( this.m_strPrinterInitAssemName );
			clone.SetPrinterInitClassName( this.m_strPrinterInitClassName );
			clone.SetPrinterName( this.m_strPrinterName );
			clone.SetInitResponseTimeout( this.m_iXmlInitializeResponseTimeout );
			clone.SetInitThreadTime( this.m_iXmlInitThreadTime );
			clone.SetMemorySwitch( this.m_iMemorySwitch );//Sec#81
			clone.SetSupportStatistics( this.m_bSupportStatistics );

			//Sec #104 >>
			clone.SetExceptionClassName( this.m_strExceptionClassName );	
			//Sec #104 <<

			return clone;
		}

		#endregion
		#endregion
	}
}
