#region Imports

using Microsoft.Win32;
using System.Collections;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.generic.pntr.cmd;


#endregion

namespace jp.co.mivolix.upos.generic.pntr
{
    /// <summary>
    /// <p>This class uses creation and transmission in splitting of command data.</p>
    /// </summary>
    public partial class genericService : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService
    {

        #region Instance variables

        /// <summary>Emulate column</summary>
        protected bool m_bColumnEmulation = false;

        ///<summary>Number of station colors.</summary>
        protected int m_iPropCapStnColor = 1;
        #region Layout member variable.

        /// <summary>Auto cutter setting</summary>
        protected bool m_bXmlAutoCutter = false;
        /// <summary>
        /// Peeler mode flag, kept with the auto cutter setting in the layout group. It starts as
        /// false, so a derived service sees peeler mode as off unless it sets this field itself.
        /// </summary>
        protected bool m_bPeelerMode = false;
        /// <summary>Paper layout setting</summary>
        protected cmd.genericPaperLayoutStruct m_objLayoutSetting;
        /// <summary>The following information device.** Information of opos.xml in devices.xml reads and information is held.</summary>
        private Hashtable m_hmEntry = null;

        /// <summary>
        /// Device information file name.
        /// </summary>
        protected string m_strPropDeviceInfoFileName = "";
        #endregion

        #region Device class member member variable

        /// <summary>
        /// JP Device
        /// </summary>
        protected bool m_bJPDevice;
        #endregion

        #region <span RelatedDocName="OPOSGenericPrinter\Properties_Drafting-v1.14--v2.xlsx" />Properties (Proffer data)

        /// <summary>Returns the value of property which shows whether the module of default ICS Matching Unicode.10 digits</summary>
        protected bool m_bPropDefalutICSMatchingUnicodeModule;
        /// <summary>Returns buzzer can be used whether or not.</summary>
        protected bool m_bPropSupportBuzzer;

        /// <summary>Returns possible width ** of the paper-roll at 80 mm</summary>
        protected int m_iPropPaparWidth80mm;
        /// <summary>Returns possible width ** of the paper-roll at emulated column 80 mm</summary>
        protected int m_iPropPaparWidth80mm_ColumnEmulate;
        /// <summary>Returns possible width ** of the paper-roll at 58 mm</summary>
        protected int m_iPropPaparWidth58mm;
        /// <summary>Returns possible width ** of the paper-roll at emulated column 58 mm</summary>
        protected int m_iPropPaparWidth58mm_ColumnEmulate;
        /// <summary>Returns the longest printing length ** at the page mode</summary>
        protected int m_iPropPageModeMaxHeight;
        /// <summary>Returns the longest printing length ** at the page mode Width of 58 mm paper-roll</summary>
        protected int m_iPropPageModeMaxHeight58mm;
        /// <summary>Returns the value of property number per line specified at first;58 mm class A</summary>
        protected int m_iPropRecLineCharsA58mm;
        /// <summary>Returns the value of property number per line specified at first;58 mm emulated column Class A</summary>
        protected int m_iPropRecLineCharsA58mm_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;58 mm*JP Class A</summary>
        protected int m_iPropRecLineCharsA58mmJP;
        /// <summary>Returns the value of property number per line specified at first;58 mm emulated column*JP Class A</summary>
        protected int m_iPropRecLineCharsA58mmJP_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;58 mm Class B</summary>
        protected int m_iPropRecLineCharsB58mm;
        /// <summary>Returns the value of property number per line specified at first;58 mm emulated column Class B</summary>
        protected int m_iPropRecLineCharsB58mm_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;58 mm*JP Class B</summary>
        protected int m_iPropRecLineCharsB58mmJP;
        /// <summary>Returns the value of property number per line specified at first;58 mm emulated column*JP Class B</summary>
        protected int m_iPropRecLineCharsB58mmJP_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;58 mm Class C</summary>
        protected int m_iPropRecLineCharsC58mm;
        /// <summary>Returns the value of property number per line specified at first;58 mm emulated column Class C</summary>
        protected int m_iPropRecLineCharsC58mm_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;58 mm*JP Class C</summary>
        protected int m_iPropRecLineCharsC58mmJP;
        /// <summary>Returns the value of property number per line specified at first;58 mm emulated column*JP Class C</summary>
        protected int m_iPropRecLineCharsC58mmJP_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;58 mm Class D</summary>
        protected int m_iPropRecLineCharsD58mm;
        /// <summary>Returns the value of property number per line specified at first;58 mm Class E</summary>
        protected int m_iPropRecLineCharsE58mm;

