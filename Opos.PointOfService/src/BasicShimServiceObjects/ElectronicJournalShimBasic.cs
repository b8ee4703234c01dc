using System;

using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

namespace Opos.PointOfService.BasicShimServiceObjects
{
	/// <summary>OPOS Electronic Journal Control Basic Service Object - Shim version</summary>
	/// <since>Release 1.12</since>
	public abstract partial class ElectronicJournalShimBasic: ElectronicJournalBasic
	{

		#region Protected methods

		/// <summary>Shim version of method <see cref="DeviceControl.DirectIO(int, int, object)">DirectIO</see></summary> 
		/// <since>Release 1.13</since>
		protected abstract void DirectIO(int command, ref int data, ref object obj);

		/// <summary>Shim version of the statistics reset methods; receives a comma separated list of statistics</summary> 
		/// <since>Release 1.14</since>
		protected abstract void ResetStatistics(string statistics);

		/// <summary>Shim version of the statistics retrieval methods; receives a comma separated list of statistics and returns the result in it</summary> 
		/// <since>Release 1.14</since>
		protected abstract void RetrieveStatistics(ref string statistics);

		/// <summary>Shim version of the statistics update methods; receives a comma separated list of name=value pairs</summary> 
		/// <since>Release 1.14</since>
		protected abstract void UpdateStatistics(string statistics);

		/// <summary>Shim version of method <see cref="ElectronicJournalBasic.RetrieveCurrentMarker(MarkerType)">RetrieveCurrentMarker</see></summary>
		/// <since>Release 1.15</since>
		protected abstract void RetrieveCurrentMarker(MarkerType markerType, out string marker);

		/// <summary>Shim version of method <see cref="ElectronicJournalBasic.RetrieveMarker(MarkerType, int, int)">RetrieveMarker</see></summary>
		/// <since>Release 1.15</since>
		protected abstract void RetrieveMarker(MarkerType markerType, int sessionNumber, int documentNumber, out string marker);

		/// <summary>Shim version of method <see cref="ElectronicJournalBasic.RetrieveMarkerByDateTime(MarkerType, string, string)">RetrieveMarkerByDateTime</see></summary>
		/// <since>Release 1.15</since>
		protected abstract void RetrieveMarkerByDataTime(MarkerType markerType, string dateTime, string markerNumber, out string marker);

		/// <summary>Shim version of method <see cref="ElectronicJournalBasic.RetrieveMarkersDateTime(string)">RetrieveMarkersDateTime</see></summary>
		/// <since>Release 1.15</since>
		protected abstract void RetrieveMarkersDateTime(string marker, out string dateTime);
	
		#endregion Protected methods

		/// <summary>Creates the service object</summary>
		public ElectronicJournalShimBasic()
		{
		}

		#region Device Specific Methods

		#region DeviceControl Methods

		/// <summary><see cref="DeviceControl.CompareFirmwareVersion(string, out CompareFirmwareResult)">CompareFirmwareVersion</see></summary> 
		/// <param name="firmwareFileName">The full path and file name of the firmware file to compare with the device. </param>
		/// <returns>The result of the comparison. This parameter should be set to one of the following values:
		/// <list type="table">
		/// 	<listheader>
		///			<term>Value</term>
		///			<description>Meaning</description>
		/// 	</listheader>
		///		<item>
		///			<term><see cref="OposEventRepository.OPOS_CFV_UPDATE_FIRMWARE"/></term>
		///			<description>The firmware file has a more recent version than the firmware that is currently located on the device.</description>
		///		</item>
		///		<item>
		///			<term><see cref="OposEventRepository.OPOS_CFV_SAME_VERSION"/></term>
		///			<description>The version number of the specified firmware file and the firmware located on the device is the same.</description>
		///		</item>
		///		<item>
		///			<term><see cref="OposEventRepository.OPOS_CFV_OLDER_VERSION"/></term>
		///			<description>The firmware file has an older version than the firmware that is currently located on the device.</description>
		///		</item>
		///		<item>
		///			<term><see cref="OposEventRepository.OPOS_CFV_NO_COMPATIBILITY"/></term>
		///			<description>The firmware file is not compatible with its service objects.</description>
		///		</item>
		///		<item>
		///			<term><see cref="OposEventRepository.OPOS_CFV_USE_MANUAL"/></term>
		///			<description>No comparison could be performed with the file specified. Refer to the hardware vendor's documentation to determine the correct manual procedure to follow.</description>
		///		</item>
		/// </list></returns>
		/// <since>Release 1.13</since>
		public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
		{

			// The int is filled by an overload not declared in this class and is cast to the enum
			// without checking, so any value it writes comes back as is.
			int result = 0; //CompareFirmwareResult
			CompareFirmwareVersion(firmwareFileName, ref result);

			return (CompareFirmwareResult)result;
		}

