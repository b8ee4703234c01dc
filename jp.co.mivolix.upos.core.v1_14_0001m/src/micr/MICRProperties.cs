using jp.co.mivolix.upos.core.v1_14_0001m.micr;
using Microsoft.PointOfService;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;

namespace jp.co.mivolix.upos.core.v1_14_0001m.micr
{
	/// <summary>
	/// MICRが持つプロパティを集約し、管理するクラス。
	/// </summary>
	public class MICRProperties:CommonProperties
	{
		protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;
		/// <summary>
		/// 検証機能有無
		/// </summary>
		private bool m_bCapValidationDevice;
		
		/// <summary>
		/// MICR情報を格納
		/// </summary>
		protected MICRDataStruct m_objMICRData;

		/// <summary>
		/// MICR情報が無い場合に返す既定値
		/// </summary>
		protected string m_strDefaultValue = "";

		/// <summary>
		/// 初期化を行います。
		/// </summary>
		public MICRProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties properties):base()
		{
			// State and CapPowerReporting are read from and written to this shared object, so
			// changes made through either object are seen by both.
			m_objProperties = properties;
		}

		/// <summary>
		/// プロパティを初期化する。
		/// </summary>
		public override void  Reset()
		{
			// The base reset runs first. The data-event flag and validation capability are then
			// cleared, and any held MICR data is dropped, so getters return their defaults.
			base.Reset();
			SetDataEventEnabled(false);
			m_bCapValidationDevice = false;
			ResetMICRDataField();
		}

		/// <summary>
		/// デバイスのステート値を取得する。
		/// </summary>
		public override int GetState()
		{
			return ((int) m_objProperties.State);
		}

		/// <summary>
		/// デバイスのステート値を設定する。
		/// </summary>
		/// <param name="iState">
		/// 変更するステートID
		/// </param>
		public override void  SetState(int iState)
		{
			// The int is cast straight to ControlState, so callers must pass a valid ControlState
			// value.
			m_objProperties.State = (ControlState)iState;
		}

		/// <summary>
		/// 状態変化イベントのレポート機能可否を取得する
		/// </summary>
		public override int GetCapPowerReporting()
		{
			return ((int) m_objProperties.CapPowerReporting);
		}

		/// <summary>
		/// 状態変化イベントのレポート機能可否を設定する  
		/// </summary>
		/// <param name="iCapPowerReporting">
		/// 状態変化イベントのレポート機能可否
		/// </param>
		public override void  SetCapPowerReporting(int iCapPowerReporting)
		{
			m_objProperties.CapPowerReporting = (Microsoft.PointOfService.PowerReporting)iCapPowerReporting;
		}

		/// <summary>
		/// MICRデータ保持フィールドしてNullで初期化する
		/// </summary>
		public virtual void  ResetMICRDataField()
		{
			// Once this is null, the field setters below do nothing and the getters return "" or
			// 99, until SetMICRData stores new data.
			m_objMICRData = null;
		}

		/// <summary>
		/// MICR情報オブジェクトのコピーを格納する
		/// </summary>
		/// <param name="objData">
		/// 格納するMICR情報オブジェクト
		/// </param>
		public virtual void  SetMICRData(MICRDataStruct objData)
		{
			// A null argument is ignored and the data already held is kept. A non-null argument is
			// cloned, so later changes to the caller's object do not reach these properties.
			if (objData != null)
				m_objMICRData = (MICRDataStruct) objData.Clone();
		}

		/// <summary>
		/// 検証機能有無を取得する
		/// </summary>
		public virtual bool GetCapValidationDevice()
		{
			return m_bCapValidationDevice;
		}

		/// <summary>
		/// 検証機能有無を設定する
		/// </summary>
		/// <param name="bCapValidationDevice">
		/// 検証機能有無
		/// </param>
		public virtual void  SetCapValidationDevice(bool bCapValidationDevice)
		{
			m_bCapValidationDevice = bCapValidationDevice;
		}

		/// <summary>
		/// 口座番号プロパティの値を設定する
		/// </summary>
		/// <param name="strAccountNum">
		/// 口座番号
		/// </param>
		public virtual void  SetAccountNumber(string strAccountNum)
		{
			// While no MICR data is held, this call changes nothing. The value is not buffered for
			// later.
			if (m_objMICRData != null)
				m_objMICRData.SetAccountNumber(strAccountNum);
		}

