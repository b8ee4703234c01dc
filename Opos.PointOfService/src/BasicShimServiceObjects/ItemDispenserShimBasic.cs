using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;
using System;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// ShimBasic control object implementation for ItemDispenser device type.
    /// </summary>
    public abstract class ItemDispenserShimBasic : ItemDispenserBasic
    {
        /// <summary>
        /// Same layout as the other shims: public overrides are sealed and validate, then call
        /// protected hooks. Dispensing and item counts add two hooks that this class does not check
        /// at all. Statistics checks run state first, capabilities next, arguments last.
        /// </summary>
        public ItemDispenserShimBasic()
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
            // If the hook never writes the value, the CompareFirmwareResult member whose numeric
            // value is 0 is returned.
            int nResult = 0;
            // State and capability checks live in the virtual overload, so an override that does
            // not call base bypasses them.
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
            // The device must be claimed and enabled before CapCompareFirmwareVersion is
            // consulted. The base never writes result.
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
            // No state check is made here; the hook's writes to data and obj are returned in
            // DirectIOData.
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
        /// This method is called when the OPOS DispenseItem method is called.
        /// </summary>
        /// <param name="numItem">Number of items to be dispensed from the slot.</param>
        /// <param name="slotNumber">The specified slot number of the device.</param>
        public sealed override void DispenseItem(int numItem, int slotNumber)
        {
            // No state, capability or range check happens here; numItem and slotNumber go to the
            // hook exactly as received. After the hook returns, numItem is not read again.
            DispenseItem(ref numItem, slotNumber);
        }
        /// <summary>
        /// This method is called when the OPOS DispenseItem method is called.
        /// </summary>
        /// <param name="numItem">Number of items to be dispensed from the slot.</param>
        /// <param name="slotNumber">The specified slot number of the device.</param>
        protected abstract void DispenseItem(ref int numItem, int slotNumber);

        /// <summary>
        /// This method is called when the OPOS ReadItemCount method is called.
        /// </summary>
        /// <param name="slotNumber">The specified slot number of the device.</param>
        /// <returns>the specified slot item count in integer units.</returns>
        public sealed override int ReadItemCount(int slotNumber)
        {
            // Stays 0 if the hook does not write it, so "no value stored" and "slot empty" look
            // the same to the caller.
            int ItemCount = 0;
            // slotNumber is passed on unchecked; any range rule belongs to the hook.
            ReadItemCount(ref ItemCount, slotNumber);
            return ItemCount;
        }
        /// <summary>
        /// This method is called when the OPOS ReadItemCount method is called.
        /// </summary>
        /// <param name="ItemCount">the specified slot item count in integer  units.</param>
        /// <param name="slotNumber">The specified slot number of the device.</param>
        protected abstract void ReadItemCount(ref int ItemCount, int slotNumber);

        /// <summary>
        /// This method is called when the OPOS ResetStatistic method is called.
        /// </summary>
        /// <param name="statistic">The statistic that should be reset.</param>
        public sealed override void ResetStatistic(string statistic)
        {
            // Resetting needs both the reporting and the update capability.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // "" is not refused. It reaches the hook as the same text that ResetStatistics() uses
            // for every statistic.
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

            // The empty string is the request for all statistics.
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
            // Category to hook prefix: All gives "", Manufacturer gives "M_", Upos gives "U_".
            // Other enum values throw instead of being passed on.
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
            // Joining an empty array would produce "", turning the call into a reset of
            // everything.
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
            // {"A", "B"} becomes "A,B", keeping order and duplicates.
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
            // Retrieval checks only CapStatisticsReporting.
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // The name goes in and the hook's reply comes out through the same variable. An
            // untouched variable returns the name itself.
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
            // "" requests every statistic.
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
            // Same prefixes as reset: "", "M_" or "U_".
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
            // Zero names would join to "" and read as all statistics.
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
            // {"A", "B"} is sent as "A,B"; the hook overwrites it with its reply.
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
            // Name and value must both be present; an empty name is still accepted.
            if (name == null || value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // ("A", 5) gives "A=5", formatted by the value's own ToString.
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
            // Sized to the input. Every slot is filled because a bad entry throws first.
            string[] stat = new string[statistics.Length];
            int statisticCount = 0;
            foreach (Statistic s in statistics)
            {
                // All entries are validated before the hook runs, so a single bad one leaves every
                // counter untouched.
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
            // Here the prefix includes "=". Upos with value 2 gives "U_=2", and All with 2 gives
            // "=2".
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
            // Checked after the category switch, so an unknown category wins; both throw
            // ErrorCode.Illegal.
            if (value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            statisticsStr += value.ToString();
            UpdateStatistics(statisticsStr);
        }
    }
}
