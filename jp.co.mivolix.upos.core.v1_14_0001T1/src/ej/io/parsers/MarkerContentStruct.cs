/*
 * Holds one marker entry as its name, log number and position; ContentParser writes it as
 * name:log:position, and MarkerIO keys entries by name and rejects a new entry whose log number
 * and position fall before the last one added.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers
{
	/// <summary>
	/// One marker entry: its name, log number and position.
	/// </summary>
	public class MarkerContentStruct
	{
		protected String	m_MarkerName="";
		protected int					m_LogNumber;
		protected long					m_MarkerPosition;

		public MarkerContentStruct()
		{}

		public virtual void SetMarkerName(String markerName)
		{
			m_MarkerName=markerName;
		}
		public virtual String GetMarkerName()
		{
			return m_MarkerName;
		}
		public virtual void SetLogNumber(int logNumber)
		{
			m_LogNumber=logNumber;
		}
		public virtual int GetLogNumber()
		{
			return m_LogNumber;
		}
		public virtual void SetMarkerPosition(long markerPosition)
		{
			m_MarkerPosition=markerPosition;
		}
		public virtual long GetMarkerPosition()
		{
			return m_MarkerPosition;
		}
	}
}
