/*
 * Adapts the typed MsrBasic service-object API to protected abstract members that take only
 * strings, primitives and ref parameters. Each statistics call runs the claimed/enabled
 * VerifyState check first, then the capability flags, then argument checks, and only then encodes
 * its arguments into one string and hands it to ResetStatistics, RetrieveStatistics or
 * UpdateStatistics. Several requests share one encoding: "" asks for all statistics, "M_" and "U_"
 * are category prefixes, several names are comma-joined, and updates are name=value pairs. For the
 * ref-based members, the wrapper seeds the ref value, and whatever the subclass leaves in it
 * becomes the public return value.
 */
using System;
using Microsoft.PointOfService.BasicServiceObjects;
using Microsoft.PointOfService;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// The public overrides are sealed, so a subclass can change behaviour only through the
    /// protected abstract members below and the virtual CompareFirmwareVersion.
    /// </summary>
    public abstract class MsrShimBasic : MsrBasic
    {
        #region MsrShimBasic method declarations

        /// <summary>
        /// data and obj are passed by ref; whatever values they hold when this returns are packed
        /// into the DirectIOData returned by the public DirectIO.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Receives "" for all statistics, "M_" or "U_" for a category, a single name, or several
        /// names joined with commas.
        /// </summary>
        protected abstract void ResetStatistics(string statistics);
        /// <summary>
        /// The string is both the request, in the same encodings as ResetStatistics, and the
        /// result: the public overloads return whatever value is left in it.
        /// </summary>
        protected abstract void RetrieveStatistics(ref string statistics);
        /// <summary>
        /// Receives comma-joined name=value pairs, or "=value", "M_=value" or "U_=value" when a
        /// whole category is updated.
        /// </summary>
        protected abstract void UpdateStatistics(string statistics);

        /// <summary>
        /// Receives the four track buffers in order, track 1 at index 0 through track 4 at index 3,
        /// exactly as the caller passed them.
        /// </summary>
        protected abstract void WriteTracks(byte[][] data, int timeout);
        /// <summary>
        /// Value starts as "" and is returned as it stands after the call.
        /// </summary>
        protected abstract void RetrieveCardProperty(string name, ref string Value);
        /// <summary>
        /// challenge starts as a zero-length array and is returned as it stands after the call.
        /// </summary>
        protected abstract void RetrieveDeviceAuthenticationData(ref byte[] challenge);

        #endregion MsrShimBasic method declarations

        #region MsrShimBasic sealed overrides

        /// <summary>
        /// IDevice.DirectIO overide 
        /// </summary>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // call the shim passing given values
            DirectIO(command, ref data, ref obj);
            // create DirectIOData from primitives
            return new DirectIOData(data, obj);
        }

        /// <summary>
        /// IPosDevice.ResetStatistic override
        /// </summary>
        public sealed override void ResetStatistic(string statistic)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Resetting is gated by the update capability too, so a device that reports statistics
            // but cannot update them also cannot reset them.
            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Only null is rejected: an empty string passes through and reaches the implementation
            // as "", the same request ResetStatistics() sends for all statistics.
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // ok
            ResetStatistics(statistic);
        }

        /// <summary>
        /// IPosDevice.ResetStatistics override
        /// </summary>
        public sealed override void ResetStatistics()
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // ok
            ResetStatistics("");
        }

        /// <summary>
        /// IPosDevice.ResetStatistics override
        /// </summary>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // ok
            string categories = "";
            // All maps to "", Manufacturer to "M_" and Upos to "U_"; any other value, such as an
            // integer cast to StatisticCategories, throws.
            switch (statistics)
            {
                case StatisticCategories.All:
                    categories = "";
                    break;
                case StatisticCategories.Manufacturer:
                    categories = "M_";
                    break;
                case StatisticCategories.Upos:
                    categories = "U_";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // For All this call is indistinguishable to the implementation from ResetStatistics()
            // or ResetStatistic("").
            ResetStatistics(categories);
        }

        /// <summary>
        /// IPosDevice.ResetStatistics override
        /// </summary>
        public sealed override void ResetStatistics(string[] statistics)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // null statistics check
            if (statistics == null || statistics.Length == 0)
            {
                // A zero-length array is rejected as well: string.Join over no elements yields "",
                // which the implementation would read as a reset of all statistics.
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // null statistic check
            if (Array.IndexOf(statistics, null) != -1)
            {
                // Array.IndexOf finds any null element. Without this check, string.Join would
                // write nulls as empty entries, so { "A", null } would become "A,".
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // ok
            string listOfNames = "";
            // Example: { "GoodReadCount", "FailedReadCount" } becomes
            // "GoodReadCount,FailedReadCount"; the leading "" contributes nothing.
            listOfNames += string.Join(",", statistics);

            // call the implementation with the list of names
            ResetStatistics(listOfNames);
        }

        /// <summary>
        /// IPosDevice.RetrieveStatistic override
        /// </summary>
        public sealed override string RetrieveStatistic(string statistic)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // The retrieval overloads check CapStatisticsReporting but not CapUpdateStatistics. An
            // empty name passes here and becomes the same request as RetrieveStatistics().
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // statistic goes in as the requested name and comes back holding the implementation's
            // result.
            RetrieveStatistics(ref statistic);
            return statistic;
        }

        /// <summary>
        /// IPosDevice.RetrieveStatistics override
        /// </summary>
        public sealed override string RetrieveStatistics()
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // "" is the request for every statistic; the implementation overwrites it with the
            // result.
            string statistics = "";
            RetrieveStatistics(ref statistics);
            return statistics;
        }

        /// <summary>
        /// IPosDevice.RetrieveStatistics override
        /// </summary>
        public sealed override string RetrieveStatistics(StatisticCategories statistics)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            // ok
            string categories = "";
            // Same mapping as in ResetStatistics(StatisticCategories); the prefix string is then
            // reused as the output buffer.
            switch (statistics)
            {
                case StatisticCategories.All:
                    categories = "";
                    break;
                case StatisticCategories.Manufacturer:
                    categories = "M_";
                    break;
                case StatisticCategories.Upos:
                    categories = "U_";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            RetrieveStatistics(ref categories);
            return categories;
        }

        /// <summary>
        /// IPosDevice.RetrieveStatistics override
        /// </summary>
        public sealed override string RetrieveStatistics(string[] statistics)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                // Unlike the reset overloads, retrieval of a list does not check
                // CapUpdateStatistics.
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // null statistics check
            if (statistics == null || statistics.Length == 0)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // null statistic check
            if (Array.IndexOf(statistics, null) != -1)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // ok
            string listOfNames = "";
            // The names travel in the comma-joined form, and listOfNames then serves as the output
            // buffer.
            listOfNames += string.Join(",", statistics);

            // call the implementation with the list of names
            RetrieveStatistics(ref listOfNames);
            // If the implementation leaves the ref unchanged, the caller gets back the joined name
            // list it sent.
            return listOfNames;
        }

        /// <summary>
        /// IPosDevice.UpdateStatistic override
        /// </summary>
        public sealed override void UpdateStatistic(string name, object value)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // value must be non-null because its ToString() builds the pair. Example: name
            // "GoodReadCount" with value 5 gives "GoodReadCount=5".
            if ((name == null) || (value == null))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // format statistic: name=value
            string statisticStr = name + '=' + value.ToString();

            // call the implementation
            UpdateStatistics(statisticStr);
        }

        /// <summary>
        /// IPosDevice.UpdateStatistics override
        /// </summary>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Both null and empty arrays are rejected, so the implementation never receives an
            // empty update list.
            if ((statistics == null) || (statistics.Length == 0))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // first checkup step; verify statistics is valid
            string list = "";
            // The buffer has one slot per statistic, and index advances once per element, so every
            // slot is filled before the join.
            string[] namevaluepairs = new string[statistics.Length];
            int index = 0;
            foreach (Statistic s in statistics)
            {
                // Any null entry, name or value throws before UpdateStatistics is called, so a
                // partly valid array sends nothing. Example: { A=1, B=2 } becomes "A=1,B=2".
                if ((s == null) || (s.Name == null) || (s.Value == null))
                {
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                }
                // format statistic: name=value
                namevaluepairs[index++] = s.Name + '=' + s.Value.ToString();
            }

            // perform second step; format the list: stat1,stat2,stat3,...
            list = string.Join(",", namevaluepairs);

            // finally, call implementation with list of stats
            UpdateStatistics(list);
        }

        /// <summary>
        /// IPosDevice.UpdateStatistics override
        /// </summary>
        public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapStatisticsReporting == false)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // ok
            string category = "";
            // Each prefix already ends in "=" so the value can be appended: Upos with value 0
            // gives "U_=0", and All gives "=0", a pair with an empty name.
            switch (statistics)
            {
                case StatisticCategories.All:
                    category = "=";
                    break;
                case StatisticCategories.Manufacturer:
                    category = "M_=";
                    break;
                case StatisticCategories.Upos:
                    category = "U_=";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // The category is checked before value, so an invalid category with a null value
            // reports the category error first; both raise ErrorCode.Illegal.
            if (value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            category += value.ToString();
            UpdateStatistics(category);
        }

        /// <summary>
        /// IPosDevice.CompareFirmwareVersion override
        /// </summary>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // result starts at 0 and is cast directly, so an implementation that never assigns it
            // yields the CompareFirmwareResult member with value 0.
            int result = 0;
            // The base virtual implementation below never assigns result; it always throws, so a
            // useful result requires an override.
            CompareFirmwareVersion(firmwareFileName, ref result);
            return (CompareFirmwareResult)result;
        }

        /// <summary>
        /// MsrBasic.WriteTracks override
        /// </summary>
        public sealed override void WriteTracks(byte[] track1Data, byte[] track2Data, byte[] track3Data, byte[] track4Data, int timeout)
        {
            // No null or length checks happen here; the four arrays are packed into a jagged array
            // in track order and passed on as given.
            byte[][] data = { track1Data, track2Data, track3Data, track4Data };
            WriteTracks(data, timeout);
        }

        /// <summary>
        /// MsrBasic.RetrieveCardProperty override
        /// </summary>
        public sealed override string RetrieveCardProperty(string name)
        {
            // name is not validated here; an implementation that never assigns Value makes this
            // return "".
            string Value = "";
            RetrieveCardProperty(name, ref Value);
            return Value;
        }

        /// <summary>
        /// MsrBasic.RetrieveDeviceAuthenticationData override
        /// </summary>
        public sealed override byte[] RetrieveDeviceAuthenticationData()
        {
            // A zero-length array is the starting value, so an implementation that assigns nothing
            // returns an empty challenge rather than null.
            byte[] challenge = new byte[0];
            RetrieveDeviceAuthenticationData(ref challenge);
            return challenge;
        }

        #endregion MsrShimBasic sealed overrides

        #region MsrShimBasic virtual methods

        /// <summary>
        /// IPosDevice.CompareFirmwareVersion implementation
        /// </summary>
        virtual protected void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            // Check claimed and enabled conditions
            VerifyState(true, true);

            // verify we actually can run this method
            if (CapCompareFirmwareVersion == false)
            {
                // Without the capability, the call fails with the same ErrorCode.Illegal style
                // used by the statistics checks.
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
            }
            else
            {
                // Even with the capability set, the base version throws NotSupportedException, so
                // comparison works only when a subclass overrides this method without calling the
                // base.
                throw new System.NotSupportedException();
            }
        }


        #endregion MsrShimBasic virtual methods
    }//eof MsrShimBasic
}//eof namespace Opos.PointOfService.BasicShimServiceObjects
