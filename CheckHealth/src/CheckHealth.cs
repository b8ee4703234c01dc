/*
 * Runs a health check on one point-of-service device chosen on the command line, reporting any
 * failure in a message box. Main takes three arguments: the device type, the device name and a
 * locale. It looks the device up and creates it through PosExplorer, then opens it, claims it for
 * most device types, enables it, runs CheckHealth at the Interactive level and closes it. The
 * Get...Error helpers turn the locale argument into message text or a caption. Each failing step
 * shows the exception details, closes the device if Open succeeded, and ends the process.
 */
using System;
using System.Windows.Forms;
using Microsoft.PointOfService;

namespace CheckHealth
{
    /// <summary>
    /// Holds only the entry point and the message helpers; the helpers are pure functions of the
    /// locale string, so nothing is shared between calls.
    /// </summary>
    static class CheckHealth
    {
        /// <summary>
        /// The STAThread attribute runs Main in a single-threaded apartment, as Windows Forms
        /// expects for MessageBox.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // パラメタチェック
            // パラメタは３つ。
            // デバイス種別(fully-qualified)
            // デバイスクラス名
            // ロケーション	
            if (args.Length != 3)
            {
                // With fewer than three arguments args[2] would be out of range, so the English
                // default is used. With more than three, the third argument is still read as the
                // locale, so "Scanner Name ja-JP extra" gets the Japanese message.
                if (args.Length < 3)
                {
                    MessageBox.Show(GetArgumentError("en-US"), "CheckHealth", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show(GetArgumentError(args[2]), "CheckHealth", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // Argument, lookup and open failures end the process with code 1; the later steps
                // exit with 0 even on failure.
                Environment.Exit(1);
            }
            // OPOSインスタンスを生成する。
            PosExplorer poslist = new PosExplorer();
            // The catch below ends the process, so every statement after it runs with dev set to a
            // created instance.
            PosCommon dev = null;
            try
            {
                // Any exception from the lookup or from creating the instance reaches the single
                // untyped catch below.
                DeviceInfo deviceInfo = poslist.GetDevice(args[0], args[1]);
                dev = poslist.CreateInstance(deviceInfo);
            }
            catch
            {
                MessageBox.Show(GetClassError(args[2]), "CheckHealth", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Environment.Exit(1);
            }
            // 以下、CheckHealthを行う。
            // Open
            try
            {
                // If Open fails, nothing has been opened, so the process exits without calling
                // Close.
                dev.Open();
            }
            catch (PosControlException pe)
            {
                // The enum is cast to int, so the caption sits over text such as "ErrorCode :
                // <number>\nErrorCodeExtended : <number>\nMessage : <text>". The same layout is
                // built in every later catch.
                string errMessage = "ErrorCode : ";
                errMessage = errMessage + (int)pe.ErrorCode + "\n";
                errMessage = errMessage + "ErrorCodeExtended : ";
                errMessage = errMessage + pe.ErrorCodeExtended + "\n";
                errMessage = errMessage + "Message : ";
                errMessage = errMessage + pe.Message;
                MessageBox.Show(errMessage, GetOpenError(args[2]), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Environment.Exit(1);
            }
            // Keylock
            // MotionSensorは暗黙的に排他を行うので、Claimを行う必要が無い。
            // 同じく、StatusUpdateEventが有効に働くためには、DeviceEnabled=trueをする必要が無い。
            // AltaNoもClaim、Enableは必要ない。
            if (!(args[0].Equals("Keylock") || (args[0].Equals("MotionSensor")) || args[0].Equals("AltaNo")))
            {
                // Claim
                try
                {
                    // The device-type test above is an exact, case-sensitive comparison on
                    // args[0]. Any other type is claimed here, waiting up to 1000 milliseconds for
                    // exclusive access.
                    dev.Claim(1000);
                }
                catch (PosControlException pe)
                {
                    string errMessage = "ErrorCode : ";
                    errMessage = errMessage + (int)pe.ErrorCode + "\n";
                    errMessage = errMessage + "ErrorCodeExtended : ";
                    errMessage = errMessage + pe.ErrorCodeExtended + "\n";
                    errMessage = errMessage + "Message : ";
                    errMessage = errMessage + pe.Message;
                    MessageBox.Show(errMessage, GetClaimError(args[2]), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Open has already succeeded at this point, so Close runs before exiting; the
                    // same holds in the two catches below.
                    dev.Close();
                    Environment.Exit(0);
                }
            }
            // DeviceEnabled
            try
            {
                // Enabling runs for every device type, including the three that skip Claim.
                dev.DeviceEnabled = true;
            }
            catch (PosControlException pe)
            {
                string errMessage = "ErrorCode : ";
                errMessage = errMessage + (int)pe.ErrorCode + "\n";
                errMessage = errMessage + "ErrorCodeExtended : ";
                errMessage = errMessage + pe.ErrorCodeExtended + "\n";
                errMessage = errMessage + "Message : ";
                errMessage = errMessage + pe.Message;
                MessageBox.Show(errMessage, GetEnableError(args[2]), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dev.Close();
                Environment.Exit(0);
            }
            // CheckHealth()
            try
            {
                // Any value this call returns is discarded. Only a PosControlException is caught
                // and reported; other exception types are not handled here.
                dev.CheckHealth(HealthCheckLevel.Interactive);
            }
            catch (PosControlException pe)
            {
                string errMessage = "ErrorCode : ";
                errMessage = errMessage + (int)pe.ErrorCode + "\n";
                errMessage = errMessage + "ErrorCodeExtended : ";
                errMessage = errMessage + pe.ErrorCodeExtended + "\n";
                errMessage = errMessage + "Message : ";
                errMessage = errMessage + pe.Message;
                MessageBox.Show(errMessage, GetCheckHealthError(args[2]), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                dev.Close();
                Environment.Exit(0);
            }
            // Close
            dev.Close();
            // The process exits with 0 after the device is closed, the same code used by the
            // Claim, Enable and CheckHealth failure paths.
            Environment.Exit(0);
        }
        /// <summary>
        /// メッセージの返却：Argument Error
        /// </summary>
        /// <param name="strLocalize">Locale</param>
        /// <returns>Message : Argument Error</returns>
        private static string GetArgumentError(string strLocalize)
        {
            string retval;
            // The comparison is ordinal and case-sensitive. Only "ja-JP" gives the Japanese text,
            // while "en-US", "zh-CN" and any other value give "Argument Error". A null locale
            // would throw here, but Main only passes "en-US" or args[2].
            if (strLocalize.Equals("en-US"))
            {
                retval = "Argument Error";
            }
            else if (strLocalize.Equals("zh-CN"))
            {
                retval = "Argument Error";
            }
            else if (strLocalize.Equals("ja-JP"))
            {
                retval = "引数が間違っています。";
            }
            else
            {
                retval = "Argument Error";
            }
            return retval;
        }
        /// <summary>
        /// メッセージの返却：Class Error
        /// </summary>
        /// <param name="strLocalize">Locale</param>
        /// <returns>Message : Class Error</returns>
        private static string GetClassError(string strLocalize)
        {
            string retval;
            // This helper uses the same branch order as GetArgumentError. "ja-JP" yields the
            // Japanese class message, and every other locale yields "Class Error".
            if (strLocalize.Equals("en-US"))
            {
                retval = "Class Error";
            }
            else if (strLocalize.Equals("zh-CN"))
            {
                retval = "Class Error";
            }
            else if (strLocalize.Equals("ja-JP"))
            {
                retval = "不正なクラスです。";
            }
            else
            {
                retval = "Class Error";
            }
            return retval;
        }
        /// <summary>
        /// メッセージの返却：Open Error
        /// </summary>
        /// <param name="strLocalize">Locale</param>
        /// <returns>Message : Open Error</returns>
        private static string GetOpenError(string strLocalize)
        {
            string retval;
            // All four branches set the same text, so the locale never changes this caption.
            if (strLocalize.Equals("en-US"))
            {
                retval = "Open Error";
            }
            else if (strLocalize.Equals("zh-CN"))
            {
                retval = "Open Error";
            }
            else if (strLocalize.Equals("ja-JP"))
            {
                retval = "Open Error";
            }
            else
            {
                retval = "Open Error";
            }
            return retval;
        }
        /// <summary>
        /// メッセージの返却：Claim Error
        /// </summary>
        /// <param name="strLocalize">Locale</param>
        /// <returns>Message : Claim Error</returns>
        private static string GetClaimError(string strLocalize)
        {
            string retval;
            // As with the other captions, every locale returns "Claim Error"; a new translation
            // would only need its own branch to differ.
            if (strLocalize.Equals("en-US"))
            {
                retval = "Claim Error";
            }
            else if (strLocalize.Equals("zh-CN"))
            {
                retval = "Claim Error";
            }
            else if (strLocalize.Equals("ja-JP"))
            {
                retval = "Claim Error";
            }
            else
            {
                retval = "Claim Error";
            }
            return retval;
        }
        /// <summary>
        /// メッセージの返却：Enable Error
        /// </summary>
        /// <param name="strLocalize">Locale</param>
        /// <returns>Message : Enable Error</returns>
        private static string GetEnableError(string strLocalize)
        {
            string retval;
            // Every branch returns "Enable Error", so the locale leaves the caption unchanged.
            if (strLocalize.Equals("en-US"))
            {
                retval = "Enable Error";
            }
            else if (strLocalize.Equals("zh-CN"))
            {
                retval = "Enable Error";
            }
            else if (strLocalize.Equals("ja-JP"))
            {
                retval = "Enable Error";
            }
            else
            {
                retval = "Enable Error";
            }
            return retval;
        }
        /// <summary>
        /// メッセージの返却：CheckHealth Error
        /// </summary>
        /// <param name="strLocalize">Locale</param>
        /// <returns>Message : CheckHealth Error</returns>
        private static string GetCheckHealthError(string strLocalize)
        {
            string retval;
            // Every branch returns just "Error" for the CheckHealth step. The message body built
            // in Main carries the error code, extended code and message text.
            if (strLocalize.Equals("en-US"))
            {
                retval = "Error";
            }
            else if (strLocalize.Equals("zh-CN"))
            {
                retval = "Error";
            }
            else if (strLocalize.Equals("ja-JP"))
            {
                retval = "Error";
            }
            else
            {
                retval = "Error";
            }
            return retval;
        }
    }
}
