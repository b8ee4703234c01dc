// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/ej/cmd/InputRunner.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
	/// <summary>
	/// Runner whose work can be reversed when Run fails.
	/// </summary>
	public abstract class InputRunner:CommonRunner
	{
		/// <summary>
		/// Undo the actions executed in Run()
		/// </summary>
		public abstract void Undo();
	}
}
