namespace jp.co.mivolix.upos.core.v1_11_0002
{
	/// <summary>
	/// <c>CommonProperties</c> is a class to deal with the properties common in each device.
	/// </summary>
	/// <since>1.11</since>
	/// <version>$Revision: 1064 $</version>
	public class CommonProperties
	{
		/// <summary>
		/// CheckHealthText
		/// </summary>
		private string m_strCheckHealthText = "";

		/// <summary>
		/// Claimed
		/// </summary>
		private bool m_bClaimed;

		/// <summary>
		/// DeviceEnabled
		/// </summary>
		private bool m_bDeviceEnabled;

		/// <summary>
		/// FreezeEvents
		/// </summary>
		private bool m_bFreezeEvents;

		/// <summary>
		/// State
		/// </summary>
		private int m_iState = jp.co.mivolix.uposcommon.OPOS_Const.OPOS_S_CLOSED;

		/// <summary>
		/// CapPowerReporting
		/// </summary>
		private int m_iCapPowerReporting;

		/// <summary>
		/// PowerNotify
		/// </summary>
		private int m_iPowerNotify;

		/// <summary>
		/// PowerState
		/// </summary>
		private int m_iPowerState = jp.co.mivolix.uposcommon.OPOS_Const.OPOS_PS_UNKNOWN;

		/// <summary>
		/// AutoDisable
		/// </summary>
		private bool m_bAutoDisable;

		/// <summary>
		/// DataCount
		/// </summary>
		private int m_iDataCount;

		/// <summary>
		/// DataEventEnabled
		/// </summary>
		private bool m_bDataEventEnabled = true;

		/// <summary>
		/// OutputID
		/// </summary>
		private int m_iOutputID;

		/// <summary>
		/// CapStatisticsReporting
		/// </summary>
		private bool m_bCapStatisticsReporting;

		/// <summary>
		/// CapUpdateStatistics
		/// </summary>
		private bool m_bCapUpdateStatistics;

		/// <summary>
		/// CapUpdateFirmware
		/// </summary>
		private bool m_bCapUpdateFirmware;

		/// <summary>
		/// CapCompareFirmwareVersion
		/// </summary>
		private bool m_bCapCompareFirmwareVersion;


		/// <summary>
		/// See all happenings constructor.
		/// Constructor
		/// </summary>
		/// <since>1.11</since>
		public CommonProperties()
		{
		}

		/// <summary>
		/// <p>
		/// Initialize the manage a common attribute of the device.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void Reset()
		{
			m_strCheckHealthText = "";
			m_bClaimed = false;
			m_bDeviceEnabled = false;
			m_bFreezeEvents = false;
			// Resetting restores the construction defaults. Note the capability and notify fields
			// get explicit constant values here, while the constructor leaves them at zero.
			m_iState = jp.co.mivolix.uposcommon.OPOS_Const.OPOS_S_CLOSED;
			m_iCapPowerReporting = jp.co.mivolix.uposcommon.OPOS_Const.OPOS_PR_NONE;
			m_iPowerNotify = jp.co.mivolix.uposcommon.OPOS_Const.OPOS_PN_DISABLED;
			m_iPowerState = jp.co.mivolix.uposcommon.OPOS_Const.OPOS_PS_UNKNOWN;
			m_bAutoDisable = false;
			m_iDataCount = 0;
			m_bDataEventEnabled = true;
			m_iOutputID = 0;
			m_bCapStatisticsReporting = false;
			m_bCapUpdateStatistics = false;
			m_bCapUpdateFirmware = false;
			m_bCapCompareFirmwareVersion = false;
		}		

		/// <summary>
		/// <p>
		/// Read the MIVOLIX UPOS Version.
		/// </p>
		/// </summary>
		/// <returns>
		/// returns Version of MIVOLIX UPOS.
		/// Version >= 1.12.0002 = UPOS 1.12
		/// Version &lt;  1.12.0002 = UPOS 1.11
		/// </returns>
		/// <since>2.0.0002</since>
		private static string ver = "";
		/// <summary>
		/// These static fields keep only the last result. Concurrent callers can overwrite each
		/// other's values.
		/// </summary>
		private static string param = "";
		public static string GetUposVersion()
		{
				// When the setup file cannot be found or read, Load throws from FileStream and the
				// exception propagates to the caller. The "false" default is never returned in
				// that case.
				ver = GetVersionInfo();
				param = Load(ver);
				return param;
			
		}

