/*
 * Contract for device statistics keyed by a category string. It counts, sets, reads and saves
 * values, and it retrieves, resets and updates through a statistics buffer string. Open takes a
 * data struct, a port, the category list and a save file name. Close ends its use.
 */
namespace jp.co.mivolix.upos.stat
{
    using jp.co.mivolix.pos.comm.v3_0001;

    public interface BaseStatistics
    {
        void Close();
        void CountData(string strCategory, int iStatisticsID, int iValue);
        void CountLockPositionChange(string strCategory, int iKeyPosition);
        string GetStatisticsData(string strCategory, string strSysName);
        /// <summary>
        /// The flag chooses between the start and end of initialization, and it comes with a reset
        /// counter.
        /// </summary>
        void NotifyInitialization(bool bStart, int iResetCounter);
        void Open(StatisticsDataStruct objDataStruct, BasePortControl objPortControl, string[] strCategories, string strSaveFileName);
        string RetrieveStatistics(string strCategory, string statisticsBuffer);
        /// <summary>
        /// Saving takes a category and a release flag.
        /// </summary>
        void SaveStatisticsData(string strCategory, bool bRelease);
        void SetData(string strCategory, int iStatisticsID, string strValue);
        void SetGetDeviceDataFlag(bool bGetDeviceDataFlag);
        void SetPrintData(StatisticsPrintStruct objPrintStruct);
        void ResetStatistics(string strCategory, string statisticsBuffer);
        void UpdateItemProperty(string strCategory, int iStatisticsID, string strItemName, string strValue);
        void UpdateStatistics(string strCategory, string statisticsBuffer);
    }
}
