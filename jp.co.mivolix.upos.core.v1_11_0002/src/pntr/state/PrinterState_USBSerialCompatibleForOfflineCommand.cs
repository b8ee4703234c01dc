/*
 * Builds a printer's station sub-states by reflection and then decides, from several status
 * sources, whether an operation on a station may proceed. Initialize takes the configured station
 * class names, adds the "ForOfflineCommand" suffix, instantiates each class and registers itself
 * as the state callback on each one. ConfirmCondition combines the independent offline check, the
 * per-station check, the ASB offline bits, the power state and the async-mode flags, and throws
 * PrinterStateException when an operation must be refused. AnalyzeExtASB and AnalyzePowerState
 * take status updates under the object lock and push the derived flags into the property struct.
 * Initialize creates that property struct, so the other members depend on it having run first.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.uposcommon;

using jp.co;
using jp.co.mivolix;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// The station fields (m_JournalState, m_ReceiptState, m_CurrentSlipState and the others) and
	/// the status fields come from the base class. This class adds offline-command handling on top
	/// of them.
	/// </summary>
	public class PrinterState_USBSerialCompatibleForOfflineCommand:PrinterState_USBSerialCompatible, BaseState_USBSerialCompatibleForOfflineCommand
	{
		/// <summary>
		/// Set by AnalyzeExtASB from the extended ASB. UpdatePropStruct copies it into the property
		/// struct as OfflineExecute.
		/// </summary>
		protected internal bool m_bOfflineExecute;
		
		/// <summary>
		/// Runs under the object lock and throws 1004 on a null struct. For each of the six
		/// stations, a non-empty class name gets "ForOfflineCommand" appended, so "X" becomes
		/// "XForOfflineCommand". An empty name marks an absent station: it stays empty and is
		/// skipped in the instantiation phase below.
		/// </summary>
		public  override void  Initialize(PrinterStateClassNameStruct objClassStruct)
		{
			lock (this)
			{
				if (objClassStruct == null)
				{
					throw new IllegalParameterException(1004, "objClassStruct");
				}
				
				StringBuilder sbClassName = null;
				
				String strJournalClassName = objClassStruct.GetJournalClassName();
				String strJournalClassAssemName = objClassStruct.GetJournalClassAssemName();
				if (!strJournalClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strJournalClassName);
					sbClassName.Append("ForOfflineCommand");
					strJournalClassName = sbClassName.ToString();
				}
				
				String strReceiptClassName = objClassStruct.GetReceiptClassName();
				String strReceiptClassAssemName = objClassStruct.GetReceiptClassAssemName();
				if (!strReceiptClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strReceiptClassName);
					sbClassName.Append("ForOfflineCommand");
					strReceiptClassName = sbClassName.ToString();
				}
				
				String strSlipClassName = objClassStruct.GetSlipClassName();
				String strSlipClassAssemName = objClassStruct.GetSlipClassAssemName();
				if (!strSlipClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strSlipClassName);
					sbClassName.Append("ForOfflineCommand");
					strSlipClassName = sbClassName.ToString();
				}
				
				String strValidationClassName = objClassStruct.GetValidationClassName();
				String strValidationClassAssemName = objClassStruct.GetValidationClassAssemName();
				if (!strValidationClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strValidationClassName);
					sbClassName.Append("ForOfflineCommand");
					strValidationClassName = sbClassName.ToString();
				}
				
				String strSlipReverseClassName = objClassStruct.GetSlipReverseClassName();
				String strSlipReverseClassAssemName = objClassStruct.GetSlipReverseClassAssemName();
				if (!strSlipReverseClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strSlipReverseClassName);
					sbClassName.Append("ForOfflineCommand");
					strSlipReverseClassName = sbClassName.ToString();
				}
				
				String strInkClassName = objClassStruct.GetInkClassName();
				String strInkClassAssemName = objClassStruct.GetInkClassAssemName();
				if (!strInkClassName.Equals(""))
				{
					sbClassName = new StringBuilder(strInkClassName);
					sbClassName.Append("ForOfflineCommand");
					strInkClassName = sbClassName.ToString();
				}
				
				sbClassName = null;
				
				// Becomes true when any station's instantiation throws. Every station is still
				// attempted, and the flag is only acted on after all of them.
				bool bFind = false;
				if (!strJournalClassName.Equals(""))
				{
					try
					{
						// With no assembly name, Type.GetType looks only in the calling assembly
						// and mscorlib. Otherwise the "type,assembly" form is used. If the type is
						// not found, GetType returns null and the next call throws, which the
						// catch below turns into bFind.
						if ((System.Object) (strJournalClassAssemName) == null || strJournalClassAssemName.Equals(""))
						{
							Type classType = System.Type.GetType(strJournalClassName);
							ConstructorInfo[] ci;
							ci = classType.GetConstructors();
							for (int i = 0;i < ci.Length; i++)
							{
								ParameterInfo[] pi = ci[i].GetParameters();
								if (pi.Length == 1)
								{
									if (pi[0].ParameterType.ToString().Equals("System.Int32"))
									{
										Type[] paramType = new Type[1];
										paramType[0] = typeof(int);
										
										
										// Roll states take a paper code in their constructor.
										// Journal is 2 and receipt is 0, the same numbers that
										// ConfirmCondition uses for these stations.
										int iPaper = 2;	// Journal
										m_JournalState = (BaseRollState) classType.GetConstructor(paramType).Invoke(new System.Object[]{iPaper});
										
										m_JournalState.AddStateCallback(this);
										break;
									}
									
								}
							}
						}
						else
						{
							Type classType = System.Type.GetType(strJournalClassName + "," + strJournalClassAssemName);
							int iPaper = 2;	// Journal
							// Activator picks the constructor that matches a single int argument,
							// so no constructor search is needed here.
							m_JournalState = (BaseRollState) System.Activator.CreateInstance(classType, new System.Object[]{iPaper});
							m_JournalState.AddStateCallback(this);
						}
					}
					catch (System.Exception)
					{
						// Swallowing the exception here lets the remaining stations still be
						// tried; the failure is reported once, after the last station.
						bFind = true;
					}
				}
				if (!strReceiptClassName.Equals(""))
				{
					try
					{
						if ((System.Object) (strReceiptClassAssemName) == null || strReceiptClassAssemName.Equals(""))
						{
							Type classType = System.Type.GetType(strReceiptClassName);
							ConstructorInfo[] ci;
							ci = classType.GetConstructors();
							for (int i = 0;i < ci.Length; i++)
							{
								ParameterInfo[] pi = ci[i].GetParameters();
								if (pi.Length == 1)
								{
									if (pi[0].ParameterType.ToString().Equals("System.Int32"))
									{
										Type[] paramType = new Type[1];
										paramType[0] = typeof(int);
										
										int iPaper = 0; // Receipt
										m_ReceiptState = (BaseRollState) classType.GetConstructor(paramType).Invoke(new System.Object[]{iPaper});
										
										m_ReceiptState.AddStateCallback(this);
										break;
									}
								}
							}
						}
						else
						{
							Type classType = System.Type.GetType(strReceiptClassName + "," + strReceiptClassAssemName);
							int iPaper = 0; // Receipt
							m_ReceiptState = (BaseRollState) System.Activator.CreateInstance(classType, new System.Object[]{iPaper});
							m_ReceiptState.AddStateCallback(this);
						}
					}
					catch (System.Exception)
					{
						bFind = true;
					}
				}
				if (!strSlipClassName.Equals(""))
				{
					try
					{
						if ((System.Object) (strSlipClassAssemName) == null || strSlipClassAssemName.Equals(""))
						{
							Type classType = System.Type.GetType(strSlipClassName);
							ConstructorInfo[] ci;
							ci = classType.GetConstructors();
							// The loop breaks after its first pass, so it only skips types that
							// have no public constructor. An empty type array makes GetConstructor
							// look for a public parameterless constructor; if there is none it
							// returns null, and Invoke then throws into the catch.
							Type[] paramType = new Type[0];
							for (int i = 0;i < ci.Length; i++)
							{
								ci[i].GetParameters();
								m_SlipState = (BaseSlipState) classType.GetConstructor(paramType).Invoke(new System.Object[]{});
								m_SlipState.AddStateCallback(this);
								break;
							}
						}
						else
						{
							Type classType = System.Type.GetType(strSlipClassName + "," + strSlipClassAssemName);
							m_SlipState = (BaseSlipState) System.Activator.CreateInstance(classType, new System.Object[]{});
							m_SlipState.AddStateCallback(this);
						}
					}
					catch (System.Exception)
					{
						bFind = true;
					}
				}
				if (!strValidationClassName.Equals(""))
				{
					// Both names carry the same suffix, so equal configured names still compare
					// equal. In that case the slip instance is shared rather than built twice, and
					// its callback is registered only once.
					if (strValidationClassName.Equals(strSlipClassName))
					{
						m_ValidationState = m_SlipState;
					}
					else
					{
						try
						{
							if ((System.Object) (strValidationClassAssemName) == null || strValidationClassAssemName.Equals(""))
							{
								Type classType = System.Type.GetType(strValidationClassName);
								ConstructorInfo[] ci;
								ci = classType.GetConstructors();
								Type[] paramType = new Type[0];
								for (int i = 0;i < ci.Length; i++)
								{
									ci[i].GetParameters();
									m_ValidationState = (BaseSlipState) classType.GetConstructor(paramType).Invoke(new System.Object[]{});
									m_ValidationState.AddStateCallback(this);
									break;
								}
							}
							else
							{
								Type classType = System.Type.GetType(strValidationClassName + "," + strValidationClassAssemName);
								m_ValidationState = (BaseSlipState) System.Activator.CreateInstance(classType, new System.Object[]{});
								m_ValidationState.AddStateCallback(this);
							}
						}
						catch (System.Exception)
						{
							bFind = true;
						}
					}
				}
				if (!strSlipReverseClassName.Equals(""))
				{
					// As with validation, a slip-reverse class equal to the slip class reuses the
					// slip instance.
					if (strSlipReverseClassName.Equals(strSlipClassName))
					{
						m_SlipReverseState = m_SlipState;
					}
					else
					{
						try
						{
							if ((System.Object) (strSlipReverseClassAssemName) == null || strSlipReverseClassAssemName.Equals(""))
							{
								Type classType = System.Type.GetType(strSlipReverseClassName);
								ConstructorInfo[] ci;
								ci = classType.GetConstructors();
								Type[] paramType = new Type[0];
								for (int i = 0; i < ci.Length; i++)
								{
									ci[i].GetParameters();
									m_SlipReverseState = (BaseSlipState) classType.GetConstructor(paramType).Invoke(new System.Object[]{});
									m_SlipReverseState.AddStateCallback(this);
									break;
								}
							}
							else
							{
								Type classType = System.Type.GetType(strSlipReverseClassName + "," + strSlipReverseClassAssemName);
								m_SlipReverseState = (BaseSlipState) System.Activator.CreateInstance(classType, new System.Object[]{});
								m_SlipReverseState.AddStateCallback(this);
							}
						}
						catch (System.Exception)
						{
							bFind = true;
						}
					}
				}
				if (!strInkClassName.Equals(""))
				{
					try
					{
						if ((System.Object) (strInkClassAssemName) == null || strInkClassAssemName.Equals(""))
						{
							Type classType = System.Type.GetType(strInkClassName);
							ConstructorInfo[] ci;
							ci = classType.GetConstructors();
							Type[] paramType = new Type[0];
							for (int i = 0;i < ci.Length; i++)
							{
								ci[i].GetParameters();
								m_InkState = (BaseInkState) classType.GetConstructor(paramType).Invoke(new System.Object[]{});
								m_InkState.AddStateCallback(this);
								break;
							}
						}
						else
						{
							Type classType = System.Type.GetType(strInkClassName + "," + strInkClassAssemName);
							m_InkState = (BaseInkState) System.Activator.CreateInstance(classType, new System.Object[]{});
							m_InkState.AddStateCallback(this);
						}
					}
					catch (System.Exception)
					{
						bFind = true;
					}
				}
				
				// On any failure all six references are cleared together, so a partly built set of
				// stations is never kept. Then 1004 is thrown.
				if (bFind)
				{
					m_JournalState = null;
					m_ReceiptState = null;
					m_SlipState = null;
					m_ValidationState = null;
					m_SlipReverseState = null;
					m_InkState = null;
					throw new PrinterStateException(1004, "Sub class instance is not created.");
				}
				else
				{
					// UpdatePropStruct casts this property struct to the offline-command type, so
					// the concrete type created here matters.
					m_PrinterStatePropStruct = new PrinterStatePropStructForOfflineCommand();
					m_PrinterStateInkStruct = new PrinterStateInkStruct();
					
					// Picks the current slip station in the order slip, then validation, then slip
					// reverse. It is null when none of them exists.
					if (m_SlipState != null)
						m_CurrentSlipState = m_SlipState;
					else if (m_ValidationState != null)
						m_CurrentSlipState = m_ValidationState;
					else if (m_SlipReverseState != null)
						m_CurrentSlipState = m_SlipReverseState;
					else
						m_CurrentSlipState = null;
					
					// The capabilities struct is only created when none is set yet, so one that
					// already exists is kept. AnalyzeExtASB casts it to
					// PrinterStateCapStructForOfflineCommand.
					if (m_PrinterStateCapStruct == null)
					{
						m_PrinterStateCapStruct = new PrinterStateCapStructForOfflineCommand();
					}
				}
			}
		}
		
		public override void  ConfirmCondition(int iStation)
		{
			ConfirmCondition(iStation, false);
		}

		/// <summary>
		/// Station 7, or an all-offline request, goes straight to the base check. Station 9 is
		/// checked as receipt (0), while stationbakup keeps 9 for the async check at the end.
		/// </summary>
		public virtual void ConfirmCondition(int iStation, bool bAllOffline)
		{
			if (iStation == 7 || bAllOffline)
			{
				base.ConfirmCondition(iStation);
				return ;
			}

			bool bFoundSlipObj = false;
			PrinterStateException bfError = null;
			PrinterStateException afError = null;
			int stationbakup = iStation;

			if (iStation == 9)
			{
				iStation = 0;
			}

			// Makes sure the target station exists. Stations 1, 5 and 6 all resolve to the current
			// slip state, station 8 needs no object, and any other value throws 1004.
			switch (iStation)
			{
				case 2: 
					if (m_JournalState == null)
					{
						throw new IllegalParameterException(1004);
					}
					bFoundSlipObj = true;
					break;
				case 0: 
					if (m_ReceiptState == null)
					{
						throw new IllegalParameterException(1004);
					}
					bFoundSlipObj = true;
					break;
				
				case 1: 
				case 5: 
				case 6: 
					if (m_CurrentSlipState == null)
					{
						throw new IllegalParameterException(1004);
					}
					bFoundSlipObj = true;
					break;
				
				case 7: 
				case 8: 
					break;
				
				default: 
					throw new IllegalParameterException(1004);
			}
			
			try
			{
				// Error codes 0, 201 and 5004 from the independent check are held back in bfError,
				// so that the station-specific checks below can decide which error wins. Any other
				// code propagates immediately.
				ConfirmOfflineIndependentStation(iStation);
			}
			catch (PrinterStateException e)
			{
				if (e.GetErrorCode() == 0 || e.GetErrorCode() == 201 || e.GetErrorCode() == 5004) // ErrorCode未接続, Emptyはエラー扱いで返ってくる
				{
					bfError = e;
				}
				else
				{
					throw e;
				}
			}
			
			if (bFoundSlipObj)
			{
				switch (iStation)
				{
					case 1: 
					case 5: 
					case 6: 
					{
						// This cast requires that a current slip station exists, which the
						// station check above already ensures.
						bool noSlipPaper = ((BaseSlipStateForOfflineCommand)
							m_CurrentSlipState).GetSlpOffline();
						// For a slip station whose slip reports offline, a held-back 201 error is
						// thrown before the station check runs.
						if (noSlipPaper == true && bfError != null && 
							bfError.GetErrorCode() == 201)
						{
							throw bfError; // 搬送中またはスリップなし
						}
					}
						break;
				}
				
				try
				{
					ConfirmConditionSt(iStation);
					
				}
				catch (IllegalParameterException e)
				{
					throw e;
				}
				catch (PrinterStateException e)
				{
					// Code 1137 from the station check becomes the held-back 201 error, or a new
					// code-0 offline error. Code 1 is held back in afError, and any other code
					// propagates.
					if (e.GetErrorCode() == 1137)
					{
						if (bfError != null && 
							bfError.GetErrorCode() == 201)
						{
							throw bfError;
						}
						else
						{
							throw new PrinterStateException(0, "The device is offline.");
						}
					}
					else if (e.GetErrorCode() != 1)
					{
						throw e;
					}
					else
					{
						afError = e;
					}
				}
			}

			// When the ASB offline bit is set, any held-back error other than 201 is thrown here.
			bool bASB_Offline = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
			if (bASB_Offline && bfError != null && bfError.GetErrorCode() != 201)
			{
				throw bfError; // オフライン & それ以外の場合は呼び元を返す
			}
			
			// For stations other than 1, 5 and 6, the current slip state is still consulted, so a
			// slip condition can also refuse receipt or journal operations.
			if ((m_CurrentSlipState != null) && (iStation != 1 && 
					iStation != 6 && iStation != 5))
			{
				try
				{
					m_CurrentSlipState.ConfirmCondition(iStation);
				}
				catch (PrinterStateException e)
				{
					throw e;
				}
			}

			if (bASB_Offline && bfError != null && bfError.GetErrorCode() != 201)
			{
				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 && m_PrinterStatePropStruct.GetPowerState() == 2004)
				{
					throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
				}
				throw new PrinterStateException(0, "The device is offline.");
			}
			
			// The held-back code-1 error surfaces only after the offline checks have passed, so
			// offline errors take precedence.
			if (afError != null)
			{
				throw afError;
			}
			
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 && m_PrinterStatePropStruct.GetPowerState() == 2004)
			{
				throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
			}

			// Uses the original station number. Stations 5 and 6 are blocked by either async mode,
			// 9 only by m_bAsyncMode, and 0, 1 and 2 only by m_bEJAsyncMode. For example, station
			// 9 goes through while only m_bEJAsyncMode is set.
			switch (stationbakup)
			{
				case 5: 
				case 6: 
					if (m_bAsyncMode || m_bEJAsyncMode)
					{
						throw new PrinterStateException(3, "Under asynchronous output.");
					}
					break;
				
				case 9: 
					if (m_bAsyncMode)
					{
						throw new PrinterStateException(3, "Under asynchronous output.");
					}
					break;
				
				case 0: 
				case 1: 
				case 2: 
					if (m_bEJAsyncMode)
					{
						throw new PrinterStateException(3, "Under asynchronous output.");
					}
					break;
				
				default: 
					break;
			}
			return;
		}
		
		/// <summary>
		/// Each later assignment overrides the earlier one, so receipt beats journal and journal
		/// beats slip; with no station at all, 0 is used. Codes 0, 201 and 5004 are tolerated, and
		/// after that only the power check can refuse.
		/// </summary>
		public override void  ConfirmOffline()
		{
			int iStation = 0;
			
			if (m_SlipState != null)
			{
				iStation = 1;
			}
			if (m_JournalState != null)
			{
				iStation = 2;
			}
			if (m_ReceiptState != null)
			{
				iStation = 0;
			}
			
			try
			{
				ConfirmOfflineIndependentStation(iStation);
			}
			catch (PrinterStateException e)
			{
				if (e.GetErrorCode() != 0 && e.GetErrorCode() != 201 && e.GetErrorCode() != 5004) // ErrorCode未接続, Emptyはエラー扱いで返ってくる
				{
					throw e;
				}
			}
			
			bool bASB_Offline = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
			
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 && m_PrinterStatePropStruct.GetPowerState() == 2004)
			{
				throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
			}
		}
		
		/// <summary>
		/// Runs under the lock. It stores the raw value, derives the offline-execute flag from the
		/// capability mask, and forwards the value to journal, receipt and the current slip only,
		/// before refreshing the property struct.
		/// </summary>
		public override void  AnalyzeExtASB(int iExtASB)
		{
			lock (this)
			{
				m_iExtAsb = iExtASB;
				
				int iValue = ((PrinterStateCapStructForOfflineCommand) m_PrinterStateCapStruct).GetExtASB_OfflineExecute();
				m_bOfflineExecute = CheckASB(iExtASB, iValue);
				
				if (m_JournalState != null)
				{
					m_JournalState.AnalyzeExtASB(iExtASB);
				}
				
				if (m_ReceiptState != null)
				{
					m_ReceiptState.AnalyzeExtASB(iExtASB);
				}
				
				if (m_CurrentSlipState != null)
				{
					m_CurrentSlipState.AnalyzeExtASB(iExtASB);
				}
				
				UpdatePropStruct();
			}
		}
		
		/// <summary>
		/// The base fields are refreshed first. The casts require the property struct, the receipt
		/// state and the current slip state to be the offline-command subtypes; otherwise an
		/// InvalidCastException is thrown.
		/// </summary>
		protected override void  UpdatePropStruct()
		{
			base.UpdatePropStruct();
			
			((PrinterStatePropStructForOfflineCommand) m_PrinterStatePropStruct).SetOfflineExecute(m_bOfflineExecute);
			
			if (m_ReceiptState != null)
			{
				((PrinterStatePropStructForOfflineCommand) m_PrinterStatePropStruct).SetRecOffline(((BaseRollStateForOfflineCommand) m_ReceiptState).GetRecOffline());
			}
			
			if (m_CurrentSlipState != null)
			{
				((PrinterStatePropStructForOfflineCommand) m_PrinterStatePropStruct).SetSlpOffline(((BaseSlipStateForOfflineCommand) m_CurrentSlipState).GetSlpOffline());
			}
		}
		
		/// <summary>
		/// Input 2002 or 1 is treated as a power-off report: the slip is deselected with any error
		/// ignored, and m_bGotASB is cleared. For input 1, the ink cover status is also reset and
		/// the method returns without touching the power state. For 2002, m_iAsb is reset to -1 and
		/// processing continues.
		/// </summary>
		public virtual void  AnalyzePowerState(int iPower)
		{
			lock (this)
			{
				int iPowerState = iPower;
				
				m_iLastPowerState = iPower;
				
				// 電源OFF報告
				if (iPowerState == 2002 || iPowerState == 1)
				{
					if (m_CurrentSlipState != null)
					{
						try
						{
							m_CurrentSlipState.SetSelect(-1);
						}
						catch (System.Exception)
						{
						}
					}
					m_bGotASB = false;
					if (iPowerState == 1)
					{
						if (m_InkState != null)
						{
							m_InkState.SetCoverStatus(false);
						}
						
						return ;
					}
					else
					{
						m_iAsb = - 1;
					}
				}
				
				int iCapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();

                // In USB-serial compatible mode, reporting level 2 is handled as level 1.
                if (m_bUSBSerialCompatible && iCapPowerReporting == 2)
                {
                    iCapPowerReporting = 1;
                }

				// With reporting level 1, inputs 2002 and 2003 both become 2004. With level 2,
				// 2004 becomes 2003. For example, level 1 with input 2002 gives 2004.
				if (iPowerState == 2002 || iPowerState == 2003)
				{
					if (iCapPowerReporting == 1)
					{
						iPowerState = 2004;
					}
				}
				else if (iPowerState == 2004 && iCapPowerReporting == 2)
				{
					iPowerState = 2003;
				}
				
				// Holds the mapped value before reporting level 0 forces the state to 0.
				m_iTempPowerState = iPowerState;

				if (iCapPowerReporting == 0)
				{
					iPowerState = 0;
				}
				
				// Only changes are applied. States 2003 and 2004 are suppressed while m_bBuzzer is
				// set, and also when CheckNotifyOffline is false. A rejected SetPowerState is
				// ignored and the notification still goes out. Moving from the default 0 to 2001
				// is stored without an event, while 2001 to 2004 under level 1 is stored and
				// notified.
				if (m_PrinterStatePropStruct.GetPowerState() != iPowerState)
				{
					bool bDefaultPowerState = false;
					if (m_PrinterStatePropStruct.GetPowerState() == 0)
					{
						bDefaultPowerState = true;
					}
					
					if (!m_bBuzzer || (iPowerState != 2003 && iPowerState != 2004))
					{
						if (CheckNotifyOffline() || (iPowerState != 2003 && iPowerState != 2004))
						{
							try
							{
								m_PrinterStatePropStruct.SetPowerState(iPowerState);
							}
							catch (IllegalParameterException)
							{
							}
							
							if (!bDefaultPowerState || (iPowerState != 2001 && iPowerState != 0))
							{
								NotifyPowerState(iPowerState, null);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Allows off or offline power states through when power reporting is at level 1, or when
		/// the error state is one of 5001 to 5004.
		/// </summary>
		protected bool CheckNotifyOffline()
		{
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
			{
				return true;
			}
			
			int iErrorState = m_PrinterStatePropStruct.GetErrorState();
			
			if (iErrorState == 5001)
			{
				return true;
			}
			else if (iErrorState == 5002)
			{
				return true;
			}
			else if (iErrorState == 5003)
			{
				return true;
			}
			else if (iErrorState == 5004)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Builds no station state; Initialize has to be called before the other members can be
		/// used.
		/// </summary>
		public PrinterState_USBSerialCompatibleForOfflineCommand()
		{
		}
	}
}
