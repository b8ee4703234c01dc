using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers
{
	/// <summary>@~English
	/// A class that maintains binary data information.
	/// </summary>
	/// <remarks>@~English
	/// This class is a subclass of the CommonHeaderStruct class to handle
	/// binary data.
	/// </remarks>
	public class BinaryHeaderStruct:CommonHeaderStruct
	{
		/// <summary>@~English
		/// Configure the associated file area to the header information.
		/// </summary>
		/// <remarks>@~English
		/// This method does not check for the existence of the configured path or file.</remarks>
		public virtual void  SetRelationFile(System.String filename)
		{
			// A null argument is stored as given and replaces the empty default.
			m_RelationFile = filename;
		}

		/// <summary>@~English
		/// Retrieve the associated file area from the header information.
		/// </summary>
		public virtual System.String GetRelationFile()
		{
			return m_RelationFile;
		}

		/// <summary>@~English
		/// Configure the log number to the header information.
		/// </summary>
		/// <remarks>@~English
		/// This method does not check for the existence of the configured log number.</remarks>
		public virtual void  SetLogNumber(int number)
		{
			// Any int is kept, including zero or negative values; zero is also the value before
			// this is called.
			m_logNumber = number;
		}

		/// <summary>@~English
		///  Retrieve the log number from the header information.
		/// </summary>
		public virtual int GetLogNumber()
		{
			return m_logNumber;
		}

		/// <summary>@~English
		/// Configure last transaction to the header information.
		/// </summary>
		/// <remarks>@~English
		/// This method does not check for the existence of the configured transaction.
		/// </remarks>
		public virtual void  SetLastTransaction(long lastTransaction)
		{
			m_lastTransaction = lastTransaction;
		}

		/// <summary>@~English
		/// Retrieve the last transaction from the header information.
		/// </summary>
		public virtual long GetLastTransaction()
		{
			return m_lastTransaction;
		}

		/// <summary>@~English
		/// Configure the first transaction to the header information.
		/// </summary>
		/// <remarks>@~English
		/// This method does not check for the existence of the configured transaction.
		/// </remarks>
		public virtual void  SetFirstTransaction(int firstTransaction)
		{
			m_firstTransaction = firstTransaction;
		}

		/// <summary>@~English
		/// Retrieve the first transaction from the header information.
		/// </summary>
		public virtual long GetFirstTransaction()
		{
			return m_firstTransaction;
		}

		protected System.String m_RelationFile = "";

		/// <summary>@~English
		/// log number
		/// </summary>
		protected int m_logNumber;

		/// <summary>@~English
		/// last transaction
		/// </summary>
		protected long m_lastTransaction;

		/// <summary>@~English
		/// first transaction
		/// </summary>
		protected int m_firstTransaction;
	}
}
