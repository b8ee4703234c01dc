namespace jp.co.mivolix.upos.keylock
{

	/// <summary>
	/// KeylockServiceConst
	/// </summary>
	public class KeylockServiceConst
	{

		/// <summary>
		/// A value of not finding a key board
		/// </summary>
		public const int KEYPOSITION_NOT_FOUND = -1;

	}
}
