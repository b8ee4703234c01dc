// The slip, ink, MICR and check interfaces are written from this core's callers. The other state types
// (BasePrinterState, BaseConfirmState, BaseRollState, StateCallback, ...) are core v1_14_0001T1's.
using System;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// スリップステートの基本インターフェイス
	/// </summary>
	public interface BaseSlipState : BaseRollState
	{
		void SetSelect(int iSelect);
		int GetSelect(int iStation, bool bCallService);
		int GetCheckMode();
		void SetCheckMode(int iCheckMode);
		void SetLastInstance(object objTarget);
		bool IsRemovalSuccess();
		void SetFormControlMode(int iFormControl);
		void ConfirmCondition(int iStation);
	}

	/// <summary>
	/// インクステートの基本インターフェイス
	/// </summary>
	public interface BaseInkState
	{
		void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);
		void SetCoverStatus(bool bCoverStatus);
		PrinterStateInkStruct GetPrinterInkStruct();
		void ConfirmCondition(int iStation);
		void CheckDetailsOfInkASB(int iInkASB, int iStationIndex);
		void AddStateCallback(StateCallback objCallback);
		void AnalyzeInkASB(int iInkASB);
	}

	/// <summary>
	/// MICRステートの基本インターフェイス
	/// </summary>
	public interface BaseMICRState : BaseConfirmState, BaseState_USBSerialCompatible, BaseStateAnalyzer
	{
		int GetMICRSelect();
		void SetMICRSelect(int iMicrSelect);
		void SetFormControlMode(int iFormControl);
		bool GetAsyncOutputStatus();
		bool IsRemovalSuccess();
		void SetClear(bool bSet);
	}

	/// <summary>
	/// One slip step of a printer service whose printer state is a BaseMICRState: the state confirms the form control
	/// (1 begin insertion, 2 end insertion, 3 begin removal, 4 end removal), the step is sent (null: nothing more), and
	/// the slip selection awaited comes within the timeout (-1: forever); a PrinterStateException leaves as the
	/// service's exception creator makes it.
	/// </summary>
	public static class MICRSlipStep
	{
		public static void Run(BasePrinterState objState, int iFormControl, Action objSend, int iAwaited, int iTimeout,
			BaseUPOSExceptionCreator objCreator)
		{
			try
			{
				lock (objState)
				{
					((BaseMICRState)objState).SetFormControlMode(iFormControl);
					objState.ConfirmCondition(1);
				}
				if (objSend == null)
				{
					return;
				}
				objSend();
				long lEnd = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + iTimeout;
				while (objState.GetPrinterPropStruct().GetSlipSelect() != iAwaited)
				{
					objState.ConfirmOffline();
					if (iTimeout != -1 && DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond > lEnd)
					{
						throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout);
					}
					Thread.Sleep(50);
				}
			}
			catch (PrinterStateException e)
			{
				throw objCreator.CreatePosControlException(e, false);
			}
		}
	}

	/// <summary>
	/// チェックステートの基本インターフェイス
	/// </summary>
	public interface BaseCheckState : BaseConfirmState, BaseStateAnalyzer
	{
		int GetCheckSelect();
		void SetCheckSelect(int iCheckSelect);
		int GetCheckMode();
		void SetCheckMode(int iCheckMode);
		void SetFormControlMode(int iFormControl);
		bool IsRemovalSuccess();
	}
}