        /// <summary>Returns the number of lines between the printing position and the knife position at 58 mm.** Movement amount XMode value of RecMarkFeed property and when the easy Cut command is output.</summary>
        protected int m_iPropRecLineToPaperCut58mm;

        /// <summary>Sideways maximum printable characters;58 mm</summary>
        protected int m_iPropRecSidewaysMaxChars58mm;
        /// <summary>Sideways maximum printable lines per page;58 mm</summary>
        protected int m_iPropRecSidewaysMaxLines58mm;
        /// <summary> Maximum printable line of one side  page *emulated column 58 mm</summary>
        protected int m_iPropRecSidewaysMaxLines58mm_ColumnEmulate;

        /// <summary>Returns the value of property number per line specified at first;80 mm Class A</summary>
        protected int m_iPropRecLineCharsA80mm;
        /// <summary>Returns the value of property number per line specified at first;80 mm emulated column Class A</summary>
        protected int m_iPropRecLineCharsA80mm_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;80 mm*JP Class A</summary>
        protected int m_iPropRecLineCharsA80mmJP;
        /// <summary>Returns the value of property number per line specified at first;80 mm emulated column*JP Class A</summary>
        protected int m_iPropRecLineCharsA80mmJP_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;80 mm Class B</summary>
        protected int m_iPropRecLineCharsB80mm;
        /// <summary>Returns the value of property number per line specified at first;80 mm emulated column Class B</summary>
        protected int m_iPropRecLineCharsB80mm_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;80 mm*JP Class B</summary>
        protected int m_iPropRecLineCharsB80mmJP;
        /// <summary>Returns the value of property number per line specified at first;80 mm emulated column*JP Class B</summary>
        protected int m_iPropRecLineCharsB80mmJP_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;80 mm Class C</summary>
        protected int m_iPropRecLineCharsC80mm;
        /// <summary>Returns the value of property number per line specified at first;80 mm emulated column Class C</summary>
        protected int m_iPropRecLineCharsC80mm_ColumnEmulate;
        /// <summary>Returns the value of property number per line specified at first;80 mm*JP Class C</summary>
        protected int m_iPropRecLineCharsC80mmJP;
        /// <summary>Returns the value of property number per line specified at first;80 mm emulated column*JP Class C</summary>
        protected int m_iPropRecLineCharsC80mmJP_ColumnEmulate;

        /// <summary>Returns the number of lines between the printing position and the knife position at 80 mm.** Movement amount XMode value of RecMarkFeed property and when the easy Cut command is output.</summary>
        protected int m_iPropRecLineToPaperCut80mm;

        /// <summary>Sideways maximum printable characters;80 mm</summary>
        protected int m_iPropRecSidewaysMaxChars80mm;
        /// <summary>Sideways maximum printable lines per page;80 mm</summary>
        protected int m_iPropRecSidewaysMaxLines80mm;
        /// <summary>Sideways maximum printable lines per page emulated column 80mm</summary>
        protected int m_iPropRecSidewaysMaxLines80mm_ColumnEmulate;

