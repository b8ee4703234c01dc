namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	/// <summary>
	/// The barcode's vertical position in a united image (UnitedBarCodeImage). Values: the plain numbers core
	/// v1_14_0001T1's UnitedBarCodeImage tests at the same places (1 above, 2 centre, 4 below).
	/// </summary>
	public enum EN_CHAR_POSITION
	{
		UPPER = 1,
		CENTER = 2,
		LOWER = 4
	}
}
