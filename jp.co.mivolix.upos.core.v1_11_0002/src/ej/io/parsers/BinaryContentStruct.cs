/*
 * Stores a print command, an error image size and a table of statistic counts keyed by ID. A
 * transaction length is kept in step with the command and the statistics. It is recomputed
 * whenever either of them changes.
 */
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers
{
	public class BinaryContentStruct
	{
		public BinaryContentStruct()
		{
			m_objStatistics = new Hashtable();
		}

		public int GetTransactionLength()
		{
			return m_TransactionLength;
		}
		
		public virtual int GetCommandDataLength()
		{
			return m_CommandDataLength;
		}
		
		/// <summary>
		/// The error image size is stored separately and is not part of the transaction length.
		/// </summary>
		public virtual void SetErrorImageSize(int length)
		{
			m_ErrorImageDataSize = length;
		}
		
		public virtual int GetErrorImageSize()
		{
			return m_ErrorImageDataSize;
		}
		
		public virtual void SetPrintCommand(byte[] command)
		{
			m_abyCommand = command;
			// The command length must be updated before the transaction length, because the
			// transaction length reads it.
			CalculateCommandLength();
			CalculateTransactionLength();
		}
		
		public virtual byte[] GetPrintCommand()
		{
			return m_abyCommand;
		}
		
		public virtual void AddStatistics(int StatID, int count)
		{
			// Hashtable.Add throws on a StatID that is already present, so each ID can be added
			// once only.
			m_objStatistics.Add(StatID, count);
			CalculateTransactionLength();
		}
		
		public virtual Hashtable GetStatistics()
		{
			return m_objStatistics;
		}
		
		protected virtual void CalculateTransactionLength()
		{
			// The length is 12 plus the command bytes plus 5 per statistic. For example, a
			// 100-byte command with 2 statistics gives 12 + 100 + 10 = 122.
			m_TransactionLength = 12  + m_CommandDataLength + m_objStatistics.Count * 5;
		}
		
		protected virtual void CalculateCommandLength()
		{
			if (m_abyCommand != null)
			{
				m_CommandDataLength = m_abyCommand.Length;
			}
			else
			{
				m_CommandDataLength = 0;
			}
		}
		
		protected int m_TransactionLength;
		protected int m_CommandDataLength;
		protected int m_ErrorImageDataSize;
		protected byte[] m_abyCommand;
		protected Hashtable m_objStatistics;
	}
}