        /// <summary>Returns ' cordinate which is specified at ANK font A(default).** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontA;
        /// <summary>Returns ' cordinate which is specified at ANK font A(default) emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontA;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontA;
        /// <summary>Returns ' cordinate which is specified at ANK font B.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontB;
        /// <summary>Returns ' cordinate which is specified at ANK font B emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontB;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontB;
        /// <summary>Returns ' cordinate which is specified at ANK font C.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontC;
        /// <summary>Returns ' cordinate which is specified at ANK font C emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontC;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontC;
        /// <summary>Returns ' cordinate which is specified at ANK font D.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontD;
        /// <summary>Returns ' cordinate which is specified at ANK font D emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontD;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontD;
        /// <summary>Returns ' cordinate which is specified at ANK font E.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontE;
        /// <summary>Returns ' cordinate which is specified at ANK font E emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontE;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontE;
        /// <summary>Returns ' cordinate which is specified at JIS ANK font B.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontBForJP;
        /// <summary>Returns ' cordinate which is specified at JIS ANK font B emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontBForJP;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontBForJP;
        /// <summary>Returns ' cordinate which is specified at JIS A font.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthJPFontA;
        /// <summary>Returns ' cordinate which is specified at JIS A font emulation. ** Loaded from oposService.ini file..</summary>
        protected int m_iPropCharacterHeightJPFontA;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsJPFontA;
        /// <summary>Returns ' cordinate which is specified at JIS B font.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthJPFontB;
        /// <summary>Returns ' cordinate which is specified at JIS B font emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightJPFontB;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsJPFontB;
        /// <summary>Returns ' cordinate which is specified at JIS C font.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthJPFontC;
        /// <summary>Returns ' cordinate which is specified at JIS C font emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightJPFontC;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsJPFontC;
        /// <summary>Returns ' cordinate which is specified at TC font A.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthTCFontA;
        /// <summary>Returns ' cordinate which is specified at TC font A emulation. ** Loaded from oposService.ini file..</summary>
        protected int m_iPropCharacterHeightTCFontA;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsTCFontA;
        /// <summary>Returns ' cordinate which is specified at TC font B.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthTCFontB;
        /// <summary>Returns ' cordinate which is specified at TC font B emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightTCFontB;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsTCFontB;
        /// <summary>Returns ' cordinate which is specified at TC font C.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthTCFontC;
        /// <summary>Returns ' cordinate which is specified at TC font C emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightTCFontC;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsTCFontC;
        /// <summary>Returns ' cordinate which is specified at SC font A.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthSCFontA;
        /// <summary>Returns ' cordinate which is specified at SC font A emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightSCFontA;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsSCFontA;
        /// <summary>Returns ' cordinate which is specified at SC font B.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthSCFontB;
        /// <summary>Returns ' cordinate which is specified at SC font B emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightSCFontB;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsSCFontB;
        /// <summary>Returns ' cordinate which is specified at SC font C.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthSCFontC;
        /// <summary>Returns ' cordinate which is specified at SC font C emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightSCFontC;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsSCFontC;
        /// <summary>Returns ' cordinate which is specified at KO font A.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthKOFontA;
        /// <summary>Returns ' cordinate which is specified at KO font A emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightKOFontA;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsKOFontA;
        /// <summary>Returns ' cordinate which is specified at KO font B.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthKOFontB;
        /// <summary>Returns ' cordinate which is specified at KO font B emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightKOFontB;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsKOFontB;
        /// <summary>Returns ' cordinate which is specified at KO font C.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthKOFontC;
        /// <summary>Returns ' cordinate which is specified at KO font C emulation.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightKOFontC;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsKOFontC;
        /// <summary>Returns ' cordinate which is specified at ANK font A (default) at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontA_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at ANK font A (default) emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontA_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontA_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at ANK font A (default) at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontA_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at ANK font A (default) emulation at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontA_ColumnEmulate58mm;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontA_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at ANK font B at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontB_ColumnEmulate;
        /// <summary>Returns ‘cordinate which is specified at ANK font B emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontB_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontB_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at ANK font B at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontB_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at ANK font B emulation at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontB_ColumnEmulate58mm;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontB_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at ANK font C at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontC_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at ANK font C emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontC_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontC_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at ANK font C at 58 mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthANKFontC_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at ANK font C emulation at 58 mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightANKFontC_ColumnEmulate58mm;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsANKFontC_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at JIS A font at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthJPFontA_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at JIS A font emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightJPFontA_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsJPFontA_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at JIS B font at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthJPFontB_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at JIS B font emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightJPFontB_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsJPFontB_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at JIS C font at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthJPFontC_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at JIS C font emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightJPFontC_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsJPFontC_ColumnEmulate;
        /// <summary>Returns ‘cordinate which is specified at TC font A at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthTCFontA_ColumnEmulate;
        /// <summary>Returns ‘cordinate which is specified at TC font A emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightTCFontA_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsTCFontA_ColumnEmulate;
        /// <summary>Returns ‘cordinate which is specified at TC font A at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthTCFontA_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at TC font A emulation at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightTCFontA_ColumnEmulate58mm;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsTCFontA_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at TC font B at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthTCFontB_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at TC font B emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightTCFontB_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsTCFontB_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at TC font B at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthTCFontB_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at TC font B emulation at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightTCFontB_ColumnEmulate58mm;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsTCFontB_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at TC font C at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthTCFontC_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at TC font C emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightTCFontC_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsTCFontC_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at SC font A at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthSCFontA_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at SC font A emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightSCFontA_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsSCFontA_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at SC font A at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthSCFontA_ColumnEmulate58mm;
        /// <summary>Returns ‘cordinate which is specified at SC font A emulation at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightSCFontA_ColumnEmulate58mm;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsSCFontA_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at SC font B at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthSCFontB_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at SC font B emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightSCFontB_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsSCFontB_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at SC font B at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthSCFontB_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at SC font B emulation at 58mm emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightSCFontB_ColumnEmulate58mm;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsSCFontB_ColumnEmulate58mm;
        /// <summary>Returns ' cordinate which is specified at SC font C at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthSCFontC_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at SC font C emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightSCFontC_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsSCFontC_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at KO font A at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthKOFontA_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at KO font A emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightKOFontA_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsKOFontA_ColumnEmulate;
        /// <summary>Returns ‘cordinate which is specified at KO font B at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthKOFontB_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at KO font B emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightKOFontB_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsKOFontB_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at KO font C at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterWidthKOFontC_ColumnEmulate;
        /// <summary>Returns ' cordinate which is specified at KO font C emulation at emulated column.** Loaded from oposService.ini file.</summary>
        protected int m_iPropCharacterHeightKOFontC_ColumnEmulate;
        /// <summary>Returns the vertical space from top of character to baseline</summary>
        protected int m_iPropBaseLineDotsKOFontC_ColumnEmulate;
        ///<summary>CapCharacterSet Property</summary>
        protected int m_iPropCapCharacterSet;
        ///<summary>CapMapCharacterSet Property</summary>
        protected bool m_bPropCapMapCharacterSet;
        ///<summary>CapStatisticsReporting Property</summary>
        protected bool m_bPropCapStatisticsReporting;
        ///<summary>CapUpdateStatistics Property</summary>
        protected bool m_bPropCapUpdateStatistics;
        ///<summary>CapConcurrentJrnRec Property</summary>
        protected bool m_bPropCapConcurrentJrnRec;
        ///<summary>CapConcurrentJrnSlp Property</summary>
        protected bool m_bPropCapConcurrentJrnSlp;
        ///<summary>CapConcurrentRecSlp Property</summary>
        protected bool m_bPropCapConcurrentRecSlp;
        ///<summary>CapCoverSensor Property</summary>
        protected bool m_bPropCapCoverSensor = false;
        ///<summary>CapTransaction Property</summary>
        protected bool m_bPropCapTransaction;
        ///<summary>CapAlignment Property</summary>
        protected bool m_bPropCapAlignment = false;		// New Add Property 11.10.18
        ///<summary>CapLeftMargin Property</summary>
        protected bool m_bPropCapLeftMargin = false;		// New Add Property 11.10.18
        ///<summary>CapReverseVideo Property</summary>
        protected bool m_bPropCapReverseVideo = false;		// New Add Property 11.10.18
        ///<summary>CapShading Property</summary>
        protected bool m_bPropCapShading = false;		// New Add Property 11.10.18