		/// <summary>
		/// <p>
		/// Get the CheckHealthText.
		/// </p>
		/// </summary>
		/// <returns>Result text on execution of the CheckHealth</returns>
		/// <since>1.11</since>
		public virtual string GetCheckHealthText()
		{
			return m_strCheckHealthText;
		}

		/// <summary>
		/// <p>
		/// Set the CheckHealthText.
		/// </p>
		/// </summary>
		/// <param name="strCheckHealthText">Result text on execution of the CheckHealth</param>
		/// <since>1.11</since>
		public virtual void SetCheckHealthText(string strCheckHealthText)
		{
			m_strCheckHealthText = strCheckHealthText;
		}

		/// <summary>
		/// <p>
		/// Get the Claimed.
		/// </p>
		/// </summary>
		/// <returns>Claimed</returns>
		/// <since>1.11</since>
		public virtual bool GetClaimed()
		{
			return m_bClaimed;
		}

		/// <summary>
		/// <p>
		/// Set the Claimed.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetClaimed(bool bClaimed)
		{
			m_bClaimed = bClaimed;
		}

		/// <summary>
		/// <p>
		/// Get the DeviceEnabled.
		/// </p>
		/// </summary>
		/// <returns>DeviceEnabled</returns>
		/// <since>1.11</since>
		public virtual bool GetDeviceEnabled()
		{
			return m_bDeviceEnabled;
		}

		/// <summary>
		/// <p>
		/// Set the DeviceEnabled.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetDeviceEnabled(bool bDeviceEnabled)
		{
			m_bDeviceEnabled = bDeviceEnabled;
		}

		/// <summary>
		/// <p>
		/// Get the FreezeEvents.
		/// </p>
		/// </summary>
		/// <returns>FreezeEvents</returns>
		/// <since>1.11</since>
		public virtual bool GetFreezeEvents()
		{
			return m_bFreezeEvents;
		}

		/// <summary>
		/// <p>
		/// Set the FreezeEvents.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetFreezeEvents(bool bFreezeEvents)
		{
			m_bFreezeEvents = bFreezeEvents;
		}

		/// <summary>
		/// <p>
		/// Get the State.
		/// </p>
		/// </summary>
		/// <returns>State</returns>
		/// <since>1.11</since>
		public virtual int GetState()
		{
			return m_iState;
		}

		/// <summary>
		/// <p>
		/// Set the State.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetState(int iState)
		{
			m_iState = iState;
		}

		/// <summary>
		/// <p>
		/// Get the CapPowerReporting.
		/// </p>
		/// </summary>
		/// <returns>CapPowerReporting</returns>
		/// <since>1.11</since>
		public virtual int GetCapPowerReporting()
		{
			return m_iCapPowerReporting;
		}

		/// <summary>
		/// <p>
		/// Set the CapPowerReporting.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetCapPowerReporting(int iCapPowerReporting)
		{
			m_iCapPowerReporting = iCapPowerReporting;
		}

		/// <summary>
		/// <p>
		/// Get the PowerNotify.
		/// </p>
		/// </summary>
		/// <returns>PowerNotify</returns>
		/// <since>1.11</since>
		public virtual int GetPowerNotify()
		{
			return m_iPowerNotify;
		}

		/// <summary>
		/// <p>
		/// Set the PowerNotify.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetPowerNotify(int iPowerNotify)
		{
			m_iPowerNotify = iPowerNotify;
		}

		/// <summary>
		/// <p>
		/// Get the PowerState.
		/// </p>
		/// </summary>
		/// <returns>PowerState</returns>
		/// <since>1.11</since>
		public virtual int GetPowerState()
		{
			return m_iPowerState;
		}

