/*
 * Holds the log image file header: besides the inherited file, device and port names, it keeps a
 * relation file, a log number and a last transaction, which HeaderParser writes and reads back as
 * prefixed text lines.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers
{
	/// <summary>
	/// Header of the log image file.
	/// </summary>
	public class BinaryHeaderStruct:CommonHeaderStruct
	{
		protected String m_RelationFile="";
		protected int m_logNumber;
		protected long m_lastTransaction;
		protected int m_firstTransaction;
		
		public BinaryHeaderStruct():base()
		{}
		public virtual void SetRelationFile(string filename)
		{
			m_RelationFile=filename;
		}
		public virtual string GetRelationFile()
		{
			return m_RelationFile;
		}
		public virtual void SetLogNumber(int number)
		{
			m_logNumber=number;
		}
		public virtual int GetLogNumber()
		{
			return m_logNumber;
		}
		public virtual void SetLastTransaction(long lastTransaction)
		{
			m_lastTransaction=lastTransaction;
		}
		public virtual long GetLastTransaction()
		{
			return m_lastTransaction;
		}
		/// <summary>
		/// The first transaction is stored as an int and widened to long by its getter;
		/// HeaderParser neither assembles nor parses it.
		/// </summary>
		public virtual void SetFirstTransaction(int firstTransaction)
		{
			m_firstTransaction=firstTransaction;
		}
		public virtual long GetFirstTransaction()
		{
			return m_firstTransaction;
		}
	}
}