		#endregion DeviceControl Methods
		#region DirectIO Methods
		/// <summary><see cref="DeviceControl.DirectIO(int, int, object)">DirectIO</see></summary> 
		/// <since>Release 1.13</since>
		public sealed override DirectIOData DirectIO(int command, int data, object obj)
		{

			// The shim overload may change data and obj in place through ref; the values after the
			// call, not the caller's originals, go back in the result.
			DirectIO(command, ref data, ref obj);
			
			// A caller reads the device's reply only from this DirectIOData, so the changed data
			// and obj must both be passed here.
			return new DirectIOData(data, obj);

		}

		#endregion #region DirectIO Methods
		#region Statistics Methods

		/// <summary><see cref="DeviceControl.ResetStatistic(string)">ResetStatistic</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override void ResetStatistic(string statistic)
		{

			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// 2.2) Verify Updating Statistics is supported

			if (!CapUpdateStatistics)
			{
				// not supported
				throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
			}

			// 3) Check arguments

			// 3.1) verify that statistic are not null

			if (statistic == null)
			{
				// A null name is rejected here, but an empty string passes and reaches the shim as
				// an empty list, which ResetStatistics() also sends to mean every statistic.
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			// 4) exec
			ResetStatistics(statistic);


		}

		/// <summary><see cref="DeviceControl.ResetStatistics()">ResetStatistics</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override void ResetStatistics()
		{

			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// 2.2) Verify Updating Statistics is supported

			if (!CapUpdateStatistics)
			{
				// not supported
				throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
			}

			// 3) exec
			ResetStatistics("");
		}

		/// <summary><see cref="DeviceControl.ResetStatistics(StatisticCategories)">ResetStatistics</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override void ResetStatistics(StatisticCategories statistics)
		{

			// 1) Verify state

			VerifyState(true, true);


			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// 2.2) Verify Updating Statistics is supported

			if (!CapUpdateStatistics)
			{
				// not supported
				throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
			}

			// 3) Check arguments

			// 3.1) map the category to its prefix

			string arg = "";

			// The shim gets one string, so a category becomes a name prefix: All gives an empty
			// string, Manufacturer "M_" and Upos "U_". Any other enum value, including one cast
			// from an int, is rejected.
			switch (statistics)
			{
				case StatisticCategories.All:
					arg = "";
					break;

				case StatisticCategories.Manufacturer:
					arg = "M_";
					break;

				case StatisticCategories.Upos:
					arg = "U_";
					break;

				default:
					throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);

			}

			//4) exec

			ResetStatistics(arg);


		}

		/// <summary><see cref="DeviceControl.ResetStatistics(string[])">ResetStatistics</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override void ResetStatistics(string[] statistics)
		{
			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// 2.2) Verify Updating Statistics is supported

			if (!CapUpdateStatistics)
			{
				// not supported
				throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
			}

			// 3) Check arguments

			// 3.1) verify that arg are not null
			if (statistics == null || statistics.Length == 0)
			{
				// An empty array fails like null, because joining it would give an empty string
				// and turn a narrow reset into a reset of every statistic.
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal); 
			}

