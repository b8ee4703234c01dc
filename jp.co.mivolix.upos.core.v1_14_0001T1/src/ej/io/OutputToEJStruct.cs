using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io
{
	/// <summary>
	/// One print transaction queued for the EJ writer thread: the printer command bytes, the
	/// statistics of that print and the size of the dummy data at the head of the command.
	/// </summary>
	public class OutputToEJStruct
	{
		protected StatisticsPrintStruct m_objStatisticsPrintStruct;
		protected byte[] m_abyPrintCommand;
		protected int m_iDummyDataSize;

		public OutputToEJStruct(StatisticsPrintStruct objStatisticsPrintStruct, byte[] abyPrintCommand, int iDummyDataSize)
		{
			m_objStatisticsPrintStruct = objStatisticsPrintStruct;
			m_abyPrintCommand = abyPrintCommand;
			m_iDummyDataSize = iDummyDataSize;
		}

		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			return m_objStatisticsPrintStruct;
		}

		public virtual byte[] GetPrintCommand()
		{
			return m_abyPrintCommand;
		}

		public virtual int GetDummyDataSize()
		{
			return m_iDummyDataSize;
		}
	}
}
