/*
 * Three abstract bases (keyboard, power and point card reader/writer) adapt the library's typed
 * statistics, DirectIO and firmware-comparison entry points to a small set of string- and
 * ref-based abstract methods that a derived class implements. Each public override is sealed and
 * runs the same sequence: VerifyState, then the capability properties, then argument validation,
 * then it builds one string and hands it to the matching protected abstract method. Category
 * arguments become a prefix, arrays become comma-joined lists, and name/value pairs become
 * "name=value" text. Retrieve calls pass that request string by ref and return whatever the
 * derived class leaves in it. The three classes differ only in their base type and in the first
 * argument the power shim passes to VerifyState.
 */
using System;
using System.Linq;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;


using System.Drawing.Imaging;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    #pragma warning disable 618

    /// <summary>
    /// Summary description for PosKeyboardShimBasic.
    /// </summary>
    public abstract class PosKeyboardShimBasic : PosKeyboardBasic
    {
        #region Device Shim implementation members

            #region DeviceShimclient Implementation
        /// <summary>
        /// Derived-class hook for DirectIO: it may overwrite data and obj in place, and the sealed
        /// public overload returns those updated values inside a DirectIOData.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);
            #endregion

            #region DeviceShim Implementation
        /// <summary>
        /// Receives the reset request already validated and flattened: "" from ResetStatistics() or
        /// the All category, "M_" or "U_" for the other categories, a single name from
        /// ResetStatistic, or a comma-joined list such as "A,B" from the array overload.
        /// </summary>
        protected abstract void ResetStatistics(string statistics);
        /// <summary>
        /// On entry the string holds the request in the same formats used for reset; the
        /// implementation must replace it with the result text, because the sealed callers return
        /// the variable unchanged otherwise.
        /// </summary>
        protected abstract void RetrieveStatistics(ref string statistics);
        /// <summary>
        /// Receives one or more "name=value" pairs joined by commas, or "=v", "M_=v" or "U_=v" for
        /// a category-wide update; the value text comes from the object's ToString.
        /// </summary>
        protected abstract void UpdateStatistics(string statistics);
            #endregion

        #endregion Device Shim implementation members

        #region Service Shim overridden methods

        #region IDeviceControl Members

            #region IDeviceShim Members

        /// <summary>
        /// Overrides DirectIO for Shim DirectIO - This method enables access to extended functionality that is implemented by the device control.
        /// </summary>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // The ref modifiers are what select the protected abstract overload; without them this
            // call would resolve to this public method and recurse. Because data and obj are value
            // parameters, the ref call updates only these locals, which are then packed for
            // return.
            DirectIO(command, ref data, ref obj);
        
            // Returns the values as the derived class left them, so a call with data 5 that the
            // implementation sets to 7 yields DirectIOData with 7.
            return new DirectIOData(data, obj);
        }

            #endregion

            #region IDeviceShim Members

        /// <summary>
        /// The ResetStatistic is used to reset the statistics for a device control.
        /// </summary>
        public sealed override void ResetStatistic(string statistic)
        {
            // State is checked before any capability or argument check, so a call in the wrong
            // state fails there even when the argument is also invalid.
            VerifyState(true, true);

            // The reporting capability is checked before the update capability; a device lacking
            // both reports the "does not support statistics" error.
            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            // Resetting counts as updating, so reset overloads require CapUpdateStatistics as well
            // as CapStatisticsReporting, while retrieve overloads require only the latter.
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            // Null is rejected here, but an empty string is passed through, which reaches the
            // abstract method exactly as ResetStatistics() and the All category do.
            if (statistic == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // Passing a string variable selects the protected string overload rather than the
            // public string[] overload, since a string does not convert to string[].
            ResetStatistics(statistic);
        }


        /// <summary>
        /// Reset the all the statistics counters.
        /// </summary>
        public sealed override void ResetStatistics()
        {
            // Same state and capability gate as ResetStatistic, but with no argument to validate.
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }

            // Passes the same empty string that StatisticCategories.All produces, so the
            // implementation cannot tell these two calls apart.
            ResetStatistics("");
        }

        /// <summary>
        /// Reset the statistics matching the specified categories.
        /// </summary>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            // The capability checks run before the switch, so an out-of-range category on a device
            // without statistics raises the capability error, not the parameter error.
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            // Maps the category to the text the derived class receives: All gives "", Manufacturer
            // gives "M_", Upos gives "U_".
            switch (statistics)
            {
                case StatisticCategories.All:
                    sStatistics = "";
                    break;
                case StatisticCategories.Manufacturer:
                    sStatistics = "M_";
                    break;
                case StatisticCategories.Upos:
                    sStatistics = "U_";
                    break;
                // Any other value, such as an integer cast to StatisticCategories or a flag
                // combination, is rejected with ErrorCode.Illegal before the derived class is
                // called.
                default:
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
            }

            // Only one of the three prefixes, or the empty string, can reach this call.
            ResetStatistics(sStatistics);
        }


        /// <summary>
        /// Resets a named list by joining the names into one comma-separated string after checking
        /// state, both capabilities, and the array contents.
        /// </summary>
        public sealed override void ResetStatistics(string[] statistics)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            // A null array and a zero-length array are both rejected, so the joined string passed
            // on always contains at least one name.
            if (statistics == null || statistics.Length == 0)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }
            // Array.IndexOf with null finds any null element; rejecting these keeps String.Join
            // from silently producing an empty segment such as "A,,B". Empty-string elements are
            // not rejected and still produce such segments.
            if (Array.IndexOf<string>(statistics, null) != -1)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            // Names are joined as they are, in array order, e.g. {"A","B","C"} becomes "A,B,C".
            sStatistics = String.Join(",", statistics);

            ResetStatistics(sStatistics);
        }


        /// <summary>
        /// Reads one statistic: the requested name travels to the derived class in the same
        /// variable that carries the result back.
        /// </summary>
        public sealed override string RetrieveStatistic(string statistic)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistic == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // The ref keyword picks the protected overload; the parameter itself is the variable
            // overwritten, so no separate result local is needed.
            RetrieveStatistics(ref statistic);

            // If the implementation leaves the string untouched, the caller gets back the name it
            // asked for.
            return statistic;
        }

        /// <summary>
        /// Retrieves everything by handing the derived class an empty request string.
        /// </summary>
        public sealed override string RetrieveStatistics()
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string statistics = "";
            // Requesting with "" makes this call indistinguishable, at the abstract method, from
            // RetrieveStatistics(StatisticCategories.All).
            RetrieveStatistics(ref statistics);
        
            return statistics;
        }

        /// <summary>
        /// Retrieve by category needs only CapStatisticsReporting; unlike the reset and update
        /// paths, CapUpdateStatistics is not consulted.
        /// </summary>
        public sealed override string RetrieveStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            switch (statistics)
            {
                case StatisticCategories.All:
                    sStatistics = "";
                    break;
                case StatisticCategories.Manufacturer:
                    sStatistics = "M_";
                    break;
                case StatisticCategories.Upos:
                    sStatistics = "U_";
                    break;
                default:
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
            }

            // The prefix variable is reused as the result buffer, so "M_" goes in and the
            // implementation's text comes out in the same local.
            RetrieveStatistics(ref sStatistics);
        
            return sStatistics;
        }


        /// <summary>
        /// Mirrors the reset array overload: the same null and empty checks, then a comma join, but
        /// only the reporting capability is required.
        /// </summary>
        public sealed override string RetrieveStatistics(string[] statistics)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistics == null || statistics.Length == 0)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }
            if (Array.IndexOf<string>(statistics, null) != -1)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            sStatistics = String.Join(",", statistics);

            // The joined request, e.g. "A,B", is replaced by the implementation with the retrieved
            // text before it is returned.
            RetrieveStatistics(ref sStatistics);
        
            return sStatistics;
        }


        /// <summary>
        /// Updates a single statistic by formatting it as one "name=value" pair.
        /// </summary>
        public sealed override void UpdateStatistic(string name, object value)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (name == null || value == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // Both parts were null-checked above, so ToString is never called on null; name
            // "Count" with value 3 gives "Count=3".
            string sStatistics = name + "=" + value.ToString();

            UpdateStatistics(sStatistics);
        }

        /// <summary>
        /// Validates and formats every element first and calls the derived class once, so an
        /// invalid element anywhere in the array means nothing is sent.
        /// </summary>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistics == null || statistics.Length == 0)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

        	string sStatistics = "";

            // The buffer matches the input length and cnt advances once per element, so every slot
            // is filled before the join.
            string[] arrayStatistics = new string[statistics.Length];
            int cnt = 0;

            foreach (Statistic statistic in statistics)
            {
                // A null element, or one with a null Name or Value, throws inside the loop; pairs
                // already formatted are discarded with the local array.
                if (statistic == null || statistic.Name == null || statistic.Value == null)
                {
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
                }

                // Each element becomes "Name=Value" via ToString, e.g. Name "A" with Value 1 gives
                // "A=1".
                arrayStatistics[cnt++] = statistic.Name + "=" + statistic.Value.ToString();
            }

            // Pairs are joined in array order: {A=1, B=2} becomes "A=1,B=2" for the abstract
            // UpdateStatistics.
            sStatistics = String.Join(",", arrayStatistics);

            UpdateStatistics(sStatistics);
        }


        /// <summary>
        /// Sets every statistic in a category to one value by sending the category prefix followed
        /// by "=" and the value text.
        /// </summary>
        public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            // Unlike the reset and retrieve switches, each mapping ends with "=": All gives "=",
            // Manufacturer "M_=", Upos "U_=".
            switch (statistics)
            {
                case StatisticCategories.All:
                    sStatistics = "=";
                    break;
                case StatisticCategories.Manufacturer:
                    sStatistics = "M_=";
                    break;
                case StatisticCategories.Upos:
                    sStatistics = "U_=";
                    break;
                default:
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
            }

            // The value is checked after the switch, so a call with both an invalid category and a
            // null value reports from the switch default.
            if (value == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // With category Upos and value 0 the string sent is "U_=0"; with All it is "=0".
            sStatistics += value.ToString();

            UpdateStatistics(sStatistics);
        }


        /// <summary>
        /// Compares the firmware version of the file with the existing firmware version.
        /// </summary>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // Starts at 0, so if the protected overload returns without assigning, 0 is what gets
            // cast and returned.
            int result = 0;

            CompareFirmwareVersion(firmwareFileName, ref result);
       
            // The int is cast to the enum without range checking; any value the override writes is
            // returned as is.
            return (CompareFirmwareResult)result;
        }

        /// <summary>
        /// Compares the firmware version of the file with the existing firmware version.
        /// </summary>
        protected virtual void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            // The base implementation only validates; it never assigns result, so derived classes
            // that support comparison must override this and set it themselves.
            VerifyState(true, true);

            // If the device doesn't support firmware version comparison, exception will be thrown.
            if (!CapCompareFirmwareVersion)
            {
                // An override that does not call this base method skips both the VerifyState call
                // and this capability check.
                PosControlException ex = new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
                throw ex;
            }
        }

        #endregion

            #endregion

        #region Logging

        #endregion

        #region Exception Handling

        #endregion

        #endregion Service Shim overridden methods
    }


    /// <summary>
    /// Summary description for PosPowerShimBasic.
    /// </summary>
    public abstract class PosPowerShimBasic : Microsoft.PointOfService.BasicServiceObjects.PosPowerBasic
    {
        #region Device Shim implementation members

            #region DeviceShimclient Implementation
        /// <summary>
        /// Power shim counterpart of the keyboard DirectIO hook; the sealed wrapper returns
        /// whatever it writes back to data and obj.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);
            #endregion

            #region DeviceShim Implementation
        /// <summary>
        /// Same reset contract as the keyboard shim: "", a category prefix, one name, or a
        /// comma-joined list of names.
        /// </summary>
        protected abstract void ResetStatistics(string statistics);
        /// <summary>
        /// The request string is overwritten with the result; the sealed callers return this
        /// variable directly.
        /// </summary>
        protected abstract void RetrieveStatistics(ref string statistics);
        /// <summary>
        /// Receives comma-joined "name=value" pairs or a category prefix followed by "=" and the
        /// value text.
        /// </summary>
        protected abstract void UpdateStatistics(string statistics);
            #endregion

        #endregion Device Shim implementation members

        #region Service Shim overridden methods

        #region IDeviceControl Members

            #region IDeviceShim Members

        /// <summary>
        /// Overrides DirectIO for Shim DirectIO - This method enables access to extended functionality that is implemented by the device control.
        /// </summary>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // The ref arguments route the call to the abstract overload; the locals it modifies
            // become the returned DirectIOData.
            DirectIO(command, ref data, ref obj);
        
            return new DirectIOData(data, obj);
        }

            #endregion

            #region IDeviceShim Members

        /// <summary>
        /// The ResetStatistic is used to reset the statistics for a device control.
        /// </summary>
        public sealed override void ResetStatistic(string statistic)
        {
            // This class passes false as the first VerifyState argument, where the keyboard and
            // card shims pass true; every entry point in this class, including the firmware check,
            // uses the same pair.
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistic == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // Resolves to the protected string overload, since a single string cannot bind to the
            // public string[] parameter.
            ResetStatistics(statistic);
        }


        /// <summary>
        /// Reset the all the statistics counters.
        /// </summary>
        public sealed override void ResetStatistics()
        {
            // As in the other reset overloads here, the state check uses false, true before the
            // two capability checks.
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }

            // Sends the same empty request as the All category, so both calls reach the
            // implementation identically.
            ResetStatistics("");
        }

        /// <summary>
        /// Reset the statistics matching the specified categories.
        /// </summary>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            // Translates the category into "", "M_" or "U_"; unknown enum values fall to the
            // default and throw.
            switch (statistics)
            {
                case StatisticCategories.All:
                    sStatistics = "";
                    break;
                case StatisticCategories.Manufacturer:
                    sStatistics = "M_";
                    break;
                case StatisticCategories.Upos:
                    sStatistics = "U_";
                    break;
                default:
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
            }

            ResetStatistics(sStatistics);
        }


        /// <summary>
        /// Array reset for the power shim: rejects a null, empty or null-containing array, then
        /// forwards the comma-joined names.
        /// </summary>
        public sealed override void ResetStatistics(string[] statistics)
        {
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistics == null || statistics.Length == 0)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }
            // Looks for a null element; one null anywhere rejects the whole request before
            // joining.
            if (Array.IndexOf<string>(statistics, null) != -1)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            // e.g. {"X","Y"} is sent as "X,Y".
            sStatistics = String.Join(",", statistics);

            ResetStatistics(sStatistics);
        }


        /// <summary>
        /// Single-statistic retrieve; the name is both the request and, after the call, the reply.
        /// </summary>
        public sealed override string RetrieveStatistic(string statistic)
        {
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistic == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // The ref overload is chosen by the ref keyword and may replace the name with the
            // result text.
            RetrieveStatistics(ref statistic);

            return statistic;
        }

        /// <summary>
        /// Retrieve-all needs only the reporting capability, not the update capability.
        /// </summary>
        public sealed override string RetrieveStatistics()
        {
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string statistics = "";
            // An empty request goes in; the implementation's output in the same variable is
            // returned.
            RetrieveStatistics(ref statistics);
        
            return statistics;
        }

        /// <summary>
        /// Category retrieve with the power shim's VerifyState arguments; prefixes match the reset
        /// mapping.
        /// </summary>
        public sealed override string RetrieveStatistics(StatisticCategories statistics)
        {
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            switch (statistics)
            {
                case StatisticCategories.All:
                    sStatistics = "";
                    break;
                case StatisticCategories.Manufacturer:
                    sStatistics = "M_";
                    break;
                case StatisticCategories.Upos:
                    sStatistics = "U_";
                    break;
                default:
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
            }

            // The local holding "", "M_" or "U_" doubles as the output buffer for the
            // implementation.
            RetrieveStatistics(ref sStatistics);
        
            return sStatistics;
        }


        /// <summary>
        /// Named-list retrieve: joined exactly as in the reset overload, checked only against
        /// CapStatisticsReporting.
        /// </summary>
        public sealed override string RetrieveStatistics(string[] statistics)
        {
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistics == null || statistics.Length == 0)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }
            if (Array.IndexOf<string>(statistics, null) != -1)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            sStatistics = String.Join(",", statistics);

            // The joined names are replaced by the result before being returned.
            RetrieveStatistics(ref sStatistics);
        
            return sStatistics;
        }


        /// <summary>
        /// Requires both capabilities and non-null name and value before formatting a single pair.
        /// </summary>
        public sealed override void UpdateStatistic(string name, object value)
        {
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (name == null || value == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // Name "Level" with value 2 produces "Level=2".
            string sStatistics = name + "=" + value.ToString();

            UpdateStatistics(sStatistics);
        }

        /// <summary>
        /// Formats each Statistic into a pair and sends them all in one UpdateStatistics call.
        /// </summary>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistics == null || statistics.Length == 0)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

        	string sStatistics = "";

            string[] arrayStatistics = new string[statistics.Length];
            int cnt = 0;

            // Each element is checked as it is reached; a bad third element still aborts the call
            // before the abstract method runs.
            foreach (Statistic statistic in statistics)
            {
                if (statistic == null || statistic.Name == null || statistic.Value == null)
                {
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
                }

                // Value text comes from ToString on whatever object the Statistic holds.
                arrayStatistics[cnt++] = statistic.Name + "=" + statistic.Value.ToString();
            }

            // Order follows the input array, giving e.g. "A=1,B=2".
            sStatistics = String.Join(",", arrayStatistics);

            UpdateStatistics(sStatistics);
        }


        /// <summary>
        /// Category update: the prefix always ends in "=" here, so the implementation receives a
        /// pair with a category in place of a name.
        /// </summary>
        public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            VerifyState(false, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            // All maps to a bare "=", so the string begins with "=" followed by the value.
            switch (statistics)
            {
                case StatisticCategories.All:
                    sStatistics = "=";
                    break;
                case StatisticCategories.Manufacturer:
                    sStatistics = "M_=";
                    break;
                case StatisticCategories.Upos:
                    sStatistics = "U_=";
                    break;
                default:
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
            }

            // Checked only after the category is known valid, so an invalid category takes
            // precedence over a null value.
            if (value == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            sStatistics += value.ToString();

            UpdateStatistics(sStatistics);
        }


        /// <summary>
        /// Compares the firmware version of the file with the existing firmware version.
        /// </summary>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // Initialized to 0, which is the value cast and returned when the protected overload
            // does not assign it.
            int result = 0;

            CompareFirmwareVersion(firmwareFileName, ref result);
       
            return (CompareFirmwareResult)result;
        }

        /// <summary>
        /// Compares the firmware version of the file with the existing firmware version.
        /// </summary>
        protected virtual void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            // Uses the power shim's false, true pair; as with the other shims, the base overload
            // only validates and leaves result unchanged.
            VerifyState(false, true);

            // If the device doesn't support firmware version comparison, exception will be thrown.
            if (!CapCompareFirmwareVersion)
            {
                PosControlException ex = new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
                throw ex;
            }
        }

        #endregion

            #endregion

        #region Logging

        #endregion

        #region Exception Handling

        #endregion

        #endregion Service Shim overridden methods
    }

    /// <summary>
    /// Summary description for PointCardRWShimBasic.
    /// </summary>
    public abstract class PointCardRWShimBasic : Microsoft.PointOfService.BasicServiceObjects.PointCardRWBasic
    {
        #region Device Shim implementation members

            #region DeviceShimclient Implementation
        /// <summary>
        /// Card reader/writer hook for DirectIO, with the same write-back contract as the other two
        /// shims.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);
            #endregion

            #region DeviceShim Implementation
        /// <summary>
        /// Receives "", "M_", "U_", a single name, or a comma-joined name list, already validated.
        /// </summary>
        protected abstract void ResetStatistics(string statistics);
        /// <summary>
        /// Must overwrite the string with the result; the sealed callers return it without further
        /// processing.
        /// </summary>
        protected abstract void RetrieveStatistics(ref string statistics);
        /// <summary>
        /// Receives comma-joined "name=value" pairs, or "=", "M_=" or "U_=" followed by a value.
        /// </summary>
        protected abstract void UpdateStatistics(string statistics);
            #endregion

        #endregion Device Shim implementation members

        #region Service Shim overridden methods

        #region IDeviceControl Members

            #region IDeviceShim Members

        /// <summary>
        /// Overrides DirectIO for Shim DirectIO - This method enables access to extended functionality that is implemented by the device control.
        /// </summary>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // Without the ref modifiers this call would bind to the enclosing public method; with
            // them, the derived override updates these locals.
            DirectIO(command, ref data, ref obj);
        
            return new DirectIOData(data, obj);
        }

            #endregion

            #region IDeviceShim Members

        /// <summary>
        /// The ResetStatistic is used to reset the statistics for a device control.
        /// </summary>
        public sealed override void ResetStatistic(string statistic)
        {
            // This shim passes true, true to VerifyState, as the keyboard shim does.
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            // An empty name is not rejected and reaches the implementation just as the reset-all
            // request does.
            if (statistic == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // The string argument binds to the protected overload, not the public string[] one.
            ResetStatistics(statistic);
        }


        /// <summary>
        /// Reset the all the statistics counters.
        /// </summary>
        public sealed override void ResetStatistics()
        {
            // Both capabilities are required because a reset modifies statistics.
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }

            // The empty request here equals the one sent for StatisticCategories.All.
            ResetStatistics("");
        }

        /// <summary>
        /// Reset the statistics matching the specified categories.
        /// </summary>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            // "" for All, "M_" for Manufacturer, "U_" for Upos; anything else throws from the
            // default case.
            switch (statistics)
            {
                case StatisticCategories.All:
                    sStatistics = "";
                    break;
                case StatisticCategories.Manufacturer:
                    sStatistics = "M_";
                    break;
                case StatisticCategories.Upos:
                    sStatistics = "U_";
                    break;
                default:
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
            }

            ResetStatistics(sStatistics);
        }


        /// <summary>
        /// Reset by list of names; the array checks guarantee at least one non-null entry before
        /// joining.
        /// </summary>
        public sealed override void ResetStatistics(string[] statistics)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            // Null and zero-length arrays share the same parameter error.
            if (statistics == null || statistics.Length == 0)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }
            if (Array.IndexOf<string>(statistics, null) != -1)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            // Names are concatenated with commas in order, so {"R","W"} becomes "R,W".
            sStatistics = String.Join(",", statistics);

            ResetStatistics(sStatistics);
        }


        /// <summary>
        /// The name passed in is the request and the same variable carries the retrieved text back.
        /// </summary>
        public sealed override string RetrieveStatistic(string statistic)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistic == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // The implementation replaces the name in place; if it does not, the name is returned
            // unchanged.
            RetrieveStatistics(ref statistic);

            return statistic;
        }

        /// <summary>
        /// Retrieve-all: one capability check, then an empty request string.
        /// </summary>
        public sealed override string RetrieveStatistics()
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string statistics = "";
            // The empty string is the request; after the call it holds whatever the implementation
            // wrote.
            RetrieveStatistics(ref statistics);
        
            return statistics;
        }

        /// <summary>
        /// Category retrieve needs only CapStatisticsReporting, so it works on devices that cannot
        /// update statistics.
        /// </summary>
        public sealed override string RetrieveStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            switch (statistics)
            {
                case StatisticCategories.All:
                    sStatistics = "";
                    break;
                case StatisticCategories.Manufacturer:
                    sStatistics = "M_";
                    break;
                case StatisticCategories.Upos:
                    sStatistics = "U_";
                    break;
                default:
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
            }

            // The prefix local is passed by ref and returned after the implementation fills it.
            RetrieveStatistics(ref sStatistics);
        
            return sStatistics;
        }


        /// <summary>
        /// List retrieve with the same null and empty checks as the reset list overload.
        /// </summary>
        public sealed override string RetrieveStatistics(string[] statistics)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistics == null || statistics.Length == 0)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }
            if (Array.IndexOf<string>(statistics, null) != -1)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            sStatistics = String.Join(",", statistics);

            // The comma-joined names go in and the result comes back in the same local.
            RetrieveStatistics(ref sStatistics);
        
            return sStatistics;
        }


        /// <summary>
        /// Both capabilities, then non-null name and value, are required before formatting.
        /// </summary>
        public sealed override void UpdateStatistic(string name, object value)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (name == null || value == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            // The single pair is formatted as name, "=", and the value's ToString text.
            string sStatistics = name + "=" + value.ToString();

            UpdateStatistics(sStatistics);
        }

        /// <summary>
        /// One UpdateStatistics call carries every pair, so the implementation receives either all
        /// elements or none.
        /// </summary>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (statistics == null || statistics.Length == 0)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

        	string sStatistics = "";

            string[] arrayStatistics = new string[statistics.Length];
            int cnt = 0;

            // Validation and formatting happen in one pass; a null element throws before the join.
            foreach (Statistic statistic in statistics)
            {
                if (statistic == null || statistic.Name == null || statistic.Value == null)
                {
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
                }

                // The counter writes each pair to the next slot, filling the array exactly once
                // per element.
                arrayStatistics[cnt++] = statistic.Name + "=" + statistic.Value.ToString();
            }

            // e.g. two elements A=1 and B=2 produce "A=1,B=2".
            sStatistics = String.Join(",", arrayStatistics);

            UpdateStatistics(sStatistics);
        }


        /// <summary>
        /// Category-wide update: the prefix with "=" is followed by the value text, as in the other
        /// two shims.
        /// </summary>
        public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            VerifyState(true, true);

            if (!CapStatisticsReporting)
            {
                PosControlException ex = new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
                throw ex;
            }
            if (!CapUpdateStatistics)
            {
                PosControlException ex = new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
                throw ex;
            }

            string sStatistics = "";

            // The trailing "=" in each case makes the string a pair, e.g. "M_=5" for Manufacturer
            // with value 5.
            switch (statistics)
            {
                case StatisticCategories.All:
                    sStatistics = "=";
                    break;
                case StatisticCategories.Manufacturer:
                    sStatistics = "M_=";
                    break;
                case StatisticCategories.Upos:
                    sStatistics = "U_=";
                    break;
                default:
                    PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                    throw ex;
            }

            // Null value is rejected only after a valid category has been mapped.
            if (value == null)
            {
                PosControlException ex = new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                throw ex;
            }

            sStatistics += value.ToString();

            // The final string is one prefix-and-value pair, never a comma-joined list.
            UpdateStatistics(sStatistics);
        }


        /// <summary>
        /// Compares the firmware version of the file with the existing firmware version.
        /// </summary>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // Defaults to 0 so the cast below has a defined input when the override leaves it
            // unset.
            int result = 0;

            CompareFirmwareVersion(firmwareFileName, ref result);
       
            // The integer written by the protected overload is cast to CompareFirmwareResult
            // without validation.
            return (CompareFirmwareResult)result;
        }

        /// <summary>
        /// Compares the firmware version of the file with the existing firmware version.
        /// </summary>
        protected virtual void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            // Validates state with true, true; the base method never assigns result, so supporting
            // devices must override it.
            VerifyState(true, true);

            // If the device doesn't support firmware version comparison, exception will be thrown.
            if (!CapCompareFirmwareVersion)
            {
                // Reached only when VerifyState returned normally and the capability is false; an
                // override that skips base bypasses this check.
                PosControlException ex = new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
                throw ex;
            }
        }

        #endregion

            #endregion

        #region Logging

        #endregion

        #region Exception Handling

        #endregion

        #endregion Service Shim overridden methods
    }
#pragma warning restore 618
}
