namespace jp.co.mivolix.upos.pntr.init
{
	
	/// <summary> T88IIR Initialization Class.
	/// 
	/// </summary>
	public class T88IIR_Initialization:T88II_Initialization
	{
		
		/// <summary> Contracts</summary>
		public T88IIR_Initialization():base()
		{
		}
	}
}
