namespace com.mivolix.pos.SetupPOS.dynamic.data
{
	using System;
	using com.mivolix.pos.SetupPOS.prop;

	/// <summary>
	/// A label text in one language ("lang", e.g. en_US), shown left of its control or, with
	/// location="right", after it.
	/// </summary>
	public class DataLabel : Data
	{
		private String m_strLang = "";
		private int m_iLocation = 0;

		public DataLabel()
		{
		}

		public override void SetAttributes(String strName, String strValue)
		{
			base.SetAttributes(strName, strValue);
			if (strName == "lang")
			{
				m_strLang = strValue;
			}
			else if (strName == "location")
			{
				m_iLocation = strValue == "right" ? 1 : 0;
			}
		}

		internal int Location
		{
			get { return m_iLocation; }
		}

		/// <summary>
		/// This label or objOther, whichever language is closer to the configured locale; the
		/// earlier one on a tie.
		/// </summary>
		internal Data CloserLocale(Data objOther)
		{
			DataLabel objOtherLabel = objOther as DataLabel;
			if (objOtherLabel == null)
			{
				return this;
			}
			SetupPOSProps objProps = SetupPOSProps.Instance;
			try
			{
				string strLocale = objProps.GetString("Config.Locale").Replace('-', '_');
				return Closeness(strLocale) > objOtherLabel.Closeness(strLocale) ? this : objOther;
			}
			finally
			{
				objProps.Release();
			}
		}

		private int Closeness(string strLocale)
		{
			string strLang = m_strLang.Replace('-', '_');
			if (strLang == strLocale)
			{
				return 2;
			}
			return strLang.Split('_')[0] == strLocale.Split('_')[0] ? 1 : 0;
		}
	}

	/// <summary>
	/// The tool tip text of a page or control.
	/// </summary>
	public class DataToolTip : Data
	{
		public DataToolTip()
		{
		}
	}
}
