/*
 * Shows a preferences dialog for the display language, the toolbar icon size and whether toolbar
 * buttons show text. On construction it reads the current choices from m_objSetupPOSProps, builds
 * a sorted list of CultureInfo objects from the localizer's locale names, fills the combo boxes
 * and lays the controls out through a LayoutManager. When OK is pressed, a setting is written back
 * and pushed to the MainFrame singleton only if it differs from the value loaded at open time. The
 * properties are then saved and the dialog is closed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using com.mivolix.pos.SetupPOS.prop;
using com.mivolix.pos.SetupPOS.util;
using com.mivolix.pos.SetupPOS.dynamic;

namespace com.mivolix.pos.SetupPOS
{
    internal class PreferenceDialog : SimpleDialog
    {
        private GroupBox m_objGroupBox;
        private ComboBox m_objLocaleComboBox;
        private ComboBox m_objIconComboBox;
        private CheckBox m_objToolTextCheckBox;
        /// <summary>
        /// Values read from the stored configuration when the dialog opens; OKButtonClicked
        /// compares the controls against them so that only changed settings are written and
        /// applied.
        /// </summary>
        private bool m_bToolTextVisible, m_bIconSize;
        /// <summary>
        /// Display name of the locale selected when the dialog opens; it starts as the en-US
        /// display name and InitializeLocaleCombo replaces it with the first combo entry whenever
        /// the list is not empty.
        /// </summary>
        private string m_strDisplayName;

        /// <summary>
        /// CultureInfo objects in the same order as the locale combo items, so the combo's
        /// SelectedIndex indexes straight into this list.
        /// </summary>
        private ArrayList m_objLocales;

        internal PreferenceDialog()
            : base()
        {
            InitializeComponent();
            CustomInitialize();
        }

        private void CustomInitialize()
        {
            m_objGroupBox = new GroupBox();
            m_objGroupBox.Dock = DockStyle.Fill;
            m_objGroupBox.Size = new System.Drawing.Size(504, 288);
            m_objGroupBox.TabIndex = 1;
            m_objGroupBox.TabStop = false;

            m_objLocaleComboBox = new ComboBox();
            m_objLocaleComboBox.TabIndex = 1;

            m_objIconComboBox = new ComboBox();
            m_objIconComboBox.TabIndex = 2;

            m_objToolTextCheckBox = new CheckBox();
            m_objToolTextCheckBox.TabIndex = 3;

            m_bToolTextVisible = m_objSetupPOSProps.GetBoolean("Config.ToolItemText");
            m_bIconSize = m_objSetupPOSProps.GetBoolean("Config.SmallIcons");
            m_strDisplayName = ((new CultureInfo("en-US").DisplayName));

            AddTitleBarImage();
            this.Text = m_objLocalize.GetString("PreferencesTitle");
            
            // Must run before InitializeLocaleCombo, which reads m_objLocales to fill the combo.
            m_objLocales = SupportedLocales;
            InitializeLocaleCombo();
            InitializeIconsCombo();
            // Index 0 is the Small entry and index 1 the Large entry (see InitializeIconsCombo),
            // so a true Config.SmallIcons selects Small.
            m_objIconComboBox.SelectedIndex = (m_bIconSize ? 0 : 1);
            m_objToolTextCheckBox.Checked = m_bToolTextVisible;
            
            m_objOKButton.Text = m_objLocalize.GetString("OK");
            m_objCancelButton.Text = m_objLocalize.GetString("Cancel");

            SetButtonSize();

            LayoutManager objManager = new LayoutManager(m_objGroupBox);
            objManager.Add(m_objLocaleComboBox, m_objLocalize.GetString("Locale"), true);
            objManager.Add(m_objIconComboBox, m_objLocalize.GetString("Icons"), true);
            objManager.Add(m_objToolTextCheckBox, m_objLocalize.GetString("ShowtextinToolbar"), false);

            AddLayoutManager(objManager);
            SetDialogSize();
            ManageLayout();
            SetButtonLocation();
        }

        protected override void OKButtonClicked(object objSender, EventArgs objEventArgs)
        {
            try
            {
                bool bTemp = m_objToolTextCheckBox.Checked;
                MainFrame objMainFrame = MainFrame.Instance;
                // Written and applied only when the checkbox differs from the loaded value, so an
                // unchanged dialog does not refresh the toolbar.
                if (m_bToolTextVisible != bTemp)
                {
                    m_objSetupPOSProps.SetBoolean("Config.ToolItemText", bTemp);
                    objMainFrame.ShowToolItemText(bTemp);
                }
                // Small is item 0, so selecting it maps to Config.SmallIcons = true.
                bTemp = (m_objIconComboBox.SelectedIndex == 0);
                if (m_bIconSize != bTemp)
                {
                    m_objSetupPOSProps.SetBoolean("Config.SmallIcons", bTemp);
                    objMainFrame.UpdateIcons();
                }
                // The locale is compared by display name with the entry that was selected when the
                // dialog opened.
                if (!((string)m_objLocaleComboBox.SelectedItem).Equals(m_strDisplayName))
                {
                    try
                    {
                        // The combo index picks the matching CultureInfo, whose ToString name (for
                        // example "en-US") is stored.
                        m_objSetupPOSProps.SetString("Config.Locale",
                            ((CultureInfo)m_objLocales[m_objLocaleComboBox.SelectedIndex]).ToString());
                    }
                    catch (SetupPOSException objException)
                    {
                        Log.Error(objException);
                    }
                    // ChangeLocale is still called when storing the name failed, because that
                    // failure is only logged.
                    objMainFrame.ChangeLocale(); 
                }
                // The properties are saved even when no setting changed.
                m_objSetupPOSProps.Save();
            }
            catch (SetupPOSException objException)
            {
                Log.Error(objException);
            }
            // Setting DialogResult closes the modal dialog; the value is Cancel whether or not
            // anything was saved.
            this.DialogResult = DialogResult.Cancel;

        }

        /// <summary>
        /// Reads the localizer's locale names, sorts them with a LocaleComparator built from the
        /// stored Config.Locale, writes the sorted order back and converts each name to a
        /// CultureInfo. The SetupPOSProps instance obtained here is released in the finally block,
        /// even if a CultureInfo constructor throws.
        /// </summary>
        private ArrayList SupportedLocales
        {
            get
            {
                ArrayList objLocaleList = m_objLocalize.LocaleList;
                SetupPOSProps objProps = SetupPOSProps.Instance;
                try
                {
                    string strCurrentLocale = objProps.GetString("Config.Locale");

                    Object[] objArray = objLocaleList.ToArray();
                    Array.Sort(objArray, 0, objArray.Length, new LocaleComparator(strCurrentLocale));
                    // The list object returned by LocaleList is cleared and refilled, so it is
                    // left in sorted order as well.
                    objLocaleList.Clear();
                    objLocaleList.AddRange(objArray);

                    ArrayList objTempLocaleList = new ArrayList();

                    for (int i = 0; i < objLocaleList.Count; i++)
                    {
                        // Names are split on hyphens and rejoined unchanged; for example, "en-US"
                        // gives two parts and becomes CultureInfo("en-US").
                        string[] strTemp = ((string)objLocaleList[i]).Split(new char[] {'-'});

                        // Names with four or more parts match no case and are left out of the
                        // returned list.
                        switch (strTemp.Length)
                        {
                            case 1:
                                objTempLocaleList.Add(new CultureInfo(strTemp[0]));
                                break;
                            case 2:
                                objTempLocaleList.Add(new CultureInfo(strTemp[0] + "-" + strTemp[1]));
                                break;
                            case 3:
                                objTempLocaleList.Add(new CultureInfo(strTemp[0] + "-" + strTemp[1] + "-" + strTemp[2]));
                                break;
                        }
                        
                    }
                    return objTempLocaleList;
                }
                finally
                {
                    objProps.Release();
                }
            }
        }

        private void InitializeIconsCombo()
        {
            // DropDownList prevents typed text, so the user can only pick one of the two entries
            // added here.
            m_objIconComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_objIconComboBox.Items.Clear();
            m_objIconComboBox.Items.Add(m_objLocalize.GetString("Small"));
            m_objIconComboBox.Items.Add(m_objLocalize.GetString("Large"));
            ResizeDropDownBox(m_objIconComboBox);
        }

        private void InitializeLocaleCombo()
        {
            m_objLocaleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_objLocaleComboBox.Items.Clear();
            for (int i = 0; i < m_objLocales.Count; i++)
            {
                m_objLocaleComboBox.Items.Add(((CultureInfo)m_objLocales[i]).DisplayName);
            }
            ResizeDropDownBox(m_objLocaleComboBox);
            // With no locales the combo stays unselected and m_strDisplayName keeps its en-US
            // default.
            if (m_objLocaleComboBox.Items.Count > 0)
            {
                m_objLocaleComboBox.SelectedIndex = 0;
                m_strDisplayName = (string)m_objLocaleComboBox.SelectedItem;
            }
        }
    }

}
