// Core v1_14_0001T1 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/pntr/cmd/CommonCharacterCode.cs).
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// Each command string is held as a setting, and an empty setting makes the matching Get method
	/// return no bytes.
	/// </summary>
	public class CommonCharacterCode
	{
		protected string m_strCodePage = "";
		protected string m_strInternationalChar = "";
		public CommonCharacterCode()
		{
		}
		/// <summary>
		/// Accepts only an empty string or ESC t. Null counts as empty, and any other value throws
		/// IllegalParameterException.
		/// </summary>
		public virtual void  SetCommandCodepage(string strNewCommand)
		{
			if (strNewCommand == null)
			{
				strNewCommand = "";
			}
			// The setting is cleared first, so a rejected value leaves it empty and later Get
			// calls return nothing.
			m_strCodePage = "";
			if (strNewCommand.Equals("") || strNewCommand.Equals("\u001Bt"))
			{
				m_strCodePage = strNewCommand;
				return ;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1, "Illegal value was set in setCommandCodepage.");
			}
		}
		/// <summary>
		/// Returns an empty array unless SetCommandCodepage stored ESC t. The output is ESC t, the
		/// table number, the international-set command, and the double-byte command when bKanjiFont
		/// is set, in that order.
		/// </summary>
		public virtual byte[] GetCommandCodepage(int iCodepage, bool bKanjiFont, bool bInternationalCharSet)
		{
			byte[] bytesCommand = new byte[0];
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray byteData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			if (m_strCodePage.Equals("\u001Bt"))
			{
				byte iTableNo = 0;
				int iInternationalCharNo = 0;
				int iWIZARDCharNo = 0;
				string strKanjiCmnd = "";
				string selectKanjiCmndAsStgTP = "\u001CC\0\u001C.";
				string selectKanjiCmndAsStgEUC = "\u001CC\u0001";
				string selectHanziCmndAsStg = "\u001C&";
				switch (iCodepage)
				{
					
					case 254:  iTableNo = 254;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 255:  iTableNo = 255;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 437:  case 998:  iTableNo = 0;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 932:  iTableNo = 1;  iInternationalCharNo = 8;  iWIZARDCharNo = 8;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgEUC;  break;
					
					case 949:  iTableNo = 0;  iInternationalCharNo = 0;  iWIZARDCharNo = 13;  if (bKanjiFont) strKanjiCmnd = selectHanziCmndAsStg;  break;
					
					case 936:  case 18030:  iTableNo = 0;  iInternationalCharNo = 0;  iWIZARDCharNo = 15;  if (bKanjiFont) strKanjiCmnd = selectHanziCmndAsStg;  break;
					
					case 950:  iTableNo = 0;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectHanziCmndAsStg;  break;
					
					case 850:  iTableNo = 2;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 858:  iTableNo = 19;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 860:  iTableNo = 3;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 863:  iTableNo = 4;  iInternationalCharNo = 0;  iWIZARDCharNo = 1;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 865:  iTableNo = 5;  iInternationalCharNo = 0;  iWIZARDCharNo = 9;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 999:  case 1252:  iTableNo = 16;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 866:  iTableNo = 17;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					case 852:  iTableNo = 18;  iInternationalCharNo = 0;  iWIZARDCharNo = 0;  if (bKanjiFont) strKanjiCmnd = selectKanjiCmndAsStgTP;  break;
					
					// Code page 874 leaves every value at its default, so it still emits ESC t
					// with table 0, the international command with 0, and no double-byte command
					// even when bKanjiFont is set.
					case 874:  break;
					
					// An unsupported code page returns the empty array without writing anything.
					default: 
						return bytesCommand;
					
				}
				string strCommand = "\u001Bt";
				byteData.Append(strCommand);
				byteData.Append(iTableNo);
				if (bInternationalCharSet)
				{
					// When a national set is requested, the second mapping replaces the first. For
					// 932 both are 8, so the flag makes no difference there.
					iInternationalCharNo = iWIZARDCharNo;
				}
				// Sends an international-set command even when none was requested: with number 0
				// in the default branch, or the mapped number from the switch otherwise. It yields
				// no bytes unless SetCommandInternationalChar stored ESC R.
				byteData.Append(GetCommandInternationalChar(iInternationalCharNo));
				if (bKanjiFont)
				{
					byteData.Append(strKanjiCmnd);
				}
				bytesCommand = byteData.GetBytes();
			}
			return bytesCommand;
		}
		/// <summary>
		/// Accepts only an empty string or ESC R. Null counts as empty, and any other value throws.
		/// </summary>
		public virtual void  SetCommandInternationalChar(string strNewCommand)
		{
			if (strNewCommand == null)
			{
				strNewCommand = "";
			}
			m_strInternationalChar = "";
			if (strNewCommand.Equals("") || strNewCommand.Equals("\u001BR"))
			{
				m_strInternationalChar = strNewCommand;
				return ;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1, "Illegal value was set in setCommandCutter.");
			}
		}
		public virtual byte[] GetCommandInternationalChar(int iCountryCode)
		{
			byte[] bytesCommand = new byte[0];
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray byteData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			if (m_strInternationalChar.Equals("\u001BR"))
			{
				byteData.Append(m_strInternationalChar);
				byteData.Append(iCountryCode);
				bytesCommand = byteData.GetBytes();
			}
			return bytesCommand;
		}
	}
}
