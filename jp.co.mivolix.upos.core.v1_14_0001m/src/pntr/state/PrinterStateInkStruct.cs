using System;
using jp.co.mivolix.uposcommon;


namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// Per-cartridge ink states for 9 slots, indexed 0 to 8, which matches
	/// PTR_STATE_INK_CARTRIDGE_MAX of 9. Every slot starts OK.
	/// </summary>
	public class PrinterStateInkStruct
	{
		private int[] m_aiCartridgeState = new int[9]; //Ink cartridge State
		
		public PrinterStateInkStruct()
		{
			for (int i = 0; i < 9; i++)
			{
				m_aiCartridgeState[i] = PrinterStateConst.PTR_STATE_INK_CARTRIDGE_OK; //default is OK
			}
		}
		
		//--------------------------------------------------
		//	Set the state of ink cartridge
		//--------------------------------------------------
		//	@param	iCartridgeNum  	Number of cartridge for ink (First cartridge is 0)
		//	@param	iCartridgeState  State of cartridge for ink
		//--------------------------------------------------
		public virtual void  SetInkCartridgeState(int iCartridgeNum, int iCartridgeState)
		{
			lock (this)
			{
				// The state is checked before the index. An invalid state gets the same 1004 error
				// even when the index is also out of range.
				if ((PrinterStateConst.PTR_STATE_INK_CARTRIDGE_OK != iCartridgeState) && (PrinterStateConst.PTR_STATE_INK_CARTRIDGE_NEAR_END != iCartridgeState) && (PrinterStateConst.PTR_STATE_INK_CARTRIDGE_CLEANING != iCartridgeState) && (PrinterStateConst.PTR_STATE_INK_CARTRIDGE_EMPTY != iCartridgeState) && (PrinterStateConst.PTR_STATE_INK_CARTRIDGE_REMOVE != iCartridgeState))
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
				}
				// Valid indexes are 0 to 8. For example, 9 throws 1004.
				if ((iCartridgeNum < 9) && (iCartridgeNum >= 0))
				{
					m_aiCartridgeState[iCartridgeNum] = iCartridgeState;
				}
				else
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
				}
			}
		}
		
		//--------------------------------------------------
		//	Get the state of ink cartridge
		//--------------------------------------------------
		//	@param	iCartridgeNum  	Number of cartridge for ink (First cartridge 0)
		//	@return	State of cartridge for ink
		//--------------------------------------------------
		public virtual int GetInkCartridgeState(int iCartridgeNum)
		{
			int iRetCartridgeState = 0;
			if ((iCartridgeNum < 9) && (iCartridgeNum >= 0))
			{
				iRetCartridgeState = m_aiCartridgeState[iCartridgeNum];
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
			}
			return iRetCartridgeState;
		}

		/// <summary>
		/// Compares all 9 slots. A null or wrong-type target throws inside the try and yields
		/// false. This method hides object.Equals instead of overriding it.
		/// </summary>
		public  bool Equals(Object objTarget)
		{
			try
			{
				for (int i = 0; i < m_aiCartridgeState.Length; i++)
				{
					if (((PrinterStateInkStruct) objTarget).GetInkCartridgeState(i) != GetInkCartridgeState(i))
					{
						return false;
					}
				}
			}
			catch (Exception e)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Copies slot by slot through the validating setter. Because every stored value already
		/// passed validation, the catch is not reached in practice.
		/// </summary>
		public  Object Clone()
		{
			PrinterStateInkStruct psInkStruct = new PrinterStateInkStruct();
			try
			{
				for (int i = 0; i < m_aiCartridgeState.Length; i++)
				{
					psInkStruct.SetInkCartridgeState(i, GetInkCartridgeState(i));
				}
			}
			catch (Exception e)
			{
				//no processing.
			}
			
			return psInkStruct;
		}
	}
}
