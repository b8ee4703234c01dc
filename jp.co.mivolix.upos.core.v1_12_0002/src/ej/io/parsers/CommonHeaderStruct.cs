// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/io/parsers/CommonHeaderStruct.cs).
using System;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers
{	
	/// <summary>
	/// This can be wrapper class for all the struct's created within the
	/// EJ operations.
	/// </summary>
	public abstract class CommonHeaderStruct
	{
		/// <summary>
		/// Fields default to "" so assembled headers never contain "null".
		/// </summary>
		protected String m_FileName="";
		protected String m_DeviceName="";
		protected String m_PortName="";

        protected CommonHeaderStruct():base()
        {
        }
		public void SetFileName(String filename)
		{
			m_FileName=filename;
		}
		public String GetFileName()
		{
			return m_FileName;
		}
		public void SetDeviceName(String name)
		{
			m_DeviceName=name;
		}
		public String GetDeviceName()
		{
			return m_DeviceName;
		}
		public void SetPortName(String name)
		{
			m_PortName=name;
		}
		public String GetPortName()
		{
			return m_PortName;
		}
    }
}
