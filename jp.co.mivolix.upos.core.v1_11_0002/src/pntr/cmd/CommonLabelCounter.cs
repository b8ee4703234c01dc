using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	/// <summary>
	/// This is a class to process label counter.
	/// </summary>
	public class CommonLabelCounter
	{
		/// <summary>
		/// This is a format command.
		/// </summary>
		protected String m_strCounterFormat = "";
		
		/// <summary>
		/// This is a mode command.
		/// </summary>
		protected String m_strCounterMode = "";

		/// <summary>
		/// This is a print command.
		/// </summary>
		protected String m_strCounterPrint = "";

		/// <summary>
		/// This is a value command.
		/// </summary>
		protected String m_strCounterValue = "";

		/// <summary>
		/// This is a default constructor.
		/// </summary>
		public CommonLabelCounter()
		{
			//Nothing is done.
		}
		
		#region Set / Get the format
		/// <summary>
		/// This method sets format command.
		/// </summary>
		/// <param name="strNewCommand">the format command</param>
		public virtual void SetCommandCounterFormat(String strNewCommand)
		{
			if(strNewCommand == null)
			{
				strNewCommand = "";							
			}
			// The field is cleared before validation, so a rejected value leaves the command
			// disabled rather than keeping the old one.
			m_strCounterFormat = "";
			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001DC0"))
			{
				m_strCounterFormat = strNewCommand;				
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandCounterFormat.");
		}

		/// <summary>
		/// This method gets format command.
		/// </summary>
		/// <param name="iColumn">the column number</param>
		/// <param name="iFormat">the format</param>
		/// <returns>the format command</returns>
		public virtual byte[] GetCommandCounterFormat(int iColumn, int iFormat)
		{
			byte[] byteArray = new byte[0];
			ByteArray byteArrayData = new ByteArray();
			byte byteFormat = 0;
			
			// With no format command set, an empty array is returned and nothing is sent.
			if(m_strCounterFormat.Equals("\u001DC0"))
			{
				// Out-of-range columns or formats return an empty array instead of throwing.
				if(iColumn < 0 || iColumn > 5)
				{
					return byteArray;
				}
			    switch(iFormat)
			    {
				    case 0:
					    byteFormat = 0;
					    break;
				    case 1:
					    byteFormat = 1;
					    break;
				    case 2:
					    byteFormat = 2;
					    break;
				    default:
					    return byteArray;
			    }
			
				byteArrayData.Append(m_strCounterFormat);
				byteArrayData.Append(iColumn);
				byteArrayData.Append(byteFormat);
				byteArray = byteArrayData.GetBytes();
			}
			
			return byteArray;
		}
		#endregion
		
		#region Set / Get the mode
		/// <summary>
		/// This method sets mode command.
		/// </summary>
		/// <param name="strNewCommand">the mode command</param>
		public virtual void SetCommandCounterMode(String strNewCommand)
		{
			if(strNewCommand == null)
			{
				strNewCommand = "";							
			}
			// Cleared first so an illegal value leaves the mode command disabled.
			m_strCounterMode = "";		
			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001DC;"))
			{
				m_strCounterMode = strNewCommand;				
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandCounterMode.");
		}

		/// <summary>
		/// This method gets mode command.
		/// </summary>
		/// <param name="iRangeStart">the range start value</param>
		/// <param name="iRangeEnd">the range end value</param>
		/// <param name="iStep">the step value</param>
		/// <param name="iRepeat">the repeat value</param>
		/// <param name="iValue">the counter value</param>
		/// <returns>the mode command</returns>
		public virtual byte[] GetCommandCounterMode(int iRangeStart, int iRangeEnd, int iStep, int iRepeat, int iValue)
		{
			byte[] byteArray = new byte[0];
			ByteArray byteArrayData = new ByteArray();
			
			if(m_strCounterMode.Equals("\u001DC;"))
			{
				// Start, end and value must fit in 16 bits; step and repeat must fit in 8 bits.
				if(iRangeStart < 0 || iRangeStart > 65535)
				{
					return byteArray;
				}
				if(iRangeEnd < 0 || iRangeEnd > 65535)
				{
					return byteArray;
				}
				if(iStep < 0 || iStep > 255)
				{
					return byteArray;
				}
				if(iRepeat < 0 || iRepeat > 255)
				{
					return byteArray;
				}
				if(iValue < 0 || iValue > 65535)
				{
					return byteArray;
				}

				// Numbers are sent as decimal text, each followed by ';'. For example 1,100,1,1,5
				// gives the parameters "1;100;1;1;5;".
				byteArrayData.Append(m_strCounterMode);
				byteArrayData.Append(iRangeStart.ToString());
				byteArrayData.Append(";");
				byteArrayData.Append(iRangeEnd.ToString());
				byteArrayData.Append(";");
				byteArrayData.Append(iStep.ToString());
				byteArrayData.Append(";");
				byteArrayData.Append(iRepeat.ToString());
				byteArrayData.Append(";");
				byteArrayData.Append(iValue.ToString());
				byteArrayData.Append(";");
				byteArray = byteArrayData.GetBytes();
			}
			return byteArray;
		}
		#endregion
		
		#region Set / Get the print
		/// <summary>
		/// This method sets print command.
		/// </summary>
		/// <param name="strNewCommand">the print command</param>
		public virtual void SetCommandCounterPrint(String strNewCommand)
		{
			if(strNewCommand == null)
			{
				strNewCommand = "";							
			}
			// Cleared first so an illegal value leaves the print command disabled.
			m_strCounterPrint = "";
			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Dc"))
			{
				m_strCounterPrint = strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandCounterPrint.");
		}

		/// <summary>
		/// This method gets print command.
		/// </summary>
		/// <returns>the print command</returns>
		public virtual byte[] GetCommandCounterPrint()
		{
			byte[] byteArray = new byte[0];
			ByteArray byteArrayData = new ByteArray();
			if(m_strCounterPrint.Equals("\u001Dc"))
			{
				byteArrayData.Append(m_strCounterPrint);
				byteArray = byteArrayData.GetBytes();
			}
			return byteArray;
		}
		#endregion

		#region Set / Get the value
		/// <summary>
		/// This method sets value command.
		/// </summary>
		/// <param name="strNewCommand">the value command</param>
		public virtual void SetCommandCounterValue(String strNewCommand)
		{
			if(strNewCommand == null)
			{
				strNewCommand = "";							
			}
			// Cleared first so an illegal value leaves the value command disabled.
			m_strCounterValue = "";	
			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001DC2"))
			{
				m_strCounterValue = strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandCounterValue.");
		}

		/// <summary>
		/// This method gets value command.
		/// </summary>
		/// <param name="iCount">the counter value</param>
		/// <returns>the value command</returns>
		public virtual byte[] GetCommandCounterValue(int iCount)
		{
			byte[] byteArray = new byte[0];
			ByteArray byteArrayData = new ByteArray();
			if(m_strCounterValue.Equals("\u001DC2"))
			{
				if(iCount < 0 || iCount > 65535)
				{
					return byteArray;
				}
				
				byteArrayData.Append(m_strCounterValue);
				// The count is sent as two bytes, low byte first. For example 300 gives 44 then 1.
				int iCount1 = iCount % 256;
				int iCount2 = iCount / 256;
				byteArrayData.Append(iCount1);
				byteArrayData.Append(iCount2);
				byteArray = byteArrayData.GetBytes();
			}
			return byteArray;
		}
		#endregion
	}
}
