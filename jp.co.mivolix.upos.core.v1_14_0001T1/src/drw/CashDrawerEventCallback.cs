// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/drw/CashDrawerEventCallback.cs).
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
	/// <summary>
	/// 親クラスからイベントを上げるために必要なインターフェースイベント	
	/// </summary>
/// <remarks>
/// CashDrawerEventCallback
/// To fire events from the child class to the parent class, this module implements the necessary functions (as an interface).
/// This interface is to be implemented in the calling class, and is to be released on the called side in the end.
/// </remarks>
public interface CashDrawerEventCallback
    {
        /// <summary>
		/// Issues status updates event to the CDrw service.
		/// </summary>
        void FireCashDrawerStatusUpdate(StatusUpdateEventArgs objEvent);
	}
}
