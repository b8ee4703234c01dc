namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>Result of the native barcode encoders (NativeCodeInfo.Encode*): 0 is success, anything else an error.</summary>
	public enum Error
	{
		OK = 0,
	}
}
