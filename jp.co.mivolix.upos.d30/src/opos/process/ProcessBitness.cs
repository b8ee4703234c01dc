using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace opos.process
{

    /// <summary>
    /// プロセスを管理するクラスです。
    /// </summary>
    public static class ProcessBitness
    {

        /// <summary>
        /// 64bitプロセスのintポインタのバイトサイズです。
        /// </summary>
        private const Int32 INT_PTR_SIZE_64BIT_PROCESS = 8;

        /// <summary>
        /// 32bitプロセスのintポインタのバイトサイズです。
        /// </summary>
        private const Int32 INT_PTR_SIZE_32BIT_PROCESS = 4;

        /// <summary>
        /// 指定された名前のモジュールが現在のアドレス空間にマッピングされているかどうかを取得します。
        /// </summary>
        /// <param name="lpModuleName">
        /// 取得するモジュールの名前を指す
        /// このパラメータはモジュールまたはDLLの名前のみのアドレスであることが必要です。
        /// それはパスまたは拡張子名を含めることはできません。
        /// </param>
        /// <remarks>
        /// GetModuleHandle関数は使用されている正確なファイル名があることを必要とするよりはむしろ、少なくともロードしたDLLの中で内部的に名前で使用されます。
        /// 必要に応じて、通常ではないDLLについてのこの機能をオーバーラップする実行ファイルを見て下さい。
        /// 詳しくはDLL Redirectionを見て下さい。
        /// サーブパック2 (SP2) は大幅にそれを変更する実行ファイルが取使用されたDLL かどうか与えられた実行ファイルによって使用をおびき寄せる技法を修飾します。
        /// それはクエリを求める新規の機能も含みます。
        /// もしこのGetModuleHandle関数がDLLに関しての情報を求める場合、それはWindows SP2 として動作でき、それがそのような機能をオーバーラップする実行ファイルの中で使用されます。
        /// 使用されたDLLのハンドルおよびパスを含んでいるGetModuleInformation関数はどのモジュールが、どのようにしてロードされたかを決定することに使用されます。
        /// GetModuleHandle機能をモジュールおよびサポートされたGetModuleInformation機能の基本的なアドレスを取得するために用いて下さい、GetModuleHandleEx参照もして下さい。
        /// </remarks>
        /// <returns>
        /// 成功したときは指定されたモジュールのためのモジュールハンドルを返します。
        /// 失敗したときは、NULLを返します。拡張エラーインフォメーションのためにGetLastErrorを使用して記入して下さい。
        /// </returns>
        [DllImport("kernel32.dll", EntryPoint = "GetModuleHandle", SetLastError = true)]
        private static extern IntPtr GetModuleHandle(String lpModuleName);

        /// <summary>
        /// 現在のプロセスがWoW64(Windows 32bit on Windows 64bit)上で動作しているかどうかを表す値を取得します。
        /// </summary>
        /// <param name="hProcess">プロセスのハンドル</param>
        /// <param name="pbool">現在のプロセスがWoW64 下で動作しているかどうかを表す値</param>
        /// <remarks>
        /// 最初のプロセスは起動しそれが(64-betを使用するWindows onのTheかどうか、現在の単純な操作システムのプロセスで走るかどうかを決定する“IsWow64Process”がありました。
        /// そしてWoW64(win32-on'win64.) または 32-bitを動作させて下さい。
        /// </remarks>
        private delegate bool LPFN_ISWOW64PROCESS([In] IntPtr hProcess, [Out] out bool pbool);

        /// <summary>
        /// 指定されたダイナミックリンクライブラリ(DLL)で输出されているアプリケーション プログラミング インターフェイス (API)関数へのアドレスを取得します。
        /// </summary>
        /// <param name="hModule">
        /// DLLモジュールのハンドル。DLLモジュールにロードが成分することが要求される関数。
        /// LoadLibrary 方法 または、GetModuleHandle 関数は、ハンドルを返します。
        /// </param>
        /// <param name="lpProcName">
        /// 関数名または関数のIntPtrを渡す。名称はアスキー(ANSI)のための文字列として指定することができます。
        /// </param>
        /// <remarks>
        /// GetProcAddress関数はインポートされたライブラリからエクスポートされたアプリケーション・プログラム・インターフェース（API）関数または変数のランタイムの動的リンクのために利用できます。
        /// 一部のアプリケーションは条件付きのセットアップでは代わりにLoadLibraryとGetProcAddressを利用します。
        /// 実行可能な各モジュールのために、loaderは次にハンドルを入手します。
        /// アドレスを取得しているライブラリは、モジュールフだれのローカルなアドレス空間などのハンドルが特化していました。
        /// 従って、頻繁にlibを呼ぶことにより提供されたアドレスへの言及とLOADERによって提供されたアドレスを混同しないでください。
        /// </remarks>
        /// <returns>
        /// 取得した関数へのポインタ。
        /// </returns>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", SetLastError = true)]
        private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, String lpProcName);


        /// <summary>
        /// 現在のプロセスがWoW64(Windows 32bit on Windows 64bit)上で動作しているかどうかを表す値です。
        /// </summary>
        public static Boolean IsWow64()
        {
            // Any failure, including a missing entry point or a false return from the call, makes
            // the method report false.
            bool bIsWow64 = false;
            bool bError = false;
            try
            {

                // "IsWow64Process"関数が存在するかどうか
                LPFN_ISWOW64PROCESS fnIsWow64Process = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");

                // 存在した
                if (fnIsWow64Process != null)
                {
                    // A false return from IsWow64Process counts as failure, and the value it wrote
                    // is then discarded.
                    if (!fnIsWow64Process(Process.GetCurrentProcess().Handle, out bIsWow64))
                    {
                        bError = true;
                    }
                }
                else
                { // 存在しない
                    // When IsWow64Process is absent from kernel32, the process is taken not to be
                    // running under WoW64.
                    bIsWow64 = false;
                }
            }
            catch
            {
                bError = true;
            }
            if (bError)
            {
                bIsWow64 = false;
            }

            return bIsWow64;
        }

        #region ビット判定用

        /// <summary>
        /// プロセスが64bitかを表す値です。
        /// </summary>
        /// <remarks>
        /// 起動されるプロセスが64Bitであるか判定処理
        /// </remarks>
        public static Boolean Is64BitProcess()
        {
            // IntPtr is 8 bytes only in a 64-bit process and 4 bytes in a 32-bit one.
            return IntPtr.Size.Equals(INT_PTR_SIZE_64BIT_PROCESS);
        }

        /// <summary>
        /// OSが64bitかどうかを表す値です。
        /// </summary>
        /// <remarks>
        /// 起動OSが64Bitであるか判定処理
        /// </remarks>
        public static Boolean Is64BitOperatingSystem()
        {
            // A 64-bit process can only run on a 64-bit OS. A 32-bit process is on a 64-bit OS
            // only when it runs under WoW64, so both checks are needed.
            return (Is64BitProcess() || IsWow64());
        }

        #endregion ビット判定用
    }
}
