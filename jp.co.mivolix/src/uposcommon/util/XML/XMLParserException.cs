namespace jp.co.mivolix.uposcommon.util.XML
{
	using System;

	/// <summary>
	/// Thrown by XMLParser when a device XML file cannot be read or parsed, or when the device
	/// asked for is not described in the parsed files.
	/// </summary>
	public class XMLParserException : Exception
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strMessage">Error description</param>
		public XMLParserException(string strMessage) : base(strMessage)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strMessage">Error description</param>
		/// <param name="objInner">The exception that caused this one</param>
		public XMLParserException(string strMessage, Exception objInner) : base(strMessage, objInner)
		{
		}
	}
}
