namespace jp.co.mivolix.upos.drw
{
    using Microsoft.PointOfService;

    /// <summary>
    /// Interface for event firing function provided by requester. 
    /// </summary>
    public interface CashDrawerEventCallback
    {
        /// <summary>
        /// The StatusUpdateEvent fires out the OPOS object.  
        /// </summary>
        /// <param name="objEvent">StatusUpdateEventArgs</param>
        void FireCashDrawerStatusUpdate(StatusUpdateEventArgs objEvent);
    }
}
