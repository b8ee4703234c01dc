/*
 * Keeps the MICR-specific property state for a service object: the validation-capability flag and
 * a copy of the last decoded MICR record. State and CapPowerReporting are not stored here but
 * forwarded to the Microsoft.PointOfService CommonProperties object given to the constructor, with
 * casts between int and the library enums. Field setters act only after SetMICRData has stored a
 * record. Getters fall back to an empty string or 99 when there is none.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.micr 
{
	public class MICRProperties:CommonProperties
	{
		/// <summary>
		/// State and CapPowerReporting read and write through this object without a null check, so
		/// the constructor argument must not be null.
		/// </summary>
		protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;
		/// <summary>
		/// Every string getter returns this while no record is stored; nothing in this class
		/// changes it.
		/// </summary>
		protected string m_strDefaultValue ="";

		public MICRProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties properties):base()
		{
			m_objProperties = properties;
		}

		public override void Reset()
		{
			base.Reset();
			SetDataEventEnabled(false);
			// Reset turns off data events and clears the capability flag, so code that sets the
			// flag must set it again after each Reset; dropping the record makes the getters
			// return their defaults until the next SetMICRData.
			m_bCapValidationDevice = false;
			ResetMICRDataField();
		}

		/// <summary>
		/// State プロパティの取得
		/// </summary>
		public override int GetState()
		{
			// Casts the library ControlState to int; SetState casts back with no range check, so
			// any int is stored as given.
			return ((int) m_objProperties.State);
		}

		/// <summary>
		/// State プロパティのセット
		/// </summary>
		public override void SetState(int iState)
		{
			m_objProperties.State = ( ControlState) iState;
		}

		/// <summary>
		/// CapPowerReporting プロパティの取得
		/// </summary>
		public override int GetCapPowerReporting()
		{
			return ((int) m_objProperties.CapPowerReporting);
		}

		/// <summary>
		/// CapPowerReporting プロパティのセット
		/// </summary>
		public override void SetCapPowerReporting(int iCapPowerReporting)
		{
			m_objProperties.CapPowerReporting = (PowerReporting) iCapPowerReporting;
		}


		/// <summary>
		/// MICRDataフィールドを初期化します
		/// </summary>
		public virtual void ResetMICRDataField()
		{
			m_objMICRData = null;
		}

		/// <summary>
		/// MICRDataフィールドを設定します。 
		/// </summary>
		public virtual void SetMICRData(MICRDataStruct objData)
		{
			// A null argument is ignored and keeps the previous record; only ResetMICRDataField
			// clears it.
			if( null != objData)
			{
				m_objMICRData = (MICRDataStruct)objData.Clone();
			}
		}
		/// <summary>
		/// Null until SetMICRData receives a non-null record, and again after ResetMICRDataField;
		/// every field accessor checks it first.
		/// </summary>
		protected MICRDataStruct m_objMICRData;

		/// <summary>
		/// CapValidationDevice プロパティの取得
		/// </summary>
		public virtual bool GetCapValidationDevice()
		{
			return m_bCapValidationDevice;
		}

		/// <summary>
		/// CapValidationDevice プロパティのセット
		/// </summary>
		public virtual void SetCapValidationDevice(bool bCapValidationDevice)
		{
			m_bCapValidationDevice = bCapValidationDevice;
		}
		/// <summary>
		/// Starts false and Reset clears it; the device services set it in InitializeProperties or
		/// ExtendDeviceSetting.
		/// </summary>
		private bool m_bCapValidationDevice;

		/// <summary>
		/// AccountNumber プロパティのセット
		/// </summary>
		public virtual void SetAccountNumber(string strAccountNum)
		{
			// Like the other field setters, does nothing when no record is stored, so a value set
			// before SetMICRData is lost.
			if( null != m_objMICRData)
			{
				m_objMICRData.SetAccountNumber(strAccountNum);
			}
		}


		/// <summary>
		/// Amount プロパティのセット
		/// </summary>
		public virtual void SetAmount( string strAmount)
		{
			if( null != m_objMICRData)
			{
				m_objMICRData.SetAmount(strAmount);
			}
		}


		/// <summary>
		/// BankNumber プロパティのセット
		/// </summary>
		public virtual void SetBankNumber(string strBankNumber)
		{
			if( null != m_objMICRData)
			{
				m_objMICRData.SetBankNumber(strBankNumber);
			}
		}


		/// <summary>
		/// CheckType プロパティのセット
		/// </summary>
		public virtual void SetCheckType( int iCheckType)
		{
			if( null != m_objMICRData)
			{
				m_objMICRData.SetCheckType(iCheckType);
			}
		}


		/// <summary>
		/// CountryCode プロパティのセット
		/// </summary>
		public virtual void SetCountryCode( int iCountryCode)
		{
			if( null != m_objMICRData)
			{
				m_objMICRData.SetCountryCode(iCountryCode);
			}
		}


		/// <summary>
		/// EPC プロパティのセット
		/// </summary>
		public virtual void SetEPC( string strEPC)
		{
			if( null != m_objMICRData)
			{
				m_objMICRData.SetEPC(strEPC);
			}
		}

		/// <summary>
		/// RawData プロパティのセット
		/// </summary>
		public virtual void SetRawData( string strRawData)
		{
			if( null != m_objMICRData)
			{
				m_objMICRData.SetRawData(strRawData);
			}
		}


		/// <summary>
		/// SerialNumber プロパティのセット
		/// </summary>
		public virtual void SetSerialNumber( string strSerialNumber)
		{
			if( null != m_objMICRData)
			{
				m_objMICRData.SetSerialNumber(strSerialNumber);
			}
		}

		/// <summary>
		/// TransitNumber プロパティのセット
		/// </summary>
		public virtual void SetTransitNumber( string strTransitNumber)
		{
			if( null != m_objMICRData)
			{
				m_objMICRData.SetTransitNumber(strTransitNumber);
			}
		}


		/// <summary>
		/// AccountNumber プロパティの取得
		/// </summary>
		public virtual string GetAccountNumber()
		{
			// Like the other string getters, returns m_strDefaultValue instead of failing when no
			// record is stored.
			if( null == m_objMICRData) return m_strDefaultValue;
			return m_objMICRData.GetAccountNumber();
		}

		/// <summary>
		/// Amount プロパティの取得
		/// </summary>
		public virtual string GetAmount()
		{
			if( null == m_objMICRData) return m_strDefaultValue;
			return m_objMICRData.GetAmount();
		}

		/// <summary>
		/// BankNumber プロパティの取得
		/// </summary>
		public virtual string GetBankNumber()
		{
			if( null == m_objMICRData) return m_strDefaultValue;
			return m_objMICRData.GetBankNumber();
		}
		/// <summary>
		/// CheckType プロパティの取得
		/// </summary>
		public virtual int GetCheckType()
		{
			// Check type and country code both return 99 with no record, the same initial value
			// that MICRDataStruct and MICRDecoder use.
			if( null == m_objMICRData) return 99;
			return m_objMICRData.GetCheckType();
		}

		/// <summary>
		/// CountryCode プロパティの取得
		/// </summary>
		public virtual int GetCountryCode()
		{
			if( null == m_objMICRData) return 99;
			return m_objMICRData.GetCountryCode();
		}

		/// <summary>
		/// EPC プロパティの取得
		/// </summary>
		public virtual string GetEPC()
		{
			if( null == m_objMICRData) return m_strDefaultValue;
			return m_objMICRData.GetEPC();
		}

		/// <summary>
		/// RawData プロパティの取得
		/// </summary>
		public virtual string GetRawData()
		{
			if( null == m_objMICRData) return m_strDefaultValue;
			return m_objMICRData.GetRawData();
		}

		/// <summary>
		/// SerialNumber プロパティの取得
		/// </summary>
		public virtual string GetSerialNumber()
		{
			if( null == m_objMICRData) return m_strDefaultValue;
			return m_objMICRData.GetSerialNumber();
		}

		/// <summary>
		/// TransitNumber プロパティの取得
		/// </summary>
		public virtual string GetTransitNumber()
		{
			if( null == m_objMICRData) return m_strDefaultValue;
			return m_objMICRData.GetTransitNumber();
		}
	}
}
