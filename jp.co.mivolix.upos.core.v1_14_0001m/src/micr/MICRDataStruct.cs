using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;

namespace jp.co.mivolix.upos.core.v1_14_0001m.micr
{
	/// <summary>
	/// <para>MICR情報を集約し、管理するクラス。</para>
	/// </summary>
	public class MICRDataStruct:CommonStruct
	{
		/// <summary>
		/// インスタンスの初期化を行います。
		/// </summary>
		public MICRDataStruct():base()
		{
			InitBlock();
		}
		private void  InitBlock()
		{
			// 99 is the "not determined" value. MICRProperties returns the same 99 when it holds
			// no data, so callers see one value whether or not a struct exists.
			m_iCheckType = 99;
			m_iCountryCode = 99;
		}

		/// <summary>
		/// <para>口座番号プロパティのgetterです</para>
		/// </summary>
		/// <returns>
		/// 口座番号
		/// </returns>
		virtual public string GetAccountNumber()
		{
			// The string fields start as "" rather than null, so callers can compare or trim them
			// without a null check unless a setter has stored null.
			return m_strAccountNumber;
		}

		/// <summary>
		/// <para>口座番号プロパティのsetterです</para>
		/// </summary>
		/// <param name="strAccountNumber">
		/// 口座番号
		/// </param>
		virtual public void  SetAccountNumber(string strAccountNumber)
		{
			m_strAccountNumber = strAccountNumber;
		}

		/// <summary>
		/// <para>金額プロパティのgetterです</para>
		/// </summary>
		/// <returns>
		/// 金額
		/// </returns>
		virtual public string GetAmount()
		{
			return m_strAmount;
		}

		/// <summary>
		/// <para>金額プロパティのsetterです</para>
		/// </summary>
		/// <param name="strAmount">
		/// 金額
		/// </param>
		virtual public void  SetAmount(string strAmount)
		{
			m_strAmount = strAmount;
		}

		/// <summary>
		/// <para>金融機関番号プロパティのgetterです</para>
		/// </summary>
		/// <returns>
		/// 金融機関番号
		/// </returns>
		virtual public string GetBankNumber()
		{
			return m_strBankNumber;
		}

		/// <summary>
		/// <para>金融機関番号プロパティのsetterです</para>
		/// </summary>
		/// <param name="strBankNumber">
		/// 金融機関番号
		/// </param>
		virtual public void  SetBankNumber(string strBankNumber)
		{
			m_strBankNumber = strBankNumber;
		}

		/// <summary>
		/// <para>取引区分プロパティのgetterです</para>
		/// </summary>
		/// <returns>
		/// 取引区分
		/// </returns>
		virtual public int GetCheckType()
		{
			return m_iCheckType;
		}

		/// <summary>
		/// <para>取引区分プロパティのsetterです</para>
		/// </summary>
		/// <param name="iCheckType">
		/// 取引区分
		/// </param>
		virtual public void  SetCheckType(int iCheckType)
		{
			// No range check is made here, so any int, including 99, is stored as given.
			m_iCheckType = iCheckType;
		}


		/// <summary>
		/// <para>国コードプロパティのgetterです</para>
		/// </summary>
		/// <returns>
		/// 国コード
		/// </returns>
		virtual public int GetCountryCode()
		{
			return m_iCountryCode;
		}

		/// <summary>
		/// <para>国コードプロパティのsetterです</para>
		/// </summary>
		/// <param name="iCountryCode">
		/// 国コード
		/// </param>
		virtual public void  SetCountryCode(int iCountryCode)
		{
			m_iCountryCode = iCountryCode;
		}

		/// <summary>
		/// <para>EPCプロパティのgetterです</para>
		/// </summary>
		/// <returns>
		/// EPC
		/// </returns>
		virtual public string GetEPC()
		{
			return m_strEPC;
		}

		/// <summary>
		/// <para>EPCプロパティのsetterです</para>
		/// </summary>
		/// <param name="strEPC">
		/// EPC
		/// </param>
		virtual public void  SetEPC(string strEPC)
		{
			m_strEPC = strEPC;
		}

		/// <summary>
		/// <para>MICRの生データプロパティのgetterです</para>
		/// </summary>
		/// <returns>
		/// 生データ
		/// </returns>
		virtual public string GetRawData()
		{
			return m_strRawData;
		}

		/// <summary>
		/// <para>MICRの生データプロパティのsetterです</para>
		/// </summary>
		/// <param name="strRawData">
		/// 生データ
		/// </param>
		virtual public void  SetRawData(string strRawData)
		{
			// The raw data is held as given. It is not parsed or checked against the other fields.
			m_strRawData = strRawData;
		}

		/// <summary>
		/// <para>通番プロパティのgetterです</para>
		/// </summary>
		/// <returns>
		/// 通番
		/// </returns>
		virtual public string GetSerialNumber()
		{
			return m_strSerialNumber;
		}

		/// <summary>
		/// <para>通番プロパティのsetterです</para>
		/// </summary>
		/// <param name="strSerialNumber">
		/// 通番
		/// </param>
		virtual public void  SetSerialNumber(string strSerialNumber)
		{
			m_strSerialNumber = strSerialNumber;
		}

		/// <summary>
		/// <para>支店番号プロパティのgetterです</para>
		/// </summary>
		/// <returns>
		/// 支店番号
		/// </returns>
		virtual public string GetTransitNumber()
		{
			return m_strTransitNumber;
		}

		/// <summary>
		/// <para>支店番号プロパティのsetterです</para>
		/// </summary>
		/// <param name="strTransitNumber">
		/// 支店番号
		/// </param>
		virtual public void  SetTransitNumber(string strTransitNumber)
		{
			m_strTransitNumber = strTransitNumber;
		}

		/// <summary>
		///<para>口座番号</para>
		/// </summary>
		private string m_strAccountNumber = "";
		/// <summary>
		///<para>金額</para>
		/// </summary>
		private string m_strAmount = "";
		/// <summary>
		///<para>金融機関番号</para>
		/// </summary>
		private string m_strBankNumber = "";
		/// <summary>
		///<para>取引区分</para>
		/// </summary>
		private int m_iCheckType;
		/// <summary>
		///<para>国コード</para>
		/// </summary>
		private int m_iCountryCode;
		/// <summary>
		///<para>EPC</para>
		/// </summary>
		private string m_strEPC = "";
		/// <summary>
		///<para>MICRの生データ</para>
		/// </summary>
		private string m_strRawData = "";
		/// <summary>
		///<para>通番</para>
		/// </summary>
		private string m_strSerialNumber = "";
		/// <summary>
		///<para>支店番号</para>
		/// </summary>
		private string m_strTransitNumber = "";
	}
}
