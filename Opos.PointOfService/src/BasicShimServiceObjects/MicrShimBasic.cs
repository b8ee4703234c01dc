using System;
using Microsoft.PointOfService.BasicServiceObjects;
using Microsoft.PointOfService;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// Adapts MicrBasic to string and ref based calls. Every public override here is sealed. Each
    /// one checks state, capabilities and arguments, then hands one string or a few primitives to
    /// the abstract members below, which are all a derived class has to supply.
    /// </summary>
    public abstract class MicrShimBasic : MicrBasic
    {
        #region MicrShimBasic method declarations

        /// <summary>
        /// The implementation may replace data and obj, and the values they hold on return are what
        /// the caller gets back. If it leaves them alone, the caller gets back the values it passed
        /// in.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Receives "" for all statistics, "M_" or "U_" for a category, a single name, or
        /// comma-separated names such as "A,B".
        /// </summary>
        protected abstract void ResetStatistics(string statistics);
        /// <summary>
        /// The same string carries the request in and the result out. On entry it holds "", "M_",
        /// "U_", a name or a comma-separated list, and whatever it holds on return goes straight to
        /// the caller.
        /// </summary>
        protected abstract void RetrieveStatistics(ref string statistics);
        /// <summary>
        /// Receives name=value pairs joined by commas, such as "A=1,B=2", or a category form such
        /// as "M_=0".
        /// </summary>
        protected abstract void UpdateStatistics(string statistics);

        #endregion MicrShimBasic method declarations

        #region MicrShimBasic sealed overrides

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

            // Resetting counts as updating, so it needs both capabilities, while retrieval needs
            // only CapStatisticsReporting. Capabilities are checked before arguments, so a device
            // without statistics reports that even when the argument is also bad.
            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Only null is rejected. An empty name is passed on as it is, and "" is the same
            // string the parameterless overload sends to mean all statistics.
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
            // Category prefixes are All to "" (the same as the parameterless overload),
            // Manufacturer to "M_" and Upos to "U_". Any other value, such as an integer cast to
            // the enum, is rejected.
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
                // An empty array is rejected rather than read as all statistics, so callers who
                // want all of them use the parameterless overload.
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // null statistic check
            if (Array.IndexOf(statistics, null) != -1)
            {
                // Only null elements are caught. Empty names pass through, so {"A",""} becomes
                // "A,".
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // ok
            string listOfNames = "";
            // Names are joined as given with no escaping, so {"A","B"} becomes "A,B". A name that
            // itself contains a comma arrives as two names.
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

            // Reading statistics needs only reporting support, so CapUpdateStatistics is not
            // checked here. A null name is rejected, but "" is passed on and matches the
            // all-statistics request.
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // The name passed in is overwritten by the implementation's output, and that output is
            // what is returned.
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

            // An empty request means all statistics, matching the All category below.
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
            // The prefix goes in and the result comes back in the same variable. If the
            // implementation does not assign it, the caller gets the prefix back.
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

            // Both parts are required because value.ToString() is called below. ToString follows
            // the current culture, so a value of 1.5 may be formatted with a comma.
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
            // There is one slot per input entry, so after the loop every slot is filled and Join
            // sees no nulls. For example, {A=1, B=2} gives "A=1,B=2".
            string[] namevaluepairs = new string[statistics.Length];
            int index = 0;
            foreach (Statistic s in statistics)
            {
                // Every entry is validated before UpdateStatistics is called, so one bad entry
                // means nothing at all is sent.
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
            // Each category form ends in '=' so the value completes a name=value pair. For a value
            // of 0, Manufacturer gives "M_=0", Upos gives "U_=0" and All gives "=0".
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

        /// <summary>
        /// IPosDevice.CompareFirmwareVersion override
        /// </summary>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // result starts at 0, so an override that never assigns it yields the enum member
            // whose value is 0. The cast does not check that the integer names a defined member.
            int result = 0;
            // The state and capability checks live in the virtual method, not here, so an override
            // that replaces it also replaces those checks.
            CompareFirmwareVersion(firmwareFileName, ref result);
            return (CompareFirmwareResult)result;
        }

        #endregion MicrShimBasic sealed overrides

        #region MicrShimBasic virtual methods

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
        #endregion MicrShimBasic virtual methods
    }//eof MicrShimBasic
}//eof namespace Opos.PointOfService.BasicShimServiceObjects
