/*
 * Sealed overrides of the tone indicator's statistics, DirectIO and firmware-comparison methods,
 * funnelling each call into a few protected abstract hooks so a derived class only implements
 * those. Every statistics method calls VerifyState(false, true) first, then checks
 * CapStatisticsReporting (and CapUpdateStatistics for reset and update), then validates its
 * arguments, and only then calls a hook. Arguments given as categories, arrays or Statistic
 * objects are flattened into one comma-separated string before the hook sees it. The DirectIO and
 * RetrieveStatistics hooks hand results back through ref parameters, which these overrides turn
 * into return values.
 */
namespace Opos.PointOfService.BasicShimServiceObjects
{
    using System;
    using Microsoft.PointOfService;
    using Microsoft.PointOfService.BaseServiceObjects;
    using Microsoft.PointOfService.BasicServiceObjects;
    
    #region ToneIndicatorShimBasic implementation

    // A simple shim base-class to eliminate the plethora of virtual functions that has grown over the years.
    // It acts as a base for a more concrete base that implements only the necessary unimplemented functions.
    public abstract partial class ToneIndicatorShimBasic : ToneIndicatorBasic
    {
        #region Base-class sealed overrides

        public sealed override DirectIOData DirectIO(int command, int data, Object obj)
        {
            // The hook may change data and obj through its ref parameters; their values after the
            // call, not the caller's originals, are packed into the returned DirectIOData.
            DirectIO(command, ref data, ref obj);
            return new DirectIOData(data, obj);
        }

        public sealed override void ResetStatistic(string statistic)
		{
			VerifyState(false, true);
			if (!this.CapStatisticsReporting)
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			if (!this.CapUpdateStatistics)
				throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            // Only null is rejected here; any other name, including an empty one, goes to the hook
            // unchanged. Each failed check throws PosControlException with ErrorCode.Illegal
            // before the hook is called.
            if (statistic == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            ResetStatistics(statistic);
		}

        public sealed override void ResetStatistics()
        {
            VerifyState(false, true);
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!this.CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            // This is the same string the StatisticCategories.All branch of the category overload
            // sends, so both calls reach the hook identically.
            ResetStatistics("");
        }

        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(false, true);
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!this.CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            string tmpStats = "";
            // All keeps the string used by the parameterless overload, Manufacturer becomes the
            // prefix M_ and User becomes U_; any other value cast to the enum is rejected rather
            // than treated as All.
            if (statistics == StatisticCategories.All)
                tmpStats = "";
            else if (statistics == StatisticCategories.Manufacturer)
                tmpStats = "M_";
            else if (statistics == StatisticCategories.User)
                tmpStats = "U_";
            else
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            ResetStatistics(tmpStats);
        }

        public sealed override void ResetStatistics(string[] statistics)
        {
            VerifyState(false, true);
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!this.CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
		    if ((statistics == null) || (statistics.Length == 0))
			    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
		    // Any null element is rejected here, since string.Join would otherwise turn it
		    // silently into an empty entry in the list.
		    if (Array.IndexOf(statistics, null) != -1)
			    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            string statList = "";
            // Example: {"A", "B"} is sent to the hook as "A,B".
            statList = string.Join(",", statistics);
            ResetStatistics(statList);
        }

        public sealed override String RetrieveStatistic(String statistic)
        {
            VerifyState(false, true);
            // Retrieval only needs CapStatisticsReporting; unlike reset and update,
            // CapUpdateStatistics is not checked.
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
		    if (statistic == null)
			    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // The name goes in by ref and whatever the hook leaves in it is returned, so one
            // variable carries both the request and the result.
            RetrieveStatistics(ref statistic);
            return statistic;
        }

        public sealed override String RetrieveStatistics()
        {
            VerifyState(false, true);
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            String retString = "";
            // Starts from the same request string the All category uses and returns whatever the
            // hook writes back.
            RetrieveStatistics(ref retString);
            return retString;
        }

