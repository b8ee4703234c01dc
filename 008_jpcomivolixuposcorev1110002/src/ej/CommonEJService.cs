namespace jp.co.mivolix.upos.core.v1_11_0002.ej
{
	/// <summary>
	/// The electronic journal service base that EJProperties keeps and hands to EJState as the journal's
	/// access to its service. Core v1_11_0002 names it but holds no copy; written from its callers: only the
	/// service access they reach through it.
	/// </summary>
	public abstract class CommonEJService : AccessToEJService
	{
		public abstract int GetTransmitType();
		public abstract long GetTransmitTimeout();
		public abstract int GetOutputBufferSize();
		public abstract int GetMaxProcessingSize();
		public abstract long GetMaxFileSize();
		public abstract long GetMaxMarkerFileSize();
		public abstract long GetMaxQueryFileSize();
		public abstract void GetHeaderVeriSpecifics(out string strLogicalName, out string strDeviceName, out string strPortname, out string strDirectory);
		public abstract void FireOposEvent(object EventToService, object source);
		public abstract EJProperties GetEJProperties();
		public abstract void SetBinaryWriteRunnerToQueue();
		public abstract void SetStatisticsPrintData(jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct statPrintStruct);
		public abstract void SetSizeDummyDataToSend(int SizeToSend);
		public abstract void SetCommonState(int iState);
		public abstract bool Suspended { get; }
		public abstract void ConfirmCondition();
		public abstract Microsoft.PointOfService.PosControlException CreateUPOSException(jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException objPSE);
		public abstract string GetCompatibleDevice();
	}
}
