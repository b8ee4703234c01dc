namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{

/// <summary>
/// Holds the printer status properties. Setters lock on the instance and reject values outside
/// their accepted set with IllegalParameterException, which leaves the previous value in place.
/// Getters read without taking the lock.
/// </summary>
public class PrinterStatePropStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
{
	//*************************************************************************
	//	Member:

	private int m_iPowerState;

	private int m_iErrorState;

	private bool m_bCoverOpen;

	private bool m_bPaperFeed;

	private int m_iJrnPaperState;

	private int m_iBatteryState;

	private int m_iRecPaperState;

	private int m_iSlpPaperState;

	private bool m_bOfflineExecute;

	private bool m_bRecOffline;

	private bool m_bSlpOffline;

	/// <summary>
	/// -1 is accepted by SetSlipSelect alongside the listed codes, so this default is a valid
	/// value.
	/// </summary>
	private int m_iSlipSelect=-1;

	/// <summary>
	/// Starts at one of the two values SetPowerSupplyState accepts.
	/// </summary>
	private int m_iPowerSupplyState=1015;

	// Added from core v1_14_0001T1's copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/PrinterStatePropStruct.cs):
	// the paper taken sensor status that the printer state (CommonPrinterState, taken over from there) sets.
	private int m_iPaerTakenSensorStatus = - 1;

	public virtual void  SetPaerTakenSensorStatus(int iStatus)
	{
		m_iPaerTakenSensorStatus = iStatus;
	}

	//*************************************************************************
	//	Constructor:

	//-------------------------------------------------------------------------
	public PrinterStatePropStruct()
	{
	}

	/// <summary>
	/// Get PowerState value.
	/// </summary>
	/// <since>1.8</since>
	public virtual int GetPowerState()
	{
		return m_iPowerState;
	}

	//-------------------------------------------------------------------------
	public virtual void SetPowerState(int iPowerState)
	{
		lock(this)
		{
			// Only these six values are stored. Any other value throws 1004 and keeps the old
			// state.
			switch(iPowerState)
			{
                case 0:
                case 1:
                case 2001:
                case 2002:
                case 2003:
                case 2004:
                    m_iPowerState = iPowerState;
                    break;
                default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
			}
		}
	}

	/// <summary>
	/// Get ErrorState value.
	/// </summary>
	/// <since>1.8</since>
	public virtual int GetErrorState()
	{
		return m_iErrorState;
	}

	//-------------------------------------------------------------------------
	public virtual void SetErrorState(int iErrorState)
	{
		lock(this)
		{
			switch(iErrorState)
			{
                case 0:
                case 5001:
                case 5002:
                case 5003:
                case 5004:
                    m_iErrorState = iErrorState;
                    break;
                default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
			}
		}
	}

	/// <summary>
	/// Get CoverOpen value.
	/// </summary>
	/// <since>1.8</since>
	public virtual bool GetCoverOpen()
	{
		return m_bCoverOpen;
	}

	//-------------------------------------------------------------------------
	public virtual void SetCoverOpen(bool bCoverOpen)
	{
		lock(this)
		{
			m_bCoverOpen = bCoverOpen;
		}
	}

	/// <summary>
	/// Get PaperFeed value.
	/// </summary>
	/// <since>1.8</since>
	public virtual bool GetPaperFeed()
	{
		return m_bPaperFeed;
	}

	//-------------------------------------------------------------------------
	public virtual void SetPaperFeed(bool bPaperFeed)
	{
		lock(this)
		{
			m_bPaperFeed = bPaperFeed;
		}
	}

	/// <summary>
	/// Get PaperState value.
	/// </summary>
	/// <since>1.8</since>
	public virtual int GetPaperState(int iStation)
	{
		// Station numbers are 0 receipt, 1 slip and 2 journal. Any other station throws 1003.
		int iPaperState=0;
		switch(iStation)
		{
		case 2 :	// Journal
			iPaperState = m_iJrnPaperState;
			break;
		case 0 :	// Receipt
			iPaperState = m_iRecPaperState;
			break;
		case 1 :	// Slip
			iPaperState = m_iSlpPaperState;
			break;
		default:
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(1003);
		}
		return iPaperState;
	}

	/// <summary>
	/// Set PaperState value.
	/// </summary>
	/// <since>1.8</since>
	public virtual void SetPaperState(int iStation, int iPaperState)
	{
		lock(this)
		{
			// The value is checked before the station, so a bad value with a bad station throws
			// 1004, not 1003.
			switch(iPaperState)
			{
			case 0:
			case 1:
			case 2:
				switch(iStation)
				{
				case 2 :	// Journal
					m_iJrnPaperState = iPaperState;
					break;
				case 0 :	// Receipt
					m_iRecPaperState = iPaperState;
					break;
				case 1 :	// Slip
					m_iSlpPaperState = iPaperState;
					break;
				default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(1003);
				}
				break;
			default:
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
			}
		}
    }

	#region default implementation
	/// <summary>
	/// Gets the current setting of slip paper.
	/// </summary>
	/// <since>1.8</since>
	public virtual int GetSlipSelect()
	{
		return m_iSlipSelect;
	}

	/// <summary>
	/// Set SlipSelect value.
	/// </summary>
	/// <since>1.8</since>
	public virtual void SetSlipSelect(int iSlipSelect)
	{
		lock(this)
		{
			// The whole check runs before the assignment below, so a rejected code never reaches
			// the field.
			switch(iSlipSelect)
			{
            case 1100:
            case 1101:
            case 1110:
            case 1111:
            case 1112:
            case 1113:
            case 1114:
            case 1115:
            case 1116:
            case 1120:
            case 1121:
            case 1123:
            case 1124:
            case 1125:
            case 1126:
            case 1130:
            case 1131:
            case 1132:
            case 1135:
            case -1:
				break;
            default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
			}

			m_iSlipSelect = iSlipSelect;
		}
	}
	/// <summary>
	/// Get PowerSupplyState value.
	/// </summary>
	/// <since>1.8</since>
	public virtual int GetPowerSupplyState()
	{
		return m_iPowerSupplyState;
	}

	/// <summary>
	/// Set PowerSupplyState value.
	/// </summary>
	/// <since>1.8</since>
	public virtual void SetPowerSupplyState(int iPowerSupplyState)
	{
		lock(this)
		{
			switch(iPowerSupplyState)
			{
            case 1015:
            case 1016:
				m_iPowerSupplyState = iPowerSupplyState;
				break;
            default:
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004);
			}
		}
	}
	/// <summary>
	/// Gets the status of remaining battery voltage of battery-powered printer.
	/// </summary>
	/// <since>1.8</since>
	public virtual int GetBatteryState()
	{
		return m_iBatteryState;
	}

	//-------------------------------------------------------------------------
	public virtual void SetBatteryState(int iBatteryState)
	{
		lock(this)
		{
			// Unlike the other int setters, any value is stored without a range check.
			m_iBatteryState = iBatteryState;
		}
	}

	/// <summary>
	/// Get OfflineExecute value.
	/// </summary>
	/// <since>1.8</since>
	public virtual bool GetOfflineExecute()
	{
		return m_bOfflineExecute;
	}

	//-------------------------------------------------------------------------
	public virtual void SetOfflineExecute(bool bOfflineExecute)
	{
		lock(this)
		{
			m_bOfflineExecute = bOfflineExecute;
		}
	}

	/// <since>1.8</since>
	public virtual bool GetRecOffline()
	{
        return m_bRecOffline;
	}
	/// <since>1.8</since>
	public virtual void SetRecOffline(bool bRecOffline)
	{
		lock(this)
		{
            m_bRecOffline = bRecOffline;
		}
    }
	/// <since>1.8</since>
	public virtual bool GetSlpOffline()
	{
        return m_bSlpOffline;
	}
	/// <since>1.8</since>
	public virtual void SetSlpOffline(bool bSlpOffline)
	{
		lock(this)
		{
            m_bSlpOffline = bSlpOffline;
		}
	}
	#endregion

	//-------------------------------------------------------------------------
	public override bool Equals(object objTarget)
	{
		// The base comparison excludes PaperState because it is read per station; the three
		// stations are compared one by one below.
		bool bEquals = base.Equals(objTarget, new string[] {"PaperState"});
		// If objTarget is not a PrinterStatePropStruct, the casts throw and the catch turns that
		// into false.
		try
		{
			//	Check whether value of the "PaperState" property is the same.

			if (bEquals)
			{
				//	JournalPaperState
				if (GetPaperState(2) != ((PrinterStatePropStruct)objTarget).GetPaperState(2))
				{
					return false;
				}

				//	ReceiptPaperState
				if (GetPaperState(0) != ((PrinterStatePropStruct)objTarget).GetPaperState(0))
				{
					return false;
				}

				//	SlipPaperState
				if (GetPaperState(1) != ((PrinterStatePropStruct)objTarget).GetPaperState(1))
				{
					return false;
				}
			}
		}
		catch (System.Exception)
		{
			return false;
		}
		return bEquals;
	}

	//-------------------------------------------------------------------------
	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	//-------------------------------------------------------------------------
	public override System.Object Clone()
	{
		PrinterStatePropStruct copiedObject = (PrinterStatePropStruct)base.MemberwiseClone();
		try
		{
			// The setters only ever store 0 to 2 and the stations are fixed, so the exception
			// below is not expected; it is swallowed and the copy is still returned.
			copiedObject.SetPaperState(2, GetPaperState(2));
			copiedObject.SetPaperState(0, GetPaperState(0));
			copiedObject.SetPaperState(1, GetPaperState(1));
		}
		catch(jp.co.mivolix.uposcommon.IllegalParameterException )
		{
		}

		return copiedObject;
	}
}
}
