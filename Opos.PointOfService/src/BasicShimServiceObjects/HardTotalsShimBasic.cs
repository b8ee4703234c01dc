/*
 * Adapts the POS for .NET hard totals base class to a vendor implementation that returns results
 * through ref parameters in the OPOS style. The statistics overrides validate device state,
 * capability flags and arguments, then encode each request as one comma-separated string for
 * ResetStatistics(string), RetrieveStatistics(ref string) or UpdateStatistics(string). Create,
 * Find, FindByIndex and Read pass the base state check, prepare local output variables or a zeroed
 * buffer, call the matching protected abstract ref method, and return what the vendor left in
 * those variables. DirectIO and CompareFirmwareVersion only reshape results: DirectIO into
 * DirectIOData, and CompareFirmwareVersion from an integer into the enum.
 */
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;
using System;
using System.Runtime.InteropServices;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// Class HardTotalsShimBasic. This is an abstract class that must be implemented by the vendor.
    /// </summary>
    [ComVisible(true)]
    
    public abstract partial class HardTotalsShimBasic : HardTotalsBasic
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public HardTotalsShimBasic()
            : base()
        {
        }

        #endregion

        #region Shim protected abstract methods to be implemented by the vendor
        // This section is like a "shim" over the POS for .NET (only C# and VB.NET) to the OPOS API.

        // General methods: Shims over POS for .NET (ServiceObjectBase) methods

        /// <summary>
        /// Method DirectIO
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="data">data</param>
        /// <param name="obj">obj</param>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Method ResetStatistics
        /// </summary>
        /// <param name="statistics">statistics</param>
        protected abstract void ResetStatistics(string statistics);

        /// <summary>
        /// Method RetrieveStatistics
        /// </summary>
        /// <param name="statistics">statistics</param>
        protected abstract void RetrieveStatistics(ref string statistics);

        /// <summary>
        /// Method UpdateStatistics
        /// </summary>
        /// <param name="statistics">statistics</param>
        protected abstract void UpdateStatistics(string statistics);

        // HardTotals methods shims

        /// <summary>
        /// Method Create
        /// </summary>
        /// <param name="fileName">fileName</param>
        /// <param name="hTotalFile">hTotalFile</param>
        /// <param name="size">size</param>
        /// <param name="errorDetection">errorDetection</param>
        protected abstract void Create(string fileName, ref int hTotalFile, int size, bool errorDetection);

        /// <summary>
        /// Method Find
        /// </summary>
        /// <param name="fileName">fileName</param>
        /// <param name="hTotalFile">hTotalFile</param>
        /// <param name="size">size</param>
        protected abstract void Find(string fileName, ref int hTotalFile, ref int size);

        /// <summary>
        /// Method FindByIndex
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="fileName">fileName</param>
        protected abstract void FindByIndex(int index, ref string fileName);

        /// <summary>
        /// Method Read
        /// </summary>
        /// <param name="handle">handle</param>
        /// <param name="pData">pData</param>
        /// <param name="offset">offset</param>
        /// <param name="count">count</param>
        protected abstract void Read(int handle, ref byte[] pData, int offset, int count);
        #endregion

        #region ServiceObjectBase methods overload

        /// <summary>
        /// Method DirectIO
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="data">data</param>
        /// <param name="obj">obj</param>
        /// <returns>DirectIOData</returns>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // data and obj are by-value parameters, so the vendor's ref writes change only these
            // locals. The possibly changed values are returned together in DirectIOData, and no
            // state check runs here.
            this.DirectIO(command, ref data, ref obj);

            return new DirectIOData(data, obj);
        }

        /// <summary>
        /// Method ResetStatistic
        /// </summary>
        /// <param name="statistic">statistic</param>
        public sealed override void ResetStatistic(string statistic)
        {
            // Runs first, before any capability or argument check. The flags follow the POS for
            // .NET mustBeClaimed and mustBeEnabled order; here they are false and true.
            this.VerifyState(false, true);

            // Because capabilities are checked before the argument, an unsupported device reports
            // that even for a null name.
            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (!this.CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            
            // Only null is refused; "" goes through and, under the selector convention below,
            // means all statistics.
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            this.ResetStatistics(statistic);
        }

        /// <summary>
        /// Method ResetStatistics
        /// </summary>
        public sealed override void ResetStatistics()
        {
            // Uses the same checks as ResetStatistic, with no argument to test.
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (!this.CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // "" is the all-statistics selector, the same string the All category produces.
            this.ResetStatistics("");
        }

        /// <summary>
        /// Method ResetStatistics
        /// </summary>
        /// <param name="statistics">statistics</param>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (!this.CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            string strStatistics = "";

            // All maps to "", Manufacturer to "M_" and Upos to "U_"; any other enum value throws
            // Illegal before the vendor is reached.
            switch (statistics)
            {
                case StatisticCategories.All:
                    {
                        strStatistics = "";

                        break;
                    }
                case StatisticCategories.Manufacturer:
                    {
                        strStatistics = "M_";

                        break;
                    }
                case StatisticCategories.Upos:
                    {
                        strStatistics = "U_";

                        break;
                    }
                default:
                    {
                        throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    }
            }

            this.ResetStatistics(strStatistics);
        }

        /// <summary>
        /// Method ResetStatistics
        /// </summary>
        /// <param name="statistics">statistics</param>
        public sealed override void ResetStatistics(string[] statistics)
        {
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (!this.CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Null and empty arrays are both refused, so the parameterless overload is the only
            // way to reset everything.
            if ((statistics == null) || (statistics.Length == 0))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Finds a null entry at any position, so the whole list is validated before it is
            // joined. Empty strings are allowed.
            if (Array.IndexOf(statistics, null) != -1)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            string strStatistics = "";

            // Example: {"A", "B"} reaches the vendor as "A,B".
            strStatistics = string.Join(",", statistics);

            this.ResetStatistics(strStatistics);
        }

        /// <summary>
        /// Method RetrieveStatistic
        /// </summary>
        /// <param name="statistic">statistic</param>
        /// <returns>string</returns>
        public sealed override string RetrieveStatistic(string statistic)
        {
            // Reads require CapStatisticsReporting only; CapUpdateStatistics is not consulted.
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // The request text is passed by ref and replaced by the vendor's result; an untouched
            // variable returns the request itself.
            this.RetrieveStatistics(ref statistic);

            return statistic;
        }

        /// <summary>
        /// Method RetrieveStatistics
        /// </summary>
        /// <returns>string</returns>
        public sealed override string RetrieveStatistics()
        {
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Starts as "" to ask for all statistics and then holds the vendor's result.
            string statistics = "";

            this.RetrieveStatistics(ref statistics);

            return statistics;
        }

        /// <summary>
        /// Method RetrieveStatistics
        /// </summary>
        /// <param name="statistics">statistics</param>
        /// <returns>string</returns>
        public sealed override string RetrieveStatistics(StatisticCategories statistics)
        {
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            string strStatistics = "";

            // Uses the same mapping as the reset category overload; the prefix is sent and then
            // overwritten by the vendor's output.
            switch (statistics)
            {
                case StatisticCategories.All:
                {
                    strStatistics = "";

                    break;
                }
                case StatisticCategories.Manufacturer:
                {
                    strStatistics = "M_";

                    break;
                }
                case StatisticCategories.Upos:
                {
                    strStatistics = "U_";

                    break;
                }
                default:
                {
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                }
            }

            this.RetrieveStatistics(ref strStatistics);

            return strStatistics;
        }

        /// <summary>
        /// Method RetrieveStatistics
        /// </summary>
        /// <param name="statistics">statistics</param>
        /// <returns>string</returns>
        public sealed override string RetrieveStatistics(string[] statistics)
        {
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Requires a non-empty array with no null entries, the same rule as the reset array
            // overload.
            if ((statistics == null) || (statistics.Length == 0))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            if (Array.IndexOf(statistics, null) != -1)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            string strStatistics = "";

            // Example: {"A", "B"} is sent as "A,B", and the vendor overwrites it with the result.
            strStatistics = string.Join(",", statistics);
            
            this.RetrieveStatistics(ref strStatistics);

            return strStatistics;
        }

        /// <summary>
        /// Method UpdateStatistic
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="value">value</param>
        public sealed override void UpdateStatistic(string name, object value)
        {
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (!this.CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // A null name or value is rejected; the value is converted with its own ToString.
            if ((name == null) || (value == null))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Example: name "A" and value 5 give "A=5".
            string statistics = name + "=" + value.ToString();

            this.UpdateStatistics(statistics);
        }

        /// <summary>
        /// Method UpdateStatistics
        /// </summary>
        /// <param name="statistics">statistics</param>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (!this.CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // An empty array is refused, so the string sent holds at least one pair.
            if ((statistics == null) || (statistics.Length == 0))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
           
            string strStatistics = "";

            // Pairs go into a separate array first, so every entry is validated before the vendor
            // sees any of them.
            string[] strArray = new string[statistics.Length];

            int i = 0;

            foreach (Statistic statistic in statistics)
            {
                if ((statistic == null) || (statistic.Name == null) || (statistic.Value == null))
                {
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                }

                // Example: entries (A, 5) and (B, "x") end up as "A=5,B=x" after the join.
                strArray[i++] = statistic.Name + "=" + statistic.Value.ToString();
            }

            strStatistics = string.Join(",", strArray);

            this.UpdateStatistics(strStatistics);
        }

        /// <summary>
        /// Method UpdateStatistics
        /// </summary>
        /// <param name="statistics">statistics</param>
        /// <param name="value">value</param>
        public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            this.VerifyState(false, true);

            if (!this.CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            if (!this.CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            string strStatistics = "";

            // The "=" is part of the selector here: "=", "M_=" or "U_=". An invalid category
            // throws before value is tested for null.
            switch (statistics)
            {
                case StatisticCategories.All:
                    {
                        strStatistics = "=";

                        break;
                    }
                case StatisticCategories.Manufacturer:
                    {
                        strStatistics = "M_=";

                        break;
                    }
                case StatisticCategories.Upos:
                    {
                        strStatistics = "U_=";

                        break;
                    }
                default:
                    {
                        throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    }
            }

            if (value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Example: Upos with value 0 sends "U_=0".
            strStatistics += value.ToString();

            this.UpdateStatistics(strStatistics);
        }        

        /// <summary>
        /// Method Create
        /// </summary>
        /// <param name="fileName">fileName</param>
        /// <param name="size">size</param>
        /// <param name="errorDetection">errorDetection</param>
        /// <returns>int</returns>
        public sealed override int Create(string fileName, int size, bool errorDetection)
        {
            // Only the state check runs; fileName, size and errorDetection go to the vendor
            // unvalidated.
            VerifyState(false, true);

            // Starts at 0, and the vendor writes the new file's handle here. That handle becomes
            // the return value, so if the vendor never writes the variable, 0 is returned.
            int hTotalFile = 0;

            Create(fileName, ref hTotalFile, size, errorDetection);

            return hTotalFile;
        }

        /// <summary>
        /// Method Find
        /// </summary>
        /// <param name="fileName">fileName</param>
        /// <returns>TotalsFileInfo</returns>
        public sealed override TotalsFileInfo Find(string fileName)
        {
            // Checks state only; fileName is passed through without a null check.
            VerifyState(false, true);

            // Both outputs start at 0 and are filled by the vendor through ref.
            int hTotalFile = 0;
            int size = 0;

            Find(fileName, ref hTotalFile, ref size);

            // The handle comes first in the constructor: a handle of 3 with a size of 1024 gives
            // TotalsFileInfo(3, 1024).
            return new TotalsFileInfo(hTotalFile, size);
        }

        /// <summary>
        /// Method FindByIndex
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>string</returns>
        public sealed override string FindByIndex(int index)
        {
            VerifyState(false, true);

            // Starts empty; the vendor writes the name for the given index, and the index is not
            // range-checked here.
            string fileName = "";

            FindByIndex(index, ref fileName);

            return fileName;
        }

        /// <summary>
        /// Method Read
        /// </summary>
        /// <param name="handle">handle</param>
        /// <param name="offset">offset</param>
        /// <param name="count">count</param>
        /// <returns>byte[]</returns>
        public sealed override byte[] Read(int handle, int offset, int count)
        {
            VerifyState(false, true);

            // Zero and negative counts throw before allocation, so the array below is never
            // created with a negative length. offset and handle are not checked.
            if (count <= 0)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // The buffer is sized to exactly count bytes; for example, a count of 4 allocates four
            // bytes.
            byte[] pData = new byte[count];

            // Every byte starts at zero, so any part the vendor does not fill reads as 0.
            System.Array.Clear(pData, 0, count);

            // The buffer is passed by ref, so the vendor may fill it in place or assign a
            // different array. The caller receives whichever array the variable holds afterwards,
            // and its length may then differ from count.
            Read(handle, ref pData, offset, count);

            return pData;
        }
        #endregion
        #region Methods implementation

        //For general methods without device contact, as they are shims for POS for .NET (ServiceObjectBase) methods

        /// <summary>
        /// Method CompareFirmwareVersion
        /// </summary>
        /// <param name="firmwareFileName">firmwareFileName</param>
        /// <returns>CompareFirmwareResult</returns>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // Unlike the other public methods, this one runs no state check. The result starts at
            // 0 and is set by the two-argument overload.
            int result = 0;

            CompareFirmwareVersion(firmwareFileName, ref result);

            // The stored integer is cast directly to CompareFirmwareResult without a range check.
            return (CompareFirmwareResult)result;
        }

        #endregion Methods implementation
    }
}
