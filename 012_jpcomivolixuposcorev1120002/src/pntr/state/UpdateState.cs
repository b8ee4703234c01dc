// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/pntr/state/UpdateState.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	/// <summary>
	/// Listener type used by BaseConfirmState. Removal goes through RemoveStateListener with the
	/// same delegate instance.
	/// </summary>
	public delegate void UpdateState(StateEvent objEvent);
}
