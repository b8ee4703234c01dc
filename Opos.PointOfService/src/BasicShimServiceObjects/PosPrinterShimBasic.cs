/*
 * Adapts the POS for .NET printer base class to an OPOS-style interface built on strings and ref
 * parameters. Each sealed public override validates its input, reduces it to one string, integer
 * or byte array, and forwards it to a protected abstract hook that a concrete printer must
 * implement. Statistics requests are encoded as strings: empty for all statistics, "M_" or "U_"
 * for a category, comma-joined names for a list, and "name=value" pairs for updates. Every
 * statistics override runs VerifyState(true, true) and checks CapStatisticsReporting before it
 * looks at its arguments. Printing overrides cast integer alignment, and for bitmaps also width,
 * to enums. DirectIO and CompareFirmwareVersion pass results back through ref parameters, and
 * their public overrides wrap those results into return values.
 */
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;
using System;
using System.Drawing;
using System.IO;

namespace Opos.PointOfService.BasicShimServiceObjects
{
    /// <summary>
    /// Represent a basic POS for .NET printer shim (follow OPOS API design)
    /// </summary>
    public abstract class PosPrinterShimBasic : PosPrinterBasic
    {
        /// <summary>
        /// Hook for vendor commands; data and obj are ref so the implementation can replace them,
        /// and the public DirectIO returns whatever they hold afterwards.
        /// </summary>
        protected abstract void DirectIO(int command, ref int data, ref object obj);

        /// <summary>
        /// Hook that receives the encoded reset request: "" for all, "M_" or "U_" for a category,
        /// or comma-joined names such as "A,B".
        /// </summary>
        protected abstract void ResetStatistics(String statistics);

        /// <summary>
        /// The ref string is both request and reply: it arrives holding the same encoding used for
        /// reset and must be overwritten with the statistics text that the public overloads return.
        /// </summary>
        protected abstract void RetrieveStatistics(ref String statistics);

        /// <summary>
        /// Hook that receives comma-joined "name=value" pairs, or a category prefix followed by "="
        /// and a value, such as "M_=0".
        /// </summary>
        protected abstract void UpdateStatistics(String statistics);

        /// <summary>
        /// Typed counterpart of the public PrintBarCode; alignment arrives already cast from int to
        /// BarCodeAlignment.
        /// </summary>
        protected abstract void PrintBarCode(PrinterStation station, String data, BarCodeSymbology symbology, int height, int width, BarCodeAlignment alignment, BarCodeTextPosition textPosition);

        /// <summary>
        /// Typed counterpart of the public PrintBitmap; width and alignment arrive as enums cast
        /// from the caller's integers.
        /// </summary>
        protected abstract void PrintBitmap(PrinterStation station, String fileName, PrinterBitmapWidth width, PrinterBitmapAlignment alignment);

        /// <summary>
        /// Typed counterpart of the public SetBitmap, taking the same enum-cast width and
        /// alignment.
        /// </summary>
        protected abstract void SetBitmap(int bitmapNumber, PrinterStation station, String fileName, PrinterBitmapWidth width, PrinterBitmapAlignment alignment);

        /// <summary>
        /// Receives the encoded image bytes and the format detected by the public
        /// PrintMemoryBitmap, so the implementation does not need the Bitmap object.
        /// </summary>
        protected abstract void PrintMemoryBitmap(PrinterStation station, byte[] data, PrintBitmapType type, PrinterBitmapWidth width, PrinterBitmapAlignment alignment);


        /// <summary>
        /// Initializes a new instance of the <see cref="PosPrinterShimBasic"/> class.
        /// </summary>
        public PosPrinterShimBasic()
        {
        }

        /// <summary>
        /// Handle POS vendor specific command
        /// </summary>
        /// <param name="command">Destination for output</param>
        /// <param name="data">General purpose numeric input to method</param>
        /// <param name="obj">General purpose object input to method</param>
        /// <returns></returns>
        public sealed override DirectIOData DirectIO(int command, int data, object obj)
        {
            // The value parameter data is a local copy, so changes made by the hook reach the
            // caller only through the DirectIOData built next.
            DirectIO(command, ref data, ref obj);
            return new DirectIOData(data, obj);
        }


        /// <summary>
        /// Resets the device statistics.
        /// </summary>
        /// <param name="statistic"></param>
        public sealed override void ResetStatistic(String statistic)
        {
            // The state check runs before the capability and argument checks, so a device in the
            // wrong state fails here even when the arguments are bad.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            // Resetting is treated as an update, so it needs both statistics reporting and
            // CapUpdateStatistics.
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // A null name is rejected, but an empty string passes through and reaches the hook in
            // the same form as a reset of all statistics.
            if (statistic == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            ResetStatistics(statistic);
        }


        /// <summary>
        /// Resets the device statistics.
        /// </summary>
        public sealed override void ResetStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // An empty string is the encoding for every statistic.
            ResetStatistics("");
        }


        /// <summary>
        /// Resets the device statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        public sealed override void ResetStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            String param = "";

