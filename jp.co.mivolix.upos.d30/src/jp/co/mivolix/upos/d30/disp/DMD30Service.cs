using System;
using Microsoft.Win32;
using Microsoft.PointOfService;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_12_0001;
using jp.co.mivolix.upos.core.v1_12_0001.disp;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;

namespace jp.co.mivolix.upos.d30.disp
{
    /// <summary>
    /// Registers this class with POS for .NET as a LineDisplay service object for the DM-D30,
    /// reporting UnifiedPOS version 1.12.
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D30(v1_12_0001)", "MIVOLIX DM-D30 Display", 1, 12)]
    public class DMD30Service : CommonDisplayService
    {

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public DMD30Service()
        {
            // These descriptions and the device name are the values that client applications read
            // back through the common properties.
            this.CommonProperties.ServiceObjectDescription = "DM-D30 LineDisplay Service Driver, ";
            this.CommonProperties.DeviceDescription = "MIVOLIX DM-D30 LineDisplay";
            this.CommonProperties.DeviceName = "DM-D30";
            // The development start year is handed to the shared service helper. It is used
            // outside this class.
            m_objServiceHelper.m_iDevelopmentStart = 2015;
        }

        #endregion

        #region Initialize

        #region InitializePropertyValue

        /// <summary>
        /// Initialize the properties which has a fixed values  
        /// </summary>
        protected override void InitializePropertyValue()
        {
            // The core's CommonDisplayService keeps the properties under their base type.
            LineDisplayProperties m_objProperties = (LineDisplayProperties)this.m_objProperties;

            // Reset first, so that every capability and property below starts from the helper's
            // defaults before this device's fixed values are applied over them.
            m_objProperties.Reset();

            // Capabilities of statistics reporting
            m_objProperties.SetCapStatisticsReporting(m_bXMLSupportStatistics);
            // Capabilities of updating statistics with UpdateStatistics method
            m_objProperties.SetCapUpdateStatistics(m_bXMLSupportStatistics);
            // Capabilities of making power status reporting
            m_objProperties.SetCapPowerReporting(1);

            // Capabilities of cursor blinking
            m_objProperties.SetCapBlink(1);
            // Capabilities to display bitmaps
            m_objProperties.SetCapBitmap(false);
            // Capabilities to support character blinking
            m_objProperties.SetCapBlinkRate(true);
            // Capabilities to set the brightness of the device
            m_objProperties.SetCapBrightness(true);
            // Capabilities of cursor visual type setting
            m_objProperties.SetCapCursorType(0);
            // Capabilities to handle custom glyphs
            m_objProperties.SetCapCustomGlyph(true);
            // Capabilities to turn lamps on/off
            m_objProperties.SetCapDescriptors(false);
            // Capabilities to support horizontal marquee
            m_objProperties.SetCapHMarquee(true);
            // Capabilities to support interleaving characters
            m_objProperties.SetCapICharWait(true);
            // Capabilities of Map character set and Character set mapping
            m_objProperties.SetCapMapCharacterSet(false);
            // Capabilities of Rock back operation
            m_objProperties.SetCapReadBack(1);
            // Capabilities to reverse display colors
            m_objProperties.SetCapReverse(2);
            // Capabilities of Screen mode type switch
            m_objProperties.SetCapScreenMode(false);
            // Capabilities to support vertical marquee
            m_objProperties.SetCapVMarquee(false);



            // The time that cursor blinks
            m_objProperties.SetBlinkRate(1600);
            // Character set is set
            m_objProperties.SetCharacterSet(CharacterSetIndexes.Cp437);
            // Current window ID
            m_objProperties.SetCurrentWindow(0);
            // The print programmable character set list
            m_objProperties.SetCustomGlyphList(new RangeOfCharacters[] { new RangeOfCharacters(' ', '~') });
            // The brightness of the display device
            m_objProperties.SetDeviceBrightness(100);
            // The Light off lamp number to the number that can be lighted up to the device supports at the same time
            m_objProperties.SetDeviceDescriptors(0);
            // Total number of Display Controller supported
            m_objProperties.SetDeviceWindows(4);
            // Character set mapping is performed or not
            m_objProperties.SetMapCharacterSet(false);
            // X dimension of the cell for coordinates
            m_objProperties.SetMaximumX(0);
            // Y dimension of the cell for coordinates 
            m_objProperties.SetMaximumY(0);
            // Current screen mode type
            m_objProperties.SetScreenMode(0);
            // Total number of character per Row specified when the Device is connected
            m_objProperties.SetDeviceColumns(20);
            // Rows specified when the Device is connected
            m_objProperties.SetDeviceRows(2);
            // CharacterSet in ASB specified when the Device is connected
            m_objProperties.SetCapCharacterSet(10);
            // Height of a glyph of the print programmable character set
            m_objProperties.SetGlyphHeight(16);
            // Width of a glyph of the print programmable character set
            m_objProperties.SetGlyphWidth(8);
            // Converted into display format by each screen mode
            DisplayScreenMode objScreenMode = new DisplayScreenMode(2, 20);
            // The device offers one screen mode of 2 rows by 20 columns, which matches the
            // DeviceRows and DeviceColumns values set above.
            m_objProperties.SetScreenModeList(new DisplayScreenMode[] { objScreenMode });
            // This list is the default set of selectable character sets. It includes Cp932, so it
            // matches the Japan list in InitializeTwoByte. When the two-byte option is read,
            // InitializeTwoByte replaces this list along with CharacterSet and CapCharacterSet.
            m_objProperties.SetCharacterSetList(new Int32[]
                        {
                            CharacterSetIndexes.Cp150,
                            CharacterSetIndexes.Cp151,
                            CharacterSetIndexes.Cp152,
                            CharacterSetIndexes.Cp437,
                            CharacterSetIndexes.Cp737,
                            CharacterSetIndexes.Cp775,
                            CharacterSetIndexes.Cp850,
                            CharacterSetIndexes.Cp852,
                            CharacterSetIndexes.Cp855,
                            CharacterSetIndexes.Cp857,
                            CharacterSetIndexes.Cp858,
                            CharacterSetIndexes.Cp860,
                            CharacterSetIndexes.Cp861,
                            CharacterSetIndexes.Cp862,
                            CharacterSetIndexes.Cp863,
                            CharacterSetIndexes.Cp865,
                            CharacterSetIndexes.Cp866,
                            CharacterSetIndexes.Cp869,
                            CharacterSetIndexes.Cp932,
                            CharacterSetIndexes.Cp999,
                            CharacterSetIndexes.Cp1250,
                            CharacterSetIndexes.Cp1251,
                            CharacterSetIndexes.Cp1252,
                            CharacterSetIndexes.Cp1253,
                            CharacterSetIndexes.Cp1254,
                            CharacterSetIndexes.Cp1255,
                            CharacterSetIndexes.Cp1257
                        });

        }

