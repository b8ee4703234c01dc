/*
 * Maps the check scanner's public UnifiedPOS members onto a smaller set of vendor-implemented
 * protected abstract methods. Statistics overloads are sealed and run VerifyState(true, true), the
 * capability flags and argument checks in that order, then encode the request as a single
 * comma-separated or name=value string for one of three string hooks. DirectIO passes its
 * arguments by ref to the vendor and wraps the results. The crop-area and image methods only cast
 * their integer arguments to CropAreaID or CropAreaPosition and forward them, with no checks of
 * their own. Every rejection throws PosControlException with ErrorCode.Illegal before vendor code
 * runs.
 */
using System;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    
    /// <summary>
    /// CheckScannerShimBasic - Shared Api v1.11 WorkingGroup
    /// Device shim class that must be extended by the device vendor to support all OPOS and UnifiedPOS APIs based on the physical device functionality.
    /// </summary>
    /// <remarks>
    /// This Device Shim classes are part of ShimBasic.dll
    /// </remarks>
    public abstract partial class CheckScannerShimBasic : CheckScannerBasic
    {
        /// <summary>
        /// Vendor DirectIO; changes it makes to data and obj are returned to the caller through
        /// DirectIOData.
        /// </summary>
        protected abstract void DirectIO( int command, ref int data, ref object obj );
        protected abstract void ResetStatistics(String statistics);
        /// <summary>
        /// The hook replaces the request string with its result, since the public overloads return
        /// the variable they passed in.
        /// </summary>
        protected abstract void RetrieveStatistics(ref String statistics );
        protected abstract void UpdateStatistics (String statistics);
        /// <summary>
        /// Typed form of DefineCropArea, called by the public int overload. The area id arrives as
        /// CropAreaID, width and height as CropAreaPosition, and x and y stay plain integers.
        /// </summary>
        protected abstract void DefineCropArea(CropAreaID cropAreaId, int x, int y, CropAreaPosition width, CropAreaPosition height);
        /// <summary>
        /// Typed form of RetrieveImage, called by the public int overload with the id cast to
        /// CropAreaID.
        /// </summary>
        protected abstract void RetrieveImage(CropAreaID cropAreaId);
        protected abstract void StoreImage(CropAreaID cropAreaId);

        /// <summary>
        /// The hook can rewrite data and obj through ref, and the returned DirectIOData carries
        /// those rewritten values.
        /// </summary>
        public sealed override DirectIOData DirectIO(Int32 command, Int32 data, Object obj) { DirectIO( command, ref data, ref obj ); return new DirectIOData( data, obj ); }

        public sealed override void ResetStatistic(String statistic)
        {
            // Requires the scanner to be claimed and enabled; this is checked before any
            // capability flag or argument.
            VerifyState(true, true); 
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }
            // Null throws; an empty name is forwarded unchanged.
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

            // "" is the request for all statistics, matching StatisticCategories.All below.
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
            // Category to prefix: All gives "", Manufacturer gives "M_" and Upos gives "U_"; any
            // other value throws.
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
            // Any null element rejects the whole call, so nothing is reset. Empty strings are
            // still allowed.
            if (Array.IndexOf(statistics, null) != -1)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            String stats = "";
            // Joined with commas and no spaces, so {"A", "B"} becomes "A,B".
            stats = String.Join(",", statistics);
            ResetStatistics(stats);
        }

        public sealed override String RetrieveStatistic(String statistic)
        {
            VerifyState(true, true);
            // Only CapStatisticsReporting is needed to read statistics.
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (statistic == null)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Returns the same variable the hook received by ref, so the name comes back unchanged
            // if the hook does not write to it.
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
            // Unknown enum values throw before the hook is called.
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
            // {"A", "B"} goes out as "A,B", and the hook's replacement text is returned.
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

            // Name "A" with value 7 gives "A=7", formatted by the value's ToString.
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
            // All entries are checked before the hook call, so one null entry, name or value
            // cancels the whole update.
            foreach (Statistic stat in statistics)
            {
                if (stat == null || stat.Name == null || stat.Value == null)
                {
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                }
                arr[i++] = stat.Name + "=" + stat.Value.ToString();
            }
            // {("A",1),("B",2)} becomes "A=1,B=2".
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
            // The category prefix is the name of the pair. With value 0, All gives "=0",
            // Manufacturer "M_=0" and Upos "U_=0". A bad category is reported before a null value.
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


        public sealed override void DefineCropArea(int cropAreaId, int x, int y, int width, int height)
        {
            // A C# cast from int to an enum keeps the number even when no named member matches, so
            // every integer id, width and height reaches the vendor method. No VerifyState or
            // capability check is made here.
            DefineCropArea((CropAreaID)cropAreaId, x, y, (CropAreaPosition)width, (CropAreaPosition)height);
        }
        
        public sealed override void RetrieveImage(int cropAreaId)
        {
            // Same cast-only forwarding: the integer id becomes a CropAreaID unchanged.
            RetrieveImage((CropAreaID)cropAreaId);
        }

        public sealed override void StoreImage(int cropAreaId)
        {
            // Forwards the id as a CropAreaID without state, capability or range checks.
            StoreImage((CropAreaID)cropAreaId);
        }
		
        public sealed override CompareFirmwareResult CompareFirmwareVersion(String firmwareFileName)
        {
            // result starts at 0, and whatever integer the two-argument overload leaves in it is
            // cast directly to CompareFirmwareResult.
            int result = 0;
            CompareFirmwareVersion(firmwareFileName, ref result);

            return (CompareFirmwareResult)result;

        }

    }
}
