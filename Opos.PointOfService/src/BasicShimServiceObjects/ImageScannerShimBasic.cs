using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;
using System;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// ShimBasic control object implementation for ImageScanner device type.
    /// </summary>
    public abstract class ImageScannerShimBasic : ImageScannerBasic
    {
        /// <summary>
        /// Sealed entry points validate and then hand off to the protected hooks a driver must
        /// implement. Each hook gets one comma-separated string. The checks always run in the same
        /// order: device state, then CapStatisticsReporting, then CapUpdateStatistics on calls that
        /// change counters, then the arguments. So a device in the wrong state reports that before
        /// a bad argument is looked at.
        /// </summary>
        public ImageScannerShimBasic()
            : base()
        {
        }

        /// <summary>
        /// This method is called when the OPOS CompareFirmwareVersion method is called.
        /// </summary>
        /// <param name="firmwareFileName">the full path name of the file containing the firmware to compare with the current device firmware.</param>
        /// <returns>Returns a value indicating whether the firmware in the file is older, newer, or the same as the current device firmware.</returns>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // Starts at 0, so a hook that never writes the value returns the CompareFirmwareResult
            // member whose numeric value is 0.
            int nResult = 0;
            // This method checks nothing itself. State and capability are tested in the virtual
            // overload, so an override that does not call base skips those checks.
            CompareFirmwareVersion(firmwareFileName, ref nResult);
            // The enum cast accepts any int, so the hook must store a defined
            // CompareFirmwareResult value.
            return (CompareFirmwareResult)nResult;
        }
        /// <summary>
        /// This method is called when the OPOS CompareFirmwareVersion method is called.
        /// </summary>
        /// <param name="firmwareFileName">the full path name of the file containing the firmware to compare with the current device firmware.</param>
        /// <param name="result">Returns a value indicating whether the firmware in the file is older, newer, or the same as the current device firmware.</param>
        protected virtual void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            // State is tested before the capability, so the device must be claimed and enabled
            // before an unsupported comparison is reported. When both tests pass, the base writes
            // nothing to result.
            VerifyState(true, true);

            if (!CapCompareFirmwareVersion)
            {
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
            }
        }

        /// <summary>
        /// This method performs the OPOS DirectIO method on this OPOS device.
        /// </summary>
        /// <param name="command">A value that signifies the device-dependent command that should be executed.</param>
        /// <param name="data">The integer value to be passed to the POS for Windows BaseServiceObject.DirectIO(int, int, object) method.</param>
        /// <param name="obj">The object value to be passed to the POS for Windows BaseServiceObject.DirectIO(int, int, object) method.</param>
        /// <returns>An object containing the data returned by the POS for Windows BaseServiceObject.DirectIO(int, int, object) method.</returns>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // No state check is made here. data and obj reach the hook by reference, and whatever
            // it writes into them is returned in DirectIOData.
            DirectIO(command, ref data, ref obj);
            DirectIOData result = new DirectIOData(data, obj);
            return result;
        }
        /// <summary>
        /// This method is called when the OPOS DirectIO method is called.
        /// </summary>
        /// <param name="command">A value that signifies the device-dependent command that should be executed.</param>
        /// <param name="data">Contains the integer value to be passed to the POS for Windows BaseServiceObject.DirectIO(int, int, object) method.</param>
        /// <param name="obj">Contains the object value to be passed to the POS for Windows BaseServiceObject.DirectIO(int, int, object) method.</param>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// This method is called when the OPOS ResetStatistic method is called.
        /// </summary>
        /// <param name="statistic">The statistic that should be reset.</param>
        public sealed override void ResetStatistic(string statistic)
        {
            // Resetting changes counters, so it needs both CapStatisticsReporting and
            // CapUpdateStatistics.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // An empty name is not rejected. It reaches the hook as "", which is the same text
            // ResetStatistics() sends to mean every statistic.
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            ResetStatistics(statistic);
        }

        /// <summary>
        /// This method is called when the OPOS ResetStatistics method is called.
        /// </summary>
        /// <param name="statistics">The statistics that should be reset.</param>
        protected abstract void ResetStatistics(string statistics);

        /// <summary>
        /// This method is called when the OPOS ResetStatistics method is called.
        /// </summary>
        public sealed override void ResetStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // "" asks for all statistics; the category overload sends the same text for
            // StatisticCategories.All.
            ResetStatistics("");
        }

        /// <summary>
        /// This method is called when the OPOS ResetStatistics method is called.
        /// </summary>
        /// <param name="statistics">A value that indicates whether the statistics to be reset should be UPOS-defined statistics, or manufacturer-defined statistics, or all statistics.</param>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            string statisticsStr = "";
            // Categories become name prefixes for the hook: All gives "", Manufacturer gives "M_",
            // Upos gives "U_". Any other enum value is rejected here and never reaches the hook.
            switch (statistics)
            {
                case StatisticCategories.All:
                    statisticsStr = "";
                    break;
                case StatisticCategories.Manufacturer:
                    statisticsStr = "M_";
                    break;
                case StatisticCategories.Upos:
                    statisticsStr = "U_";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            ResetStatistics(statisticsStr);
        }

        /// <summary>
        /// This method is called when the OPOS ResetStatistics method is called.
        /// </summary>
        /// <param name="statistics">The statistics that should be reset.</param>
        public sealed override void ResetStatistics(string[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // An empty array is refused because joining no names yields "", which the hook would
            // take as a request for all statistics.
            if (statistics == null || statistics.Length == 0)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // check for null strings in the statistics array
            if ((Array.IndexOf(statistics, null)) != -1)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            string statisticsStr = "";
            // {"A", "B"} becomes "A,B". Order is kept, and duplicates are passed on unchanged.
            statisticsStr = string.Join(",", statistics);
            ResetStatistics(statisticsStr);
        }

        /// <summary>
        /// This method is called when the OPOS RetrieveStatistic method is called.
        /// </summary>
        /// <param name="statistic">Which statistic to be returned.</param>
        /// <returns>Contains the specified statistic and its accumulated value.</returns>
        public sealed override string RetrieveStatistic(string statistic)
        {
            VerifyState(true, true);
            // Reading needs only CapStatisticsReporting; no retrieve path checks
            // CapUpdateStatistics.
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // One variable carries the request in and the hook's answer out. If the hook leaves it
            // alone, the requested name itself is returned.
            RetrieveStatistics(ref statistic);
            return statistic;
        }

        /// <summary>
        /// This method is called when the OPOS RetrieveStatistic method is called.
        /// </summary>
        /// <param name="statistics">Contains the specified statistic and its accumulated value.</param>
        protected abstract void RetrieveStatistics(ref string statistics);

        /// <summary>
        /// This method is called when the OPOS RetrieveStatistics method is called.
        /// </summary>
        /// <returns>Contains the specified statistic and its accumulated value.</returns>
        public sealed override string RetrieveStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            // "" asks the hook for every statistic.
            string statisticsStr = "";
            RetrieveStatistics(ref statisticsStr);
            return statisticsStr;
        }

        /// <summary>
        /// This method is called when the OPOS RetrieveStatistics method is called.
        /// </summary>
        /// <param name="statistics">A value that indicates whether the statistics to be retrieved should be UPOS-defined statistics, or manufacturer-defined statistics, or all statistics.</param>
        /// <returns>Contains the specified statistics and their accumulated values.</returns>
        public sealed override string RetrieveStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            string statisticsStr = "";
            // Same prefix mapping as the reset overload: "", "M_" or "U_".
            switch (statistics)
            {
                case StatisticCategories.All:
                    statisticsStr = "";
                    break;
                case StatisticCategories.Manufacturer:
                    statisticsStr = "M_";
                    break;
                case StatisticCategories.Upos:
                    statisticsStr = "U_";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            RetrieveStatistics(ref statisticsStr);
            return statisticsStr;
        }

        /// <summary>
        /// This method is called when the OPOS RetrieveStatistics method is called.
        /// </summary>
        /// <param name="statistics">The statistics that should be retrieved.</param>
        /// <returns>Contains the specified statistics and their accumulated values.</returns>
        public sealed override string RetrieveStatistics(string[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            // Zero names would join to "" and silently widen the request to all statistics.
            if (statistics == null || statistics.Length == 0)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            //check for null strings in the statistics array
            if ((Array.IndexOf(statistics, null)) != -1)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            string statisticsStr = "";
            // {"A", "B"} is sent as "A,B", and the hook's reply replaces it.
            statisticsStr = string.Join(",", statistics);
            RetrieveStatistics(ref statisticsStr);
            return statisticsStr;
        }

        /// <summary>
        /// This method is called when the OPOS UpdateStatistics method is called.
        /// </summary>
        /// <param name="name">The statistic to update.</param>
        /// <param name="value">The value to add to the existing cumulative value.</param>
        public sealed override void UpdateStatistic(string name, object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // Both parts are required; an empty name is still accepted.
            if (name == null || value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // ("A", 5) gives "A=5". The value is formatted by its own ToString.
            string statisticsStr = name + "=" + value.ToString();
            UpdateStatistics(statisticsStr);
        }

        /// <summary>
        /// This method is called when the OPOS UpdateStatistics method is called.
        /// </summary>
        /// <param name="statistics">Where statistics to be updated is a comma-delimited string of Name="Value" statistics pairs.</param>
        protected abstract void UpdateStatistics(string statistics);

        /// <summary>
        /// This method is called when the OPOS UpdateStatistics method is called.
        /// </summary>
        /// <param name="statistics">The statistics to be updated.</param>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            if (statistics == null || statistics.Length == 0)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            string statisticsStr = "";
            // One slot per input element. All slots are filled, because any bad entry throws
            // before the join.
            string[] stat = new string[statistics.Length];
            int statisticCount = 0;
            foreach (Statistic s in statistics)
            {
                // Every entry is checked before the hook runs, so one bad entry means nothing is
                // updated.
                if (s == null || s.Name == null || s.Value == null)
                {
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                }
                else
                {
                    stat[statisticCount++] = s.Name + "=" + s.Value.ToString();
                }
            }
            // {("A", 1), ("B", 2)} gives "A=1,B=2".
            statisticsStr = string.Join(",", stat);
            UpdateStatistics(statisticsStr);
        }

        /// <summary>
        /// This method is called when the OPOS UpdateStatistics method is called.
        /// </summary>
        /// <param name="statistics">A value that indicates whether the statistics to be updated should be UPOS-defined statistics, or manufacturer-defined statistics, or all statistics.</param>
        /// <param name="value">The value to add to the existing cumulative value.</param>
        public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            string statisticsStr = "";
            // Unlike reset and retrieve, the prefix here carries its own "=". Manufacturer with
            // value 3 gives "M_=3", and All with 3 gives "=3".
            switch (statistics)
            {
                case StatisticCategories.All:
                    statisticsStr = "=";
                    break;
                case StatisticCategories.Manufacturer:
                    statisticsStr = "M_=";
                    break;
                case StatisticCategories.Upos:
                    statisticsStr = "U_=";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // Tested after the category, so an unknown category is reported first; both cases
            // throw ErrorCode.Illegal.
            if (value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            statisticsStr += value.ToString();
            UpdateStatistics(statisticsStr);
        }
    }
}