		/// <summary>
		/// 金額プロパティの値を設定する
		/// </summary>
		/// <param name="strAmount">
		/// 金額
		/// </param>
		public virtual void  SetAmount(string strAmount)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetAmount(strAmount);
		}

		/// <summary>
		/// 金融機関番号プロパティの値を設定する
		/// </summary>
		/// <param name="strBankNumber">
		/// 金融機関番号
		/// </param>
		public virtual void  SetBankNumber(string strBankNumber)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetBankNumber(strBankNumber);
		}

		/// <summary>
		/// 取引区分プロパティの値を設定する
		/// </summary>
		/// <param name="iCheckType">
		/// 取引区分
		/// </param>
		public virtual void  SetCheckType(int iCheckType)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetCheckType(iCheckType);
		}

		/// <summary>
		/// 国コードプロパティの値を設定する
		/// </summary>
		/// <param name="iCountryCode">
		/// 国コード
		/// </param>
		public virtual void  SetCountryCode(int iCountryCode)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetCountryCode(iCountryCode);
		}

		/// <summary>
		/// EPCプロパティの値を設定する
		/// </summary>
		/// <param name="strEPC">
		/// EPC
		/// </param>
		public virtual void  SetEPC(string strEPC)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetEPC(strEPC);
		}

		/// <summary>
		/// MICRの生データプロパティの値を設定する
		/// </summary>
		/// <param name="strRawData">
		/// MICRの生データ
		/// </param>
		public virtual void  SetRawData(string strRawData)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetRawData(strRawData);
		}

		/// <summary>
		/// 通番プロパティの値を設定する
		/// </summary>
		/// <param name="strSerialNumber">
		/// 通番
		/// </param>
		public virtual void  SetSerialNumber(string strSerialNumber)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetSerialNumber(strSerialNumber);
		}

		/// <summary>
		/// 支店番号プロパティの値を設定する
		/// </summary>
		/// <param name="strTransitNumber">
		/// 支店番号
		/// </param>
		public virtual void  SetTransitNumber(string strTransitNumber)
		{
			if (m_objMICRData != null)
				m_objMICRData.SetTransitNumber(strTransitNumber);
		}

		/// <summary>
		/// 口座番号プロパティの値を取得する
		/// </summary>
		/// <returns>
		/// 口座番号
		/// </returns>
		public virtual string GetAccountNumber()
		{
			// With no data held, m_strDefaultValue ("") is returned instead of throwing.
			if (m_objMICRData == null)
				return m_strDefaultValue;
			else
				return m_objMICRData.GetAccountNumber();
		}

		/// <summary>
		/// 金額プロパティの値を取得する
		/// </summary>
		/// <returns>
		/// 金額
		/// </returns>
		public virtual string GetAmount()
		{
			if (m_objMICRData == null)
				return m_strDefaultValue;
			else
				return m_objMICRData.GetAmount();
		}

		/// <summary>
		/// 金融機関番号プロパティの値を取得する
		/// </summary>
		/// <returns>
		/// 金融機関番号
		/// </returns>
		public virtual string GetBankNumber()
		{
			if (m_objMICRData == null)
				return m_strDefaultValue;
			else
				return m_objMICRData.GetBankNumber();
		}

		/// <summary>
		/// 取引区分プロパティの値を取得する
		/// </summary>
		/// <returns>
		/// 取引区分
		/// </returns>
		public virtual int GetCheckType()
		{
			// With no data held, this returns 99, the same "not determined" value that
			// MICRDataStruct starts with.
			if (m_objMICRData == null)
				return 99;
			else
				return m_objMICRData.GetCheckType();
		}

		/// <summary>
		/// 国コードプロパティの値を取得する
		/// </summary>
		/// <returns>
		/// 国コード
		/// </returns>
		public virtual int GetCountryCode()
		{
			if (m_objMICRData == null)
				return 99;
			else
				return m_objMICRData.GetCountryCode();
		}

		/// <summary>
		/// EPCプロパティの値を取得する
		/// </summary>
		/// <returns>
		/// EPC
		/// </returns>
		public virtual string GetEPC()
		{
			if (m_objMICRData == null)
				return m_strDefaultValue;
			else
				return m_objMICRData.GetEPC();
		}

		/// <summary>
		/// MICRの生データプロパティの値を取得する
		/// </summary>
		/// <returns>
		/// MICRの生データ
		/// </returns>
		public virtual string GetRawData()
		{
			if (m_objMICRData == null)
				return m_strDefaultValue;
			else
				return m_objMICRData.GetRawData();
		}

		/// <summary>
		/// 通番プロパティの値を取得する
		/// </summary>
		/// <returns>
		/// 通番
		/// </returns>
		public virtual string GetSerialNumber()
		{
			if (m_objMICRData == null)
				return m_strDefaultValue;
			else
				return m_objMICRData.GetSerialNumber();
		}

		/// <summary>
		/// 支店番号プロパティの値を取得する
		/// </summary>
		/// <returns>
		/// 支店番号
		/// </returns>
		public virtual string GetTransitNumber()
		{
			if (m_objMICRData == null)
				return m_strDefaultValue;
			else
				return m_objMICRData.GetTransitNumber();
		}
	}
}
