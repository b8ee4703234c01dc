namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// This is a general printers state management class.
	/// </summary>
	public class CommonRollState : BaseRollState
	{
		/// <summary>
		/// The maintenance target.
		/// </summary>
		protected int m_iStation;

		/// <summary>
		/// The paper state.
		/// </summary>
		protected int m_iPaperState;

		/// <summary>
		/// Printer status.
		/// </summary>
		protected int m_iNearEndASB;

		/// <summary>
		/// Printer status.
		/// </summary>
		protected int m_iEndASB;

		/// <summary>
		/// Status notification response.
		/// </summary>
		protected StateCallback m_objStateCallBack;

		/// <summary>
		/// Printer performance structure.
		/// </summary>
		protected PrinterStateCapStruct m_PrinterStateCapStruct;

		/// <summary>
		/// Paper state event (empty, near empty, paper OK).
		/// </summary>
		protected int[] m_aiSUEPaper = new int[] { 26, 25, 24 };

		/// <summary>
		/// m_iNewASB that was initialized with -1.
		/// </summary>
		protected int m_iNewASB = -1;

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="iStation">target station</param>
		public CommonRollState(int iStation)
		{
			// Any station other than journal, including slip, is handled as receipt.
			if (iStation == PrinterConst.PTR_STATION_JOURNAL)
			{
				m_iStation = iStation;
			}
			else
			{
				m_iStation = PrinterConst.PTR_STATION_RECEIPT;
			}
		}

		/// <summary>
		/// Set the printer performance structure.
		/// </summary>
		/// <param name="objCapStruct">printer performance structure</param>
		public virtual void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			// The exception names objCallback even though the argument checked here is
			// objCapStruct.
			if (objCapStruct == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(
					1004, "objCallback");
			}
			m_PrinterStateCapStruct = objCapStruct;
			switch (m_iStation)
			{
				case PrinterConst.PTR_STATION_JOURNAL:
					// These are the journal paper events for empty, near-empty and OK. They are
					// indexed by paper state 2, 1 and 0 in AnalyzeASB.
					m_aiSUEPaper[0] = 23;
					m_aiSUEPaper[1] = 22;
					m_aiSUEPaper[2] = 21;
					m_iNearEndASB = m_PrinterStateCapStruct.GetASB_JrnNearEnd();
					m_iEndASB = m_PrinterStateCapStruct.GetASB_JrnEnd();
					break;
				case PrinterConst.PTR_STATION_RECEIPT:
					m_aiSUEPaper[0] = 26;
					m_aiSUEPaper[1] = 25;
					m_aiSUEPaper[2] = 24;
					m_iNearEndASB = m_PrinterStateCapStruct.GetASB_RecNearEnd();
					m_iEndASB = m_PrinterStateCapStruct.GetASB_RecEnd();
					break;
			}
		}

		/// <summary>
		/// This method casts a function from a status byte to m_iPaperState.
		/// </summary>
		protected virtual void SetASB()
		{
			int iEventID = -1;

			// ----- The paper state ----- 
			if (m_iEndASB != 0 && ((m_iNewASB & m_iEndASB) == m_iEndASB))
			{
				iEventID = 2;        // Paper end
			}
			else if (m_iNearEndASB != 0 && ((m_iNewASB & m_iNearEndASB) == m_iNearEndASB))
			{
				iEventID = 1;        // Paper near end
			}
			else
			{
				iEventID = 0;        // Normal
			}
			m_iPaperState = iEventID;



		}

		/// <summary>
		/// Put together details of m_iNewASB.
		/// </summary>
		/// <param name="iASB">Status byte.</param>
		public virtual void CheckDetailsOfASB(int iASB)
		{
			int iEventID = -1;

			// ----- The paper state ----- 
			if (m_iEndASB != 0 && ((iASB & m_iEndASB) == m_iEndASB))
			{
				iEventID = 2;        // Paper end
			}
			else if (m_iNearEndASB != 0 && ((iASB & m_iNearEndASB) == m_iNearEndASB))
			{
				iEventID = 1;        // Paper near end
			}
			else
			{
				iEventID = 0;		// Normal
			}
			m_iPaperState = iEventID;

			// ----- The paper end ----- 
			bool bEmpty = CheckASB(iASB, m_iEndASB);

			if (bEmpty)
			{
				// 202 is the journal out-of-paper code and 203 the receipt one. ConfirmCondition
				// uses the same pair.
				int iResultCode = 202;
				string strMessage = "Out of journal form.";
				if (m_iStation == PrinterConst.PTR_STATION_RECEIPT)
				{
					iResultCode = 203;
					strMessage = "Out of receipt form.";
				}
				throw new PrinterStateException(iResultCode, strMessage);
			}
		}

		/// <summary>
		/// Confirm whether the specified bits are set in the ASB.
		/// </summary>
		/// <param name="iASB">Target ASB</param>
		/// <param name="iCheckBit">ASB to check</param>
		/// <returns>bool</returns>
		protected virtual bool CheckASB(int iASB, int iCheckBit)
		{
			if (iCheckBit == 0)
			{
				return false;
			}
			if ((iASB & iCheckBit) != iCheckBit)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Get the paper state.
		/// </summary>
		/// <returns>The paper state.</returns>
		public virtual int GetPaperState()
		{
			return m_iPaperState;
		}

		/// <summary>
		/// Get the paper jam state.
		/// </summary>
		/// <returns>The paper jam state.</returns>
		public virtual int GetPaperJamState()
		{
			return 0;
		}

		/// <summary>
		/// Confirm printer condition.
		/// </summary>
		public virtual void ConfirmCondition()
		{
			if (m_iPaperState == 2)
			{
				if (m_iStation == PrinterConst.PTR_STATION_JOURNAL)
				{
					throw new PrinterStateException(202, "Out of journal form.");
				}
				throw new PrinterStateException(203, "Out of receipt form.");
			}
		}

		/// <summary>
		/// Register the status notification response.
		/// </summary>
		/// <param name="objCallback">status notification response.</param>
		public virtual void AddStateCallback(StateCallback objCallback)
		{
			if (objCallback == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(
					1004, "objCallback");
			}
			m_objStateCallBack = objCallback;
		}

		/// <summary>
		/// Unregister the status notification response.
		/// </summary>
		/// <param name="objCallback">status notification response.</param>
		public virtual void RemoveStateCallback(StateCallback objCallback)
		{
			m_objStateCallBack = null;
		}

		/// <summary>
		/// Resolve a STATUS character string and generate an event.
		/// </summary>
		/// <param name="iASB">Character string.</param>
		public virtual void AnalyzeASB(int iASB)
		{
			m_iNewASB = iASB;
			int iOld;
			// ----- The paper state ----- 
			iOld = m_iPaperState;
			SetASB();
			if (iOld != m_iPaperState)
			{
				try
				{
					StateEvent editStateEvent = new StateEvent(
						1, m_aiSUEPaper[m_iPaperState]);
					// With no callback registered no event is sent.
					if (m_objStateCallBack != null)
					{
						m_objStateCallBack.UpdateState(editStateEvent,
							16);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
					// do nothing
				}
			}
		}

		/// <summary>
		/// Resolve a STATUS character string second bytes and generate an event.
		/// </summary>
		/// <param name="iExtASB">Character string.</param>
		public virtual void AnalyzeExtASB(int iExtASB)
		{
		}

		/// <summary>
		/// Resolves a standard ASB response and generates an event.
		/// </summary>
		/// <param name="abyData">Data to analyze</param>
		public virtual void Analyze37Header(byte[] abyData)
		{
			// ----- character string length -----
			int iLen = abyData.Length;

			// ----- Check the length. -----
			if ((iLen < 3) || (abyData[0] != 0x37))
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(
					1004, "abyData");
			}
		}
	}
}
