namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd {
	/// <summary> <p>Abstract base class for Sync/Async methods</p>
	/// </summary>
	/// <since> Common-V1.0.0
	/// </since>
	public abstract class OutputRunner : CommonRunner {
		/// <since> Common-V1.0.0</since>
		protected OutputRunner() : base() {
		}
	}
}
