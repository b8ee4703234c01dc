/*
 * Holds one decoded MICR read as strings and two integers, reached through virtual getter and
 * setter pairs. String fields start empty, and CheckType and CountryCode start at 99, the same
 * defaults that MICRDecoder.Reset sets and that MICRProperties' integer getters return with no
 * record stored, so an unfilled record reads like no record. MICRProperties keeps the result of
 * Clone() on it rather than the instance passed in.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.micr
{
	public class MICRDataStruct:CommonStruct
	{
		/// <summary>
		/// アカウント番号の取得
		/// </summary>
		public virtual string GetAccountNumber()
		{
			return m_strAccountNumber;
		}

		/// <summary>
		/// アカウント番号のセット
		/// </summary>
		public virtual void SetAccountNumber(string strAccountNumber)
		{
			m_strAccountNumber = strAccountNumber;
		}
		/// <summary>
		/// The setters store whatever reference they are given, including null; only the field
		/// initializers guarantee an empty string.
		/// </summary>
		private string m_strAccountNumber ="";

		/// <summary>
		/// 金額の取得
		/// </summary>
		public virtual string GetAmount()
		{
			return m_strAmount;
		}

		/// <summary>
		/// 金額のセット
		/// </summary>
		public virtual void SetAmount(string strAmount)
		{
			m_strAmount = strAmount;
		}
		private string m_strAmount ="";

		/// <summary>
		/// 銀行コードの取得
		/// </summary>
		public virtual string GetBankNumber()
		{
			return m_strBankNumber;
		}

		/// <summary>
		/// 銀行コードのセット
		/// </summary>
		public virtual void SetBankNumber(string strBankNumber)
		{
			m_strBankNumber = strBankNumber;
		}
		private string m_strBankNumber ="";

		/// <summary>
		/// The integer defaults are set here in the constructor rather than at the field
		/// declarations; 99 is also what the property getters return when no record is stored.
		/// </summary>
		private void InitBlock()
		{
			m_iCheckType = 99;
			m_iCountryCode = 99;
		}
		public MICRDataStruct()
		{
			InitBlock();
		}

		/// <summary>
		/// 小切手の種類の取得
		/// </summary>
		public virtual int GetCheckType()
		{
			return m_iCheckType;
		}

		/// <summary>
		/// 小切手の種類のセット
		/// </summary>
		public virtual void SetCheckType(int iCheckType)
		{
			m_iCheckType = iCheckType;
		}
		private int m_iCheckType;

		/// <summary>
		/// 国コードの取得
		/// </summary>
		public virtual int GetCountryCode()
		{
			return m_iCountryCode;
		}

		/// <summary>
		/// 国コードのセット
		/// </summary>
		public virtual void SetCountryCode(int iCountryCode)
		{
			m_iCountryCode = iCountryCode;
		}
		private int m_iCountryCode;

		/// <summary>
		/// EPCの取得
		/// </summary>
		public virtual string GetEPC()
		{
			return m_strEPC;
		}

		/// <summary>
		/// EPCのセット
		/// </summary>
		public virtual void SetEPC(string strEPC)
		{
			m_strEPC = strEPC;
		}
		private string m_strEPC ="";

		/// <summary>
		/// MICRから読み取った生データの取得
		/// </summary>
		public virtual string GetRawData()
		{
			return m_strRawData;
		}

		/// <summary>
		/// MICRから読み取った生データのセット
		/// </summary>
		public virtual void SetRawData(string strRawData)
		{
			m_strRawData = strRawData;
		}
		/// <summary>
		/// The raw data is stored as the caller supplies it; nothing here checks it against the
		/// parsed fields.
		/// </summary>
		private string m_strRawData ="";

		/// <summary>
		/// シリアル番号の取得
		/// </summary>
		public virtual string GetSerialNumber()
		{
			return m_strSerialNumber;
		}

		/// <summary>
		/// シリアル番号のセット
		/// </summary>
		public virtual void SetSerialNumber(string strSerialNumber)
		{
			m_strSerialNumber = strSerialNumber;
		}
		private string m_strSerialNumber ="";

		/// <summary>
		/// 転送番号の取得
		/// </summary>
		public virtual string GetTransitNumber()
		{
			return m_strTransitNumber;
		}

		/// <summary>
		/// 転送番号のセット
		/// </summary>
		public virtual void SetTransitNumber(string strTransitNumber)
		{
			m_strTransitNumber = strTransitNumber;
		}
		private string m_strTransitNumber ="";
    }
}