			// One null entry fails the whole call before any reset, so no statistic is reset when
			// the list is partly bad.
			if (Array.IndexOf(statistics, null) != -1)
			{
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			String arg = "";
			// The names are sent as one comma separated list, for example {"A", "B"} becomes
			// "A,B". A comma inside a name is not escaped and would split it.
			arg = String.Join(",",statistics);

			// 4) exec
			ResetStatistics(arg);
		}

		/// <summary><see cref="DeviceControl.RetrieveStatistic(string)">RetrieveStatistic</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override String RetrieveStatistic(string statistic)
		{


			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// 3) Check Arguments

			// 3.1) verify that statistics are not null

			if (statistic == null)
			{
				// The requested name goes in through the ref string and the shim's answer comes
				// back in the same variable.
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			// 4) exec
			RetrieveStatistics(ref statistic);

			// Whatever the shim left in the ref string is returned, even if it did not change it,
			// so the caller can get back its own request.
			return statistic;
		}

		/// <summary><see cref="DeviceControl.RetrieveStatistics()">RetrieveStatistics</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override String RetrieveStatistics()
		{



			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// An empty request string asks the shim for every statistic; the reply replaces it.
			String statistic = "";

			// 3) exec
			RetrieveStatistics(ref statistic);

			return statistic;
		}

		/// <summary><see cref="DeviceControl.RetrieveStatistics(StatisticCategories)">RetrieveStatistics</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override String RetrieveStatistics(StatisticCategories statistics)
		{

			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// The prefix is the request and is then overwritten by the shim's reply, so arg holds
			// two different things before and after the call.
			string arg = "";

			// Same mapping as in ResetStatistics(StatisticCategories): All is the empty string and
			// the prefixes stand for the two groups of names.
			switch (statistics)
			{
				case StatisticCategories.All:
					arg = "";
					break;

				case StatisticCategories.Manufacturer:
					arg = "M_";
					break;

				case StatisticCategories.Upos:
					arg = "U_";
					break;

				default:
					throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);

			}

			RetrieveStatistics(ref arg);

			return arg;
		}