        #endregion

        #region InitializeDisplayService

        /// <summary>
        /// Initialize the items specific to LineDisplay service
        /// </summary>
        protected override void InitializeDisplayService()
        {
            //Font number supported by the device
            m_iSupportFontCount = 1;
            // X dimension of the cell of the origin transition buffer
            m_iMaxCharacterColumns = 200;
            // Y dimension of the cell of the origin transition buffer
            m_iMaxCharacterRows = 50;
            // Array for DisplayCharacter's width
            m_aiCharacterWidth = new int[m_iSupportFontCount];
            // Array for DisplayCharacter's height
            m_aiCharacterHeight = new int[m_iSupportFontCount];
            // Support multi-byte command
            m_bSupportMultibyteCommand = true;
            // Z-order is switched off for the port control, so overlapping windows are not ordered
            // by depth on this device.
            m_objDisplayPortControl.SetSupportZOder(false);

        }

        #endregion


        /// <summary>
        /// To obtain short (interieure) MarqueeWait time.  
        /// </summary>
        /// <param name="iWindowNumber">Integer</param>
        /// <returns>Integer</returns>
        protected override int GetMinMarqueeWait(int iWindowNumber)
        {
            // The shortest marquee wait this device accepts is 300 ms for every window. The window
            // number is not consulted.
            int iMarqueeMinWait = 300;

            return iMarqueeMinWait;
        }


