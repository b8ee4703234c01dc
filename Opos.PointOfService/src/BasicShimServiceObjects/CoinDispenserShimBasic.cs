/*
 * Wraps the Microsoft.PointOfService coin dispenser base class so that a derived class only has to
 * provide device calls that take strings and ref parameters. Each sealed public override runs
 * state and capability checks, packs its typed arguments into a single delimited string, and calls
 * the matching protected abstract primitive. Cash counts are exchanged as "coins;bills" text with
 * comma-separated "nominal:count" entries, and the read path parses back what the adjust path
 * writes. Statistics requests become comma-joined names, "name=value" pairs or category prefixes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    public abstract partial class CoinDispenserShimBasic : CoinDispenserBasic
    {
		/// <summary>
		/// The derived class implements these primitives; every sealed override below prepares a
		/// string or ref arguments and then delegates to one of them.
		/// </summary>
		protected abstract void DirectIO
			(int command, ref int data, ref object obj);
		protected abstract void ResetStatistics(string statistics);
		protected abstract void RetrieveStatistics(ref string statistics);
		protected abstract void UpdateStatistics(string statistics);
		/// <summary>
		/// Expected to return text such as "10:4,50:1;500:2", with coins before the semicolon and
		/// bills after it, together with the discrepancy flag; ReadCashCounts() turns this text
		/// into objects.
		/// </summary>
		protected abstract void ReadCashCounts(ref string cashCounts,
                 ref bool discrepancy);
		/// <summary>
		/// Receives text in the same coins;bills layout that the IEnumerable overload of
		/// AdjustCashCounts produces.
		/// </summary>
		protected abstract new void AdjustCashCounts(string cashCounts);
		
		public CoinDispenserShimBasic()
            : base()
        {
        }

		/// <summary>
		/// The implementation may change data and obj through the ref parameters, and their final
		/// values are what the returned DirectIOData holds.
		/// </summary>
		public sealed override DirectIOData DirectIO(int command, int data,
    		Object obj)
		{
			DirectIO(command, ref data, ref obj);
    		return new DirectIOData(data, obj);
		}

		/// <summary>
		/// A reset needs both statistics capabilities. A null name is refused, but any other
		/// string, including "", is forwarded unchanged.
		/// </summary>
		public sealed override void ResetStatistic(String statistic)
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			if (CapUpdateStatistics != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support updating statistics.",
    					ErrorCode.Illegal);
			}
			if (statistic == null)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			ResetStatistics(statistic);
		}
	
		/// <summary>
		/// Passes "", which stands for every statistic, as StatisticCategories.All also does.
		/// </summary>
		public sealed override void ResetStatistics()
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			if (CapUpdateStatistics != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support updating statistics.",
    					ErrorCode.Illegal);
			}
			ResetStatistics("");
		}
	
		public sealed override void ResetStatistics(
			StatisticCategories statistics)
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			if (CapUpdateStatistics != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support updating statistics.",
    					ErrorCode.Illegal);
			}
			// Category prefixes: All is "", Manufacturer is "M_" and Upos is "U_". An unknown enum
			// value throws Illegal before the implementation is called.
			String category = "";
			switch (statistics)
			{
				case StatisticCategories.All:
					category = "";
					break;
				case StatisticCategories.Manufacturer:
					category = "M_";
					break;
				case StatisticCategories.Upos:
					category = "U_";
					break;
				default:
    				throw new
    					PosControlException(
    						"An invalid parameter value was specified.",
							ErrorCode.Illegal);
			}
			ResetStatistics(category);
		}

		public sealed override void ResetStatistics(String[] statistics)
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			if (CapUpdateStatistics != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support updating statistics.",
    					ErrorCode.Illegal);
			}
			// The array must be non-null, non-empty and free of null elements. For example,
			// {"X","Y"} is then forwarded as "X,Y".
			if (statistics == null ||
				statistics.Length == 0)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			if (Array.IndexOf(statistics, null) != -1)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			String names = "";
			
			names = String.Join(",", statistics);
			ResetStatistics(names);
		}
	
		/// <summary>
		/// Reading only needs CapStatisticsReporting. The ref call overwrites statistic with the
		/// device's answer, so the same variable is returned.
		/// </summary>
		public sealed override String RetrieveStatistic(String statistic)
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
					PosControlException(
						"The device does not support statistics.",
						ErrorCode.Illegal);
			}
			if (statistic == null)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			RetrieveStatistics(ref statistic);
			return statistic;
		}
		
		public sealed override String RetrieveStatistics()
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			// Starting from "" asks for all statistics, and the answer comes back in the same
			// variable.
			String statistics = "";
			RetrieveStatistics(ref statistics);
			return statistics;
		}
	
		public sealed override String RetrieveStatistics(
			StatisticCategories statistics)
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			// Uses the same prefix mapping as the reset overload; after the call, category holds
			// the returned statistics text rather than the prefix.
			String category = "";
			switch (statistics)
			{
				case StatisticCategories.All:
					category = "";
					break;
				case StatisticCategories.Manufacturer:
					category = "M_";
					break;
				case StatisticCategories.Upos:
					category = "U_";
					break;
				default:
    				throw new
    					PosControlException(
    						"An invalid parameter value was specified.",
							ErrorCode.Illegal);
			}
			RetrieveStatistics(ref category);
			return category;
		}

		public sealed override String RetrieveStatistics(
			String[] statistics)
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			if (statistics == null ||
				statistics.Length == 0)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			if (Array.IndexOf(statistics, null) != -1)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			// The joined names are sent as the request and replaced in place by the result text.
			String names = "";
			
			names = String.Join(",", statistics);
			RetrieveStatistics(ref names);
			return names;
		}
		
		public sealed override void UpdateStatistic(String name, 
			Object value)
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			if (CapUpdateStatistics != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support updating statistics.",
    					ErrorCode.Illegal);
			}
			if (name == null ||
				value == null)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			// Sends one pair built with value.ToString(); for example, "Count" and 3 become
			// "Count=3".
			String statistics =
				name + "=" + value.ToString();
			UpdateStatistics(statistics);
		}
	
		public sealed override void UpdateStatistics(
			Statistic[] statistics)
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			if (CapUpdateStatistics != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support updating statistics.",
    					ErrorCode.Illegal);
			}
			if (statistics == null ||
				statistics.Length == 0)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			// Every entry is validated before the joined string is sent, so one bad entry throws
			// and the implementation receives nothing. For example, two entries A=1 and B=2 become
			// "A=1,B=2".
			String newStats = "";
			String[] p = new String[statistics.Length];
			int i = 0;
			foreach (Statistic stat in statistics)
			{
				if (stat == null ||
					stat.Name == null ||
					stat.Value == null)
				{
    				throw new
    					PosControlException(
    						"An invalid parameter value was specified.",
							ErrorCode.Illegal);
				}
				p[i++] = stat.Name + "=" + stat.Value.ToString();
			}
			newStats = String.Join(",", p);
			UpdateStatistics(newStats);
		}
	
		public sealed override void UpdateStatistics(
			StatisticCategories statistics,
			object value)
		{
			VerifyState(true, true);
			if (CapStatisticsReporting != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support statistics.",
    					ErrorCode.Illegal);
			}
			if (CapUpdateStatistics != true)
			{
    			throw new
    				PosControlException(
    					"The device does not support updating statistics.",
    					ErrorCode.Illegal);
			}
			// Each prefix already ends in "=", so Upos with value 0 is sent as "U_=0". An invalid
			// category is reported before a null value is checked.
			String category = "";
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
    				throw new
    					PosControlException(
    						"An invalid parameter value was specified.",
							ErrorCode.Illegal);
			}
			if (value == null)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			category += value.ToString();
			UpdateStatistics(category);
		}

		/// <summary>
		/// Reads the result as an int through the ref overload and casts it without a range check,
		/// so the int must be a valid CompareFirmwareResult value.
		/// </summary>
		public sealed override CompareFirmwareResult
            CompareFirmwareVersion(String firmwareFileName)
        {
            int result = 0;
            CompareFirmwareVersion(firmwareFileName, ref result);
            return (CompareFirmwareResult)result;
        }

		/// <summary>
		/// Parses the coins;bills text. For example, "10:4;500:2" gives Coin 10×4 and Bill 500×2,
		/// and the device's discrepancy flag is returned with the list.
		/// </summary>
		public sealed override CashCounts ReadCashCounts()
		{
			String cashCounts = null;
			bool discrepancy = false;
			ReadCashCounts(ref cashCounts, ref discrepancy);
    		// Empty or null text gives an empty list, while the discrepancy flag is still passed
    		// through.
    		if (cashCounts == null || cashCounts.Length == 0)
    			return new CashCounts(new CashCount[0], discrepancy);
    		
    		ArrayList counts = new ArrayList();
    		String[] descriptions = cashCounts.Split(';');
    		// Three or more segments are not understood and yield an empty list, not an exception.
    		if (descriptions.Length <= 2)
    		{
        		for (int iii = 0; iii < descriptions.Length; iii++)
        		{
            		// A blank segment is skipped, so ";500:2" produces only a Bill entry, because
            		// the bills sit at index 1.
            		if (descriptions[iii] != null &&
            			descriptions[iii].Length != 0)
            		{
                		String[] values = descriptions[iii].Split(',');
                		for (int jjj = 0; jjj < values.Length; jjj++)
                		{
                    		if (values[jjj] != null &&
                    			values[jjj].Length != 0)
                    		{
                        		// Entries that do not split into exactly two parts are ignored. A
                        		// non-numeric part makes Int32.Parse throw a FormatException to
                        		// the caller.
                        		String[] desc = values[jjj].Split(':');
                        		if (desc.Length == 2)
                        		{
                            		// Index 0 gives Coin and index 1 gives Bill. The first number
                            		// is the nominal value and the second is the count, matching
                            		// the order AdjustCashCounts writes.
                            		counts.Add(new CashCount(iii == 0 ?
                            		    CashCountType.Coin : 
                                        CashCountType.Bill,
                            			Int32.Parse(desc[0]),
                            			Int32.Parse(desc[1])));
                        		}
                    		}
                		}
            		}
        		}
    		}
    		// Copies the ArrayList into a CashCount array, keeping the order of the text.
    		CashCount[] list = new CashCount[counts.Count];
    		for (int iii = 0; iii < counts.Count; iii++)
    		{
        		list[iii] = (CashCount)counts[iii];
    		}
    		return new CashCounts(list, discrepancy);
		}
		
		/// <summary>
		/// Serializes the counts into the coins;bills text that ReadCashCounts parses, so values
		/// written here read back unchanged.
		/// </summary>
		public sealed override void AdjustCashCounts(
			IEnumerable<CashCount> CashCounts)
		{
			VerifyState(true, true);
			if (CashCounts == null)
			{
    			throw new
    				PosControlException(
    					"An invalid parameter value was specified.",
						ErrorCode.Illegal);
			}
			
			IEnumerator<CashCount> covers = CashCounts.GetEnumerator();
			String temp = "";
			String temp1 = "";
			CashCount cover = new CashCount();
			// Coins go into temp and bills into temp1, each as nominal:count with commas between
			// entries; any other type is ignored.
			while(covers.MoveNext())
			{
				cover = covers.Current;
				if (cover.Type == CashCountType.Coin)
				{
					if (temp.Length != 0)
						temp += ",";
					temp += cover.NominalValue.ToString();
					temp += ":";
					temp += cover.Count.ToString();					
				}
				else if  (cover.Type == CashCountType.Bill)
				{
					if (temp1.Length != 0)
						temp1 += ",";
					temp1 += cover.NominalValue.ToString();
					temp1 += ":";
					temp1 += cover.Count.ToString();					
				}
			}
			// Either branch prefixes ";" whenever bills exist, so bills always occupy the second
			// segment. Coins only produce no semicolon, and an empty sequence sends "". For
			// example, Coin 10×4 and Bill 500×2 give "10:4;500:2", and bills alone give ";500:2".
			if (temp.Length != 0 && temp1.Length != 0)
				temp1 = ";" + temp1;
			else if (temp.Length == 0 && temp1.Length != 0)
				temp1 = ";" + temp1;
			AdjustCashCounts(temp + temp1);
		}
	}
}
