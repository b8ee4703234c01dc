// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/state/PrinterStateInkStruct.cs).
using System;
using jp.co.mivolix.uposcommon;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.pntr.state
{
	/// <summary>
	/// PrinterStateInkStruct
	/// </summary>
	public class PrinterStateInkStruct
	{
		/// <summary>
		/// 各色状態
		/// </summary>
		private int[] m_aiCartridgeState = new int[9];
	
		public PrinterStateInkStruct()
		{
			for(int i = 0; i < 9; i++)
			{
				m_aiCartridgeState[i] = 0;
			}
		}
	
		public virtual void SetInkCartridgeState(int iCartridgeNum,int iCartridgeState)
		{
			lock(this)
			{
				switch(iCartridgeState)
				{
					case 0:
					case 1011:
					case 1012:
					case 1013:
					case 1014:
						if( iCartridgeNum < 9 &&
							iCartridgeNum >= 0)
						{
							m_aiCartridgeState[iCartridgeNum] = iCartridgeState;
						}
						else
						{
							throw new IllegalParameterException(1004);
						}
						break;
					default:
						throw new IllegalParameterException(1004);
				}
			}
		}
	
		public virtual int GetInkCartridgeState(int iCartridgeNum)
		{
			int result = 0;

			if( iCartridgeNum < 9 &&
				iCartridgeNum >= 0 )
			{
				result = m_aiCartridgeState[iCartridgeNum];
			}
			else
			{
				throw new IllegalParameterException(1004);
			}
			return result;
		}

		/// <summary>
		/// Equals
		/// </summary>
		/// <param name="objTarget"></param>
		/// <returns></returns>
		public bool Equals(object objTarget)
		{
			
			try
			{
				for(int i = 0; i < m_aiCartridgeState.Length; i++)
				{
					if (((PrinterStateInkStruct)objTarget).GetInkCartridgeState(i) != GetInkCartridgeState(i))
					{
						return false;
					}
				}
			}
			catch(Exception ex)
			{
#if DEBUG
				Console.Error.WriteLine(ex.StackTrace);
#endif
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Clone
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			PrinterStateInkStruct objState = new PrinterStateInkStruct();
			
			try
			{
				for(int i = 0; i < m_aiCartridgeState.Length; i++)
				{
					objState.SetInkCartridgeState(i,this.GetInkCartridgeState(i));
				}
			}
			catch(Exception ex)
			{
#if DEBUG
				Console.Error.WriteLine(ex.StackTrace);
#endif
			}
			return objState;
		}
	}
}
