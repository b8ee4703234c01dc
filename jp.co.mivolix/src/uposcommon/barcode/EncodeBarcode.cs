/*
 * Wraps a native barcode size check. CheckSize copies a BcodeInfStruct into the public fields,
 * marshals them into two sequential structs in unmanaged memory and calls the native check with a
 * copy of the data. On success or a bad-range status it reads the native pixel width and height
 * back into the caller's struct. The static constructor preloads EncodeBarcode.dll. Each check
 * runs between CS_InitializeModule and CS_FinalizeModule under lock(this), and GetWidth and
 * GetHeight are read in between. The public fields hold the values of the most recent call.
 */
using System;
using System.Runtime.InteropServices;
using jp.co.mivolix.uposcommon.util;
using opos.process;

#pragma warning disable 1591

namespace jp.co.mivolix.uposcommon.barcode
{
    public class EncodeBarcode
	{
		/// <summary>
		/// Pack=1 with five ints gives a 20-byte block whose field order must match the native
		/// layout; INPUTBCODEINF likewise has sixteen ints, or 64 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode,Pack=1)]
		public struct INPUTDATA 
		{
			public int lType;	
			public int lWidth;
			public int lHeight;
			public int lHRIPos;
			public int lHRISize;
		};
		/// <summary>
		/// Composite, rotation and message fields are not part of this struct, so the native check
		/// receives only these sixteen values plus the separate data buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode,Pack=1)]
		public struct INPUTBCODEINF
		{
			public int lColumn;				
			public int	lErrCrctLvlType;		
			public int	lErrCrctLvl;			
			public int	lModuleWidth;			
			public int	lModuleHeight;			
			public int lOption;				
			public int lRow;					
			public int	lErrorLevel;		
			public int	lModel;			
			public int lResolution;		
			public int	lMode;					
			public int	lMaxWidth;				
			public int lInputVersion;				
			public int lQuietZone;				
			public int lLayer;					
			public int lCellSize;		
		};

        [DllImport("EncodeBarcode.dll")]
        protected static extern int CS_InitializeModule();
        [DllImport("EncodeBarcode.dll")]
        protected static extern int CS_FinalizeModule();
        [DllImport("EncodeBarcode.dll")]
        protected static extern int CheckSize(IntPtr pstrInputData, IntPtr pstrInputBCodeInf, [In,Out]byte[] abyBarcodeData, int lBarcodeDataCount);
        [DllImport("EncodeBarcode.dll")]
        protected static extern int GetWidth();
        [DllImport("EncodeBarcode.dll")]
        protected static extern int GetHeight();
        /// <summary>
        /// Runs before any member is first used, so the preload happens before the first extern
        /// call binds to EncodeBarcode.dll.
        /// </summary>
        static EncodeBarcode()
        {
            NativeInitializer.InitializeNativeModule("EncodeBarcode.dll");
        }
        /// <summary>
        /// These initial numbers are replaced by SetInputData at the start of every CheckSize, so
        /// they only show if the fields are read before the first call.
        /// </summary>
        public int m_iErrCrctLvlType = 1;
        public int m_iErrCrctLvl = 2;
        public int m_iModuleWidth = 3;
        public int m_iModuleHeight = 4;
        public int m_iOption = 5;
        public int m_iRow = 6;
        public int m_iErrorLevel = 7;
        public int m_iModel = 8;
        public int m_iResolution = 9;
        public int m_iMode = 10;
        public int m_iMaxWidth = 11;
        public int m_iComposite = 12;
        public int m_iCompositeMsgLen = 13;
        public byte[] m_abyCompositeMessage = new byte[0];
        public int m_iInputVersion = 14;
        public int m_iQuietZone = 15;
        public int m_iLayer = 16;
        public int m_iCellSize = 17;
        public int m_iRotate = 30;//0,1,2,3

        public int m_iType = 18;
        public int m_iWidth = 19;
        public int m_iHeight = 20;
                
        public int m_iColumn;				// 列数					
        public int m_iHRIPos = 21;
        public int m_iHRISize = 22;
        /// <summary>
        /// Mirrors the data length, while m_abyMessage is one byte longer; neither is handed to the
        /// native call, which gets its own copy below.
        /// </summary>
        public int m_iMessageLen = 23;          // 印字データの長さ          byte数
        public byte[] m_abyMessage = new byte[0]; // 印字データバイト配列        可変
        public byte[] m_abyBmp;

