namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// The character width index the UTF-8 print classes read: uconv_index_tm[c] counts the half-width
	/// characters up to and including c, so uconv_index_tm[c] == uconv_index_tm[c - 1] marks c as a
	/// full-width character. Full width are the East Asian Width classes W and F (EastAsianWidthTableConst).
	/// </summary>
	public class PrinterCommandConst
	{
		public static readonly int[] uconv_index_tm = CreateIndex();

		private static int[] CreateIndex()
		{
			int[] aiIndex = new int[0x10000];
			int iCount = 0;
			for (int i = 0; i < aiIndex.Length; i++)
			{
				long lWidthClass = EastAsianWidthTableConst.EAST_ASIAN_WIDTH_TABLE[i, 1];
				if (lWidthClass != 4 && lWidthClass != 5)
				{
					iCount++;
				}
				aiIndex[i] = iCount;
			}
			return aiIndex;
		}
	}
}