        ///<summary>DistanceHeadToCutter Property</summary>
        protected int m_iPropDistanceHeadToCutter;		// New Add Property 11.10.19
        /// <summary>The PrintDpiX property indicates the X-direction horizontal resolution for the station in pixels (dots). </summary>
        protected int m_iPropPrintDpiX;		// New Add Property 11.10.19
        /// <summary>The PrintDpiY property indicates the Y-direction vertical resolution for the station in pixels (dots). </summary>
        protected int m_iPropPrintDpiY;		// New Add Property 11.10.19
        ///<summary>CapStn2Color Property</summary>
        protected bool m_bPropCapStn2Color = false;		// New Add Property 11.10.7
        ///<summary>CapStnBarCode Property</summary>
        protected bool m_bPropCapStnBarCode = false;		// New Add Property 11.10.7
        ///<summary>CapStnBitmap Property</summary>
        protected bool m_bPropCapStnBitmap;		// New Add Property 11.10.7
        ///<summary>CapStnBold Property</summary>
        protected bool m_bPropCapStnBold = false;		// New Add Property 11.10.7
        /// CapStnCartridgeSensor Property
        protected int m_iPropCapStnCartridgeSensor;
        ///<summary>CapStnDhigh Property</summary>
        protected bool m_bPropCapStnDhigh = false;		// New Add Property 11.10.7
        ///<summary>CapStnDwide Property</summary>
        protected bool m_bPropCapStnDwide = false;		// New Add Property 11.10.7
        ///<summary>CapStnDwideDhigh Property</summary>
        protected bool m_bPropCapStnDwideDhigh = false;		// New Add Property 11.10.7
        ///<summary>CapStnEmptySensor Property</summary>
        protected bool m_bPropCapStnEmptySensor = false;		// New Add Property 11.10.7
        ///<summary>CapStnItalic Property</summary>
        protected bool m_bPropCapStnItalic = false;		// New Add Property 11.10.7
        ///<summary>CapStnLeft90 Property</summary>
        protected bool m_bPropCapStnLeft90 = false;		// New Add Property 11.10.7
        ///<summary>CapStnMarkFeed Property</summary>
        protected int m_iPropCapRecMarkFeed;		// New Add Property 11.10.19 
        ///<summary>CapStnNearEndSensor Property</summary>
        protected bool m_bPropCapStnNearEndSensor;		// New Add Property 11.10.7
        ///<summary>StnNearEnd Property</summary>
        protected bool m_bPropStnNearEnd = false;		// New Add Property 11.10.7
        ///<summary>CapRecPapercut Property</summary>
        protected bool m_bPropCapRecPapercut;		// New Add Property 11.10.7
        ///<summary>CapStnPresent Property</summary>
        protected bool m_bPropCapStnPresent = false;		// New Add Property 11.10.7
        ///<summary>CapStnRight90 Property</summary>
        protected bool m_bPropCapStnRight90 = false;		// New Add Property 11.10.7
        ///<summary>CapStnRotate180 Property</summary>
        protected bool m_bPropCapStnRotate180 = false;		// New Add Property 11.10.7
        ///<summary>CapRecStamp Property</summary>
        protected bool m_bPropCapRecStamp = false;		// New Add Property 11.10.7
        ///<summary>CapStnUnderline Property</summary>
        protected bool m_bPropCapStnUnderline = false;		// New Add Property 11.10.7
        ///<summary>CapStnPageMode Property</summary>
        protected bool m_bPropCapStnPageMode;		// New Add Property 11.10.7