		/// <summary><see cref="DeviceControl.RetrieveStatistics(string[])">RetrieveStatistics</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override String RetrieveStatistics(string[] statistics)
		{

			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// 3) Check statistics

			// 3.1) verify that statistics are not null

			if (statistics == null || statistics.Length == 0)
			{
				// An empty array fails like null; otherwise the joined empty string would silently
				// retrieve every statistic.
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			// A null entry fails the call before the shim is asked for anything.
			if (Array.IndexOf(statistics, null) != -1)
			{
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			String arg = "";
			// For example {"A", "B"} gives "A,B". The shim reads and answers through the same
			// string.
			arg = String.Join(",",statistics);

			RetrieveStatistics(ref arg);

			return arg;
		}


		/// <summary><see cref="DeviceControl.UpdateStatistic(string, object)">UpdateStatistic</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override void UpdateStatistic(string name, object value)
		{
			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// 2.2) Verify Updating Statistics is supported

			if (!CapUpdateStatistics)
			{
				// not supported
				throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
			}

			// 3) Check Arguments

			// 3.1) verify that statistics are not null

			if (name == null || value == null)
			{
				// Both the name and the value must be present, since the value is turned into text
				// with ToString.
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			// For example name "A" and value 5 give "A=5". The text comes from the value's own
			// ToString, so its format follows the value's type and the current culture.
			String arg = name + "=" + value.ToString();

			UpdateStatistics(arg);
		}


		/// <summary><see cref="DeviceControl.UpdateStatistics(Statistic[])">UpdateStatistics</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override void UpdateStatistics(Statistic[] statistics)
		{

			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// 2.2) Verify Updating Statistics is supported

			if (!CapUpdateStatistics)
			{
				// not supported
				throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
			}

			// 3) Check statistics

			// 3.1) verify that statistics are not null

			if (statistics == null || statistics.Length == 0)
			{
				// An empty array fails like null, so the shim never gets an empty update list.
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			String arg = "";

			// One slot per input entry; i always equals the number of pairs built so far.
			String[] _arg = new String[statistics.Length];
			int i = 0;
			
			foreach (var statistic in statistics)
			{
				// Any null entry, name or value stops the call before the shim is reached, so no
				// update is applied from a partly bad array.
				if(statistic == null || statistic.Name == null || statistic.Value == null)
				{
					throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
				}

				_arg[i++] = statistic.Name + "=" + statistic.Value.ToString();
			}

			// For example pairs A=1 and B=2 give "A=1,B=2". Commas or '=' inside names or values
			// are not escaped.
			arg = String.Join(",",_arg);


			UpdateStatistics(arg);

		}

		/// <summary><see cref="DeviceControl.UpdateStatistics(StatisticCategories, object)">UpdateStatistics</see></summary> 
		/// <since>Release 1.14</since>
		public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
		{
			// 1) Verify state

			VerifyState(true, true);

			// 2) Check Capabilities

			// 2.1) Verify Statistics Reporting is supported 

			if (!CapStatisticsReporting)
			{
				// not supported
				throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
			}

			// 2.2) Verify Updating Statistics is supported

			if (!CapUpdateStatistics)
			{
				// not supported
				throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
			}

			// 3) Check Arguments

			// 3.1) map the category to its prefix and verify that value is not null
			String arg = "";
			// The name part becomes just the category prefix, so All sends "=" plus the value,
			// Manufacturer "M_=" plus the value and Upos "U_=" plus the value, for example "U_=0".
			switch (statistics)
			{
				case StatisticCategories.All:
					arg = "=";
					break;

				case StatisticCategories.Manufacturer:
					arg = "M_=";
					break;

				case StatisticCategories.Upos:
					arg = "U_=";
					break;

				default:
					throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			// The category is checked before the value, so a bad category and a null value
			// together report the category first.
			if (value == null)
			{
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			arg += value.ToString();

			UpdateStatistics(arg);

		}


		#endregion Statistics Methods

		#region Electronic Journal Control Methods

		/// <summary><see cref="ElectronicJournalBasic.RetrieveCurrentMarker(MarkerType)">RetrieveCurrentMarker</see></summary>
		/// <since>Release 1.15</since>
		public sealed override string RetrieveCurrentMarker(MarkerType markerType)
		{
				// Unlike the statistics calls, the journal marker calls pass through without state
				// or capability checks, so the shim must handle those itself.
				string _markerValue = "";
				RetrieveCurrentMarker(markerType, out _markerValue);
				return _markerValue;
		}

		/// <summary><see cref="ElectronicJournalBasic.RetrieveMarker(MarkerType, int, int)">RetrieveMarker</see></summary>
		/// <since>Release 1.15</since>
		public sealed override string RetrieveMarker(MarkerType markerType, int sessionNumber, int documentNumber)
		{
			string _marker = "";
			RetrieveMarker(markerType,sessionNumber,documentNumber, out _marker);
			return _marker;
		}


		/// <summary><see cref="ElectronicJournalBasic.RetrieveMarkerByDateTime(MarkerType, string, string)">RetrieveMarkerByDateTime</see></summary>
		/// <since>Release 1.15</since>
		public sealed override string RetrieveMarkerByDateTime(MarkerType markerType, string dateTime, string markerNumber)
		{
			string _marker = "";
			// The override is RetrieveMarkerByDateTime but it calls RetrieveMarkerByDataTime, the
			// shim name declared above, which implementers must match.
			RetrieveMarkerByDataTime(markerType, dateTime, markerNumber, out _marker);
			return _marker;
		}

		/// <summary><see cref="ElectronicJournalBasic.RetrieveMarkersDateTime(string)">RetrieveMarkersDateTime</see></summary>
		/// <since>Release 1.15</since>
		public sealed override string RetrieveMarkersDateTime(string marker)
		{
			string _marker = "";
			// The out value here is the date and time of the given marker, not another marker.
			RetrieveMarkersDateTime(marker, out _marker);
			return _marker;
		}




		#endregion ElectronicJournal Control Methods

		#endregion Device Specific Methods
	}
}
