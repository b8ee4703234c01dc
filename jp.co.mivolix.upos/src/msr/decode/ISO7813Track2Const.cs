namespace jp.co.mivolix.upos.msr.decode
{
	/// <summary> This class holds some constants appearing in the ISO 7813 Track 2 data.
	/// Please, refer to ISO 7813 standard document for further details.
	///
	/// </summary>
	public class ISO7813Track2Const
	{
		/// <summary>
		/// A Track 2 string longer than 40 characters exceeds this limit.
		/// </summary>
		public const int MAX_LENGTH = 40;
		/// <summary>
		/// This separator ends the account number field; the expiration date follows it.
		/// </summary>
		public const string ACCOUNTNUMBER_TOKEN = "=";

		public const int EXPIRATION_DATE_LENGTH = 4;

		//length of the service code field
		public const int SERVICE_CODE_LENGTH = 3;

	}
}