        /// <summary>
        /// To determine if to support UTF-8.
        /// </summary>
        protected bool m_bPropSupportUTF8;
        /// <summary>
        /// Wether or not suppoting cutter function
        /// </summary>
        protected int m_iPropSupportSupportCutterFunction;
        /// <summary>
        /// To determine if supporting 16 gradiation printing.
        /// </summary>
        protected bool m_bPropSupport16Gradiation;

        /// <summary>Supported barcode</summary>
        protected int m_iGenericServiceSupportBarcode = 0;

        /// <summary>Number of supported kanji fonts</summary>
        protected int m_iGenericServiceSupportKanjiFontNum;

        /// <summary>Supported command</summary>
        protected int m_iGenericServiceSupportCommand;

        /// <summary>GS ( V support</summary>
        protected bool m_bGenericServiceSupportGS28V = false;

        /// <summary>Service type</summary>
        protected int m_iPropGenericServiceType;

        /// <summary>Initialization type</summary>
        protected int m_iPropGenericInitializationType;

        /// <summary>Command creator type</summary>
        protected int m_iPropGenericCommandCreatorType;


        /// <summary>Reserved Cut</summary>
        protected bool m_bGenericServiceSupportReservedCut = false;

        /// <summary>ESC_M</summary>
        protected bool m_bGenericServiceSupportESCM;

        /// <summary>TakenSensor</summary>
        protected bool m_bGenericServiceSupportTakenSensor = false;

        /// <summary>Auto power off setting</summary>
        protected int m_iXmlAutoPowerOff = 60;

        #endregion

        /// <summary>Receipt paper size setting 58mm Emulated column</summary>
        protected string m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate = "";
        /// <summary>Receipt paper size setting 80mm Emulated column</summary>
        protected string m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate = "";

        /// <summary>Line ChatListSide|</summary>
        protected string m_strPropRecLineCharsList58mm = "";
        /// <summary>Line ChatListSide|Emulated column</summary>
        protected string m_strPropRecLineCharsList58mm_ColumnEmulate = "";
        /// <summary>Line ChatListSide|JP</summary>
        protected string m_strPropRecLineCharsList58mmJP = "";
        /// <summary>Line ChatListSide|JPEmulated column</summary>
        protected string m_strPropRecLineCharsList58mmJP_ColumnEmulate = "";

        /// <summary>Line ChatListSide 80mm</summary>
        protected string m_strPropRecLineCharsList80mm = "";
        /// <summary>Line ChatListSide 80mm Emulated column</summary>
        protected string m_strPropRecLineCharsList80mm_ColumnEmulate = "";
        /// <summary>Line ChatListSide 80mm JP</summary>
        protected string m_strPropRecLineCharsList80mmJP = "";
        /// <summary>Line ChatListSide 80mm JP Emulated column</summary>
        protected string m_strPropRecLineCharsList80mmJP_ColumnEmulate = "";

        #endregion

    } //End class genericService
} //End namespace