		/// <summary>
		/// サイズチェック。
		/// </summary>
		/// <param name="bis">入力引数クラス</param>
		/// <param name="abyBarCodeData">印刷データ</param>
		/// <returns>サイズチェック結果(ネイティブのサイズチェック結果に準ずる)</returns>
        public virtual int CheckSize(BcodeInfStruct bis, byte[] abyBarCodeData)
        {
            // Serializes checks on the same instance, since the public fields and the native
            // module's init/finalize pair are shared across the steps below.
            lock (this)
            {
                int iRet = 0;

                // Runs before native initialization, so a null bis or a composite length longer
                // than its array throws here without touching the module.
                SetInputData(bis, abyBarCodeData);
                CS_InitializeModule();

                INPUTDATA id = new INPUTDATA();
                id.lHeight = m_iHeight;
                id.lWidth = m_iWidth;
                id.lHRIPos = m_iHRIPos;
                id.lHRISize = m_iHRISize;
                id.lType = m_iType;

                INPUTBCODEINF inputbcodeinf = new INPUTBCODEINF();
                inputbcodeinf.lColumn = m_iColumn;
                inputbcodeinf.lErrCrctLvlType = m_iErrCrctLvlType;
                inputbcodeinf.lErrCrctLvl = m_iErrCrctLvl;
                inputbcodeinf.lModuleWidth = m_iModuleWidth;
                inputbcodeinf.lModuleHeight = m_iModuleHeight;
                inputbcodeinf.lOption = m_iOption;
                inputbcodeinf.lRow = m_iRow;
                inputbcodeinf.lErrorLevel = m_iErrorLevel;
                inputbcodeinf.lModel = m_iModel;
                inputbcodeinf.lResolution = m_iResolution;
                inputbcodeinf.lMode = m_iMode;
                inputbcodeinf.lMaxWidth = m_iMaxWidth;
                inputbcodeinf.lInputVersion = m_iInputVersion;
                inputbcodeinf.lQuietZone = m_iQuietZone;
                inputbcodeinf.lLayer = m_iLayer;
                inputbcodeinf.lCellSize = m_iCellSize;

                // piceされた構造体へのポインタ
                UnmanagedMemory InputStructHandler = new UnmanagedMemory();
                UnmanagedMemory InputBcodeInfStructHandler = new UnmanagedMemory();
                // StructureToPtr copies the struct into the fresh block, and fDeleteOld is false
                // because the block holds nothing to release yet; both blocks are freed after the
                // check.
                IntPtr unmanagedId = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(INPUTDATA)));
                InputStructHandler.PinnedLock(id);
                Marshal.StructureToPtr(id, unmanagedId, false);
                IntPtr unmanagedInputbcodeinf = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(INPUTBCODEINF)));
                InputBcodeInfStructHandler.PinnedLock(inputbcodeinf);
                Marshal.StructureToPtr(inputbcodeinf, unmanagedInputbcodeinf, false);


                // The new array is zero-filled, so the copy ends in a zero byte while the count
                // passed stays the original length. Example: 12 data bytes give a 13-byte buffer
                // with index 12 equal to 0, and 12 is passed.
                byte[] barcodeData = new Byte[abyBarCodeData.Length + 1];
                UnmanagedMemory barcodeDataStructHandler = new UnmanagedMemory();
                Array.Copy(abyBarCodeData, 0, barcodeData, 0, abyBarCodeData.Length);

                // -100 is overwritten by the native result before it is read.
                int iNativeRet = -100;

                barcodeDataStructHandler.PinnedLock(barcodeData);
                iNativeRet = CheckSize(unmanagedId, unmanagedInputbcodeinf, barcodeData, abyBarCodeData.Length);
                barcodeDataStructHandler.PinnedUnLock();

                // MKB_BADRANGE (-10) is accepted because processing still finished. Any other
                // nonzero code returns ENCODE_ERROR and leaves bis unchanged.
                if ((iNativeRet == EncodeBarcodeConst.MKB_OK) ||
                    (iNativeRet == EncodeBarcodeConst.MKB_BADRANGE))
                {
                    //最外側の四角形をセルからピクセル単位にする
                    m_iHeight = GetHeight();
                    // Both sizes are read before CS_FinalizeModule because they describe the check
                    // just performed.
                    m_iWidth = GetWidth();

                    // Writes every round-tripped field back, so only width and height actually
                    // change in bis.
                    SetOutputData(bis);

                    iRet = EncodeBarcodeConst.ENCODE_SUCCESS;
                }
                else
                {
                    iRet = EncodeBarcodeConst.ENCODE_ERROR;
                }

                Marshal.FreeCoTaskMem(unmanagedId);
                Marshal.FreeCoTaskMem(unmanagedInputbcodeinf);

                InputStructHandler.PinnedUnLock();
                InputBcodeInfStructHandler.PinnedUnLock();

                // Pairs with CS_InitializeModule so each check starts from a fresh module
                // initialization.
                CS_FinalizeModule();

                return iRet;
            }
        }

		/// <summary>
		/// 入力引数クラスのget*をすべて呼び出しメンバ変数にセットする。
		/// </summary>
		/// <param name="bis">入力引数クラス</param>
		/// <param name="abyBarCodeData">印刷データ</param>
        protected virtual void SetInputData(BcodeInfStruct bis, byte[] abyBarCodeData)
        {
            m_iColumn = bis.GetColumn();
            m_iErrCrctLvlType = bis.GetErrCrctLvlType();
            m_iErrCrctLvl = bis.GetErrCrctLvl();
            m_iModuleWidth = bis.GetModuleWidth();
            m_iModuleHeight = bis.GetModuleHeight();
            m_iOption = bis.GetOption();
            m_iRow = bis.GetRow();
            m_iErrorLevel = bis.GetErrorLevel();
            m_iModel = bis.GetModel();
            m_iResolution = bis.GetResolution();
            m_iMode = bis.GetMode();
            m_iMaxWidth = bis.GetMaxWidth();
            m_iComposite = bis.GetComposite();
            m_iCompositeMsgLen = bis.GetCompositeMsgLen();
            // The buffer is one byte longer than the declared length. Example: a length of 5 gives
            // a 6-byte buffer ending in 0, and the default length 0 copies nothing into a 1-byte
            // buffer.
            m_abyCompositeMessage = new byte[m_iCompositeMsgLen + 1];
            Array.Copy(bis.GetCompositeMessage(), 0, m_abyCompositeMessage, 0, m_iCompositeMsgLen);
            m_iInputVersion = bis.GetInputVersion();
            m_iQuietZone = bis.GetQuietZone();
            m_iLayer = bis.GetLayer();
            m_iCellSize = bis.GetCellSize();
            m_iRotate = bis.GetRotate();
            // Because bis is typed as BcodeInfStruct, this binds to its int GetType, not
            // object.GetType.
            m_iType = bis.GetType();
            m_iWidth = bis.GetWidth();
            m_iHeight = bis.GetHeight();
            m_iHRIPos = bis.GetHRIPos();
            m_iHRISize = bis.GetHRISize();
            m_iMessageLen = abyBarCodeData.Length;
            // Same one-extra-zero-byte pattern as the composite message.
            m_abyMessage = new byte[m_iMessageLen + 1];
            Array.Copy(abyBarCodeData, 0, m_abyMessage, 0, abyBarCodeData.Length);
        }

		/// <summary>
		/// 入力引数クラスのでもメンバー変数をセットする。
		/// </summary>
		/// <param name="bis">メンバー変数をセットされる入力引数クラス</param>
        protected virtual void SetOutputData(BcodeInfStruct bis)
        {
            // Copies back every field except cell size, the composite message and the bitmap;
            // callers see the native width and height through SetWidth and SetHeight.
            bis.SetColumn(m_iColumn);
            bis.SetErrCrctLvlType(m_iErrCrctLvlType);
            bis.SetErrCrctLvl(m_iErrCrctLvl);
            bis.SetModuleWidth(m_iModuleWidth);
            bis.SetModuleHeight(m_iModuleHeight);
            bis.SetOption(m_iOption);
            bis.SetRow(m_iRow);
            bis.SetErrorLevel(m_iErrorLevel);
            bis.SetModel(m_iModel);
            bis.SetResolution(m_iResolution);
            bis.SetMode(m_iMode);
            bis.SetMaxWidth(m_iMaxWidth);
            bis.SetComposite(m_iComposite);
            bis.SetCompositeMsgLen(m_iCompositeMsgLen);
            bis.SetInputVersion(m_iInputVersion);
            bis.SetQuietZone(m_iQuietZone);
            bis.SetLayer(m_iLayer);
            bis.SetRotate(m_iRotate);
            bis.SetType(m_iType);
            bis.SetWidth(m_iWidth);
            bis.SetHeight(m_iHeight);
            bis.SetHRIPos(m_iHRIPos);
            bis.SetHRISize(m_iHRISize);
        }
    }
}
