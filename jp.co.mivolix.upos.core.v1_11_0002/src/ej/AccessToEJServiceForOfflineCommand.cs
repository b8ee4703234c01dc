namespace jp.co.mivolix.upos.core.v1_11_0002.ej
{	
	/// <summary>  
	///  Provide an interface to access service classes from EJ class for use where 
	/// the offline telescope 
	/// </summary>
	public interface AccessToEJServiceForOfflineCommand : AccessToEJService
	{
		/* *************************************************** */
		// Method declaration
		/* *************************************************** */
		void CancelError();
	}
}
