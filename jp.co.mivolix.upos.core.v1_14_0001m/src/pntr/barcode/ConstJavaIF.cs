namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	/// <summary>
	/// Character codes the MaxiCode mode 2 creator (Maxi2Creator.cs) checks postal code digits against;
	/// written from that caller (the ASCII codes the names give).
	/// </summary>
	public class ConstJavaIF
	{
		public const int JAVA_48 = 48;
		public const int JAVA_57 = 57;
	}
}
