/*
 * Adapts the typed statistics, firmware and DirectIO calls of the Lights base class to a few
 * protected hooks that a derived device class implements. Each public sealed override runs
 * VerifyState(true, true), then its capability checks, then its parameter checks, and only then
 * calls a hook. Every kind of statistics selection is flattened into one string: names are joined
 * by commas, a category becomes "", "M_" or "U_", and updates are written as name=value pairs.
 * Results come back through ref parameters, which the public methods then return.
 */
using System;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// Lights shim that implements the API that a Lights device intended to be used
    /// via the Shim should implement.
    /// </summary>
    public abstract class LightsShimBasic : LightsBasic
    {
        #region IAssumeLightsDeviceBehavior

        /// <summary>
        /// Sealed so that derived classes supply the comparison only through the protected overload
        /// below. The int the hook writes is cast to CompareFirmwareResult and returned.
        /// </summary>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // Starts at 0, so if the hook never assigns result the caller gets the enum member
            // whose value is 0.
            int result = 0;

            CompareFirmwareVersion(firmwareFileName, ref result);

            return (CompareFirmwareResult)result;
        }

        /// <summary>
        /// The base version only checks state and CapCompareFirmwareVersion, then returns with
        /// result unchanged. An override that keeps these checks must call it first.
        /// </summary>
        protected virtual void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapCompareFirmwareVersion)
            {
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
            }

            // The device class is expected to override this method to compare the firmware
            // version of the device with the specified firmware file.
        }

        /// <summary>
        /// Passes data and obj by reference so the hook can replace both. The returned DirectIOData
        /// holds the values left after the call, not the originals.
        /// </summary>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            DirectIO(command, ref data, ref obj);

            return new DirectIOData(data, obj);
        }

        /// <summary>
        /// Derived classes handle their device-specific commands here and write any reply into data
        /// and obj.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Resetting needs both CapStatisticsReporting and CapUpdateStatistics. A null name is
        /// rejected, but an empty name passes through to the hook unchanged.
        /// </summary>
        public sealed override void ResetStatistic(string statistic)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistic)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            ResetStatistics(statistic);
        }

        /// <summary>
        /// Sends an empty string to the reset hook. That is the same value the All category maps to
        /// below, so the derived class sees both requests alike.
        /// </summary>
        public sealed override void ResetStatistics()
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Actual logic
            ResetStatistics("");
        }

        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            string prefix = "";
            // Maps the category to the name prefix handed to the hook: All gives "", Manufacturer
            // gives "M_", and Usage gives "U_".
            switch (statistics)
            {
                case StatisticCategories.All:
                    prefix = "";
                    break;
                case StatisticCategories.Manufacturer:
                    prefix = "M_";
                    break;
                case StatisticCategories.Usage:
                    prefix = "U_";
                    break;
                // Any other value, such as an int cast to the enum, is rejected before the hook
                // runs.
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            ResetStatistics(prefix);
        }

        /// <summary>
        /// Joins the names with commas for the single-string hook, so {"A", "B"} becomes "A,B".
        /// </summary>
        public sealed override void ResetStatistics(string[] statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistics || 0 == statistics.Length)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // Array.IndexOf returns -1 when no element equals null, so any null entry throws here.
            // Empty strings are not checked, and they leave empty items such as "A,,B" in the
            // joined list.
            if (-1 != Array.IndexOf(statistics, null))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            string statsList = "";
            statsList = string.Join(",", statistics);
            ResetStatistics(statsList);
        }

        /// <summary>
        /// Reading needs only CapStatisticsReporting. CapUpdateStatistics is checked only by the
        /// reset and update methods.
        /// </summary>
        public sealed override string RetrieveStatistic(string statistic)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistic)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            RetrieveStatistics(ref statistic);
            // The hook receives the requested name in statistic and overwrites it with the result.
            // If the hook writes nothing, the name itself is returned.
            return statistic;
        }

        public sealed override string RetrieveStatistics()
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Actual logic
            string statistics = "";
            // An empty request string asks for all statistics, matching the All category below.
            RetrieveStatistics(ref statistics);

            return statistics;
        }

        public sealed override string RetrieveStatistics(StatisticCategories statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            string prefix = "";
            // Uses the same prefix mapping as the reset overload. The prefix is the request going
            // in and, after the hook returns, holds the reply.
            switch (statistics)
            {
                case StatisticCategories.All:
                    prefix = "";
                    break;
                case StatisticCategories.Manufacturer:
                    prefix = "M_";
                    break;
                case StatisticCategories.Usage:
                    prefix = "U_";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            RetrieveStatistics(ref prefix);
            // If the hook does not assign prefix, the request prefix ("", "M_" or "U_") is
            // returned as is.
            return prefix;
        }

        /// <summary>
        /// Applies the same null and empty checks as the reset overload. The comma-joined list goes
        /// in, and the reply comes back in the same variable.
        /// </summary>
        public sealed override string RetrieveStatistics(string[] statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistics || 0 == statistics.Length)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            if (-1 != Array.IndexOf(statistics, null))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            string statsList = "";
            statsList = string.Join(",", statistics);
            RetrieveStatistics(ref statsList);
            return statsList;
        }

        /// <summary>
        /// Builds a single name=value pair with value.ToString(), so name "Count" with value 42
        /// gives "Count=42".
        /// </summary>
        public sealed override void UpdateStatistic(string name, object value)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if ((null == name) || (null == value))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            string stats = name + "=" + value.ToString();
            UpdateStatistics(stats);
        }

        /// <summary>
        /// All pairs are built and checked before the hook is called, so one bad entry throws and
        /// nothing reaches the hook.
        /// </summary>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistics || 0 == statistics.Length)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            string statsList = "";
            // Sized to the input, so each entry fills exactly one slot at index i.
            string[] statistisList = new string[statistics.Length];
            int i = 0;
            // Build an array of N=V strings
            foreach (Statistic stat in statistics)
            {
                // Checks each element as the loop reaches it; a null element, a null Name or a
                // null Value throws.
                if (null == stat || null == stat.Name || null == stat.Value)
                {
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                }
                // Name "A" with value 5 and name "B" with value "x" give "A=5" and "B=x", which
                // are later joined to "A=5,B=x".
                statistisList[i++] = stat.Name + "=" + stat.Value.ToString();
            }
            // Build a comma seperated string of statistics to send to the device
            statsList = string.Join(",", statistisList);
            UpdateStatistics(statsList);
        }

        /// <summary>
        /// Writes one value against a whole category by putting "=" after the prefix. Usage with
        /// value 0 gives "U_=0", and All gives "=0" with an empty name.
        /// </summary>
        public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            string prefix = "";
            // The switch runs before the null check on value, so an invalid category is the error
            // reported when both arguments are wrong.
            switch (statistics)
            {
                case StatisticCategories.All:
                    prefix = "=";
                    break;
                case StatisticCategories.Manufacturer:
                    prefix = "M_=";
                    break;
                case StatisticCategories.Usage:
                    prefix = "U_=";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            if (null == value)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            string stats = prefix + value.ToString();
            UpdateStatistics(stats);
        }

        /// <summary>
        /// Receives a single string: empty for all statistics, a prefix for a category, or a
        /// comma-separated list of names.
        /// </summary>
        protected abstract void ResetStatistics(string statistics);
        /// <summary>
        /// On entry, holds a request string built the same way as for reset. On return, it must
        /// hold the text that the public retrieve methods give back.
        /// </summary>
        protected abstract void RetrieveStatistics(ref string statistics);
        /// <summary>
        /// Receives one or more comma-separated name=value pairs, or a category prefix followed by
        /// "=" and a value.
        /// </summary>
        protected abstract void UpdateStatistics(string statistics);

        #endregion IAssumeLightShimDeviceBehavior
    }
}
