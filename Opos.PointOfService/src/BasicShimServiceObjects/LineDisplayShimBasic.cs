/*
 * Wraps the typed LineDisplay base class API around protected hooks that a derived device class
 * implements with plain strings, ints and ref parameters. Statistics calls run VerifyState(true,
 * true), then check CapStatisticsReporting and, for resets and updates, CapUpdateStatistics, then
 * validate their arguments. Only then do they call ResetStatistics, RetrieveStatistics or
 * UpdateStatistics with a single flattened string. DirectIO, ReadCharacterAtCursor and
 * CompareFirmwareVersion hand a local to the hook by reference and return what it holds afterward.
 * The int bitmap overloads only cast their arguments to DisplayBitmapWidth and
 * DisplayBitmapAlignment and forward them to the enum-typed hooks.
 */
using System;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// LineDisplay shim that implements the API that a LineDisplay device intended to be used
    /// via the Shim should implement.
    /// </summary>
    public abstract class LineDisplayShimBasic : LineDisplayBasic
    {
        #region IAssumeLineDisplayDeviceBehavior

        /// <summary>
        /// The hook may overwrite data and obj, and the returned DirectIOData carries their values
        /// after the call.
        /// </summary>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            DirectIO(command, ref data, ref obj);

            return new DirectIOData(data, obj);
        }

        /// <summary>
        /// The derived class implements its own command set here and sends any reply back through
        /// the two ref parameters.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Sealed so that reading the character goes only through the ref hook below.
        /// </summary>
        public sealed override int ReadCharacterAtCursor()
        {
            // Stays 0 if the hook never assigns it, and that 0 is then what the caller receives.
            int character = 0;

            ReadCharacterAtCursor(ref character);
            return character;
        }

        /// <summary>
        /// Must store the character code found at the cursor into the ref parameter.
        /// </summary>
        protected abstract void ReadCharacterAtCursor(ref int charcter);

        /// <summary>
        /// Reset requires both statistics capabilities. Only null is refused, so an empty name
        /// reaches the hook as "".
        /// </summary>
        public sealed override void ResetStatistic(string statistic)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistic)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            ResetStatistics(statistic);
        }

        /// <summary>
        /// Hands the hook an empty string, which is identical to what the All category produces, so
        /// the hook cannot tell these two calls apart.
        /// </summary>
        public sealed override void ResetStatistics()
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Actual logic
            ResetStatistics("");
        }

        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            string prefix = "";
            // Turns the category into the prefix sent to the hook: "" for All, "M_" for
            // Manufacturer and "U_" for Usage. Values outside these three throw in the default
            // branch.
            switch (statistics)
            {
                case StatisticCategories.All:
                    prefix = "";
                    break;
                case StatisticCategories.Manufacturer:
                    prefix = "M_";
                    break;
                case StatisticCategories.Usage:
                    prefix = "U_";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            ResetStatistics(prefix);
        }

        /// <summary>
        /// Needs a non-null, non-empty array with no null element. The names are then comma-joined
        /// into one string.
        /// </summary>
        public sealed override void ResetStatistics(string[] statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistics || 0 == statistics.Length)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // A result of -1 from Array.IndexOf means no element is null. Finding a null throws
            // before anything is joined.
            if (-1 != Array.IndexOf(statistics, null))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            string statsList = "";
            // {"X", "Y", "Z"} becomes "X,Y,Z", and a single name is passed without a comma.
            statsList = string.Join(",", statistics);
            ResetStatistics(statsList);
        }

        /// <summary>
        /// Retrieval checks only CapStatisticsReporting, unlike reset and update, which also need
        /// CapUpdateStatistics.
        /// </summary>
        public sealed override string RetrieveStatistic(string statistic)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistic)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            RetrieveStatistics(ref statistic);
            // The variable that carried the name in now carries the hook's reply out. If the hook
            // leaves it alone, the name is echoed back.
            return statistic;
        }

        /// <summary>
        /// Asks the hook for everything by passing an empty string, which is the same request the
        /// All category makes.
        /// </summary>
        public sealed override string RetrieveStatistics()
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Actual logic
            string statistics = "";
            RetrieveStatistics(ref statistics);

            return statistics;
        }

        /// <summary>
        /// Builds the same category prefix as reset and passes it as the request.
        /// </summary>
        public sealed override string RetrieveStatistics(StatisticCategories statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            string prefix = "";
            switch (statistics)
            {
                case StatisticCategories.All:
                    prefix = "";
                    break;
                case StatisticCategories.Manufacturer:
                    prefix = "M_";
                    break;
                case StatisticCategories.Usage:
                    prefix = "U_";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            RetrieveStatistics(ref prefix);
            // Returns the reply the hook wrote over the prefix, or the prefix itself if the hook
            // wrote nothing.
            return prefix;
        }

        /// <summary>
        /// After the same array checks as reset, the comma-joined names are the request going in
        /// and, on return, the reply.
        /// </summary>
        public sealed override string RetrieveStatistics(string[] statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistics || 0 == statistics.Length)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            if (-1 != Array.IndexOf(statistics, null))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            string statsList = "";
            statsList = string.Join(",", statistics);
            RetrieveStatistics(ref statsList);
            return statsList;
        }

        /// <summary>
        /// Formats one pair as name=value with value.ToString(), so "Hits" and 7 give "Hits=7". A
        /// null name or value throws first.
        /// </summary>
        public sealed override void UpdateStatistic(string name, object value)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if ((null == name) || (null == value))
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            string stats = name + "=" + value.ToString();
            UpdateStatistics(stats);
        }

        /// <summary>
        /// Checks the array as a whole, then checks each entry while building pairs. The hook runs
        /// only once every entry has passed.
        /// </summary>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            if (null == statistics || 0 == statistics.Length)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            // Actual logic
            string statsList = "";
            string[] statistisList = new string[statistics.Length];
            int i = 0;
            // Build an array of N=V strings
            foreach (Statistic stat in statistics)
            {
                // Rejects a null entry, a null Name or a null Value. Any pairs already built are
                // dropped, because the exception leaves before the join.
                if (null == stat || null == stat.Name || null == stat.Value)
                {
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
                }
                // Each entry becomes Name=Value, with the value turned to text by ToString().
                statistisList[i++] = stat.Name + "=" + stat.Value.ToString();
            }
            // Build a comma seperated string of statistics to send to the device
            statsList = string.Join(",", statistisList);
            // Entries "A=1" and "B=2" are sent as "A=1,B=2".
            UpdateStatistics(statsList);
        }

        /// <summary>
        /// Applies one value to a whole category by writing the prefix, "=" and the value.
        /// Manufacturer with 9 gives "M_=9", and All gives "=9".
        /// </summary>
        public sealed override void UpdateStatistics(StatisticCategories statistics, object value)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapStatisticsReporting)
            {
                throw new PosControlException("The device does not support statistics.", ErrorCode.Illegal);
            }
            if (!CapUpdateStatistics)
            {
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Illegal);
            }

            // Parameter Validation
            string prefix = "";
            switch (statistics)
            {
                case StatisticCategories.All:
                    prefix = "=";
                    break;
                case StatisticCategories.Manufacturer:
                    prefix = "M_=";
                    break;
                case StatisticCategories.Usage:
                    prefix = "U_=";
                    break;
                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }
            // Checked after the category, so a bad category is the error reported when both
            // arguments are invalid.
            if (null == value)
            {
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Illegal);
            }

            string stats = prefix + value.ToString();
            UpdateStatistics(stats);
        }

        /// <summary>
        /// Gets "", a category prefix, or a comma-joined list of names.
        /// </summary>
        protected abstract void ResetStatistics(string statistics);
        /// <summary>
        /// Gets the request in the ref string and must replace it with the text returned to the
        /// caller.
        /// </summary>
        protected abstract void RetrieveStatistics(ref string statistics);
        /// <summary>
        /// Gets comma-joined name=value pairs, or a category prefix followed by "=" and the value.
        /// </summary>
        protected abstract void UpdateStatistics(string statistics);

        public sealed override void DisplayBitmap(string fileName, int alignmentX, int alignmentY)
        {
            // Without a width argument, the bitmap is shown at DisplayBitmapWidth.AsIs.
            DisplayBitmap(fileName, DisplayBitmapWidth.AsIs, (DisplayBitmapAlignment)alignmentX, (DisplayBitmapAlignment)alignmentY);
        }

        public sealed override void DisplayBitmap(string fileName, int width, int alignmentX, int alignmentY)
        {
            // The int arguments are cast straight to the enum types with no range check here, so
            // the hook receives the numeric values as passed.
            DisplayBitmap(fileName, (DisplayBitmapWidth)width, (DisplayBitmapAlignment)alignmentX, (DisplayBitmapAlignment)alignmentY);
        }

        public sealed override void SetBitmap(int bitmapNumber, string fileName, int alignmentX, int alignmentY)
        {
            // Uses the same width default as DisplayBitmap, AsIs, when no width is given.
            SetBitmap(bitmapNumber, fileName, DisplayBitmapWidth.AsIs, (DisplayBitmapAlignment)alignmentX, (DisplayBitmapAlignment)alignmentY);
        }

        public sealed override void SetBitmap(int bitmapNumber, string fileName, int width, int alignmentX, int alignmentY)
        {
            // Forwards bitmapNumber and fileName unchanged and casts the width and alignments to
            // their enums.
            SetBitmap(bitmapNumber, fileName, (DisplayBitmapWidth)width, (DisplayBitmapAlignment)alignmentX, (DisplayBitmapAlignment)alignmentY);
        }

        /// <summary>
        /// Receives every DisplayBitmap call after the int arguments have been cast to enums.
        /// </summary>
        protected abstract void DisplayBitmap(string fileName, DisplayBitmapWidth width, DisplayBitmapAlignment alignmentX, DisplayBitmapAlignment alignmentY);
        /// <summary>
        /// Receives every SetBitmap call with the same enum-typed width and alignments.
        /// </summary>
        protected abstract void SetBitmap(int bitmapNumber, string fileName, DisplayBitmapWidth width, DisplayBitmapAlignment alignmentX, DisplayBitmapAlignment alignmentY);

        /// <summary>
        /// The comparison result travels through the hook as an int and is cast to
        /// CompareFirmwareResult on return.
        /// </summary>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            // Stays at 0 unless an override assigns it, which gives the enum member with value 0.
            int result = 0;

            CompareFirmwareVersion(firmwareFileName, ref result);

            return (CompareFirmwareResult)result;
        }

        /// <summary>
        /// The base implementation only performs the state and CapCompareFirmwareVersion checks. An
        /// override that keeps those checks must call it before comparing.
        /// </summary>
        protected virtual void CompareFirmwareVersion(string firmwareFileName, ref int result)
        {
            // State Check
            VerifyState(true, true);

            // Logical Device Existence Checks
            if (!CapCompareFirmwareVersion)
            {
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Illegal);
            }

            // The device class is expected to override this method to compare the firmware
            // version of the device with the specified firmware file.
        }

        #endregion IAssumeLineDisplayShimDeviceBehavior
    }
}
