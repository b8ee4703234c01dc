/*
 * Program entry point: it allows a single running instance, checks the installation and the
 * configuration file, clears stale device property files and then runs the MainFrame window. A
 * named mutex is created with the product name. If it cannot be taken at once, the other
 * instance's window is found by its localized title, restored if minimized and brought to the
 * foreground, and this process exits. Every path after the mutex is acquired, including the early
 * returns, runs the finally block, which releases the localizer, stops logging and closes the
 * mutex.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS
{
    internal class SetupPOS
    {
        [DllImport("User32.dll",EntryPoint="ShowWindowAsync")] 
        private static extern bool ShowWindowAsync(IntPtr hWnd,int cmdShow) ;

        [DllImport("User32.dll",EntryPoint="SetForegroundWindow")] 
        private static extern bool SetForegroundWindow(IntPtr hWnd) ;

        [DllImport("User32.dll",EntryPoint="GetWindowLong")]
        private static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("User32.dll",EntryPoint="GetWindow")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        /// <summary>
        /// Win32 values passed to GetWindowLong and GetWindow; WS_MINIMIZE is tested as a bit
        /// within the window style.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const uint WS_MINIMIZE = 0x20000000;
        private const uint GW_ENABLEDPOPUP = 6;

        [STAThread]
        internal static void Main(string[] astrArguments)
        {
            // Requests initial ownership of a mutex named after the product. WaitOne(0) returns
            // false at once when another process holds it, which marks this as a second instance.
            Mutex objMutex = new Mutex(true, Application.ProductName);
            if (!objMutex.WaitOne(0, false))
            {
                BringToFront(GetCurrentProcess());
                objMutex.Close();
                return;
            }
            // Keeps the mutex reachable so it cannot be collected and its name freed while the
            // application runs.
            GC.KeepAlive(objMutex);
            Localize objLocal = Localize.Instance;
            try
            {
                Log.Start();
                Log.EnableDetails(false);
                Log.Trace("Welcome to SetupPOS");
                Log.PrintSystemProperties();

                // Three checks run in order. Each logs a fatal entry, shows a localized warning
                // and returns, and the finally block still runs for them.
                if (!EntryManager.ValidInstallation)
                {
                    Log.Fatal("POS for .NET Install Error filename = "
                        + EntryManager.Filename);
                    MessageBox.Show(objLocal.GetString("POS.NetNotInstalledMessage"),
                        objLocal.GetString("CriticalError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!EntryManager.AccessPermission)
                {
                    Log.Fatal("Error accessing file, filename = "
                        + EntryManager.Filename);
                    MessageBox.Show(objLocal.GetString("ConfigurationFileAccessError"),
                        objLocal.GetString("CriticalError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // A null EntryManager.Instance is treated as a badly formatted configuration file.
                if (EntryManager.Instance == null)
                {
                    Log.Fatal("Bad XML format, filename = "
                        + EntryManager.Filename);
                    MessageBox.Show(objLocal.GetString("ConfigurationFileFormatError"),
                        objLocal.GetString("CriticalError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                //remove file before Launech SetupPOS.
                String tempAcCDir = GetServiceTemporaryPath();
                tempAcCDir = System.IO.Path.Combine(tempAcCDir, "DeviceInfo");
                if (System.IO.Directory.Exists(tempAcCDir))
                {
                    // Deletes leftover *.properties files. Files that are locked or cannot be
                    // deleted are skipped silently, so startup continues.
                    foreach (String fileA in System.IO.Directory.GetFiles(tempAcCDir, "*.properties"))
                    {
                        try
                        {
                            System.IO.File.Delete(fileA);
                        }
                        catch (System.IO.IOException)
                        {
                        }
                        catch (UnauthorizedAccessException)
                        {
                        }
                    }
                }
                MainFrame objMF = MainFrame.Instance;
                // Components are created before Application.Run starts the message loop, which
                // returns when the main window closes.
                objMF.CreateComponents();
                Application.Run(objMF);
            }
            catch (Exception objException)
            {
                Log.Fatal(objException);
                try
                {
                    string strMsg = "";
                    // Only when a SetupPOSException is at the root of the chain is the outer
                    // exception's Message added to the dialog; other errors show the generic
                    // shutdown text alone.
                    if (objException.GetBaseException() is SetupPOSException)
                    {
                        strMsg = ("\n" + objException.Message);
                    }
                    MessageBox.Show(
                        objLocal.GetString("ShutDown_Message") + strMsg,
                        objLocal.GetString("CriticalError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (SetupPOSException se)
                {
                    Log.Warn(se);
                }
            }
            finally 
            {
                objLocal.Release();
                Log.Trace("SetupPOS session ended.");
                Log.Stop();
                objMutex.Close();
            }
        }

        /// <summary>
        /// Returns another process, never this one, whose main window title equals the localized
        /// "title" string, or null if none matches; processes whose properties cannot be read are
        /// skipped.
        /// </summary>
        private static Process GetCurrentProcess()
        {
            Localize objSetupPOSTitle = Localize.Instance;
            String strTitle = objSetupPOSTitle.GetString("title");
            // The localizer instance is released right after the title is read, pairing with the
            // Instance call above.
            objSetupPOSTitle.Release();

            Process objCurrent = Process.GetCurrentProcess();

            Process[] aprocAll = Process.GetProcesses();
            foreach (Process proc in aprocAll)
            {
                try
                {
                    if (proc.Id != objCurrent.Id && proc.MainWindowTitle.Equals(strTitle))
                    {
                        return proc;
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        private static void BringToFront(Process objProcess)
        {
            if (objProcess == null)
                return ;
            // Exceptions from reading the handle or from the Win32 calls are swallowed; Main
            // closes its mutex and exits either way.
            try
            {
                IntPtr ptrWindow = objProcess.MainWindowHandle;

                //if minimized, then show 
                if ((GetWindowLong(ptrWindow, GWL_STYLE) & WS_MINIMIZE) == WS_MINIMIZE)
                {
                    ShowWindowAsync(ptrWindow, 9);
                }

                //prefer the enabled popup window of the running instance, if any
                IntPtr owner = GetWindow(ptrWindow, GW_ENABLEDPOPUP);

                if (!owner.Equals(IntPtr.Zero))
                {
                    SetForegroundWindow(owner);
                }
                else
                {
                    SetForegroundWindow(ptrWindow);
                }

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Returns "&lt;common data&gt;\MIVOLIX\pos\tm" on Microsoft OSes, otherwise an empty
        /// string. Before major version 6 it uses the parent of the common data folder.
        /// </summary>
        private static string GetServiceTemporaryPath()
        {
            // OSVersion's text begins with "Microsoft" on Windows (for example "Microsoft Windows
            // NT 6.1..."), so lowercasing it lets StartsWith("microsoft") detect that case.
            string os = Environment.OSVersion.ToString().ToLower();
            string strDir = "";
            //vista/windows2008/7/2008r2/8/8.1/2012 directory is "ProgramData"
            if (os.StartsWith("microsoft"))
            {
                strDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                DirectoryInfo di = new DirectoryInfo(strDir);
                // Major version 6 or later uses the common data folder itself. Older versions use
                // its parent; for example, C:\Documents and Settings\All Users\Application Data
                // yields C:\Documents and Settings\All Users\MIVOLIX\pos\tm.
                if(Environment.OSVersion.Version.Major >= 6)
                {
                    strDir = di.FullName;
                }
                else
                {
                    strDir = di.Parent.FullName;
                }
                strDir = Path.Combine(strDir, "MIVOLIX");
                strDir = Path.Combine(strDir, "pos");
                strDir = Path.Combine(strDir, "tm");
            }
            return strDir;
        }
    }
}
