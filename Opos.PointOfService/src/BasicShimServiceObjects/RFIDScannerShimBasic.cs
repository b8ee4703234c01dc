/*
 * Adapts the POS for .NET RFID scanner base class to an OPOS-style interface of strings and ref
 * parameters. Each sealed public override checks state and capabilities, encodes its arguments
 * into one string or value, and hands it to a protected abstract hook that a concrete scanner must
 * implement. Statistics requests use the same encoding as the printer adapter: "" for all, "M_" or
 * "U_" for a category, comma-joined names for a list, and "name=value" pairs for updates. DirectIO
 * and CompareFirmwareVersion return values that the hooks place in ref parameters.
 */
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;
using System;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// Represents a basic POS for .NET RFID Scanner (follows OPOS API design)
    /// </summary>
    public abstract class RFIDScannerShimBasic : RFIDScannerBasic
    {
        /// <summary>
        /// Vendor command hook; whatever it writes into data and obj becomes the DirectIOData
        /// returned by the public DirectIO.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Receives "" for all statistics, "M_" or "U_" for a category, or comma-joined names.
        /// </summary>
        protected abstract void ResetStatistics(String statistics);

        /// <summary>
        /// In-out string: it enters holding the request encoding and must leave holding the
        /// statistics text returned to the caller.
        /// </summary>
        protected abstract void RetrieveStatistics(ref String statistics);

        /// <summary>
        /// Receives comma-joined "name=value" pairs, or a category prefix such as "U_=" followed by
        /// a value.
        /// </summary>
        protected abstract void UpdateStatistics(String statistics);

        /// <summary>
        /// Initializes a new instance of the <see cref="RFIDScannerShimBasic"/> class.
        /// </summary>
        public RFIDScannerShimBasic()
        {
        }

        /// <summary>
        /// Compares the firmware version.
        /// </summary>
        /// <param name="firmwareFileName">Name of the firmware file.</param>
        /// <returns></returns>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(String firmwareFileName)
        {
            // The hook fills result; 0 is what gets cast to CompareFirmwareResult if the hook
            // leaves it unchanged.
            int result = 0;
            CompareFirmwareVersion(firmwareFileName, ref result);
            return (CompareFirmwareResult)result;
        }

        /// <summary>
        /// Virtual, so a subclass can supply the comparison after the state and
        /// CapCompareFirmwareVersion checks shown here.
        /// </summary>
        protected virtual void CompareFirmwareVersion(String firmwareFileName, ref int result)
        {
            VerifyState(true, true);
            if (!CapCompareFirmwareVersion)
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Failure);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Handle POS vendor specific command
        /// </summary>
        /// <param name="command">Destination for output</param>
        /// <param name="data">General purpose numeric input to method</param>
        /// <param name="obj">General purpose object input to method</param>
        /// <returns></returns>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // The copies of data and obj passed by ref are what the hook may change, and those are
            // packed into the returned DirectIOData.
            DirectIO(command, ref data, ref obj);
            return new DirectIOData(data, obj);
        }

        /// <summary>
        /// Resets the device statistics.
        /// </summary>
        /// <param name="statistic"></param>
        public sealed override void ResetStatistic(String statistic)
        {
            // Each statistics override checks state first, then CapStatisticsReporting, then
            // whatever else applies to that call.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            // Resetting needs CapUpdateStatistics as well as statistics reporting.
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // Only null is rejected; an empty name reaches the hook in the same form as a reset of
            // all statistics.
            if (statistic == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            ResetStatistics(statistic);
        }


        /// <summary>
        /// Resets the device statistics.
        /// </summary>
        public sealed override void ResetStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // The empty string selects every statistic.
            ResetStatistics("");
        }


        /// <summary>
        /// Resets the device statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            String param = "";

            // For example, UPOS becomes "U_" and All becomes ""; any other value, such as an
            // out-of-range cast, throws.
            switch (statistics)
            {
                case StatisticCategories.All:
                    param = "";
                    break;

                case StatisticCategories.Manufacturer:
                    param = "M_";
                    break;

                case StatisticCategories.UPOS:
                    param = "U_";
                    break;

                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            }

            ResetStatistics(param);
        }

        /// <summary>
        /// Resets the device statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        public sealed override void ResetStatistics(String[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // An empty array would otherwise join to "" and be read as all statistics, so it is
            // rejected here.
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            // Rejects arrays holding null, because String.Join would silently turn a null element
            // into an empty name.
            if (Array.IndexOf(statistics, null) != -1)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            String param = "";
            // For example, {"A", "B"} becomes "A,B".
            param = String.Join(",", statistics);
            ResetStatistics(param);
        }


        /// <summary>
        /// Retrieves the device statistics
        /// </summary>
        /// <param name="statistic">The statistic.</param>
        /// <returns></returns>
        public sealed override String RetrieveStatistic(String statistic)
        {
            // Retrieving needs only CapStatisticsReporting, not CapUpdateStatistics.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (statistic == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            // The name goes in through the ref argument, and the hook's reply replaces it and is
            // returned.
            RetrieveStatistics(ref statistic);
            return statistic;
        }


        /// <summary>
        /// Retrieves the device statistics.
        /// </summary>
        /// <returns></returns>
        public sealed override String RetrieveStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            String param = "";
            // The starting "" asks for all statistics; the hook overwrites it with the result.
            RetrieveStatistics(ref param);
            return param;
        }


        /// <summary>
        /// Retrieves the device statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        /// <returns></returns>
        public sealed override String RetrieveStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            String param = "";

            // Uses the same prefix mapping as ResetStatistics(StatisticCategories).
            switch (statistics)
            {
                case StatisticCategories.All:
                    param = "";
                    break;

                case StatisticCategories.Manufacturer:
                    param = "M_";
                    break;

                case StatisticCategories.UPOS:
                    param = "U_";
                    break;

                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            }

            RetrieveStatistics(ref param);
            return param;
        }


        /// <summary>
        /// Retrieves the device statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        /// <returns></returns>
        public sealed override String RetrieveStatistics(String[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            // Rejects null elements for the same String.Join reason as the reset overload.
            if (Array.IndexOf(statistics, null) != -1)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            String param = "";
            param = String.Join(",", statistics);
            RetrieveStatistics(ref param);
            return param;
        }

        /// <summary>
        /// Updates the statistics.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public sealed override void UpdateStatistic(String name, Object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // Both must be non-null because value.ToString() is called next; for example, "Count"
            // and 7 give "Count=7".
            if (name == null || value == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            string updateStatistic = name + "=" + value.ToString();
            UpdateStatistics(updateStatistic);
        }


        /// <summary>
        /// Updates the statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // Rejects null or empty arrays; entries are then checked one by one in the loop.
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            string param = "";
            string[] tmp = new string[statistics.Length];
            int idx = 0;
            foreach (Statistic s in statistics)
            {
                // Any null entry, name or value throws before the hook is called, so no partial
                // update is sent.
                if (s == null || s.Name == null || s.Value == null)
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
                tmp[idx++] = s.Name + "=" + s.Value.ToString();
            }

            // For example, two entries Count=5 and Mode="x" become "Count=5,Mode=x".
            param = String.Join(",", tmp);
            UpdateStatistics(param);
        }


        /// <summary>
        /// Updates the statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        /// <param name="value">The value.</param>
        public sealed override void UpdateStatistics(StatisticCategories statistics, Object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            String param = "";

            // Each prefix ends with "=" so the value can be appended directly; Manufacturer with 3
            // gives "M_=3", and All with 0 gives "=0".
            switch (statistics)
            {
                case StatisticCategories.All:
                    param = "=";
                    break;

                case StatisticCategories.Manufacturer:
                    param = "M_=";
                    break;

                case StatisticCategories.UPOS:
                    param = "U_=";
                    break;

                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            }

            // Checked after the category switch, so an invalid category is reported before a null
            // value.
            if (value == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            param += value.ToString();
            UpdateStatistics(param);
        }
    }
}
