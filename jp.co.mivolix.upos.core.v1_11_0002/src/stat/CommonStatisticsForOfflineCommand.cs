/*
 * Sets up printer statistics collection, optionally tied to a live printer. With a port control,
 * it reads the response analyzer's name and assembly from the device XML for the physical name,
 * builds that analyzer, and flags device data as obtainable. It then loads the statistics
 * properties for the given categories, picks and creates the save directory, hooks printer
 * responses when an analyzer exists, and starts the powered-hours count.
 */
using System;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;

namespace jp.co.mivolix.upos.core.v1_11_0002.stat
{
	/// <summary>
	/// Printers CommonStatistic class with a corresponding Offline Command
	/// </summary>
	public class CommonStatisticsForOfflineCommand : CommonStatistics
	{
		//*****************************************************************
		// Methods
		//*****************************************************************

		/// <summary>
		/// Create an instance
		/// </summary>
		/// <param name="objDataStruct">Statistics information structure</param>
		/// <param name="objPortControl">Communication port control</param>
		/// <param name="strCategories">Category</param>
		/// <param name="strSaveFileName">Save file name</param>
		protected override void CreateInstance(StatisticsDataStruct objDataStruct, 
								BasePortControl objPortControl, 
								string[] strCategories, 
								string strSaveFileName)
		{
			try
			{
				m_objDataStruct = objDataStruct;

				if(objPortControl != null)
				{
					m_objPortControl = objPortControl;

					//Get the response analyzer
					XMLParser objParser = new XMLParser();
					// The device tree for the physical name has to be loaded before GetDeviceInfo
					// can return its entry.
					objParser.LoadDeviceTree(m_objDataStruct.GetPhysicalName());
					BaseXMLDeviceInfo objDeviceInfo =
						objParser.GetDeviceInfo(m_objDataStruct.GetPhysicalName());
					string strAnalyzerName = objDeviceInfo.GetValue("PrinterIO","ResponseAnalyzer");
					string strAnalyzerAssem = objDeviceInfo.GetValue("PrinterIO","ResponseAnalyzerAssem");
					m_objAnalyzer = ResponseAnalyzerFactory.CreateInstance(m_objPortControl,
						strAnalyzerName,strAnalyzerAssem, true);

					m_bGetDeviceDataFlag = true;
				}

				m_strSaveFileName = strSaveFileName;
				m_objProperty = new StatisticsProperty();
				m_objProperty.ReadStatisticsProperties(strCategories, m_objDataStruct.GetPhysicalName());

				// An empty directory path means none was configured, so the service's temporary
				// "Statistics" path is used instead.
				if(m_objDataStruct.GetDirecoryPath().Equals(""))
				{
					string strEmulate = null;
					strEmulate = XMLParser.GetServiceTemporaryPath("Statistics");
					m_strXMLDirectory = strEmulate;
				}
				else
				{
					m_strXMLDirectory = m_objDataStruct.GetDirecoryPath();
				}
				System.IO.FileInfo objFileInfo = new System.IO.FileInfo(m_strXMLDirectory);
				// Only a SecurityException is ignored here; any other failure creating the
				// directory reaches the outer catch and is thrown to the caller.
				try
				{
					System.IO.Directory.CreateDirectory(objFileInfo.FullName);
				}
				catch(System.Security.SecurityException)
				{
					// The exception is not handed over when the audit folder cannot be made. 
				}

				// This method only assigns the analyzer when a port control is given, so without
				// one the response listener is not registered.
				if(m_objAnalyzer != null)
				{
					m_objAnalyzer.AddPrinterResponseListener(
						new NotifyPrinterResponse(this.NotifyPrinterResponse),
						520, false);
				}
				StartHoursPoweredCount();
			}
			catch(Exception exception)
			{
				throw exception; 
			}
		}
	}
}