		/// <summary>
		/// <p>
		/// Set the PowerState.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetPowerState(int iPowerState)
		{
			m_iPowerState = iPowerState;
		}

		/// <summary>
		/// <p>
		/// Get the AutoDisable.
		/// </p>
		/// </summary>
		/// <returns>AutoDisable</returns>
		/// <since>1.11</since>
		public virtual bool GetAutoDisable()
		{
			return m_bAutoDisable;
		}

		/// <summary>
		/// <p>
		/// Set the AutoDisable.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetAutoDisable(bool bAutoDisable)
		{
			m_bAutoDisable = bAutoDisable;
		}

		/// <summary>
		/// <p>
		/// Get the DataCount.
		/// </p>
		/// </summary>
		/// <returns>DataCount</returns>
		/// <since>1.11</since>
		public virtual int GetDataCount()
		{
			return m_iDataCount;
		}

		/// <summary>
		/// <p>
		/// Set the DataCount.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetDataCount(int iDataCount)
		{
			m_iDataCount = iDataCount;
		}

		/// <summary>
		/// <p>
		/// Get the DataEventEnabled.
		/// </p>
		/// </summary>
		/// <returns>DataEventEnabled</returns>
		/// <since>1.11</since>
		public virtual bool GetDataEventEnabled()
		{
			return m_bDataEventEnabled;
		}

		/// <summary>
		/// <p>
		/// Set the DataEventEnabled.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetDataEventEnabled(bool bDataEventEnabled)
		{
			m_bDataEventEnabled = bDataEventEnabled;
		}

		/// <summary>
		/// <p>
		/// Get the OutputID.
		/// </p>
		/// </summary>
		/// <returns>OutputID</returns>
		/// <since>1.11</since>
		public virtual int GetOutputID()
		{
			return m_iOutputID;
		}

		/// <summary>
		/// <p>
		/// Set the OutputID.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetOutputID(int iOutputID)
		{
			m_iOutputID = iOutputID;
		}

		/// <summary>
		/// <p>
		/// Get the CapStatisticsReporting.
		/// </p>
		/// </summary>
		/// <returns>CapStatisticsReporting</returns>
		/// <since>1.11</since>
		public virtual bool GetCapStatisticsReporting()
		{
			return m_bCapStatisticsReporting;
		}

		/// <summary>
		/// <p>
		/// Set the CapStatisticsReporting.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetCapStatisticsReporting(bool bCapStatisticsReporting)
		{
			m_bCapStatisticsReporting = bCapStatisticsReporting;
		}

		/// <summary>
		/// <p>
		/// Get the CapUpdateStatistics.
		/// </p>
		/// </summary>
		/// <returns>CapUpdateStatistics</returns>
		/// <since>1.11</since>
		public virtual bool GetCapUpdateStatistics()
		{
			return m_bCapUpdateStatistics;
		}

		/// <summary>
		/// <p>
		/// Set the CapUpdateStatistics.
		/// </p>
		/// </summary>
		/// <since>1.11</since>
		public virtual void SetCapUpdateStatistics(bool bCapUpdateStatistics)
		{
			m_bCapUpdateStatistics = bCapUpdateStatistics;
		}

		/// <summary>
		/// <p>
		/// Get the CapUpdateFirmware.
		/// </p>
		/// </summary>
		/// <returns>CapUpdateFirmware</returns>
		/// <since>1.13</since>
		public virtual bool GetCapUpdateFirmware()
		{
			return m_bCapUpdateFirmware;
		}

		/// <summary>
		/// <p>
		/// Set the CapUpdateFirmware.
		/// </p>
		/// </summary>
		/// <since>1.13</since>
		public virtual void SetCapUpdateFirmware(bool value)
		{
			m_bCapUpdateFirmware = value;
		}

		/// <summary>
		/// <p>
		/// Get the CapCompareFirmwareVersion.
		/// </p>
		/// </summary>
		/// <returns>CapCompareFirmwareVersion</returns>
		/// <since>1.13</since>
		public virtual bool GetCapCompareFirmwareVersion()
		{
			return m_bCapCompareFirmwareVersion;
		}

