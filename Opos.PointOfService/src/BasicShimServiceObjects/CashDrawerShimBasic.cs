/*
 * Adapts the POS for .NET cash drawer base class to a small set of string-based vendor methods.
 * Each sealed public statistics overload first calls VerifyState, then checks
 * CapStatisticsReporting (and CapUpdateStatistics for resets and updates), then validates its
 * arguments. Only after that does it encode its input as one string and call the matching
 * protected abstract method. A vendor subclass therefore implements DirectIO and three statistics
 * methods that take strings, and every typed overload is built on top of them. Each failed check
 * throws PosControlException with ErrorCode.Illegal before any vendor code runs.
 */
using System;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// CashDrawerShimBasic - Shared Api v1.11 WorkingGroup
    /// Device shim class that must be extended by the device vendor to support all OPOS and UnifiedPOS APIs based on the physical device functionality.
    /// </summary>
    /// <remarks>
    /// This Device Shim classes are part of ShimBasic.dll
    /// </remarks>
    public abstract partial class CashDrawerShimBasic : CashDrawerBasic
    {
        /// <summary>
        /// Vendor hook for DirectIO. The data and obj parameters are ref so the implementation can
        /// write results back, and the public override below returns those results.
        /// </summary>
        protected abstract void DirectIO( int command, ref int data, ref object obj );
        protected abstract void ResetStatistics(String statistics);
        /// <summary>
        /// Receives the request string and must overwrite it with the result, because the public
        /// overloads return that same variable. The request is empty for all statistics, a category
        /// prefix, or a comma-separated list of names.
        /// </summary>
        protected abstract void RetrieveStatistics(ref String statistics );
        /// <summary>
        /// Receives one string of name=value pairs joined by commas, as built by the public
        /// UpdateStatistic and UpdateStatistics overloads.
        /// </summary>
        protected abstract void UpdateStatistics (String statistics);

        /// <summary>
        /// Copies the by-value arguments into ref locals and lets the vendor hook change them. It
        /// then packs the changed data and obj into DirectIOData, so the caller sees whatever the
        /// hook wrote, not what it passed in.
        /// </summary>
        public sealed override DirectIOData DirectIO(Int32 command, Int32 data, Object obj) { DirectIO( command, ref data, ref obj ); return new DirectIOData( data, obj ); }

        public sealed override void ResetStatistic(String statistic)
        {
            // VerifyState's first argument, mustBeClaimed in POS for .NET, is false in every
            // method of this class, so statistics calls need the drawer enabled but not claimed;
            // the other shims here pass true. Because it runs first, a state error is reported
            // before any capability or parameter error.
            VerifyState(false, true); 
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // Only null is rejected; an empty string is passed to the hook unchanged.
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            ResetStatistics(statistic);
        }

        public sealed override void ResetStatistics()
        {
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // An empty string requests every statistic, the same string that
            // StatisticCategories.All produces in the overload below.
            ResetStatistics("");
        }

        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            String stats = "";
            // Maps the category to the prefix string the hook receives: All gives "", Manufacturer
            // gives "M_" and Upos gives "U_". Any other value, such as an integer cast to the
            // enum, throws before the hook is called.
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
            VerifyState(false, true);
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
            // Array.IndexOf with null finds any null element, so {"A", null} is rejected as a
            // whole and nothing is reset. Elements that are empty strings still pass.
            if (Array.IndexOf(statistics, null) != -1)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            String stats = "";
            // Names are joined with commas and no spaces, so {"A", "B"} becomes "A,B".
            stats = String.Join(",", statistics);
            ResetStatistics(stats);
        }

        public sealed override String RetrieveStatistic(String statistic)
        {
            VerifyState(false, true);
            // Reading statistics checks only CapStatisticsReporting; CapUpdateStatistics is
            // checked only on the reset and update paths.
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // The parameter itself goes in by ref, so whatever the hook writes into it becomes the
            // return value. If the hook leaves it untouched, the caller gets back the name it
            // asked for.
            RetrieveStatistics(ref statistic);
            return statistic;
        }

        public sealed override String RetrieveStatistics()
        {
            VerifyState(false, true);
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
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            
            String stats = "";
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
            VerifyState(false, true);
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
            // {"A", "B"} is sent as "A,B", and the same variable, once the hook has overwritten
            // it, is returned.
            stats = String.Join(",", statistics);
            RetrieveStatistics(ref stats);

            return stats;
        }

        public sealed override void UpdateStatistic(String name, Object value)
        {
            VerifyState(false, true);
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

            // Builds one pair using the value's own ToString, so name "A" and value 3 give "A=3".
            String stats = name + "=" + value.ToString();

            UpdateStatistics(stats);
        }
        
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(false, true);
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
            // Every entry is checked before the hook is called, so a single null entry, name or
            // value throws and sends no update, even for valid entries earlier in the array. The
            // counter i keeps arr in step with the loop.
            foreach (Statistic stat in statistics)
            {
                if (stat == null || stat.Name == null || stat.Value == null)
                {
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                }
                arr[i++] = stat.Name + "=" + stat.Value.ToString();
            }
            // {("A",1),("B",2)} gives "A=1,B=2".
            stats = String.Join(",", arr);
            UpdateStatistics(stats);
        }

        public sealed override void UpdateStatistics(StatisticCategories statistics, Object value)
        {
            VerifyState(false, true);
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            String cat = "";
            // Builds a name=value pair whose name is the category prefix. With value 0, All gives
            // "=0", Manufacturer gives "M_=0" and Upos gives "U_=0". The category is checked
            // before the value, so a bad category is reported even when value is also null.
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
            // result starts at 0 and is cast to CompareFirmwareResult after the two-argument
            // overload runs, so the return is whatever integer that call leaves in result. This
            // method makes no VerifyState or capability check itself.
            int result = 0;
            CompareFirmwareVersion(firmwareFileName, ref result);

            return (CompareFirmwareResult)result;

        }
    }
}
