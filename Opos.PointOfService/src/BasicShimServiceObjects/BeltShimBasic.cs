using System;
using Microsoft.PointOfService;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// This is the shim class for the Basic OPOS Belt.
    /// </summary>    
    public abstract class BeltShimBasic : Microsoft.PointOfService.BasicServiceObjects.BeltBasic
    {
        /// <summary>
        /// DirectIO() allows the application to perform vendor specific communications with the device.
        /// </summary>   
        protected abstract void DirectIO(int command, ref int data, ref object obj);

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
        /// Default Constructor.
        /// </summary>
        public BeltShimBasic()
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
            // The driver fills result through the protected overload; if it leaves it untouched,
            // the 0 is cast to CompareFirmwareResult unchecked, so any integer the driver writes
            // is passed through even if it names no enum member.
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
            // Derived drivers should call this base first so the state and capability checks run
            // before the device is touched; the base itself never sets result.
            VerifyState(true, true);
            if (!CapCompareFirmwareVersion)
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
        }

        /// <summary>
        /// DirectIO() allows the application to perform vendor specific communications with the device.
        /// </summary>   
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // data and obj are passed by ref so the driver can replace both; whatever they hold
            // after the call is what the application receives.
            DirectIO(command, ref data, ref obj);
            return new DirectIOData(data, obj);
        }

        /// <summary>
        /// Resets the value of the specified statistics counter.
        /// </summary>
        /// <param name="statistic">
        /// URI identifying the statistics counter to reset ("http://www.opengroup.org/pos/stats#notes_dispensed_count_by_denomination"). 
        /// </param>
        public sealed override void ResetStatistic(string statistic)
        {
            // Reset requires both statistics reporting and updating capability; the order of these
            // checks decides which error message a caller sees when both are missing.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            // An empty string is not rejected here, and it reaches the driver in the same form as
            // the reset-all call below, so ResetStatistic("") resets every counter.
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
            // The empty string is the convention for "all counters" in the string-based driver
            // API; drivers must treat it that way.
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
            // Categories are sent as name prefixes: "" for all, "M_" for manufacturer and "U_" for
            // UnifiedPOS, and the driver is expected to match counters whose names start with the
            // prefix.
            string stats = "";
            switch (statistics)
            {
                case StatisticCategories.All:
                    stats = ""; break;
                case StatisticCategories.Manufacturer:
                    stats = "M_"; break;// Manufacturer
                case StatisticCategories.Upos:
                    stats = "U_"; break;// UnifiedPOS
                // Any enum value outside the three known categories, including a cast integer, is
                // rejected before the driver is called.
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
            // A null or empty array is refused rather than treated as "all", so callers must use
            // the parameterless overload to reset everything.
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // A null element would otherwise join as an empty entry, e.g. {"a", null} becomes
            // "a,", which the driver cannot tell apart from an intended blank.
            if (Array.IndexOf(statistics, null) != -1)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            string stats = "";
            // Names are joined with commas and no escaping, so a name containing a comma would be
            // seen by the driver as two names.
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
            // Retrieval needs only the reporting capability; CapUpdateStatistics is not checked
            // here.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (statistic == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // The same string carries the request in and the driver's result out, so the driver
            // must overwrite it with the reply.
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
            // "" asks the driver for every counter, matching the reset-all convention.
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
            // Same prefix mapping as the reset overload, so reset and retrieve select the same set
            // of counters for a category.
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
            // Empty or null arrays are refused; the parameterless overload is the way to ask for
            // everything.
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
            // value is formatted with ToString using the current culture, e.g. 1.5 may become
            // "1,5", which would collide with the comma separator in the list format.
            if (name == null || value == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // Produces "name=value", the same pair format each element gets in the array overload.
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
            // The whole array is validated while building; one bad element throws before the
            // driver sees anything, so no partial update occurs.
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            string stats = "";
            string[] statistics_array = new string[statistics.Length];
            int index = 0;
            foreach (Statistic stat in statistics)
            {
                if (stat == null || stat.Name == null || stat.Value == null)
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                // Each pair becomes "Name=Value"; two statistics give e.g. "a=1,b=2".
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
            // The prefix is followed by "=", so All becomes "=5" and Manufacturer "M_=5" for value
            // 5, meaning the driver receives an empty or prefix-only name.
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
            // The category is validated before value, so a bad category is reported even when
            // value is also null.
            if (value == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            stats += value.ToString();
            UpdateStatistics(stats);
        }
    }
}
