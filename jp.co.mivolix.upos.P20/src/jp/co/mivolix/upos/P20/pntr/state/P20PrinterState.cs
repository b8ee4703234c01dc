using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.P20.pntr.state
{
	/// <summary> This class is the POSPrinter State class for P20.</summary>
	//--------------------------------------------------------------------------
	public class P20PrinterState:CommonPrinterState
	{
		#region Variable
		/// <summary>Stores response to the Power OFF( <c>true</c> : exist <c>false</c> : Not exist).<BR></summary>
		//====================================================================
		/// <remarks> Setting : in AnalyzePowerState <BR>
		/// Reference : in ConfirmOfflineIndependentStation <BR></remarks>
		//==========================================================================
		protected volatile bool m_bPowerOFFResponse;
		#endregion

		/// <summary>This method analyzes the status for Battery mode MODE1 and MODE2 response and notifies it.</summary>
		/// <param name="abyData">The status information which we received from the device.</param>
		/// <exception> jp.co.mivolix.uposcommon.IllegalParameterException Parameter is invalid.</exception>
		//========================================================================
		/// <remarks> The status is notified to Handler.</remarks>
		//=====================================================================================================
		protected override void AnalizeBatteryStatus(byte[] abyData)
		{
			// The reply must hold at least four bytes and start with 0x37, since the power byte at
			// index 2 and the battery byte at index 3 are read below.
			if (abyData.Length < 4 || abyData[0] != 0x37)
			{
				throw new IllegalParameterException(1004, "abyData");
			}

			bool bPowerSupplyChanged = false;
			bool bBatteryChanged = false;

			int iPowerSupplyState = 0;
			int iBatteryState = 0;

			// 0x30 means external power with no battery state to convert. 0x31 means battery
			// power, which is decoded by the current battery mode. Any other byte leaves both
			// states at 0.
			switch (abyData[2])
			{
				case 0x30:
					iPowerSupplyState = 1015;
					iBatteryState = 1021;
					break;
				case 0x31:
					iPowerSupplyState = 1016;

					// Mode 0 and any unknown mode use the MODE1 table, so a bad mode value never
					// leaves the battery state unset.
					switch (m_iBatteryMode)
					{
						case 0:
							iBatteryState = ConvertBatteryStatusForBatteryMode1(abyData[3]);
							break;
						case 1:
							iBatteryState = ConvertBatteryStatusForBatteryMode2(abyData[3]);
							break;
						default:
							iBatteryState = ConvertBatteryStatusForBatteryMode1(abyData[3]);
							break;
					}

					break;
				default:
					break;
			}

			// Change flags are computed before the setters run, because after the setters the
			// stored and new values would always match.
			if (m_PrinterStatePropStruct.GetPowerSupplyState() != iPowerSupplyState)
			{
				bPowerSupplyChanged = true;
			}

			if (m_PrinterStatePropStruct.GetBatteryState() != iBatteryState)
			{
				bBatteryChanged = true;
			}

			try
			{
				m_PrinterStatePropStruct.SetPowerSupplyState(iPowerSupplyState);
				m_PrinterStatePropStruct.SetBatteryState(iBatteryState);
			}
			catch (IllegalParameterException e)
			{
				throw e;
			}

			// Only the flags for states that really changed are passed on, so repeated identical
			// replies raise no duplicate notifications.
			NotifyBatteryState(bPowerSupplyChanged, bBatteryChanged, null);
		}

		/// <summary>This method converts the battery status corresponding to Battery mode MODE1.</summary>
		/// <param name="byData">Battery status (MODE1)</param>
		/// <returns>The status corresponding to battery mode, MODE1<BR>
		/// <c>PNTR_SUE_ENERGY_NORMAL(1017)</c> : It is normal.<BR>
		/// <c>PNTR_SUE_ENERGY_EMPTY(1210)</c> : Battery is discharged.<BR>
		/// <c>PNTR_SUE_ENERGY_NEARFULL(1018)</c> : Nearly full of charge.<BR>
		/// <c>PNTR_SUE_ENERGY_CAUTION(1211)</c> : Caution for battery<BR>
		/// <c>PNTR_SUE_ENERGY_CAUTION2(1212)</c> : Warning for battery<BR>
		/// <c>PNTR_SUE_ENERGY_ERROR(1019)</c> : Error occurred for battery charger device or battery.<BR>
		/// Others : 0<BR></returns>
		//========================================================================
		protected virtual int ConvertBatteryStatusForBatteryMode1(byte byData)
		{
			int iBatteryState = 0;
			// The same byte means different states in the two modes. For example 0x35 is 1210 in
			// MODE1 but 1017 in MODE2, so the mode must match the device setting.
			switch (byData)
			{
				case 0x36:
					iBatteryState = 0;
					break;
				case 0x35:
					iBatteryState = 1210;
					break;
				case 0x34:
					iBatteryState = 1017;
					break;
				case 0x33:
					iBatteryState = 1211;
					break;
				case 0x32:
					iBatteryState = 1212;
					break;
				case 0x31:
					iBatteryState = 1018;
					break;
				case 0x30:
					iBatteryState = 1019;
					break;
			}
			return iBatteryState;
		}

		/// <summary>This method converts the battery status corresponding to battery mode MODE2.</summary>
		/// <param name="byData">Battery status (MODE2)</param>
		/// <returns>The status corresponding to Battery mode, MODE2<BR>
		/// <c>PNTR_SUE_ENERGY_NORMAL(1017)</c> : It is normal.<BR>
		/// <c>PNTR_SUE_ENERGY_CAUTION(1211)</c> : Caution for battery<BR>
		/// <c>PNTR_SUE_ENERGY_CAUTION2(1212)</c> : Warning for battery<BR>
		/// <c>PNTR_SUE_ENERGY_NEARFULL(1018)</c> : Nearly full of charge.<BR>
		/// <c>PNTR_SUE_ENERGY_ERROR(1019)</c> : Error occurred for battery charger device or battery.<BR>
		/// Others : 0<BR></returns>
		//===============================================================
		protected virtual int ConvertBatteryStatusForBatteryMode2(byte byData)
		{
			int iBatteryState = 0;
			// Unlike MODE1, both 0x31 and 0x30 map to 1019, and no byte maps to 1210. Unlisted
			// bytes and 0x36 give 0.
			switch (byData)
			{
				case 0x36:
					iBatteryState = 0;
					break;
				case 0x35:
					iBatteryState = 1017;
					break;
				case 0x34:
					iBatteryState = 1211;
					break;
				case 0x33:
					iBatteryState = 1212;
					break;
				case 0x32:
					iBatteryState = 1018;
					break;
				case 0x31:
					iBatteryState = 1019;
					break;
				case 0x30:
					iBatteryState = 1019;
					break;
			}
			return iBatteryState;
		}

		/// <summary>This method confirms the offline state of the specified station, taking the power-off response into account.</summary>
		/// <param name="iStation">Station to be checked.</param>
		/// <exception cref="PrinterStateException">A printer has some troubles.</exception>
		//==============================================================================
		protected override void ConfirmOfflineIndependentStation(int iStation)
		{
			// A stored power-off response overrides the base offline check, but only when power
			// reporting capability is 1.
			if ((m_PrinterStateCapStruct.GetCapPowerReporting() == 1) && (m_bPowerOFFResponse))
			{
				throw new PrinterStateException(2002, "The power supply of the device is off.");
			}

			base.ConfirmOfflineIndependentStation(iStation);
		}

		/// <summary>This method analyzes power-related status response and notifies it.</summary>
		/// <param name="iPower">POWER status to be notified to OPOS<BR>
		/// <c>OPOS_POWER_OFF(2002)</c> : The device has been turned off.<BR></param>
		//=============================================================
		public override void AnalyzePowerState(int iPower)
		{
			// The lock keeps the power-off flag and the base power state changing together for
			// readers that check both.
			lock (this)
			{
				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
				{
					// The flag is both set and cleared here, so it always tracks the latest power
					// report rather than latching.
					if (iPower == 2002)
					{
						m_bPowerOFFResponse = true;
					}
					else
					{
						m_bPowerOFFResponse = false;
					}
				}

				base.AnalyzePowerState(iPower);
			}
		}
	}
}
