using System;
using System.Runtime.InteropServices;
using System.Text;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using opos.process;

namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{

    /// <summary>
    /// ＦＷアップデート処理に必要なネイティブ関数をアクセスを行うクラス
    /// </summary>
    public class FirmNativeAccess
    {
         #region 外部参照宣言
         
        /// <summary>
        /// TMFlashWriterのバージョンを取得する
        /// </summary>
        /// <returns>TMFlashWriter.dllのバージョン</returns>
        [DllImport("tmflashapi.dll",
            EntryPoint = "GetTMFlashWriterVersion", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.Int64 GetTMFlashWriterVersion();
        
        /// <summary>
        /// ファームウェアとプリンタを比較する
        /// </summary>
        /// <param name="pFilename">ファームウェアファイルへのポインタ</param>
        /// <param name="objTagPortInfo">通信情報へのポインタ</param>
        /// <returns>成功：0以外／失敗：0</returns>
        [DllImport("tmflashapi.dll",
            EntryPoint = "FirmwareCompare", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.Int64 FirmwareCompare(IntPtr pFilename, ref PortInfoCStyleStruct objTagPortInfo);

        /// <summary>
        /// ファームウェアの更新を行う
        /// </summary>
        /// <param name="pFilename">ファームウェアファイルへのポインタ</param>
        /// <param name="objTagPortInfo">通信情報へのポインタ</param>
        /// <returns>成功：0以外／失敗：0</returns>
        [DllImport("tmflashapi.dll",
            EntryPoint = "FirmwareUpdate", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.Int64 FirmwareUpdate(IntPtr pFilename, ref PortInfoCStyleStruct objTagPortInfo);

        /// <summary>
        /// プログレスコールバックを登録する
        /// </summary>
        /// <param name="delCallBack">更新経過通知関数デリゲート</param>
        /// <returns>戻りなし</returns>
        [DllImport("tmflashapi.dll",
            EntryPoint = "RegisteredCallbackProgress", CallingConvention = CallingConvention.Cdecl)]
        private static extern void RegisteredCallbackProgress(CallBackDelegate delCallBack);

        /// <summary>
        /// キャンセルコールバックを登録する
        /// </summary>
        [DllImport("tmflashapi.dll",
            EntryPoint = "CancelledCallbackProgress", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CancelledCallbackProgress();

        #endregion

        /// <summary>
        /// 処理の経過状態
        /// </summary>
        static private int m_iProgress;

        /// <summary>
        /// Loads the tmflashapi.dll native module once, before any member of this class is first
        /// used.
        /// </summary>
        static FirmNativeAccess()
        {
            NativeInitializer.InitializeNativeModule("tmflashapi.dll");
        }

        /// <summary>
        /// TMFlashWriterのバージョンを表す数値を取得する。
        /// </summary>
        /// <returns>バージョン</returns>
        public static int NativeGetTMFlashWriterVersion()
        {
            // The native call returns a 64-bit value, and the cast keeps only the low 32 bits.
            return (int)GetTMFlashWriterVersion();
        }


        /// <summary>
        /// FW更新ライブラリを初期化する
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public static bool NativeInitialize()
        {
            // Calling into the DLL here makes a missing or wrong-architecture library fail now as
            // a caught exception, instead of at the first compare.
            try
            {
                //DLL未登録時の例外を検出するために、呼び出し処理をここで行う
                GetTMFlashWriterVersion();
            }
            catch(Exception)
            {
                //FWアップデートライブラリが登録されていない場合、DllNotFindException
                //FWアップデートで使用するDLLや、依存するOSが異なっている場合BadImageFormatException
                //このメソッドだけはDevice.logは吐かない。
                //Device.logは正常処理の場合しか作成されないため。
                return false;
            }
 
            // Any exception, not only a load failure, leads to false.
            return true;
        }


        /// <summary>
        /// ファームライブラリを破棄する
        /// </summary>
        public static void NativeFinalize()
        {
            
        }


        /// <summary>
        /// ファームウェアとプリンタを比較する(ライブラリ利用用)
        /// </summary>
        /// <param name="abyFilename">ファームウェアファイルへのポインタ</param>
        /// <param name="objTagPortInfo">通信情報へのポインタ</param>
        /// <returns>成功：0以外／失敗：0 エラー：-1</returns>
        public static int NativeFirmwareCompare(byte[] abyFilename, FirmPortInfoStruct objTagPortInfo)
        {
            // -1 is kept for a managed exception during the native call. The native function
            // itself returns 0 for failure and non-zero for success.
            int iResult = -1;
            
            PortInfoCStyleStruct tagPortInfo = new PortInfoCStyleStruct();
            
            IntPtr pFileName = IntPtr.Zero;

            // The port name is turned into bytes here. The buffer length comes from
            // baPortName.Length(), with no extra terminator byte added in this method.
            ByteArray baPortName = new ByteArray(objTagPortInfo.GetPortName());
            UnmanagedMemory pinToken = new UnmanagedMemory();
            UnmanagedMemory pinTokenPort = new UnmanagedMemory();

            // Every field is cast to uint, so negative settings pass on as large unsigned values.
            tagPortInfo.uiBaudRate = (uint)objTagPortInfo.GetBaudRate();
            tagPortInfo.uiByteSize = (uint)objTagPortInfo.GetByteSize();
            tagPortInfo.uiParity = (uint)objTagPortInfo.GetParity();
            tagPortInfo.uiStopBit = (uint)objTagPortInfo.GetStopBit();
            tagPortInfo.uiType = (uint)objTagPortInfo.GetCommunicationType();
            
            //Native用文字列へのマーシャルをメモリ割り当て＋ポインタ取得を含めて行う
            pFileName = Marshal.AllocHGlobal(abyFilename.Length);
            // The file name bytes are copied as given. Any terminator the native side needs must
            // already be in abyFilename.
            pinToken.PinnedLock(abyFilename);
            Marshal.Copy(abyFilename, 0, pFileName, abyFilename.Length);
            
            // Both native buffers are allocated before the try block. An exception here would skip
            // the finally block that frees them.
            tagPortInfo.pPortName = Marshal.AllocHGlobal(baPortName.Length());
            pinTokenPort.PinnedLock(baPortName);
            Marshal.Copy(baPortName.GetBytes(), 0, tagPortInfo.pPortName, baPortName.Length());
            try
            {
                // Only the fixed-size struct is passed by ref. The string buffers are reached
                // through the pointers stored in it.
                iResult = (int)FirmwareCompare(pFileName, ref tagPortInfo);
            }
            catch(Exception)
            {
                iResult = -1;
            }
            finally
            {
                // The unmanaged buffers are freed first, then the pins are released, on both the
                // success path and the failure path.
                Marshal.FreeHGlobal(tagPortInfo.pPortName);
                Marshal.FreeHGlobal(pFileName);

                pinToken.PinnedUnLock();
                pinTokenPort.PinnedUnLock();
                
            }
            
            return iResult;
        }

        /// <summary>
        /// Writes the firmware file to the printer (UpdateFirmwareThread calls it). Taken over from core v1_14_0001T1's
        /// FirmNativeAccess.NativeFirmwareUpdate (jp.co.mivolix.upos.core.v1_14_0001T1/src/firm/FirmNativeAccess.cs), with -1
        /// for a managed exception as NativeFirmwareCompare here has it.
        /// </summary>
        public static int NativeFirmwareUpdate(byte[] abyFilename, FirmPortInfoStruct objTagPortInfo)
        {
            int iRet = -1;
            PortInfoCStyleStruct tmpPortParam = new PortInfoCStyleStruct();
            IntPtr pFilename = IntPtr.Zero;

            ByteArray baTmpPortName = new ByteArray(objTagPortInfo.GetPortName());
            UnmanagedMemory umPortName = new UnmanagedMemory();
            UnmanagedMemory umFilename = new UnmanagedMemory();

            tmpPortParam.uiBaudRate = (uint)objTagPortInfo.GetBaudRate();
            tmpPortParam.uiByteSize = (uint)objTagPortInfo.GetByteSize();
            tmpPortParam.uiParity = (uint)objTagPortInfo.GetParity();
            tmpPortParam.uiStopBit = (uint)objTagPortInfo.GetStopBit();
            tmpPortParam.uiType = (uint)objTagPortInfo.GetCommunicationType();

            pFilename = Marshal.AllocHGlobal(abyFilename.Length);
            umFilename.PinnedLock(abyFilename);
            Marshal.Copy(abyFilename, 0, pFilename, abyFilename.Length);

            tmpPortParam.pPortName = Marshal.AllocHGlobal(baTmpPortName.Length());
            umPortName.PinnedLock(baTmpPortName);
            Marshal.Copy(baTmpPortName.GetBytes(), 0, tmpPortParam.pPortName, baTmpPortName.Length());
            CallBackDelegate delProgress = new CallBackDelegate(SetCallBackProgress);
            try
            {
                RegisteredCallbackProgress(delProgress);
                iRet = (int)FirmwareUpdate(pFilename, ref tmpPortParam);
                CancelledCallbackProgress();
            }
            catch
            {
                iRet = -1;
            }
            finally
            {
                Marshal.FreeHGlobal(tmpPortParam.pPortName);
                Marshal.FreeHGlobal(pFilename);
                umFilename.PinnedUnLock();
                umPortName.PinnedUnLock();
                GC.KeepAlive(delProgress);
            }

            return iRet;
        }


        
        
        /// <summary>
        /// Native用コールバック関数で取得した経過状態を取得する
        /// </summary>
        /// <returns>経過状態</returns>
        public static int NativeGetProgress()
        {
            // This is updated by SetCallBackProgress. NativeUpdateInitialize resets it to zero
            // before each update.
            return m_iProgress;
        }


        /// <summary>
        /// アップデート前の初期化
        /// </summary>
        public static void NativeUpdateInitialize()
        {
            //初期値に戻しておく
            m_iProgress = 0;
        }


        /// <summary>
        /// Native用コールバック関数で取得した経過状態を保持
        /// </summary>
        /// <param name="progress">経過状態</param>
        public static void SetCallBackProgress(int progress)
        {
            // A plain static int. It holds no per-device state, so all callers share one progress
            // value.
            m_iProgress = progress;
        }


    }


}
