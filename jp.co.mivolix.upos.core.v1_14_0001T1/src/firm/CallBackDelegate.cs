// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/firm/NotifyProgress_and_ProcessEnd.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
	/// <summary>
	/// Handling of communication from the process of updating the device
	/// </summary>
	public delegate void CallBackDelegate(int progress);
}
