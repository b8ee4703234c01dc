/*
 * Declares a transaction print buffer: command bytes are appended, read back as one array or
 * flushed, alongside start and current printer settings, a mode and print statistics.
 */
namespace jp.co.mivolix.upos.pntr.cmd
{
    using System;
    using jp.co.mivolix.upos.pntr;
    using jp.co.mivolix.upos.pntr.prop;
    using jp.co.mivolix.upos.stat;

    /// <summary>
    /// Interface for TranactionPrint
    /// </summary>
    public interface BaseTransactionPrint
    {
        /// <summary>
        /// Get byte Array
        /// </summary>
        /// <returns>byte Array</returns>
        byte[] GetData();

        BasePrinterSetting GetPrintSetting();

        void SetPrintSetting(BasePrinterSetting objPrintSetting);

        BasePrinterSetting GetStartSetting();

        void SetStartSetting(BasePrinterSetting objPrinterSetting);

        int GetMode();

        void SetMode(int iMode);

        StatisticsPrintStruct GetStatisticsPrintStruct();

        /// <summary>
        /// Appends already-built command bytes; no text conversion is declared here.
        /// </summary>
        void AppendData(byte[] abCommandData);

        void FlushData();

        void IncrementPrintData(StatisticsPrintStruct objPrintStruct);
    }
}
