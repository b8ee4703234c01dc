/*
 * Carries the identifying details of one device, which StatisticsFactory reads to choose, build
 * and name a statistics object. Most setters ignore null or empty input, so the earlier value
 * stays; that value is initially an empty string. Several setters also cut the text at the first
 * null character through RemoveNullCharactor. SetPortType derives the interface name from a
 * port-name table, while the UPOS version and directory path are stored exactly as given.
 */
using System;
using System.Text;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
	///<summary> 統計情報ファクトリでデバイス情報を受け渡すのに使用する
	/// </summary>
	public class StatisticsDataStruct
	{
		/// <summary> クラス名称を返します。
		/// </summary>
		public virtual string GetClassName()
		{
			// StatisticsFactory.CreateInstance returns null while this is still the empty default,
			// and compares it with the full type name of a cached object.
			return m_strStatisticsClassName;	
		}
        
		/// <summary> クラス名称を設定します。
		/// </summary>
		public virtual void SetClassName(string strClassName)
		{
			if(strClassName != null && strClassName.Length>0)
			{
				m_strStatisticsClassName = strClassName;
			}
		}
        
		/// <summary> アセンブリ名称を返します。
		/// </summary>
		public virtual string GetAssemName()
		{
			return m_strAssemName;
		}
        
		/// <summary> アセンブリ名称を設定します。
		/// </summary>
		public virtual void SetAssemName(string strAssemName)
		{
			if(strAssemName != null && strAssemName.Length>0)
			{
				m_strAssemName = strAssemName;
			}
		}
        
		/// <summary> 定義ファイル名称を返します。
		/// </summary>
		public virtual string GetPhysicalName()
		{
			return m_strPhysicalDeviceName;
		}
        
		/// <summary> 定義ファイル名称を設定します。
		/// </summary>
		public virtual void SetPhysicalName(string strPhysicalName)
		{
			if(strPhysicalName != null && strPhysicalName.Length>0)
			{
				// Text from the first null character onward is dropped, so "P1\0\0" is stored as
				// "P1".
				m_strPhysicalDeviceName = RemoveNullCharactor(strPhysicalName);
			}
		}
        
		/// <summary> 製造番号を返します。
		/// </summary>
		public virtual string GetSerialNumber()
		{
			return m_strSerialNumber;
		}
        
		/// <summary> 製造番号を設定します。
		/// </summary>
		public virtual void SetSerialNumber(string strSerialNumber)
		{
			// When non-empty, the serial number becomes the last dot-separated part of the
			// factory's save-file name.
			if(strSerialNumber != null && strSerialNumber.Length>0)
			{
				m_strSerialNumber = RemoveNullCharactor(strSerialNumber);
			}
		}
        
		/// <summary> メーカ名を返します。
		/// </summary>
		public virtual string GetManufacturerName()
		{
			return m_strManufacturerName;
		}
        
		/// <summary> メーカ名を設定します。
		/// </summary>
		public virtual void SetManufacturerName(string strManufacturerName)
		{
			if(strManufacturerName != null && strManufacturerName.Length>0)
			{
				m_strManufacturerName = strManufacturerName;
			}
		}
        
		/// <summary> 製造日を返します。
		/// </summary>
		public virtual string GetManufacturerDate()
		{
			return m_strManufacturerDate;
		}
        
		/// <summary> 製造日を設定します。
		/// </summary>
		public virtual void SetManufacturerDate(string strManufacturerDate)
		{
			if(strManufacturerDate != null && strManufacturerDate.Length>0)
			{
				m_strManufacturerDate = strManufacturerDate;
			}
		}
        
		/// <summary> FWリビジョンを返します。
		/// </summary>
		public virtual string GetFirmwareVersion()
		{
			return m_strFirmwareVersion;
		}
        
		/// <summary> FWリビジョンを設定します。
		/// </summary>
		public virtual void SetFirmwareVersion(string strFirmwareVersion)
		{
			if(strFirmwareVersion != null && strFirmwareVersion.Length>0)
			{
				m_strFirmwareVersion = RemoveNullCharactor(strFirmwareVersion);
			}
		}
        
		/// <summary> デバイスリビジョンを返します。
		/// </summary>
		public virtual string GetDeviceRivision()
		{
			return m_strDeviceRivision;
		}
        
		/// <summary> デバイスリビジョンを設定します。
		/// </summary>
		public virtual void SetDeviceRivision(string strDeviceRivision)
		{
			if(strDeviceRivision != null && strDeviceRivision.Length>0)
			{
				m_strDeviceRivision = RemoveNullCharactor(strDeviceRivision);
			}
		}
        
		/// <summary> インターフェイス名称を返します。
		/// </summary>
		public virtual string GetInterfaceName()
		{
			return m_strInterfaceName;
		}
        
		/// <summary> インターフェイス名称を設定します。
		/// </summary>
		public virtual void SetInterfaceName(string strInterfaceName)
		{
			if(strInterfaceName != null && strInterfaceName.Length>0)
			{
				m_strInterfaceName = RemoveNullCharactor(strInterfaceName);
			}
		}
        
		/// <summary> インターフェイスポート種別を返します。
		/// </summary>
		public virtual int GetPortType()
		{
			return m_iPortType;
		}
        
		/// <summary> インターフェイスポート種別を設定し、対応するインターフェイス名称を設定します。
		/// </summary>
		public virtual void SetPortType(int iPortType)
		{
			if(iPortType != -1)
			{
				// The value -1 means no port and is ignored. Any other value must be a valid index
				// into StatisticsParserConst.DVS_STR_PORT_NAME. That entry then goes through
				// SetInterfaceName, so an empty entry leaves the interface name unchanged.
				m_iPortType = iPortType;
				SetInterfaceName(StatisticsParserConst.DVS_STR_PORT_NAME[iPortType]);
			}
		}
        
		/// <summary> UPOSバージョンを返します。
		/// </summary>
		public virtual string GetUPOSVersion(bool bAppend)
		{
			string ver = m_strUPOSVersion;
			if (bAppend)
			{
				// "1.14" with bAppend true gives "1.14.1"; a null version gives ".1", since C#
				// concatenation treats null as empty.
				ver += ".1";
			}
			return ver;
		}
        
		/// <summary> UPOSバージョンをセットします。
		/// </summary>
		public virtual void SetUPOSVersion(string strUPOSVersion)
		{
			// Unlike most setters, this one and SetDirectoryPath store null or empty values as
			// given.
			m_strUPOSVersion = strUPOSVersion;
		}
        
		/// <summary> UPOSデバイスが格納されているディレクトリのパスを返します。
		/// </summary>
		public virtual string GetDirecoryPath()
		{
			return m_strDirectoryPath;
		}
        
		/// <summary> UPOSデバイスが格納されているディレクトリのパスを設定します。
		/// </summary>
		public virtual void SetDirectoryPath(string strPath)
		{
			m_strDirectoryPath = strPath;
		}

		/// <summary> ヌル文字を削除した文字列を取得する。
		/// </summary>
		protected virtual string RemoveNullCharactor(string strTrans)
		{
			/* ヌル文字を削除する */
			byte[] bytes = (new ByteArray(strTrans)).GetBytes();
			int i = 0;

			// Scans for the first zero byte; i ends at its position, or at the full length if
			// there is none.
			for (i=0; bytes.Length > i; i++)
			{
				if (bytes[i] == 0x00)
				{
					break;
				}
			}

			/* 文字列コピー */
			char[] c = new char [bytes.Length];
			bytes.CopyTo(c, 0);
			// Each byte is copied into a char and only the first i are kept, so bytes
			// 'A','B',0,'C' yield "AB".
			return new string(c, 0, i);
		}

		/// <summary>
		/// String fields default to empty, so getters return empty rather than null unless
		/// SetUPOSVersion or SetDirectoryPath stored null.
		/// </summary>
		protected string m_strStatisticsClassName = ""; 
		protected string m_strAssemName = ""; 
		protected string m_strPhysicalDeviceName = ""; 
		protected string m_strUPOSVersion = "";
		/// <summary>
		/// -1 marks that no port type has been set, matching the guard in SetPortType.
		/// </summary>
		protected int m_iPortType = -1;
		protected string m_strSerialNumber = ""; 
		protected string m_strManufacturerName = "";
		protected string m_strManufacturerDate = "";
		protected string m_strFirmwareVersion = "";
		protected string m_strDeviceRivision = "";
		protected string m_strInterfaceName = "";
		protected string m_strDirectoryPath = "";
	}
}
