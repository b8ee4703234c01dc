using System;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
    public class CommonSlipState: BaseSlipState, BaseRollState
    {
		// Definition of sensor bit of printer status request. 
		protected int m_iASB_TOF_Bit;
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
		protected int m_iASB_SlipNearEnd;

		// Sensor values of printer status request.
		protected bool m_bTOFSensor;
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

		//Sensor bits flag  
		protected int m_iUsingASBBits;

		//ASB buffer
		protected int m_iCurrentASB = -1;
		protected int m_iNewASB = -1;

		// Definition of sensor bit of Extended printer status request.
		protected int m_iExtASB_SelectMICR_Bit = 0x01000000;
		protected int m_iExtASB_SelectCard_Bit = 0x02000000;
		protected int m_iExtASB_SelectReverse_Bit = 0x20000000;

		// Sensor values of Extended printer status request.
		protected bool m_bSelectMICR;
		protected bool m_bSelectCard;
		protected bool m_bSelectReverse;

		//Sensor bits flag  
		protected int m_iUsingExtASBBits;


		//Extended ASB buffer
		protected int m_iCurrentExtASB = -1;
		protected int m_iNewExtASB = -1;

		// Callback interface.
		protected StateCallback m_objStateCallBack;

		// Slip status flags.
		// Slip current operation mode.
		protected volatile int m_iCurrentSlipMode = -1;


		protected int m_iSlipPrintSide = -1;
		protected int m_iLastSlipPrintSide = -1;
		protected int m_iSlipPaperState = EnumeratedTypePntr.PTR_PS_PAPER_EMPTY;
		protected int m_iLastSlipPaperState = EnumeratedTypePntr.PTR_PS_PAPER_EMPTY;
		protected bool m_bRemovalMode;

		protected bool m_bPreScanFlag;

		protected int m_iCheckScannerMode = -1;

		// Status numbers.
		protected int[] m_aiStateBase = { 
			29, 
			28,
			27
		};

		// Member variable of SetFormControlMode method 
		protected int m_iFormControl = -1;

		/**
		 * <p>Constructor</p>
		 */
		public CommonSlipState(): base()
		{
		}

		/** 
		 * <p>Method of setting controlled object.

		 * @target Printer Controlled object
		 */
		public virtual void SetLastInstance(Object objTarget)
		{
		}

		/** 
		 * <p>Method of setting printer capabilities.</p>
		 *
		 * @param objCapStruct	Printer capability
		 */
		public virtual void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			lock (this) {
				if (objCapStruct == null) {
					throw new IllegalParameterException(1004,
						"objCapStruct");
				}

				// Sets status request bit.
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

				m_iExtASB_SelectMICR_Bit = objCapStruct.GetExtASB_SelectMICR();
				m_iExtASB_SelectCard_Bit = objCapStruct.GetExtASB_SelectCard();
				m_iExtASB_SelectReverse_Bit = objCapStruct.GetExtASB_SelectReverse();

				// Bitwise-OR of status request bits used. 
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

				// Bitwise-OR of extended status request bits used. 
				m_iUsingExtASBBits = m_iExtASB_SelectMICR_Bit;
				m_iUsingExtASBBits |= m_iExtASB_SelectCard_Bit;
				m_iUsingExtASBBits |= m_iExtASB_SelectReverse_Bit;

				// When there is data of ASB, change status according to the data. 
				if(m_iNewASB != -1){
					ParseASB(true);
				}
			}
		}

		/**
		 * <p>Method of getting slip paper state for PrinterStatusCode of BaseControl.
		 *
		 * @return Return slip paper condition. <BR>
		 *         Return the value specified by PrinterStatusCode defined in BaseControl.
		 */
		public virtual int GetPaperState()
		{
			return m_iSlipPaperState;
		}

		/**
		 * <p>Method of getting Paper Jam state.
		 *
		 * <BR>It returns 0(fixed).
		 *
		 * @return 0:(fixed)
		 */
		public virtual int GetPaperJamState()
		{
			return 0;
		}

		/**
		 * <p>Method of getting which side of printing a slip paper is set to.
		 * 
		 * @return Printing side
		 */
		public int GetPrintSide()
		{
			return m_iSlipPrintSide;
		}

		/**
		 * <p>Sets the side to print.</p>
		 * 
		 * @param iPrintSide	The side to print. <BR>
		 *                      PTR_TP_FRONT; <BR>
		 *                      PTR_TP_BACK; <BR>
		 */
		public void SetPrintSide(int iPrintSide)
		{
			lock (this) {
				if ((iPrintSide != EnumeratedTypePntr.PTR_TP_FRONT) &&
					(iPrintSide != EnumeratedTypePntr.PTR_TP_BACK)) {
					throw new IllegalParameterException(1004,
						"iPrintSide(" + iPrintSide + ")");
				}

				// Cannot change the printing side for face only slip device. 
				if ((iPrintSide == EnumeratedTypePntr.PTR_TP_BACK) &&
					(m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_SELECTED) &&
					(m_iCurrentSlipMode != 1124)) {
					throw new PrinterStateException(1,
						"Slip mode is not selected.");
				}

				m_iSlipPrintSide = iPrintSide;
			}
		}

		/**
		 * <p>Method of getting the check scanner state</p>
		 * @return Check scanner state
		 */
		public int GetCheckMode()
		{
			return m_iCheckScannerMode;
		}

		/**
		 * <p>Method of setting the check scanner state</p>
		 * @param iCheckMode Check scanner state
		 */
		public void SetCheckMode(int iCheckMode)
		{
			lock (this) {
				if ((iCheckMode != 1) &&
						(iCheckMode != 2)) 
				{
					throw new IllegalParameterException(1004,
						"iCheckMode(" + iCheckMode + ")");
				}

				// Cannot change the selection during the check scanner running.
				if ((m_iCurrentSlipMode == ConstPntr.PNTR_CS_CHECK_SELECTED) || 
					(m_iCurrentSlipMode == ConstPntr.PNTR_CS_CHECK_PRESCAN)) {
					throw new PrinterStateException(1,
						"Under CheckScanner mode operation.");
				}

				// Cannot change the selection for slip device.
				if (iCheckMode == 2) {
					if ((m_iCurrentSlipMode == ConstPntr.PNTR_SS_SLIP_SELECTED) ||
						(m_iCurrentSlipMode == 1124)) {
						throw new PrinterStateException(1,
							"Slip mode is selected.");
					}
				}

				m_iCheckScannerMode = iCheckMode;
			}
		}

		/**
		 * <p>Method of getting the current slip mode.</p>
		 * 
		 * @return Current mode
		 */
		protected virtual int GetSlipSelect()
		{
			int iSelectMode = 0;

			switch (m_iCurrentSlipMode) {
				case -1 :
					iSelectMode = -1;
					break;
				case ConstPntr.PNTR_SS_NOT_SELECTED :
					iSelectMode = ConstPntr.PNTR_SS_NOT_SELECTED;
					break;
				case 1110 :
					iSelectMode = 1110;
					break;
				case 1111 :
					iSelectMode = 1111;
					break;
				case 1112 :
					iSelectMode = 1112;
					break;
				case ConstPntr.PNTR_SS_SLIP_SELECTED :
					iSelectMode = ConstPntr.PNTR_SS_SLIP_SELECTED;
					break;
				case ConstPntr.PNTR_SS_SLIP_CHANGING :
					iSelectMode = ConstPntr.PNTR_SS_SLIP_CHANGING;
					break;
				case 1124 :
					iSelectMode = 1124;
					break;
				case ConstPntr.PNTR_SS_SLIP_EJECT :
					iSelectMode = ConstPntr.PNTR_SS_SLIP_EJECT;
					break;
				case ConstPntr.PNTR_SS_SLIP_REMOVAL :
				// A check removal is reported to slip callers as a slip removal.
				case ConstPntr.PNTR_CS_CHECK_REMOVAL :
					iSelectMode = ConstPntr.PNTR_SS_SLIP_REMOVAL;
					break;
				default :
					iSelectMode = 1101;
					break;
			}

			return iSelectMode;
		}

		/**
		 * <p>Method of getting the current MICR mode.</p>
		 *
		 * @return Current mode
		 */
		protected virtual int GetMICRSelect()
		{
			int iSelectMode = 0;

			switch (m_iCurrentSlipMode) {
				case -1 :
					iSelectMode = -1;
					break;
				case ConstPntr.PNTR_SS_NOT_SELECTED :
					iSelectMode = ConstPntr.PNTR_SS_NOT_SELECTED;
					break;
				case 1110 :
					iSelectMode = ConstPntr.PNTR_MS_WAIT_INSERTION;
					break;
				case 1111 :
					iSelectMode = 1121;
					break;
				case 1122 :
					iSelectMode = 1122;
					break;
				case ConstPntr.PNTR_MS_SELECTED :
					iSelectMode = ConstPntr.PNTR_MS_SELECTED;
					break;
				// A selected slip reports as 1124 to MICR callers.
				case ConstPntr.PNTR_SS_SLIP_SELECTED :
				case 1124 :
					iSelectMode = 1124;
					break;
				case ConstPntr.PNTR_SS_SLIP_EJECT :
					iSelectMode = ConstPntr.PNTR_MS_MICR_EJECT;
					break;
				case ConstPntr.PNTR_SS_SLIP_REMOVAL :
				case ConstPntr.PNTR_CS_CHECK_REMOVAL :
					iSelectMode = 1126;
					break;
				default :
					iSelectMode = 1101;
					break;
			}

			return iSelectMode;
		}

		/**
		 * <p>Method of getting CheckScanner state </p>
		 *
		 * @return CheckScanner state
		 */
		protected virtual int GetCheckScannerSelect()
		{
			int iSelectMode = 0;

			switch (m_iCurrentSlipMode) {
				case -1 :
					iSelectMode = -1;
					break;
				case ConstPntr.PNTR_SS_NOT_SELECTED :
					iSelectMode = ConstPntr.PNTR_SS_NOT_SELECTED;
					// An idle state with only the card sensed reports as 1131 to check-scanner
					// callers in mode 2.
					if((m_iCheckScannerMode == 2) &&
						(CheckCardWaitInsertionMode() == true)) {
						iSelectMode = 1131;
					}
					break;
				case 1110 :
					iSelectMode = ConstPntr.PNTR_CS_WAIT_INSERTION;
					if((m_iCheckScannerMode == 2) &&
						(CheckCardWaitInsertionMode() == false)) {
						iSelectMode = ConstPntr.PNTR_SS_NOT_SELECTED;
					}
					break;
				case 1111 :
					iSelectMode = 1131;
					if((m_iCheckScannerMode == 2) &&
						(CheckCardWaitInsertionMode() == false)) {
						iSelectMode = ConstPntr.PNTR_SS_NOT_SELECTED;
					}
					break;
				// Whether a selected slip counts as 1131 or 1101 depends on the check-scanner
				// mode.
				case ConstPntr.PNTR_SS_SLIP_SELECTED:
				case 1124:
					if(m_iCheckScannerMode == 1){
						iSelectMode = 1131;
					} else {
						iSelectMode = 1101;

					}
					break;
				case ConstPntr.PNTR_CS_CHECK_SELECTED :
					iSelectMode = ConstPntr.PNTR_CS_CHECK_SELECTED;
					break;
				case ConstPntr.PNTR_CS_CHECK_PRESCAN :
					iSelectMode = ConstPntr.PNTR_CS_CHECK_PRESCAN;
					break;
				case ConstPntr.PNTR_SS_SLIP_EJECT :
				case ConstPntr.PNTR_SS_SLIP_REMOVAL :
				case ConstPntr.PNTR_CS_CHECK_REMOVAL :
					iSelectMode = ConstPntr.PNTR_CS_CHECK_REMOVAL;
					break;
				default :
					iSelectMode = 1101;
					break;
			}

			return iSelectMode;
		}

		/**
		 * <p>Method of getting state </p>
		 *
		 * @param iStation	Station
		 * @param bCallService	Whether starting callService
		 *
		 * @return state
		 */
		public virtual int GetSelect(int iStation, bool bCallService)
		{
			int iSelectMode = -1;

			switch (iStation) {
				case EnumeratedTypePntr.PTR_S_CHECK_SCANNER :
					iSelectMode = GetCheckScannerSelect();
					break;
				case EnumeratedTypePntr.PTR_S_MICR:
					iSelectMode = GetMICRSelect();
					break;
				default :
					iSelectMode = GetSlipSelect();
					break;
			}

			return iSelectMode;
		}

		/**
		 * <p>Method of setting slip mode selected by iSelect.</p>
		 *
		 * @param iSelect	State
		 */
		public virtual void SetSelect(int iSelect)
		{
			lock (this) {
				switch (iSelect) {
					case -1 :
						m_iCurrentSlipMode = -1;
						break;
					// Mode 1110 is accepted only from not-selected or 1111, and the stored mode is
					// not changed. Later status analysis moves the mode forward.
					case 1110 :
						if ((m_iCurrentSlipMode == ConstPntr.PNTR_SS_NOT_SELECTED) || 
							(m_iCurrentSlipMode == 1111)) {
							break;
						}
						throw new PrinterStateException(111, 
							1008, "An Error occured while transmitting data");
					case 1112 :
						if ((m_iCurrentSlipMode == 1111) ||
							(m_iCurrentSlipMode == 1124) ||
							(m_iCurrentSlipMode == 1112)) {
							// Requesting 1112 from 1124 lands on SLIP_SELECTED, not 1112.
							// Re-requesting 1112 keeps it.
							if ((m_iCurrentSlipMode == 1124)){
								m_iCurrentSlipMode = ConstPntr.PNTR_SS_SLIP_SELECTED;
							}else{
								m_iCurrentSlipMode = 1112;
							}
							 break;
						}
						throw new PrinterStateException(111, 
							1008, "An Error occured while transmitting data");
					case ConstPntr.PNTR_SS_SLIP_CHANGING :
						if ((m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_SELECTED) &&
							(m_iCurrentSlipMode != 1124)) {
							throw new PrinterStateException(-1,
								"SLIP_CHANGING is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = ConstPntr.PNTR_SS_SLIP_CHANGING;
						break;
					case ConstPntr.PNTR_SS_SLIP_EJECT :
						if ((m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_SELECTED) &&
							(m_iCurrentSlipMode != 1124) &&
							(m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_EJECT)) {
							throw new PrinterStateException(-1,
								"SLIP_EJECT is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = ConstPntr.PNTR_SS_SLIP_EJECT;
						break;
					case ConstPntr.PNTR_MS_WAIT_INSERTION :
						if ((m_iCurrentSlipMode == ConstPntr.PNTR_SS_NOT_SELECTED) ||
							(m_iCurrentSlipMode == 1111)) {
							break;
						}
						throw new PrinterStateException(-1,
							"MICR_WAIT_INSERTION is not set in " + m_iCurrentSlipMode + " mode.");
					case ConstPntr.PNTR_CS_WAIT_INSERTION :
						if ((m_iCurrentSlipMode == ConstPntr.PNTR_SS_NOT_SELECTED) ||
							(m_iCurrentSlipMode == 1111)) {
							break;
						}
						throw new PrinterStateException(-1,
							"CHECK_WAIT_INSERTION is not set in " + m_iCurrentSlipMode + " mode.");
					case ConstPntr.PNTR_MS_SELECTED :
						if ((m_iCurrentSlipMode != 1111) &&
							(m_iCurrentSlipMode != ConstPntr.PNTR_MS_SELECTED)) {
							throw new PrinterStateException(-1,
								"MICR_SELECTED is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = ConstPntr.PNTR_MS_SELECTED;
						break;
					case ConstPntr.PNTR_CS_CHECK_SELECTED :
						// In check-scanner mode 2, CHECK_SELECTED is allowed from idle only when
						// the card alone is sensed, or when it is already selected. In mode 1 it
						// is allowed from 1111 or a selected slip.
						if(m_iCheckScannerMode == 2){
							if(((m_iCurrentSlipMode == ConstPntr.PNTR_SS_NOT_SELECTED) ||
								(m_iCurrentSlipMode == 1111)) &&
								(CheckCardWaitInsertionMode() == true)){
							}else if(m_iCurrentSlipMode == ConstPntr.PNTR_CS_CHECK_SELECTED){
							}else{
								throw new PrinterStateException(-1,
									"CHECK_SELECTED is not set in " + m_iCurrentSlipMode + " mode.");
							}
						}else{
							if ((m_iCurrentSlipMode != 1111) &&
								(m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_SELECTED) &&
								(m_iCurrentSlipMode != 1124) &&
								(m_iCurrentSlipMode != ConstPntr.PNTR_CS_CHECK_SELECTED)) {
								throw new PrinterStateException(-1,
									"CHECK_SELECTED is not set in " + m_iCurrentSlipMode + " mode.");
							}
						}
						m_iCurrentSlipMode = ConstPntr.PNTR_CS_CHECK_SELECTED;
						break;
					case ConstPntr.PNTR_CS_CHECK_PRESCAN :
						if (m_iCheckScannerMode == 2){
							throw new PrinterStateException(-1,
								"CHECK_PRESCAN is not set in " + m_iCurrentSlipMode + " mode.");
						}else{
							if ((m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_SELECTED) &&
								(m_iCurrentSlipMode != 1124)) {
								throw new PrinterStateException(-1,
									"CHECK_PRESCAN is not set in " + m_iCurrentSlipMode + " mode.");
							}
						}
						m_iCurrentSlipMode = ConstPntr.PNTR_CS_CHECK_PRESCAN;
						// Starting a prescan clears the prescan flag for the new scan.
						m_bPreScanFlag = false;
						break;
					// MICR and check eject share SLIP_EJECT as the stored mode, so later analysis
					// treats all ejects alike.
					case ConstPntr.PNTR_MS_MICR_EJECT :
						if ((m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_SELECTED) &&
							(m_iCurrentSlipMode != 1124) &&
							(m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_EJECT)) {
							throw new PrinterStateException(-1,
								"MICR_EJECT is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = ConstPntr.PNTR_SS_SLIP_EJECT;
						break;
					case ConstPntr.PNTR_CS_CHECK_EJECT :
						if ((m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_SELECTED) &&
							(m_iCurrentSlipMode != 1124) &&
							(m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_EJECT)) {
							throw new PrinterStateException(-1,
								"CHECK_EJECT is not set in " + m_iCurrentSlipMode + " mode.");
						}
						m_iCurrentSlipMode = ConstPntr.PNTR_SS_SLIP_EJECT;
						break;
					default :
						throw new IllegalParameterException(1004,
							"iSelect(" + iSelect + ")");
				}
				// Any accepted selection other than the eject modes and CHECK_SELECTED clears a
				// pending removal flag. An exception thrown above leaves the flag unchanged.
				if ((iSelect != ConstPntr.PNTR_SS_SLIP_EJECT) &&
					(iSelect != ConstPntr.PNTR_MS_MICR_EJECT) &&
					(iSelect != ConstPntr.PNTR_CS_CHECK_EJECT) &&
					(iSelect != ConstPntr.PNTR_CS_CHECK_SELECTED)) {
					m_bRemovalMode = false;
				}
			}
		}

		/**
		 * <p>Retention of whether a form can be removed is checked.</p>
		 *
		 * <BR>If the form can removed, your is returned while <BR>
		 * retaining preservation of whether a form can be removed.
		 *
		 * @return Whether the form can be removed
		 */
		public virtual bool IsRemovalSuccess()
		{
			// Read-and-clear: a removal is reported true at most once per detection.
			bool bRemove = m_bRemovalMode;
			m_bRemovalMode = false;
			return bRemove;
		}

		/**
		 * <p>Store form control mode.</p>
		 *
		 * @param iFormControl Form control mode.
		 */
		public virtual void SetFormControlMode(int iFormControl)
		{
			// Any value outside 1..6 is stored as -1 (no form control), not rejected.
			if ((iFormControl != 1) &&
				(iFormControl != 2) &&
				(iFormControl != 3) &&
				(iFormControl != 4) &&
				(iFormControl != 5) &&
				(iFormControl != 6)) {
				m_iFormControl = -1;
			}
			else {
				m_iFormControl = iFormControl;
			}
		}

		/**
		 * <p>Cehcks if the printer state is such that printing is possible.
		 * In the case of a OPOS method which only prints in slip print mode, 
		 * this function checks slip mode.
		 *
		 * Exception is thrown in case of not being in slip print mode.</p>
		 */
		public virtual void ConfirmCondition()
		{
			ConfirmCondition(-1);
		}

		/**
		 * <p>Cehcks if the printer state is such that printing is possible.</p>
		 *
		 * @param iStation	State
		 * @exception PrinterStateException Exception when printing is not possible
		 */
		public virtual void ConfirmCondition(int iStation)
		{
			try {
				switch (iStation) {
					case EnumeratedTypePntr.PTR_S_JOURNAL :
						ConfirmJournalReceiptCondition();
						break;
					case EnumeratedTypePntr.PTR_S_RECEIPT :
						ConfirmJournalReceiptCondition();
						break;
					case EnumeratedTypePntr.PTR_S_SLIP :
						ConfirmSlipCondition();
						break;
					case EnumeratedTypePntr.PTR_S_CHECK_SCANNER :
						ConfirmCheckScannerCondition();
						break;
					case EnumeratedTypePntr.PTR_S_MICR :
						ConfirmMICRCondition();
						break;
					default :
						ConfirmCmdExecCondition();
						break;
				}

				//If method can preserve form, do preservation
				if ((m_iFormControl == 4) && (m_bRemovalMode)) {
					m_bRemovalMode = false;
				}
			}
			catch (PrinterStateException e) {
				throw e;
			}
			finally {
				// The form control mode lasts for one check only, unless it is 5, which persists
				// across calls. The reset runs in finally, so it happens whether the check
				// succeeds or throws.
				if (m_iFormControl != 5) {
					m_iFormControl = -1;
				}
			}
		}

		/**
		 * <p>Cehcks if the printer state is such that printing is possible.
		 * In the case of a OPOS method which only prints in slip print mode, 
		 * this function checks slip mode.
		 *
		 * Exception is thrown in case of not being in slip print mode.</p>
		 */
		protected virtual void ConfirmJournalReceiptCondition()
		{
			String ver = jp.co.mivolix.uposcommon.CommonProperties.GetUposVersion(); 

			switch (m_iCurrentSlipMode) {
				case -1 :
					break;
				case ConstPntr.PNTR_SS_NOT_SELECTED :
					if (CheckUnSelected() == false) {
						throw new PrinterStateException(1,
							"Slip mode is selected.");
					}
					break;
				case 1111 :
					break;
				case 1112 :
					throw new PrinterStateException(1,
						"Waiting for the completion of a form insertion.");
				case ConstPntr.PNTR_SS_SLIP_SELECTED :
				case 1124 :
					if (m_iSlipPaperState == EnumeratedTypePntr.PTR_PS_PAPER_EMPTY) {
						throw new PrinterStateException(1,
							"Out of slip form");
					}
					else {
						throw new PrinterStateException(1,
							"Slip mode is selected.");
					}
				case ConstPntr.PNTR_SS_SLIP_CHANGING :
					throw new PrinterStateException(1,
						"Switching the print side.");
				case ConstPntr.PNTR_SS_SLIP_EJECT :
				case ConstPntr.PNTR_SS_SLIP_REMOVAL :
					// The error code depends on the global version setting: with "true", no
					// extended code is added.
					if(ver=="true"){
						throw new PrinterStateException(1,
							"Waiting for the completion of a form removal.");
					}else{
						throw new PrinterStateException(1, 
							1024, 
							"Waiting for the completion of a form removal.");
					}
				case ConstPntr.PNTR_MS_SELECTED :
					throw new PrinterStateException(1,
						"Under MICR mode operation.");
				case ConstPntr.PNTR_CS_CHECK_SELECTED:
				case ConstPntr.PNTR_CS_CHECK_PRESCAN:
					throw new PrinterStateException(1,
						"Under CheckScanner mode operation.");
				case ConstPntr.PNTR_CS_CHECK_REMOVAL :
					throw new PrinterStateException(1,
						"Waiting for the completion of a check paper removal.");
				default :
					throw new PrinterStateException(1,
						"Unknown");
			}
		}

		/**
		 * <p>Cehcks if the printer state is such that printing is possible.
		 * In the case of a OPOS method which only prints in slip print mode,
		 * this function checks slip mode.
		 *
		 * Exception is thrown in case of not being in slip print mode.</p>
		 */
		protected virtual void ConfirmSlipCondition()
		{
			switch (m_iCurrentSlipMode) {
				case -1 :
					// Before any state is known, slip printing is refused only when the slip is
					// not printable and no form control mode is set.
					if(!m_bPrintableSlip && (m_iFormControl == -1)){
						throw new PrinterStateException(204, "Out of slip form");
					}
					break;
				case ConstPntr.PNTR_SS_NOT_SELECTED :
					if((m_iFormControl != 1) && 
						(m_iFormControl != 4)) {
						if(m_iFormControl == 6){
							return;
						}
						throw new PrinterStateException(1,
							"Slip form is not inserted.");
					}
					break;
				case 1111:
					if((m_iFormControl != 1) && 
						(m_iFormControl != 2)) {
						if(m_iFormControl == 6){
							return;
						}
						throw new PrinterStateException(1,
							"Slip form is not inserted.");
					}
					break;
				case 1112:
					if (m_iFormControl == 2) {
						return;
					}
					throw new PrinterStateException(1,
						"Waiting for the completion of a form insertion.");
				case ConstPntr.PNTR_SS_SLIP_SELECTED:
				case 1124:
					if((m_iFormControl == 1)
							|| (m_iFormControl == 4)) {
						throw new PrinterStateException(1,
							"Slip mode is selected.");
					}
					else if((m_iCurrentSlipMode == ConstPntr.PNTR_SS_SLIP_SELECTED) &&
							(m_iFormControl == 2)){
						throw new PrinterStateException(1,
							"Slip mode is selected.");
					}else if(m_iSlipPaperState == EnumeratedTypePntr.PTR_PS_PAPER_EMPTY){
						throw new PrinterStateException(204,
							"Out of slip form");
					}
					else if(m_bPrintableSlip == false) {
						throw new PrinterStateException(204,
							"Out of slip form");
					}
					break;
				case ConstPntr.PNTR_SS_SLIP_CHANGING :
					throw new PrinterStateException(1,
						"Switching the print side.");
				case ConstPntr.PNTR_SS_SLIP_EJECT :
				case ConstPntr.PNTR_SS_SLIP_REMOVAL :
					if(m_iFormControl == 3) {
						break;
					}
					else if((m_iFormControl == -1) &&
							(!m_bPrintableSlip && m_bSelectSlip)){
						throw new PrinterStateException(204, 
							"Waiting for the completion of a form removal.");
					}
					else if(m_iFormControl == 6){
						throw new PrinterStateException(204, 
							"Waiting for the completion of a form removal.");
					}
					else{
						throw new PrinterStateException(1,
							"Waiting for the completion of a form removal.");
					}
				case ConstPntr.PNTR_MS_SELECTED :
					throw new PrinterStateException(1,
						"Under MICR mode operation.");
				case ConstPntr.PNTR_CS_CHECK_SELECTED:
				case ConstPntr.PNTR_CS_CHECK_PRESCAN:
					throw new PrinterStateException(1,
						"Under CheckScanner mode operation.");
				case ConstPntr.PNTR_CS_CHECK_REMOVAL :
					if(m_iFormControl == 3){
						break;
					} else{
						throw new PrinterStateException(1,
							"Waiting for the completion of a check paper removal.");
						}
				default :
					throw new PrinterStateException(1,
						"Unknown");
			}
		}

		/**
		 * <p>Cehcks if the printer state is such that printing is possible.
		 * In the case of a OPOS method which only prints in slip print mode,
		 * this function checks slip mode.
		 *
		 * Throws exception in case things are not slip print mode.</p>
		 *
		 * @exception PrinterStateException Exception thrown when printing is impossible 
		 */
		protected virtual void ConfirmCheckScannerCondition(){
			String ver = jp.co.mivolix.uposcommon.CommonProperties.GetUposVersion(); 

			switch (m_iCurrentSlipMode) {
				case -1 :
					break;
				case ConstPntr.PNTR_SS_NOT_SELECTED :
					if(m_iCheckScannerMode == 2){
						if(CheckCardWaitInsertionMode() == false){
							if(m_iFormControl == 1){
								break;
							}else if(m_iFormControl == 4){
								return;
							} else {
								throw new PrinterStateException(1,
									"Card is not inserted.");
							}
						} else {
							if(m_iFormControl == 1){
								break;
							}else if(m_iFormControl == 2){
								return;
							} else {
								throw new PrinterStateException(1,
									"Card is not inserted.");
							}
						}
					} else {
						if(m_iFormControl == 1){
							break;
						}else if(m_iFormControl == 4){
							return;
						} else {
							throw new PrinterStateException(1,
								"Check paper is not inserted.");
						}
					}
				case 1111 :
					break;
				case 1112 :
					if(ver=="true"){
						throw new PrinterStateException(1,
							"Waiting for the completion of a form insertion.");
					}else{
						throw new PrinterStateException(1, 
							1024, 
							"Waiting for the completion of a form removal.");
					}
				case ConstPntr.PNTR_SS_SLIP_SELECTED :
				case 1124 :
					// Form control mode 3 in a selected or ejecting slip also forces check-scanner
					// mode 1 as a side effect.
					if(m_iFormControl == 3){
						m_iCheckScannerMode = 1;
						return;
					} else if(m_iCheckScannerMode == 1){
						if(m_iFormControl == 1){
							break;
						} else if(m_iFormControl == 2){
							return;
						}
					}
					throw new PrinterStateException(1,
						"Slip mode is selected.");
				case ConstPntr.PNTR_SS_SLIP_CHANGING :
					throw new PrinterStateException(1,
						"Switching the print side.");
				case ConstPntr.PNTR_SS_SLIP_EJECT :
				case ConstPntr.PNTR_SS_SLIP_REMOVAL :
					if(m_iFormControl == 3){
						m_iCheckScannerMode = 1;
						return;
					} else{
						if(ver=="true"){
							throw new PrinterStateException(1,
								"Waiting for the completion of a form removal.");
						}else{
							throw new PrinterStateException(1, 
								1024, 
								"Waiting for the completion of a form removal.");
						}
					}
				case ConstPntr.PNTR_MS_SELECTED :
					throw new PrinterStateException(1,
						"Under MICR mode operation.");
				case ConstPntr.PNTR_CS_CHECK_SELECTED:
				case ConstPntr.PNTR_CS_CHECK_PRESCAN:
					if(m_iCheckScannerMode == 1){
						// In mode 1, a selected slip with every paper sensor off means the form is
						// gone but removal has not finished, so the operation is refused.
						if(m_bSelectSlip && !m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor &&
							!m_bEjectionSensor){
							throw new PrinterStateException(1,
								"Waiting for the completion of a form removal.");
						}else{
							break;
						}
					}
					if((m_iCheckScannerMode == 2) && m_bSelectCard && !m_bCardSensor &&
						(m_bWaitInsertion || m_bWaitRemoval)){
						throw new PrinterStateException(1,
							"Waiting for the completion of a form removal.");
					}
					break;
				case ConstPntr.PNTR_CS_CHECK_REMOVAL :
					if(m_iFormControl == 3){
						return;
					}
					throw new PrinterStateException(1,
						"Waiting for the completion of a check paper removal.");
				default :
					throw new PrinterStateException(1,
						"Unknown");
			}
		}

		/**
		 * <p>Cehcks if the printer state is such that printing is possible.
		 * This function checks MICR mode.
		 *
		 * Exception is thrown in case of not being in MICR print mode.</p>
		 *
		 * @exception PrinterStateException   Exception thrown when printing is impossible 
		 */
		protected virtual void ConfirmMICRCondition()
		{
			switch (m_iCurrentSlipMode) {
				case -1 :
					break;
				case ConstPntr.PNTR_SS_NOT_SELECTED :
					if(m_iFormControl == 1){
						break;
					} else if(m_iFormControl == 4){
						return;
					} else{
						throw new PrinterStateException(1,
							"Check paper is not inserted.");
					}
				case 1111 :
					if(m_iFormControl == 1){
						break;
					} else if(m_iFormControl == 2){
						return;
					} else {
						throw new PrinterStateException(1,
							"Check paper is not inserted.");
					}
				case 1112 :
					throw new PrinterStateException(1,
						"Waiting for the completion of a form insertion.");
				case ConstPntr.PNTR_SS_SLIP_SELECTED :
				case 1124 :
					if(m_iFormControl == 3){
						break;
					} else {
						throw new PrinterStateException(1,
							"Slip mode is selected.");
					}
				case ConstPntr.PNTR_SS_SLIP_CHANGING :
					throw new PrinterStateException(1,
						"Switching the print side.");
				case ConstPntr.PNTR_SS_SLIP_EJECT :
				case ConstPntr.PNTR_SS_SLIP_REMOVAL :
					if(m_iFormControl == 3){
						break;
					} else {
						String ver = jp.co.mivolix.uposcommon.CommonProperties.GetUposVersion(); 
						if(ver=="true"){
							throw new PrinterStateException(1,
								"Waiting for the completion of a form removal.");
						}else{
							throw new PrinterStateException(1, 
								1024, 
								"Waiting for the completion of a form removal.");
						}
					}
				case ConstPntr.PNTR_MS_SELECTED :
					// In MICR mode, at least one paper sensor must still detect the form.
					// Otherwise the station is waiting for removal.
					if(m_bTOFSensor || m_bBOFSensor || m_bValiSensor || m_bEjectionSensor) {
						break;
					}else {
						throw new PrinterStateException(1,
							"Waiting for the completion of a form removal.");
					}
				case ConstPntr.PNTR_CS_CHECK_SELECTED:
				case ConstPntr.PNTR_CS_CHECK_PRESCAN:
					throw new PrinterStateException(1,
						"Under CheckScanner mode operation.");
				case ConstPntr.PNTR_CS_CHECK_REMOVAL :
					throw new PrinterStateException(1,
						"Waiting for the completion of a check paper removal.");
				default :
					throw new PrinterStateException(1,
						"Unknown");
			}
		}

		/**
		 * <p>Cehcks if the printer state is such that printing is possible.
		 * This function checks OPOS method.
		 *
		 * @exception PrinterStateException Exception thrown when printing is impossible 
		 */
		protected virtual void ConfirmCmdExecCondition()
		{
			switch (m_iCurrentSlipMode) {
				case -1 :
				case ConstPntr.PNTR_SS_NOT_SELECTED :
				case 1111 :
					break;
				case 1112 :
					throw new PrinterStateException(1,
						"Waiting for the completion of a form insertion.");
				case ConstPntr.PNTR_SS_SLIP_SELECTED :
				case 1124 :
					if (m_iSlipPaperState == EnumeratedTypePntr.PTR_PS_PAPER_EMPTY) {
						throw new PrinterStateException(1,
							"Out of slip form");
					}
					break;
				case ConstPntr.PNTR_SS_SLIP_CHANGING :
					throw new PrinterStateException(1,
						"Switching the print side.");
				case ConstPntr.PNTR_SS_SLIP_EJECT :
				case ConstPntr.PNTR_SS_SLIP_REMOVAL :
					if(m_iFormControl == 3) {
						break;
					}
					throw new PrinterStateException(1,
						"Waiting for the completion of a form removal.");
				case ConstPntr.PNTR_MS_SELECTED :
					throw new PrinterStateException(1,
						"Under MICR mode operation.");
				case ConstPntr.PNTR_CS_CHECK_SELECTED:
				case ConstPntr.PNTR_CS_CHECK_PRESCAN:
					throw new PrinterStateException(1,
						"Under CheckScanner mode operation.");
				case ConstPntr.PNTR_CS_CHECK_REMOVAL :
					if(m_iFormControl == 3){
						break;
					}
					throw new PrinterStateException(1,
						"Waiting for the completion of a check paper removal.");
				default :
					throw new PrinterStateException(1,
						"Unknown");
			}
		}

		/**
		 * <p>Registration of a callback object of PrinterStateChangedEvent.</p>
		 * 
		 * @param objCallback	Reception object
		 */
		public void AddStateCallback(StateCallback objCallback)
		{
			lock (this) {
				if (objCallback == null) {
					throw new IllegalParameterException(1004,
						"objCallback");
				}
				m_objStateCallBack = objCallback;
			}
		}

		/**
		 * <p>Deletion of a callback object of PrinterStateChangedEvent.</p>
		 * 
		 * @param objCallback	Reception object
		 */
		public virtual void RemoveStateCallback(StateCallback objCallback)
		{
			lock (this) {
				m_objStateCallBack = null;
			}
		}

		/**
		 * <p>Checks whether only the card sensor detects paper.</p>
		 */
		protected virtual bool CheckCardWaitInsertionMode()
		{
			bool bCheckCardWaitInsertionMode = false;

			// True only when the card sensor is on and every slip, validation, MICR, card and wait
			// flag is off.
			if(m_bCardSensor &&
				!m_bSelectSlip && !m_bPrintableSlip && !m_bSelectVali && !m_bPrintableVali &&
				!m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard){
				bCheckCardWaitInsertionMode = true;
			}

			return bCheckCardWaitInsertionMode;
		}

		/**
		 * <p>Method of interpreting ASB response data.
		 *
		 * @param iASB	Printer status response
		 */
		public virtual void AnalyzeASB(int iASB)
		{
			lock (this) {
				// The status must be stored before ParseASB, since ParseASB reads m_iNewASB and
				// compares it with m_iCurrentASB.
				m_iNewASB = iASB;
				ParseASB(false);
				RenewSlipState();
				RenewSlipPaperState();
				FireEvent();
				
				// The current status, paper state and print side are saved only after the state
				// update and FireEvent. The next call then compares against these values, and
				// FireEvent sees this call's changes exactly once.
				m_iCurrentASB = iASB;
				m_iLastSlipPaperState = m_iSlipPaperState;
				m_iLastSlipPrintSide = m_iSlipPrintSide;
			}
		}

		/**
		 * <p>Method of interpreting extended ASB response data of slip station.
		 *
		 * @param iExtASB	Extended printer status response
		 */
		public virtual void AnalyzeExtASB(int iExtASB)
		{
			lock (this) {
				m_iNewExtASB = iExtASB;
				ParseExtASB();
				RenewSlipState();
				RenewSlipPaperState();
				FireEvent();

				m_iCurrentExtASB = iExtASB;
				m_iLastSlipPaperState = m_iSlipPaperState;
				m_iLastSlipPrintSide = m_iSlipPrintSide;
			}
		}

		/**
		 * <p>Method of interpreting 37h version 4.00 or later ASB header response data of slip station.
		 *
		 * @param abyData	37h version 4.00 or later ASB message header response data
		 */
		public virtual void Analyze37Header(byte[] abyData)
		{
		}

		/**
		 * <p>Method of interpreting ASB response data.
		 * This function extracts data to be used from status data of printer.
		 *
		 * @param bReAnalyze	Initialization flag
		 */
		protected virtual void ParseASB(bool bReAnalyze)
		{
			int iRet = 0;
				
			if (m_iCurrentASB == -1) {
				iRet = m_iUsingASBBits;
			}
			else {
				// Only bits that changed since the last applied status and that this station uses
				// are considered; XOR finds the changes and the mask drops bits the device does
				// not report. Before any status has been applied, every used bit counts as
				// changed.
				iRet = m_iCurrentASB ^ m_iNewASB;
				iRet &= m_iUsingASBBits;
			}

			// bReAnalyze forces all sensors to be re-read even when nothing changed, so that new
			// bit definitions from SetPrinterCapStruct take effect on the status already held.
			if (bReAnalyze || (iRet != 0)) {
				if (m_iASB_TOF_Bit != 0) {
					// Most sensor bits are active-low: a clear bit means the sensor is on. A bit
					// definition of 0 leaves the old sensor value untouched, because the device
					// does not report that sensor.
					m_bTOFSensor = ((m_iNewASB & m_iASB_TOF_Bit) == 0);
				}

				if (m_iASB_BOF_Bit != 0) {
					m_bBOFSensor = ((m_iNewASB & m_iASB_BOF_Bit) == 0);
				}

				if (m_iASB_SelectSlip_Bit != 0) {
					m_bSelectSlip = ((m_iNewASB & m_iASB_SelectSlip_Bit) == 0);
				}

				if (m_iASB_PrintableSlip_Bit != 0) {
					m_bPrintableSlip = ((m_iNewASB & m_iASB_PrintableSlip_Bit) == 0);
				}

				if (m_iASB_Vali_Bit != 0) {
					m_bValiSensor = ((m_iNewASB & m_iASB_Vali_Bit) == 0);
				}

				if (m_iASB_Ejection_Bit != 0) {
					m_bEjectionSensor = ((m_iNewASB & m_iASB_Ejection_Bit) == 0);
				}

				if (m_iASB_SelectVali_Bit != 0) {
					m_bSelectVali = ((m_iNewASB & m_iASB_SelectVali_Bit) == 0);
				}

				if (m_iASB_PrintableVali_Bit != 0) {
					m_bPrintableVali = ((m_iNewASB & m_iASB_PrintableVali_Bit) == 0);
				}

				if (m_iASB_WaitInsertion_Bit != 0) {
					// Wait-insertion and wait-removal are active-high, unlike the other sensors:
					// every bit in the mask must be set for the flag to be true.
					m_bWaitInsertion = ((m_iNewASB &
						m_iASB_WaitInsertion_Bit) == m_iASB_WaitInsertion_Bit);
				}

				if (m_iASB_WaitRemoval_Bit != 0) {
					m_bWaitRemoval = ((m_iNewASB &
						m_iASB_WaitRemoval_Bit) == m_iASB_WaitRemoval_Bit);
				}

				if (m_iASB_Card_Bit != 0) {
					m_bCardSensor = ((m_iNewASB & m_iASB_Card_Bit) == 0);
				}

				if (m_iASB_PaperWidth_Bit != 0) {
					m_bPaperWidthSensor = ((m_iNewASB & m_iASB_PaperWidth_Bit) == 0);
				}
			}
		}

		/**
		 * <p>Method of interpreting extended ASB in slip station.
		 *
		 */
		protected virtual void ParseExtASB()
		{
			int iRet = 0;

			if (m_iCurrentExtASB == -1) {
				iRet = m_iUsingExtASBBits;
			} else {
				// Same changed-bit test as ParseASB. Here, with no change, parsing stops early,
				// and there is no re-analyze override.
				iRet = m_iCurrentExtASB ^ m_iNewExtASB;
				iRet &= m_iUsingExtASBBits;
			}

			if (iRet == 0) {
				return;
			}

			if (m_iExtASB_SelectMICR_Bit != 0) {
				m_bSelectMICR = ((m_iNewExtASB & m_iExtASB_SelectMICR_Bit) == 0);
			}

			if (m_iExtASB_SelectCard_Bit != 0) {
				m_bSelectCard = ((m_iNewExtASB & m_iExtASB_SelectCard_Bit) == 0);
			}

			if (m_iExtASB_SelectReverse_Bit != 0) {
				// The reverse-side bit is read only while neither MICR nor card is selected.
				// Otherwise the last known print side is kept.
				if (!m_bSelectMICR && !m_bSelectCard) {
					// Active-high, unlike the MICR and card select bits above, which are
					// active-low.
					m_bSelectReverse = ((m_iNewExtASB & m_iExtASB_SelectReverse_Bit) == m_iExtASB_SelectReverse_Bit);
				}
			}
		}

		/**
		 * <p>Method of converting status of printer to status of slip.</p>
		 */
		protected virtual void RenewSlipState()
		{
			// Each mode allows only certain transitions driven by the sensors. The order of the
			// checks matters, because a later check sees the mode set by an earlier one. For
			// example, in mode -1 the not-selected check runs first, so the wait-insertion check
			// can then move the mode on to 1111.
			switch (m_iCurrentSlipMode) {
				case -1 :
					CheckUnSelectedMode();
					CheckSlipWaitInsertionMode();
					CheckSlipRemovalMode();
					break;
				case ConstPntr.PNTR_SS_NOT_SELECTED :
					CheckSlipWaitingInsertionMode();
					CheckSlipWaitInsertionMode();
					break;
				case 1111 :
					CheckUnSelectedMode();
					CheckSlipWaitInsertionMode();
					CheckSelectMode();
					break;
				case 1112 :
					CheckSelectMode();
					break;
				case ConstPntr.PNTR_SS_SLIP_CHANGING :
					// While the print side is changing, the state is re-checked only once the
					// printable-slip bit toggles. Any other status change leaves the mode as
					// SLIP_CHANGING.
					if (((m_iNewASB ^ m_iCurrentASB) & m_iASB_PrintableSlip_Bit) == 0) {
						break;
					}
					CheckSelectMode();
					break;
				case ConstPntr.PNTR_SS_SLIP_SELECTED :
					break;
				case ConstPntr.PNTR_SS_SLIP_EJECT :
					CheckSlipRemovalMode();
					CheckUnSelectedMode();
					break;
				case ConstPntr.PNTR_SS_SLIP_REMOVAL :
					CheckUnSelectedMode();
					break;
				case ConstPntr.PNTR_MS_SELECTED :
					CheckValidationPrintMode();
					break;
				case ConstPntr.PNTR_CS_CHECK_SELECTED :
					CheckCheckRemovalMode();
					// Falling back to not-selected is tried only on the status in which the MICR
					// or card select bit changes, and only if both are now off.
					if((((m_iNewExtASB ^ m_iCurrentExtASB) & m_iExtASB_SelectMICR_Bit) != 0)
						|| (((m_iNewExtASB ^ m_iCurrentExtASB) & m_iExtASB_SelectCard_Bit) != 0)) {
						if(!m_bSelectMICR && !m_bSelectCard){
							CheckUnSelectedMode();
						}
					}
					break;
				case ConstPntr.PNTR_CS_CHECK_PRESCAN:
					CheckValidationPrintMode();
					break;
				case ConstPntr.PNTR_CS_CHECK_REMOVAL :
					CheckUnSelectedMode();
					break;
				default :
					break;
			}
		}

		/**
		 * <p>Confirms and set slip state, when the current mode is not selected.</p>
		 */
		protected virtual void CheckUnSelectedMode()
		{
			if (!m_bSelectSlip && !m_bPrintableSlip && !m_bSelectVali && !m_bPrintableVali &&
				!m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard) {
				m_iCurrentSlipMode = ConstPntr.PNTR_SS_NOT_SELECTED;
			}
		}

		/**
		 * Not selected status confirming method
		 * @return Not selected status confirmation result true:not selected false:selected
		 */
		protected virtual bool CheckUnSelected()
		{
			if (!m_bSelectSlip && !m_bPrintableSlip && !m_bSelectVali && !m_bPrintableVali &&
				!m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard) {
				return true;
			}else{
				return false;
			}
		}
	
		/**
		 * <p>Confirms and set slip state, when the current mode is not selected.</p>
		 */
		protected virtual void CheckSlipWaitingInsertionMode()
		{
		}

		/**
		 * <p>Confirms and set wait slip insertion state.</p>
		 */
		protected virtual void CheckSlipWaitInsertionMode()
		{
			// A TOF or BOF bit definition of 0 counts as "sensor satisfied". This lets devices
			// without that sensor still reach the wait-insertion mode.
			if (((m_iASB_TOF_Bit == 0) || m_bTOFSensor)
				&& ((m_iASB_BOF_Bit == 0) || m_bBOFSensor)) {
				if (!m_bValiSensor && !m_bSelectSlip && !m_bPrintableSlip &&
					!m_bSelectVali && !m_bPrintableVali && !m_bWaitInsertion &&
					!m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard) {
					m_iCurrentSlipMode = 1111;
				}
			}
		}

		/**
		 * <p>Confirms and set wait selection state.</p>
		 */
		protected virtual void CheckSelectMode()
		{
			if (m_bSelectSlip && m_bPrintableSlip && 
				!m_bWaitInsertion && !m_bWaitRemoval) {
				m_iCurrentSlipMode = ConstPntr.PNTR_SS_SLIP_SELECTED;
			}
		}

		/**
		 * Slip removal state confirming method
		 */
		protected virtual void CheckSlipRemovalMode()
		{
			if (m_iASB_WaitRemoval_Bit != 0) {
				if (m_bWaitRemoval) {
					// The removal flag is not raised when the first status after start-up already
					// shows wait-removal (mode -1). Only a removal seen during operation is
					// reported through IsRemovalSuccess.
					if (m_iCurrentSlipMode != -1) {
						m_bRemovalMode = true;
					}
					m_iCurrentSlipMode = ConstPntr.PNTR_SS_SLIP_REMOVAL;
				} else {
					// Without the wait-removal bit, removal is inferred only from SLIP_EJECT: a
					// slip or validation sensor is selected while nothing is printable and no
					// insertion is pending.
					switch (m_iCurrentSlipMode) {
						case ConstPntr.PNTR_SS_SLIP_EJECT :
							if (m_bSelectSlip || m_bSelectVali) {
								if (!m_bPrintableVali && !m_bPrintableSlip && !m_bWaitInsertion) {
									m_bRemovalMode = true;
									m_iCurrentSlipMode = ConstPntr.PNTR_SS_SLIP_REMOVAL;
								}
							}
							break;
						default :
							break;
					}
				}
			}
		}

		/**
		 * <p>Confirms and set slip validation print state.</p>
		 */
		protected virtual void CheckValidationPrintMode()
		{
			if (m_iCurrentSlipMode == ConstPntr.PNTR_MS_SELECTED) {
				if(m_bSelectSlip && m_bPrintableSlip && 
					!m_bWaitInsertion && !m_bWaitRemoval) {
					m_iCurrentSlipMode = 1124;
				}
			}
		}

		/**
		 * <p>Confirms and set check card removal state.</p>
		 */
		protected virtual void CheckCheckRemovalMode()
		{
			if (m_iCurrentSlipMode == ConstPntr.PNTR_CS_CHECK_SELECTED) {
				if (!m_bSelectSlip && !m_bPrintableSlip && !m_bSelectVali && 
					!m_bPrintableVali && !m_bWaitInsertion && m_bWaitRemoval) {
					if (m_bSelectMICR || m_bSelectCard) {
						m_iCurrentSlipMode = ConstPntr.PNTR_CS_CHECK_REMOVAL;
						m_bRemovalMode = true;
					}
				}
			}
		}

		/**
		 * <p>Method of converting status of printer to status of slip.</p>
		 */
		protected virtual void RenewSlipPaperState()
		{
			CheckPaperSide();
			CheckPaperEmpty();
		}

		/**
		 * <p>Method of getting printing side.
		 */
		protected virtual void CheckPaperSide()
		{
			// The print side means something only while a slip is selected or changing sides. In
			// every other mode it is reset to -1, which also makes FireEvent report a side change
			// when the slip is released.
			if ((m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_SELECTED)
					 && (m_iCurrentSlipMode != 1124)
					 && (m_iCurrentSlipMode != ConstPntr.PNTR_SS_SLIP_CHANGING)) {
				m_iSlipPrintSide = -1;
				return;
			}

			if (m_bSelectReverse) {
				m_iSlipPrintSide = EnumeratedTypePntr.PTR_TP_BACK;
			}
			else {
				m_iSlipPrintSide = EnumeratedTypePntr.PTR_TP_FRONT;
			}

			/**
			 * Corresponding the condition that signal has to uncomparable opposite
			 */
			if ((m_iCurrentSlipMode == ConstPntr.PNTR_SS_SLIP_SELECTED)
					|| (m_iCurrentSlipMode == 1124)) {
				// Selected but not printable is reported as side value 3, in place of front or
				// back.
				if (!m_bPrintableSlip && m_bSelectSlip){
					m_iSlipPrintSide = 3;
				}
			}
		}

		/**
		 * <p>Detects defining paper status</p>
		 */
		protected virtual void CheckPaperEmpty()
		{
			// In the idle and waiting modes, paper is OK only when every reported TOF or BOF
			// sensor is on. An unreported sensor (bit 0) counts as on.
			if ((m_iCurrentSlipMode == -1)
				|| (m_iCurrentSlipMode == ConstPntr.PNTR_SS_NOT_SELECTED)
				|| (m_iCurrentSlipMode == 1110)
				|| (m_iCurrentSlipMode == 1111)
				|| (m_iCurrentSlipMode == 1112)) {
				if (((m_iASB_TOF_Bit == 0) || m_bTOFSensor)
						&& ((m_iASB_BOF_Bit == 0) || m_bBOFSensor)) {
					m_iSlipPaperState = EnumeratedTypePntr.PTR_PS_PAPER_OK;
				}
				else {
					m_iSlipPaperState = EnumeratedTypePntr.PTR_PS_PAPER_EMPTY;
				}
			}
			else if ((m_iCurrentSlipMode == ConstPntr.PNTR_SS_SLIP_EJECT)
					|| (m_iCurrentSlipMode == ConstPntr.PNTR_SS_SLIP_REMOVAL)) {
				if (!m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor &&
					!m_bSelectSlip && !m_bSelectVali && !m_bPrintableVali &&
					!m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard) {
						m_iSlipPaperState = EnumeratedTypePntr.PTR_PS_PAPER_EMPTY;
				}
			}
			else if((m_iCurrentSlipMode == ConstPntr.PNTR_SS_SLIP_CHANGING)
					|| (m_iCurrentSlipMode == ConstPntr.PNTR_CS_CHECK_SELECTED)
					|| (m_iCurrentSlipMode == ConstPntr.PNTR_MS_SELECTED)) {
			}
			else if(m_iCurrentSlipMode == ConstPntr.PNTR_CS_CHECK_PRESCAN){
			}
			else {
				// Once a slip is in use, an empty state recovers only when the TOF and BOF sensors
				// see paper again. Otherwise near-end is checked first, and an all-sensors-off but
				// slip-selected status overrides it to empty.
				if (m_iSlipPaperState == EnumeratedTypePntr.PTR_PS_PAPER_EMPTY) {
					if (((m_iASB_TOF_Bit == 0) || m_bTOFSensor)
						&& ((m_iASB_BOF_Bit == 0) || m_bBOFSensor)) {
						m_iSlipPaperState = EnumeratedTypePntr.PTR_PS_PAPER_OK;
					}
				}
				else {
					if ((m_iASB_SlipNearEnd != 0) &&
						((m_iNewASB & m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd)) {
						m_iSlipPaperState = EnumeratedTypePntr.PTR_PS_PAPER_NEAREMPTY;
					}
					if (!m_bTOFSensor && !m_bBOFSensor && !m_bValiSensor &&
						!m_bEjectionSensor && !m_bPrintableSlip &&
						m_bSelectSlip && !m_bSelectVali && !m_bPrintableVali &&
						!m_bWaitInsertion && !m_bWaitRemoval && !m_bSelectMICR && !m_bSelectCard) {
						m_iSlipPaperState = EnumeratedTypePntr.PTR_PS_PAPER_EMPTY;
					}
				}
			}
		}

		/**
		 * <p>Method of issuing of StatusUpdateEvent.</p>
		 */
		protected virtual void FireEvent()
		{
			if (m_iLastSlipPaperState != m_iSlipPaperState) {
				if (m_objStateCallBack != null) {
					StateEvent stateEvent = new StateEvent(EnumeratedTypePntr.PTR_S_SLIP,
						m_aiStateBase[m_iSlipPaperState]);
					try {
						m_objStateCallBack.UpdateState(stateEvent,
							16);
					} catch (Exception) {
					}
				}
			}

			if (m_iLastSlipPrintSide != m_iSlipPrintSide) {
				if (m_objStateCallBack != null) {
					// The print side is sent as the event value, including -1 when no slip is
					// selected.
					StateEvent stateEvent = new StateEvent(2, m_iSlipPrintSide);
					try {
						m_objStateCallBack.UpdateState(stateEvent,
							32);
					} catch (Exception) {
					}
				}
			}

			// Side value 4 is reported to the listener once, then rolled back to the previous
			// side, so it never persists as the current print side.
			if (m_iSlipPrintSide == 4) {
				m_iSlipPrintSide = m_iLastSlipPrintSide;
			}
		}

		/**
		 * <p>Method of checking details of data of ASB response.
		 * This function extracts data to check an error from status data of printer.
		 *
		 * @param iASB	Printer status response
		 */
		public virtual void CheckDetailsOfASB(int iASB)
		{
		}
	}
}
