using System;

namespace jp.co.mivolix.upos.msr.decode
{
	/// <summary>
	/// This is a constant class for management of ISO7813 Track 1.
	/// </summary>
	/// <remarks>
	/// 
	/// </remarks>
	public class ISO7813Track1Const
	{
		/// <summary>
		///  Format Type Code of Discretionary Data in Track 1(A)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const Char FORMAT_TYPE_A = 'A';

		/// <summary>
		///  Format Type Code of Discretionary Data in Track 1(B)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const Char FORMAT_TYPE_B = 'B';

		/// <summary>
		/// Number of character of Track 1(A)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const int MAX_LENGTH = 79;

		/// <summary>
		/// Account Number delimiter character for Track 1(B)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const String ACCOUNTNUMBER_TOKEN = "^";

		/// <summary>
		/// Service Code delimiter character for Track 1(B)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const String SECONDFIELD_TOKEN = "^";

		/// <summary>
		/// Surname delimiter character for Track 1(A),(B)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const String SURNAME_TOKEN = "/";

		/// <summary>
		/// FirstName delimiter character for Track 1(A),(B)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const String FIRSTNAME_TOKEN = " ";

		/// <summary>
		/// Middle Initial delimiter character for Track 1(A),(B)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const String MIDDLE_INITIAL_TOKEN = ".";

		/// <summary>
		///  Character number of an Expiration Date for Track 1(B)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const int EXPIRATION_DATE_LENGTH = 4;

		/// <summary>
		/// Character number of an Service Code for Track 1(B)
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public const int SERVICE_CODE_LENGTH = 3;
	}
}
