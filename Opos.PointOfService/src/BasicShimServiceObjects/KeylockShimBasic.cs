using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;
using System;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// ShimBasic control object implementation for Keylock device type.
    /// </summary>
    public abstract class KeylockShimBasic : KeylockBasic
    {
        /// <summary>
        /// Public overrides are sealed; they validate and then call protected hooks with one
        /// comma-separated string. Unlike the scanner and dispenser shims, every VerifyState here
        /// passes false as its first argument. Keylock is a sharable device, so a claim is not
        /// required, but it must still be enabled.
        /// </summary>
        public KeylockShimBasic()
            : base()
        {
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
            // No state check is made; the hook's writes to data and obj come back in DirectIOData.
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
            // The first argument is false, so this needs an enabled device but not a claim. The
            // capability checks follow.
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // An empty name passes and reaches the hook as "", the all-statistics request.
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
            // Enabled is required, claimed is not.
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // "" stands for every statistic.
            ResetStatistics("");
        }

        /// <summary>
        /// This method is called when the OPOS ResetStatistics method is called.
        /// </summary>
        /// <param name="statistics">A value that indicates whether the statistics to be reset should be UPOS-defined statistics, or manufacturer-defined statistics, or all statistics.</param>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            string statisticsStr = "";
            // Prefix mapping for the hook: All gives "", Manufacturer gives "M_", Upos gives "U_".
            // Other enum values throw.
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
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // An empty array would join to "" and widen the reset to all statistics.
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
            // {"A", "B"} becomes "A,B", with order and duplicates kept.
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
            // Needs an enabled device and CapStatisticsReporting only.
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // The same variable carries the name in and the result out. An untouched variable
            // echoes the name.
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
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            // "" requests all statistics.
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
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            string statisticsStr = "";
            // Same prefixes as reset: "", "M_", "U_".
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
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            // Zero names would join to "" and mean all statistics.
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
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // Both are required; an empty name is accepted.
            if (name == null || value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // ("A", 5) gives "A=5".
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
            VerifyState(false, true);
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
            // One slot per element, all filled, because a bad entry throws first.
            string[] stat = new string[statistics.Length];
            int statisticCount = 0;
            foreach (Statistic s in statistics)
            {
                // Validation finishes before the hook runs, so no partial update happens.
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
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            string statisticsStr = "";
            // The prefix carries the "=". Manufacturer with 4 gives "M_=4", and All with 4 gives
            // "=4".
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
            // Tested after the category, so an unknown category is reported first.
            if (value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            statisticsStr += value.ToString();
            UpdateStatistics(statisticsStr);
        }

        /// <summary>
        /// This method is called when the OPOS CompareFirmwareVersion method is called.
        /// </summary>
        /// <param name="firmwareFileName">the full path name of the file containing the firmware to compare with the current device firmware.</param>
        /// <returns>Returns a value indicating whether the firmware in the file is older, newer, or the same as the current device firmware.</returns>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // A hook that never writes the value yields the CompareFirmwareResult member whose
            // numeric value is 0.
            int nResult = 0;
            // Checks run only in the virtual overload; an override that skips base skips them.
            CompareFirmwareVersion(firmwareFileName, ref nResult);
            // The cast does not validate, so the hook must store a defined CompareFirmwareResult
            // value.
            return (CompareFirmwareResult)nResult;
        }
        /// <summary>
        /// This method is called when the OPOS CompareFirmwareVersion method is called.
        /// </summary>
        /// <param name="firmwareFileName">the full path name of the file containing the firmware to compare with the current device firmware.</param>
        /// <param name="result">Returns a value indicating whether the firmware in the file is older, newer, or the same as the current device firmware.</param>
        protected virtual void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            // This is the same enabled-but-not-claimed rule used by the statistics methods. It
            // runs before the capability test, and the base never writes result.
            VerifyState(false, true);

            if (!CapCompareFirmwareVersion)
            {
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
            }
        }
    }
}
