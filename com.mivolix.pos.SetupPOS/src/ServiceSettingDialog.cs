/*
 * Shows a dialog for service-wide settings: tracing on or off with its file path and maximum size,
 * device statistics, a specification-compatibility flag and a USB-serial interface flag, each in
 * its own group box. Before reading current values, it asks MainFrame to validate service
 * settings, then loads them from m_objSetupPOSProps into fields and controls. Event handlers limit
 * the size box to digits that still parse as an int and disable OK while either trace text box is
 * empty. On OK, each setting that differs from its loaded value is sent to MainFrame as a global
 * property and stored in the properties. Toggling tracing also edits a registry value, and the
 * properties are saved before MainFrame redisplays.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ServiceProcess;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.dynamic;

namespace com.mivolix.pos.SetupPOS
{
    internal class ServiceSettingDialog : SimpleDialog
    {
        private GroupBox m_objTraceGroupBox;
        private GroupBox m_objCompatibilityGroupBox;
        private CheckBox m_objSpecVersion;
        /// <summary>
        /// m_bSpecVersion, m_bUSB_Serial, m_bTraceOn and m_bDeviceStatistics hold the values loaded
        /// at open; OKButtonClicked writes a setting only when its control differs from them.
        /// </summary>
        private bool m_bSpecVersion;
        private GroupBox m_objUSB_SerialGroupBox;
        private CheckBox m_objUSB_Serial;
        private bool m_bUSB_Serial;
        private CheckBox m_objEnableTracing;
        private TextBox m_objTracingFile;
        private TextBox m_objTraceMaxSize;
        private GroupBox m_objDevStatGroupBox;
        private ComboBox m_objDeviceStatistics;

        private bool m_bTraceOn, m_bDeviceStatistics;
        /// <summary>
        /// Trace path and size as loaded. UpdateTraceInfo copies them back into the text boxes, and
        /// OKButtonClicked compares the boxes' text against them. The size is kept as text, so this
        /// is a string comparison: a loaded "1024" against a typed "01024" counts as a change.
        /// </summary>
        private string m_strTracePath = "", m_strTraceSize = "";

        internal ServiceSettingDialog()
            : base()
        {
            InitializeComponent();
            CustomInitialize();
        }

        private void CustomInitialize()
        {
            m_objTraceGroupBox = new GroupBox();
            m_objTraceGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_objTraceGroupBox.Dock = DockStyle.Fill;
            m_objTraceGroupBox.TabIndex = 0;
            m_objTraceGroupBox.TabStop = false;

            m_objEnableTracing = new CheckBox();
            m_objEnableTracing.TabIndex = 1;
            // Toggling the checkbox enables or disables the trace text boxes through
            // TraceStatusChanged.
            m_objEnableTracing.CheckedChanged += new EventHandler(TraceStatusChanged);

            m_objTracingFile = new TextBox();
            m_objTracingFile.TabIndex = 2; 
            m_objTracingFile.TextChanged += new EventHandler(TextCheckHandler);

            m_objTraceMaxSize = new TextBox();
            m_objTraceMaxSize.TabIndex = 3;
            // KeyPress filters what can be typed, and TextChanged on both boxes keeps OK disabled
            // while either is empty.
            m_objTraceMaxSize.KeyPress += new KeyPressEventHandler(KeyPressed);
            m_objTraceMaxSize.KeyUp += new KeyEventHandler(KeyReleased);
            m_objTraceMaxSize.TextChanged += new EventHandler(TextCheckHandler);

            m_objDevStatGroupBox = new GroupBox();
            m_objDevStatGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_objDevStatGroupBox.Dock = DockStyle.Bottom;
            m_objDevStatGroupBox.TabIndex = 1;
            m_objDevStatGroupBox.TabStop = false;
            AddTitleBarImage();
            this.Text = m_objLocalize.GetString("ServiceSettingTitle");

            m_objCompatibilityGroupBox = new GroupBox();
            m_objCompatibilityGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_objCompatibilityGroupBox.Dock = DockStyle.Bottom;
            m_objCompatibilityGroupBox.TabIndex = 2;
            m_objCompatibilityGroupBox.TabStop = false;

            m_objSpecVersion = new CheckBox();
            m_objSpecVersion.TabIndex = 1;

			m_objUSB_SerialGroupBox = new GroupBox();
			m_objUSB_SerialGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_objUSB_SerialGroupBox.Dock = DockStyle.Bottom;
			m_objUSB_SerialGroupBox.TabIndex = 3;
			m_objUSB_SerialGroupBox.TabStop = false;

			m_objUSB_Serial = new CheckBox();
			m_objUSB_Serial.TabIndex = 1;

			// Called before the reads below, so they see whatever ValidateServiceSettings leaves
			// in the properties.
			MainFrame.Instance.ValidateServiceSettings();
            m_bTraceOn = m_objSetupPOSProps.GetBoolean("mivolix.tracing");
            m_bSpecVersion = m_objSetupPOSProps.GetBoolean("Upos.Spec_c");
            m_bUSB_Serial = m_objSetupPOSProps.GetBoolean("Upos.USB_Serial");
            // Any nonzero SupportStatistics counts as on.
            m_bDeviceStatistics = (m_objSetupPOSProps.GetInt("SupportStatistics") != 0);
            // Must follow the read of m_bDeviceStatistics, which picks the combo's initial
            // selection.
            CreateDevStatCombo();
            m_strTracePath = m_objSetupPOSProps.GetString("mivolix.trace.file");
            // Stored as text so it can be placed in the size box and compared with its Text on OK.
            m_strTraceSize = (m_objSetupPOSProps.GetInt("mivolix.trace.max.size")).ToString();
            
            m_objOKButton.Text = m_objLocalize.GetString("OK");
            m_objCancelButton.Text = m_objLocalize.GetString("Cancel");

            SetButtonSize();

            // Fills the text boxes before the checkbox is set. If tracing is on, setting Checked
            // raises CheckedChanged and runs UpdateTraceInfo again with the same values.
            UpdateTraceInfo(m_bTraceOn);

            m_objEnableTracing.Checked = m_bTraceOn;
            m_objSpecVersion.Checked = m_bSpecVersion;
            m_objUSB_Serial.Checked = m_bUSB_Serial;
            
            LayoutManager objManager = new LayoutManager(m_objTraceGroupBox);
            objManager.Add(m_objEnableTracing, m_objLocalize.GetString("EnableTracing"), false);
            objManager.Add(m_objTracingFile, m_objLocalize.GetString("TraceFileLocation"), true);
            objManager.Add(m_objTraceMaxSize, m_objLocalize.GetString("TraceMaxSize"), true);

            LayoutManager objManager_devStat = new LayoutManager(m_objDevStatGroupBox);
            objManager_devStat.Add(m_objDeviceStatistics, m_objLocalize.GetString("DeviceStatistics"), true);

            LayoutManager objManager_Compatibility = new LayoutManager(m_objCompatibilityGroupBox);
            objManager_Compatibility.Add(m_objSpecVersion, m_objLocalize.GetString("UposSpecification"), false);

			LayoutManager objManager_USB_Serial = new LayoutManager(m_objUSB_SerialGroupBox);
			objManager_USB_Serial.Add(m_objUSB_Serial, m_objLocalize.GetString("USB_Serial_sepcification"), false);

            // Each group is added with its localized title, in the order listed here.
            AddLayoutManager(objManager, m_objLocalize.GetString("Tracingmode"));
            AddLayoutManager(objManager_devStat, m_objLocalize.GetString("DeviceStatisticsTitle"));
            AddLayoutManager(objManager_Compatibility, m_objLocalize.GetString("compatibility"));
			AddLayoutManager(objManager_USB_Serial, m_objLocalize.GetString("Interface_compatibility"));

			SetDialogSize();
            ManageLayout();
            SetButtonLocation();
        }

        private void TextCheckHandler(Object objSender, EventArgs objEventArgs)
        {
            // Both the path and the size must be non-empty for OK to be enabled; for example,
            // clearing the size box disables OK until a digit is typed.
            if ((m_objTracingFile.TextLength == 0) || (m_objTraceMaxSize.TextLength == 0))
            {
                m_objOKButton.Enabled = false;
            }
            else
            {
                m_objOKButton.Enabled = true;
            }
        }

        protected override void OKButtonClicked(object objSender, EventArgs objEventArgs)
        {
            MainFrame objMainFrame = MainFrame.Instance;

            // The selected text is compared with the localized ON string, which is what item 1 of
            // the combo holds.
            bool bTempOptionValue = ((((string)m_objDeviceStatistics.SelectedItem)).Equals(m_objLocalize.GetString("ON"))
                ? true : false);
			if (m_bDeviceStatistics != bTempOptionValue)
			{
				// Each setting has its own try block, so a failure is logged as a warning and the
				// remaining settings are still processed. If SetGlobalProperty throws, the local
				// property for that setting is not written.
				try
				{
					if (bTempOptionValue)
					{
						// SupportStatistics goes to MainFrame as "1" or "0" and is stored as an
						// int, matching the != 0 test used when loading.
						objMainFrame.SetGlobalProperty("SupportStatistics", "1");
						m_objSetupPOSProps.SetInt("SupportStatistics", 1);
					}
					else
					{
						objMainFrame.SetGlobalProperty("SupportStatistics", "0");
						m_objSetupPOSProps.SetInt("SupportStatistics", 0);
					}
				}
				catch (Exception objException)
				{
					Log.Warn(objException.Message);
				}
			}

			bTempOptionValue = m_objSpecVersion.Checked;
            if (m_bSpecVersion != bTempOptionValue)
            {
                try
                {
                    objMainFrame.SetGlobalProperty("Upos.Spec_c", (bTempOptionValue ? "true" : "false"));
                    m_objSetupPOSProps.SetBoolean("Upos.Spec_c", bTempOptionValue);
                }
                catch (Exception objException)
                {
                    Log.Warn(objException.Message);
                }
            }

			bTempOptionValue = m_objUSB_Serial.Checked;
			if (m_bUSB_Serial != bTempOptionValue)
			{
				try
				{
					objMainFrame.SetGlobalProperty("Upos.USB_Serial", (bTempOptionValue ? "true" : "false"));
					m_objSetupPOSProps.SetBoolean("Upos.USB_Serial", bTempOptionValue);
				}
				catch (Exception objException)
				{
					Log.Warn(objException.Message);
				}
			}

			bTempOptionValue = m_objEnableTracing.Checked;
            if (m_bTraceOn != bTempOptionValue)
            {
                try
                {
                    objMainFrame.SetGlobalProperty("mivolix.tracing", (bTempOptionValue ? "true" : "false"));
                    m_objSetupPOSProps.SetBoolean("mivolix.tracing", bTempOptionValue);
                }
                catch (Exception objException)
                {
                    Log.Warn(objException.Message);
                }

                // Turning tracing on appends "\trace" to a string value under the
                // ControlAssemblies key in HKEY_LOCAL_MACHINE, and turning it off strips it; for
                // example, "C:\SO" becomes "C:\SO\trace" and back again. The key is opened for
                // writing, failures such as a missing key or lacking rights are only logged, and
                // the key is closed in finally.
                Microsoft.Win32.RegistryKey objKey = null;
                try
                {
	                // 64 bit
	                if (ProcessBitness.Is64BitOperatingSystem()) {
	                    // On a 64-bit OS the key is opened under Wow6432Node, the 32-bit registry
	                    // view.
	                    objKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
	                        "SOFTWARE\\Wow6432Node\\POSfor.NET\\ControlAssemblies", true);
	                }
	                // 32bit
	                else {
	                    objKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
	                        "SOFTWARE\\POSfor.NET\\ControlAssemblies", true);
	                }
	                string strValue = (string)objKey.GetValue("EPSONSOs");
                    // The EndsWith checks make the edit repeatable: no second suffix is appended,
                    // and nothing is removed when the suffix is absent.
                    if (bTempOptionValue && !strValue.EndsWith("\\trace"))
                    {
                        objKey.SetValue("EPSONSOs", strValue + "\\trace");
                    }
                    else if (!bTempOptionValue && strValue.EndsWith("\\trace"))
                    {
                        // LastIndexOf cuts at the final "\trace", which is the suffix because
                        // EndsWith matched.
                        objKey.SetValue("EPSONSOs", strValue.Substring(0, strValue.LastIndexOf("\\trace")));
                    }
                }
                catch (Exception objException)
                {
                    Log.Warn(objException.Message);
                }
                finally
                {
                    if (objKey != null)
                    {
                        objKey.Close();
                    }
                }
            
            }

            // The size goes to MainFrame as the typed text and is stored as an int parsed from it;
            // a parse failure is logged.
            string strTempOptionValue = m_objTraceMaxSize.Text;
            if (m_strTraceSize != strTempOptionValue)
            {
                try
                {
                    objMainFrame.SetGlobalProperty("mivolix.trace.max.size", strTempOptionValue);
                    m_objSetupPOSProps.SetInt("mivolix.trace.max.size", int.Parse(strTempOptionValue));
                }
                catch (Exception objException)
                {
                    Log.Warn(objException.Message);
                }
            }

            strTempOptionValue = m_objTracingFile.Text;
            if (m_strTracePath != strTempOptionValue)
            {
                try
                {
                    objMainFrame.SetGlobalProperty("mivolix.trace.file", strTempOptionValue);
                    m_objSetupPOSProps.SetString("mivolix.trace.file", strTempOptionValue);
                }
                catch (Exception objException)
                {
                    Log.Warn(objException.Message);
                }
            }

            // Saved after all changes, even if some failed or none were made.
            m_objSetupPOSProps.Save();

            // Cancel is set as the result even though settings were saved, and closing is followed
            // by a call to MainFrame.Display.
            this.DialogResult = DialogResult.Cancel;
            objMainFrame.Display(null, true);
        }

        protected void KeyPressed(object objSender, KeyPressEventArgs objEventArgs)
        {
            // A digit is accepted only if appending it still parses as an int; for example,
            // "2147483647" plus "0" overflows and the key is swallowed. Char.IsDigit also accepts
            // non-ASCII decimal digits, which int.Parse rejects with FormatException, so those are
            // blocked too. Control keys such as Backspace pass through, and every other character
            // is blocked.
            char ch = objEventArgs.KeyChar;
            if (Char.IsDigit(ch))
            {
                objEventArgs.Handled = false;
                try
                {
                    int.Parse(m_objTraceMaxSize.Text + ch);
                }
                catch (OverflowException)
                {
                    objEventArgs.Handled = true;
                }
                catch (FormatException)
                {
                    objEventArgs.Handled = true;
                }
            }
            else if (Char.IsControl(ch))
            {
                objEventArgs.Handled = false;
            }
            else
            {
                objEventArgs.Handled = true;
            }
        }
        
        protected void KeyReleased(object objSender, KeyEventArgs objEventArgs)
        {
        }

        /// <summary>
        /// Runs on every CheckedChanged of the tracing checkbox.
        /// </summary>
        private void TraceStatusChanged(Object objSender, EventArgs objEventArgs) 
        {
            bool bTraceOn = m_objEnableTracing.Checked;
            UpdateTraceInfo(bTraceOn);
        }

        /// <summary>
        /// Enables the path and size boxes only while tracing is on and resets their text to the
        /// values loaded at open, so toggling the checkbox discards edits made in them.
        /// </summary>
        private void UpdateTraceInfo(bool bTraceOn)
        {
            m_objTracingFile.Enabled = bTraceOn;
            m_objTraceMaxSize.Enabled = bTraceOn;
            m_objTracingFile.Text = m_strTracePath;
            m_objTraceMaxSize.Text = m_strTraceSize;
        }
        /// <summary>
        /// Item 0 is OFF and item 1 is ON. The initial selection comes from m_bDeviceStatistics, so
        /// that field must be set before this is called.
        /// </summary>
        private void CreateDevStatCombo()
        {
            m_objDeviceStatistics = new ComboBox();
            m_objDeviceStatistics.DropDownStyle = ComboBoxStyle.DropDownList;
            m_objDeviceStatistics.Items.Clear();
            m_objDeviceStatistics.Items.Add(m_objLocalize.GetString("OFF"));
            m_objDeviceStatistics.Items.Add(m_objLocalize.GetString("ON"));
            ResizeDropDownBox(m_objDeviceStatistics);
            m_objDeviceStatistics.SelectedIndex = (m_bDeviceStatistics ? 1 : 0);
        }
    }
}
