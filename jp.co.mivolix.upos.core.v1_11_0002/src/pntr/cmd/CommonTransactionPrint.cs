using System;
using System.IO;
using System.Collections;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.stat;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	/// <summary>
	/// This is a class to process common transaction print.
	/// </summary>
	public class CommonTransactionPrint : BaseTransactionPrint
	{
		/// <summary>
		/// This is a setting for starting transaction print.
		/// </summary>
		protected BasePrinterSetting m_objStartPrinterSetting = null;

		/// <summary>
		/// This is a setting for buffering transaction print.
		/// </summary>
		protected BasePrinterSetting m_objBufferingPrinterSetting = null;

		/// <summary>
		/// This is a structure for statistics.
		/// </summary>
		protected StatisticsPrintStruct m_objPrintStruct = null;

		/// <summary>
		/// This is a structure for buffering.
		/// </summary>
		protected ArrayList m_vBufferedData = new ArrayList(0);

		/// <summary>
		/// This is a transaction mode.
		/// </summary>
		protected int m_iTransactionMode = PrinterConst.PTR_TP_NORMAL;
		
		/// <summary>
		/// This is a default constructor.
		/// </summary>
		public CommonTransactionPrint()
		{
			// Nothing is done.
		}

		#region Set / Get the printer setting

		/// <summary>
		/// This method gets print data which has buffered.
		/// </summary>
		/// <returns>print data which has buffered</returns>
		public virtual byte[] GetData()
		{
			byte[] bytecommand = null;

			// An empty buffer yields a zero-length array rather than null, so callers can send the
			// result without a null check.
			if (m_vBufferedData.Count == 0)
			{
				return new byte[0];
			}
			
			MemoryStream ms = new MemoryStream();
			ms.Flush();

			// Chunks are joined in the order they were appended, which is the order the printer
			// receives them.
			for (int i = 0; i < m_vBufferedData.Count; i++)
			{
				bytecommand    = ((byte[])m_vBufferedData[i]);
				ms.Write(bytecommand, 0, bytecommand.Length);
			}

			//Byte array destructing are not performed since infrequent.
			return ms.ToArray();
		}
		
		/// <summary>
		/// This method gets buffering printer setting.
		/// </summary>
		/// <returns>the printer setting</returns>
		public virtual BasePrinterSetting GetPrintSetting()
		{
			return m_objBufferingPrinterSetting;
		}

		/// <summary>
		/// This method sets buffering printer setting.
		/// </summary>
		/// <param name="objPrintSetting">the printer setting</param>
		public virtual void SetPrintSetting(BasePrinterSetting objPrintSetting)
		{
			// The image size already counted in the old buffering setting is carried into the new
			// one, so replacing the setting mid-transaction keeps the running total.
			if (m_objBufferingPrinterSetting != null && objPrintSetting != null)
			{
				int size = m_objBufferingPrinterSetting.GetTransmitImageSize();
				objPrintSetting.IncrementTransmitImageSize(size);
			}

			m_objBufferingPrinterSetting = objPrintSetting;
		}

		/// <summary>
		/// This method gets printer setting.
		/// </summary>
		/// <returns>the printer setting</returns>
		public virtual BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}

		/// <summary>
		/// This method sets printer setting.
		/// </summary>
		/// <param name= "objPrinterSetting">the printer setting</param>
		public virtual void SetStartSetting(BasePrinterSetting objPrinterSetting)
		{
			m_objStartPrinterSetting = objPrinterSetting;
		}
		#endregion

		#region Set / Get the mode
		/// <summary>
		/// This method gets transaction mode.
		/// </summary>
		/// <returns>transaction mode</returns>
		public virtual int GetMode()
		{
			return m_iTransactionMode;
		}

		/// <summary>
		/// This method sets transaction mode.
		/// </summary>
		/// <param name="iMode">transaction mode</param>
		public virtual void SetMode(int iMode)
		{
			switch (iMode)
			{
				case PrinterConst.PTR_TP_TRANSACTION:
				case PrinterConst.PTR_TP_NORMAL:
					// The mode cannot change while data is buffered; setting the same mode again
					// is allowed even with data present.
					if (m_iTransactionMode != iMode && m_vBufferedData.Count != 0)
					{
						throw new PrinterCommandException(-1, "CommonTransactionPrint:setMode");
					}
					m_iTransactionMode = iMode;
					break;
				// Any value other than the two transaction modes is rejected and leaves the
				// current mode unchanged.
				default:
					throw new IllegalParameterException(1004, "CommonTransactionPrint");
			}
		}
		#endregion

		#region Set / Get the statistics
		/// <summary>
		/// This method gets the print data structure.
		/// </summary>
		/// <returns>the print data structure</returns>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			StatisticsPrintStruct objPrintStruct = null;
			if (m_objPrintStruct == null) 
			{
				objPrintStruct = null;
			}
			else
			{
				// The caller gets a copy and the live counters are reset, so each call reports
				// only what was counted since the previous call.
				objPrintStruct = (StatisticsPrintStruct)m_objPrintStruct.Clone();
				m_objPrintStruct.ResetCountData();
			}
			
			return objPrintStruct;
		}
		#endregion

		#region addData / flushData / updateData
		/// <summary>
		/// This method buffers the received data.
		/// </summary>
		/// <param name= "abyCommandData">buffer indication</param>
		public virtual void AppendData(byte[] abyCommandData)
		{
			// Null and empty chunks are dropped so they never add to the buffer count that blocks
			// a mode change.
			if ((abyCommandData == null) || (abyCommandData.Length == 0))
			{
				return;
			}

			m_vBufferedData.Add(abyCommandData);		
		}
		

		/// <summary>
		/// This method deletes printer setting which has buffered.
		/// </summary>
		public virtual void FlushData()
		{
			m_vBufferedData.Clear();			
			if (m_objPrintStruct != null)
			{
				m_objPrintStruct.ResetCountData();
			}
		}
		
		/// <summary>
		/// This method updates data printed about char, line, print count and etc.
		/// </summary>
		/// <param name= "objPrintStruct">the print data structure</param>
		public virtual void IncrementPrintData(StatisticsPrintStruct objPrintStruct)
		{
			if (objPrintStruct == null)
			{
				return;
			}

			// The first structure is cloned so later changes by the caller do not reach the stored
			// counters.
			if (m_objPrintStruct == null)
			{
				m_objPrintStruct = (StatisticsPrintStruct)objPrintStruct.Clone();
				return;
			}

			// Each counter is passed to the stored structure's setter; how a value combines with
			// the stored one is decided by those setters.
			m_objPrintStruct.SetCharPrintedCount(objPrintStruct.GetCharPrintedCount());
			m_objPrintStruct.SetLinePrintedCount(objPrintStruct.GetLinePrintedCount());
			m_objPrintStruct.SetLineFeedCount(objPrintStruct.GetLineFeedCount());
			m_objPrintStruct.SetRecPaperCutCount(objPrintStruct.GetRecPaperCutCount());
			m_objPrintStruct.SetBarCodePrintedCount(objPrintStruct.GetBarCodePrintedCount());
			m_objPrintStruct.SetStampFireCount(objPrintStruct.GetStampFireCount());
		}
		#endregion
	}
}
