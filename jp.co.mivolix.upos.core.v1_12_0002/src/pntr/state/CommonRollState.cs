// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/CommonRollState.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	using jp.co.mivolix.uposcommon;

	/// <summary>
	/// A base class of roll state class.
	/// </summary>
	/// <since>1.3.0093</since>
	public class CommonRollState : BaseRollState
	{
		/// <summary>
		/// Station 
		///  0:Receipt
		///  2:Journal
		/// </summary>
		protected int m_iStation;

		/// <summary>
		/// Paper state
		///  0:OK
		///  1:NearEmpty
		///  2:Empty
		/// </summary>
		protected int m_iPaperState;

		/// <summary>
		/// ASB bit of "Paper near end"
		/// </summary>
		protected int m_iNearEndASB;

		/// <summary>
		/// ASB bit of "Paper end"
		/// </summary>
		protected int m_iEndASB;

		/// <summary>
		/// Recipt station offline in the ext ASB data
		/// </summary>
		protected bool m_bRecOffline;

		/// <summary>
		/// Indicates that bits of extended ASB status used in this class
		/// </summary>
		protected int m_iUsingExtASBBits;

		/// <summary>
		/// A callback instance
		/// </summary>
		protected StateCallback m_objStateCallBack;

		/// <summary>
		/// Printer capability
		/// </summary>
		protected PrinterStateCapStruct m_PrinterStateCapStruct;

		/// <summary>
		/// ExtASB_RecOffline Bit
		/// </summary>
		protected int m_iExtASB_RecOffline_Bit = (1 << 26);

		/// <summary>
		/// All bit of ExtASB
		/// </summary>
		protected int m_iCurrentExtASB = -1;

		/// <summary>
		/// Indicates that bits of new extended ASB status
		/// </summary>
		protected int m_iNewExtASB = -1;

		/// <summary>
		/// Status update codes of the paper, indexed by paper state
		/// </summary>
		protected int[] m_aiSUEPaper = {26, 25, 24};

		/// <summary>
		/// Indicates that bits of new ASB status
		/// </summary>
		protected int m_iNewASB = -1;

		/// <summary>
		/// Indicates that it is CommandExecuteFunction target
		/// </summary>
		protected bool m_bOfflineCommandExecuteFunction;

		/// <summary>
		///  Label removal
		///  0:te was able to take off,RemoveTimeout
		///  1:Not taken off
		/// </summary>
		protected int m_iLabelRemovalASB;

		/// <summary>
		///  Label removal status enabled?
		///  0:Disbled
		///  1:Enabled
		/// </summary>
		protected int m_iLabelRemovalStatusASB;

		/// <summary>
		///  Paper taken sensor status
		///  0:Disbled
		///  1:Enabled
		/// </summary>
		protected int m_iPaperTakenSensorStatusASB;

		/// <summary>
		///  Paper taken sensor state
		///  0:taken
		///  1:Not taken
		/// </summary>
		protected int m_iPaperTakenSensorStatusStateASB;

		/// <summary>
		///  Label removal
		///  0:te was able to take off,RemoveTimeout
		///  1:Not taken off
		/// </summary>
		protected int m_iLabelRemovalState = -1;

		/// <summary>
		///  Label removal status enabled?
		///  0:Disbled
		///  1:Enabled
		/// </summary>
		protected int m_iLabelRemovalStatusState = -1;

		/// <summary>
		///  Paper taken sensor status
		///  0:Disbled
		///  1:Enabled
		/// </summary>
		protected int m_iPaperTakenSensorStatus = -1;

		/// <summary>
		///  Paper taken sensor state
		///  0:taken
		///  1:Not taken
		/// </summary>
		protected int m_iPaperTakenSensorStatusState = -1;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iStation">The 2-stage printer type</param>
		public CommonRollState(int iStation)
		{
			// Any station value other than 2 is treated as receipt, so m_iStation only ever holds
			// 0 or 2 and the switch statements below need no other case.
			if(iStation == 2)
			{
				// The journal is a printer
				m_iStation = iStation;
			}
			else
			{
				// Receipt is a printer
				m_iStation = 0;
			}
		}

		/// <summary>
		/// Set up the printer capability
		/// </summary>
		/// <param name="objCapStruct">Printer capability</param>
		/// <exception cref="IllegalParameterException">Parameter is abnormalities</exception>
		/// <since>1.3.0093</since>
		public virtual void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			if(objCapStruct == null)
			{
				// The parameter name reported here is "objCallback" even though the checked
				// argument is objCapStruct.
				throw new IllegalParameterException(1004, "objCallback");
			}
			m_PrinterStateCapStruct = objCapStruct;

			// separated state by station
			switch(m_iStation)
			{
				// Each m_aiSUEPaper slot is indexed by paper state (0 OK, 1 near end, 2 empty).
				// Receipt codes are 26, 25 and 24, and journal codes are 23, 22 and 21, so a
				// receipt that goes empty reports code 24.
				case 0:
					// Receipt
					// Receipt out of paper
					m_aiSUEPaper[0] = 26;	// paper OK
					m_aiSUEPaper[1] = 25;	// near empty
					m_aiSUEPaper[2] = 24;	// empty

					// Acquisition ASB field
					m_iNearEndASB = m_PrinterStateCapStruct.GetASB_RecNearEnd();
					// If the capability struct returns 0 for a mask, that condition is never
					// detected. SetASB and CheckASB both treat a zero mask as "not set".
					m_iEndASB = m_PrinterStateCapStruct.GetASB_RecEnd();
					break;

				case 2:
					// Journal
					// Journal out of paper
					m_aiSUEPaper[0] = 23; // paper OK
					m_aiSUEPaper[1] = 22; // near empty
					m_aiSUEPaper[2] = 21; // empty

					// Acquisition ASB field
					m_iNearEndASB = m_PrinterStateCapStruct.GetASB_JrnNearEnd();
					m_iEndASB = m_PrinterStateCapStruct.GetASB_JrnEnd();
					break;

				// The constructor only produces 0 or 2, so this branch is not reached. If it were,
				// the receipt defaults in m_aiSUEPaper would stay and both masks would remain 0.
				default: break;
			}

			// RecOffline the ext ASB bit for analytical
			m_iExtASB_RecOffline_Bit = objCapStruct.GetExtASB_RecOffline();
			// The offline bit is currently the only extended ASB bit this class watches.
			m_iUsingExtASBBits = m_iExtASB_RecOffline_Bit;

			// CommandExecute LogicalDeviceName 
			m_bOfflineCommandExecuteFunction = objCapStruct.GetOfflineCommandExecuteFunction();
		}

		/// <summary>
		/// Paper condition analysis and set-up
		/// </summary>
		/// <remarks>
		/// Setting m_iPaperState from m_iNearEndASB and m_iEndASB and m_iNewASB
		/// </remarks>
		protected virtual void SetASB()
		{
			// temporary setting
			int iNewPaperState = -1;

			// End is tested before near end, so when both bits are set the state is empty (2). A
			// mask counts only when all of its bits are present in the ASB, not just any one of
			// them.
			if((m_iEndASB != 0) && ((m_iNewASB & m_iEndASB) == m_iEndASB))
			{
				// paper is a condition to end
				iNewPaperState = 2;
			}
			else if((m_iNearEndASB != 0) && ((m_iNewASB & m_iNearEndASB) == m_iNearEndASB))
			{
				// paper is a near end condition
				iNewPaperState = 1;
			}
			else
			{
				// paper is not a state
				iNewPaperState = 0;
			}

			// Only 0, 1 or 2 is ever stored here, so the value is always a valid index into
			// m_aiSUEPaper.
			m_iPaperState = iNewPaperState;
		}

		/// <summary>
		/// Analyze ASB and execute out of paper processing
		/// </summary>
		/// <param name="iASB">ASB status</param>
		/// <remarks>
		/// The public function for CPP repair
		/// Setting m_iPaperState from m_iNearEndASB and m_iEndASB and iASB
		/// </remarks>
		/// <exception cref="PrinterStateException">
		/// Paper is a end condition
		///  Receipt:203
		///  Journal:202
		/// </exception>
		/// <since>1.3.0093</since>
		public virtual void CheckDetailsOfASB(int iASB)
		{
			// temporary setting
			int iNewPaperState = -1;

			// This uses the same priority rule as SetASB, but it reads the argument instead of
			// m_iNewASB and does not notify the listener.
			if((m_iEndASB != 0) && ((iASB & m_iEndASB) == m_iEndASB))
			{
				// paper is a condition to end
				iNewPaperState = 2;
			}
			else if((m_iNearEndASB != 0) && ((iASB & m_iNearEndASB) == m_iNearEndASB))
			{
				// paper is a near end condition
				iNewPaperState = 1;
			}
			else
			{
				// paper is not a state
				iNewPaperState = 0;
			}

			// The state is stored before the throw below, so a later ConfirmCondition sees the
			// empty state even if the caller catches this exception.
			m_iPaperState = iNewPaperState;

			// The result codes are the reverse of ConfirmCondition's, keyed on 0 here and on 2
			// there. With only 0 and 2 possible, both give 203 for receipt and 202 for journal.
			if(CheckASB(iASB, m_iEndASB))
			{
				int iResultCode;
				string stringBuffer;
				switch(this.m_iStation)
				{
					case 0:
						iResultCode = 203;
						stringBuffer = "Out of receipt form.";
						break;

					default:
						iResultCode = 202;
						stringBuffer = "Out of journal form.";
						break;
				}
				// paper state end is not printable , end with RollPaperException
				throw new PrinterStateException(iResultCode, stringBuffer);
			}
		}

		/// <summary>
		/// Whether a particular ASB is specified in the ASB form
		/// </summary>
		/// <param name="iASB">ASB</param>
		/// <param name="iCheckBit">Judgment bit mask</param>
		/// <returns>
		/// 	<c>true</c> completion in success
		/// 	<c>false</c> completion with failure
		/// </returns>
		/// <since>1.3.0093</since>
		protected virtual bool CheckASB(int iASB, int iCheckBit)
		{
			// A zero mask would make (iASB & 0) == 0 true for every ASB, so it is rejected here to
			// avoid reporting a condition that was never configured.
			if(iCheckBit == 0)
			{
				// The one before starting the device
				return (false);
			}

			if((iASB & iCheckBit) != iCheckBit)
			{
				// A specific bit was not verified
				return (false);
			}

			return (true);
		}

		/// <summary>
		/// Obtain the state of the paper
		/// </summary>
		/// <returns>the state of the paper</returns>
		/// <since>1.3.0093</since>
		public virtual int GetPaperState()
		{
			return m_iPaperState;
		}

		/// <summary>
		/// Obtain the state of the paper jam
		/// </summary>
		/// <returns>No paper jammed</returns>
		/// <remarks>
		/// Paper jams does not have a paper sensor
		/// Specification is an openable the cover , and does not solve the instantaneous
		/// It is undefined in the while , but unable to judge the behavior is not
		/// </remarks>
		/// <since>1.3.0093</since>
		public virtual int GetPaperJamState()
		{
			// This always reports no jam, because this station has no jam sensor to read.
			return (0);
		} 

		/// <summary>
		/// Obtain the state of the printer offline
		/// </summary>
		/// <returns>
		/// 	<c>true</c> offline state
		/// 	<c>false</c> No offline
		/// </returns>
		/// <since>1.3.0093</since>
		public virtual bool GetStnOffline()
		{
			// Despite the name, this returns the receipt offline flag for both stations. It stays
			// false until ParseExtASB runs with a nonzero offline mask.
			return m_bRecOffline;
		}

		/// <summary>
		/// With a data painted to determine the state of the printer
		/// </summary>
		/// <exception cref="PrinterStateException">
		/// Paper state is a end condition
		///  Receipt : 203
		///  Journal : 202
		/// Printer has been set to OFF - LINE.(only CommandExecuteDevice of Logical Device Name)
		///  OPOS_E_OFFLINE : 1137
		/// </exception>
		/// <since>1.3.0096</since>
		public virtual void ConfirmCondition()
		{
			// The paper-out check comes first, so an empty and offline printer reports 202 or 203
			// rather than 1137.
			if(m_iPaperState == 2)
			{
				// paper state end is not printable , end with RollPaperException
				int iResultCode;
				string strBuffer;
				switch(this.m_iStation)
				{
					case 2:
						iResultCode = 202;
						strBuffer = "Out of journal form.";
						break;

					default:
						iResultCode = 203;
						strBuffer = "Out of receipt form.";
						break;
				}
				throw new PrinterStateException(iResultCode, strBuffer);
			}

			// CommandExecute LogicalDeviceName?
			if (m_bOfflineCommandExecuteFunction)
			{
				// Offline refuses printing only when the capability struct enables this check.
				// Otherwise printing continues while offline.
				if (m_bRecOffline)
				{
					// Printer has been set to OFF-LINE
					throw new PrinterStateException(1137, "RecStationOffline");
				}
			}
		}

		/// <summary>
		/// Add a state callback subscriber
		/// </summary>
		/// <param name="objCallback">Call back interface of subscriber</param>
		/// <remarks>
		/// Analyze ASB, notify changes in the printer state of the state holder
		/// </remarks>
		/// <since>1.3.0093</since>
		public virtual void AddStateCallback(StateCallback objCallback)
		{
			if(objCallback == null)
			{
				// Only one listener is kept, so adding a second one replaces the first.
				throw new IllegalParameterException(1004, "objCallback");
			}
			m_objStateCallBack = objCallback;
		}

		/// <summary>
		/// Remove a state callback subscriber
		/// </summary>
		/// <param name="objCallback">Call back interface of subscriber</param>
		/// <remarks>
		/// Analyze ASB, notify changes in the printer state of the state holder
		/// </remarks>
		/// <since>1.3.0093</since>
		public virtual void RemoveStateCallback(StateCallback objCallback)
		{
			// The argument is ignored. There is a single listener slot, and any call clears it.
			m_objStateCallBack = null;
		}

		/// <summary>
		/// ASB analysis , there is a change in the state to notify the subscriber
		/// </summary>
		/// <param name="iASB">ASB</param>
		/// <since>1.3.0093</since>
		public virtual void AnalyzeASB(int iASB)
		{
			m_iNewASB = iASB;
			// The previous state is captured before SetASB overwrites it. Without this, no change
			// could be detected.
			int iCurrentPaperState = m_iPaperState;

			// set paper state by NearEnd / End / No error , and ASB
			SetASB();

			// The listener is notified only on a transition, so repeated identical ASBs produce no
			// events. On the first AnalyzeASB call, an OK reading matches the field's initial 0
			// and is not reported.
			if(iCurrentPaperState != m_iPaperState)
			{
				try
				{
					// There is a change in the paper state of each station
					StateEvent eve = new StateEvent(1, m_aiSUEPaper[m_iPaperState]);
					// If no listener was added or RemoveStateCallback cleared it, no event is sent.
					if (m_objStateCallBack != null)
					{
						m_objStateCallBack.UpdateState(eve, 16);
					}
				}
				catch(IllegalParameterException)
				{
					// you call with UpdateState appropriate parameter , but one is not throw
				}
			}
		}

		/// <summary>
		/// Analyze extended ASB , notifies changes to subscribers
		/// </summary>
		/// <param name="iExtASB">ext ASB</param>
		/// <since>1.3.0093</since>
		public virtual void AnalyzeExtASB(int iExtASB)
		{
			// ext ASB 
			m_iNewExtASB = iExtASB;

			// other analysis
			ParseExtASB();

			// notification of status changes (paper near - end , paper end , status that reflects the latest ASB offline)
			FireEvent();

			// remember the current ext ASB that sent the notice. I'm asking the next time of notification
			m_iCurrentExtASB = iExtASB;
		}

		/// <summary>
		/// ExtASB analysis
		/// </summary>
		/// <remarks>
		/// ExtASB th bit specific confirmation
		/// Set "RecOffline" m_bRecOffline
		/// </remarks>
		/// <since>1.3.0093</since>
		protected virtual void ParseExtASB()
		{
			// Receipt Offline
			if (m_iExtASB_RecOffline_Bit != 0)
			{
				// The flag is updated only when a mask is configured. With a zero mask, it keeps
				// its last value.
				m_bRecOffline = ((m_iNewExtASB & m_iExtASB_RecOffline_Bit) != 0) ? true : false;
			}
		}

		/// <summary>
		/// Do its own analysis of HJ37 header
		/// </summary>
		/// <param name="abyData">Response data</param>
		/// <since>1.3.0093</since>
		public virtual void Analyze37Header(byte[] abyData)
		{
			// The length check runs first, so the index read cannot go out of range on short data.
			// A null array throws NullReferenceException rather than IllegalParameterException.
			if((abyData.Length < 3) || (abyData[0] != 0x37))
			{
				throw new IllegalParameterException(1004, "abyData");
			}
		}

		/// <summary>
		/// There is a notification to the subscriber events to be sent up as a status flag
		/// </summary>
		/// <since>1.3.0093</since>
		public virtual void FireEvent()
		{
			// mother class does nothing
		}

		/// <summary>
		///  Paper taken sensor status
		/// </summary>
		/// <returns>
		///   -1 : NotSupport
		///   0 : Disbled
		///   1 : Enabled
		/// </returns>
		public virtual int GetPaperTakenSensorStatus()
		{
			// This reports -1 until the paper taken sensor status has been set. Here the paper-taken
			// sensor status drives the result.
			if (this.m_iPaperTakenSensorStatus == -1)
			{
				return -1;
			}
			else if (this.m_iPaperTakenSensorStatus == 1)
			{
				return 1;
			}

			return 0;
		}
	}
}
