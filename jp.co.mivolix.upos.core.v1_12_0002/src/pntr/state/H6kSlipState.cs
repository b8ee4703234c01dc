// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/state/H6kSlipState.cs).
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	/// <summary>
	/// Slip station state that adds a feed-button status bit to the base sensor logic and treats
	/// mode 1124 like 1113 in several checks.
	/// </summary>
	public class H6kSlipState : CommonSlipState
	{
		// Added in this copy for core v1_12_0002's H6kIIISlipState: the paper state it sets when the slip was pulled out
		// (the value core v1_11_0002's H6kIIISlipState sets at the same place).
		protected const int STATE_NOTSET = 2;

		protected int m_iASB_Feed;

		protected volatile int m_iLastSlipMode;

		public H6kSlipState()
		{
			// -1 means no mode has been recorded yet, so FireEvent cannot see the 1112 to 1113
			// transition on the first pass.
			this.m_iLastSlipMode = -1;
		}

		public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			lock (this)
			{
				if (objCapStruct == null)
				{
					throw new IllegalParameterException(1004, "objCapStruct");
				}
				// A zero here disables both feed-button checks in CheckPaperSide, since they test
				// this mask for nonzero first.
				this.m_iASB_Feed = objCapStruct.GetASB_FeedButton();
				base.SetPrinterCapStruct(objCapStruct);
			}
		}

		public override void SetLastInstance(object objTarget)
		{
			H6kSlipState h6kSlipState = null;
			try
			{
				// Any object that is not an H6kSlipState, null included, makes this method return
				// without copying anything.
				h6kSlipState = (H6kSlipState)objTarget;
			}
			catch (System.Exception)
			{
				return;
			}
			if (h6kSlipState == null)
			{
				return;
			}
			this.m_iNewASB = h6kSlipState.m_iNewASB;
			// Forcing -1 makes every bit differ in the XOR edge tests of CheckPaperSide, so a set
			// printable or feed bit counts as newly changed on this first pass.
			this.m_iCurrentASB = -1;
			this.m_iCurrentSlipMode = h6kSlipState.m_iCurrentSlipMode;
			this.m_iSlipPaperState = h6kSlipState.m_iSlipPaperState;
			this.m_iLastSlipPaperState = h6kSlipState.m_iLastSlipPaperState;
			this.m_iSlipPrintSide = h6kSlipState.m_iSlipPrintSide;
			this.m_iLastSlipPrintSide = h6kSlipState.m_iLastSlipPrintSide;
			// Order matters: parse, then derive mode, then paper state, then fire events, and only
			// afterwards commit the "last" and "current" snapshots, so events compare against the
			// copied state.
			this.ParseASB(false);
			this.RenewSlipState();
			this.RenewSlipPaperState();
			this.FireEvent();
			this.m_iCurrentASB = this.m_iNewASB;
			this.m_iLastSlipPaperState = this.m_iSlipPaperState;
			this.m_iLastSlipPrintSide = this.m_iSlipPrintSide;
		}

		public override void SetSelect(int iSelect)
		{
			lock (this)
			{
				int num = iSelect;
				if (num != 1112)
				{
					base.SetSelect(iSelect);
				}
				else
				{
					// Request 1112 is accepted only from 1111, 1124 or 1112; from 1124 it moves to
					// 1116 instead.
					if (this.m_iCurrentSlipMode != 1111 && this.m_iCurrentSlipMode != 1124 && this.m_iCurrentSlipMode != 1112)
					{
						throw new PrinterStateException(111, 1008, "An Error occured while transmitting data");
					}
					if (this.m_iCurrentSlipMode == 1124)
					{
						this.m_iCurrentSlipMode = 1116;
					}
					else
					{
						this.m_iCurrentSlipMode = 1112;
					}
				}
			}
		}

		protected override void RenewSlipState()
		{
			// Saved before the mode is recomputed so FireEvent can detect the transition into
			// 1113.
			this.m_iLastSlipMode = this.m_iCurrentSlipMode;
			int currentSlipMode = this.m_iCurrentSlipMode;
			if (currentSlipMode != 1113 && currentSlipMode != 1124)
			{
				base.RenewSlipState();
			}
			else
			{
				this.CheckSlipRemovalMode();
				this.CheckUnSelectedMode();
			}
		}

		protected override void CheckPaperSide()
		{
			// A print side is derived only in these modes; every other mode reports -1.
			if (this.m_iCurrentSlipMode != 1113 && this.m_iCurrentSlipMode != 1124 && this.m_iCurrentSlipMode != 1116 && this.m_iCurrentSlipMode != 1132 && this.m_iCurrentSlipMode != 1133)
			{
				this.m_iSlipPrintSide = -1;
				return;
			}
			if (this.m_bSelectReverse)
			{
				this.m_iSlipPrintSide = 2;
			}
			else
			{
				this.m_iSlipPrintSide = 1;
			}
			if ((this.m_iCurrentSlipMode == 1113 || this.m_iCurrentSlipMode == 1124) && !this.m_bPrintableSlip && this.m_bSelectSlip && !this.m_bTOFSensor && !this.m_bBOFSensor)
			{
				this.m_iSlipPrintSide = 3;
			}
			// Side 4 needs the printable bit to have changed since the last committed status, not
			// just to be set, so a steady printable signal does not report it again.
			if (this.m_iCurrentSlipMode == 1113 && !this.m_bTOFSensor && !this.m_bBOFSensor && this.m_bPrintableSlip && this.m_bSelectSlip && !this.m_bEjectionSensor && ((this.m_iNewASB ^ this.m_iCurrentASB) & this.m_iASB_PrintableSlip_Bit) == this.m_iASB_PrintableSlip_Bit)
			{
				this.m_iSlipPrintSide = 4;
			}
			// A change of the feed-button bit also selects side 4, in either 1113 or 1124.
			if ((this.m_iCurrentSlipMode == 1113 || this.m_iCurrentSlipMode == 1124) && this.m_iASB_Feed != 0 && ((this.m_iNewASB ^ this.m_iCurrentASB) & this.m_iASB_Feed) == this.m_iASB_Feed)
			{
				this.m_iSlipPrintSide = 4;
			}
		}

		protected override void CheckPaperEmpty()
		{
			if (this.m_iCurrentSlipMode == -1 || this.m_iCurrentSlipMode == 1100 || this.m_iCurrentSlipMode == 1110 || this.m_iCurrentSlipMode == 1111 || this.m_iCurrentSlipMode == 1112)
			{
				if (this.m_bTOFSensor)
				{
					this.m_iSlipPaperState = 0;
				}
				else
				{
					this.m_iSlipPaperState = 2;
				}
			}
			else if (this.m_iCurrentSlipMode == 1114 || this.m_iCurrentSlipMode == 1115)
			{
				if (!this.m_bTOFSensor && !this.m_bBOFSensor && !this.m_bValiSensor && !this.m_bSelectSlip && !this.m_bSelectVali && !this.m_bPrintableVali && !this.m_bWaitInsertion && !this.m_bWaitRemoval && !this.m_bSelectMICR && !this.m_bSelectCard)
				{
					this.m_iSlipPaperState = 2;
				}
			}
			else if (this.m_iCurrentSlipMode != 1116 && this.m_iCurrentSlipMode != 1123 && this.m_iCurrentSlipMode != 1132)
			{
				if (this.m_iCurrentSlipMode != 1133)
				{
					// Once empty (2), the state only returns to 0 when the top sensor sees paper
					// on the front side; near-end is not rechecked until then.
					if (this.m_iSlipPaperState == 2)
					{
						if (this.m_bTOFSensor && !this.m_bSelectReverse)
						{
							this.m_iSlipPaperState = 0;
						}
					}
					else
					{
						if (!this.m_bSelectReverse)
						{
							if (this.m_iASB_SlipNearEnd != 0 && (this.m_iNewASB & this.m_iASB_SlipNearEnd) == this.m_iASB_SlipNearEnd)
							{
								// With form control 5 the near-end bit counts only while the slip
								// is printable; otherwise it reads as 0.
								if (this.m_iFormControl != 5)
								{
									this.m_iSlipPaperState = 1;
								}
								else
								{
									if (this.m_bPrintableSlip)
									{
										this.m_iSlipPaperState = 1;
									}
									else
									{
										this.m_iSlipPaperState = 0;
									}
								}
							}
							else
							{
								this.m_iSlipPaperState = 0;
							}
						}
						else
						{
							if (this.m_iASB_Ejection_Bit != 0 && (this.m_iNewASB & this.m_iASB_Ejection_Bit) == this.m_iASB_Ejection_Bit)
							{
								this.m_iSlipPaperState = 1;
							}
							else
							{
								this.m_iSlipPaperState = 0;
							}
						}
						// These later checks override the near-end result, so an unprintable slip
						// in 1113 always reports empty.
						if (this.m_iCurrentSlipMode == 1113 && !this.m_bPrintableSlip)
						{
							this.m_iSlipPaperState = 2;
						}
						if (!this.m_bTOFSensor && !this.m_bBOFSensor && !this.m_bValiSensor && !this.m_bEjectionSensor && !this.m_bPrintableSlip && this.m_bSelectSlip && !this.m_bSelectVali && !this.m_bPrintableVali && !this.m_bWaitInsertion && !this.m_bWaitRemoval && !this.m_bSelectMICR && !this.m_bSelectCard)
						{
							this.m_iSlipPaperState = 2;
						}
					}
				}
			}
		}

		protected override void CheckSelectMode()
		{
			if (this.m_bSelectSlip && this.m_bPrintableSlip && !this.m_bWaitInsertion && !this.m_bWaitRemoval)
			{
				this.m_iCheckScannerMode = 1;
				this.m_iCurrentSlipMode = 1113;
			}
		}

		protected override void CheckValidationPrintMode()
		{
			if (this.m_iCurrentSlipMode == 1123)
			{
				if (this.m_bSelectSlip && this.m_bPrintableSlip && !this.m_bWaitInsertion && !this.m_bWaitRemoval && !this.m_bSelectMICR)
				{
					this.m_iCheckScannerMode = 1;
					this.m_iCurrentSlipMode = 1124;
				}
			}
			else if (this.m_iCurrentSlipMode == 1133)
			{
				if (this.m_bPreScanFlag)
				{
					if (this.m_bSelectSlip && this.m_bPrintableSlip && !this.m_bSelectMICR)
					{
						this.m_iCheckScannerMode = 1;
						this.m_iCurrentSlipMode = 1124;
					}
				}
				else
				{
					if (!this.m_bSelectSlip && !this.m_bPrintableSlip)
					{
						this.m_bPreScanFlag = true;
					}
				}
			}
		}

		protected override void FireEvent()
		{
			// When moving from 1112 straight into 1113 with side 4, an extra event is raised with
			// side 1 first and the "last" values are committed, so listeners see side 1 before
			// side 4.
			if (this.m_iLastSlipMode == 1112 && this.m_iCurrentSlipMode == 1113 && this.m_iLastSlipPrintSide == -1 && this.m_iSlipPrintSide == 4)
			{
				int iTempPaperSide = this.m_iSlipPrintSide;
				this.m_iSlipPrintSide = 1;
				base.FireEvent();
				this.m_iLastSlipPaperState = this.m_iSlipPaperState;
				this.m_iLastSlipPrintSide = this.m_iSlipPrintSide;
				this.m_iSlipPrintSide = iTempPaperSide;
			}
			base.FireEvent();
		}

		protected override void ParseASB(bool bReAnalyze)
		{
			// Only in mode 1112 is the raw status adjusted before the base parse.
			if (this.m_iCurrentSlipMode == 1112)
			{
				bool bTOF = true;
				bool bBOF = false;
				bool bSelect = false;
				bool bPrintable = false;
				if (this.m_iASB_TOF_Bit != 0)
				{
					// Sensor bits here read as active when clear; with a zero mask the defaults
					// apply (top sensor present, others absent).
					bTOF = ((this.m_iNewASB & this.m_iASB_TOF_Bit) == 0);
				}
				if (this.m_iASB_BOF_Bit != 0)
				{
					bBOF = ((this.m_iNewASB & this.m_iASB_BOF_Bit) == 0);
				}
				if (this.m_iASB_SelectSlip_Bit != 0)
				{
					bSelect = ((this.m_iNewASB & this.m_iASB_SelectSlip_Bit) == 0);
				}
				if (this.m_iASB_PrintableSlip_Bit != 0)
				{
					bPrintable = ((this.m_iNewASB & this.m_iASB_PrintableSlip_Bit) == 0);
				}
				if (this.m_iASB_WaitInsertion_Bit != 0)
				{
					this.m_bWaitInsertion = ((this.m_iNewASB & this.m_iASB_WaitInsertion_Bit) == this.m_iASB_WaitInsertion_Bit);
				}
				// Slip selected but not printable, no sensors and no insertion wait: the
				// top-of-form bit is cleared in the raw status before the base parse reads it.
				if (!bTOF && !bBOF && bSelect && !bPrintable && !this.m_bWaitInsertion)
				{
					this.m_iNewASB &= ~this.m_iASB_TOF_Bit;
				}
			}
			base.ParseASB(bReAnalyze);
		}
	}
}
