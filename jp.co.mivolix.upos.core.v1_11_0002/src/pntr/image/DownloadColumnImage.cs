/*
 * Builds a download command for a column-format image from the primary-colour rows only. The
 * result is a four-byte header carrying the byte width and row count, then the image bytes from
 * the inherited GetData, then zero padding. A successful build also stores a three-byte printing
 * command, ending in the function type, for GetPrintingCommand to return. It also fills in the
 * sideways-print sizes when a struct is given. The checks made here return null rather than
 * throwing.
 */
using jp.co.mivolix.upos.core.v1_11_0002.pntr;

using System;
using System.IO;

using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
    /// <summary>
    /// Class for CLM format image data
    /// </summary>
    public class DownloadColumnImage : ColumnImage, 
        BaseDownloadImageCommand10, BaseImageCommand10
    {
        /// <summary>
        /// Set only by a successful GetImageCommand; it stays null until then, and after a later
        /// failed build it still holds the earlier command.
        /// </summary>
        protected byte[] m_abyPrintingCommand;
        /// <summary>
        /// printing command
        /// </summary>
        public virtual byte[] GetPrintingCommand()
        {
            return m_abyPrintingCommand;
        }

        /// <summary>
        /// create the image area transmission command
        /// </summary>
        public override byte[] GetImageCommand(byte[][] abyPrimaryColor,
                        byte[][] abyCustomColor, ImageCommandStruct commandStruct,
                        SidewayPrintImageStruct sidewayPrintImageStruct)
        {
            MemoryStream objResult = new MemoryStream();
            // The first row's length is taken as the width of every row.
            if (abyPrimaryColor == null || abyPrimaryColor.Length == 0)
            {
                return null;
            }
            if (abyPrimaryColor[0].Length == 0)
            {
                return null;
            }
            if (commandStruct == null)
            {
                return null;
            }
            byte[] abyCommand = {0x1d, 0x2a, 0x00, 0x00};
            byte[] abyPrintingCommand = {0x1D, 0x2F, 0x00};
            int iMainFuncType = commandStruct.GetFunctionType();
            int iHeight = abyPrimaryColor.Length;
            // The pixel count is rounded up to whole bytes: 100 pixels give (100+7)/8 = 13 bytes,
            // which is 104 dots.
            int iWidth = (abyPrimaryColor[0].Length + 7)
                        / 8;
            // Only function types 0 to 3 and 48 to 51 are accepted; any other value yields null.
            switch (iMainFuncType)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 48:
                    break;
                case 49:
                    break;
                case 50:
                    break;
                case 51:
                    break;
                default:
                    return null;
            }
            // Each size must fit in one header byte, so anything above 255 is refused; 2048 pixels
            // give 256 bytes and therefore null.
            if (iHeight > 255)
            {
                return null;
            }
            if (iWidth > 255)
            {
                return null;
            }
            abyCommand[2] = (byte)iWidth;
            abyCommand[3] = (byte)iHeight;
            int iLastLineData = ((iWidth * 8) -
                                        abyPrimaryColor[0].Length);
            // One zero byte is added per padding dot per row; 100 pixels in 24 rows give 104-100 =
            // 4, so 96 bytes are appended after the image.
            byte[] abyBlankData = new byte[(iHeight * iLastLineData)];
            try
            {
                byte[] abyBlankCommand = abyCommand;
                objResult.Write(abyBlankCommand, 0, abyBlankCommand.Length);
                byte[] abyImageBase = GetData(abyPrimaryColor, 0, iHeight);
                objResult.Write(abyImageBase, 0, abyImageBase.Length);
                byte[] abyLastCommand = abyBlankData;
                objResult.Write(abyLastCommand, 0, abyLastCommand.Length);
            }
            catch (Exception)
            {
                return null;
            }
            // The printing command is stored only after the image data has been written without
            // error.
            abyPrintingCommand[2] = (byte)iMainFuncType;
            m_abyPrintingCommand = abyPrintingCommand;
            if (sidewayPrintImageStruct != null)
            {
                sidewayPrintImageStruct.SetCommandType(257);
                // The sizes are multiplied by the command's scales; 13 bytes by 24 rows at scale 1
                // give a dot width of 104 and a dot height of 192, and the line feed matches the
                // height.
                sidewayPrintImageStruct.SetDotWidth(iWidth * 8
                                                            * commandStruct.GetWidthScale());
                sidewayPrintImageStruct.SetDotHeight(iHeight * 8
                                                            * commandStruct.GetHeightScale());
                sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
            }

            return objResult.ToArray();
        }

        /// <summary>
        /// create full area check transmission command
        /// </summary>
        public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
        {
            // Returns null for every command type.
            byte[] abyFreeSizeCommand = null;
            return abyFreeSizeCommand;
        }
    }
}
