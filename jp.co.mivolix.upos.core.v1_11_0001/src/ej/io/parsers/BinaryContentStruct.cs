namespace jp.co.mivolix.upos.core.v1_11_0001.ej.io.parsers {
	using System.Collections;
	
	/// <summary>
	/// Holds one journal transaction's print bytes and statistics and keeps the derived lengths
	/// current on every change.
	/// </summary>
	public class BinaryContentStruct {
		protected
		int m_TransactionLength;
		/// <summary>Print data length</summary>
		protected
		int m_CommandDataLength;
		/// <summary>Descriptor + Header size</summary>
		protected
		int m_ErrorImageDataSize;
		/// <summary>Print command</summary>
		protected
		byte[] m_abyCommand;
		/// <summary>Statistic message</summary>
		protected
		Hashtable m_objStatistics;

		/// <summary>Constructor</summary>
		public BinaryContentStruct() {
			// Created here so statistics can be added and counted before any print command is set.
			m_objStatistics = new Hashtable();
		}

		/// <summary>Return the size of the binary content within this object.</summary>
		/// 
		/// <returns>The output data length of this transaction.</returns>
		public
		int
		GetTransactionLength() {
			return m_TransactionLength;
		}

		/// <summary>Return the size of the print command data; 0 when no print command is set.</summary>
		/// 
		/// <returns>Print command data length.</returns>
		public virtual
		int
		GetCommandDataLength() {
			return m_CommandDataLength;
		}

		/// <summary>Set the size of the Descriptor + of Header.</summary>
		/// 
		/// <param name="length">The size of the Descriptor + Header</param>
		public virtual
		void
		SetErrorImageSize(int length) {
			m_ErrorImageDataSize = length;
		}

		/// <summary>Return the Descriptor + the size of Header.</summary>
		/// 
		/// <returns>The size of the Descriptor + Header</returns>
		public virtual
		int
		GetErrorImageSize() {
			return m_ErrorImageDataSize;
		}

		/// <summary>Set the print command data.</summary>
		/// 
		/// <param name="command">print command data</param>
		public virtual
		void
		SetPrintCommand(byte[] command) {
			// The array is stored by reference, so later edits by the caller are not reflected in
			// the cached lengths.
			m_abyCommand = command;
			// Command length must be refreshed before the total, which reads it.
			CalculateCommandLength();
			CalculateTransactionLength();
		}

		/// <summary>Return the print command data.</summary>
		/// 
		/// <returns>print command data</returns>
		public virtual
		byte[]
		GetPrintCommand() {
			return (m_abyCommand);
		}

		/// <summary>Add statistics value to the print command data.</summary>
		/// 
		/// <param name="StatID">statistics ID</param>
		/// <param name="count">statistics value</param>
		public virtual
		void
		AddStatistics(int StatID, int count) {
			// Hashtable.Add throws on a duplicate StatID, leaving the total unchanged.
			m_objStatistics.Add(StatID, count);
			CalculateTransactionLength();
		}

		/// <summary>Return statistics value to the print command data.</summary>
		/// 
		/// <returns>statistics value</returns>
		public virtual
		Hashtable
		GetStatistics() {
			return m_objStatistics;
		}

		/// <summary>Recalculate all the various data length.</summary>
		protected virtual
		void
		CalculateTransactionLength() {
			// Fixed 12-byte part plus command bytes plus 5 bytes per statistic; e.g. 100 command
			// bytes and 2 statistics give 12+100+10=122.
			m_TransactionLength =  12 + m_CommandDataLength + (m_objStatistics.Count * 5);
		}

		/// <summary>Recalculate command byte array length.</summary>
		protected virtual
		void
		CalculateCommandLength() {
			// A null command counts as zero bytes, so clearing the command is allowed.
			if (m_abyCommand != null) {
				m_CommandDataLength = m_abyCommand.Length;
			} else {
				m_CommandDataLength = 0;
			}
		}
	}
}