		/// <summary>
		/// <p>
		/// Set the CapCompareFirmwareVersion.
		/// </p>
		/// </summary>
		/// <since>1.13</since>
		public virtual void SetCapCompareFirmwareVersion(bool value)
		{
			m_bCapCompareFirmwareVersion = value;
		}

		/// <summary>
		/// Returns the path of SetupPOS.properties, built from the POS for .NET ControlAssemblies
		/// registry value. Any failure, such as a missing key where regKey is null, is swallowed
		/// and returns the path built so far, possibly empty.
		/// </summary>
		public static string GetVersionInfo()
		{
			Microsoft.Win32.RegistryKey regKey = null;
			string strFileName = "";

			try
			{
				string s = "\\ControlAssemblies";

				// A 32-bit registration on 64-bit Windows lives under Wow6432Node, so the key is
				// chosen by OS bitness, not process bitness.
				if (opos.process.ProcessBitness.Is64BitOperatingSystem())
				{
					regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\POSfor.NET" + s, false);
				}
				else
				{
					regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\POSfor.NET" + s, false);
				}

				strFileName = (string)regKey.GetValue("EPSONSOs", "");

				// When the registered folder is a trace subfolder, its parent is used. Example:
				// C:\X\trace\ becomes C:\X, then C:\X\SetupPOS\SetupPOS.properties.
				if (strFileName.EndsWith("\\trace") || strFileName.EndsWith("\\trace\\"))
				{
					strFileName = strFileName.Substring(0, strFileName.LastIndexOf("\\trace"));
				}
				strFileName = strFileName + "\\SetupPOS\\SetupPOS.properties";

				// If the parent-based path does not exist, the raw registered folder is tried
				// instead. Existence is not checked again.
				if (!System.IO.File.Exists(strFileName))
				{
					strFileName = (string)regKey.GetValue("EPSONSOs", "");
					strFileName = strFileName + "\\SetupPOS\\SetupPOS.properties";
				}
			}
			catch (System.Exception)
			{
			}
			return strFileName;
		}

		// ファイル名版のOPOSLib.Loadメソッドを定義
		// Remark: "Upos.Spec="と記載されている行は、従来1行だけだったが、1.11に対応した今は2行存在する。

		// それぞれ"Upos.Spec=","Upos.Spec_c="の形式で別れているため、1.11は後者を読み込む。
		internal static string Load(string strFilename)
		{
			// The stream is closed in finally even when reading throws.
			System.IO.Stream stream = null;
			string ret = "false";
			try
			{
				stream = new System.IO.FileStream(strFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				ret = Load(stream);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}
			return ret;
		}

		// ファイルストリーム版のOPOSLib.Loadメソッドを定義
		internal static string Load(System.IO.Stream objStream)
		{
			System.IO.StreamReader objReader = null;
			string strUposver = "";
			try
			{
				objReader = new System.IO.StreamReader(objStream, System.Text.Encoding.UTF8);
				string strLine;
				while ((strLine = objReader.ReadLine()) != null)
				{
					// Blank lines and lines starting with # are skipped. A line with leading
					// spaces before # is not treated as a comment.
					if (strLine.Trim().Length == 0 || strLine[0] == '#')
					{
						continue;
					}
					int iEqIx = strLine.IndexOf('=');
					if (iEqIx == -1)
					{
						continue;
					}
					string strParamName = strLine.Substring(0, iEqIx).Trim();
					// Only the Upos.Spec_c key is read, not Upos.Spec. If the key appears more
					// than once, the last occurrence wins. If it is absent, the result is an empty
					// string.
					if (strParamName == "Upos.Spec_c")
					{
						strUposver = strLine.Substring(iEqIx + 1).Trim();
					}
				}
			}
			finally
			{
				if (objReader != null)
				{
					objReader.Close();
				}
			}

			return strUposver;
		}
	}
}
