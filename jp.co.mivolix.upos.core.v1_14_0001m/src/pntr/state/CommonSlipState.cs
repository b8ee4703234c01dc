/*
 * Tracks a slip station's mode, paper state and print side from the printer's automatic status
 * words, and decides whether an operation may run for a given station. AnalyzeASB and
 * AnalyzeExtASB push each status word through one pipeline. ParseASB or ParseExtASB turns changed
 * bits into sensor flags, RenewSlipState moves m_iCurrentSlipMode between numeric modes,
 * RenewSlipPaperState derives paper state and print side, and FireEvent reports changes to the
 * single registered StateCallback. Callers also request modes through SetSelect, read them per
 * station with GetSelect, and call ConfirmCondition, which checks the mode, the sensor flags and a
 * one-shot form control value and throws PrinterStateException to refuse. SetPrinterCapStruct must
 * supply the bit masks before status words mean anything; setters and the Analyze methods lock on
 * the instance, while getters and the Confirm checks read without the lock.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// Implements both BaseSlipState and BaseRollState, but the roll-side members shown here only
	/// return fixed values (-1 or 0) or do nothing; all real state is the slip station's.
	/// </summary>
	public class CommonSlipState:BaseSlipState, BaseRollState
	{
		// The slip paper states (m_iSlipPaperState) and print sides (m_iSlipPrintSide) by name, as the TM-H6000VI slip
		// states (015) name them: the values this class sets at the same places (no side -1, side 1 and 2, the
		// transient side 4 that FireEvent reports once and then drops).
		public const int SLIP_PAPER_NORMAL = 0;
		public const int SLIP_PAPER_NEAREND = 1;
		public const int SLIP_PAPER_EMPTY = 2;
		public const int SLIP_NEWSIDE_NO_SENSOR = -1;
		public const int SLIP_NEWSIDE_SURFACE = PrinterStateConst.PTR_STATE_SLIP_SIDE1;
		public const int SLIP_NEWSIDE_BACK = PrinterStateConst.PTR_STATE_SLIP_SIDE2;
		public const int SLIP_NEWSIDE_CENTER = 4;

		//ASB Value
		protected int m_iASB_TOF_Bit;
		/// <summary>
		/// Every ASB mask is filled by SetPrinterCapStruct. A mask of 0 means the device reports no
		/// such bit, and ParseASB then leaves the matching sensor flag at its previous value.
		/// </summary>
		protected int m_iASB_BOF_Bit;
		protected int m_iASB_SelectSlip_Bit;
		protected int m_iASB_PrintableSlip_Bit;
		protected int m_iASB_Vali_Bit;
		protected int m_iASB_Ejection_Bit;
		protected int m_iASB_SelectVali_Bit;
		protected int m_iASB_PrintableVali_Bit;
		protected int m_iASB_WaitInsertion_Bit;
		protected int m_iASB_WaitRemoval_Bit;
		protected int m_iASB_Card_Bit;
		protected int m_iASB_PaperWidth_Bit;
		/// <summary>
		/// The near-end mask is not ORed into m_iUsingASBBits; CheckPaperEmpty reads it straight
		/// from m_iNewASB and counts near end only when every bit of the mask is set.
		/// </summary>
		protected int m_iASB_SlipNearEnd;
		
		//Sensor states
		protected bool m_bTOFSensor;
		/// <summary>
		/// Sensor flags are written only by ParseASB. Most are true when their ASB bit is clear;
		/// m_bWaitInsertion and m_bWaitRemoval are the exception and are true when their bit is
		/// set.
		/// </summary>
		protected bool m_bBOFSensor;
		protected bool m_bSelectSlip;
		protected bool m_bPrintableSlip;
		protected bool m_bValiSensor;
		protected bool m_bEjectionSensor;
		protected bool m_bSelectVali;
		protected bool m_bPrintableVali;
		protected bool m_bWaitInsertion;
		protected bool m_bWaitRemoval;
		protected bool m_bCardSensor;
		protected bool m_bPaperWidthSensor;
		/// <summary>
		/// OR of the twelve sensor masks; ParseASB compares only these bits of the old and new word
		/// to decide whether anything changed.
		/// </summary>
		protected int m_iUsingASBBits;
		
		//Extended ASB states
		protected bool m_bSelectMICR;
		/// <summary>
		/// Written only by ParseExtASB: the MICR and card select flags are true when their bit is
		/// clear, while m_bSelectReverse and m_bSlpOffline are true when their bit is set.
		/// </summary>
		protected bool m_bSelectCard;
		protected bool m_bSelectReverse;
		protected bool m_bSlpOffline;
		/// <summary>
		/// OR of the four extended masks, used by ParseExtASB in the same way m_iUsingASBBits is
		/// used by ParseASB.
		/// </summary>
		protected int m_iUsingExtASBBits;
		
		/// <summary>
		/// One callback slot: AddStateCallback overwrites it, RemoveStateCallback empties it, and
		/// FireEvent sends nothing while it is null.
		/// </summary>
		protected StateCallback m_objStateCallBack;
		/// <summary>
		/// Set when CheckSlipRemovalMode or CheckCheckRemovalMode detects a finished removal;
		/// IsRemovalSuccess reads and clears it, and SetSelect and ConfirmCondition (form control
		/// 4) also clear it.
		/// </summary>
		protected bool m_bRemovalMode;
		protected bool m_bPreScanFlag;
		/// <summary>
		/// From the capability struct; when true, ConfirmJournalReceiptCondition and
		/// ConfirmCmdExecCondition let some operations through in modes 1114 and 1115, and
		/// ConfirmSlipCondition takes a different branch there.
		/// </summary>
		protected bool m_bOfflineCommandExecuteFunction;
		
		/// <summary>
		/// -1 means no status word has been analyzed yet. ParseASB then treats every used bit as
		/// changed, and SetPrinterCapStruct only reparses once m_iNewASB is no longer -1.
		/// </summary>
		protected int m_iCurrentASB = - 1;
		protected int m_iNewASB = - 1;
		
		//Extended ASB Value
		protected int m_iExtASB_SelectMICR_Bit = 16777216;
		protected int m_iExtASB_SelectCard_Bit = 33554432;
		protected int m_iExtASB_SelectReverse_Bit = 536870912;
		protected int m_iExtASB_SlpOffline_Bit = 134217728;
		/// <summary>
		/// Same -1 convention as the ASB pair: the first AnalyzeExtASB call treats every used
		/// extended bit as changed.
		/// </summary>
		protected int m_iCurrentExtASB = - 1;
		protected int m_iNewExtASB = - 1;
		
		/// <summary>
		/// Volatile because GetSelect, the Get*Select helpers and the Confirm checks read it
		/// without taking the lock that the Analyze and Set methods hold. -1 is the initial value,
		/// and SetSelect(-1) restores it.
		/// </summary>
		protected volatile int m_iCurrentSlipMode = - 1;
		/// <summary>
		/// -1 means no print side. m_iLastSlipPrintSide holds the value from the previous analysis
		/// so FireEvent can tell whether the side changed.
		/// </summary>
		protected int m_iSlipPrintSide = - 1;
		protected int m_iLastSlipPrintSide = - 1;
		/// <summary>
		/// Both start as SLIP_PAPER_EMPTY, so the first analysis that computes NORMAL or NEAREND
		/// produces a paper-state event.
		/// </summary>
		protected int m_iSlipPaperState = SLIP_PAPER_EMPTY;
		protected int m_iLastSlipPaperState = SLIP_PAPER_EMPTY;
		/// <summary>
		/// -1 until SetCheckMode stores 1 or 2; ConfirmCheckScannerCondition also forces it to 1
		/// when it passes with form control 3.
		/// </summary>
		protected int m_iCheckScannerMode = - 1;
		/// <summary>
		/// FireEvent indexes this table with m_iSlipPaperState (0 to 2); for example, a change to
		/// SLIP_PAPER_NEAREND (1) sends the value 28.
		/// </summary>
		protected int[] m_aiStateBase = new int[]{29, 28, 27};
		/// <summary>
		/// -1 means no form control. SetFormControlMode stores 1 to 6, and ConfirmCondition reads
		/// it and then resets it (except for 5) when it finishes.
		/// </summary>
		protected int m_iFormControl = - 1;
		
		virtual public void  SetLastInstance(System.Object objTarget)
		{
			return ;
		}
		
		//******************************************************************
		//  Initialized method per setting information 
		//******************************************************************
		virtual public void  SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			// Taken so that the masks and the optional reparse cannot interleave with an
			// AnalyzeASB call that is reading the same fields.
			lock (this)
			{
				{
					if (objCapStruct == null)
					{
						throw new IllegalParameterException(1004, "objCapStruct");
					}
					
					//ASB Value
					m_iASB_TOF_Bit = objCapStruct.GetASB_TOF();
					m_iASB_BOF_Bit = objCapStruct.GetASB_BOF();
					m_iASB_SelectSlip_Bit = objCapStruct.GetASB_SelectSlip();
					m_iASB_PrintableSlip_Bit = objCapStruct.GetASB_PrintableSlip();
					m_iASB_Vali_Bit = objCapStruct.GetASB_Vali();
					m_iASB_Ejection_Bit = objCapStruct.GetASB_Ejection();
					m_iASB_SelectVali_Bit = objCapStruct.GetASB_SelectVali();
					m_iASB_PrintableVali_Bit = objCapStruct.GetASB_PrintableVali();
					m_iASB_WaitInsertion_Bit = objCapStruct.GetASB_WaitInsertion();
					m_iASB_WaitRemoval_Bit = objCapStruct.GetASB_WaitRemoval();
					m_iASB_Card_Bit = objCapStruct.GetASB_Card();
					m_iASB_PaperWidth_Bit = objCapStruct.GetASB_PaperWidth();
					m_iASB_SlipNearEnd = objCapStruct.GetASB_SlipNearEnd();
					
					//Extended ASB Value
					m_iExtASB_SelectMICR_Bit = objCapStruct.GetExtASB_SelectMICR();
					m_iExtASB_SelectCard_Bit = objCapStruct.GetExtASB_SelectCard();
					m_iExtASB_SelectReverse_Bit = objCapStruct.GetExtASB_SelectReverse();
					
					//Used ASB calculation
					m_iUsingASBBits = m_iASB_TOF_Bit;
					m_iUsingASBBits |= m_iASB_BOF_Bit;
					m_iUsingASBBits |= m_iASB_SelectSlip_Bit;
					m_iUsingASBBits |= m_iASB_PrintableSlip_Bit;
					m_iUsingASBBits |= m_iASB_Vali_Bit;
					m_iUsingASBBits |= m_iASB_Ejection_Bit;
					m_iUsingASBBits |= m_iASB_SelectVali_Bit;
					m_iUsingASBBits |= m_iASB_PrintableVali_Bit;
					m_iUsingASBBits |= m_iASB_WaitInsertion_Bit;
					m_iUsingASBBits |= m_iASB_WaitRemoval_Bit;
					m_iUsingASBBits |= m_iASB_Card_Bit;
					m_iUsingASBBits |= m_iASB_PaperWidth_Bit;
					
					//Used ExtASB calculation
					m_iUsingExtASBBits = m_iExtASB_SelectMICR_Bit;
					m_iUsingExtASBBits |= m_iExtASB_SelectCard_Bit;
					m_iUsingExtASBBits |= m_iExtASB_SelectReverse_Bit;
					m_iExtASB_SlpOffline_Bit = objCapStruct.GetExtASB_SlpOffline();
					m_iUsingExtASBBits |= m_iExtASB_SlpOffline_Bit;
					
					m_bOfflineCommandExecuteFunction = objCapStruct.GetOfflineCommandExecuteFunction();
					
					// Reparses the last status word with bReAnalyze true so the sensor flags
					// follow the new masks even though the word did not change. Only the flags are
					// refreshed: the mode, paper state and extended flags wait for the next
					// Analyze call.
					if (m_iNewASB != - 1)
					{
						ParseASB(true);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the paper state as of the last analysis: SLIP_PAPER_NORMAL, SLIP_PAPER_NEAREND
		/// or SLIP_PAPER_EMPTY.
		/// </summary>
		virtual public int GetPaperState()
		{
			return (m_iSlipPaperState);
		}

        virtual public int GetPaperJamState()
        {
            return 0;
        }
		
		/// <summary>
		/// Reflects the offline bit of the latest extended status word; it stays false until
		/// AnalyzeExtASB has parsed one with that bit set.
		/// </summary>
		virtual public bool GetStnOffline()
		{
			return (m_bSlpOffline);
		}
		
		/// <summary>
		/// Returns -1, SLIP_NEWSIDE_SURFACE, SLIP_NEWSIDE_BACK or 3, as computed by CheckPaperSide
		/// or stored by SetPrintSide.
		/// </summary>
		public int GetPrintSide()
		{
			return (m_iSlipPrintSide);
		}
		
		/// <summary>
		/// The stored side lasts only until the next analysis, because CheckPaperSide always
		/// recomputes m_iSlipPrintSide from the mode and m_bSelectReverse.
		/// </summary>
		public void  SetPrintSide(int iPrintSide)
		{
			lock (this)
			{
				if (iPrintSide != SLIP_NEWSIDE_SURFACE && iPrintSide != SLIP_NEWSIDE_BACK)
				{
					throw new IllegalParameterException(1004, "iPrintSide(" + iPrintSide.ToString() + ")");
				}
				
				// The back side needs mode 1113 or 1124, the modes CheckSelectMode and
				// CheckValidationPrintMode enter when the slip is selected and printable.
				if (iPrintSide == SLIP_NEWSIDE_BACK && m_iCurrentSlipMode != 1113 && m_iCurrentSlipMode != 1124)
				{
					throw new PrinterStateException(1, "Slip mode is not selected.");
				}
				m_iSlipPrintSide = iPrintSide;
			}
		}
		
		public int GetCheckMode()
		{
			return (m_iCheckScannerMode);
		}
		
		/// <summary>
		/// Stores check mode 1 or 2, which later changes the answers of GetCheckScannerSelect,
		/// SetSelect(1132), SetSelect(1133) and ConfirmCheckScannerCondition.
		/// </summary>
		public void  SetCheckMode(int iCheckMode)
		{
			lock (this)
			{
				if (iCheckMode != 1 && iCheckMode != 2)
				{
					throw new IllegalParameterException(1004, "iCheckMode(" + iCheckMode.ToString() + ")");
				}
				
				// Refused while checks are in progress (1132 or 1133), whichever mode is
				// requested.
				if (m_iCurrentSlipMode == 1132 || m_iCurrentSlipMode == 1133)
				{
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				}
				
				// Mode 2 is refused while the slip is selected (1113 or 1124); mode 1 is accepted
				// there.
				if (iCheckMode == 2)
				{
					if (m_iCurrentSlipMode == 1113 || m_iCurrentSlipMode == 1124)
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
				}
				m_iCheckScannerMode = iCheckMode;
			}
		}
		
		/// <summary>
		/// Maps the internal mode to what the slip station reports: most modes pass through
		/// unchanged, 1135 is reported as 1115, and any mode not listed, such as 1123 or 1132, is
		/// reported as 1101.
		/// </summary>
		protected virtual int GetSlipSelect()
		{
			int iRet = - 1;
			
			switch (m_iCurrentSlipMode)
			{
				
				case - 1: 
					iRet = - 1;
					break;
				
				case 1100: 
					iRet = 1100;
					break;
				
				case 1110: 
					iRet = 1110;
					break;
				
				case 1111: 
					iRet = 1111;
					break;
				
				case 1112: 
					iRet = 1112;
					break;
				
				case 1113: 
					iRet = 1113;
					break;
				
				case 1116: 
					iRet = 1116;
					break;
				
				case 1124: 
					iRet = 1124;
					break;
				
				case 1114: 
					iRet = 1114;
					break;
				
				case 1115: 
				case 1135: 
					iRet = 1115;
					break;
				
				default: 
					iRet = 1101;
					break;
				
			}
			return (iRet);
		}
		
		/// <summary>
		/// Maps the internal mode to the MICR view, for example 1110 to 1120, 1111 to 1121, 1113 or
		/// 1124 to 1124, 1114 to 1125, and 1115 or 1135 to 1126; unlisted modes give 1101.
		/// </summary>
		protected virtual int GetMICRSelect()
		{
			int iRet = - 1;
			
			switch (m_iCurrentSlipMode)
			{
				
				case - 1: 
					iRet = - 1;
					break;
				
				case 1100: 
					iRet = 1100;
					break;
				
				case 1110: 
					iRet = 1120;
					break;
				
				case 1111: 
					iRet = 1121;
					break;
				
				case 1122: 
					iRet = 1122;
					break;
				
				case 1123: 
					iRet = 1123;
					break;
				
				case 1113: 
				case 1124: 
					iRet = 1124;
					break;
				
				case 1114: 
					iRet = 1125;
					break;
				
				case 1115: 
				case 1135: 
					iRet = 1126;
					break;
				
				default: 
					iRet = 1101;
					break;
				
			}
			return (iRet);
		}
		
		/// <summary>
		/// Maps the internal mode to the check scanner view, and in check mode 2 the answer also
		/// depends on CheckCardWaitInsertionMode. For example, 1100 gives 1131 only in mode 2 while
		/// the card-wait condition holds, and 1110 or 1111 give 1100 in mode 2 when it does not.
		/// </summary>
		protected virtual int GetCheckScannerSelect()
		{
			int iRet = - 1;
			
			switch (m_iCurrentSlipMode)
			{
				
				case - 1: 
					iRet = - 1;
					break;
				
				case 1100: 
					iRet = 1100;
					if ((this.m_iCheckScannerMode == 2) && (this.CheckCardWaitInsertionMode() == true))
					{
						iRet = 1131;
					}
					break;
				
				case 1110: 
					iRet = 1130;
					if ((this.m_iCheckScannerMode == 2) && (this.CheckCardWaitInsertionMode() == false))
					{
						iRet = 1100;
					}
					break;
				
				case 1111: 
					iRet = 1131;
					if ((this.m_iCheckScannerMode == 2) && (this.CheckCardWaitInsertionMode() == false))
					{
						iRet = 1100;
					}
					break;
				
				case 1113: 
				case 1124: 
					// With the slip selected, mode 1 is reported as 1131 and any other check mode,
					// including -1, as 1101.
					if (this.m_iCheckScannerMode == 1)
					{
						iRet = 1131;
					}
					else
					{
						iRet = 1101;
					}
					break;
				
				case 1132: 
					iRet = 1132;
					break;
				
				case 1133: 
					iRet = 1133;
					break;
				
				case 1135: 
					iRet = 1135;
					break;
				
				// 1114 and 1115 are both reported as 1135, the same value as an actual 1135.
				case 1114: 
					iRet = 1135;
					break;
				
				case 1115: 
					iRet = 1135;
					break;
				
				default: 
					iRet = 1101;
					break;
				
			}
			return (iRet);
		}
		
		/// <summary>
		/// Station 5 uses the check scanner mapping, station 6 the MICR mapping, and every other
		/// station number the slip mapping.
		/// </summary>
		public virtual int GetSelect(int iStation, bool bCallService)
		{
			int iRet = - 1;
			switch (iStation)
			{
				
				case 5: 
					iRet = GetCheckScannerSelect();
					break;
				
				case 6: 
					iRet = GetMICRSelect();
					break;
				
				default: 
					iRet = GetSlipSelect();
					break;
				    
			}
			return (iRet);
		}
		
		/// <summary>
		/// Validates a requested mode against the current one and throws when the move is not
		/// allowed. The wait-insertion requests 1110, 1120 and 1130 only validate and leave the
		/// mode as it is, while the others store a new mode.
		/// </summary>
		public virtual void  SetSelect(int iSelect)
		{
			lock (this)
			{
				switch (iSelect)
				{
					
					case - 1: 	//INITIALIZE
						m_iCurrentSlipMode = - 1;
						break;
						
					// This refusal carries code 111 with 1008, unlike most refusals below, which
					// use -1.
					case 1110: 
						if (!(m_iCurrentSlipMode == 1100 || m_iCurrentSlipMode == 1111))
						{
							throw new PrinterStateException(111, 1008, "An Error occured while transmitting data");
						}
						break;
					
					case 1120: 	//MICR_WAIT_INSERTION
						if (!(m_iCurrentSlipMode == 1100 || m_iCurrentSlipMode == 1111))
						{
							throw new PrinterStateException(- 1, "MICR_WAIT_INSERTION is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
						}
						break;
					
					// Requesting 1112 while in 1124 lands in 1113; from 1111 or 1112 the mode
					// becomes 1112.
					case 1112: 
						if (!(m_iCurrentSlipMode == 1111 || m_iCurrentSlipMode == 1124 || m_iCurrentSlipMode == 1112))
						{
							throw new PrinterStateException(111, 1008, "An Error occured while transmitting data");
						}
						
						if (m_iCurrentSlipMode == 1124)
						{
							m_iCurrentSlipMode = 1113;
						}
						else
						{
							m_iCurrentSlipMode = 1112;
						}
						break;
					
					case 1116: 	//SLIP_CHANGING
						if (!(m_iCurrentSlipMode == 1113 || m_iCurrentSlipMode == 1124))
						{
							throw new PrinterStateException(- 1, "SLIP_CHANGING is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
						}
						m_iCurrentSlipMode = 1116;
						break;
					
					case 1114: 	//SLIP_EJECT
						if (!(m_iCurrentSlipMode == 1113 || m_iCurrentSlipMode == 1124 || m_iCurrentSlipMode == 1114))
						{
							throw new PrinterStateException(- 1, "SLIP_EJECT is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
						}
						m_iCurrentSlipMode = 1114;
						break;
					
					case 1130: 	//CHECK_WAIT_INSERTION
						if (!(m_iCurrentSlipMode == 1100 || m_iCurrentSlipMode == 1111))
						{
							throw new PrinterStateException(- 1, "CHECK_WAIT_INSERTION is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
						}
						break;
					
					case 1123: 	//MICR_SELECTED
						if (!(m_iCurrentSlipMode == 1111 || m_iCurrentSlipMode == 1123))
						{
							throw new PrinterStateException(- 1, "MICR_SELECTED is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
						}
						m_iCurrentSlipMode = 1123;
						break;
						
					case 1132: 	//CHECK_SELECTED
						// In check mode 2, CHECK_SELECTED is allowed from 1100 or 1111 only while
						// CheckCardWaitInsertionMode holds, or when it is already 1132; in any
						// other check mode it is allowed from 1111, 1113, 1124 or 1132.
						if (m_iCheckScannerMode == 2)
						{
							if (!((m_iCurrentSlipMode == 1100 || m_iCurrentSlipMode == 1111) && CheckCardWaitInsertionMode() || (m_iCurrentSlipMode == 1132)))
							{
								throw new PrinterStateException(- 1, "CHECK_SELECTED is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
							}
						}
						else
						{
							
							if (!(m_iCurrentSlipMode == 1111 || m_iCurrentSlipMode == 1113 || m_iCurrentSlipMode == 1124 || m_iCurrentSlipMode == 1132))
							{
								throw new PrinterStateException(- 1, "CHECK_SELECTED is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
							}
						}
						m_iCurrentSlipMode = 1132;
						break;
					
					case 1133: 	//CHECK_PRESCAN
						// CHECK_PRESCAN is refused in check mode 2, and otherwise allowed only
						// from 1113 or 1124; entering it clears m_bPreScanFlag.
						if (m_iCheckScannerMode == 2)
						{
							throw new PrinterStateException(- 1, "CHECK_PRESCAN is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
						}
						
						if (!(m_iCurrentSlipMode == 1113 || m_iCurrentSlipMode == 1124))
						{
							throw new PrinterStateException(- 1, "CHECK_PRESCAN is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
						}
						else
						{
							m_iCurrentSlipMode = 1133;
							m_bPreScanFlag = false;
						}
						break;
					
					case 1125: 	//MICR_EJECT
						// MICR_EJECT and CHECK_EJECT both land in 1114, the same mode as
						// SLIP_EJECT.
						if (!(m_iCurrentSlipMode == 1113 || m_iCurrentSlipMode == 1124 || m_iCurrentSlipMode == 1114))
						{
							throw new PrinterStateException(- 1, "MICR_EJECT is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
						}
						m_iCurrentSlipMode = 1114;
						break;
					
					case 1134: 	//CHECK_EJECT
						if (!(m_iCurrentSlipMode == 1113 || m_iCurrentSlipMode == 1124 || m_iCurrentSlipMode == 1114))
						{
							throw new PrinterStateException(- 1, "CHECK_EJECT is not set in " + m_iCurrentSlipMode.ToString() + " mode.");
						}
						m_iCurrentSlipMode = 1114;
						break;
					
					default: 	//ILLEGAL
						// Throws before the removal flag below is touched, so an illegal request
						// leaves both the mode and m_bRemovalMode unchanged.
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iSelect(" + iSelect.ToString() + ")");

					
				}
				
				//Check the variable for checkscanner removal
				if (!(iSelect == 1114 || iSelect == 1125 || iSelect == 1134))
				{
					//Remove the flag to detect the completion of a check paper removal
					if (iSelect != 1132)
					{
						// Any accepted request other than the three eject requests and
						// CHECK_SELECTED drops a pending removal result, so a later
						// IsRemovalSuccess returns false.
						m_bRemovalMode = false;
					}
				}
			}
		}
		
		/// <summary>
		/// 用紙取り去りセンサーの状態（core v1_14_0001T1 の BaseRollState）。スリップには用紙取り去りセンサーがないので -1。
		/// </summary>
		public virtual int GetPaperTakenSensorStatus()
		{
			return -1;
		}

		/// <summary>
		/// Reads and clears m_bRemovalMode, so a second call after one removal returns false; the
		/// flag is raised by CheckSlipRemovalMode and CheckCheckRemovalMode.
		/// </summary>
		public virtual bool IsRemovalSuccess()
		{
			bool bRet = m_bRemovalMode;
			/// <summary> Only once is enough because a success/failure is decided once at a form removal end.
			/// </summary>
			m_bRemovalMode = false;
			return bRet;
		}
		
		/// <summary>
		/// Values outside 1 to 6 are stored as -1, for example 7 becomes -1. There is no lock, and
		/// the value affects only the next ConfirmCondition call.
		/// </summary>
		public virtual void  SetFormControlMode(int iFormControl)
		{
			if (iFormControl != 1 && iFormControl != 2 && iFormControl != 3 && iFormControl != 4 && iFormControl != 5 && iFormControl != 6)
			{
				m_iFormControl = - 1;
			}
			else
			{
				m_iFormControl = iFormControl;
			}
		}

		virtual public void  ConfirmCondition()
		{
			// Station -1 falls to the default branch, so this overload runs
			// ConfirmCmdExecCondition.
			ConfirmCondition(-1);
		}
		
		/// <summary>
		/// Dispatches on the station: 0 and 2 to the journal/receipt check, 1 to slip, 5 to check
		/// scanner, 6 to MICR, and any other number to the command-execution check. Each check
		/// returns normally to allow the operation or throws PrinterStateException to refuse it.
		/// </summary>
		virtual public void  ConfirmCondition(int iStation)
		{
			try
			{
				switch (iStation)
				{
					
					// JournalPrinter(Data incidental control)
					case 2: 
						ConfirmJournalReceiptCondition();
						break;
					
					// JournalPrinter
					case 0: 
						ConfirmJournalReceiptCondition();
						break;
					
					// Slip
					case 1: 
						ConfirmSlipCondition();
						break;
					
					// Check Scanner
					case 5: 
						ConfirmCheckScannerCondition();
						break;
					
					// MICR
					case 6: 
						ConfirmMICRCondition();
						break;
					
					default:
						ConfirmCmdExecCondition();
						break;
					
				}
				
				if (m_iFormControl == 4)
				{
					if (m_bRemovalMode == true)
					{
						// Perhaps, this is the completion of the preparation removal
						m_bRemovalMode = false;
					}
				}
			}
			catch (PrinterStateException pe)
			{
				throw pe;
			}
			finally
			{
				// Runs whether the check passed or threw, so form controls 1 to 4 and 6 apply to
				// one call only, while 5 stays until SetFormControlMode changes it.
				if (m_iFormControl != 5)
				{
					m_iFormControl = - 1;
				}
			}
		}
		
		/// <summary>
		/// Allows journal or receipt work only when the slip side is idle: always in -1, in 1100 or
		/// 1111 only when no station flag is raised, in 1114 or 1115 only when the offline command
		/// function is on; every other mode throws.
		/// </summary>
		protected virtual void  ConfirmJournalReceiptCondition()
		{
			// When the version string is exactly "true" the removal refusal is thrown without the
			// extra code; otherwise it carries 1024.
			String sUposVersion = CommonProperties.GetUposVersion();
			switch (m_iCurrentSlipMode)
			{
				
				case - 1: 
					break;
				
				case 1100: 
				case 1111: 
					if (CheckUnSelected())
					{
						break;
					}
					throw new PrinterStateException(1, "Slip mode is selected.");
				
				case 1112: 
					throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");
				
				case 1113: 
				case 1124: 
					// 1113 and 1124 always refuse; the message only tells an empty slip apart from
					// a selected one.
					if (m_iSlipPaperState == SLIP_PAPER_EMPTY)
					{
						throw new PrinterStateException(1, "Out of slip form");
					}
					else
					{
						throw new PrinterStateException(1, "Slip mode is selected.");
					}
				
				case 1116: 
					throw new PrinterStateException(1, "Switching the print side.");
				
				case 1114: 
				case 1115: 
					
					if (m_bOfflineCommandExecuteFunction == true)
					{
						// Offline or Online I/F is support it. 
						break;
					}
					
					if (sUposVersion == "true")
					{
						throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
					}
					else
					{
						throw new PrinterStateException(1, 1024, "Waiting for the completion of a form removal.");
					}
				
				case 1123: 
					throw new PrinterStateException(1, "Under MICR mode operation.");
				
				case 1132: 
				case 1133: 
					throw new PrinterStateException(1, "Under CheckScanner mode operation.");
				
				case 1135: 
					throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");
				
				default: 
					throw new PrinterStateException(1, "Unknown");
				
			}
		}
		
		/// <summary>
		/// Decides whether slip printing may proceed, mostly from the current mode and the one-shot
		/// form control value, with paper state and printable-slip flag checked in the printing
		/// modes.
		/// </summary>
		protected virtual void  ConfirmSlipCondition()
		{
            switch (m_iCurrentSlipMode)
            {
                case - 1:
                    // With no mode yet, printing passes if the printable-slip flag is raised or
                    // any form control value is set; otherwise it throws code 204.
                    if (m_bPrintableSlip || m_iFormControl != - 1)
                    {
                        break;
                    }
                    throw new PrinterStateException(204, "Out of slip form");

                case 1100:
                    if ((m_iFormControl == 1) || (m_iFormControl == 4) || (m_iFormControl == 6))
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Slip form is not inserted.");

                case 1111:
                    if ((m_iFormControl == 1) || (m_iFormControl == 2) || (m_iFormControl == 6))
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Slip form is not inserted.");

                case 1112:
                    if (m_iFormControl == 2)
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");

                case 1113:
                case 1124:
                    // In 1113 or 1124, form controls 1 and 4 are refused, and 2 is refused only in
                    // 1113. Then the paper must not be empty and the slip must be printable.
                    // Example: 1124 with form control 2, paper NORMAL and printable slip passes.
                    if ((m_iFormControl == 1) || (m_iFormControl == 4))
                    {
                        throw new PrinterStateException(1, "Slip mode is selected.");
                    }
                    if ((m_iCurrentSlipMode == 1113) && (m_iFormControl == 2))
                    {
                        throw new PrinterStateException(1, "Slip mode is selected.");
                    }
                    if (m_iSlipPaperState == SLIP_PAPER_EMPTY)
                    {
                        throw new PrinterStateException(204, "Out of slip form");
                    }
                    if (m_bPrintableSlip)
                    {
                        break;
                    }
                    throw new PrinterStateException(204, "Out of slip form");

                case 1116:
                    throw new PrinterStateException(1, "Switching the print side.");

                case 1114:
                case 1115:
                    // With the offline function, form control 3 passes. A slip that is selected
                    // but not printable with no form control throws code 204. Form control 6, or
                    // any value other than 1, 2, 4 and 5 (for example -1), passes, and the rest
                    // throw code 1.
                    if (m_bOfflineCommandExecuteFunction == true)
                    {
                        // Offline or Online I/F is support it. 
                        if (m_iFormControl == 3)
                        {
                            break;
                        }
                        if ((m_bPrintableSlip == false) &&
                            (m_bSelectSlip == true) &&
                            (m_iFormControl == - 1))
                        {
                            throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
                        }
                        if ((m_iFormControl == 6) ||
                            ((m_iFormControl != 1) &&
                            (m_iFormControl != 2) &&
                            (m_iFormControl != 5) &&
                            (m_iFormControl != 4)))
                        {
                            break;
                        }
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }
                    else
                    {
                        // Without the offline function only form control 3 passes; code 204 is
                        // used for a selected-but-not-printable slip with no form control and for
                        // form control 6, and code 1 for everything else.
                        if (m_iFormControl == 3)
                        {
                            break;
                        }
                        if ((m_bPrintableSlip == false) &&
                            (m_bSelectSlip == true) &&
                            (m_iFormControl == - 1))
                        {
                            throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
                        }
                        if (m_iFormControl == 6)
                        {
                            throw new PrinterStateException(204, "Waiting for the completion of a form removal.");
                        }
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }
                case 1123:
                    throw new PrinterStateException(1, "Under MICR mode operation.");

                case 1132:
                case 1133:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                case 1135:
                    // While waiting for a check removal, only form control 3 lets slip work
                    // through.
                    if (m_iFormControl == 3)
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");

                default:
                    throw new PrinterStateException(1, "Unknown");
            }
        }

        /// <summary>
        /// Decides whether check scanning may proceed. Check mode 2 depends on the card flags, and
        /// two passing paths also switch the check mode to 1.
        /// </summary>
        protected virtual void ConfirmCheckScannerCondition()
        {
            String sUposVersion = CommonProperties.GetUposVersion();
            switch (m_iCurrentSlipMode)
            {
                case - 1:
                    break;

                case 1100:
                case 1111:
                    // In check mode 2, form controls 1 or 2 pass while CheckCardWaitInsertionMode
                    // holds, and 1 or 4 pass when it does not. Otherwise 1100 accepts 1 or 4 and
                    // 1111 accepts 1 or 2.
                    if (m_iCheckScannerMode == 2)
                    {
                        if (CheckCardWaitInsertionMode() == false)
                        {
                            if ((m_iFormControl == 1) || (m_iFormControl == 4))
                            {
                                break;
                            }
                            throw new PrinterStateException(1, "Card is not inserted.");
                        }
                        if ((m_iFormControl == 1) || (m_iFormControl == 2))
                        {
                            break;
                        }
                        throw new PrinterStateException(1, "Card is not inserted.");
                    }
                    if (m_iCurrentSlipMode == 1100)
                    {
                        if ((m_iFormControl == 1) || (m_iFormControl == 4))
                        {
                            break;
                        }
                    }
                    else if ((m_iFormControl == 1) || (m_iFormControl == 2))
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Check paper is not inserted.");

                case 1112:
                    if (sUposVersion == "true")
                    {
                        throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");
                    }
                    else
                    {
                        throw new PrinterStateException(1, 1024, "Waiting for the completion of a form removal.");
                    }

                case 1113:
                case 1124:
                    // Passing with form control 3 forces the check mode to 1, which stays in
                    // effect after this call.
                    if (m_iFormControl == 3)
                    {
                        m_iCheckScannerMode = 1;
                        break;
                    }
                    else if ((m_iCheckScannerMode == 1) && (m_iFormControl == 1 || m_iFormControl == 2))
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Slip mode is selected.");

                case 1116:
                    throw new PrinterStateException(1, "Switching the print side.");

                case 1114:
                case 1115:
                    if (m_iFormControl == 3)
                    {
                        m_iCheckScannerMode = 1;
                        break;
                    }
                    if (sUposVersion == "true")
                    {
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }
                    else
                    {
                        throw new PrinterStateException(1, 1024, "Waiting for the completion of a form removal.");
                    }

                case 1123:
                    throw new PrinterStateException(1, "Under MICR mode operation.");

                case 1132:
                case 1133:
                    // In check mode 1, scanning may continue unless the slip is selected while
                    // none of the TOF, BOF, validation or ejection flags is raised.
                    if (m_iCheckScannerMode == 1)
                    {
                        if (!m_bSelectSlip || m_bTOFSensor || m_bBOFSensor || m_bValiSensor || m_bEjectionSensor)
                        {
                            break;
                        }
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }
                    // In any other check mode it passes unless check mode is 2, the card is
                    // selected, the card sensor flag is false and a wait-insertion or wait-removal
                    // flag is raised.
                    if ((m_iCheckScannerMode != 2) || !m_bSelectCard || m_bCardSensor || (!m_bWaitInsertion && !m_bWaitRemoval))
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Waiting for the completion of a form removal.");

                case 1135:
                    if (m_iFormControl == 3)
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");

                default:
                    throw new PrinterStateException(1, "Unknown");

            }
        }

        /// <summary>
        /// Decides whether MICR reading may proceed. Idle modes depend on the form control, 1123 on
        /// the paper sensors, and removal modes allow only form control 3.
        /// </summary>
        protected virtual void ConfirmMICRCondition()
        {
            switch (m_iCurrentSlipMode)
            {
                case - 1:
                    break;

                case 1100:
                    if ((m_iFormControl == 1) || (m_iFormControl == 4))
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Check paper is not inserted.");

                case 1111:
                    if ((m_iFormControl == 1) || (m_iFormControl == 2))
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Check paper is not inserted.");

                case 1112:
                    throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");

                case 1113:
                case 1124:
                    if (m_iFormControl == 3)
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Slip mode is selected.");

                case 1116:
                    throw new PrinterStateException(1, "Switching the print side.");

                case 1114:
                case 1115:
                    if (m_iFormControl == 3)
                    {
                        break;
                    }
                    if (CommonProperties.GetUposVersion() == "true")
                    {
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }
                    else
                    {
                        throw new PrinterStateException(1, 1024, "Waiting for the completion of a form removal.");
                    }

                case 1123:
                    // While MICR is selected, reading passes as long as any of the TOF, BOF,
                    // validation or ejection flags is raised.
                    if (m_bTOFSensor ||
                        m_bBOFSensor ||
                        m_bValiSensor ||
                        m_bEjectionSensor)
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Waiting for the completion of a form removal.");

                case 1132:
                case 1133:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                case 1135:
                    throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");

                default:
                    throw new PrinterStateException(1, "Unknown");

            }
        }

        /// <summary>
        /// Used for the default station, including the no-argument ConfirmCondition, and allows
        /// general commands in -1, 1100 and 1111, and in 1113 or 1124 unless the paper is empty.
        /// </summary>
        protected virtual void ConfirmCmdExecCondition()
        {
            switch (m_iCurrentSlipMode)
            {

                case - 1:
                case 1100:
                case 1111:
                    break;

                case 1112:
                    throw new PrinterStateException(1, "Waiting for the completion of a form insertion.");

                case 1113:
                case 1124:
                    if (m_iSlipPaperState != SLIP_PAPER_EMPTY)
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Out of slip form");

                case 1116:
                    throw new PrinterStateException(1, "Switching the print side.");

                case 1114:
                case 1115:
                    if (m_bOfflineCommandExecuteFunction == true)
                    {
                        // With the offline function, form control 3 or any value other than 1, 2,
                        // 4 and 5 (for example -1 or 6) passes; without it only 3 passes.
                        if ((m_iFormControl == 3) ||
                            ((m_iFormControl != 1) &&
                            (m_iFormControl != 2) &&
                            (m_iFormControl != 5) &&
                            (m_iFormControl != 4)))
                        {
                            break;
                        }
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }
                    else
                    {
                        if (m_iFormControl == 3)
                        {
                            break;
                        }
                        throw new PrinterStateException(1, "Waiting for the completion of a form removal.");
                    }
                case 1123:
                    throw new PrinterStateException(1, "Under MICR mode operation.");

                case 1132:
                case 1133:
                    throw new PrinterStateException(1, "Under CheckScanner mode operation.");

                case 1135:
                    if (m_iFormControl == 3)
                    {
                        break;
                    }
                    throw new PrinterStateException(1, "Waiting for the completion of a check paper removal.");

                default:
                    throw new PrinterStateException(1, "Unknown");

            }
        }
		
		/// <summary>
		/// Only one callback is held; a second call replaces the first one.
		/// </summary>
		public void  AddStateCallback(StateCallback objCallback)
		{
			lock (this)
			{
				if (objCallback == null)
				{
					throw new IllegalParameterException(1004, "objCallback");
				}
				
				//Add StateCallback
				m_objStateCallBack = objCallback;
			}
		}

		/// <summary>
		/// Empties the slot whichever callback is passed in.
		/// </summary>
		public virtual void  RemoveStateCallback(StateCallback objCallback)
		{
			lock (this)
			{
				//Remove StateCallback
				m_objStateCallBack = null;
			}
		}
		
		/// <summary>
		/// Used by GetCheckScannerSelect, SetSelect(1132) and ConfirmCheckScannerCondition, which
		/// consult it only in check mode 2.
		/// </summary>
		protected virtual bool CheckCardWaitInsertionMode()
		{
			bool bWaitInsertion = false;
			
			/// <summary> When the card sensor detects no form and the slip, validation,
			/// MICR and card stations are all unselected, the state is regarded as
			/// waiting for a form insertion.
			/// </summary>
			if (m_bCardSensor == true)
			{
				if ((m_bSelectSlip == false) &&
					(m_bPrintableSlip == false) &&
					(m_bSelectVali == false) &&
					(m_bPrintableVali == false) &&
					(m_bWaitInsertion == false) &&
					(m_bWaitRemoval == false) &&
					(m_bSelectMICR == false) &&
					(m_bSelectCard == false))
				{
					bWaitInsertion = true;
				}
			}
			return bWaitInsertion;
		}
		
		/// <summary>
		/// Runs the whole pipeline under the lock. m_iCurrentASB is updated only after
		/// RenewSlipState and FireEvent, because ParseASB and the 1116 case compare the new word
		/// with the old one, and the last-state copies come after FireEvent so that it can see what
		/// changed.
		/// </summary>
		public virtual void  AnalyzeASB(int iASB)
		{lock (this)
							{
								//Set to ASB value
								m_iNewASB = iASB;
					 
								//Analyze ASB for each sensor
								ParseASB( false );
		 
								//Analyzes the state of the slip station
								//  and remove states.
								RenewSlipState();
		 
								//Analyzes the state of the slip form
								RenewSlipPaperState();
		 
								//Status event
								FireEvent();
					 
								//Set current ASB value
								m_iCurrentASB = iASB;
					 
								//Keep beforehand
								m_iLastSlipPaperState = m_iSlipPaperState;
								// By this point FireEvent has already turned a transient side 4
								// back into the previous side, so 4 is never saved as the last
								// side.
								m_iLastSlipPrintSide = m_iSlipPrintSide;
					 
							}
		}
		
		/// <summary>
		/// Same pipeline for the extended word. m_iNewASB equals m_iCurrentASB here, so the 1116
		/// branch of RenewSlipState sees no change; likewise the extended-word test in its 1132
		/// branch fires only on this path.
		/// </summary>
		public virtual void  AnalyzeExtASB(int iExtASB)
		{lock (this)
							{
								//Set to ASB value
								m_iNewExtASB = iExtASB;
					 
								//Analyze ASB for each sensor
								ParseExtASB();
								 
								//Analyzes the state of the slip station
								//  and remove states.
								RenewSlipState();
								 
								//Analyzes the state of the slip form
								RenewSlipPaperState();
								 
								//Status event
								FireEvent();
								 
								//Set current ASB value
								m_iCurrentExtASB = iExtASB;
								 
								//Keep beforehand
								m_iLastSlipPaperState = m_iSlipPaperState;
								m_iLastSlipPrintSide = m_iSlipPrintSide;
								 
							}
		}
		
		public virtual void  Analyze37Header(byte[] abyData)
		{
		}
		
		//******************************************************************
		// Analyze the ASB (Auto Status Back function)
		//******************************************************************
		protected virtual void  ParseASB(bool bReAnalyze)
		{
			// Finds the used bits that changed since the last word. Example: old 0b0101 and new
			// 0b0110 give XOR 0b0011, and with a used mask of 0b0001 only bit 0 counts. On the
			// first word every used bit counts as changed.
			int iBit = 0;
			if (m_iCurrentASB == - 1)
			{
				iBit = m_iUsingASBBits;
			}
			else
			{
				iBit = m_iCurrentASB ^ m_iNewASB;
				iBit &= m_iUsingASBBits;
			}
			
			if (bReAnalyze != true && iBit == 0)
			{
				return ;
			}
			
			// ASB_TOF
			if (m_iASB_TOF_Bit != 0)
			{
				// Active-low: with a TOF mask of 4 and a new word of 0, (0 & 4) == 0, so
				// m_bTOFSensor becomes true.
				m_bTOFSensor = ((m_iNewASB & m_iASB_TOF_Bit) == 0);
			}
			
			// ASB_BOF
			if (m_iASB_BOF_Bit != 0)
			{
				m_bBOFSensor = ((m_iNewASB & m_iASB_BOF_Bit) == 0);
			}
			
			// ASB_SelectSlip
			if (m_iASB_SelectSlip_Bit != 0)
			{
				m_bSelectSlip = ((m_iNewASB & m_iASB_SelectSlip_Bit) == 0);
			}
			
			// ASB_PrintableSlip
			if (m_iASB_PrintableSlip_Bit != 0)
			{
				m_bPrintableSlip = ((m_iNewASB & m_iASB_PrintableSlip_Bit) == 0);
			}
			
			// ASB_Vali
			if (m_iASB_Vali_Bit != 0)
			{
				m_bValiSensor = ((m_iNewASB & m_iASB_Vali_Bit) == 0);
			}
			
			// ASB_Ejection
			if (m_iASB_Ejection_Bit != 0)
			{
				m_bEjectionSensor = ((m_iNewASB & m_iASB_Ejection_Bit) == 0);
			}
			
			// ASB_SelectVali
			if (m_iASB_SelectVali_Bit != 0)
			{
				m_bSelectVali = ((m_iNewASB & m_iASB_SelectVali_Bit) == 0);
			}
			
			// ASB_PrintableVali
			if (m_iASB_PrintableVali_Bit != 0)
			{
				m_bPrintableVali = ((m_iNewASB & m_iASB_PrintableVali_Bit) == 0);
			}
			
			// ASB_WaitInsertion
			if (m_iASB_WaitInsertion_Bit != 0)
			{
				// Active-high: the wait flags are true only when every bit of their mask is set in
				// the new word.
				m_bWaitInsertion = ((m_iNewASB & m_iASB_WaitInsertion_Bit) == m_iASB_WaitInsertion_Bit);
			}
			
			// ASB_WaitRemoval
			if (m_iASB_WaitRemoval_Bit != 0)
			{
				m_bWaitRemoval = ((m_iNewASB & m_iASB_WaitRemoval_Bit) == m_iASB_WaitRemoval_Bit);
			}
			
			// ASB_Card
			if (m_iASB_Card_Bit != 0)
			{
				m_bCardSensor = ((m_iNewASB & m_iASB_Card_Bit) == 0);
			}
			
			// ASB_PaperWidth
			if (m_iASB_PaperWidth_Bit != 0)
			{
				m_bPaperWidthSensor = ((m_iNewASB & m_iASB_PaperWidth_Bit) == 0);
			}
		}
		
		//******************************************************************
		// Analyze the ASB (Auto Status Back function) extended
		//******************************************************************
		protected virtual void  ParseExtASB()
		{
			// Unlike ParseASB there is no forced reparse, so it returns without touching any flag
			// when no used extended bit changed.
			int iBit = 0;
			if (m_iCurrentExtASB == - 1)
			{
				iBit = m_iUsingExtASBBits;
			}
			else
			{
				iBit = m_iCurrentExtASB ^ m_iNewExtASB;
				iBit &= m_iUsingExtASBBits;
			}
			
			if (iBit == 0)
			{
				return ;
			}
			
			// ASB_SelectMICR
			if (m_iExtASB_SelectMICR_Bit != 0)
			{
				m_bSelectMICR = ((m_iNewExtASB & m_iExtASB_SelectMICR_Bit) == 0);
			}
			
			// ASB_SelectCard
			if (m_iExtASB_SelectCard_Bit != 0)
			{
				m_bSelectCard = ((m_iNewExtASB & m_iExtASB_SelectCard_Bit) == 0);
			}
			
			// ASB_SelectReverse
			if (m_iExtASB_SelectReverse_Bit != 0)
			{
				if (m_bSelectMICR == false && m_bSelectCard == false)
				{
					// The reverse flag is refreshed only while neither MICR nor card is selected;
					// otherwise it keeps its earlier value, and CheckPaperSide uses that value.
					m_bSelectReverse = ((m_iNewExtASB & m_iExtASB_SelectReverse_Bit) == m_iExtASB_SelectReverse_Bit);
				}
			}
			
			if (m_iExtASB_SlpOffline_Bit != 0)
			{
				m_bSlpOffline = (((m_iNewExtASB & m_iExtASB_SlpOffline_Bit) != 0)?true:false);
			}
		}
		
		
		//******************************************************************
		// Update the state
		//******************************************************************
		protected virtual void  RenewSlipState()
		{
			//Analyzes the state of the slip station
			//  and remove states.
			
			switch (m_iCurrentSlipMode)
			{
				
				// From no mode: first any idle state gives 1100, then an empty path with nothing
				// selected may give 1111, then a pending removal may give 1115, and the last check
				// to match wins.
				case - 1: 
					
					//Check the action over the selected slip station
					CheckUnSelectedMode();
					
					//Check the state of waiting slip form insertion
					CheckSlipWaitInsertionMode();
					
					//Check the action over the form removal
					CheckSlipRemovalMode();
					
					break;
				
				case 1100: 
					
					//Check the state of waiting slip form insertion
					CheckSlipWaitingInsertionMode();
					// CheckSlipWaitingInsertionMode does nothing here, so from 1100 only
					// CheckSlipWaitInsertionMode can move the mode, to 1111.
					CheckSlipWaitInsertionMode();
					
					break;
				
				case 1111: 
					
					//Check the action over the selected slip station
					CheckUnSelectedMode();
					
					//Check the state of waiting slip form insertion
					CheckSlipWaitInsertionMode();
					
					//Check the state in SLIPSELECT
					CheckSelectMode();
					
					break;
				
				case 1112: 
					
					//Check the state in SLIPSELECT
					CheckSelectMode();
					
					break;
				
				case 1116: 
					
					//Check the state in SLIPSELECT
					if (((m_iNewASB ^ m_iCurrentASB) & m_iASB_PrintableSlip_Bit) != 0)
					{
						// While the side is being switched, the select check runs only when the
						// printable-slip bit changed between the old and new ASB word.
						CheckSelectMode();
					}
					break;
				
				case 1114: 
					
					//Check the action over the form removal
					CheckSlipRemovalMode();
					
					//Check the action over the non select mode
					CheckUnSelectedMode();

					// Removal is checked before the idle test, so within one update 1114 can
					// become 1115 and then 1100 if every station flag has dropped.
					break;
				
				case 1115: 
					
					//Check the action over the non select mode
					CheckUnSelectedMode();
					break;
				
				case 1123: 
					CheckValidationPrintMode();
					break;

                case 1132:
                    //Check the action over the check paper removal
                    CheckCheckRemovalMode();

                    //Check the action over the non select mode
                    if ((((m_iNewExtASB ^ m_iCurrentExtASB) & m_iExtASB_SelectMICR_Bit) != 0 ||
                        ((m_iNewExtASB ^ m_iCurrentExtASB) & m_iExtASB_SelectCard_Bit) != 0) &&
                        (m_bSelectMICR == false && m_bSelectCard == false))
                    {
                        // From 1132 the idle test runs only when the MICR or card select bit
                        // changed in this extended word and both flags are now false.
                        CheckUnSelectedMode();
                    }
                    break;

                case 1133:
                    CheckValidationPrintMode();
                    break;

                case 1135:
                    //Check the action over the non select mode
                    CheckUnSelectedMode();
                    break;

                default:
                    break;
            }
        }
		
		//******************************************************************
		//  Check the action over the selected station 
		//******************************************************************
		protected virtual void  CheckUnSelectedMode()
		{
			// Sets 1100 whenever all eight station flags are false, from any mode that calls it
			// (-1, 1111, 1114, 1115, 1132, 1135).
			if (m_bSelectSlip == false &&
				m_bPrintableSlip == false &&
				m_bSelectVali == false &&
				m_bPrintableVali == false &&
				m_bWaitInsertion == false &&
				m_bWaitRemoval == false &&
				m_bSelectMICR == false &&
				m_bSelectCard == false)
			{
				m_iCurrentSlipMode = 1100;
			}
		}
		
		//******************************************************************
		//  Check if it is the action over the selected station 
		//******************************************************************
		protected virtual bool CheckUnSelected()
		{
			// Same eight-flag test without changing the mode, used by
			// ConfirmJournalReceiptCondition.
			if (m_bSelectSlip == false &&
				m_bPrintableSlip == false &&
				m_bSelectVali == false &&
				m_bPrintableVali == false &&
				m_bWaitInsertion == false &&
				m_bWaitRemoval == false &&
				m_bSelectMICR == false &&
				m_bSelectCard == false)
			{
				return true;
			}
			return false;
		}
		
		//******************************************************************
		//  Check the state of waiting slip form insertion 
		//******************************************************************
		protected virtual void  CheckSlipWaitingInsertionMode()
		{
		}
		
		//******************************************************************
		//  Check the state of waiting slip form insertion 
		//******************************************************************
		protected virtual void  CheckSlipWaitInsertionMode()
		{
			/// <summary> ASB_TOF and ASB_BOF may not exist, so a missing bit is
			/// treated as "no paper detected".
			/// </summary>
			if (m_iASB_TOF_Bit == 0 || (m_bTOFSensor == true))
			{
				if (m_iASB_BOF_Bit == 0 || (m_bBOFSensor == true))
				{
					// The form insertion wait is entered only when no form is detected anywhere
					// and no station is selected.
					if (m_bValiSensor == false &&
						m_bSelectSlip == false &&
						m_bPrintableSlip == false &&
						m_bSelectVali == false &&
						m_bPrintableVali == false &&
						m_bWaitInsertion == false &&
						m_bWaitRemoval == false &&
						m_bSelectMICR == false &&
						m_bSelectCard == false)
					{
						// In modes -1 and 1111, CheckUnSelectedMode runs first and may already
						// have set 1100; when the validation flag is also false and the TOF/BOF
						// test passed, this overrides it with 1111.
						m_iCurrentSlipMode = 1111;
					}
				}
			}
		}
		
		//******************************************************************
		//  Check the state in SLIPSELECT 
		//******************************************************************
		protected virtual void  CheckSelectMode()
		{
			// Reached from 1111, 1112 and 1116; moves to 1113 when the slip is selected and
			// printable and neither wait flag is raised.
			if ((m_bSelectSlip == true) &&
				(m_bPrintableSlip == true) &&
				(m_bWaitInsertion == false) &&
				(m_bWaitRemoval == false))
			{
				m_iCurrentSlipMode = 1113;
			}
		}
		
		//******************************************************************
		//  Check the action over the form removal 
		//******************************************************************
		protected virtual void  CheckSlipRemovalMode()
		{
			// Does nothing on devices without a wait-removal bit.
			if (m_iASB_WaitRemoval_Bit != 0)
			{
				//Check the state of ASB_WaitRemoval
				if (m_bWaitRemoval == true)
				{
					// A wait-removal seen before any mode was set moves to 1115 without counting
					// as a successful removal.
					if (m_iCurrentSlipMode != - 1)
					{
						m_bRemovalMode = true;
					}
					m_iCurrentSlipMode = 1115;
				}
				else
				{
					// Without a wait-removal flag, an eject (1114) counts as removed once a slip
					// or validation station is selected, neither is printable and no insertion is
					// awaited.
					if (m_iCurrentSlipMode == 1114)
					{
						//Confirmation of the station
						//Do removal if state changes from "none-select"
						if (m_bSelectSlip == true ||
							m_bSelectVali == true)
						{
							if (m_bPrintableVali == false &&
								m_bPrintableSlip == false)
							{
								//Remove the station completing
								if (m_bWaitInsertion == false)
								{
									//It judges it in "Removed"
									m_bRemovalMode = true;
									m_iCurrentSlipMode = 1115;
								}
							}
						}
					}
				}
			}
		}
		
		//******************************************************************
		//  Check the action over the validation print 
		//******************************************************************
		protected virtual void  CheckValidationPrintMode()
		{
			// Also called in 1133, but acts only in 1123, moving to 1124 under the same conditions
			// CheckSelectMode uses.
			if (m_iCurrentSlipMode == 1123)
			{
				if ((m_bSelectSlip == true) &&
					(m_bPrintableSlip == true) &&
					(m_bWaitInsertion == false) &&
					(m_bWaitRemoval == false))
				{
					m_iCurrentSlipMode = 1124;
				}
			}
		}
		
		//******************************************************************
		//  Check the action over the check paper removal 
		//******************************************************************
		protected virtual void  CheckCheckRemovalMode()
		{
			/// <summary> Remove if ASB_WaitRemoval while "check removal mode".</summary>
			if (m_iCurrentSlipMode == 1132)
			{
				// The check counts as removed when only wait-removal is raised among the slip
				// flags and MICR or card is still selected; the mode moves to 1135 and the removal
				// flag is raised.
				if ((m_bSelectSlip == false) &&
					(m_bPrintableSlip == false) &&
					(m_bSelectVali == false) &&
					(m_bPrintableVali == false) &&
					(m_bWaitInsertion == false) &&
					(m_bWaitRemoval == true))
				{
					if ((m_bSelectMICR == true) || (m_bSelectCard == true))
					{
						m_iCurrentSlipMode = 1135;
						m_bRemovalMode = true;
					}
				}
			}
		}
		
		//******************************************************************
		//  Analyzes the state of the slip form 
		//******************************************************************
		protected virtual void  RenewSlipPaperState()
		{
			// The print side is computed before the paper state; both only read the mode that
			// RenewSlipState has just set.
			CheckPaperSide();
			
			CheckPaperEmpty();
		}
		
		//******************************************************************
		//  Analyzes the state of the slip form(print side)
		//******************************************************************
		protected virtual void  CheckPaperSide()
		{
			// Outside 1113, 1124 and 1116 there is no print side. Inside them, m_bSelectReverse
			// picks back or surface, and in 1113 or 1124 a slip that is selected but not printable
			// gives 3 instead.
			if ((m_iCurrentSlipMode != 1113 &&
				m_iCurrentSlipMode != 1124 &&
				m_iCurrentSlipMode != 1116))
			{
				m_iSlipPrintSide = - 1;
			}
			else
			{
				if (m_bSelectReverse == true)
				{
					m_iSlipPrintSide = SLIP_NEWSIDE_BACK;
				}
				else
				{
					m_iSlipPrintSide = SLIP_NEWSIDE_SURFACE;
				}
				
				if (m_iCurrentSlipMode == 1113 ||
					m_iCurrentSlipMode == 1124)
				{
					if ((m_bPrintableSlip == false) &&
						(m_bSelectSlip == true))
					{
						m_iSlipPrintSide = 3;
					}
				}
			}
		}
		
		//******************************************************************
		//  Analyzes the state of the slip form 
		//******************************************************************
		protected virtual void  CheckPaperEmpty()
		{
			// The paper state is derived per mode group: idle and insertion modes use only
			// TOF/BOF, removal modes can only set EMPTY, the switching, MICR and check modes keep
			// the old value, and all remaining modes use the near-end and empty tests.
			if (m_iCurrentSlipMode == - 1 ||
				m_iCurrentSlipMode == 1100 ||
				m_iCurrentSlipMode == 1110 ||
				m_iCurrentSlipMode == 1111 ||
				m_iCurrentSlipMode == 1112)
			{
				// A missing TOF or BOF mask counts the same as a raised flag, so a device with
				// neither mask always reports NORMAL in these modes.
				if ((m_iASB_TOF_Bit == 0 || (m_bTOFSensor == true)) &&
					(m_iASB_BOF_Bit == 0 || (m_bBOFSensor == true)))
				{
					m_iSlipPaperState = SLIP_PAPER_NORMAL;
				}
				else
				{
					m_iSlipPaperState = SLIP_PAPER_EMPTY;
				}
			}
			else if (m_iCurrentSlipMode == 1114 ||
				m_iCurrentSlipMode == 1115)
			{
				// During eject or removal, EMPTY is set only when every listed flag has dropped;
				// otherwise the previous state is kept.
				if ((m_bTOFSensor == false) &&
					(m_bBOFSensor == false) &&
					(m_bValiSensor == false) &&
					(m_bSelectSlip == false) &&
					(m_bSelectVali == false) &&
					(m_bPrintableVali == false) &&
					(m_bWaitInsertion == false) &&
					(m_bWaitRemoval == false) &&
					(m_bSelectMICR == false) &&
					(m_bSelectCard == false))
				{
					m_iSlipPaperState = SLIP_PAPER_EMPTY;
				}
			}
			else if (m_iCurrentSlipMode == 1116 ||
				m_iCurrentSlipMode == 1123 ||
				m_iCurrentSlipMode == 1132 ||
				m_iCurrentSlipMode == 1133)
			{
			}
			else
			{
				// Covers 1113, 1124, 1135 and any other mode. From EMPTY, NORMAL returns once both
				// TOF and BOF tests pass.
				if (m_iSlipPaperState == SLIP_PAPER_EMPTY)
				{
					if ((m_iASB_TOF_Bit == 0 || (m_bTOFSensor == true)) &&
						(m_iASB_BOF_Bit == 0 || (m_bBOFSensor == true)))
					{
						m_iSlipPaperState = SLIP_PAPER_NORMAL;
					}
				}
				//Check if the paper end coming from or not
				else
				{
					//Check the paper near end
					if (m_iASB_SlipNearEnd != 0)
					{
						// Example: with a near-end mask of 0x30, a word containing 0x10 only
						// leaves the state alone, while one containing 0x30 sets NEAREND.
						if ((m_iNewASB & m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd)
						{
							m_iSlipPaperState = SLIP_PAPER_NEAREND;
						}
					}
					
					// Checked after the near-end test, so in one pass a word can raise NEAREND and
					// then overwrite it with EMPTY.
					if ((m_bTOFSensor == false) &&
						(m_bBOFSensor == false) &&
						(m_bValiSensor == false) &&
						(m_bEjectionSensor == false) &&
						(m_bPrintableSlip == false) &&
						(m_bSelectSlip == true) &&
						(m_bSelectVali == false) &&
						(m_bPrintableVali == false) &&
						(m_bWaitInsertion == false) &&
						(m_bWaitRemoval == false) &&
						(m_bSelectMICR == false) &&
						(m_bSelectCard == false))
					{
						m_iSlipPaperState = SLIP_PAPER_EMPTY;
					}
				}
			}
		}
		
		//******************************************************************
		//  Status event generation 
		//******************************************************************
		protected virtual void  FireEvent()
		{
			// Sends paper-state changes as kind 1 with a value taken from m_aiStateBase, and
			// print-side changes as kind 2 with the side itself, tagged 16 and 32 respectively.
			if ((m_iLastSlipPaperState != m_iSlipPaperState) && (m_objStateCallBack != null))
			{
				StateEvent objStateEvent = new StateEvent(1, m_aiStateBase[m_iSlipPaperState]);
				try
				{
					// Exceptions from the callback are swallowed, so the side event and the state
					// saving in AnalyzeASB still happen.
					m_objStateCallBack.UpdateState(objStateEvent ,16);
				}
				catch (System.Exception)
				{
				}
			}
			
			if ((m_iLastSlipPrintSide != m_iSlipPrintSide) && (m_objStateCallBack != null))
			{
				StateEvent objStateEvent = new StateEvent(2, m_iSlipPrintSide);
				try
				{
					m_objStateCallBack.UpdateState(objStateEvent ,32);
				}
				catch (System.Exception)
				{
				}
			}
			
			// After the side event is sent, side 4 is replaced by the previous side, so
			// GetPrintSide never returns 4 and the next analysis compares against the earlier
			// side.
			if (m_iSlipPrintSide == SLIP_NEWSIDE_CENTER)
			{
				m_iSlipPrintSide = m_iLastSlipPrintSide;
			}
		}

        public virtual void CheckDetailsOfASB(int iASB)
        {
            return;
        }
	}
}
