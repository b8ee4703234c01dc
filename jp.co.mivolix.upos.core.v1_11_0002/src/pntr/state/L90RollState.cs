namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// It is a printer status management class.
	/// </summary>
	public class L90RollState : CommonRollState
	{
		/// <summary>
		/// Waiting on-line flag.
		/// </summary>
		protected bool m_bWaitingOnline = false;

		/// <summary>
		/// Waiting off-line flag.
		/// </summary>
		protected bool m_bOffline = false;

		/// <summary>
		/// Printer status.
		/// </summary>
		protected int m_iLabelRemovalASB;

		/// <summary>
		/// Printer status.
		/// </summary>
		protected int m_iLabelPeelerASB;

		/// <summary>
		/// Printer status.
		/// </summary>
		protected int m_iWaitingOnlineASB;

		/// <summary>
		/// Printer status.
		/// </summary>
		protected int m_iOfflineASB;

		/// <summary>
		/// Label remained state.
		/// </summary>
		protected int m_iLabelRemovalState = -1;

		/// <summary>
		/// Peel the label state.
		/// </summary>
		protected int m_iLabelPeelerState = -1;

		/// <summary>
		/// Paper jam state.
		/// </summary>
		protected int m_iPaperJamState = -1;

		/// <summary>
		/// FEED button action.
		/// </summary>
		protected int m_iButtonOperation = -1;

		/// <summary>
		/// Waiting for the label removal and the FEED button flag.
		/// </summary>
		protected volatile bool m_bRemoveButton = false;

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="iStation">target station.</param>
		public L90RollState(int iStation) : base(iStation)
		{
		}

		/// <summary>
		/// Set the printer performance structure.
		/// </summary>
		/// <param name="objCapStruct">printer performance structure.</param>
		public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			base.SetPrinterCapStruct(objCapStruct);
			m_iLabelRemovalASB = m_PrinterStateCapStruct.GetASB_LabelRemoval();
			m_iLabelPeelerASB = m_PrinterStateCapStruct.GetASB_LabelPeeler();
			m_iWaitingOnlineASB = m_PrinterStateCapStruct.GetASB_WaitOnline();
			m_iOfflineASB = m_PrinterStateCapStruct.GetASB_Offline();
			// m_iNewASB stays -1 until the first AnalyzeASB call. After that, the status is
			// re-derived so the new label masks take effect.
			if (m_iNewASB != -1)
			{
				SetASB();
			}
		}

		/// <summary>
		/// This method casts a function from a status byte.
		/// </summary>
		protected override void SetASB()
		{
			// ----- Common function. -----
			base.SetASB();

			// ----- Off-line waiting flag. -----
			if (m_iOfflineASB != 0 && ((m_iNewASB & m_iOfflineASB) == m_iOfflineASB))
			{
				m_bOffline = true;
			}
			else
			{
				m_bOffline = false;
			}

			// ----- The on-line waiting flag. -----
			if (m_iWaitingOnlineASB != 0 && ((m_iNewASB & m_iWaitingOnlineASB) == m_iWaitingOnlineASB))
			{
				m_bWaitingOnline = true;
			}
			else
			{
				m_bWaitingOnline = false;
			}


			// ----- A label remained state -----
			if (m_iLabelRemovalASB != 0 && ((m_iNewASB & m_iLabelRemovalASB) == m_iLabelRemovalASB))
			{
				// 1023 is label removal, 1025 is peeler active and 1026 is peeler normal. These
				// match the codes thrown and raised below.
				m_iLabelRemovalState = 1023;		// Label removal
			}
			else
			{
				m_iLabelRemovalState = 0;		// Normal
			}


			// ----- The peel-off label state. -----
			if (m_iLabelPeelerASB != 0 && (m_iNewASB & m_iLabelPeelerASB) == m_iLabelPeelerASB)
			{
				m_iLabelPeelerState = 1025;		// Label peeler
			}
			else
			{
				m_iLabelPeelerState = 1026;	// Normal
			}

			// ----- Paper jam -----
			int iPaperJamASB = m_PrinterStateCapStruct.GetASB_Mechanical();
			// Only clearing is done here. The jam state is set to 1022 only from the ESC #
			// response in Analyze37Header.
			if ((m_iNewASB & iPaperJamASB) != iPaperJamASB)
			{
				m_iPaperJamState = 0;		// Normal
			}


			// ----- Waiting for the FEED button operation. -----
			if (m_iWaitingOnlineASB != 0 && ((m_iNewASB & m_iWaitingOnlineASB) == m_iWaitingOnlineASB) &&
				m_iOfflineASB != 0 && ((m_iNewASB & m_iOfflineASB) == m_iOfflineASB))
			{
				m_iButtonOperation = 1024;		// Operation required
			}
			else
			{
				m_iButtonOperation = 0;
			}

			// ----- To confirmed by whether the label was completely removed. -----
			if (m_bWaitingOnline &&
				(m_iLabelRemovalState == 1023) &&
				(m_iLabelPeelerState == 1026))
			{
				// To confirm that pressed the FEED button.
				m_bRemoveButton = true;
			}
			else
			{
				m_bRemoveButton = false;
			}
		}

		/// <summary>
		/// Put together details of m_iNewASB.
		/// </summary>
		/// <param name="iASB">Status byte.</param>
		public override void CheckDetailsOfASB(int iASB)
		{
			// ----- Common function. -----
			base.CheckDetailsOfASB(iASB);

			// ----- A label remained state -----
			bool bLabelRemovalASB = CheckASB(iASB, m_iLabelRemovalASB);

			// ----- Waiting for the FEED button operation. -----
			bool bWaitingOnline = CheckASB(iASB, m_iWaitingOnlineASB);
			bool bOffline = CheckASB(iASB, m_iOfflineASB);

			// State confirmation
			if (bLabelRemovalASB)
			{
				// Label removal takes priority. The combined 1027 error is raised only when no
				// label is waiting.
				throw new PrinterStateException(1023,
					"Waiting for the label form removal.");
			}
			else if (bWaitingOnline)
			{
				if (bOffline)
				{
					throw new PrinterStateException(1027,
						"Waiting for the label form removal and \"Feed\" button to be pressed.");
				}
			}
		}

		/// <summary>
		/// Get the paper jam state.
		/// </summary>
		/// <returns>The paper jam state.</returns>
		public override int GetPaperJamState()
		{
			return m_iPaperJamState;
		}

		/// <summary>
		/// --- Confirm the printer condition. 
		/// </summary>
		public override void ConfirmCondition()
		{
			// ----- Common function. -----
			base.ConfirmCondition();


			// ----- Waiting for the FEED button operation. -----
			if (m_bRemoveButton)
			{
				// Checks run in the order Feed-required, then label removal. The first match
				// decides the error code.
				throw new PrinterStateException(1027,
					"Waiting for the label form removal and \"Feed\" button to be pressed.");
			}
			// ----- Waiting for the FEED button operation. -----
			if (m_iButtonOperation == 1024)
			{
				throw new PrinterStateException(1027,
					"Waiting for the label form removal and \"Feed\" button to be pressed.");
			}

			// ----- A label remained state -----
			if (m_iLabelRemovalState == 1023)
			{
				throw new PrinterStateException(1023, "Waiting for the label form removal.");
			}
		}

		/// <summary>
		/// Resolve a STATUS character string and generate an event.
		/// </summary>
		/// <param name="iASB">Character string.</param>
		public override void AnalyzeASB(int iASB)
		{
			// Snapshot the state before the base call, because the base class calls the overridden
			// SetASB, which updates these fields.
			int iLabelRemovalOld = m_iLabelRemovalState;
			int iPaperJamOld = m_iPaperJamState;
			int iButtonOperationOld = m_iButtonOperation;

			// ----- Common function. -----
			base.AnalyzeASB(iASB);


			// ----- A label remained state -----
			if (iLabelRemovalOld != m_iLabelRemovalState && m_iLabelRemovalState != -1)
			{
				try
				{
					if (m_bRemoveButton == false)
					{
						StateEvent editStateEvent =
							new StateEvent(4, m_iLabelRemovalState);
						m_objStateCallBack.UpdateState(editStateEvent, 256);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
					// do nothing
				}
			}		// ----- Paper jam -----
			// A jam event fires only on entry into the jam state. Clearing the jam is silent.
			if (iPaperJamOld != m_iPaperJamState && m_iPaperJamState == 1022)
			{
				try
				{
					StateEvent editStateEvent =
						new StateEvent(4, m_iPaperJamState);
					m_objStateCallBack.UpdateState(editStateEvent, 256);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
					// do nothing
				}
			}		// ----- Waiting for the FEED button operation. -----
			if (iButtonOperationOld != m_iButtonOperation && m_iButtonOperation == 1024)
			{
				try
				{
					if (m_bRemoveButton == false)
					{
						StateEvent editStateEvent =
							new StateEvent(4, m_iButtonOperation);
						m_objStateCallBack.UpdateState(editStateEvent, 256);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
					// do nothing
				}
			}
		}

		/// <summary>
		/// Resolves a standard ASB response and generates an event.
		/// </summary>
		/// <param name="abyData">Data to analyze</param>
		public override void Analyze37Header(byte[] abyData)
		{
			// ----- Common function. -----
			base.Analyze37Header(abyData);

			// ----- character string length -----
			byte byType = abyData[1];
			int iOld;
			switch (byType)
			{
				case 0x23:			// ESC #
					// Only an 8-byte ESC # reply is used. Bit 0x08 of byte 5 flags a jam, and
					// other lengths are ignored.
					if (abyData.Length == 8)
					{
						iOld = m_iPaperJamState;
						if ((abyData[5] & 0x08) == 0x08)
						{
							// ----- Printer paper jam state. -----
							m_iPaperJamState = 1022;		// Printer paper jam.
						}
						else
						{
							// ----- Printer paper jam state. -----
							m_iPaperJamState = 0;		// Normal.
						}
						if (iOld != m_iPaperJamState && m_iPaperJamState == 1022)
						{
							try
							{
								StateEvent editStateEvent =
									new StateEvent(4, m_iPaperJamState);
								m_objStateCallBack.UpdateState(editStateEvent, 256);
							}
							catch (jp.co.mivolix.uposcommon.IllegalParameterException)
							{
								// do nothing
							}
						}
					}
					break;
				default:
					// do nothing
					break;
			}
		}
	}
}
