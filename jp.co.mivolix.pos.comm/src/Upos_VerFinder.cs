/*
 * Reads a spec version value in two steps. GetVersionInfo builds the path of a properties file
 * from a registry value, and Load parses that file for the key Upos.Spec_c. GetUposVersion runs
 * both steps and keeps the path and the result in the static fields ver and param, which all
 * callers share.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace jp.co.mivolix.pos.comm
{
    /// <summary>
    /// レジストリからUpos規格バージョンを取得するクラス
    /// </summary>
    public class Upos_VerFinder
    {
        static string ver = "";
        static string param = "";

        /// <summary>
        /// レジストリからUpos 規格バージョンを取得一時保存する
        /// </summary>
        internal static string GetUposVersion()
        {
            ver = GetVersionInfo();
            param = Load(ver);
            return param;
        }


        /// <summary>
        /// レジストリから情報を取得する
        /// </summary>
        public static string GetVersionInfo()
        {
            RegistryKey Key = null;
            string file = "";
            try
            {
                // The registry view depends on OS bitness: on 64-bit Windows, the 32-bit view
                // under Wow6432Node is read.
                string subKey = @"\ControlAssemblies";
                
                // UposPOSver2.1以降.NET更新OPOSの現在のWOW6432Nodeレジストリパスを確認する
                if (opos.process.ProcessBitness.Is64BitOperatingSystem())
                {
                    Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\POSfor.NET" + subKey, false);

                } else {
                    Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\POSfor.NET" + subKey, false);
                }
                // The stored path is cut just after the last occurrence of the install-folder
                // marker, and the properties file name is appended below it. Any exception, such
                // as a missing key leaving Key null, is swallowed and the path built so far is
                // returned. When the key is absent, that path is "".
                file = (String)Key.GetValue("EPSONSOs", "");
                file = file.Substring(0, file.LastIndexOf("OPOS for .NET") + "OPOS for .NET".Length);
                file += "\\SetupPOS\\SetupPOS.properties";
            }
            catch (Exception)
            {
            }
           
            return file;

        }

        /// <summary>
        /// パスを指定したファイルを取得
        /// </summary>
        /// <param name="strFilename">取得するファイル</param>
        /// <returns>取得したファイルよりUPOS Versionの項目の値を返す</returns>
        internal static string Load(string strFilename)
        {
            Stream stmStream = null;
            string file = "";
            try
            {

                // Open errors are not caught here, so an empty or missing path from GetVersionInfo
                // surfaces as an exception from GetUposVersion. The stream is closed either way.
                stmStream = new FileStream(strFilename, FileMode.Open, FileAccess.Read);

                file = Load(stmStream);
            }
            finally
            {
                if (stmStream != null)
                {
                    stmStream.Close();
                }
            }
            return file;
        }

        /// <summary>
        /// ファイルから情報を取得する
        /// </summary>
        internal static string Load(Stream objStream)
        {
            StreamReader rd = null;
            string file = "";
            try
            {
                rd = new StreamReader(objStream, System.Text.Encoding.UTF8);
                string strLine;

                while ((strLine = rd.ReadLine()) != null)
                {
                    // Blank lines and lines whose very first character is '#' are skipped. A '#'
                    // after leading spaces does not mark a comment.
                    if (strLine.Trim().Length == 0 || strLine[0] == '#')
                    {
                        //NOP
                    }
                    else
                    {

                        // Lines without '=' are ignored. For "Upos.Spec_c = 1.14", the key before
                        // '=' and the value after it are both trimmed, giving "1.14". If the key
                        // appears more than once the last value wins, and the result is "" when
                        // the key is absent.
                        int iEqual = strLine.IndexOf('=');
                        if (iEqual == - 1)
                        {
                            continue;
                        }
                        string key = strLine.Substring(0, iEqual).Trim();
                        if (key == "Upos.Spec_c")
                        {
                            file = strLine.Substring(iEqual + 1).Trim();
                        }
                    }

                }
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
            }
            return file;
        }
    }

}