        public sealed override String RetrieveStatistics(StatisticCategories statistics)
        {
            VerifyState(false, true);
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
	        string retString = "";
            if (statistics == StatisticCategories.All)
                retString = "";
            else if (statistics == StatisticCategories.Manufacturer)
                retString = "M_";
            else if (statistics == StatisticCategories.User)
                retString = "U_";
            else
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // The category prefix is the request; the hook overwrites it with the reply that is
            // returned.
            RetrieveStatistics(ref retString);
            return retString;
        }

        public sealed override String RetrieveStatistics(String[] statistics)
        {
            VerifyState(false, true);
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if ((statistics == null) || (statistics.Length == 0))
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            if (Array.IndexOf(statistics, null) != -1)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // Serialize the string array in CSV format
            string retString = "";
            // Example: {"A", "B"} is sent as "A,B" and then replaced by the hook's reply.
            retString = string.Join(",", statistics);
            RetrieveStatistics(ref retString);
            return retString;
        }

        public sealed override void UpdateStatistic(String name, Object value)
        {
            VerifyState(false, true);
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!this.CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
		    // Both are checked before value.ToString() is called. Example: name "X" and value 5
		    // give "X=5".
		    if ((name == null) || (value == null))
			    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            string statString = name + "=" + value.ToString();
            UpdateStatistics(statString);
        }

        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(false, true);
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!this.CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            if ((statistics == null) || (statistics.Length == 0))
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            string statList = "";
            String[] retString = new string[statistics.Length];
            int i = 0;
            foreach (Statistic stat in statistics)
            {
                // Every entry is validated inside the loop before anything is sent, so one bad
                // entry throws and the hook is never called with a partial list.
                if ((stat == null) || (stat.Name == null) || (stat.Value == null))
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                retString[i++] = stat.Name + "=" + stat.Value.ToString();
            }
            // Serialize the string array in CSV format
            statList = string.Join(",", retString);
            // Example: entries named A and B with values 1 and 2 are sent as "A=1,B=2".
            UpdateStatistics(statList);
        }

        public sealed override void UpdateStatistics(StatisticCategories statistics, Object value)
        {
            VerifyState(false, true);
            if (!this.CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            if (!this.CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            string statName = "";
            // The category supplies the name part with its equals sign already attached. Example:
            // Manufacturer with value 0 sends "M_=0", while All with value 3 sends "=3".
            if (statistics == StatisticCategories.All)
                statName = "=";
            else if (statistics == StatisticCategories.Manufacturer)
                statName = "M_=";
            else if (statistics == StatisticCategories.User)
                statName = "U_=";
            else
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            // The value is checked after the category, so an invalid category is reported first
            // even when the value is also null.
            if (value == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            statName += value.ToString();
            UpdateStatistics(statName);
        }

        #endregion

        #region Miscellaneous functions
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{
			int result = 0;
			// The ref overload fills an integer, starting at 0, that is cast directly to
			// CompareFirmwareResult, so its numbers must match that enum's values.
			CompareFirmwareVersion(firmwareFileName, ref result);
			return (Microsoft.PointOfService.CompareFirmwareResult)result;
		}
        #endregion

        /// <summary>
        /// Implemented by the derived class; data and obj are read and written in place, and the
        /// public DirectIO returns their final values.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Receives the string built by the public reset overloads: a single name, a category
        /// prefix or a comma-separated list of names.
        /// </summary>
        protected abstract void ResetStatistics(string statistics);
        /// <summary>
        /// Called with the request string and expected to replace it with the result that the
        /// public retrieve overloads return.
        /// </summary>
        protected abstract void RetrieveStatistics(ref string statistics);
        /// <summary>
        /// Receives one or more name=value pairs joined by commas, where the name part may be a
        /// category prefix.
        /// </summary>
        protected abstract void UpdateStatistics(string statistics);
    }
    #endregion ToneIndicatorShimBasic implementation
}
