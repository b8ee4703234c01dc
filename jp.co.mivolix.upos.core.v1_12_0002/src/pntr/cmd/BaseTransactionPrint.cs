// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/cmd/BaseTransactionPrint.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
    /// <summary>
    /// トランザクション印字
    /// </summary>
    public interface BaseTransactionPrint
    {
        /// <summary>
        /// Returns the bytes gathered by AppendData during the transaction.
        /// </summary>
        byte[] GetData();
        jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting GetPrintSetting();
        void SetPrintSetting(jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting objPrintSetting);
        jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting GetStartSetting();
        void SetStartSetting(jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting objPrinterSetting);
        int GetMode();
        void SetMode(int iMode);
        jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct GetStatisticsPrintStruct();
        /// <summary>
        /// Adds ready-built command bytes; no conversion happens here.
        /// </summary>
        void AppendData(byte[] abCommandData);
        void FlushData();
        void IncrementPrintData(jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct objPrintStruct);
    }
}