        /// <summary>
        /// It acquires the command which performs initial setting.  
        /// </summary>
        /// <returns>Array of bytes</returns>
        protected override byte[] GetInitializeCommand()
        {
            // The order of the commands matters. The base initialization goes first, then the
            // cursor is turned off, and the window matching the configured character mode is
            // selected last, so that the device's own reset cannot undo the last two steps.
            ByteArray objInitialCommand = new ByteArray(new byte[0]);
            objInitialCommand.Append(base.GetInitializeCommand());
            objInitialCommand.Append(m_objCommand.GetCursorOffCommand());
            objInitialCommand.Append(m_objCommand.GetSetCurrentWindowCommand(m_iXMLCharacterMode));

            return objInitialCommand.GetBytes();
        }

        /// <summary>
        /// It is maximum number of each character setting.
        /// </summary>
        /// <returns>Array of integers</returns>
        protected override int[] GetMaxGlyphCount()
        {
            // There is one entry per supported font. Only font 0 exists, because
            // m_iSupportFontCount is 1.
            int[] aiGlyphCount = new int[m_iSupportFontCount];
            // 95 glyphs equals the size of the custom glyph range ' ' through '~' (0x20 to 0x7E,
            // which is 126 - 32 + 1 = 95).
            aiGlyphCount[0] = 95;

            return aiGlyphCount;
        }

