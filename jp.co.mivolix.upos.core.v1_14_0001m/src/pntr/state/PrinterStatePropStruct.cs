/*
 * Holds one snapshot of a printer's status: power and error state, cover and feed flags, paper
 * state for each station, slip mode, power supply and battery state, and station offline flags.
 * Setters lock on the object and check the value against PrinterStateConst ranges, throwing
 * IllegalParameterException with 1004 for a bad value or 1003 for a bad station, so a checked
 * field only ever holds a value that passed its check; getters read without locking. Equals and
 * Clone give comparison and copying by value, with the three paper states handled outside the base
 * class's member-by-member compare.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;


namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	public class PrinterStatePropStruct : CommonStruct
	{

		/// <summary>
		/// Starts at 0, which equals PTR_STATE_POWER_READY; the error and paper state fields
		/// likewise start at 0, meaning no error and paper OK.
		/// </summary>
		private int m_iPowerState; //Power State
		private int m_iErrorState; //Error State
		private bool m_bCoverOpen; //CoverOpen
		private bool m_bPaperFeed; //Feed
		private int m_iJrnPaperState; //JournalPaperState
		/// <summary>
		/// -1 equals PTR_STATE_UNKNOWN_MODE, the one value SetSlipSelect stores without checking it
		/// against the mode list.
		/// </summary>
		private int m_iSlipSelect = - 1;
		/// <summary>
		/// Starts as AC (1015) rather than 0, since 0 is not a value SetPowerSupplyState accepts.
		/// </summary>
		private int m_iPowerSupplyState = PrinterStateConst.PTR_STATE_POWER_SUPPLY_AC; //PowerState of Power supply for battery
		/// <summary>
		/// Starts at 0, which equals PTR_STATE_BATTERY_FULL.
		/// </summary>
		private int m_iBatteryState; //PowerState of Battery
		private int m_iRecPaperState; //ReceiptPaperState
		private int m_iSlpPaperState; //SlipPaperState
		private bool m_bOfflineExecute; //OfflineExecute
		private bool m_bRecOffline; //ReceiptStationOffline
		private bool m_bSlpOffline; //SlipStationOffline
		
		//constructor
		public PrinterStatePropStruct()
		{
		}
		
		
		
		//------------------------------
		//  Property(PowerState)  Get Management
		//------------------------------
		//	@return	PowerState
		//------------------------------
		public virtual int GetPowerState()
		{
			return m_iPowerState;
		}
		
		//------------------------------
		//  Property(PowerState)  Set Management
		//------------------------------
		//	@param	PowerState
		//------------------------------
		public virtual void  SetPowerState(int iPowerState)
		{
			lock (this)
			{
				// Accepted values are 0 (ready), 1 (PTR_STATE_POWER_ON) and the range 2001 to 2004
				// (online, off, offline, off-offline). For example, 2003 is stored, while 2005 or
				// PTR_STATE_UNKNOWN (-1) throws 1004 and the old value is kept.
				if ((PrinterStateConst.PTR_STATE_POWER_READY == iPowerState) || (PrinterStateConst.PTR_STATE_POWER_ON == iPowerState) || ((PrinterStateConst.PTR_STATE_POWER_ONLINE <= iPowerState) && (PrinterStateConst.PTR_STATE_POWER_OFF_OFFLINE >= iPowerState)))
				{
					m_iPowerState = iPowerState;
				}
				else
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
				}
			}
		}
		
		//------------------------------
		//  Get Management Porperty(ErrorState)
		//------------------------------
		//	@return	ErrorState
		//------------------------------
		public virtual int GetErrorState()
		{
			return m_iErrorState;
		}
		
		//------------------------------
		//  Property(ErrorState)  Set Management
		//------------------------------
		//	@param	ErrorState
		//------------------------------
		public virtual void  SetErrorState(int iErrorState)
		{
			lock (this)
			{
				// Accepted values are 0 (none) or 5001 to 5004, unrecoverable through
				// auto-recoverable, a range that takes in cutter 5002 and mechanical 5003; a code
				// such as 5010 throws 1004. The range check depends on these four constants
				// staying consecutive.
				if ((PrinterStateConst.PTR_STATE_ERROR_NONE == iErrorState) || ((PrinterStateConst.PTR_STATE_ERROR_UNRECOVERABLE <= iErrorState) && (PrinterStateConst.PTR_STATE_ERROR_AUTO_RECOVERABLE >= iErrorState)))
				{
					m_iErrorState = iErrorState;
				}
				else
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
				}
			}
		}
		
		//------------------------------
		//  Property(CoverOpen)  Get Management
		//------------------------------
		//	@return	CoverOpen
		//------------------------------
		public virtual bool GetCoverOpen()
		{
			return m_bCoverOpen;
		}
		
		//------------------------------
		//  Property(CoverOpen)  Set Management
		//------------------------------
		//	@param	CoverOpen
		//------------------------------
		public virtual void  SetCoverOpen(bool bCoverOpen)
		{
			// Boolean flags are stored without a value check; the lock only serialises the write
			// with the other setters.
			lock (this)
			{
				m_bCoverOpen = bCoverOpen;
			}
		}
		
		//------------------------------
		//  Get Management Property(Paper)
		//------------------------------
		//	@return	Paper
		//------------------------------
		public virtual bool GetPaperFeed()
		{
			return m_bPaperFeed;
		}
		
		//------------------------------
		//  Property(Paper)  Set Management
		//------------------------------
		//	@param	Paper
		//------------------------------
		public virtual void  SetPaperFeed(bool bPaperFeed)
		{
			lock (this)
			{
				m_bPaperFeed = bPaperFeed;
			}
		}
		
		//------------------------------
		// (Get Management of PaperState
		//------------------------------
		//	@param	Station
		//	@return	PaperState
		//------------------------------
		public virtual int GetPaperState(int iStation)
		{
			// The 0 is never returned: each valid station overwrites it, and any other station
			// throws first.
			int iRetPaperState = 0;

			// Station codes are 0 for receipt, 1 for slip and 2 for journal; any other code throws
			// 1003.
			switch (iStation)
			{
				case 2: //Journal
					iRetPaperState = m_iJrnPaperState;
					break;
				
				case 0: //Receipt
					iRetPaperState = m_iRecPaperState;
					break;
				
				case 1: //Slip
					iRetPaperState = m_iSlpPaperState;
					break;
				
				default: 
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1003);
				
			}
			return iRetPaperState;
		}
		
		//------------------------------
		//  PaperState Set Management
		//------------------------------
		//	@param	Station
		//	@param	PaperState
		//------------------------------
		public virtual void  SetPaperState(int iStation, int iPaperState)
		{
			lock (this)
			{
				// The value is checked before the station, so a call that is wrong in both throws
				// 1004, not 1003. Only 0, 1 and 2 (OK, near end, empty) pass; per-station codes
				// such as MIVOLIX_EX_REC_EMPTY (203) are rejected.
				if ((PrinterStateConst.PTR_STATE_PAPER_OK != iPaperState) && (PrinterStateConst.PTR_STATE_PAPER_NEAR_END != iPaperState) && (PrinterStateConst.PTR_STATE_PAPER_EMPTY != iPaperState))
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
				}
				switch (iStation)
				{
					case 2: //Journal
						m_iJrnPaperState = iPaperState;
						break;
					
					case 0: //Receipt
						m_iRecPaperState = iPaperState;
						break;
					
					case 1: //Slip
						m_iSlpPaperState = iPaperState;
						break;
					
					default: 
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1003);
					
				}
			}
		}
		
		//------------------------------
		//  SlipSelect Get Management
		//------------------------------
		//	@return	SlipSelect
		//------------------------------
		public virtual int GetSlipSelect()
		{
			return m_iSlipSelect;
		}
		
		//------------------------------
		// SlipSelect Set Management
		//------------------------------
		//	@param	SlipSelect
		//------------------------------
		public virtual void  SetSlipSelect(int iSlipSelect)
		{
			lock (this)
			{
				// -1 skips the switch and is stored as is, which lets a caller set the mode back
				// to unknown.
				if (iSlipSelect != PrinterStateConst.PTR_STATE_UNKNOWN_MODE)
				{
					switch (iSlipSelect)
					{
						
						case PrinterStateConst.PTR_STATE_UNSELECTED_MODE: 
						case PrinterStateConst.PTR_STATE_ANOTHER_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_WAIT_INSERTION_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_INSERTED_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_LOADING_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_SELECTED_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_EJECT_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_WAITING_REMOVAL_MODE: 
						case PrinterStateConst.PTR_STATE_SLIP_CHANGING_SIDE_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_WAIT_INSERTION_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_INSERTED_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_SELECTED_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_VALIDATE_PRINT_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_EJECT_MODE: 
						case PrinterStateConst.PTR_STATE_MICR_WAITING_REMOVAL_MODE: 
						case PrinterStateConst.PTR_STATE_CHECK_WAIT_INSERTION_MODE: 
						case PrinterStateConst.PTR_STATE_CHECK_INSERTED_MODE: 
						case PrinterStateConst.PTR_STATE_CHECK_SELECTED_MODE: 
						case PrinterStateConst.PTR_STATE_CHECK_WAITING_REMOVAL_MODE: 
							//ok.
							break;
						
						// Any mode not listed throws 1004. This includes
						// PTR_STATE_MICR_INITIALIZE_MODE (1122), PTR_STATE_CHECK_PRESCAN_MODE
						// (1133) and PTR_STATE_CHECK_EJECT_MODE (1134).
						default: 
							throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
						
					}
				}
				
				// Reached only for -1 or one of the listed modes.
				m_iSlipSelect = iSlipSelect;
			}
		}
		
		//------------------------------
		// PowerSupplyState Get Management
		//------------------------------
		//	@return	PowerSupplyState
		//------------------------------
		public virtual int GetPowerSupplyState()
		{
			return m_iPowerSupplyState;
		}
		
		//------------------------------
		//  PowerSupplyState Set Management
		//------------------------------
		//	@param	PowerSupplyState
		//------------------------------
		public virtual void  SetPowerSupplyState(int iPowerSupplyState)
		{
			lock (this)
			{
				// Only 1015 (AC) or 1016 (battery) is accepted.
				if ((PrinterStateConst.PTR_STATE_POWER_SUPPLY_AC != iPowerSupplyState) && (PrinterStateConst.PTR_STATE_POWER_SUPPLY_BATTERY != iPowerSupplyState))
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
				}
				m_iPowerSupplyState = iPowerSupplyState;
			}
		}
		
		//------------------------------
		// PowerState Get Management for Battery
		//------------------------------
		//	@return	PowerState
		//------------------------------
		public virtual int GetBatteryState()
		{
			return m_iBatteryState;
		}
		
		//------------------------------
		//  PowerState Set Mangement for Battery
		//------------------------------
		//	@param	PowerState
		//------------------------------
		public virtual void  SetBatteryState(int iBatteryState)
		{
			lock (this)
			{
				// Stored without any check, unlike the other int setters, so any int is kept.
				m_iBatteryState = iBatteryState;
			}
		}
		
		
		//------------------------------
		//  OfflineExecute Get Management
		//------------------------------
		//	@return	OfflineExecute
		//------------------------------
		public virtual bool GetOfflineExecute()
		{
			return m_bOfflineExecute;
		}
		
		//------------------------------
		//  OfflineExecute Set Management
		//------------------------------
		//	@param	OfflineExecute
		//------------------------------
		public virtual void  SetOfflineExecute(bool bOfflineExecute)
		{
			lock (this)
			{
				m_bOfflineExecute = bOfflineExecute;
			}
		}
		
		//------------------------------
		//  Receipt State Offline Get Management
		//------------------------------
		//	@return	Receipt State Offline
		//------------------------------
		public virtual bool GetRecOffline()
		{
			return m_bRecOffline;
		}
		
		//------------------------------
		//  Receipt State Offline Set Management
		//------------------------------
		//	@param	Receipt State Offline
		//------------------------------
		public virtual void  SetRecOffline(bool bRecOffline)
		{
			lock (this)
			{
				m_bRecOffline = bRecOffline;
			}
		}
		
		//------------------------------
		//  Slip State Offline Get Management
		//------------------------------
		//	@return	Slip State Offline
		//------------------------------
		public virtual bool GetSlpOffline()
		{
			return m_bSlpOffline;
		}
		
		//------------------------------
		//  Slip State Offline Set Management
		//------------------------------
		//	@param	Slip State Offline
		//------------------------------
		public virtual void  SetSlpOffline(bool bSlpOffline)
		{
			lock (this)
			{
				m_bSlpOffline = bSlpOffline;
			}
		}
		
		//-----------------------------------------------------------------------
		// Same as Equals (object) method in PrinterStateProperty Structure
		//-----------------------------------------------------------------------
		//	@param	objTarget	object of a handling target
		//	@return	Same judging results
		//-----------------------------------------------------------------------
		public override bool Equals(Object objTarget)
		{
			// The base two-argument Equals is told to skip PaperState, and the three stations are
			// then compared one by one through GetPaperState.
			System.String[] ignoreMembers = new System.String[]{"PaperState"};	//not to be compared
			bool bRet = Equals(objTarget, ignoreMembers);

			try
			{
				if (bRet == true)
				{
					// Runs only when the base compare matched. If objTarget is not a
					// PrinterStatePropStruct, the cast throws and the catch returns false; when
					// the base compare already gave false, that result is returned without the
					// cast.
					if (GetPaperState(2) != ((PrinterStatePropStruct) objTarget).GetPaperState(2))
					{
						return false;
					}
					if (GetPaperState(0) != ((PrinterStatePropStruct) objTarget).GetPaperState(0))
					{
						return false;
					}
					if (GetPaperState(1) != ((PrinterStatePropStruct) objTarget).GetPaperState(1))
					{
						return false;
					}
				}
			}
			catch (Exception e)
			{
				return false;
			}
			return bRet;
		}

		public  override int GetHashCode()
		{
			return base.GetHashCode();
		}

		//----------------------------------------------------
		// Same as clone method in  PrinterStateProperty Structure
		//----------------------------------------------------
		//	@return	instance duplicate
		//----------------------------------------------------
		public override  System.Object Clone()
		{
			// MemberwiseClone copies every field, paper states included, into a new object with
			// its own lock. The journal, receipt and slip paper states are then written again
			// through SetPaperState; an IllegalParameterException at that step is swallowed and
			// the copy is returned as it stands.
			object psPropStruct = MemberwiseClone();
			try
			{
				((PrinterStatePropStruct) psPropStruct).SetPaperState(2, GetPaperState(2));
				((PrinterStatePropStruct) psPropStruct).SetPaperState(0, GetPaperState(0));
				((PrinterStatePropStruct) psPropStruct).SetPaperState(1, GetPaperState(1));
			}
			catch (IllegalParameterException e)
			{
				//no processing.
			}
			// The copy is returned typed as object, so callers cast it back to
			// PrinterStatePropStruct.
			return psPropStruct;
		}
	}
}
