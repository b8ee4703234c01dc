using System;
using Microsoft.PointOfService.BasicServiceObjects;
using Microsoft.PointOfService;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// Adapts ScannerBasic to string and ref based calls, as the other shims do: every public override
    /// here is sealed, checks state, capabilities and arguments, then calls the abstract members below.
    /// CompareFirmwareVersion hands over to ScannerBasic's CompareFirmwareVersion(string, ref int).
    /// </summary>
    public abstract class ScannerShimBasic : ScannerBasic
    {
        #region ScannerShimBasic method declarations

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

        #endregion ScannerShimBasic method declarations

        #region ScannerShimBasic sealed overrides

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

            if (CapUpdateStatistics == false)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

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

            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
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
            string[] namevaluepairs = new string[statistics.Length];
            int index = 0;
            foreach (Statistic s in statistics)
            {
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
            int result = 0;
            CompareFirmwareVersion(firmwareFileName, ref result);
            return (CompareFirmwareResult)result;
        }

        #endregion ScannerShimBasic sealed overrides
    }//eof ScannerShimBasic
}//eof namespace Opos.PointOfService.BasicShimServiceObjects