        /// <summary>
        /// It initializes for ideographic characters.
        /// </summary>
        protected override void InitializeTwoByte()
        {
            // The core's CommonDisplayService keeps the properties under their base type.
            LineDisplayProperties m_objProperties = (LineDisplayProperties)this.m_objProperties;
            // These locals receive the default character set and the selectable list for the
            // two-byte option chosen in the configuration. Both are written to the properties
            // after the switch.
            Int32 iCharacterSet = 0;
            int[] aiCharacterSetList = new int[0];
            // The options are 0 for none, 1 for Japan, 2 for Simplified Chinese, 3 for Traditional
            // Chinese and 4 for Korea. Any other value is handled like 0.
            switch (m_iXMLTwoByteChar)
            {
                // Without two-byte support, every double-byte code page is left out of the list
                // and the default is Cp437.
                case 0: // Select a non-support
                    iCharacterSet = CharacterSetIndexes.Cp437;
                    aiCharacterSetList = new int[] {
												CharacterSetIndexes.Cp150,
												CharacterSetIndexes.Cp151,
												CharacterSetIndexes.Cp152,
												CharacterSetIndexes.Cp437,
												CharacterSetIndexes.Cp737,
												CharacterSetIndexes.Cp775,
												CharacterSetIndexes.Cp850,
												CharacterSetIndexes.Cp852,
												CharacterSetIndexes.Cp855,
												CharacterSetIndexes.Cp857,
												CharacterSetIndexes.Cp858,
												CharacterSetIndexes.Cp860,
												CharacterSetIndexes.Cp861,
												CharacterSetIndexes.Cp862,
												CharacterSetIndexes.Cp863,
												CharacterSetIndexes.Cp865,
												CharacterSetIndexes.Cp866,
												CharacterSetIndexes.Cp869,
												CharacterSetIndexes.Cp999,
												CharacterSetIndexes.Cp1250,
												CharacterSetIndexes.Cp1251,
												CharacterSetIndexes.Cp1252,
												CharacterSetIndexes.Cp1253,
												CharacterSetIndexes.Cp1254,
												CharacterSetIndexes.Cp1255,
												CharacterSetIndexes.Cp1257
											};
                    // CapCharacterSet is set to 998 when there is no two-byte support. The
                    // two-byte cases below set it to 11.
                    m_objProperties.SetCapCharacterSet(998);
                    break;
                // The Japanese option adds Cp932 to the base list and makes it the default.
                case 1: // Japan
                    iCharacterSet = CharacterSetIndexes.Cp932;
                    aiCharacterSetList = new int[] {
												CharacterSetIndexes.Cp150,
												CharacterSetIndexes.Cp151,
												CharacterSetIndexes.Cp152,
												CharacterSetIndexes.Cp437,
												CharacterSetIndexes.Cp737,
												CharacterSetIndexes.Cp775,
												CharacterSetIndexes.Cp850,
												CharacterSetIndexes.Cp852,
												CharacterSetIndexes.Cp855,
												CharacterSetIndexes.Cp857,
												CharacterSetIndexes.Cp858,
												CharacterSetIndexes.Cp860,
												CharacterSetIndexes.Cp861,
												CharacterSetIndexes.Cp862,
												CharacterSetIndexes.Cp863,
												CharacterSetIndexes.Cp865,
												CharacterSetIndexes.Cp866,
												CharacterSetIndexes.Cp869,
												CharacterSetIndexes.Cp932,
												CharacterSetIndexes.Cp999,
												CharacterSetIndexes.Cp1250,
												CharacterSetIndexes.Cp1251,
												CharacterSetIndexes.Cp1252,
												CharacterSetIndexes.Cp1253,
												CharacterSetIndexes.Cp1254,
												CharacterSetIndexes.Cp1255,
												CharacterSetIndexes.Cp1257
											};
                    m_objProperties.SetCapCharacterSet(11);
                    break;
                // The Simplified Chinese option adds Cp936 to the base list and makes it the
                // default.
                case 2: // Simplified Chinese
                    iCharacterSet = CharacterSetIndexes.Cp936;
                    aiCharacterSetList = new int[] {
												CharacterSetIndexes.Cp150,
												CharacterSetIndexes.Cp151,
												CharacterSetIndexes.Cp152,
												CharacterSetIndexes.Cp437,
												CharacterSetIndexes.Cp737,
												CharacterSetIndexes.Cp775,
												CharacterSetIndexes.Cp850,
												CharacterSetIndexes.Cp852,
												CharacterSetIndexes.Cp855,
												CharacterSetIndexes.Cp857,
												CharacterSetIndexes.Cp858,
												CharacterSetIndexes.Cp860,
												CharacterSetIndexes.Cp861,
												CharacterSetIndexes.Cp862,
												CharacterSetIndexes.Cp863,
												CharacterSetIndexes.Cp865,
												CharacterSetIndexes.Cp866,
												CharacterSetIndexes.Cp869,
												CharacterSetIndexes.Cp936,
												CharacterSetIndexes.Cp999,
												CharacterSetIndexes.Cp1250,
												CharacterSetIndexes.Cp1251,
												CharacterSetIndexes.Cp1252,
												CharacterSetIndexes.Cp1253,
												CharacterSetIndexes.Cp1254,
												CharacterSetIndexes.Cp1255,
												CharacterSetIndexes.Cp1257
											};
                    m_objProperties.SetCapCharacterSet(11);
                    break;
                // The Traditional Chinese option adds Cp950 to the base list and makes it the
                // default.
                case 3: // Traditional Chinese
                    iCharacterSet = CharacterSetIndexes.Cp950;
                    aiCharacterSetList = new int[] {
												CharacterSetIndexes.Cp150,
												CharacterSetIndexes.Cp151,
												CharacterSetIndexes.Cp152,
												CharacterSetIndexes.Cp437,
												CharacterSetIndexes.Cp737,
												CharacterSetIndexes.Cp775,
												CharacterSetIndexes.Cp850,
												CharacterSetIndexes.Cp852,
												CharacterSetIndexes.Cp855,
												CharacterSetIndexes.Cp857,
												CharacterSetIndexes.Cp858,
												CharacterSetIndexes.Cp860,
												CharacterSetIndexes.Cp861,
												CharacterSetIndexes.Cp862,
												CharacterSetIndexes.Cp863,
												CharacterSetIndexes.Cp865,
												CharacterSetIndexes.Cp866,
												CharacterSetIndexes.Cp869,
												CharacterSetIndexes.Cp950,
												CharacterSetIndexes.Cp999,
												CharacterSetIndexes.Cp1250,
												CharacterSetIndexes.Cp1251,
												CharacterSetIndexes.Cp1252,
												CharacterSetIndexes.Cp1253,
												CharacterSetIndexes.Cp1254,
												CharacterSetIndexes.Cp1255,
												CharacterSetIndexes.Cp1257
											};
                    m_objProperties.SetCapCharacterSet(11);
                    break;
                // The Korean option adds Cp949 to the base list and makes it the default.
                case 4: // Korea
                    iCharacterSet = CharacterSetIndexes.Cp949;
                    aiCharacterSetList = new int[] {
												CharacterSetIndexes.Cp150,
												CharacterSetIndexes.Cp151,
												CharacterSetIndexes.Cp152,
												CharacterSetIndexes.Cp437,
												CharacterSetIndexes.Cp737,
												CharacterSetIndexes.Cp775,
												CharacterSetIndexes.Cp850,
												CharacterSetIndexes.Cp852,
												CharacterSetIndexes.Cp855,
												CharacterSetIndexes.Cp857,
												CharacterSetIndexes.Cp858,
												CharacterSetIndexes.Cp860,
												CharacterSetIndexes.Cp861,
												CharacterSetIndexes.Cp862,
												CharacterSetIndexes.Cp863,
												CharacterSetIndexes.Cp865,
												CharacterSetIndexes.Cp866,
												CharacterSetIndexes.Cp869,
												CharacterSetIndexes.Cp949,
												CharacterSetIndexes.Cp999,
												CharacterSetIndexes.Cp1250,
												CharacterSetIndexes.Cp1251,
												CharacterSetIndexes.Cp1252,
												CharacterSetIndexes.Cp1253,
												CharacterSetIndexes.Cp1254,
												CharacterSetIndexes.Cp1255,
												CharacterSetIndexes.Cp1257
											};
                    m_objProperties.SetCapCharacterSet(11);
                    break;
                // Unknown option values fall back to the same settings as option 0.
                default:	// Default is non-support
                    iCharacterSet = CharacterSetIndexes.Cp437;
                    aiCharacterSetList = new int[] {
												CharacterSetIndexes.Cp150,
												CharacterSetIndexes.Cp151,
												CharacterSetIndexes.Cp152,
												CharacterSetIndexes.Cp437,
												CharacterSetIndexes.Cp737,
												CharacterSetIndexes.Cp775,
												CharacterSetIndexes.Cp850,
												CharacterSetIndexes.Cp852,
												CharacterSetIndexes.Cp855,
												CharacterSetIndexes.Cp857,
												CharacterSetIndexes.Cp858,
												CharacterSetIndexes.Cp860,
												CharacterSetIndexes.Cp861,
												CharacterSetIndexes.Cp862,
												CharacterSetIndexes.Cp863,
												CharacterSetIndexes.Cp865,
												CharacterSetIndexes.Cp866,
												CharacterSetIndexes.Cp869,
												CharacterSetIndexes.Cp999,
												CharacterSetIndexes.Cp1250,
												CharacterSetIndexes.Cp1251,
												CharacterSetIndexes.Cp1252,
												CharacterSetIndexes.Cp1253,
												CharacterSetIndexes.Cp1254,
												CharacterSetIndexes.Cp1255,
												CharacterSetIndexes.Cp1257
											};
                    m_objProperties.SetCapCharacterSet(998);
                    break;
            }
            // The default must appear in the list that follows. In every branch, the chosen
            // iCharacterSet is an entry of aiCharacterSetList.
            m_objProperties.SetCharacterSet(iCharacterSet);
            m_objProperties.SetCharacterSetList(aiCharacterSetList);
        }
        #endregion

    }
}
