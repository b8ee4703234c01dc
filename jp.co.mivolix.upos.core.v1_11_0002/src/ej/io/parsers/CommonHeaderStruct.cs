using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers
{
	/// <summary>@~English
	/// Class that maintains common information of the EJReaderHeader.
	/// </summary>
	/// <remarks>@~English
	/// for binary data or text data.
	/// </remarks>
	public abstract class CommonHeaderStruct
	{
		/// <summary>
		/// Any value is stored as given, including null, which replaces the empty default; later
		/// Get calls then return null.
		/// </summary>
		public void SetFileName(System.String filename)
		{
			m_FileName = filename;
		}

		public System.String GetFileName()
		{
			return m_FileName;
		}

		public void SetDeviceName(System.String name)
		{
			m_DeviceName = name;
		}

		public System.String GetDeviceName()
		{
			return m_DeviceName;
		}

		public void SetPortName(System.String name)
		{
			m_PortName = name;
		}

		public System.String GetPortName()
		{
			return m_PortName;
		}

		/// <summary>
		/// These fields start empty rather than null, so a header read before any Set call gives
		/// empty strings.
		/// </summary>
		protected System.String m_FileName = "";
		protected System.String m_DeviceName = "";
		protected System.String m_PortName = "";
	}
}
