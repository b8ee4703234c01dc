namespace jp.co.mivolix.upos.core.v1_11_0002.drw
{
	// Event interface class for cash open/close event
	public interface CashDrawerEventCallback
	{
		/// <summary>
		/// Create StatusUpdateEventArgs instance from DrwStatus.
		/// Notify this object to the client service.
		/// </summary>
		/// <param name="objEvent">DrwStatus instance</param>

		void FireCashDrawerStatusUpdate(Microsoft.PointOfService.StatusUpdateEventArgs objEvent);
	}
}
