using System;

using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

namespace Opos.PointOfService.BasicShimServiceObjects
{
	/// <summary>OPOS Electronic Value Rw Control Basic Service Object - Shim version</summary>
	/// <since>Release 1.12</since>
	public abstract partial class ElectronicValueRWShimBasic: ElectronicValueRWBasic
	{

		#region Protected methods

		/// <summary>Shim version of method <see cref="DeviceControl.DirectIO(int, int, object)">DirectIO</see></summary> 
		/// <since>Release 1.13</since>
		protected abstract void DirectIO(int command, ref int data, ref object obj);
	
		/// <summary>Shim version of method <see cref="ElectronicValueRWBasic.ActivateService(int, object, out EVRWResult)">ActivateService</see></summary> 
		/// <since>Release 1.13</since>
		protected abstract void ActivateService(ref int data, ref object obj);
	
		/// <summary>Shim version of method <see cref="ElectronicValueRWBasic.UpdateKey(int, object, out EVRWResult)">UpdateKey</see></summary> 
		/// <since>Release 1.13</since>
		protected abstract void UpdateKey(ref int data, ref object obj);

		/// <summary>Shim version of the statistics reset methods; receives a comma separated list of statistics</summary> 
		/// <since>Release 1.14</since>
		protected abstract void ResetStatistics(string statistics);

		/// <summary>Shim version of the statistics retrieval methods; receives a comma separated list of statistics and returns the result in it</summary> 
		/// <since>Release 1.14</since>
		protected abstract void RetrieveStatistics(ref string statistics);

		/// <summary>Shim version of the statistics update methods; receives a comma separated list of name=value pairs</summary> 
		/// <since>Release 1.14</since>
		protected abstract void UpdateStatistics(string statistics);
	
		#endregion Protected methods

		/// <summary>Creates the service object</summary>
		public ElectronicValueRWShimBasic()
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

			// The shim overload may change data and obj in place through ref; those changed values
			// are what go back in the result.
			DirectIO(command, ref data, ref obj);
			
			return new DirectIOData(data, obj);

		}

		#endregion #region DirectIO Methods
		#region ElectronicValueRW Methods

		/// <summary><see cref="ElectronicValueRWBasic.ActivateService(int, object, out EVRWResult)">ActivateService</see></summary> 
		/// <since>Release 1.13</since>
		public sealed override EVRWResult ActivateService(Int32 data, object obj)
		{

			// ActivateService and UpdateKey pass through with no state or capability checks; the
			// shim gets data and obj by ref and may replace both.
			ActivateService(ref data, ref obj);

			// The result carries the values the shim left in data and obj, which are the device's
			// output for this call.
			return new EVRWResult(data, obj);
		}

		/// <summary><see cref="ElectronicValueRWBasic.UpdateKey(int, object, out EVRWResult)">UpdateKey</see></summary> 
		/// <since>Release 1.13</since>
		public sealed override EVRWResult UpdateKey(Int32 data, object obj)
		{

			// Same ref pattern as ActivateService: what the shim writes into data and obj is
			// returned.
			UpdateKey(ref data, ref obj);

			return new EVRWResult(data, obj);
		}
		#endregion ElectronicValueRW Methods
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
				// A null name is rejected, but an empty string passes and reaches the shim as an
				// empty list, which ResetStatistics() also sends to mean every statistic.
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
			// string, Manufacturer "M_" and Upos "U_". Any other enum value is rejected.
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
				// and reset every statistic.
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal); 
			}

			// One null entry fails the whole call before any reset.
			if (Array.IndexOf(statistics, null) != -1)
			{
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			String arg = "";
			// The names are sent as one comma separated list, for example {"A", "B"} becomes
			// "A,B". Commas inside names are not escaped.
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
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			// 4) exec
			RetrieveStatistics(ref statistic);

			// Whatever the shim left in the ref string is returned, even if it did not change it.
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

			// The prefix is the request and is then overwritten by the shim's reply.
			string arg = "";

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
				// An empty array fails like null; otherwise the joined empty string would retrieve
				// every statistic.
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			// A null entry fails the call before the shim is asked for anything.
			if (Array.IndexOf(statistics, null) != -1)
			{
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			String arg = "";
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

			// For example name "A" and value 5 give "A=5". The text depends on the value's
			// ToString and the current culture.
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

			String[] _arg = new String[statistics.Length];
			int i = 0;
			
			foreach (var statistic in statistics)
			{
				// Any null entry, name or value stops the call before the shim is reached, so
				// nothing is applied from a partly bad array.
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
			// All sends "=" plus the value, Manufacturer "M_=" plus the value and Upos "U_=" plus
			// the value, for example "M_=0".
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

			// The category is checked first, so a bad category and a null value together report
			// the category.
			if (value == null)
			{
				throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
			}

			arg += value.ToString();

			UpdateStatistics(arg);

		}


		#endregion Statistics Methods
		#endregion Device Specific Methods
	}
}
