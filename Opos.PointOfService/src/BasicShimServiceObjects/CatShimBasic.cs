/*
 * Routes the UnifiedPOS statistics and DirectIO calls of the CAT base class through four
 * string-based protected abstract methods that a vendor subclass supplies. Every public statistics
 * overload is sealed and follows the same order. It calls VerifyState(true, true), checks
 * CapStatisticsReporting, checks CapUpdateStatistics for resets and updates, and validates its
 * arguments. It then encodes the request as one string and calls the vendor hook once. Because all
 * checks come before the hook, a rejected call never reaches device code, and each rejection is a
 * PosControlException with ErrorCode.Illegal.
 */
using System;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;


namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// CatShimBasic - Shared Api v1.11 WorkingGroup
    /// Device shim class that must be extended by the device vendor to support all OPOS and UnifiedPOS APIs based on the physical device functionality.
    /// </summary>
    /// <remarks>
    /// This Device Shim classes are part of ShimBasic.dll
    /// </remarks>
    public abstract partial class CatShimBasic : CatBasic
    {
        #region Shim layer members

        /// <summary>
        /// The ref parameters let the vendor return a changed data value and object, which the
        /// public DirectIO then wraps and returns.
        /// </summary>
        protected abstract void DirectIO( int command, ref int data, ref object obj );
        protected abstract void ResetStatistics( String statistics );
        /// <summary>
        /// Takes the request as input and is expected to replace it with the result text, because
        /// every caller returns that same string variable.
        /// </summary>
        protected abstract void RetrieveStatistics( ref String statistics );
        /// <summary>
        /// Gets all pairs in one comma-separated string, never one call per statistic.
        /// </summary>
        protected abstract void UpdateStatistics( String statistics );

        #endregion Shim


        /// <summary>
        /// Turns the by-value arguments into ref locals for the hook, then builds DirectIOData from
        /// the values the hook left in them.
        /// </summary>
        public sealed override DirectIOData DirectIO(Int32 command, Int32 data, Object obj) { DirectIO( command, ref data, ref obj ); return new DirectIOData( data, obj ); }

        public sealed override void ResetStatistic(String statistic)
        {
            // Both arguments are true, so in POS for .NET terms the device must be claimed and
            // enabled for any statistics call. The check comes before the capability checks, so an
            // unclaimed or disabled device fails here first.
            VerifyState(true, true); 
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // A null name throws, but an empty string goes to the hook as is.
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            ResetStatistics(statistic);
        }

        public sealed override void ResetStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Passing "" asks the hook to reset everything, the same string that
            // StatisticCategories.All produces.
            ResetStatistics("");
        }

        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            String stats = "";
            // All maps to "", Manufacturer to "M_" and Upos to "U_"; any other enum value throws.
            switch (statistics)
            {
                case StatisticCategories.All:
                    stats = "";
                    break;
                case StatisticCategories.Manufacturer:
                    stats = "M_";
                    break;
                case StatisticCategories.Upos:
                    stats = "U_";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            ResetStatistics(stats);
        }

        public sealed override void ResetStatistics(String[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            if (statistics == null || statistics.Length == 0)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // Rejects the whole array if any element is null, for example {"A", null}, so no
            // partial reset is sent.
            if (Array.IndexOf(statistics, null) != -1)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            String stats = "";
            stats = String.Join(",", statistics);
            ResetStatistics(stats);
        }

        public sealed override String RetrieveStatistic(String statistic)
        {
            VerifyState(true, true);
            // Retrieval needs only the reporting capability, not CapUpdateStatistics.
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // The caller's string is both the request and the result slot: the hook overwrites it,
            // and that value is returned.
            RetrieveStatistics(ref statistic);
            return statistic;
        }

        public sealed override String RetrieveStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }


            String stats = "";
            RetrieveStatistics(ref stats);
            return stats;
        }

        public sealed override String RetrieveStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            
            String stats = "";
            // Any value outside the three named categories throws before the hook is called.
            switch (statistics)
            {
                case StatisticCategories.All:
                    stats = "";
                    break;
                case StatisticCategories.Manufacturer:
                    stats = "M_";
                    break;
                case StatisticCategories.Upos:
                    stats = "U_";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            RetrieveStatistics(ref stats);

            return stats;
        }

        public sealed override String RetrieveStatistics(String[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (statistics == null || statistics.Length == 0)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            if (Array.IndexOf(statistics, null) != -1)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

           
            String stats = "";
            // {"A", "B"} is sent as "A,B", and the text the hook writes back is returned.
            stats = String.Join(",", statistics);
            RetrieveStatistics(ref stats);

            return stats;
        }

        public sealed override void UpdateStatistic(String name, Object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            if (name == null || value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Uses the value type's own ToString, so name "A" with value true gives "A=True".
            String stats = name + "=" + value.ToString();

            UpdateStatistics(stats);
        }
        
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            if (statistics == null || statistics.Length == 0)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            String stats = "";
            String[] arr = new String[statistics.Length];
            int i = 0;
            // Validates each entry while filling arr, and throws on the first bad one before the
            // hook runs, so a mixed array sends no updates at all.
            foreach (Statistic stat in statistics)
            {
                if (stat == null || stat.Name == null || stat.Value == null)
                {
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                }
                arr[i++] = stat.Name + "=" + stat.Value.ToString();
            }
            // {("A",1),("B",2)} is joined as "A=1,B=2".
            stats = String.Join(",", arr);
            UpdateStatistics(stats);
        }

        public sealed override void UpdateStatistics(StatisticCategories statistics, Object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            String cat = "";
            // Builds "prefix=value". With value 5, All gives "=5", Manufacturer "M_=5" and Upos
            // "U_=5". The category is checked before the value.
            switch (statistics)
            {
                case StatisticCategories.All:
                    cat = "=";
                    break;
                case StatisticCategories.Manufacturer:
                    cat = "M_=";
                    break;
                case StatisticCategories.Upos:
                    cat = "U_=";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            if (value == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            cat += value.ToString();

            UpdateStatistics(cat);
        }

        public sealed override CompareFirmwareResult CompareFirmwareVersion(String firmwareFileName)
        {
            // The two-argument overload writes its outcome into result, which starts at 0. The
            // integer is cast to CompareFirmwareResult without range checking, and no state check
            // is made in this method.
            int result = 0;
            CompareFirmwareVersion(firmwareFileName, ref result);

            return (CompareFirmwareResult)result;

        }
    }
}
