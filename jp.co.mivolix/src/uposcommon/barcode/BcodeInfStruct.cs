/* Bocde Information Structure class
 */

namespace jp.co.mivolix.uposcommon.barcode
{
    /// <summary>
    /// Barcode Information class
    /// </summary>
    public class BcodeInfStruct : jp.co.mivolix.uposcommon.util.CommonStruct
	{

        /// <summary>
        /// Every default comes from the field initializers: type 258, which matches
        /// EncodeBarcodeConst.MKB_TYPE_QRCODE, width and height 1, byte arrays empty rather than
        /// null, and 0 for everything else.
        /// </summary>
        public BcodeInfStruct()
        {
		}


        private int m_iColumn = 0;
        private int m_iErrCrctLvlType = 0;
        private int m_iErrCrctLvl = 0;
        private int m_iModuleWidth = 0;
        private int m_iModuleHeight = 0;
        private int m_iOption = 0;
        private int m_iRow = 0;
        private int m_iErrorLevel = 0;
        private int m_iModel = 0;
        private int m_iResolution = 0;
        private int m_iMode = 0;
        private int m_iMaxWidth = 0;
        private int m_iComposite = 0;
        /// <summary>
        /// Kept separate from the message array. EncodeBarcode.SetInputData copies exactly this
        /// many bytes from GetCompositeMessage, so the value must not exceed that array's length or
        /// Array.Copy throws.
        /// </summary>
        private int m_iCompositeMsgLen = 0;
        private byte[] m_abyCompositeMessage = new byte[0];
        private int m_iInputVersion = 0;
        private int m_iQuietZone = 0;
        private int m_iLayer = 0;
        private int m_iCellSize = 0;
        private int m_iRotate=0;
        private int m_iType = 258;
        /// <summary>
        /// Width and height go into EncodeBarcode.CheckSize and are overwritten with the native
        /// pixel size when the check returns success or bad range.
        /// </summary>
        private int m_iWidth = 1;
        private int m_iHeight = 1;
        private byte[] m_abyBmp = new byte[0];
        private int m_iHRIPos = 0;
        private int m_iHRISize = 0;

        public virtual void SetColumn(int iColumn) { m_iColumn = iColumn; }
        public virtual void SetErrCrctLvlType(int iErrCrctLvlType) { m_iErrCrctLvlType = iErrCrctLvlType; }
        public virtual void SetErrCrctLvl(int iErrCrctLvl) { m_iErrCrctLvl = iErrCrctLvl; }
        public virtual void SetModuleWidth(int iModuleWidth) { m_iModuleWidth = iModuleWidth; }
        public virtual void SetModuleHeight(int iModuleHeight) { m_iModuleHeight = iModuleHeight; }
        public virtual void SetOption(int iOption) { m_iOption = iOption; }
        public virtual void SetRow(int iRow) { m_iRow = iRow; }
        public virtual void SetErrorLevel(int iErrorLevel) { m_iErrorLevel = iErrorLevel; }
        public virtual void SetModel(int iModel) { m_iModel = iModel; }
        public virtual void SetResolution(int iResolution) { m_iResolution = iResolution; }
        public virtual void SetMode(int iMode) { m_iMode = iMode; }
        public virtual void SetMaxWidth(int iMaxWidth) { m_iMaxWidth = iMaxWidth; }
        public virtual void SetComposite(int iComposite) { m_iComposite = iComposite; }
        public virtual void SetCompositeMsgLen(int iCompositeMsgLen) { m_iCompositeMsgLen = iCompositeMsgLen; }
        /// <summary>
        /// Stores the caller's array reference as is, so later changes to that array show up here;
        /// passing null replaces the empty default.
        /// </summary>
        public virtual void SetCompositeMessage(byte[] abyCompositeMessage) { m_abyCompositeMessage = abyCompositeMessage; }
        public virtual void SetInputVersion(int iInputVersion) { m_iInputVersion = iInputVersion; }
        public virtual void SetQuietZone(int iQuietZone) { m_iQuietZone = iQuietZone; }
        public virtual void SetLayer(int iLayer) { m_iLayer = iLayer; }
        /// <summary>
        /// Cell size, the composite message and the bitmap are not written back by
        /// EncodeBarcode.SetOutputData, so they keep whatever the caller set.
        /// </summary>
        public virtual void SetCellSize(int iCellSize) { m_iCellSize = iCellSize; }
        public virtual void SetRotate(int iRotate) { m_iRotate = iRotate; }
        public virtual void SetType(int iType) { m_iType = iType; }
        public virtual void SetWidth(int iWidth) { m_iWidth = iWidth; }
        public virtual void SetHeight(int iHeight) { m_iHeight = iHeight; }
        public virtual void SetHRIPos(int iHRIPos) { m_iHRIPos = iHRIPos; }
        public virtual void SetHRISize(int iHRISize) { m_iHRISize = iHRISize; }
        public virtual void SetBmp(byte[] abyBmp) { m_abyBmp = abyBmp; }

        public virtual int GetColumn() { return m_iColumn; }
        public virtual int GetErrCrctLvlType() { return m_iErrCrctLvlType; }
        public virtual int GetErrCrctLvl() { return m_iErrCrctLvl; }
        public virtual int GetModuleWidth() { return m_iModuleWidth; }
        public virtual int GetModuleHeight() { return m_iModuleHeight; }
        public virtual int GetOption() { return m_iOption; }
        public virtual int GetRow() { return m_iRow; }
        public virtual int GetErrorLevel() { return m_iErrorLevel; }
        public virtual int GetModel() { return m_iModel; }
        public virtual int GetResolution() { return m_iResolution; }
        public virtual int GetMode() { return m_iMode; }
        public virtual int GetMaxWidth() { return m_iMaxWidth; }
        public virtual int GetComposite() { return m_iComposite; }
        public virtual int GetCompositeMsgLen() { return m_iCompositeMsgLen; }
        public virtual byte[] GetCompositeMessage() { return m_abyCompositeMessage; }
        public virtual int GetInputVersion() { return m_iInputVersion; }
        public virtual int GetQuietZone() { return m_iQuietZone; }
        public virtual int GetLayer() { return m_iLayer; }
        public virtual int GetCellSize() { return m_iCellSize; }
        public virtual int GetRotate() { return m_iRotate; }
        /// <summary>
        /// This int-returning GetType hides object.GetType. Calls through a BcodeInfStruct
        /// reference get the barcode type, while calls through an object reference still return the
        /// runtime System.Type.
        /// </summary>
        public virtual int GetType() { return m_iType; }
        public virtual int GetWidth() { return m_iWidth; }
        public virtual int GetHeight() { return m_iHeight; }
        public virtual int GetHRIPos() { return m_iHRIPos; }
        public virtual int GetHRISize() { return m_iHRISize; }
        public virtual byte[] GetBmp() { return m_abyBmp;  }

    }
}
