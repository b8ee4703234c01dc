using System;
using Microsoft.PointOfService.BasicServiceObjects;
using Microsoft.PointOfService;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// Summary description for PinPadShimBasic.
    /// </summary>
    public abstract class PinPadShimBasic : PinPadBasic
    {
        #region PinPadShimBasic method declarations

        /// <summary>
        /// The implementation may replace data and obj, and their values on return are what the
        /// caller receives. Unchanged values come back as they were passed in.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Receives "" for all statistics, "M_" or "U_" for a category, one name, or
        /// comma-separated names such as "A,B".
        /// </summary>
        protected abstract void ResetStatistics(string statistics);
        /// <summary>
        /// The string is both request and result: it holds the request on entry, and its value on
        /// return goes to the caller.
        /// </summary>
        protected abstract void RetrieveStatistics(ref string statistics);
        /// <summary>
        /// Receives comma-joined name=value pairs such as "A=1,B=2", or a category form such as
        /// "M_=0".
        /// </summary>
        protected abstract void UpdateStatistics(string statistics);

        /// <summary>
        /// outMsg arrives as "", and if it is not assigned the caller receives "".
        /// </summary>
        protected abstract void ComputeMAC(string inMsg, ref string outMsg);
        /// <summary>
        /// Receives the caller's message with no state, capability or null check made beforehand.
        /// </summary>
        protected abstract void VerifyMAC(string message);

        #endregion PinPadShimBasic method declarations

        #region PinPadShimBasic sealed overrides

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

            // Resetting needs both reporting and update support. The capability checks run before
            // the argument checks, so a missing capability is reported even for a bad argument.
            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Only null is rejected. "" passes through and is the same request the parameterless
            // overload uses for all statistics.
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
            // All maps to "", the same as the parameterless overload, Manufacturer to "M_" and
            // Upos to "U_". Any value outside these three is rejected.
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
                // An empty array is rejected instead of being taken as all statistics, so callers
                // who want all of them use the parameterless overload.
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // null statistic check
            if (Array.IndexOf(statistics, null) != -1)
            {
                // Only null elements are caught, so empty names pass. For example, {"A",""}
                // becomes "A,".
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // ok
            string listOfNames = "";
            // Names are joined without escaping, so {"A","B"} gives "A,B", and a name containing a
            // comma reaches the implementation as two names.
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

            // Reading needs only CapStatisticsReporting. A null name is rejected, and "" is passed
            // on as the all-statistics request.
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // The name passed in is replaced by the implementation's result, which is then
            // returned.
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

            // An empty request asks for all statistics, the same as the All category below.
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
            // The mapping is the same as in ResetStatistics: All to "", Manufacturer to "M_", Upos
            // to "U_", and anything else is rejected.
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
            // The prefix goes in and the result comes back in the same variable. If it is not
            // assigned, the prefix is returned.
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
            listOfNames += string.Join(",", statistics);

            // call the implementation with the list of names
            RetrieveStatistics(ref listOfNames);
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

            // Both parts are required because value.ToString() is called next. ToString follows
            // the current culture, so 1.5 may be written with a comma.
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

            if ((statistics == null) || (statistics.Length == 0))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // first checkup step; verify statistics is valid
            string list = "";
            // There is one slot per entry, so every slot is filled after the loop. For example,
            // {A=1, B=2} gives "A=1,B=2".
            string[] namevaluepairs = new string[statistics.Length];
            int index = 0;
            foreach (Statistic s in statistics)
            {
                // Every entry is validated before the implementation is called, so one invalid
                // entry means nothing is updated.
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
            // Each category form ends in '=' so the value completes a name=value pair. With 0,
            // Manufacturer gives "M_=0", Upos gives "U_=0" and All gives "=0".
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
            if (value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            category += value.ToString();
            UpdateStatistics(category);
        }

        public sealed override string ComputeMac(string inMsg)
        {
            // If ComputeMAC does not assign outMsg, the caller receives "". No state, capability
            // or null check is made here before delegating.
            string outMsg = "";
            ComputeMAC(inMsg, ref outMsg);
            return outMsg;
        }

        public sealed override void VerifyMac(string message)
        {
            // This only forwards the message. Any checks and any failure reporting belong to the
            // implementation.
            VerifyMAC(message);
        }

        /// <summary>
        /// IPosDevice.CompareFirmwareVersion override
        /// </summary>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // result starts at 0, so an override that never sets it yields the enum member with
            // value 0. The cast does not verify that the integer is a defined member.
            int result = 0;
            // The state and capability checks sit in the virtual method, not here, so an override
            // that replaces it replaces those checks too.
            CompareFirmwareVersion(firmwareFileName, ref result);
            return (CompareFirmwareResult)result;
        }

        #endregion PinPadShimBasic sealed overrides

        #region PinPadShimBasic virtual methods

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
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
            }
            else
            {
                // Both branches throw, so an override that supports comparison must not call this
                // base method.
                throw new System.NotSupportedException();
            }
        }

        #endregion PinPadShimBasic virtual methods
    }//eof PinPadShimBasic
}//eof namespace Opos.PointOfService.BasicShimServiceObjects
