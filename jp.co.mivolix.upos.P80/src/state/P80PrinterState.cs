using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1;

namespace jp.co.mivolix.upos.P80.pntr.state
{
	/// <summary>
	/// <para>It is a class that controls the state of TM-P80 printer.</para>
	/// </summary>
	public class P80PrinterState : CommonPrinterState
	{
		// =========================================================
		//	Private,Internal,Protected,Public variabl(Sta)
		// =========================================================
		/// <summary>
		/// Power OFF 
		/// </summary>
		protected volatile Boolean m_bPowerOFFResponse = false;

		// =========================================================
		//	Method description(Sta)
		// =========================================================

		#region Preservation actual instructions

		/// <summary>
		/// Preservation actual instructions
		/// </summary>
		/// <param name="abyData">Actual instructions 4bytes</param>
		protected override void AnalizeBatteryStatus(Byte[] abyData)
		{
			if ((abyData.Length < 4) || (abyData[0] != 55))
			{
				throw new IllegalParameterException(1004, "abyData");
			}

			bool	bPower = false;
			bool	bBattery = false;

			// []The battery status conversion
			int	iPowerSupplyState = 0;
			int	iBatteryState = 0;
			switch (abyData[2])
			{
				// AC place
				case 48:
					iPowerSupplyState = 1015;
					iBatteryState = 1021;
					break;

				// Battery place
				case 49:
					iPowerSupplyState = 1016;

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

			// []PowerSource and Battery status storing of ASB
			if (m_PrinterStatePropStruct.GetPowerSupplyState() != iPowerSupplyState)
			{
				bPower = true;
			}

			if (m_PrinterStatePropStruct.GetBatteryState() != iBatteryState)
			{
				bBattery = true;
			}

			// []Set The Property structure
			try
			{
				m_PrinterStatePropStruct.SetPowerSupplyState(iPowerSupplyState);
				m_PrinterStatePropStruct.SetBatteryState(iBatteryState);
			}
			catch (IllegalParameterException e)
			{
				throw e;
			}

			// []Update The POS for. NET CLASS state
			NotifyBatteryState(bPower, bBattery, null);
		}

		/// <summary>
		/// <para>The conversion of Battery status corresponding to BatteryMode 1 。</para>
		/// </summary>
		/// <param name="byData">Status information of Battery</param>
		/// <returns>POS for.NET Battery status</returns>
		protected virtual int ConvertBatteryStatusForBatteryMode1(Byte byData)
		{
			int iBatteryStatus = 0;
			switch (byData)
			{
				case (byte)'6':
					iBatteryStatus = 0;
					break;

				case (byte)'5':
					iBatteryStatus = 1210;
					break;

				case (byte)'4':
					iBatteryStatus = 1017;
					break;

				case (byte)'3':
					iBatteryStatus = 1211;
					break;

				case (byte)'2':
					iBatteryStatus = 1212;
					break;

				case (byte)'1':
					iBatteryStatus = 1018;
					break;

				case (byte)'0':
					iBatteryStatus = 1019;
					break;

				default:
					break;
			}

			return iBatteryStatus;
		}

		/// <summary>
		/// <para>The conversion of Battery status corresponding to BatteryMode 2 。</para>
		/// </summary>
		/// <param name="byData">Status information of Battery</param>
		/// <returns>POS for.NET Battery status</returns>
		protected virtual int ConvertBatteryStatusForBatteryMode2(Byte byData)
		{
			int iBatteryStatus = 0;
			switch (byData)
			{
				case (byte)'6':
					iBatteryStatus = 0;
					break;

				case (byte)'5':
					iBatteryStatus = 1017;
					break;

				case (byte)'4':
					iBatteryStatus = 1211;
					break;

				case (byte)'3':
					iBatteryStatus = 1212;
					break;

				case (byte)'2':
					iBatteryStatus = 1018;
					break;

				case (byte)'1':
					iBatteryStatus = 1019;
					break;

				case (byte)'0':
					iBatteryStatus = 1019;
					break;

				default:
					break;
			}

			return iBatteryStatus;
		}

		#endregion

		#region Status check

		/// <summary>
		/// <para>It may not print in a state corresponding to this function independent of the station and it inspects whether there is any problem.</para>
		/// </summary>
		/// <param name="iStation">Action station</param>
		protected override void ConfirmOfflineIndependentStation(int iStation)
		{
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
			{
				if ((m_bPowerOFFResponse))
				{
					throw new PrinterStateException(
					2002,
					"The power supply of the device is off.");
				}
			}

			// Common Status check
			base.ConfirmOfflineIndependentStation(iStation);
		}

		#endregion

		#region Preservation actual instructions

		/// <summary>
		/// <para>Power of the device is preserved.</para>
		/// </summary>
		/// <param name="iPower">Power of the device</param>
		public override void AnalyzePowerState(int iPower)
		{
			lock (this)
			{
				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
				{
					// Power report 2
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

		#endregion
	}
}
