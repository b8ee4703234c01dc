using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.PointOfService;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// This is the shim class for the Basic OPOS BillAcceptor.
    /// </summary>    
    public abstract class BillAcceptorShimBasic : Microsoft.PointOfService.BasicServiceObjects.BillAcceptorBasic
    {
        /// <summary>
        /// DirectIO() allows the application to perform vendor specific communications with the device.
        /// </summary>   
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Retrieves a string containing the sets of available cash counts (each count contains the count type and quantity) and whether discrepancies exist.
        /// It returns a discrepancy term if there are currently discrepancies between the cash amounts reported by the device and those reported by the software. 
        /// After cash has been dispensed out of the device, the discrepancy term should always be returned as TRUE until the counts have been adjusted via the 
        /// AdjustCashCounts method. 
        /// </summary>
        /// <param name="cashCounts">
        /// Count of cash.
        /// </param>
        /// <param name="discrepancy">
        /// indicating any discrepancy between the reported cash counts and the device firmware's internal tally of cash.
        /// </param>
        protected abstract void ReadCashCounts(ref string cashCounts, ref bool discrepancy);

        /// <summary>
        /// Resets the values of the statistics counters based on the statistics meta-data that is specified
        /// in a comma-delimited list.
        /// </summary>
        /// <param name="statistics">
        /// The list of statistics to be reset.
        /// </param>
        protected abstract void ResetStatistics(string statistics);

        /// <summary>
        /// Retrieves statistics based on the statistics meta-data that is specified in a comma-delimited list.
        /// </summary>
        /// <param name="statistics">
        /// The list of Statistics to be retrieved (for instance, "http://www.opengroup.org/pos/stats#notes_dispensed_count_by_denomination,
        /// http://www.opengroup.org/pos/stats#item_count").
        /// </param>
        protected abstract void RetrieveStatistics(ref string statistics);

        /// <summary>
        /// Updates the value of one or more statistics counters.
        /// </summary>
        /// <param name="statistics">
        /// The statistics names and values to be set.
        /// </param>
        protected abstract void UpdateStatistics(string statistics);

        /// <summary>
        /// Updates the count of cash that is currently stored in the device.
        /// It is only necessary to include CashCounts in the command that have been adjusted.
        /// Any CashCounts (not part of the command) are assumed to have no changes, and the values are not altered.
        /// If you include a currency type or nominal value in the command that is not already present in the device record,
        /// an error is returned, although the valid CashCounts in the command remain in effect.
        /// It is the application's responsibility to add the nominal values in the command to be equal to the amount of the cash present in the device.
        /// </summary>
        /// <param name="cashCounts">
        /// Cash count that has been adjusted, if any
        /// </param>
        protected abstract void AdjustCashCounts(string cashCounts);

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public BillAcceptorShimBasic()
        {
        }

        /// <summary>
        /// Compares a firmware file to firmware already installed in a device.
        /// </summary>
        /// <param name="firmwareFileName">
        /// File name of the firmware file.
        /// </param>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // Same pattern as the belt shim: the driver writes an integer that is cast to
            // CompareFirmwareResult without range checking.
            int result = 0;
            CompareFirmwareVersion(firmwareFileName, ref result);
            return (CompareFirmwareResult)result;
        }

        /// <summary>
        /// Compares a firmware file to firmware already installed in a device.
        /// </summary>
        /// <param name="firmwareFileName">
        /// File name of the firmware file.
        /// </param>
        /// <param name="result">
        /// The result of the comparison.
        /// </param>
        protected virtual void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            // Drivers overriding this should call the base so these checks happen before any
            // device access.
            VerifyState(true, true);
            if (!CapCompareFirmwareVersion)
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
        }

        /// <summary>
        /// DirectIO() allows the application to perform vendor specific communications with the device.
        /// </summary>   
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // Whatever the driver leaves in data and obj after the call is returned to the
            // application.
            DirectIO(command, ref data, ref obj);
            return new DirectIOData(data, obj);
        }

        /// <summary>
        /// Retrieves a list of the count of cash that is currently present in a device.
        /// </summary>
        /// <returns>
        /// Count of cash.
        /// </returns>
        public sealed override CashCounts ReadCashCounts()
        {
            // Starting from null lets a driver that writes nothing produce an empty result instead
            // of a parse error.
            string cashCounts = null;
            bool discrepancy = false;
            ReadCashCounts(ref cashCounts, ref discrepancy);
            // A null or empty reply yields zero counts but still carries the driver's discrepancy
            // flag.
            if (cashCounts == null || cashCounts.Length == 0)
                return new CashCounts(new CashCount[0], discrepancy);
            // For example: "100:10,500:5;1000:20,5000:3" (coins;bills)
            ArrayList cashCountList = new ArrayList();
            // At most two groups are accepted: first coins, then bills; the group position, not
            // any marker, decides the type.
            string[] cashCountsArray = cashCounts.Split(';');
            // A reply with three or more ';' groups is dropped entirely and yields an empty list,
            // not an error.
            if (cashCountsArray.Length <= 2)
            {
                for (int cashCountsIndex = 0; cashCountsIndex < cashCountsArray.Length; cashCountsIndex++)
                {
                    // An empty first group, e.g. ";1000:20", means no coins while the second group
                    // is still read as bills.
                    if (cashCountsArray[cashCountsIndex] != null && cashCountsArray[cashCountsIndex].Length != 0)
                    {
                        string[] cashCountArray = cashCountsArray[cashCountsIndex].Split(',');
                        for (int cashCountArrayIndex = 0; cashCountArrayIndex < cashCountArray.Length; cashCountArrayIndex++)
                        {
                            if (cashCountArray[cashCountArrayIndex] != null && cashCountArray[cashCountArrayIndex].Length != 0)
                            {
                                // Entries that do not split into exactly two parts are skipped
                                // silently, e.g. "100" or "100:1:2".
                                string[] count = cashCountArray[cashCountArrayIndex].Split(':');
                                if (count.Length == 2)
                                {
                                    // int.Parse throws FormatException or OverflowException on
                                    // non-numeric or out-of-range parts, so one bad number fails
                                    // the whole read. For "100:10;1000:20" this adds Coin(100,10)
                                    // and Bill(1000,20).
                                    cashCountList.Add(new CashCount(cashCountsIndex == 0 ? CashCountType.Coin : CashCountType.Bill, int.Parse(count[0]), int.Parse(count[1])));
                                }
                            }
                        }
                    }
                }
            }
            // Copies the untyped list into the typed array that CashCounts needs, preserving the
            // order in which entries appeared.
            CashCount[] _cashCounts = new CashCount[cashCountList.Count];
            for (int i = 0; i < cashCountList.Count; i++)
                _cashCounts[i] = (CashCount)cashCountList[i];
            return new CashCounts(_cashCounts, discrepancy);
        }

        /// <summary>
        /// Resets the value of the specified statistics counter.
        /// </summary>
        /// <param name="statistic">
        /// The URI identifying the statistics counter to reset (http://www.opengroup.org/pos/stats#notes_dispensed_count_by_denomination).
        /// </param>
        public sealed override void ResetStatistic(string statistic)
        {
            // Same rules as the belt shim: both reporting and updating capability are required to
            // reset.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            // Only null is refused; "" reaches the driver as a reset-all request.
            if (statistic == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            ResetStatistics(statistic);
        }

        /// <summary>
        /// Resets the values of all the statistics counters.
        /// </summary>
        public sealed override void ResetStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            // "" is the all-counters convention the driver must honour.
            ResetStatistics("");
        }

        /// <summary>
        /// Resets the values of all the statistics counters in the defined category.
        /// </summary>
        /// <param name="statistics">
        /// The category of statistics to reset.
        /// </param>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            // Category prefixes: "" for all, "M_" manufacturer, "U_" UnifiedPOS.
            string stats = "";
            switch (statistics)
            {
                case StatisticCategories.All:
                    stats = ""; break;
                case StatisticCategories.Manufacturer:
                    stats = "M_"; break;// Manufacturer
                case StatisticCategories.Upos:
                    stats = "U_"; break;// UnifiedPOS
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            ResetStatistics(stats);
        }

        /// <summary>
        /// Resets the values of all the statistics counters as defined in the list of statistics meta-data.
        /// </summary>
        /// <param name="statistics">
        /// The list of statistics to be reset.
        /// </param>
        public sealed override void ResetStatistics(string[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            // A null or empty array is rejected instead of meaning "all".
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // Rejecting null elements avoids empty entries after joining, such as "a,".
            if (Array.IndexOf(statistics, null) != -1)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            string stats = "";
            // Comma-joined without escaping; names must not contain commas.
            stats = string.Join(",", statistics);
            ResetStatistics(stats);
        }

        /// <summary>
        /// Retrieves the value of the specified statistics counter.
        /// </summary>
        /// <param name="statistic">
        /// URI identifying the statistics counter to be retrieved.
        /// </param>
        /// <returns>
        /// The value of the requested statistics counter.
        /// </returns>
        public sealed override string RetrieveStatistic(string statistic)
        {
            // Only the reporting capability is needed to read statistics.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (statistic == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // The driver replaces the request string with its reply in place.
            RetrieveStatistics(ref statistic);
            return statistic;
        }

        /// <summary>
        /// Retrieves the values of all statistic counters.
        /// </summary>
        /// <returns>
        /// The requested statistics.
        /// </returns>
        public sealed override string RetrieveStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            // Passing "" asks the driver for all counters.
            string stats = "";
            RetrieveStatistics(ref stats);
            return stats;
        }

        /// <summary>
        /// Retrieves the values of all the statistics counters in the defined category.
        /// </summary>
        /// <param name="statistics">
        /// The category of statistics to retrieve.
        /// </param>
        /// <returns>
        /// The requested statistics.
        /// </returns>
        public override sealed string RetrieveStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            // Uses the same prefixes as the reset overload so both act on the same counters.
            string stats = "";
            switch (statistics)
            {
                case StatisticCategories.All:
                    stats = ""; break;
                case StatisticCategories.Manufacturer:
                    stats = "M_"; break;// Manufacturer
                case StatisticCategories.Upos:
                    stats = "U_"; break;// UnifiedPOS
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            RetrieveStatistics(ref stats);
            return stats;
        }

        /// <summary>
        /// Retrieves the values of the statistics counters specified in the statistics meta-data.
        /// </summary>
        /// <param name="statistics">
        /// An array of the statistics names to be retrieved.
        /// </param>
        /// <returns>
        /// The requested statistics.
        /// </returns>
        public sealed override string RetrieveStatistics(string[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            // Callers wanting everything must use the parameterless overload.
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            if (Array.IndexOf(statistics, null) != -1)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            string stats = "";
            stats = string.Join(",", statistics);
            RetrieveStatistics(ref stats);
            return stats;
        }

        /// <summary>
        /// Sets the value of one statistics counter.
        /// </summary>
        /// <param name="name">
        /// URI identifying the statistics counter to set.
        /// </param>
        /// <param name="value">
        /// The new value of the statistics counter.
        /// </param>
        public sealed override void UpdateStatistic(string name, object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            // value.ToString is culture-sensitive; a decimal comma would clash with the list
            // separator.
            if (name == null || value == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            string stats = name + "=" + value.ToString();
            UpdateStatistics(stats);
        }

        /// <summary>
        /// Sets the values of one or more statistics counters.
        /// </summary>
        /// <param name="statistics">
        /// The statistics names and values to be set.
        /// </param>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // Any invalid element throws before the driver is called, so updates are
            // all-or-nothing at this layer.
            string stats = "";
            string[] statistics_array = new string[statistics.Length];
            int index = 0;
            foreach (Statistic stat in statistics)
            {
                if (stat == null || stat.Name == null || stat.Value == null)
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                // Each pair is "Name=Value", joined to e.g. "a=1,b=2".
                statistics_array[index++] = stat.Name + "=" + stat.Value.ToString();
            }
            stats = string.Join(",", statistics_array);
            UpdateStatistics(stats);
        }

        /// <summary>
        /// Sets the values of one or more statistics counters.
        /// </summary>
        public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            // The category prefix is followed by "=", giving "=5" or "U_=5" for value 5.
            string stats = "";
            switch (statistics)
            {
                case StatisticCategories.All:
                    stats = "=";
                    break;
                case StatisticCategories.Manufacturer:
                    stats = "M_=";
                    break;// Manufacturer
                case StatisticCategories.Upos:
                    stats = "U_=";
                    break;// UnifiedPOS
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // The category switch runs first, so an unknown category wins over a null value in
            // error reporting.
            if (value == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            stats += value.ToString();
            UpdateStatistics(stats);
        }

        /// <summary>
        /// Sets the count of cash that is currently stored in the device.
        /// </summary>
        /// <param name="CashCounts">
        /// The cash counts to adjust.
        /// </param>
        public sealed override void AdjustCashCounts(IEnumerable<CashCount> CashCounts)
        {
            // Only null is rejected; an empty sequence still calls the driver with an empty
            // string.
            VerifyState(true, true);
            if (CashCounts == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            IEnumerator<CashCount> enumerator = CashCounts.GetEnumerator();
            string coinCashCountList = "";
            string billCashCountList = "";
            // CashCount is a value type here, so this default instance is only a placeholder
            // overwritten on each iteration.
            CashCount cashCount = new CashCount();
            while (enumerator.MoveNext())
            {
                cashCount = enumerator.Current;
                // Entries of any type other than Coin or Bill are skipped without error.
                if (cashCount.Type == CashCountType.Coin)// coins
                {
                    if (coinCashCountList.Length != 0)
                        coinCashCountList += ",";
                    // Each entry becomes "nominal:count", the same form ReadCashCounts parses, so
                    // adjusted counts read back consistently.
                    coinCashCountList += cashCount.NominalValue.ToString();
                    coinCashCountList += ":";
                    coinCashCountList += cashCount.Count.ToString();
                }
                else if (cashCount.Type == CashCountType.Bill)// bills
                {
                    if (billCashCountList.Length != 0)
                        billCashCountList += ",";
                    billCashCountList += cashCount.NominalValue.ToString();
                    billCashCountList += ":";
                    billCashCountList += cashCount.Count.ToString();
                }
            }
            // Both branches do the same thing: the ';' is added whenever bills exist, so bills
            // always land in the second group even with no coins, e.g. ";1000:20", which
            // ReadCashCounts reads back as bills.
            if (coinCashCountList.Length != 0 && billCashCountList.Length != 0)
                billCashCountList = ";" + billCashCountList;
            else if (billCashCountList.Length != 0)
                billCashCountList = ";" + billCashCountList;
            
            // Coins with no bills give just "100:10" with no ';'; an input with neither gives "".
            AdjustCashCounts(coinCashCountList + billCashCountList);
        }
    }
}
