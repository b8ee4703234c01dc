/*
 * Holds capability and runtime property values for a five-station printer (receipt, slip, journal,
 * SLIP_VDN, SLIP_REV) on top of the base class's common properties. Most per-station accessors
 * replace a STN_SLIP index with GetSlipSelection before switching, so one selection field decides
 * which slip field set such a call reaches. The present, empty, near-end and cartridge-state
 * accessors use the index as given. Reset returns most fields to zero, false, null, empty or
 * unknown-cartridge values. Clone builds a new instance by passing the fields through the public
 * setters with explicit station constants.
 */
using System;
using System.Drawing;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.prop
{
    public class PrinterCommonProperties : CommonProperties
    {
        /// <summary>
        /// Station indexes used as switch keys by the per-station accessors below. STN_SLIP is
        /// handled specially: most accessors swap it for the current slip selection before
        /// switching, while the other four values go straight to the switch. A value outside 0 to 4
        /// matches no case. Setters then leave every field unchanged, and getters return their
        /// default, which is false, 0, null, true or an empty value depending on the method.
        /// </summary>
        private const int STN_RECEIPT = 0;
        private const int STN_SLIP = 1;
        private const int STN_JOURNAL = 2;
        /// <summary>
        /// These two stations have their own complete field sets below. A call reaches them in one
        /// of two ways: by passing the constant directly, or by passing STN_SLIP after
        /// SetSlipSelection has chosen one of them.
        /// </summary>
        private const int STN_SLIP_VDN = 3;
        private const int STN_SLIP_REV = 4;

        /// <summary>
        /// Initial cartridge state for every station, applied by the field initializers and again
        /// by Reset. For the journal, receipt and slip stations, a fresh or reset object returns
        /// this value from GetStnCartridgeState. An index that matches no case there returns 0, so
        /// the two results can be told apart.
        /// </summary>
        private const int CART_STATE_UNKNOWN = 0x10000000;

        /// <summary>
        /// Capabilities that apply to the whole device rather than to one station. Each has a plain
        /// Get/Set pair that stores and returns the value without checks. Reset sets them to 0 or
        /// false, and Clone copies them one for one.
        /// </summary>
        protected int m_iCapCharacterSet;
        protected bool m_bCapConcurrentJrnRec;
        protected bool m_bCapConcurrentJrnSlp;
        protected bool m_bCapConcurrentRecSlp;
        protected bool m_bCapCoverSensor;
        protected bool m_bCapMapCharacterSet;
        protected bool m_bCapTransaction;
        protected bool m_bCapConcurrentPageMode;

        /// <summary>
        /// Journal capability fields, selected by STN_JOURNAL, or by STN_SLIP while the slip
        /// selection is STN_JOURNAL. There are no journal bar-code, bitmap, rotation or page-mode
        /// fields. The matching setters therefore have no journal case, and their getters return a
        /// fixed value for it.
        /// </summary>
        protected bool m_bCapJrnPresent;
        protected bool m_bCapJrn2Color;
        protected bool m_bCapJrnBold;
        protected bool m_bCapJrnDhigh;
        protected bool m_bCapJrnDwide;
        protected bool m_bCapJrnDwideDhigh;
        protected bool m_bCapJrnEmptySensor;
        protected bool m_bCapJrnItalic;
        protected bool m_bCapJrnNearEndSensor;
        protected bool m_bCapJrnUnderline;
        /// <summary>
        /// Cartridge-sensor and color capabilities are integers rather than flags.
        /// SetCapStnCartridgeSensor and SetCapStnColor store them as given, with no range check,
        /// and their getters return 0 for an unmatched station.
        /// </summary>
        protected int  m_iCapJrnCartridgeSensor;
        protected int  m_iCapJrnColor;

        protected bool m_bCapRecPresent;
        protected bool m_bCapRec2Color;
        protected bool m_bCapRecBarCode;
        protected bool m_bCapRecBitmap;
        protected bool m_bCapRecBold;
        protected bool m_bCapRecDhigh;
        protected bool m_bCapRecDwide;
        protected bool m_bCapRecDwideDhigh;
        protected bool m_bCapRecEmptySensor;
        protected bool m_bCapRecItalic;
        protected bool m_bCapRecLeft90;
        protected bool m_bCapRecNearEndSensor;
        protected bool m_bCapRecPapercut;
        protected bool m_bCapRecRight90;
        protected bool m_bCapRecRotate180;
        protected bool m_bCapRecStamp;
        protected bool m_bCapRecUnderline;
        protected int  m_iCapRecCartridgeSensor;
        protected int  m_iCapRecColor;
        protected int  m_iCapRecMarkFeed;
        protected bool m_bCapRecPageMode;

        /// <summary>
        /// Slip capability fields. The remapping accessors reach them through STN_SLIP only while
        /// the slip selection is STN_SLIP, its initial value; with another selection those calls
        /// land in another group and these fields keep their values. Full-slip and both-sides
        /// printing have slip-only accessors that ignore the selection, and SetCapStnPresent writes
        /// m_bCapSlpPresent regardless of it.
        /// </summary>
        protected bool m_bCapSlpPresent;
        protected bool m_bCapSlpFullslip;
        protected bool m_bCapSlp2Color;
        protected bool m_bCapSlpBarCode;
        protected bool m_bCapSlpBitmap;
        protected bool m_bCapSlpBold;
        protected bool m_bCapSlpDhigh;
        protected bool m_bCapSlpDwide;
        protected bool m_bCapSlpDwideDhigh;
        protected bool m_bCapSlpEmptySensor;
        protected bool m_bCapSlpItalic;
        protected bool m_bCapSlpLeft90;
        protected bool m_bCapSlpNearEndSensor;
        protected bool m_bCapSlpRight90;
        protected bool m_bCapSlpRotate180;
        protected bool m_bCapSlpUnderline;
        protected bool m_bCapSlpBothSidesPrint;
        protected bool m_bCapSlpPageMode;
        protected int  m_iCapSlpCartridgeSensor;
        protected int  m_iCapSlpColor;

        /// <summary>
        /// Capability fields for STN_SLIP_VDN, the same set as the slip group without full-slip and
        /// both-sides printing. They are written when a remapping accessor receives STN_SLIP_VDN,
        /// or receives STN_SLIP while the slip selection is STN_SLIP_VDN.
        /// </summary>
        protected bool m_bCapSlpVdnPresent;
        protected bool m_bCapSlpVdn2Color;
        protected bool m_bCapSlpVdnBarCode;
        protected bool m_bCapSlpVdnBitmap;
        protected bool m_bCapSlpVdnBold;
        protected bool m_bCapSlpVdnDhigh;
        protected bool m_bCapSlpVdnDwide;
        protected bool m_bCapSlpVdnDwideDhigh;
        protected bool m_bCapSlpVdnEmptySensor;
        protected bool m_bCapSlpVdnItalic;
        protected bool m_bCapSlpVdnLeft90;
        protected bool m_bCapSlpVdnNearEndSensor;
        protected bool m_bCapSlpVdnRight90;
        protected bool m_bCapSlpVdnRotate180;
        protected bool m_bCapSlpVdnUnderline;
        protected int  m_iCapSlpVdnCartridgeSensor;
        protected int  m_iCapSlpVdnColor;
        protected bool m_bCapSlpVdnPageMode;

        /// <summary>
        /// Capability fields for STN_SLIP_REV, laid out like the STN_SLIP_VDN group and reached the
        /// same way, with STN_SLIP_REV in place of STN_SLIP_VDN.
        /// </summary>
        protected bool m_bCapSlpRevPresent;
        protected bool m_bCapSlpRev2Color;
        protected bool m_bCapSlpRevBarCode;
        protected bool m_bCapSlpRevBitmap;
        protected bool m_bCapSlpRevBold;
        protected bool m_bCapSlpRevDhigh;
        protected bool m_bCapSlpRevDwide;
        protected bool m_bCapSlpRevDwideDhigh;
        protected bool m_bCapSlpRevEmptySensor;
        protected bool m_bCapSlpRevItalic;
        protected bool m_bCapSlpRevLeft90;
        protected bool m_bCapSlpRevNearEndSensor;
        protected bool m_bCapSlpRevRight90;
        protected bool m_bCapSlpRevRotate180;
        protected bool m_bCapSlpRevUnderline;
        protected int  m_iCapSlpRevCartridgeSensor;
        protected int  m_iCapSlpRevColor;
        protected bool m_bCapSlpRevPageMode;

        /// <summary>
        /// Device-wide runtime properties, each with a Get/Set pair that stores the value as given.
        /// Reset returns them to 0, false, null or an empty string. Clone copies them through the
        /// same setters.
        /// </summary>
        protected bool   m_bAsyncMode;
        protected int    m_iCartridgeNotify;
        protected int    m_iCharacterSet;
        /// <summary>
        /// Holds the reference last passed to SetCharacterSetList, not a copy. Changes a caller
        /// makes to that array afterwards show through GetCharacterSetList, and Clone hands the
        /// same reference to the new object.
        /// </summary>
        protected int[]  m_aiCharacterSetList;
        protected bool   m_bCoverOpen;
        protected int    m_iErrorLevel;
        protected int    m_iErrorStation;
        /// <summary>
        /// Starts as an empty string, and Reset restores that. SetErrorString stores its argument
        /// unchanged, so a null passed in is later returned as null.
        /// </summary>
        protected string m_strErrorString    = "";
        /// <summary>
        /// Like the character set list, this array is stored and returned by reference, and Reset
        /// sets it to null.
        /// </summary>
        protected string[] m_astrFontTypefaceList;
        protected bool   m_bFlagWhenIdle;
        protected bool   m_bMapCharacterSet;
        protected int    m_iMapMode;
        protected int    m_iRotateSpecial;

        /// <summary>
        /// Stored as given by SetPageModeStation. The page-mode accessors in this class take their
        /// own station argument and do not read this field.
        /// </summary>
        protected int  m_iPageModeStation;

        /// <summary>
        /// Journal runtime state. Empty, near-end and cartridge state are reached by accessors that
        /// use STN_JOURNAL as given. The remaining fields follow the STN_SLIP remapping like the
        /// other stations.
        /// </summary>
        protected int  m_iJrnLineChars;
        protected int[]  m_aiJrnLineCharsList;
        protected int  m_iJrnLineHeight;
        protected int  m_iJrnLineSpacing;
        protected int  m_iJrnLineWidth;
        protected bool m_bJrnLetterQuality;
        protected bool m_bJrnEmpty;
        protected bool m_bJrnNearEnd;
        /// <summary>
        /// Starts at CART_STATE_UNKNOWN rather than 0, as do the receipt, slip, SLIP_VDN and
        /// SLIP_REV cartridge states.
        /// </summary>
        protected int  m_iJrnCartridgeState = CART_STATE_UNKNOWN;
        protected int  m_iJrnCurrentCartridge;

        /// <summary>
        /// Receipt runtime state, selected by STN_RECEIPT in every per-station accessor. No slip
        /// selection can route a STN_SLIP call here.
        /// </summary>
        protected int  m_iRecLineChars;
        protected int[]  m_aiRecLineCharsList;
        protected int  m_iRecLineHeight;
        protected int  m_iRecLineSpacing;
        protected int  m_iRecLineWidth;
        protected bool m_bRecLetterQuality;
        protected bool m_bRecEmpty;
        protected bool m_bRecNearEnd;
        protected int m_iRecSidewaysMaxLines;
        protected int m_iRecSidewaysMaxChars;
        /// <summary>
        /// Receipt-only value with its own accessor pair and no station argument, so the slip
        /// selection never affects it.
        /// </summary>
        protected int m_iRecLinesToPaperCut;
        /// <summary>
        /// Null until a setter or Clone provides an array. Reset also sets both receipt rotation
        /// lists back to null, so GetStnBarCodeRotationList(STN_RECEIPT) can return null.
        /// </summary>
        protected int[] m_aiRecBarCodeRotationList;
        protected int[] m_aiRecBitmapRotationList;
        protected int  m_iRecCartridgeState      = CART_STATE_UNKNOWN;
        /// <summary>
        /// Starts true, as do the slip, SLIP_VDN and SLIP_REV page-mode bar-code flags. Reset does
        /// not assign these four fields and Clone does not copy them. A new or cloned object
        /// therefore reports true for each until SetCapStnPageModeBarCode changes it.
        /// </summary>
        protected bool m_bCapRecPageModeBarCode  = true;
        protected int  m_iRecCurrentCartridge;
        /// <summary>
        /// Size and Rectangle are value types, so these fields hold their own values rather than
        /// references. The page-mode setters and getters also rebuild them from width and height,
        /// or from location and size.
        /// </summary>
        protected System.Drawing.Size m_objRecPageModeArea;
        protected int  m_iRecPageModeDescriptor;
        protected int  m_iRecPageModeHorizontalPosition;
        protected Rectangle m_objRecPageModePrintArea;
        protected int m_iRecPageModePrintDirection;
        protected int  m_iRecPageModeVerticalPosition;

        /// <summary>
        /// Slip runtime state. Empty, near-end and cartridge state are written through STN_SLIP
        /// whatever the slip selection. The other fields here are reached through STN_SLIP only
        /// while the selection is STN_SLIP.
        /// </summary>
        protected int  m_iSlpLineChars;
        protected int[]  m_aiSlpLineCharsList;
        protected int  m_iSlpLineHeight;
        protected int  m_iSlpLineSpacing;
        protected int  m_iSlpLineWidth;
        protected bool m_bSlpLetterQuality;
        protected bool m_bSlpEmpty;
        protected bool m_bSlpNearEnd;
        protected int m_iSlpSidewaysMaxLines;
        protected int m_iSlpSidewaysMaxChars;
        /// <summary>
        /// Slip-only values with their own accessor pairs. These ignore the slip selection and have
        /// no SLIP_VDN or SLIP_REV counterpart.
        /// </summary>
        protected int m_iSlpMaxLines;
        protected int m_iSlpLinesNearEndToEnd;
        protected int[] m_aiSlpBarCodeRotationList;
        protected int[] m_aiSlpBitmapRotationList;
        /// <summary>
        /// Another slip-only value with a plain accessor pair; Clone copies it through
        /// SetSlpPrintSide.
        /// </summary>
        protected int m_iSlpPrintSide;
        protected int  m_iSlpCartridgeState        = CART_STATE_UNKNOWN;
        /// <summary>
        /// The station that most per-station accessors put in place of STN_SLIP. It starts as
        /// STN_SLIP, so by default a STN_SLIP call reaches the slip fields. SetSlipSelection
        /// changes it; Reset leaves it as it is, and Clone does not copy it.
        /// </summary>
        protected int m_iSlipSelection              = STN_SLIP;
        protected bool m_bCapSlpPageModeBarCode = true;
        protected int  m_iSlpCurrentCartridge;
        protected System.Drawing.Size m_objSlpPageModeArea;
        protected int  m_iSlpPageModeDescriptor;
        protected int  m_iSlpPageModeHorizontalPosition;
        protected Rectangle m_objSlpPageModePrintArea;
        protected int m_iSlpPageModePrintDirection;

        protected int  m_iSlpPageModeVerticalPosition;

        /// <summary>
        /// Runtime state for STN_SLIP_VDN. The field initializers leave its list fields null, but
        /// Reset gives them empty arrays. After Reset the list getters therefore return a
        /// zero-length array for this station, while journal, receipt and slip return null.
        /// </summary>
        protected int  m_iSlpVdnLineChars;
        protected int[]  m_aiSlpVdnLineCharsList;
        protected int  m_iSlpVdnLineHeight;
        protected int  m_iSlpVdnLineSpacing;
        protected int  m_iSlpVdnLineWidth;
        protected bool m_bSlpVdnLetterQuality;
        protected bool m_bSlpVdnEmpty;
        protected bool m_bSlpVdnNearEnd;
        protected int m_iSlpVdnSidewaysMaxLines;
        protected int m_iSlpVdnSidewaysMaxChars;
        protected int[] m_aiSlpVdnBarCodeRotationList;
        protected int[] m_aiSlpVdnBitmapRotationList;
        protected int  m_iSlpVdnCartridgeState      = CART_STATE_UNKNOWN;
        protected bool m_bCapVdnPageModeBarCode  = true;
        protected int  m_iSlpVdnCurrentCartridge;
        protected System.Drawing.Size m_objSlpVdnPageModeArea;
        protected int  m_iSlpVdnPageModeDescriptor;
        protected int  m_iSlpVdnPageModeHorizontalPosition;
        protected Rectangle m_objSlpVdnPageModePrintArea;
        protected int  m_iSlpVdnPageModePrintDirection;
        protected int  m_iSlpVdnPageModeVerticalPosition;

        /// <summary>
        /// Runtime state for STN_SLIP_REV, which Reset treats like the STN_SLIP_VDN group: its
        /// lists become empty arrays rather than null.
        /// </summary>
        protected int  m_iSlpRevLineChars;
        protected int[]  m_aiSlpRevLineCharsList;
        protected int  m_iSlpRevLineHeight;
        protected int  m_iSlpRevLineSpacing;
        protected int  m_iSlpRevLineWidth;
        protected bool m_bSlpRevLetterQuality;
        protected bool m_bSlpRevEmpty;
        protected bool m_bSlpRevNearEnd;
        protected int m_iSlpRevSidewaysMaxLines;
        protected int m_iSlpRevSidewaysMaxChars;
        protected int[] m_aiSlpRevBarCodeRotationList;
        protected int[] m_aiSlpRevBitmapRotationList;
        protected int  m_iSlpRevCartridgeState      = CART_STATE_UNKNOWN;
        protected bool m_bCapRevPageModeBarCode  = true;
        protected int  m_iSlpRevCurrentCartridge;
        protected System.Drawing.Size m_objSlpRevPageModeArea;
        protected int  m_iSlpRevPageModeDescriptor;
        protected int  m_iSlpRevPageModeHorizontalPosition;
        protected Rectangle m_objSlpRevPageModePrintArea;
        protected int  m_iSlpRevPageModePrintDirection;

        protected int  m_iSlpRevPageModeVerticalPosition;

        /// <summary>
        /// Constructor
        /// </summary>
        public PrinterCommonProperties()
        {
        }

        public virtual int GetCapCharacterSet()
        {
            return m_iCapCharacterSet;
        }

        public virtual void SetCapCharacterSet(int iCapCharacterSet)
        {
            m_iCapCharacterSet = iCapCharacterSet;
        }

        public virtual bool GetCapConcurrentJrnRec()
        {
            return m_bCapConcurrentJrnRec;
        }

        public virtual void SetCapConcurrentJrnRec(bool bCapConcurrentJrnRec)
        {
            m_bCapConcurrentJrnRec = bCapConcurrentJrnRec;
        }

        public virtual bool GetCapConcurrentJrnSlp()
        {
            return m_bCapConcurrentJrnSlp;
        }

        public virtual void SetCapConcurrentJrnSlp(bool bCapConcurrentJrnSlp)
        {
            m_bCapConcurrentJrnSlp = bCapConcurrentJrnSlp;
        }

        public virtual bool GetCapConcurrentRecSlp()
        {
            return m_bCapConcurrentRecSlp;
        }

        public virtual void SetCapConcurrentRecSlp(bool bCapConcurrentRecSlp)
        {
            m_bCapConcurrentRecSlp = bCapConcurrentRecSlp;
        }

        public virtual bool GetCapCoverSensor()
        {
            return m_bCapCoverSensor;
        }

        public virtual void SetCapCoverSensor(bool bCapCoverSensor)
        {
            m_bCapCoverSensor = bCapCoverSensor;
        }

        public virtual bool GetCapMapCharacterSet()
        {
            return m_bCapMapCharacterSet;
        }

        public virtual void SetCapMapCharacterSet(bool bCapMapCharacterSet)
        {
            m_bCapMapCharacterSet = bCapMapCharacterSet;
        }

        public virtual bool GetCapTransaction()
        {
            return m_bCapTransaction;
        }

        public virtual void SetCapTransaction(bool bCapTransaction)
        {
            m_bCapTransaction = bCapTransaction;
        }

        public virtual bool GetCapConcurrentPageMode()
        {
            return m_bCapConcurrentPageMode;
        }

        public virtual void SetCapConcurrentPageMode(bool bCapConcurrentPageMode)
        {
            m_bCapConcurrentPageMode = bCapConcurrentPageMode;
        }

        /// <summary>
        /// Receipt-only capability accessors with no station argument. The per-station setters have
        /// no case for papercut, stamp or mark feed, so Clone copies these three through their own
        /// setters.
        /// </summary>
        public virtual bool GetCapRecPapercut()
        {
            return m_bCapRecPapercut;
        }

        public virtual void SetCapRecPapercut(bool bCapRecPapercut)
        {
            m_bCapRecPapercut = bCapRecPapercut;
        }

        public virtual bool GetCapRecStamp()
        {
            return m_bCapRecStamp;
        }

        public virtual void SetCapRecStamp(bool bCapRecStamp)
        {
            m_bCapRecStamp = bCapRecStamp;
        }

        public virtual int GetCapRecMarkFeed()
        {
            return m_iCapRecMarkFeed;
        }

        public virtual void SetCapRecMarkFeed(int iCapRecMarkFeed)
        {
            m_iCapRecMarkFeed = iCapRecMarkFeed;
        }

        /// <summary>
        /// Slip-only accessors that read and write m_bCapSlpFullslip and m_bCapSlpBothSidesPrint
        /// directly, so the slip selection has no effect on them.
        /// </summary>
        public virtual bool GetCapSlpFullslip()
        {
            return m_bCapSlpFullslip;
        }

        public virtual void SetCapSlpFullslip(bool bCapSlpFullslip)
        {
            m_bCapSlpFullslip = bCapSlpFullslip;
        }

        public virtual bool GetCapSlpBothSidesPrint()
        {
            return m_bCapSlpBothSidesPrint;
        }

        public virtual void SetCapSlpBothSidesPrint(bool bCapSlpBothSidesPrint)
        {
            m_bCapSlpBothSidesPrint = bCapSlpBothSidesPrint;
        }

        public virtual bool GetAsyncMode()
        {
            return m_bAsyncMode;
        }

        public virtual void SetAsyncMode(bool bAsyncMode)
        {
            m_bAsyncMode = bAsyncMode;
        }

        public virtual int GetCartridgeNotify()
        {
            return m_iCartridgeNotify;
        }

        public virtual void SetCartridgeNotify(int iCartridgeNotify)
        {
            m_iCartridgeNotify = iCartridgeNotify;
        }

        public virtual int GetCharacterSet()
        {
            return m_iCharacterSet;
        }

        public virtual void SetCharacterSet(int iCharacterSet)
        {
            m_iCharacterSet = iCharacterSet;
        }

        public virtual int[] GetCharacterSetList()
        {
            return m_aiCharacterSetList;
        }

        /// <summary>
        /// Keeps the array reference as given, including null. No copy is made and no element is
        /// checked.
        /// </summary>
        public virtual void SetCharacterSetList(int[] aiCharacterSetList)
        {
            m_aiCharacterSetList = aiCharacterSetList;
        }

        public virtual bool GetCoverOpen()
        {
            return m_bCoverOpen;
        }

        public virtual void SetCoverOpen(bool bCoverOpen)
        {
            m_bCoverOpen = bCoverOpen;
        }

        public virtual int GetErrorLevel()
        {
            return m_iErrorLevel;
        }

        public virtual void SetErrorLevel(int iErrorLevel)
        {
            m_iErrorLevel = iErrorLevel;
        }

        public virtual int GetErrorStation()
        {
            return m_iErrorStation;
        }

        public virtual void SetErrorStation(int iErrorStation)
        {
            m_iErrorStation = iErrorStation;
        }

        public virtual string GetErrorString()
        {
            return m_strErrorString;
        }

        /// <summary>
        /// No null check: whatever string is passed, including null, is what GetErrorString returns
        /// until the next call or Reset.
        /// </summary>
        public virtual void SetErrorString(string strErrorString)
        {
            m_strErrorString = strErrorString;
        }

        public virtual string[] GetFontTypefaceList()
        {
            return m_astrFontTypefaceList;
        }

        /// <summary>
        /// Stores the reference as given, so the array is shared with the caller rather than
        /// copied.
        /// </summary>
        public virtual void SetFontTypefaceList(string[] astrFontTypefaceList)
        {
            m_astrFontTypefaceList = astrFontTypefaceList;
        }

        public virtual bool GetFlagWhenIdle()
        {
            return m_bFlagWhenIdle;
        }

        public virtual void SetFlagWhenIdle(bool bFlagWhenIdle)
        {
            m_bFlagWhenIdle = bFlagWhenIdle;
        }

        public virtual bool GetMapCharacterSet()
        {
            return m_bMapCharacterSet;
        }

        public virtual void SetMapCharacterSet(bool bMapCharacterSet)
        {
            m_bMapCharacterSet = bMapCharacterSet;
        }

        public virtual int GetMapMode() {
            return m_iMapMode;
        }

        public virtual void SetMapMode(int iMapMode) {
            m_iMapMode = iMapMode;
        }

        public virtual int GetRotateSpecial()
        {
            return m_iRotateSpecial;
        }

        public virtual void SetRotateSpecial(int iRotateSpecial)
        {
            m_iRotateSpecial = iRotateSpecial;
        }

        public virtual int GetPageModeStation()
        {
            return m_iPageModeStation;
        }

        /// <summary>
        /// Stores the value unchecked; it is not matched against the station constants.
        /// </summary>
        public virtual void SetPageModeStation(int iPageModeStation)
        {
            m_iPageModeStation = iPageModeStation;
        }

        public virtual int GetRecLinesToPaperCut()
        {
            return m_iRecLinesToPaperCut;
        }

        public virtual void SetRecLinesToPaperCut(int iRecLinesToPaperCut)
        {
            m_iRecLinesToPaperCut = iRecLinesToPaperCut;
        }

        /// <summary>
        /// Slip-only pairs that read and write m_iSlpMaxLines and m_iSlpLinesNearEndToEnd directly,
        /// unaffected by the slip selection.
        /// </summary>
        public virtual int GetSlpMaxLines()
        {
            return m_iSlpMaxLines;
        }

        public virtual void SetSlpMaxLines(int iSlpMaxLines)
        {
            m_iSlpMaxLines = iSlpMaxLines;
        }

        public virtual int GetSlpLinesNearEndToEnd()
        {
            return m_iSlpLinesNearEndToEnd;
        }

        public virtual void SetSlpLinesNearEndToEnd(int iSlpLinesNearEndToEnd)
        {
            m_iSlpLinesNearEndToEnd = iSlpLinesNearEndToEnd;
        }

        public virtual int GetSlpPrintSide()
        {
            return m_iSlpPrintSide;
        }

        public virtual void SetSlpPrintSide(int iSlpPrintSide)
        {
            m_iSlpPrintSide = iSlpPrintSide;
        }

        /// <summary>
        /// Called at the top of most per-station accessors whenever they receive STN_SLIP. Because
        /// it is virtual, a subclass override changes the routing of all of them at once.
        /// </summary>
        public virtual int GetSlipSelection() {
            return m_iSlipSelection;
        }

        /// <summary>
        /// Accepts STN_SLIP, STN_JOURNAL, STN_SLIP_VDN and STN_SLIP_REV. Any other value matches no
        /// case and leaves the previous selection in place without an error; this includes
        /// STN_RECEIPT (0) and an out-of-range number such as 7. Selecting STN_JOURNAL routes
        /// STN_SLIP calls to the journal fields, so GetStnLineChars(STN_SLIP) then returns
        /// m_iJrnLineChars.
        /// </summary>
        public virtual void SetSlipSelection(int iSlipSelection) {
            switch (iSlipSelection) {
            case STN_SLIP:
            case STN_JOURNAL:
            case STN_SLIP_VDN:
            case STN_SLIP_REV:
                m_iSlipSelection = iSlipSelection;
                break;
            }
        }

        /// <summary>
        /// Reset properties.
        /// </summary>
        public override void Reset()
        {
            // The base class is reset first, then each group below in declaration order.
            // m_iSlipSelection is not assigned here, so STN_SLIP routing after a reset follows the
            // last accepted selection.
            base.Reset();

            m_iCapCharacterSet = 0;
            m_bCapConcurrentJrnRec = false;
            m_bCapConcurrentJrnSlp = false;
            m_bCapConcurrentRecSlp = false;
            m_bCapCoverSensor = false;
            m_bCapMapCharacterSet = false;
            m_bCapTransaction = false;

            m_bCapConcurrentPageMode = false;

            m_bCapJrnPresent = false;
            m_bCapJrn2Color = false;
            m_bCapJrnBold = false;
            m_bCapJrnDhigh = false;
            m_bCapJrnDwide = false;
            m_bCapJrnDwideDhigh = false;
            m_bCapJrnEmptySensor = false;
            m_bCapJrnItalic = false;
            m_bCapJrnNearEndSensor = false;
            m_bCapJrnUnderline = false;
            m_iCapJrnCartridgeSensor = 0;
            m_iCapJrnColor = 0;

            m_bCapRecPresent = false;
            m_bCapRec2Color = false;
            m_bCapRecBarCode = false;
            m_bCapRecBitmap = false;
            m_bCapRecBold = false;
            m_bCapRecDhigh = false;
            m_bCapRecDwide = false;
            m_bCapRecDwideDhigh = false;
            m_bCapRecEmptySensor = false;
            m_bCapRecItalic = false;
            m_bCapRecLeft90 = false;
            m_bCapRecNearEndSensor = false;
            m_bCapRecPapercut = false;
            m_bCapRecRight90 = false;
            m_bCapRecRotate180 = false;
            m_bCapRecStamp = false;
            m_bCapRecUnderline = false;
            m_iCapRecCartridgeSensor = 0;
            m_iCapRecColor = 0;
            m_iCapRecMarkFeed = 0;

            m_bCapRecPageMode = false;

            m_bCapSlpPresent = false;
            m_bCapSlpFullslip = false;
            m_bCapSlp2Color = false;
            m_bCapSlpBarCode = false;
            m_bCapSlpBitmap = false;
            m_bCapSlpBold = false;
            m_bCapSlpDhigh = false;
            m_bCapSlpDwide = false;
            m_bCapSlpDwideDhigh = false;
            m_bCapSlpEmptySensor = false;
            m_bCapSlpItalic = false;
            m_bCapSlpLeft90 = false;
            m_bCapSlpNearEndSensor = false;
            m_bCapSlpRight90 = false;
            m_bCapSlpRotate180 = false;
            m_bCapSlpUnderline = false;
            m_bCapSlpBothSidesPrint = false;
            m_iCapSlpCartridgeSensor = 0;
            m_iCapSlpColor = 0;

            m_bCapSlpVdnPresent = false;
            m_bCapSlpVdn2Color = false;
            m_bCapSlpVdnBarCode = false;
            m_bCapSlpVdnBitmap = false;
            m_bCapSlpVdnBold = false;
            m_bCapSlpVdnDhigh = false;
            m_bCapSlpVdnDwide = false;
            m_bCapSlpVdnDwideDhigh = false;
            m_bCapSlpVdnEmptySensor = false;
            m_bCapSlpVdnItalic = false;
            m_bCapSlpVdnLeft90 = false;
            m_bCapSlpVdnNearEndSensor = false;
            m_bCapSlpVdnRight90 = false;
            m_bCapSlpVdnRotate180 = false;
            m_bCapSlpVdnUnderline = false;
            m_iCapSlpVdnCartridgeSensor = 0;
            m_iCapSlpVdnColor = 0;

            m_bCapSlpVdnPageMode = false;

            m_bCapSlpRevPresent = false;
            m_bCapSlpRev2Color = false;
            m_bCapSlpRevBarCode = false;
            m_bCapSlpRevBitmap = false;
            m_bCapSlpRevBold = false;
            m_bCapSlpRevDhigh = false;
            m_bCapSlpRevDwide = false;
            m_bCapSlpRevDwideDhigh = false;
            m_bCapSlpRevEmptySensor = false;
            m_bCapSlpRevItalic = false;
            m_bCapSlpRevLeft90 = false;
            m_bCapSlpRevNearEndSensor = false;
            m_bCapSlpRevRight90 = false;
            m_bCapSlpRevRotate180 = false;
            m_bCapSlpRevUnderline = false;
            m_iCapSlpRevCartridgeSensor = 0;
            m_iCapSlpRevColor = 0;

            m_bCapSlpRevPageMode = false;

            // Runtime values: counts and modes go to 0, flags to false and arrays to null. The
            // error string goes to an empty string rather than null.
            m_bAsyncMode = false;
            m_iCartridgeNotify = 0;
            m_iCharacterSet = 0;
            m_aiCharacterSetList = null;
            m_bCoverOpen = false;
            m_iErrorLevel = 0;
            m_iErrorStation = 0;
            m_strErrorString = "";
            m_astrFontTypefaceList = null;
            m_bFlagWhenIdle = false;
            m_bMapCharacterSet = false;
            m_iMapMode = 0;
            m_iRotateSpecial = 0;

            m_iPageModeStation = 0;

            m_iJrnLineChars = 0;
            m_aiJrnLineCharsList = null;
            m_iJrnLineHeight = 0;
            m_iJrnLineSpacing = 0;
            m_iJrnLineWidth = 0;
            m_bJrnLetterQuality = false;
            m_bJrnEmpty = false;
            m_bJrnNearEnd = false;
            // Cartridge state returns to CART_STATE_UNKNOWN instead of 0, matching the field
            // initializer, so GetStnCartridgeState(STN_JOURNAL) after Reset returns that constant.
            m_iJrnCartridgeState = CART_STATE_UNKNOWN;
            m_iJrnCurrentCartridge = 0;

            m_iRecLineChars = 0;
            // Journal, receipt and slip lists are set to null, so their getters return null after
            // Reset. Code reading them must handle null as well as an array.
            m_aiRecLineCharsList = null;
            m_iRecLineHeight = 0;
            m_iRecLineSpacing = 0;
            m_iRecLineWidth = 0;
            m_bRecLetterQuality = false;
            m_bRecEmpty = false;
            m_bRecNearEnd = false;
            m_iRecSidewaysMaxLines = 0;
            m_iRecSidewaysMaxChars = 0;
            m_iRecLinesToPaperCut = 0;
            m_aiRecBarCodeRotationList = null;
            m_aiRecBitmapRotationList = null;
            m_iRecCartridgeState = CART_STATE_UNKNOWN;
            m_iRecCurrentCartridge = 0;
            // Zero-sized area and a zero rectangle at the origin. The page-mode getters hand out
            // copies of these until a setter replaces them.
            m_objRecPageModeArea = new System.Drawing.Size(0, 0);
            m_iRecPageModeDescriptor = 0;
            m_iRecPageModeHorizontalPosition = 0;
            m_objRecPageModePrintArea = new Rectangle(0, 0, 0, 0);
            m_iRecPageModePrintDirection = 0;
            m_iRecPageModeVerticalPosition = 0;

            m_iSlpLineChars = 0;
            m_aiSlpLineCharsList = null;
            m_iSlpLineHeight = 0;
            m_iSlpLineSpacing = 0;
            m_iSlpLineWidth = 0;
            m_bSlpLetterQuality = false;
            m_bSlpEmpty = false;
            m_bSlpNearEnd = false;
            m_iSlpSidewaysMaxLines = 0;
            m_iSlpSidewaysMaxChars = 0;
            // Slip-only values are cleared here too, since they are kept with the slip group
            // rather than with any selectable station.
            m_iSlpMaxLines = 0;
            m_iSlpLinesNearEndToEnd = 0;
            m_aiSlpBarCodeRotationList = null;
            m_aiSlpBitmapRotationList = null;
            m_iSlpPrintSide = 0;
            m_iSlpCartridgeState = CART_STATE_UNKNOWN;
            m_iSlpCurrentCartridge = 0;
            m_objSlpPageModeArea = new System.Drawing.Size(0, 0);
            m_iSlpPageModeDescriptor = 0;
            m_iSlpPageModeHorizontalPosition = 0;
            m_objSlpPageModePrintArea = new Rectangle(0, 0, 0, 0);
            m_iSlpPageModePrintDirection = 0;
            m_iSlpPageModeVerticalPosition = 0;

            m_iSlpVdnLineChars = 0;
            // From here on, lists are set to empty arrays rather than null. Example: after Reset,
            // GetStnLineCharsList(STN_SLIP_VDN) returns an array of length 0, while
            // GetStnLineCharsList(STN_RECEIPT) returns null.
            m_aiSlpVdnLineCharsList = new int[0];
            m_iSlpVdnLineHeight = 0;
            m_iSlpVdnLineSpacing = 0;
            m_iSlpVdnLineWidth = 0;
            m_bSlpVdnLetterQuality = false;
            m_bSlpVdnEmpty = false;
            m_bSlpVdnNearEnd = false;
            m_iSlpVdnSidewaysMaxLines = 0;
            m_iSlpVdnSidewaysMaxChars = 0;
            m_aiSlpVdnBarCodeRotationList = new int[0];
            m_aiSlpVdnBitmapRotationList = new int[0];
            m_iSlpVdnCartridgeState = CART_STATE_UNKNOWN;
            m_iSlpVdnCurrentCartridge = 0;
            m_objSlpVdnPageModeArea = new System.Drawing.Size(0, 0);
            m_iSlpVdnPageModeDescriptor = 0;
            m_iSlpVdnPageModeHorizontalPosition = 0;
            m_objSlpVdnPageModePrintArea = new Rectangle(0, 0, 0, 0);
            m_iSlpVdnPageModePrintDirection = 0;
            m_iSlpVdnPageModeVerticalPosition = 0;

            m_iSlpRevLineChars = 0;
            m_aiSlpRevLineCharsList = new int[0];
            m_iSlpRevLineHeight = 0;
            m_iSlpRevLineSpacing = 0;
            m_iSlpRevLineWidth = 0;
            m_bSlpRevLetterQuality = false;
            m_bSlpRevEmpty = false;
            m_bSlpRevNearEnd = false;
            m_iSlpRevSidewaysMaxLines = 0;
            m_iSlpRevSidewaysMaxChars = 0;
            m_aiSlpRevBarCodeRotationList = new int[0];
            m_aiSlpRevBitmapRotationList = new int[0];
            m_iSlpRevCartridgeState = CART_STATE_UNKNOWN;
            m_iSlpRevCurrentCartridge = 0;
            m_objSlpRevPageModeArea = new System.Drawing.Size(0, 0);
            m_iSlpRevPageModeDescriptor = 0;
            m_iSlpRevPageModeHorizontalPosition = 0;
            m_objSlpRevPageModePrintArea = new Rectangle(0, 0, 0, 0);
            m_iSlpRevPageModePrintDirection = 0;
            m_iSlpRevPageModeVerticalPosition = 0;
        }

        /// <summary>
        /// Returns a copy of this PrinterCommonProperties object.<BR>
        /// Return:   A copy of this PrinterCommonProperties object.
        ///           Information about the printer device. (null never returns.)
        /// </summary>
        public virtual System.Object Clone()
        {
            // Always creates a plain PrinterCommonProperties, whatever the runtime type of this
            // object, and fills it only through public setters. SetSlipSelection is never called,
            // so the new object's selection stays at its initial STN_SLIP and every STN_SLIP write
            // below lands in the plain slip fields. Source fields are read directly rather than
            // through getters, so this object's own slip selection does not change what is read.
            PrinterCommonProperties objPrinterCommonProp = new PrinterCommonProperties();

            // Base-class state is copied first, through matching getter and setter pairs. These
            // are the only values read through getters on this object.
            objPrinterCommonProp.SetCheckHealthText(GetCheckHealthText());
            objPrinterCommonProp.SetClaimed(GetClaimed());
            objPrinterCommonProp.SetDeviceEnabled(GetDeviceEnabled());
            objPrinterCommonProp.SetFreezeEvents(GetFreezeEvents());
            objPrinterCommonProp.SetState(GetState());
            objPrinterCommonProp.SetCapPowerReporting(GetCapPowerReporting());
            objPrinterCommonProp.SetPowerNotify(GetPowerNotify());
            objPrinterCommonProp.SetPowerState(GetPowerState());
            objPrinterCommonProp.SetAutoDisable(GetAutoDisable());
            objPrinterCommonProp.SetDataCount(GetDataCount());
            objPrinterCommonProp.SetDataEventEnabled(GetDataEventEnabled());
            objPrinterCommonProp.SetOutputID(GetOutputID());
            objPrinterCommonProp.SetCapStatisticsReporting(GetCapStatisticsReporting());
            objPrinterCommonProp.SetCapUpdateStatistics(GetCapUpdateStatistics());

            // Device-wide capabilities have no station argument and are copied one for one.
            objPrinterCommonProp.SetCapCharacterSet(m_iCapCharacterSet);
            objPrinterCommonProp.SetCapConcurrentJrnRec(m_bCapConcurrentJrnRec);
            objPrinterCommonProp.SetCapConcurrentJrnSlp(m_bCapConcurrentJrnSlp);
            objPrinterCommonProp.SetCapConcurrentRecSlp(m_bCapConcurrentRecSlp);
            objPrinterCommonProp.SetCapCoverSensor(m_bCapCoverSensor);
            objPrinterCommonProp.SetCapMapCharacterSet(m_bCapMapCharacterSet);
            objPrinterCommonProp.SetCapTransaction(m_bCapTransaction);
            objPrinterCommonProp.SetCapConcurrentPageMode(m_bCapConcurrentPageMode);

            // STN_JOURNAL is passed explicitly and none of these setters remaps it, so each call
            // writes the journal field of the same name.
            objPrinterCommonProp.SetCapStnPresent(m_bCapJrnPresent, STN_JOURNAL);
            objPrinterCommonProp.SetCapStn2Color(m_bCapJrn2Color, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnBold(m_bCapJrnBold, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnDhigh(m_bCapJrnDhigh, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnDwide(m_bCapJrnDwide, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnDwideDhigh(m_bCapJrnDwideDhigh, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnEmptySensor(m_bCapJrnEmptySensor, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnItalic(m_bCapJrnItalic, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnNearEndSensor(m_bCapJrnNearEndSensor, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnUnderline(m_bCapJrnUnderline, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnCartridgeSensor(m_iCapJrnCartridgeSensor, STN_JOURNAL);
            objPrinterCommonProp.SetCapStnColor(m_iCapJrnColor, STN_JOURNAL);

            // Receipt capabilities mix per-station setters with the receipt-only papercut, stamp
            // and mark-feed setters, because the per-station methods have no case for those three.
            objPrinterCommonProp.SetCapStnPresent(m_bCapRecPresent, STN_RECEIPT);
            objPrinterCommonProp.SetCapStn2Color(m_bCapRec2Color, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnBarCode(m_bCapRecBarCode, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnBitmap(m_bCapRecBitmap, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnBold(m_bCapRecBold, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnDhigh(m_bCapRecDhigh, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnDwide(m_bCapRecDwide, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnDwideDhigh(m_bCapRecDwideDhigh, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnEmptySensor(m_bCapRecEmptySensor, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnItalic(m_bCapRecItalic, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnLeft90(m_bCapRecLeft90, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnNearEndSensor(m_bCapRecNearEndSensor, STN_RECEIPT);
            objPrinterCommonProp.SetCapRecPapercut(m_bCapRecPapercut);
            objPrinterCommonProp.SetCapStnRight90(m_bCapRecRight90, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnRotate180(m_bCapRecRotate180, STN_RECEIPT);
            objPrinterCommonProp.SetCapRecStamp(m_bCapRecStamp);
            objPrinterCommonProp.SetCapStnUnderline(m_bCapRecUnderline, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnCartridgeSensor(m_iCapRecCartridgeSensor, STN_RECEIPT);
            objPrinterCommonProp.SetCapStnColor(m_iCapRecColor, STN_RECEIPT);
            objPrinterCommonProp.SetCapRecMarkFeed(m_iCapRecMarkFeed);

            objPrinterCommonProp.SetCapStnPageMode(m_bCapRecPageMode, STN_RECEIPT);

            // SetCapStnPresent uses STN_SLIP as given, while the other SetCapStn* calls remap it.
            // Both reach the slip fields here only because the new object's selection is still
            // STN_SLIP.
            objPrinterCommonProp.SetCapStnPresent(m_bCapSlpPresent, STN_SLIP);
            objPrinterCommonProp.SetCapSlpFullslip(m_bCapSlpFullslip);
            objPrinterCommonProp.SetCapStn2Color(m_bCapSlp2Color, STN_SLIP);
            objPrinterCommonProp.SetCapStnBarCode(m_bCapSlpBarCode, STN_SLIP);
            objPrinterCommonProp.SetCapStnBitmap(m_bCapSlpBitmap, STN_SLIP);
            objPrinterCommonProp.SetCapStnBold(m_bCapSlpBold, STN_SLIP);
            objPrinterCommonProp.SetCapStnDhigh(m_bCapSlpDhigh, STN_SLIP);
            objPrinterCommonProp.SetCapStnDwide(m_bCapSlpDwide, STN_SLIP);
            objPrinterCommonProp.SetCapStnDwideDhigh(m_bCapSlpDwideDhigh, STN_SLIP);
            objPrinterCommonProp.SetCapStnEmptySensor(m_bCapSlpEmptySensor, STN_SLIP);
            objPrinterCommonProp.SetCapStnItalic(m_bCapSlpItalic, STN_SLIP);
            objPrinterCommonProp.SetCapStnLeft90(m_bCapSlpLeft90, STN_SLIP);
            objPrinterCommonProp.SetCapStnNearEndSensor(m_bCapSlpNearEndSensor, STN_SLIP);
            objPrinterCommonProp.SetCapStnRight90(m_bCapSlpRight90, STN_SLIP);
            objPrinterCommonProp.SetCapStnRotate180(m_bCapSlpRotate180, STN_SLIP);
            objPrinterCommonProp.SetCapStnUnderline(m_bCapSlpUnderline, STN_SLIP);
            // Both-sides printing goes through its slip-only setter, which does not depend on the
            // selection.
            objPrinterCommonProp.SetCapSlpBothSidesPrint(m_bCapSlpBothSidesPrint);
            objPrinterCommonProp.SetCapStnCartridgeSensor(m_iCapSlpCartridgeSensor, STN_SLIP);
            objPrinterCommonProp.SetCapStnColor(m_iCapSlpColor, STN_SLIP);

            objPrinterCommonProp.SetCapStnPageMode(m_bCapSlpPageMode, STN_SLIP);

            // SLIP_VDN and SLIP_REV values are passed with their own constants, so the copy does
            // not depend on the slip selection of either object.
            objPrinterCommonProp.SetCapStnPresent(m_bCapSlpVdnPresent, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStn2Color(m_bCapSlpVdn2Color, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnBarCode(m_bCapSlpVdnBarCode, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnBitmap(m_bCapSlpVdnBitmap, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnBold(m_bCapSlpVdnBold, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnDhigh(m_bCapSlpVdnDhigh, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnDwide(m_bCapSlpVdnDwide, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnDwideDhigh(m_bCapSlpVdnDwideDhigh, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnEmptySensor(m_bCapSlpVdnEmptySensor, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnItalic(m_bCapSlpVdnItalic, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnLeft90(m_bCapSlpVdnLeft90, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnNearEndSensor(m_bCapSlpVdnNearEndSensor, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnRight90(m_bCapSlpVdnRight90, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnRotate180(m_bCapSlpVdnRotate180, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnUnderline(m_bCapSlpVdnUnderline, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnCartridgeSensor(m_iCapSlpVdnCartridgeSensor, STN_SLIP_VDN);
            objPrinterCommonProp.SetCapStnColor(m_iCapSlpVdnColor, STN_SLIP_VDN);

            objPrinterCommonProp.SetCapStnPageMode(m_bCapSlpVdnPageMode, STN_SLIP_VDN);

            objPrinterCommonProp.SetCapStnPresent(m_bCapSlpRevPresent, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStn2Color(m_bCapSlpRev2Color, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnBarCode(m_bCapSlpRevBarCode, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnBitmap(m_bCapSlpRevBitmap, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnBold(m_bCapSlpRevBold, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnDhigh(m_bCapSlpRevDhigh, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnDwide(m_bCapSlpRevDwide, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnDwideDhigh(m_bCapSlpRevDwideDhigh, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnEmptySensor(m_bCapSlpRevEmptySensor, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnItalic(m_bCapSlpRevItalic, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnLeft90(m_bCapSlpRevLeft90, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnNearEndSensor(m_bCapSlpRevNearEndSensor, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnRight90(m_bCapSlpRevRight90, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnRotate180(m_bCapSlpRevRotate180, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnUnderline(m_bCapSlpRevUnderline, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnCartridgeSensor(m_iCapSlpRevCartridgeSensor, STN_SLIP_REV);
            objPrinterCommonProp.SetCapStnColor(m_iCapSlpRevColor, STN_SLIP_REV);

            objPrinterCommonProp.SetCapStnPageMode(m_bCapSlpRevPageMode, STN_SLIP_REV);

            // Arrays passed below are stored by reference: the character set list, the font list,
            // and the line-chars and rotation lists. The copy therefore shares those array
            // instances with this object, and a change to an element shows in both. Size and
            // Rectangle values are copied.
            objPrinterCommonProp.SetAsyncMode(m_bAsyncMode);
            objPrinterCommonProp.SetCartridgeNotify(m_iCartridgeNotify);
            objPrinterCommonProp.SetCharacterSet(m_iCharacterSet);
            objPrinterCommonProp.SetCharacterSetList(m_aiCharacterSetList);
            objPrinterCommonProp.SetCoverOpen(m_bCoverOpen);
            objPrinterCommonProp.SetErrorLevel(m_iErrorLevel);
            objPrinterCommonProp.SetErrorStation(m_iErrorStation);
            objPrinterCommonProp.SetErrorString(m_strErrorString);
            objPrinterCommonProp.SetFontTypefaceList(m_astrFontTypefaceList);
            objPrinterCommonProp.SetFlagWhenIdle(m_bFlagWhenIdle);
            objPrinterCommonProp.SetMapCharacterSet(m_bMapCharacterSet);
            objPrinterCommonProp.SetMapMode(m_iMapMode);
            objPrinterCommonProp.SetRotateSpecial(m_iRotateSpecial);

            objPrinterCommonProp.SetPageModeStation(m_iPageModeStation);

            // Journal runtime values. Empty, near-end and cartridge state use setters without slip
            // remapping, so these calls write exactly the journal fields.
            objPrinterCommonProp.SetStnLineChars(m_iJrnLineChars, STN_JOURNAL);
            objPrinterCommonProp.SetStnLineCharsList(m_aiJrnLineCharsList, STN_JOURNAL);
            objPrinterCommonProp.SetStnLineHeight(m_iJrnLineHeight, STN_JOURNAL);
            objPrinterCommonProp.SetStnLineSpacing(m_iJrnLineSpacing, STN_JOURNAL);
            objPrinterCommonProp.SetStnLineWidth(m_iJrnLineWidth, STN_JOURNAL);
            objPrinterCommonProp.SetStnLetterQuality(m_bJrnLetterQuality, STN_JOURNAL);
            objPrinterCommonProp.SetStnEmpty(m_bJrnEmpty, STN_JOURNAL);
            objPrinterCommonProp.SetStnNearEnd(m_bJrnNearEnd, STN_JOURNAL);
            objPrinterCommonProp.SetStnCartridgeState(m_iJrnCartridgeState, STN_JOURNAL);
            objPrinterCommonProp.SetStnCurrentCartridge(m_iJrnCurrentCartridge, STN_JOURNAL);

            objPrinterCommonProp.SetStnLineChars(m_iRecLineChars, STN_RECEIPT);
            objPrinterCommonProp.SetStnLineCharsList(m_aiRecLineCharsList, STN_RECEIPT);
            objPrinterCommonProp.SetStnLineHeight(m_iRecLineHeight, STN_RECEIPT);
            objPrinterCommonProp.SetStnLineSpacing(m_iRecLineSpacing, STN_RECEIPT);
            objPrinterCommonProp.SetStnLineWidth(m_iRecLineWidth, STN_RECEIPT);
            objPrinterCommonProp.SetStnLetterQuality(m_bRecLetterQuality, STN_RECEIPT);
            objPrinterCommonProp.SetStnEmpty(m_bRecEmpty, STN_RECEIPT);
            objPrinterCommonProp.SetStnNearEnd(m_bRecNearEnd, STN_RECEIPT);
            objPrinterCommonProp.SetStnSidewaysMaxLines(m_iRecSidewaysMaxLines, STN_RECEIPT);
            objPrinterCommonProp.SetStnSidewaysMaxChars(m_iRecSidewaysMaxChars, STN_RECEIPT);
            // The receipt-only lines-to-paper-cut value sits between the sideways and
            // rotation-list values because it has no per-station setter.
            objPrinterCommonProp.SetRecLinesToPaperCut(m_iRecLinesToPaperCut);
            objPrinterCommonProp.SetStnBarCodeRotationList(m_aiRecBarCodeRotationList, STN_RECEIPT);
            objPrinterCommonProp.SetStnBitmapRotationList(m_aiRecBitmapRotationList, STN_RECEIPT);
            objPrinterCommonProp.SetStnCartridgeState(m_iRecCartridgeState, STN_RECEIPT);
            objPrinterCommonProp.SetStnCurrentCartridge(m_iRecCurrentCartridge, STN_RECEIPT);
            // The page-mode setters rebuild the Size and Rectangle from their parts, so the copy
            // gets its own values.
            objPrinterCommonProp.SetPageModeArea(m_objRecPageModeArea, STN_RECEIPT);
            objPrinterCommonProp.SetPageModeDescriptor(m_iRecPageModeDescriptor, STN_RECEIPT);
            objPrinterCommonProp.SetPageModeHorizontalPosition(m_iRecPageModeHorizontalPosition, STN_RECEIPT);
            objPrinterCommonProp.SetPageModePrintArea(m_objRecPageModePrintArea, STN_RECEIPT);
            objPrinterCommonProp.SetPageModePrintDirection(m_iRecPageModePrintDirection, STN_RECEIPT);
            objPrinterCommonProp.SetPageModeVerticalPosition(m_iRecPageModeVerticalPosition, STN_RECEIPT);

            objPrinterCommonProp.SetStnLineChars(m_iSlpLineChars, STN_SLIP);
            objPrinterCommonProp.SetStnLineCharsList(m_aiSlpLineCharsList, STN_SLIP);
            objPrinterCommonProp.SetStnLineHeight(m_iSlpLineHeight, STN_SLIP);
            objPrinterCommonProp.SetStnLineSpacing(m_iSlpLineSpacing, STN_SLIP);
            objPrinterCommonProp.SetStnLineWidth(m_iSlpLineWidth, STN_SLIP);
            objPrinterCommonProp.SetStnLetterQuality(m_bSlpLetterQuality, STN_SLIP);
            objPrinterCommonProp.SetStnEmpty(m_bSlpEmpty, STN_SLIP);
            objPrinterCommonProp.SetStnNearEnd(m_bSlpNearEnd, STN_SLIP);
            objPrinterCommonProp.SetStnSidewaysMaxLines(m_iSlpSidewaysMaxLines, STN_SLIP);
            objPrinterCommonProp.SetStnSidewaysMaxChars(m_iSlpSidewaysMaxChars, STN_SLIP);
            // The slip-only max lines, near-end-to-end and print side values are copied through
            // their own setters, in among the per-station slip values.
            objPrinterCommonProp.SetSlpMaxLines(m_iSlpMaxLines);
            objPrinterCommonProp.SetSlpLinesNearEndToEnd(m_iSlpLinesNearEndToEnd);
            objPrinterCommonProp.SetStnBarCodeRotationList(m_aiSlpBarCodeRotationList, STN_SLIP);
            objPrinterCommonProp.SetStnBitmapRotationList(m_aiSlpBitmapRotationList, STN_SLIP);
            objPrinterCommonProp.SetSlpPrintSide(m_iSlpPrintSide);
            objPrinterCommonProp.SetStnCartridgeState(m_iSlpCartridgeState, STN_SLIP);
            objPrinterCommonProp.SetStnCurrentCartridge(m_iSlpCurrentCartridge, STN_SLIP);
            objPrinterCommonProp.SetPageModeArea(m_objSlpPageModeArea, STN_SLIP);
            objPrinterCommonProp.SetPageModeDescriptor(m_iSlpPageModeDescriptor, STN_SLIP);
            objPrinterCommonProp.SetPageModeHorizontalPosition(m_iSlpPageModeHorizontalPosition, STN_SLIP);
            objPrinterCommonProp.SetPageModePrintArea(m_objSlpPageModePrintArea, STN_SLIP);
            objPrinterCommonProp.SetPageModePrintDirection(m_iSlpPageModePrintDirection, STN_SLIP);
            objPrinterCommonProp.SetPageModeVerticalPosition(m_iSlpPageModeVerticalPosition, STN_SLIP);

            // SLIP_VDN block: the slip sequence minus empty, near-end, cartridge state and the
            // slip-only values, because no setter accepts SLIP_VDN for those. The copy's SLIP_VDN
            // empty, near-end and cartridge-state fields keep their initializer values.
            objPrinterCommonProp.SetStnLineChars(m_iSlpVdnLineChars, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnLineCharsList(m_aiSlpVdnLineCharsList, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnLineHeight(m_iSlpVdnLineHeight, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnLineSpacing(m_iSlpVdnLineSpacing, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnLineWidth(m_iSlpVdnLineWidth, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnLetterQuality(m_bSlpVdnLetterQuality, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnSidewaysMaxLines(m_iSlpVdnSidewaysMaxLines, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnSidewaysMaxChars(m_iSlpVdnSidewaysMaxChars, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnBarCodeRotationList(m_aiSlpVdnBarCodeRotationList, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnBitmapRotationList(m_aiSlpVdnBitmapRotationList, STN_SLIP_VDN);
            objPrinterCommonProp.SetStnCurrentCartridge(m_iSlpVdnCurrentCartridge, STN_SLIP_VDN);
            objPrinterCommonProp.SetPageModeArea(m_objSlpVdnPageModeArea, STN_SLIP_VDN);
            objPrinterCommonProp.SetPageModeDescriptor(m_iSlpVdnPageModeDescriptor, STN_SLIP_VDN);
            objPrinterCommonProp.SetPageModeHorizontalPosition(m_iSlpVdnPageModeHorizontalPosition, STN_SLIP_VDN);
            objPrinterCommonProp.SetPageModePrintArea(m_objSlpVdnPageModePrintArea, STN_SLIP_VDN);
            objPrinterCommonProp.SetPageModePrintDirection(m_iSlpVdnPageModePrintDirection, STN_SLIP_VDN);
            objPrinterCommonProp.SetPageModeVerticalPosition(m_iSlpVdnPageModeVerticalPosition, STN_SLIP_VDN);

            // SLIP_REV block, built the same way as the SLIP_VDN block above.
            objPrinterCommonProp.SetStnLineChars(m_iSlpRevLineChars, STN_SLIP_REV);
            objPrinterCommonProp.SetStnLineCharsList(m_aiSlpRevLineCharsList, STN_SLIP_REV);
            objPrinterCommonProp.SetStnLineHeight(m_iSlpRevLineHeight, STN_SLIP_REV);
            objPrinterCommonProp.SetStnLineSpacing(m_iSlpRevLineSpacing, STN_SLIP_REV);
            objPrinterCommonProp.SetStnLineWidth(m_iSlpRevLineWidth, STN_SLIP_REV);
            objPrinterCommonProp.SetStnLetterQuality(m_bSlpRevLetterQuality, STN_SLIP_REV);
            objPrinterCommonProp.SetStnSidewaysMaxLines(m_iSlpRevSidewaysMaxLines, STN_SLIP_REV);
            objPrinterCommonProp.SetStnSidewaysMaxChars(m_iSlpRevSidewaysMaxChars, STN_SLIP_REV);
            objPrinterCommonProp.SetStnBarCodeRotationList(m_aiSlpRevBarCodeRotationList, STN_SLIP_REV);
            objPrinterCommonProp.SetStnBitmapRotationList(m_aiSlpRevBitmapRotationList, STN_SLIP_REV);
            objPrinterCommonProp.SetStnCurrentCartridge(m_iSlpRevCurrentCartridge, STN_SLIP_REV);
            objPrinterCommonProp.SetPageModeArea(m_objSlpRevPageModeArea, STN_SLIP_REV);
            objPrinterCommonProp.SetPageModeDescriptor(m_iSlpRevPageModeDescriptor, STN_SLIP_REV);
            objPrinterCommonProp.SetPageModeHorizontalPosition(m_iSlpRevPageModeHorizontalPosition, STN_SLIP_REV);
            objPrinterCommonProp.SetPageModePrintArea(m_objSlpRevPageModePrintArea, STN_SLIP_REV);
            objPrinterCommonProp.SetPageModePrintDirection(m_iSlpRevPageModePrintDirection, STN_SLIP_REV);
            objPrinterCommonProp.SetPageModeVerticalPosition(m_iSlpRevPageModeVerticalPosition, STN_SLIP_REV);

            // Scalar and struct fields of the returned object are independent of this one; only
            // the shared arrays link the two.
            return objPrinterCommonProp;
        }
        /// <summary>
        /// This property indicates whether Printer can print to this station.
        /// </summary>

        public virtual void SetCapStnPresent(bool bCapPresent, int iStationIndex)
        {
            // Switches on the index as given, without slip remapping. STN_SLIP always writes
            // m_bCapSlpPresent even when another station is selected, and SLIP_VDN or SLIP_REV
            // must be named directly. Unknown indexes are ignored.
            switch (iStationIndex)
            {
                case STN_JOURNAL:
                    m_bCapJrnPresent = bCapPresent;
                    break;

                case STN_RECEIPT:
                    m_bCapRecPresent = bCapPresent;
                    break;

                case STN_SLIP:
                    m_bCapSlpPresent = bCapPresent;
                    break;

                case STN_SLIP_VDN:
                    m_bCapSlpVdnPresent = bCapPresent;
                    break;

                case STN_SLIP_REV:
                    m_bCapSlpRevPresent = bCapPresent;
                    break;
            }
        }
        /// <summary>
        /// This property indicates whether Printer can print to this station.
        /// </summary>

        public virtual bool GetCapStnPresent(int iStationIndex)
        {
            // Also uses the raw index. Example: with the selection at STN_SLIP_REV,
            // GetCapStnPresent(STN_SLIP) returns m_bCapSlpPresent, while GetCapStnBold(STN_SLIP)
            // returns m_bCapSlpRevBold.
            switch (iStationIndex)
            {
                case STN_JOURNAL:
                    return m_bCapJrnPresent;

                case STN_RECEIPT:
                    return m_bCapRecPresent;

                case STN_SLIP:
                    return m_bCapSlpPresent;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnPresent;

                case STN_SLIP_REV:
                    return m_bCapSlpRevPresent;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports the use of two colors on this station.
        /// </summary>
        public virtual void SetCapStn2Color(bool bCapColor, int iStationIndex)
        {
            // STN_SLIP is replaced by the current slip selection before the switch; every other
            // index passes unchanged. Example: after SetSlipSelection(STN_SLIP_VDN),
            // SetCapStn2Color(true, STN_SLIP) sets m_bCapSlpVdn2Color and leaves m_bCapSlp2Color
            // as it was.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bCapJrn2Color = bCapColor;
                break;

            case STN_RECEIPT:
                m_bCapRec2Color = bCapColor;
                break;

            // Reached only while the selection is STN_SLIP. Any other selection has already
            // replaced a STN_SLIP index, and no other input maps to this case.
            case STN_SLIP:
                m_bCapSlp2Color = bCapColor;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdn2Color = bCapColor;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRev2Color = bCapColor;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports the use of two colors on this station.
        /// </summary>
        public virtual bool GetCapStn2Color(int iStationIndex)
        {
            // Same remapping as the setter, so a value written through STN_SLIP reads back through
            // STN_SLIP only if the selection has not changed in between.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bCapJrn2Color;

                case STN_RECEIPT:
                    return m_bCapRec2Color;

                case STN_SLIP:
                    return m_bCapSlp2Color;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdn2Color;

                case STN_SLIP_REV:
                    return m_bCapSlpRev2Color;

                default:
                    // False for any index outside the five station constants.
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports boldface printing on this station.
        /// </summary>
        public virtual void SetCapStnBold(bool bCapBold, int iStationIndex)
        {
            // Routed like SetCapStn2Color; an index outside the five constants leaves every bold
            // flag unchanged.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bCapJrnBold = bCapBold;
                break;

            case STN_RECEIPT:
                m_bCapRecBold = bCapBold;
                break;

            case STN_SLIP:
                m_bCapSlpBold = bCapBold;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnBold = bCapBold;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevBold = bCapBold;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports boldface printing on this station.
        /// </summary>
        public virtual bool GetCapStnBold(int iStationIndex)
        {
            // With the selection at STN_JOURNAL, GetCapStnBold(STN_SLIP) returns m_bCapJrnBold,
            // the same as GetCapStnBold(STN_JOURNAL).
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bCapJrnBold;

                case STN_RECEIPT:
                    return m_bCapRecBold;

                case STN_SLIP:
                    return m_bCapSlpBold;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnBold;

                case STN_SLIP_REV:
                    return m_bCapSlpRevBold;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports double-high printing on this station.
        /// </summary>
        public virtual void SetCapStnDhigh(bool bCapDhigh, int iStationIndex)
        {
            // Double-high flags follow the same routing. The double-wide and combined flags are
            // separate fields, so setting this one does not change the others.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bCapJrnDhigh = bCapDhigh;
                break;

            case STN_RECEIPT:
                m_bCapRecDhigh = bCapDhigh;
                break;

            case STN_SLIP:
                m_bCapSlpDhigh = bCapDhigh;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnDhigh = bCapDhigh;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevDhigh = bCapDhigh;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports double-high printing on this station.
        /// </summary>
        public virtual bool GetCapStnDhigh(int iStationIndex)
        {
            // Returns false for unmatched indexes. By this value alone, a caller cannot tell an
            // unsupported feature from an unknown station.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bCapJrnDhigh;

                case STN_RECEIPT:
                    return m_bCapRecDhigh;

                case STN_SLIP:
                    return m_bCapSlpDhigh;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnDhigh;

                case STN_SLIP_REV:
                    return m_bCapSlpRevDhigh;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports wide printing on this station.
        /// </summary>
        public virtual void SetCapStnDwide(bool bCapDwide, int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bCapJrnDwide = bCapDwide;
                break;

            case STN_RECEIPT:
                m_bCapRecDwide = bCapDwide;
                break;

            case STN_SLIP:
                m_bCapSlpDwide = bCapDwide;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnDwide = bCapDwide;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevDwide = bCapDwide;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports wide printing on this station.
        /// </summary>
        public virtual bool GetCapStnDwide(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bCapJrnDwide;

                case STN_RECEIPT:
                    return m_bCapRecDwide;

                case STN_SLIP:
                    return m_bCapSlpDwide;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnDwide;

                case STN_SLIP_REV:
                    return m_bCapSlpRevDwide;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports wide, double-high printing on this station.
        /// </summary>
        public virtual void SetCapStnDwideDhigh(bool bCapDwideDhigh, int iStationIndex)
        {
            // The combined flag is its own field per station; SetCapStnDwide and SetCapStnDhigh do
            // not change it.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bCapJrnDwideDhigh = bCapDwideDhigh;
                break;

            case STN_RECEIPT:
                m_bCapRecDwideDhigh = bCapDwideDhigh;
                break;

            case STN_SLIP:
                m_bCapSlpDwideDhigh = bCapDwideDhigh;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnDwideDhigh = bCapDwideDhigh;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevDwideDhigh = bCapDwideDhigh;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports wide, double-high printing on this station.
        /// </summary>
        public virtual bool GetCapStnDwideDhigh(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bCapJrnDwideDhigh;

                case STN_RECEIPT:
                    return m_bCapRecDwideDhigh;

                case STN_SLIP:
                    return m_bCapSlpDwideDhigh;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnDwideDhigh;

                case STN_SLIP_REV:
                    return m_bCapSlpRevDwideDhigh;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether the device has empty sensors for this station.
        /// </summary>
        public virtual void SetCapStnEmptySensor(bool bCapEmptySensor, int iStationIndex)
        {
            // Empty-sensor capability follows the STN_SLIP remapping, but the empty state set by
            // SetStnEmpty does not. With the selection at STN_SLIP_VDN, the two calls for STN_SLIP
            // write different stations' fields.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bCapJrnEmptySensor = bCapEmptySensor;
                break;

            case STN_RECEIPT:
                m_bCapRecEmptySensor = bCapEmptySensor;
                break;

            case STN_SLIP:
                m_bCapSlpEmptySensor = bCapEmptySensor;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnEmptySensor = bCapEmptySensor;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevEmptySensor = bCapEmptySensor;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether the device has empty sensors for this station.
        /// </summary>
        public virtual bool GetCapStnEmptySensor(int iStationIndex)
        {
            // Reads the same field the setter wrote only when both calls see the same slip
            // selection.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bCapJrnEmptySensor;

                case STN_RECEIPT:
                    return m_bCapRecEmptySensor;

                case STN_SLIP:
                    return m_bCapSlpEmptySensor;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnEmptySensor;

                case STN_SLIP_REV:
                    return m_bCapSlpRevEmptySensor;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports italic printing on this station.
        /// </summary>
        public virtual void SetCapStnItalic(bool bCapItalic, int iStationIndex)
        {
            // Italic capability, routed per station like the other flags; an unmatched index is
            // ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bCapJrnItalic = bCapItalic;
                break;

            case STN_RECEIPT:
                m_bCapRecItalic = bCapItalic;
                break;

            case STN_SLIP:
                m_bCapSlpItalic = bCapItalic;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnItalic = bCapItalic;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevItalic = bCapItalic;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports italic printing on this station.
        /// </summary>
        public virtual bool GetCapStnItalic(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bCapJrnItalic;

                case STN_RECEIPT:
                    return m_bCapRecItalic;

                case STN_SLIP:
                    return m_bCapSlpItalic;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnItalic;

                case STN_SLIP_REV:
                    return m_bCapSlpRevItalic;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether the device has near-end sensors for this station.
        /// </summary>
        public virtual void SetCapStnNearEndSensor(bool bCapNearEndSensor, int iStationIndex)
        {
            // Near-end-sensor capability is remapped. The near-end state set by SetStnNearEnd is
            // not remapped and has no SLIP_VDN or SLIP_REV field to hold it.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bCapJrnNearEndSensor = bCapNearEndSensor;
                break;

            case STN_RECEIPT:
                m_bCapRecNearEndSensor = bCapNearEndSensor;
                break;

            case STN_SLIP:
                m_bCapSlpNearEndSensor = bCapNearEndSensor;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnNearEndSensor = bCapNearEndSensor;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevNearEndSensor = bCapNearEndSensor;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether the device has near-end sensors for this station.
        /// </summary>
        public virtual bool GetCapStnNearEndSensor(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bCapJrnNearEndSensor;

                case STN_RECEIPT:
                    return m_bCapRecNearEndSensor;

                case STN_SLIP:
                    return m_bCapSlpNearEndSensor;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnNearEndSensor;

                case STN_SLIP_REV:
                    return m_bCapSlpRevNearEndSensor;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports underline printing on this station.
        /// </summary>
        public virtual void SetCapStnUnderline(bool bCapUnderline, int iStationIndex)
        {
            // Underline capability, remapped and stored like the other flags, with the journal
            // included.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bCapJrnUnderline = bCapUnderline;
                break;

            case STN_RECEIPT:
                m_bCapRecUnderline = bCapUnderline;
                break;

            case STN_SLIP:
                m_bCapSlpUnderline = bCapUnderline;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnUnderline = bCapUnderline;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevUnderline = bCapUnderline;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether Printer supports underline printing on this station.
        /// </summary>
        public virtual bool GetCapStnUnderline(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bCapJrnUnderline;

                case STN_RECEIPT:
                    return m_bCapRecUnderline;

                case STN_SLIP:
                    return m_bCapSlpUnderline;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnUnderline;

                case STN_SLIP_REV:
                    return m_bCapSlpRevUnderline;

                default:
                    return false;
            }
        }
		/// <summary>
		/// This property indicates if this device supports cartridge sensors.
		/// </summary>
		public virtual void SetCapStnCartridgeSensor(int iCapCartridgeSensor, int iStationIndex)
		{
			// Stores the integer as given, with no range check, under the usual STN_SLIP
			// remapping.
			int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

			switch (iStation)
			{
				case STN_JOURNAL:
					m_iCapJrnCartridgeSensor = iCapCartridgeSensor;
					break;

				case STN_RECEIPT:
					m_iCapRecCartridgeSensor = iCapCartridgeSensor;
					break;

				case STN_SLIP:
					m_iCapSlpCartridgeSensor = iCapCartridgeSensor;
					break;

				case STN_SLIP_VDN:
					m_iCapSlpVdnCartridgeSensor = iCapCartridgeSensor;
					break;

				case STN_SLIP_REV:
					m_iCapSlpRevCartridgeSensor = iCapCartridgeSensor;
					break;
			}
		}
		/// <summary>
		/// This property indicates if this device supports cartridge sensors.
		/// </summary>
		public virtual int GetCapStnCartridgeSensor(int iStationIndex)
		{
			int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

			switch (iStation)
			{
				case STN_JOURNAL:
					return m_iCapJrnCartridgeSensor;

				case STN_RECEIPT:
					return m_iCapRecCartridgeSensor;

				case STN_SLIP:
					return m_iCapSlpCartridgeSensor;

				case STN_SLIP_VDN:
					return m_iCapSlpVdnCartridgeSensor;

				case STN_SLIP_REV:
					return m_iCapSlpRevCartridgeSensor;

				default:
					// Unmatched indexes give 0 here rather than false, since the capability is an
					// integer.
					return 0;
			}
		}
		/// <summary>
		/// This property indicates whether Printer supports color printing on this station.
		/// </summary>
		public virtual void SetCapStnColor(int iCapColor, int iStationIndex)
		{
			// Color capability is an integer like the cartridge sensor and has the same routing
			// and 0 default.
			int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

			switch (iStation)
			{
				case STN_JOURNAL:
					m_iCapJrnColor = iCapColor;
					break;

				case STN_RECEIPT:
					m_iCapRecColor = iCapColor;
					break;

				case STN_SLIP:
					m_iCapSlpColor = iCapColor;
					break;

				case STN_SLIP_VDN:
					m_iCapSlpVdnColor = iCapColor;
					break;

				case STN_SLIP_REV:
					m_iCapSlpRevColor = iCapColor;
					break;
			}
		}
		/// <summary>
		/// This property indicates whether Printer supports color printing on this station.
		/// </summary>
		public virtual int GetCapStnColor(int iStationIndex)
		{
			int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

			switch (iStation)
			{
				case STN_JOURNAL:
					return m_iCapJrnColor;

				case STN_RECEIPT:
					return m_iCapRecColor;

				case STN_SLIP:
					return m_iCapSlpColor;

				case STN_SLIP_VDN:
					return m_iCapSlpVdnColor;

				case STN_SLIP_REV:
					return m_iCapSlpRevColor;

				default:
					return 0;
			}
        }
        /// <summary>
        /// This property indicates whether the Printer supports bar code printing on this station.
        /// </summary>
        public virtual void SetCapStnBarCode(bool bCapBarCode, int iStationIndex)
        {
            // No journal case, so SetCapStnBarCode(true, STN_JOURNAL) changes nothing. With the
            // selection at STN_JOURNAL, a STN_SLIP call is remapped to the journal and is likewise
            // ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_bCapRecBarCode = bCapBarCode;
                break;

            case STN_SLIP:
                m_bCapSlpBarCode = bCapBarCode;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnBarCode = bCapBarCode;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevBarCode = bCapBarCode;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether the Printer supports bar code printing on this station.
        /// </summary>
        public virtual bool GetCapStnBarCode(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                // The journal gets a fixed false, the same as the default case, since there is no
                // journal bar-code field.
                case STN_JOURNAL:
                    return false;

                case STN_RECEIPT:
                    return m_bCapRecBarCode;

                case STN_SLIP:
                    return m_bCapSlpBarCode;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnBarCode;

                case STN_SLIP_REV:
                    return m_bCapSlpRevBarCode;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether the Printer supports bitmap printing on this station.
        /// </summary>
        public virtual void SetCapStnBitmap(bool bCapBitmap, int iStationIndex)
        {
            // Bitmap capability has the same four-station layout as bar code; with no journal
            // field, journal calls are ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_bCapRecBitmap = bCapBitmap;
                break;

            case STN_SLIP:
                m_bCapSlpBitmap = bCapBitmap;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnBitmap = bCapBitmap;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevBitmap = bCapBitmap;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether the Printer supports bitmap printing on this station.
        /// </summary>
        public virtual bool GetCapStnBitmap(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                // Fixed false for the journal. With the selection at STN_JOURNAL,
                // GetCapStnBitmap(STN_SLIP) also returns false.
                case STN_JOURNAL:
                    return false;

                case STN_RECEIPT:
                    return m_bCapRecBitmap;

                case STN_SLIP:
                    return m_bCapSlpBitmap;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnBitmap;

                case STN_SLIP_REV:
                    return m_bCapSlpRevBitmap;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether printer supports 90 degree left-rotated printing on this station.
        /// </summary>
        public virtual void SetCapStnLeft90(bool bCapLeft90, int iStationIndex)
        {
            // Left-rotation capability exists only for receipt and the three slip stations;
            // journal calls fall through the switch.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_bCapRecLeft90 = bCapLeft90;
                break;

            case STN_SLIP:
                m_bCapSlpLeft90 = bCapLeft90;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnLeft90 = bCapLeft90;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevLeft90 = bCapLeft90;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether printer supports 90 degree left-rotated printing on this station.
        /// </summary>
        public virtual bool GetCapStnLeft90(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return false;

                case STN_RECEIPT:
                    return m_bCapRecLeft90;

                case STN_SLIP:
                    return m_bCapSlpLeft90;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnLeft90;

                case STN_SLIP_REV:
                    return m_bCapSlpRevLeft90;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether printer supports 90 degree right-rotated printing on this station.
        /// </summary>
        public virtual void SetCapStnRight90(bool bCapRight90, int iStationIndex)
        {
            // Right-rotation capability, same four-station layout and remapping as left rotation.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_bCapRecRight90 = bCapRight90;
                break;

            case STN_SLIP:
                m_bCapSlpRight90 = bCapRight90;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnRight90 = bCapRight90;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevRight90 = bCapRight90;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether printer supports 90 degree right-rotated printing on this station.
        /// </summary>
        public virtual bool GetCapStnRight90(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return false;

                case STN_RECEIPT:
                    return m_bCapRecRight90;

                case STN_SLIP:
                    return m_bCapSlpRight90;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnRight90;

                case STN_SLIP_REV:
                    return m_bCapSlpRevRight90;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether printer supports 180 degree rotated printing on this station.
        /// </summary>
        public virtual void SetCapStnRotate180(bool bCapRotate180, int iStationIndex)
        {
            // The 180-degree rotation flag is kept separately from the 90-degree flags and set
            // independently of them.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_bCapRecRotate180 = bCapRotate180;
                break;

            case STN_SLIP:
                m_bCapSlpRotate180 = bCapRotate180;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnRotate180 = bCapRotate180;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevRotate180 = bCapRotate180;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether printer supports 180 degree rotated printing on this station.
        /// </summary>
        public virtual bool GetCapStnRotate180(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return false;

                case STN_RECEIPT:
                    return m_bCapRecRotate180;

                case STN_SLIP:
                    return m_bCapSlpRotate180;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnRotate180;

                case STN_SLIP_REV:
                    return m_bCapSlpRevRotate180;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether or not Page Mode is supported by a specific station.
        /// </summary>
        public virtual void SetCapStnPageMode(bool bCapPageMode, int iStationIndex)
        {
            // Page-mode capability has no journal case. Clone calls it for receipt, slip, SLIP_VDN
            // and SLIP_REV only.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_bCapRecPageMode = bCapPageMode;
                break;

            case STN_SLIP:
                m_bCapSlpPageMode = bCapPageMode;
                break;

            case STN_SLIP_VDN:
                m_bCapSlpVdnPageMode = bCapPageMode;
                break;

            case STN_SLIP_REV:
                m_bCapSlpRevPageMode = bCapPageMode;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether or not Page Mode is supported by a specific station.
        /// </summary>
        public virtual bool GetCapStnPageMode(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                // The journal reports false here without reading any field.
                case STN_JOURNAL:
                    return false;

                case STN_RECEIPT:
                    return m_bCapRecPageMode;

                case STN_SLIP:
                    return m_bCapSlpPageMode;

                case STN_SLIP_VDN:
                    return m_bCapSlpVdnPageMode;

                case STN_SLIP_REV:
                    return m_bCapSlpRevPageMode;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property contains the current number of characters per line.
        /// </summary>
        public virtual void SetStnLineChars(int iLineChars, int iStationIndex)
        {
            // Stored per station without any check against the matching LineCharsList, so the two
            // stay consistent only if callers keep them so.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_iJrnLineChars = iLineChars;
                break;

            case STN_RECEIPT:
                m_iRecLineChars = iLineChars;
                break;

            case STN_SLIP:
                m_iSlpLineChars = iLineChars;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnLineChars = iLineChars;
                break;

            case STN_SLIP_REV:
                m_iSlpRevLineChars = iLineChars;
                break;
            }
        }
        /// <summary>
        /// This property contains the current number of characters per line.
        /// </summary>
        public virtual int GetStnLineChars(int iStationIndex)
        {
            // Returns 0 for an unmatched index; a matched station returns whatever was last
            // stored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_iJrnLineChars;

                case STN_RECEIPT:
                    return m_iRecLineChars;

                case STN_SLIP:
                    return m_iSlpLineChars;

                case STN_SLIP_VDN:
                    return m_iSlpVdnLineChars;

                case STN_SLIP_REV:
                    return m_iSlpRevLineChars;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property contains a list of the available numbers of characters.
        /// </summary>
        public virtual void SetStnLineCharsList(int[] aiLineCharsList, int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_aiJrnLineCharsList = aiLineCharsList;
                break;

            case STN_RECEIPT:
                m_aiRecLineCharsList = aiLineCharsList;
                break;

            case STN_SLIP:
                m_aiSlpLineCharsList = aiLineCharsList;
                break;

            case STN_SLIP_VDN:
                m_aiSlpVdnLineCharsList = aiLineCharsList;
                break;

            case STN_SLIP_REV:
                m_aiSlpRevLineCharsList = aiLineCharsList;
                break;
            }
        }
        /// <summary>
        /// This property contains a list of the available numbers of characters.
        /// </summary>
        public virtual int[] GetStnLineCharsList(int iStationIndex)
        {
            // Starts with an empty array, which is returned only when no case matches; a matched
            // station returns its field as stored, which may be null. Example:
            // GetStnLineCharsList(9) returns length 0, while GetStnLineCharsList(STN_RECEIPT)
            // right after Reset returns null.
            int[] aiStnLineChars = new int[0];
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    aiStnLineChars = m_aiJrnLineCharsList;
                    break;

                case STN_RECEIPT:
                    aiStnLineChars = m_aiRecLineCharsList;
                    break;

                case STN_SLIP:
                    aiStnLineChars = m_aiSlpLineCharsList;
                    break;

                case STN_SLIP_VDN:
                    aiStnLineChars = m_aiSlpVdnLineCharsList;
                    break;

                case STN_SLIP_REV:
                    aiStnLineChars = m_aiSlpRevLineCharsList;
                    break;
            }

            // Returns the stored reference, so the caller receives the same array instance the
            // setter was given.
            return aiStnLineChars;
        }
        /// <summary>
        /// This property contains the height of a print line in dots.
        /// </summary>
        public virtual void SetStnLineHeight(int iLineHeight, int iStationIndex)
        {
            // Line height per station, routed like the line characters and stored without checks.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_iJrnLineHeight = iLineHeight;
                break;

            case STN_RECEIPT:
                m_iRecLineHeight = iLineHeight;
                break;

            case STN_SLIP:
                m_iSlpLineHeight = iLineHeight;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnLineHeight = iLineHeight;
                break;

            case STN_SLIP_REV:
                m_iSlpRevLineHeight = iLineHeight;
                break;
            }
        }
        /// <summary>
        /// This property contains the height of a print line in dots.
        /// </summary>
        public virtual int GetStnLineHeight(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_iJrnLineHeight;

                case STN_RECEIPT:
                    return m_iRecLineHeight;

                case STN_SLIP:
                    return m_iSlpLineHeight;

                case STN_SLIP_VDN:
                    return m_iSlpVdnLineHeight;

                case STN_SLIP_REV:
                    return m_iSlpRevLineHeight;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property sets and returns the absolute line spacing in dots.
        /// </summary>
        public virtual void SetStnLineSpacing(int iLineSpacing, int iStationIndex)
        {
            // Line spacing is stored per station separately from line height; nothing here relates
            // the two.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_iJrnLineSpacing = iLineSpacing;
                break;

            case STN_RECEIPT:
                m_iRecLineSpacing = iLineSpacing;
                break;

            case STN_SLIP:
                m_iSlpLineSpacing = iLineSpacing;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnLineSpacing = iLineSpacing;
                break;

            case STN_SLIP_REV:
                m_iSlpRevLineSpacing = iLineSpacing;
                break;
            }
        }
        /// <summary>
        /// This property sets and returns the absolute line spacing in dots.
        /// </summary>
        public virtual int GetStnLineSpacing(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_iJrnLineSpacing;

                case STN_RECEIPT:
                    return m_iRecLineSpacing;

                case STN_SLIP:
                    return m_iSlpLineSpacing;

                case STN_SLIP_VDN:
                    return m_iSlpVdnLineSpacing;

                case STN_SLIP_REV:
                    return m_iSlpRevLineSpacing;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property contains the width of a print line in dots.
        /// </summary>
        public virtual void SetStnLineWidth(int iLineWidth, int iStationIndex)
        {
            // Line width per station; an unmatched index is ignored by the setter and gives 0 from
            // the getter.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_iJrnLineWidth = iLineWidth;
                break;

            case STN_RECEIPT:
                m_iRecLineWidth = iLineWidth;
                break;

            case STN_SLIP:
                m_iSlpLineWidth = iLineWidth;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnLineWidth = iLineWidth;
                break;

            case STN_SLIP_REV:
                m_iSlpRevLineWidth = iLineWidth;
                break;
            }
        }
        /// <summary>
        /// This property contains the width of a print line in dots.
        /// </summary>
        public virtual int GetStnLineWidth(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_iJrnLineWidth;

                case STN_RECEIPT:
                    return m_iRecLineWidth;

                case STN_SLIP:
                    return m_iSlpLineWidth;

                case STN_SLIP_VDN:
                    return m_iSlpVdnLineWidth;

                case STN_SLIP_REV:
                    return m_iSlpRevLineWidth;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property contains the line print mode of this station (draft or letter quality).
        /// </summary>
        public virtual void SetStnLetterQuality(bool bLetterQuality, int iStationIndex)
        {
            // Letter-quality mode is a per-station flag under the usual remapping; an unmatched
            // index also reads as false.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_bJrnLetterQuality = bLetterQuality;
                break;

            case STN_RECEIPT:
                m_bRecLetterQuality = bLetterQuality;
                break;

            case STN_SLIP:
                m_bSlpLetterQuality = bLetterQuality;
                break;

            case STN_SLIP_VDN:
                m_bSlpVdnLetterQuality = bLetterQuality;
                break;

            case STN_SLIP_REV:
                m_bSlpRevLetterQuality = bLetterQuality;
                break;
            }
        }
        /// <summary>
        /// This property contains the line print mode of this station (draft or letter quality).
        /// </summary>
        public virtual bool GetStnLetterQuality(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_bJrnLetterQuality;

                case STN_RECEIPT:
                    return m_bRecLetterQuality;

                case STN_SLIP:
                    return m_bSlpLetterQuality;

                case STN_SLIP_VDN:
                    return m_bSlpVdnLetterQuality;

                case STN_SLIP_REV:
                    return m_bSlpRevLetterQuality;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether this station is out of paper.
        /// </summary>
        public virtual void SetStnEmpty(bool bEmpty, int iStationIndex)
        {
            // No slip remapping and no SLIP_VDN or SLIP_REV case. STN_SLIP always writes
            // m_bSlpEmpty, and the other two slip stations are ignored.
            switch (iStationIndex)
            {
            case STN_JOURNAL:
                m_bJrnEmpty = bEmpty;
                break;

            case STN_RECEIPT:
                m_bRecEmpty = bEmpty;
                break;

            case STN_SLIP:
                m_bSlpEmpty = bEmpty;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether this station is out of paper.
        /// </summary>
        public virtual bool GetStnEmpty(int iStationIndex)
        {
            // Returns false for SLIP_VDN and SLIP_REV, as for any other unmatched index, so their
            // empty state cannot be read through this method.
            switch (iStationIndex)
            {
                case STN_JOURNAL:
                    return m_bJrnEmpty;

                case STN_RECEIPT:
                    return m_bRecEmpty;

                case STN_SLIP:
                    return m_bSlpEmpty;

                default:
                    return false;
            }
        }
        /// <summary>
        /// This property indicates whether the device has reached a near-end condition.
        /// </summary>
        public virtual void SetStnNearEnd(bool bNearEnd, int iStationIndex)
        {
            // Near-end state follows the same three-station, no-remapping rule as SetStnEmpty.
            switch (iStationIndex)
            {
            case STN_JOURNAL:
                m_bJrnNearEnd = bNearEnd;
                break;

            case STN_RECEIPT:
                m_bRecNearEnd = bNearEnd;
                break;

            case STN_SLIP:
                m_bSlpNearEnd = bNearEnd;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether the device has reached a near-end condition.
        /// </summary>
        public virtual bool GetStnNearEnd(int iStationIndex)
        {
            switch (iStationIndex)
            {
            case STN_JOURNAL:
                return m_bJrnNearEnd;

            case STN_RECEIPT:
                return m_bRecNearEnd;

            case STN_SLIP:
                return m_bSlpNearEnd;

            default:
                return false;
            }
        }
        /// <summary>
        /// This property indicates the state of the ink cartridges for this station, as reported by the device.
        /// </summary>
        public virtual void SetStnCartridgeState(int iCartridgeState, int iStationIndex)
        {
            // Cartridge state is kept only for journal, receipt and slip, using the index as
            // given.
            switch (iStationIndex)
            {
            case STN_JOURNAL:
                m_iJrnCartridgeState = iCartridgeState;
                break;

            case STN_RECEIPT:
                m_iRecCartridgeState = iCartridgeState;
                break;

            case STN_SLIP:
                m_iSlpCartridgeState = iCartridgeState;
                break;
            }
        }
        /// <summary>
        /// This property indicates the state of the ink cartridges for this station, as reported by the device.
        /// </summary>
        public virtual int GetStnCartridgeState(int iStationIndex)
        {
            // Unmatched indexes, including SLIP_VDN and SLIP_REV, return this initial 0. The three
            // matched stations instead hold CART_STATE_UNKNOWN after construction or Reset.
            int iCartridgeState = 0;

            switch (iStationIndex)
            {
                case STN_JOURNAL:
                    iCartridgeState = m_iJrnCartridgeState;
                    break;

                case STN_RECEIPT:
                    iCartridgeState = m_iRecCartridgeState;
                    break;

                case STN_SLIP:
                    iCartridgeState = m_iSlpCartridgeState;
                    break;

                default:
                    break;
            }

            return iCartridgeState;
        }
        /// <summary>
        /// This property indicates the current ink cartridge location for this station.
        /// </summary>
        public virtual void SetStnCurrentCartridge(int iCurrentCartridge, int iStationIndex)
        {
            // Unlike SetStnCartridgeState, the current cartridge is remapped and kept for all five
            // stations. Example: with the selection at STN_SLIP_REV, SetStnCurrentCartridge(2,
            // STN_SLIP) sets m_iSlpRevCurrentCartridge to 2.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_JOURNAL:
                m_iJrnCurrentCartridge = iCurrentCartridge;
                break;

            case STN_RECEIPT:
                m_iRecCurrentCartridge = iCurrentCartridge;
                break;

            case STN_SLIP:
                m_iSlpCurrentCartridge = iCurrentCartridge;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnCurrentCartridge = iCurrentCartridge;
                break;

            case STN_SLIP_REV:
                m_iSlpRevCurrentCartridge = iCurrentCartridge;
                break;
            }
        }
        /// <summary>
        /// This property indicates the current ink cartridge location for this station.
        /// </summary>
        public virtual int GetStnCurrentCartridge(int iStationIndex)
        {
            // Reads back with the same remapping, so GetStnCurrentCartridge(STN_SLIP) returns 2 in
            // that example only while the selection is still STN_SLIP_REV.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return m_iJrnCurrentCartridge;

                case STN_RECEIPT:
                    return m_iRecCurrentCartridge;

                case STN_SLIP:
                    return m_iSlpCurrentCartridge;

                case STN_SLIP_VDN:
                    return m_iSlpVdnCurrentCartridge;

                case STN_SLIP_REV:
                    return m_iSlpRevCurrentCartridge;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property specifies the number of lines that can be printed with PTR_RP_SIDEWAYS formatting.
        /// </summary>
        public virtual void SetStnSidewaysMaxLines(int iSidewaysMaxLines, int iStationIndex)
        {
            // Sideways limits exist for receipt and the three slip stations; journal calls are
            // ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_iRecSidewaysMaxLines = iSidewaysMaxLines;
                break;

            case STN_SLIP:
                m_iSlpSidewaysMaxLines = iSidewaysMaxLines;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnSidewaysMaxLines = iSidewaysMaxLines;
                break;

            case STN_SLIP_REV:
                m_iSlpRevSidewaysMaxLines = iSidewaysMaxLines;
                break;
            }
        }
        /// <summary>
        /// This property specifies the number of lines that can be printed with PTR_RP_SIDEWAYS formatting.
        /// </summary>
        public virtual int GetStnSidewaysMaxLines(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                // Fixed 0 for the journal, the same as the default.
                case STN_JOURNAL:
                    return 0;

                case STN_RECEIPT:
                    return m_iRecSidewaysMaxLines;

                case STN_SLIP:
                    return m_iSlpSidewaysMaxLines;

                case STN_SLIP_VDN:
                    return m_iSlpVdnSidewaysMaxLines;

                case STN_SLIP_REV:
                    return m_iSlpRevSidewaysMaxLines;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property specifies the character capacity of a print line with PTR_RP_SIDEWAYS formatting.
        /// </summary>
        public virtual void SetStnSidewaysMaxChars(int iSidewaysMaxChars, int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_iRecSidewaysMaxChars = iSidewaysMaxChars;
                break;

            case STN_SLIP:
                m_iSlpSidewaysMaxChars = iSidewaysMaxChars;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnSidewaysMaxChars = iSidewaysMaxChars;
                break;

            case STN_SLIP_REV:
                m_iSlpRevSidewaysMaxChars = iSidewaysMaxChars;
                break;
            }
        }
        /// <summary>
        /// This property specifies the character capacity of a print line with PTR_RP_SIDEWAYS formatting.
        /// </summary>
        public virtual int GetStnSidewaysMaxChars(int iStationIndex)
        {
            // Same layout as the sideways line limit: fixed 0 for the journal and for unmatched
            // indexes.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return 0;

                case STN_RECEIPT:
                    return m_iRecSidewaysMaxChars;

                case STN_SLIP:
                    return m_iSlpSidewaysMaxChars;

                case STN_SLIP_VDN:
                    return m_iSlpVdnSidewaysMaxChars;

                case STN_SLIP_REV:
                    return m_iSlpRevSidewaysMaxChars;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property contains an array of the one-byte codes that should be passed in the character field of the PrintBarCode method
        /// to re-orient the printing of the bar code 90 degrees clockwise, 180 degrees clockwise,
        /// or 270 degrees clockwise.
        /// </summary>
        public virtual void SetStnBarCodeRotationList(int[] aiBarCodeRotationList, int iStationIndex)
        {
            // Stores the array reference as given for receipt and the slip stations; journal calls
            // are ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_aiRecBarCodeRotationList = aiBarCodeRotationList;
                break;

            case STN_SLIP:
                m_aiSlpBarCodeRotationList = aiBarCodeRotationList;
                break;

            case STN_SLIP_VDN:
                m_aiSlpVdnBarCodeRotationList = aiBarCodeRotationList;
                break;

            case STN_SLIP_REV:
                m_aiSlpRevBarCodeRotationList = aiBarCodeRotationList;
                break;
            }
        }
        /// <summary>
        /// This property contains an array of the one-byte codes that should be passed in the character field of the PrintBarCode method
        /// to re-orient the printing of the bar code 90 degrees clockwise, 180 degrees clockwise,
        /// or 270 degrees clockwise.
        /// </summary>
        public virtual int[] GetStnBarCodeRotationList(int iStationIndex)
        {
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    // Null for the journal and for unmatched indexes. Receipt and slip also return
                    // null after Reset, while SLIP_VDN and SLIP_REV return empty arrays.
                    return null;

                case STN_RECEIPT:
                    return m_aiRecBarCodeRotationList;

                case STN_SLIP:
                    return m_aiSlpBarCodeRotationList;

                case STN_SLIP_VDN:
                    return m_aiSlpVdnBarCodeRotationList;

                case STN_SLIP_REV:
                    return m_aiSlpRevBarCodeRotationList;

                default:
                    return null;
            }
        }
        /// <summary>
        /// This property contains an array of the one-byte bitmap sizes that can be passed in the width parameter
        /// of the PrintBitmap method to re-orient the bitmap 90 degrees clockwise, 180 degrees clockwise,
        /// or 270 degrees clockwise.
        /// </summary>
        public virtual void SetStnBitmapRotationList(int[] aiBitmapRotationList, int iStationIndex)
        {
            // Bitmap rotation lists follow the same layout and reference handling as the bar-code
            // rotation lists.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_aiRecBitmapRotationList = aiBitmapRotationList;
                break;

            case STN_SLIP:
                m_aiSlpBitmapRotationList = aiBitmapRotationList;
                break;

            case STN_SLIP_VDN:
                m_aiSlpVdnBitmapRotationList = aiBitmapRotationList;
                break;

            case STN_SLIP_REV:
                m_aiSlpRevBitmapRotationList = aiBitmapRotationList;
                break;
            }
        }
        /// <summary>
        /// This property contains an array of the one-byte bitmap sizes that can be passed in the width parameter
        /// of the PrintBitmap method to re-orient the bitmap 90 degrees clockwise, 180 degrees clockwise,
        /// or 270 degrees clockwise.
        /// </summary>
        public virtual int[] GetStnBitmapRotationList(int iStationIndex)
        {
            // Null for the journal and unmatched indexes; otherwise the stored reference itself is
            // returned.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return null;

                case STN_RECEIPT:
                    return m_aiRecBitmapRotationList;

                case STN_SLIP:
                    return m_aiSlpBitmapRotationList;

                case STN_SLIP_VDN:
                    return m_aiSlpVdnBitmapRotationList;

                case STN_SLIP_REV:
                    return m_aiSlpRevBitmapRotationList;

                default:
                    return null;
            }
        }
        /// <summary>
        /// This property gets the current page size of this station.
        /// </summary>
        public virtual void SetPageModeArea(System.Drawing.Size objPageModeArea, int iStationIndex)
        {
            // Builds a new Size from the width and height, so the field holds its own value;
            // journal calls are ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_objRecPageModeArea = new System.Drawing.Size(objPageModeArea.Width, objPageModeArea.Height);
                break;

            case STN_SLIP:
                m_objSlpPageModeArea = new System.Drawing.Size(objPageModeArea.Width, objPageModeArea.Height);
                break;

            case STN_SLIP_VDN:
                m_objSlpVdnPageModeArea = new System.Drawing.Size(objPageModeArea.Width, objPageModeArea.Height);
                break;

            case STN_SLIP_REV:
                m_objSlpRevPageModeArea = new System.Drawing.Size(objPageModeArea.Width, objPageModeArea.Height);
                break;
            }
        }
        /// <summary>
        /// This property gets the current page size of this station.
        /// </summary>
        public virtual System.Drawing.Size GetPageModeArea(int iStationIndex)
        {
            // The initial zero Size is overwritten on every path, and each matched station returns
            // a fresh Size built from its field. Example: after SetPageModeArea(new Size(576,
            // 800), STN_RECEIPT), GetPageModeArea(STN_RECEIPT) returns width 576 and height 800.
            System.Drawing.Size objPageModeArea = new System.Drawing.Size(0, 0);
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    objPageModeArea = new System.Drawing.Size(0, 0);
                    break;

                case STN_RECEIPT:
                    objPageModeArea = new System.Drawing.Size(m_objRecPageModeArea.Width, m_objRecPageModeArea.Height);
                    break;

                case STN_SLIP:
                    objPageModeArea = new System.Drawing.Size(m_objSlpPageModeArea.Width, m_objSlpPageModeArea.Height);
                    break;

                case STN_SLIP_VDN:
                    objPageModeArea = new System.Drawing.Size(m_objSlpVdnPageModeArea.Width, m_objSlpVdnPageModeArea.Height);
                    break;

                case STN_SLIP_REV:
                    objPageModeArea = new System.Drawing.Size(m_objSlpRevPageModeArea.Width, m_objSlpRevPageModeArea.Height);
                    break;

                default:
                    objPageModeArea = new System.Drawing.Size(0, 0);
                    break;
            }

            return objPageModeArea;
        }
        /// <summary>
        /// This property specifies the origin and orientation of the print area from which elements will flow when printed.
        /// </summary>
        public virtual void SetPageModeDescriptor(int iPageModeDescriptor, int iStationIndex)
        {
            // Descriptor stored per station without checks; the journal has no field.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_iRecPageModeDescriptor = iPageModeDescriptor;
                break;

            case STN_SLIP:
                m_iSlpPageModeDescriptor = iPageModeDescriptor;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnPageModeDescriptor = iPageModeDescriptor;
                break;

            case STN_SLIP_REV:
                m_iSlpRevPageModeDescriptor = iPageModeDescriptor;
                break;
            }
        }
        /// <summary>
        /// This property specifies the origin and orientation of the print area from which elements will flow when printed.
        /// </summary>
        public virtual int GetPageModeDescriptor(int iStationIndex)
        {
            // 0 for the journal and for unmatched indexes.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return 0;

                case STN_RECEIPT:
                    return m_iRecPageModeDescriptor;

                case STN_SLIP:
                    return m_iSlpPageModeDescriptor;

                case STN_SLIP_VDN:
                    return m_iSlpVdnPageModeDescriptor;

                case STN_SLIP_REV:
                    return m_iSlpRevPageModeDescriptor;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property contains the horizontal resting position from which all horizontal motion starts in page mode.
        /// </summary>
        public virtual void SetPageModeHorizontalPosition(int iPageModeHorizontalPosition, int iStationIndex)
        {
            // Horizontal position stored per station under the usual remapping; journal calls are
            // ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_iRecPageModeHorizontalPosition = iPageModeHorizontalPosition;
                break;

            case STN_SLIP:
                m_iSlpPageModeHorizontalPosition = iPageModeHorizontalPosition;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnPageModeHorizontalPosition = iPageModeHorizontalPosition;
                break;

            case STN_SLIP_REV:
                m_iSlpRevPageModeHorizontalPosition = iPageModeHorizontalPosition;
                break;
            }
        }
        /// <summary>
        /// Stores the horizontal position for this station, like SetPageModeHorizontalPosition.
        /// </summary>
        public virtual void GetPageModeHorizontalPosition(int iPageModeHorizontalPosition, int iStationIndex)
        {
            // This two-argument overload returns nothing; the one-argument overload below returns
            // the value. Example: GetPageModeHorizontalPosition(120, STN_RECEIPT) sets
            // m_iRecPageModeHorizontalPosition to 120.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_iRecPageModeHorizontalPosition = iPageModeHorizontalPosition;
                break;

            case STN_SLIP:
                m_iSlpPageModeHorizontalPosition = iPageModeHorizontalPosition;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnPageModeHorizontalPosition = iPageModeHorizontalPosition;
                break;

            case STN_SLIP_REV:
                m_iSlpRevPageModeHorizontalPosition = iPageModeHorizontalPosition;
                break;
            }
        }
        /// <summary>
        /// This property contains the horizontal resting position from which all horizontal motion starts in page mode.
        /// </summary>
        public virtual int GetPageModeHorizontalPosition(int iStationIndex)
        {
            // Reads the fields written by either two-argument method; 0 for the journal and
            // unmatched indexes.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return 0;

                case STN_RECEIPT:
                    return m_iRecPageModeHorizontalPosition;

                case STN_SLIP:
                    return m_iSlpPageModeHorizontalPosition;

                case STN_SLIP_VDN:
                    return m_iSlpVdnPageModeHorizontalPosition;

                case STN_SLIP_REV:
                    return m_iSlpRevPageModeHorizontalPosition;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property gets the current printable area of the device in Page Mode.
        /// </summary>
        public virtual void SetPageModePrintArea(Rectangle objPageModePrintArea, int iStationIndex)
        {
            // Rebuilds the Rectangle from its location and size; journal calls are ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_objRecPageModePrintArea = new Rectangle(objPageModePrintArea.Location, objPageModePrintArea.Size);
                break;

            case STN_SLIP:
                m_objSlpPageModePrintArea = new Rectangle(objPageModePrintArea.Location, objPageModePrintArea.Size);
                break;

            case STN_SLIP_VDN:
                m_objSlpVdnPageModePrintArea = new Rectangle(objPageModePrintArea.Location, objPageModePrintArea.Size);
                break;

            case STN_SLIP_REV:
                m_objSlpRevPageModePrintArea = new Rectangle(objPageModePrintArea.Location, objPageModePrintArea.Size);
                break;
            }
        }
        /// <summary>
        /// This property gets the current printable area of the device in Page Mode.
        /// </summary>
        public virtual Rectangle GetPageModePrintArea(int iStationIndex)
        {
            // Returns a new Rectangle for each matched station, and a zero rectangle for the
            // journal or any unmatched index.
            Rectangle objPageModePrintArea = new Rectangle(0, 0, 0, 0);
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    objPageModePrintArea = new Rectangle(0, 0, 0, 0);
                    break;

                case STN_RECEIPT:
                    objPageModePrintArea = new Rectangle(m_objRecPageModePrintArea.Location, m_objRecPageModePrintArea.Size);
                    break;

                case STN_SLIP:
                    objPageModePrintArea = new Rectangle(m_objSlpPageModePrintArea.Location, m_objSlpPageModePrintArea.Size);
                    break;

                case STN_SLIP_VDN:
                    objPageModePrintArea = new Rectangle(m_objSlpVdnPageModePrintArea.Location, m_objSlpVdnPageModePrintArea.Size);
                    break;

                case STN_SLIP_REV:
                    objPageModePrintArea = new Rectangle(m_objSlpRevPageModePrintArea.Location, m_objSlpRevPageModePrintArea.Size);
                    break;

                default:
                    objPageModePrintArea = new Rectangle(0, 0, 0, 0);
                    break;
            }

            return objPageModePrintArea;
        }
        /// <summary>
        /// This property sets and returns the direction of flow on the page.
        /// </summary>
        public virtual void SetPageModePrintDirection(int iPageModePrintDirection, int iStationIndex)
        {
            // Print direction per station, stored without checks under the usual remapping.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_iRecPageModePrintDirection = iPageModePrintDirection;
                break;

            case STN_SLIP:
                m_iSlpPageModePrintDirection = iPageModePrintDirection;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnPageModePrintDirection = iPageModePrintDirection;
                break;

            case STN_SLIP_REV:
                m_iSlpRevPageModePrintDirection = iPageModePrintDirection;
                break;
            }
        }
        /// <summary>
        /// This property sets and returns the direction of flow on the page.
        /// </summary>
        public virtual int GetPageModePrintDirection(int iStationIndex)
        {
            // 0 for the journal and unmatched indexes, the same value Reset stores for every
            // station.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return 0;

                case STN_RECEIPT:
                    return m_iRecPageModePrintDirection;

                case STN_SLIP:
                    return m_iSlpPageModePrintDirection;

                case STN_SLIP_VDN:
                    return m_iSlpVdnPageModePrintDirection;

                case STN_SLIP_REV:
                    return m_iSlpRevPageModePrintDirection;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property is used to set/get the vertical resting position from which all vertical motion starts in page mode.
        /// </summary>
        public virtual void SetPageModeVerticalPosition(int iPageModeVerticalPosition, int iStationIndex)
        {
            // Vertical position follows the same routing as the horizontal one; journal calls are
            // ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_iRecPageModeVerticalPosition = iPageModeVerticalPosition;
                break;

            case STN_SLIP:
                m_iSlpPageModeVerticalPosition = iPageModeVerticalPosition;
                break;

            case STN_SLIP_VDN:
                m_iSlpVdnPageModeVerticalPosition = iPageModeVerticalPosition;
                break;

            case STN_SLIP_REV:
                m_iSlpRevPageModeVerticalPosition = iPageModeVerticalPosition;
                break;
            }
        }
        /// <summary>
        /// This property is used to set/get the vertical resting position from which all vertical motion starts in page mode.
        /// </summary>
        public virtual int GetPageModeVerticalPosition(int iStationIndex)
        {
            // 0 for the journal and unmatched indexes; otherwise the value last stored for the
            // resolved station.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return 0;

                case STN_RECEIPT:
                    return m_iRecPageModeVerticalPosition;

                case STN_SLIP:
                    return m_iSlpPageModeVerticalPosition;

                case STN_SLIP_VDN:
                    return m_iSlpVdnPageModeVerticalPosition;

                case STN_SLIP_REV:
                    return m_iSlpRevPageModeVerticalPosition;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// This property indicates whether or not a specific station supports PrintBarCode calls while in Page Mode.
        /// </summary>
        public virtual void SetCapStnPageModeBarCode(bool bCapPageModeBarCode, int iStationIndex)
        {
            // Writes one of four flags that all start true; there is no journal case, so journal
            // calls are ignored.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
            case STN_RECEIPT:
                m_bCapRecPageModeBarCode = bCapPageModeBarCode;
                break;

            case STN_SLIP:
                m_bCapSlpPageModeBarCode = bCapPageModeBarCode;
                break;

            case STN_SLIP_VDN:
                m_bCapVdnPageModeBarCode = bCapPageModeBarCode;
                break;

            case STN_SLIP_REV:
                m_bCapRevPageModeBarCode = bCapPageModeBarCode;
                break;
            }
        }
        /// <summary>
        /// This property indicates whether or not a specific station supports PrintBarCode calls while in Page Mode.
        /// </summary>
        public virtual bool GetCapStnPageModeBarCode(int iStationIndex)
        {
            // Unlike the other capability getters, the journal and unmatched indexes give true
            // here. Example: GetCapStnPageModeBarCode(STN_JOURNAL) returns true while
            // GetCapStnBarCode(STN_JOURNAL) returns false.
            int iStation = (iStationIndex == STN_SLIP) ? GetSlipSelection() : iStationIndex;

            switch (iStation)
            {
                case STN_JOURNAL:
                    return true;

                case STN_RECEIPT:
                    return m_bCapRecPageModeBarCode;

                case STN_SLIP:
                    return m_bCapSlpPageModeBarCode;

                case STN_SLIP_VDN:
                    return m_bCapVdnPageModeBarCode;

                case STN_SLIP_REV:
                    return m_bCapRevPageModeBarCode;

                default:
                    return true;
            }
        }
    }
}
