using System;
using System.Collections;
using System.IO;
using System.Text;

namespace com.mivolix.pos.SetupPOS.util
{
	/// <summary>
	/// A store of key=value lines (a .properties file): '#' or '!' starts a comment line, '\'
	/// escapes a character or ends a continued line.
	/// </summary>
	internal class Properties
	{
		private Hashtable m_htValues = new Hashtable();
		private ArrayList m_listKeys = new ArrayList();

		internal string this[string strKey]
		{
			get
			{
				return (string)m_htValues[strKey];
			}
			set
			{
				if (!m_htValues.ContainsKey(strKey))
				{
					m_listKeys.Add(strKey);
				}
				m_htValues[strKey] = value;
			}
		}

		/// <summary>
		/// The value, or strDefault when the key is not present.
		/// </summary>
		internal string this[string strKey, string strDefault]
		{
			get
			{
				string strValue = this[strKey];
				return strValue == null ? strDefault : strValue;
			}
		}

		internal void Clear()
		{
			m_htValues.Clear();
			m_listKeys.Clear();
		}

		internal void Load(string strPath)
		{
			using (FileStream objStream = new FileStream(strPath, FileMode.Open, FileAccess.Read))
			{
				Load(objStream);
			}
		}

		internal void Load(Stream objStream)
		{
			StreamReader objReader = new StreamReader(objStream, Encoding.UTF8);
			string strLine;
			while ((strLine = objReader.ReadLine()) != null)
			{
				strLine = strLine.TrimStart();
				if (strLine.Length == 0 || strLine[0] == '#' || strLine[0] == '!')
				{
					continue;
				}
				while (EndsWithContinuation(strLine))
				{
					string strNext = objReader.ReadLine();
					strLine = strLine.Substring(0, strLine.Length - 1) + (strNext == null ? "" : strNext.TrimStart());
				}
				int iSplit = 0;
				while (iSplit < strLine.Length && strLine[iSplit] != '=' && strLine[iSplit] != ':')
				{
					iSplit += strLine[iSplit] == '\\' ? 2 : 1;
				}
				string strKey = Unescape(strLine.Substring(0, Math.Min(iSplit, strLine.Length)).Trim());
				string strValue = iSplit < strLine.Length ? Unescape(strLine.Substring(iSplit + 1).TrimStart()) : "";
				this[strKey] = strValue;
			}
		}

		internal void Save(string strPath, string strHeader)
		{
			using (StreamWriter objWriter = new StreamWriter(strPath, false, new UTF8Encoding(false)))
			{
				if (strHeader != null)
				{
					objWriter.WriteLine("#" + strHeader);
				}
				objWriter.WriteLine("#" + DateTime.Now.ToString(Constants.FORMAT_TIME));
				foreach (string strKey in m_listKeys)
				{
					objWriter.WriteLine(Escape(strKey, true) + "=" + Escape((string)m_htValues[strKey], false));
				}
			}
		}

		/// <summary>
		/// Text made safe for an XML attribute value.
		/// </summary>
		internal static string Encode(string strText)
		{
			return System.Security.SecurityElement.Escape(strText);
		}

		private static bool EndsWithContinuation(string strLine)
		{
			int iCount = 0;
			for (int i = strLine.Length - 1; i >= 0 && strLine[i] == '\\'; i--)
			{
				iCount++;
			}
			return iCount % 2 == 1;
		}

		private static string Unescape(string strText)
		{
			StringBuilder strb = new StringBuilder();
			for (int i = 0; i < strText.Length; i++)
			{
				char c = strText[i];
				if (c == '\\' && i + 1 < strText.Length)
				{
					c = strText[++i];
					switch (c)
					{
						case 'n': c = '\n'; break;
						case 'r': c = '\r'; break;
						case 't': c = '\t'; break;
						case 'u':
							if (i + 4 < strText.Length)
							{
								c = (char)Convert.ToInt32(strText.Substring(i + 1, 4), 16);
								i += 4;
							}
							break;
					}
				}
				strb.Append(c);
			}
			return strb.ToString();
		}

		private static string Escape(string strText, bool bKey)
		{
			StringBuilder strb = new StringBuilder();
			foreach (char c in strText)
			{
				switch (c)
				{
					case '\\': strb.Append("\\\\"); break;
					case '\n': strb.Append("\\n"); break;
					case '\r': strb.Append("\\r"); break;
					case '\t': strb.Append("\\t"); break;
					case '=':
					case ':':
					case ' ':
						if (bKey)
						{
							strb.Append('\\');
						}
						strb.Append(c);
						break;
					default: strb.Append(c); break;
				}
			}
			return strb.ToString();
		}
	}
}