            // Maps the category to its OPOS prefix, for example Manufacturer gives "M_" and All
            // gives "". Any other enum value, such as an integer cast, is rejected.
            switch (statistics)
            {
                case StatisticCategories.All:
                    param = "";
                    break;

                case StatisticCategories.Manufacturer:
                    param = "M_";
                    break;

                case StatisticCategories.UPOS:
                    param = "U_";
                    break;

                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            }

            ResetStatistics(param);
        }

        /// <summary>
        /// Resets the device statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        public sealed override void ResetStatistics(String[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // Null and zero-length arrays are rejected, so the hook never receives an empty string
            // that would mean all statistics.
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            // String.Join would turn a null element into an empty entry, for example {"A", null}
            // into "A,", so arrays containing null are rejected first.
            if (Array.IndexOf(statistics, null) != -1)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            String param = "";
            // For example, {"A", "B"} becomes "A,B".
            param = String.Join(",", statistics);
            ResetStatistics(param);
        }


        /// <summary>
        /// Retrieves the device statistics
        /// </summary>
        /// <param name="statistic">The statistic.</param>
        /// <returns></returns>
        public sealed override String RetrieveStatistic(String statistic)
        {
            // Retrieval needs only CapStatisticsReporting; CapUpdateStatistics is not checked on
            // any retrieve path.
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (statistic == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            // The requested name goes in through the ref argument, and the hook's reply comes back
            // in the same variable and is returned.
            RetrieveStatistics(ref statistic);
            return statistic;
        }


        /// <summary>
        /// Retrieves the device statistics.
        /// </summary>
        /// <returns></returns>
        public sealed override String RetrieveStatistics()
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            String param = "";
            // Starts from "", the encoding for all statistics, which the hook then replaces with
            // its reply.
            RetrieveStatistics(ref param);
            return param;
        }


        /// <summary>
        /// Retrieves the device statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        /// <returns></returns>
        public sealed override String RetrieveStatistics(StatisticCategories statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            String param = "";

            // Uses the same category-to-prefix mapping as ResetStatistics, so a caller can pass
            // the same category to both.
            switch (statistics)
            {
                case StatisticCategories.All:
                    param = "";
                    break;

                case StatisticCategories.Manufacturer:
                    param = "M_";
                    break;

                case StatisticCategories.UPOS:
                    param = "U_";
                    break;

                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            }

            RetrieveStatistics(ref param);
            return param;
        }


        /// <summary>
        /// Retrieves the device statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        /// <returns></returns>
        public sealed override String RetrieveStatistics(String[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            // Also rejects null elements here, for the same String.Join reason as in
            // ResetStatistics.
            if (Array.IndexOf(statistics, null) != -1)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            String param = "";
            param = String.Join(",", statistics);
            RetrieveStatistics(ref param);
            return param;
        }


        /// <summary>
        /// Updates the statistics.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public sealed override void UpdateStatistic(String name, Object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // Both name and value must be non-null because value.ToString() is called below.
            if (name == null || value == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            // For example, name "Count" with value 12 gives "Count=12".
            string updateStatistic = name + "=" + value.ToString();
            UpdateStatistics(updateStatistic);
        }


        /// <summary>
        /// Updates the statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        public sealed override void UpdateStatistics(Statistic[] statistics)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            // Rejects null or empty arrays; each element is then checked inside the loop.
            if (statistics == null || statistics.Length == 0)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            string param = "";
            string[] tmp = new string[statistics.Length];
            int idx = 0;
            foreach (Statistic t in statistics)
            {
                // The first null entry, name or value stops the whole call with an exception, so
                // the hook is never reached with a partial list.
                if (t == null || t.Name == null || t.Value == null)
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
                tmp[idx++] = t.Name + "=" + t.Value.ToString();
            }

            // For example, {Count=5, Mode="x"} becomes "Count=5,Mode=x".
            param = String.Join(",", tmp);
            UpdateStatistics(param);
        }


        /// <summary>
        /// Updates the statistics.
        /// </summary>
        /// <param name="statistics">The statistics.</param>
        /// <param name="value">The value.</param>
        public sealed override void UpdateStatistics(StatisticCategories statistics, Object value)
        {
            VerifyState(true, true);
            if (!CapStatisticsReporting)
                throw new PosControlException("The device does not support statistics.", ErrorCode.Failure);
            if (!CapUpdateStatistics)
                throw new PosControlException("The device does not support updating statistics.", ErrorCode.Failure);
            String param = "";

            // Each category becomes a prefix ending in "=", so All with value 0 gives "=0" and
            // Manufacturer with 3 gives "M_=3".
            switch (statistics)
            {
                case StatisticCategories.All:
                    param = "=";
                    break;

                case StatisticCategories.Manufacturer:
                    param = "M_=";
                    break;

                case StatisticCategories.UPOS:
                    param = "U_=";
                    break;

                default:
                    throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            }

            // The value is checked only after the category, so an invalid category is reported
            // first even when the value is also null.
            if (value == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            param += value.ToString();
            UpdateStatistics(param);
        }


        /// <summary>
        /// Prints a barcode.
        /// </summary>
        /// <param name="station">Printer Station</param>
        /// <param name="data">Bar code data</param>
        /// <param name="symbology">Type of bar code</param>
        /// <param name="height">Bar code height</param>
        /// <param name="width">Bar code width</param>
        /// <param name="alignment">Horizontal alignment of the bar code</param>
        /// <param name="textPosition">Print HRI, and specify its position</param>
        public sealed override void PrintBarCode(PrinterStation station, String data, BarCodeSymbology symbology, int height, int width, int alignment, BarCodeTextPosition textPosition)
        {
            // The int-to-enum cast does not validate, so any integer reaches the hook unchanged as
            // a BarCodeAlignment.
            PrintBarCode(station, data, symbology, height, width, (BarCodeAlignment)alignment, textPosition);
        }


        /// <summary>
        /// Prints a bitmap.
        /// </summary>
        /// <param name="station"></param>
        /// <param name="fileName"></param>
        /// <param name="width"></param>
        /// <param name="alignment"></param>
        public sealed override void PrintBitmap(PrinterStation station, String fileName, int width, int alignment)
        {
            // Width and alignment are cast without range checks; the hook receives whatever
            // integers the caller passed.
            PrintBitmap(station, fileName, (PrinterBitmapWidth)width, (PrinterBitmapAlignment)alignment);
        }


        /// <summary>
        /// Stores a bitmap for later use in various printing operations.
        /// </summary>
        /// <param name="bitmapNumber">- Positive value that specifies the number to assign to the stored bitmap.</param>
        /// <param name="station">Printer Station</param>
        /// <param name="fileName">File Name</param>
        /// <param name="width">Width Setting</param>
        /// <param name="alignment">Alignment</param>
        public sealed override void SetBitmap(int bitmapNumber, PrinterStation station, String fileName, int width, int alignment)
        {
            SetBitmap(bitmapNumber, station, fileName, (PrinterBitmapWidth)width, (PrinterBitmapAlignment)alignment);
        }


        /// <summary>
        /// Compares the firmware version.
        /// </summary>
        /// <param name="firmwareFileName">Name of the firmware file.</param>
        /// <returns></returns>
        public sealed override CompareFirmwareResult CompareFirmwareVersion(String firmwareFileName)
        {
            // Starts at 0, and the cast below turns whatever integer the hook leaves into a
            // CompareFirmwareResult.
            int result = 0;
            CompareFirmwareVersion(firmwareFileName, ref result);
            return (CompareFirmwareResult)result;
        }

        /// <summary>
        /// Virtual rather than abstract; a subclass can override it to perform the comparison and
        /// set result.
        /// </summary>
        protected virtual void CompareFirmwareVersion(String firmwareFileName, ref int result)
        {
            VerifyState(true, true);
            if (!CapCompareFirmwareVersion)
                throw new PosControlException("The device does not support the requested functionality.", ErrorCode.Failure);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Prints a memory bitmap
        /// </summary>
        /// <param name="station">Printer Station</param>
        /// <param name="bmp">The image to print</param>
        /// <param name="width">Width Setting</param>
        /// <param name="alignment">Alignment</param>
        public sealed override void PrintMemoryBitmap(PrinterStation station, Bitmap bmp, int width, int alignment)
        {
            VerifyState(true, true);
            // Only Receipt and Slip are checked against their bitmap capabilities; any other
            // station passes on without a capability check.
            if (station == PrinterStation.Receipt && !CapRecBitmap)
                throw new PosControlException("The device does not support the RecBitmap", ErrorCode.Failure);
            else
                if (station == PrinterStation.Slip && !CapSlpBitmap)
                    throw new PosControlException("The device does not support the SlipBitmap.", ErrorCode.Failure);
            if (bmp == null)
                throw new PosControlException("An invalid parameter value was specified.", ErrorCode.Failure);
            var ms = new MemoryStream();
            // Saves in the image's own RawFormat, so the bytes keep the format the Bitmap was
            // loaded from.
            bmp.Save(ms, bmp.RawFormat);
            var data = ms.ToArray();
            PrintBitmapType type;
            // Only BMP, JPEG and GIF are accepted; any other RawFormat, such as PNG, ends in a
            // PosControlException before printing.
            if (bmp.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
                type = PrintBitmapType.Bmp;
            else
                if (bmp.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                    type = PrintBitmapType.Jpeg;
                else
                    if (bmp.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
                        type = PrintBitmapType.Gif;
                    else
                        throw new PosControlException("The device does not support the requested extension of ImageFormat.", ErrorCode.Failure);
            // Width and alignment are cast from int without validation, like the other printing
            // overrides.
            PrintMemoryBitmap(station, data, type, (PrinterBitmapWidth)width, (PrinterBitmapAlignment)alignment);
        }
    }
}
