/*
 * Holds the MICR service's property values. State and CapPowerReporting are read and written
 * through the POS for .NET CommonProperties object given to the constructor. The last decoded
 * check data is kept as a cloned MICRDataStruct, and the per-field setters and getters all go
 * through that stored copy. Until SetMICRData stores one, and after Reset or ResetMICRDataField,
 * the setters do nothing and the getters return an empty string or 99. Reset also turns DataEvent
 * delivery off and clears CapValidationDevice.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.micr
{
    using System;
	
    /// <summary> UposMICRProperties
	/// </summary>
    public class MICRProperties : CommonProperties
    {
		/// <summary>共通プロパティクラスオブジェクト </summary>
		protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;
		/// <summary>ValidationDeviceの設定值 </summary>
		private bool m_bCapValidationDevice;
		
		/// <summary>読取り値格納領域 </summary>
		protected MICRDataStruct m_objMICRData;
		/// <summary>文字列格納領域初期値 </summary>
		protected string m_strDefaultValue = "";

        public MICRProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties properties)
        {
            // This is the only link to the POS for .NET property object; GetState, SetState and
            // the CapPowerReporting pair all dereference it, so it must be non-null before any of
            // them runs.
            m_objProperties = properties;
        }
		/// <summary> プロパティのリセット </summary>
		public override void Reset()
		{
			// The base reset runs first, then the MICR-specific fields are cleared, so a new
			// SetMICRData call is needed before any field setter has an effect again.
			base.Reset();
			// DataEvent disable
			SetDataEventEnabled(false);
			m_bCapValidationDevice = false;
			ResetMICRDataField();
		}
		
		/// <summary> State取得処理 </summary>
		public override int GetState()
		{
			// The ControlState value is returned as its underlying int; SetState does the reverse
			// cast without checking the number's range.
			return (int)m_objProperties.State;
		}
		
		
		/// <summary> State格納処理 </summary>
		public override void SetState(int iState)
		{
            m_objProperties.State = (Microsoft.PointOfService.ControlState)iState;
		}
		
		/// <summary> PowerReporting取得処理 </summary>
		public override int GetCapPowerReporting()
		{
			return (int) m_objProperties.CapPowerReporting;
		}
		
		/// <summary> PowerReporting格納処理 </summary>
		public override void  SetCapPowerReporting(int iCapPowerReporting)
		{
			m_objProperties.CapPowerReporting = (Microsoft.PointOfService.PowerReporting) iCapPowerReporting;
		}
		
		/// <summary> 読取り値の領域をクリア。 </summary>
		public virtual void  ResetMICRDataField()
		{
			// Dropping the reference makes every getter fall back to its default and every field
			// setter a no-op until SetMICRData stores new data.
			m_objMICRData = null;
		}
		
		/// <summary> 読取り値を格納する。 </summary>
		/// <param name="objData"> 読取り値
		/// null以外であったら、中身をクローンする。
		/// null であったら、読取り値の領域に読取り値を格納できない。
		/// </param>
		public virtual void  SetMICRData(MICRDataStruct objData)
		{
			// A null argument keeps the earlier stored data rather than clearing it;
			// ResetMICRDataField is the way to clear it.
			if (objData != null)
			{
				m_objMICRData = (MICRDataStruct) objData.Clone();
			}
		}
		
		
		/// <summary> CapValidationDeviceプロパティを格納する </summary>
		public virtual bool GetCapValidationDevice()
		{
			return m_bCapValidationDevice;
		}
		
		/// <summary> CapValidationDeviceプロパティを格納する </summary>
		public virtual void  SetCapValidationDevice(bool bCapValidationDevice)
		{
			m_bCapValidationDevice = bCapValidationDevice;
		}

		/// <summary> AccountNumberを格納する </summary>
		public virtual void SetAccountNumber(string strAccountNum)
		{
			// Each field setter below writes into the stored copy only; with no copy stored, the
			// value is dropped without error.
			if (m_objMICRData != null)
				m_objMICRData.SetAccountNumber(strAccountNum);
		}
		
		/// <summary> Amountを格納する </summary>
		public virtual void  SetAmount(String strAmount)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetAmount(strAmount);
		}
		
		/// <summary> BankNumberを格納する </summary>
		public virtual void  SetBankNumber(String strBankNumber)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetBankNumber(strBankNumber);
		}
		
		/// <summary> CheckTypeを格納する </summary>
		public virtual void  SetCheckType(int iCheckType)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetCheckType(iCheckType);
		}
		
		/// <summary> CountryCodeを格納する </summary>
		public virtual void  SetCountryCode(int iCountryCode)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetCountryCode(iCountryCode);
		}
		
		/// <summary> EPCを格納する </summary>
		public virtual void  SetEPC(String strEPC)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetEPC(strEPC);
		}
		
		/// <summary> RawDataを格納する </summary>
		public virtual void  SetRawData(String strRawData)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetRawData(strRawData);
		}
		
		/// <summary> SerialNumberを格納する </summary>
		public virtual void  SetSerialNumber(String strSerialNumber)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetSerialNumber(strSerialNumber);
		}
		
		/// <summary> TransitNumberを格納する </summary>
		public virtual void  SetTransitNumber(String strTransitNumber)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetTransitNumber(strTransitNumber);
		}
		
		
		/// <summary> AccountNumberを取得する </summary>
		public virtual string GetAccountNumber()
		{
			if (m_objMICRData == null)
			{
				// The fallback is m_strDefaultValue, which is empty unless a subclass changes it;
				// every string getter below uses the same fallback.
				return m_strDefaultValue;
			}
			else
			{
				return m_objMICRData.GetAccountNumber();
			}
		}
		
		/// <summary> Amountを取得する</summary>
		public virtual string GetAmount()
		{
			if (m_objMICRData == null)
			{
				return m_strDefaultValue;
			}
			else
			{
				return m_objMICRData.GetAmount();
			}
		}
		
		/// <summary> BankNumberを取得する </summary>
		public virtual string GetBankNumber()
		{
			if (m_objMICRData == null)
			{
				return m_strDefaultValue;
			}
			else
			{
				return m_objMICRData.GetBankNumber();
			}
		}
		
		/// <summary> CheckTypeを取得する</summary>
		public virtual int GetCheckType()
		{
			if (m_objMICRData == null)
			{
				// Both integer getters fall back to 99 when no data is stored; MICRDecoder.Reset
				// uses the same value for its CheckType and CountryCode.
				return 99;
			}
			else
			{
				return m_objMICRData.GetCheckType();
			}
		}
		
		/// <summary> CountryCodeを取得する </summary>
		public virtual int GetCountryCode()
		{
			if (m_objMICRData == null)
			{
				return 99;
			}
			else
			{
				return m_objMICRData.GetCountryCode();
			}
		}
		
		/// <summary> EPCを取得する</summary>
		public virtual string GetEPC()
		{
			if (m_objMICRData == null)
			{
				return m_strDefaultValue;
			}
			else
			{
				return m_objMICRData.GetEPC();
			}
		}
		
		/// <summary> RawDataを取得する </summary>
		public virtual string GetRawData()
		{
			if (m_objMICRData == null)
			{
				return m_strDefaultValue;
			}
			else
			{
				return m_objMICRData.GetRawData();
			}
		}
		
		/// <summary> SerialNumberを取得する </summary>
		public virtual string GetSerialNumber()
		{
			if (m_objMICRData == null)
			{
				return m_strDefaultValue;
			}
			else
			{
				return m_objMICRData.GetSerialNumber();
			}
		}
		
		/// <summary> TransitNumberを取得する</summary>
		public virtual string GetTransitNumber()
		{
			if (m_objMICRData == null)
			{
				return m_strDefaultValue;
			}
			else
			{
				return m_objMICRData.GetTransitNumber();
			}
		}
	}
}
