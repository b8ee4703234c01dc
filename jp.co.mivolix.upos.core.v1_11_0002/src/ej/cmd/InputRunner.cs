namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd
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
