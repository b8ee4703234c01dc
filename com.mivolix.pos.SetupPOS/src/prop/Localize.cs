/*
 * Supplies the SetupPOS user-interface text, looked up by the string-key constants declared here,
 * from a locale file embedded in a resource assembly. The private constructor fills a table of
 * built-in key and English text pairs, then calls Refresh. Refresh picks a locale from the names
 * LocaleList finds among the embedded resources, loads the matching file into the property table,
 * and hands back the SetupPOSProps and AssemblyHelper objects it borrowed. Callers reach the
 * object only through Instance, which creates it on first use and adds one to a reference count on
 * every read. Each read needs a matching Release; the last one clears the table and drops the
 * object, so the next Instance read builds and loads it again.
 */
using System.Collections;
using System.IO;
using com.mivolix.pos.SetupPOS.util;
namespace com.mivolix.pos.SetupPOS.prop
{
    /// <summary>
    /// This is singleton.
    /// </summary>
    internal class Localize : PropertyHandler
    {
        /// <summary>
        /// Prefix of every locale resource name. Refresh puts it in front of the chosen locale, and
        /// LocaleList both requires it and strips it. Both places use this one constant, so
        /// changing it changes which embedded entries count as locale files.
        /// </summary>
        private const string LOCALE_FILE_HEADER = "SetupRES.Locales.WePOS_";
        /// <summary>
        /// Suffix of every locale resource name, used the same way as the prefix: Refresh appends
        /// it, and LocaleList requires it and cuts it off.
        /// </summary>
        private const string LOCALE_FILE_FOOTER = ".localize";

        /// <summary>
        /// Each constant from here down is a key into the property table that Refresh loads. Each
        /// one also has an entry in the constructor's default table. A key is found in the loaded
        /// file only if that file uses exactly this string.
        /// </summary>
        internal const string TITLE = "title";

        // Menubar
        internal const string FILE_MENU = "FileMenu";
        /// <summary>
        /// Keys for the top-level menu captions. The default texts mark the mnemonic letter with a
        /// leading ampersand, as in "&amp;Edit".
        /// </summary>
        internal const string EDIT_MENUITEM = "EditMenu";
        internal const string VIEW_MENUITEM = "ViewMenu";
        internal const string TOOLS_MENUITEM = "ToolsMenu";
        internal const string HELP_MENUITEM = "HelpMenu";

        /// <summary>
        /// Keys for menu item captions. Some defaults put a tab between the caption and a shortcut
        /// label, as in "&amp;Copy\tCtrl+C", and others end with "..." where a dialog follows.
        /// </summary>
        internal const string SAVE_MENUITEM = "SaveMenuItem";
        internal const string RESTORE_MENUITEM = "RestoreMenuItem";
        internal const string IMPORT_MENUITEM = "ImportMenuItem";
        internal const string EXPORT_MENUITEM = "ExportMenuItem";
        internal const string EXIT_MENUITEM = "ExitMenuItem";
        internal const string COPY_MENUITEM = "CopyMenuItem";
        internal const string PASTE_MENUITEM = "PasteMenuItem";
        internal const string DELETE_MENUITEM = "DeleteMenuItem";
        internal const string ADD_MENUITEM = "AddMenuItem";
        internal const string MODIFY_MENUITEM = "ModifyMenuItem";
        internal const string TOOLBAR_MENUITEM = "ToolbarMenuItem";
        internal const string STATUSBAR_MENUITEM = "StatusBarMenuItem";
        /// <summary>
        /// Sort choices for the device tree. The key strings start with "SortBy", so they do not
        /// match the constant names word for word.
        /// </summary>
        internal const string SORT_LDN = "SortByLDN";
        internal const string SORT_MIVOLIX = "SortByMIVOLIX";
        internal const string SORT_CONN = "SortByConnection";
        internal const string EXPAND_MENUITEM = "ExpandTreeMenuItem";
        internal const string SERVICE_SETTINGS_MENUITEM = "ServiceSettingsMenuItem";
        internal const string PREFERENCES_MENUITEM = "PreferencesMenuItem";
        internal const string ABOUT_MENUITEM = "AboutMenuItem";

        // Statusbar
        internal const string FILE_STATUSBAR = "FileMenuStatusBar";
        /// <summary>
        /// Status-bar descriptions for the top-level menus. Each key is the menu key with
        /// "StatusBar" appended.
        /// </summary>
        internal const string EDIT_STATUSBAR = "EditMenuStatusBar";
        internal const string VIEW_STATUSBAR = "ViewMenuStatusBar";
        internal const string TOOLS_STATUSBAR = "ToolsMenuStatusBar";
        internal const string HELP_STATUSBAR = "HelpMenuStatusBar";

        /// <summary>
        /// Status-bar descriptions for individual commands, paired by name with the menu item keys
        /// above.
        /// </summary>
        internal const string SAVE_STATUSBAR = "SaveStatusBar";
        internal const string RESTORE_STATUSBAR = "RestoreStatusBar";
        internal const string IMPORT_STATUSBAR = "ImportStatusBar";
        internal const string EXPORT_STATUSBAR = "ExportStatusBar";
        internal const string EXIT_STATUSBAR = "ExitStatusBar";
        internal const string COPY_STATUSBAR = "CopyStatusBar";
        internal const string PASTE_STATUSBAR = "PasteStatusBar";
        internal const string DELETE_STATUSBAR = "DeleteStatusBar";
        internal const string ADD_STATUSBAR = "AddStatusBar";
        internal const string MODIFY_STATUSBAR = "ModifyStatusBar";
        /// <summary>
        /// Check-health has this status-bar key and a popup key, RIGHT_CLICK_CH, but no menu-bar or
        /// toolbar key in this class.
        /// </summary>
        internal const string CH_STATUSBAR = "CheckHealthStatusBar";
        internal const string TOOLBAR_STATUSBAR = "ToolbarStatusBar";
        internal const string STATUSBAR_STATUSBAR = "StatusBarStatusBar";
        internal const string SORT_LDN_STATUSBAR = "SortByLDNStatusBar";
        internal const string SORT_MIVOLIX_STATUSBAR = "SortByMIVOLIXStatusBar";
        internal const string SORT_CONN_STATUSBAR = "SortByConnectionStatusBar";
        internal const string EXPAND_STATUSBAR = "ExpandTreeStatusBar";
        internal const string SERVICE_SETTINGS_STATUSBAR = "ServiceSettingsStatusBar";
        internal const string PREFERENCES_STATUSBAR = "PreferencesStatusBar";
        internal const string ABOUT_STATUSBAR = "AboutStatusBar";

        // ToolItems and their tooltips
        internal const string SAVE_TOOLITEM = "SaveToolItem";
        /// <summary>
        /// Toolbar button captions. The defaults are plain words, with no ampersand mnemonics.
        /// </summary>
        internal const string COPY_TOOLITEM = "CopyToolItem";
        internal const string PASTE_TOOLITEM = "PasteToolItem";
        internal const string DELETE_TOOLITEM = "DeleteToolItem";
        internal const string ADD_TOOLITEM = "AddToolItem";
        internal const string MODIFY_TOOLITEM = "ModifyToolItem";
        /// <summary>
        /// VIEW_TOOLITEM has no matching tooltip key, and SORT_TOOLTIP below has no matching
        /// toolbar caption key.
        /// </summary>
        internal const string VIEW_TOOLITEM = "ViewToolItem";
        internal const string SERVICE_SETTINGS_TOOLITEM = "ServiceSettingsToolItem";
        internal const string PREFERENCES_TOOLITEM = "PreferencesToolItem";

        /// <summary>
        /// Tooltip texts for the toolbar buttons.
        /// </summary>
        internal const string SAVE_TOOLTIP = "SaveToolTip";
        internal const string COPY_TOOLTIP = "CopyToolTip";
        internal const string PASTE_TOOLTIP = "PasteToolTip";
        internal const string DELETE_TOOLTIP = "DeleteToolTip";
        internal const string ADD_TOOLTIP = "AddToolTip";
        internal const string MODIFY_TOOLTIP = "ModifyToolTip";
        internal const string SORT_TOOLTIP = "SortToolTip";
        internal const string SERVICE_SETTINGS_TOOLTIP = "ServiceSettingsToolTip";
        internal const string PREFERENCES_TOOLTIP = "PreferencesToolTip";

        // Popup menuitems
        internal const string RIGHT_CLICK_COPY = "CopyRightMenuItem";
        /// <summary>
        /// Popup-menu keys are kept apart from the menu-bar keys, so their texts can differ. For
        /// example, "&amp;Copy" here has no shortcut label, while COPY_MENUITEM's default does.
        /// </summary>
        internal const string RIGHT_CLICK_PASTE = "PasteRightMenuItem";
        internal const string RIGHT_CLICK_DELETE = "DeleteRightMenuItem";
        internal const string RIGHT_CLICK_ADD = "AddRightMenuItem";
        internal const string RIGHT_CLICK_MODIFY = "ModifyRightMenuItem";
        internal const string RIGHT_CLICK_CH = "CheckHealthRightMenuItem";

        /// <summary>
        /// For OK, CANCEL, NEXT and DONE, the constructor passes the key itself as the default
        /// text, so renaming one of these keys also changes its English fallback. For example, OK
        /// maps to "OK".
        /// </summary>
        internal const string OK = "OK";
        internal const string CANCEL = "Cancel";
        internal const string ADD_ENTRY = "AddEntry";
        internal const string NEXT = "Next";
        /// <summary>
        /// Unlike NEXT, the default for PREV is the full word "Previous", not the key.
        /// </summary>
        internal const string PREV = "Prev";
        internal const string DONE = "Done";
        /// <summary>
        /// Key for the caption used when changing a logical device name.
        /// </summary>
        internal const string CHANGE_LDN = "ChangeLogicalName";

        /// <summary>
        /// Labels for the service settings dialog: tracing switch, mode, file, size limit and
        /// statistics.
        /// </summary>
        internal const string SERVICE_SETTINGS_TITLE = "ServiceSettingTitle";
        internal const string ENABLE_TRACING = "EnableTracing";
        internal const string TRACE_MODE = "Tracingmode";
        internal const string TRACE_FILE = "TraceFileLocation";
        /// <summary>
        /// The default text gives the unit of the size field as kilobytes.
        /// </summary>
        internal const string TRACE_MAX_SIZE = "TraceMaxSize";
        internal const string DEVICE_STAT = "DeviceStatistics";
        internal const string DEVICE_STAT_TITLE = "DeviceStatisticsTitle";
        /// <summary>
        /// ON and OFF also use their own key as default text.
        /// </summary>
        internal const string ON = "ON";
        internal const string OFF = "OFF";
        internal const string COMPATIBILITY = "compatibility";
        internal const string UPOS_SEPCIFICATION = "UposSpecification";
        /// <summary>
        /// The key strings of these two constants keep their underscores and mixed case. The file
        /// has to match them exactly.
        /// </summary>
        internal const string INTERFACE_COMPATIBILITY = "Interface_compatibility";
        internal const string USB_SERIAL_SEPCIFICATION = "USB_Serial_sepcification";

        /// <summary>
        /// Labels for the preferences dialog: locale choice, icon size and toolbar text.
        /// </summary>
        internal const string PREFERENCES_TITLE = "PreferencesTitle";
        internal const string LOCALE = "Locale";
        internal const string ICONS = "Icons";
        internal const string SMALL = "Small";
        internal const string LARGE = "Large";
        internal const string TEXT_IN_TOOLBAR = "ShowtextinToolbar";
        /// <summary>
        /// The key string ends with a space. Lookups and locale files must include that space to
        /// find this entry.
        /// </summary>
        internal const string NO_LOCALES_MSG = "CanNotFindAnySupportedLocales ";

        internal const string ABOUT_SETUPPOS = "AboutSetupPOS";
        /// <summary>
        /// The default text carries "&amp;copy;" as literal characters. Nothing in this class turns
        /// it into a symbol.
        /// </summary>
        internal const string COPYRIGHT = "Copyright";

        // Device categories
        internal const string MIVOLIX = "MIVOLIX";
        internal const string OTHER = "Other";
        internal const string POSPRINTER = "PosPrinter";
        internal const string LINEDISPLAY = "LineDisplay";
        internal const string CASHDRAWER = "CashDrawer";
        internal const string MICR = "Micr";
        internal const string CHECKSCANNER = "CheckScanner";
        internal const string SCANNER = "Scanner";
        internal const string ELECTRONICJOURNAL = "ElectronicJournal";
        /// <summary>
        /// NOTSUPPORTED is the one category whose default text differs from its key: "Not
        /// Supported".
        /// </summary>
        internal const string NOTSUPPORTED = "NotSupported";
        internal const string BUMPBAR = "BumpBar";
        internal const string CASH_CHANGER = "CashChanger";
        internal const string POS_KEYBOARD = "POSKeyboard";
        internal const string COIN_DISPENSER = "CoinDispenser";
        internal const string FISCAL_PRINTER = "FiscalPrinter";
        internal const string HARD_TOTALS = "HardTotals";
        internal const string KEYLOCK = "Keylock";
        internal const string MSR = "Msr";
        internal const string PINPAD = "PinPad";
        internal const string REMOTE_ORDER_DISPLAY = "RemoteOrderDisplay";
        internal const string SCALE = "Scale";
        internal const string SIGNATURE_CAPTURE = "SignatureCapture";
        internal const string TONE_INDICATOR = "ToneIndicator";
        internal const string CAT = "Cat";

        /// <summary>
        /// Connection type labels. The key "port" is lower case, while its default text is "Port".
        /// </summary>
        internal const string PORT = "port";
        internal const string SERIAL = "Serial";
        internal const string PARALLEL = "Parallel";
        internal const string USB = "USB";
        /// <summary>
        /// ETHERNET and WIRELESS keep short keys, but their defaults read "Wired Network" and
        /// "Wireless Network".
        /// </summary>
        internal const string ETHERNET = "Ethernet";
        internal const string WIRELESS = "Wireless";
        internal const string BLUETOOTH = "Bluetooth";
        internal const string KEYBOARD = "Keyboard";
        /// <summary>
        /// These three key strings do not follow their constant names. A locale file must use the
        /// key strings as written here, not the constant names.
        /// </summary>
        internal const string USB_SEARCH = "PORT_NAME_TYPE_4";
        internal const string USB_DEVICE_NAME = "PORT_NAME_TYPE_0";
        internal const string USB_PORT_NAME = "PORT_NAME_TYPE_1";

        // Error/confirm messages
        internal const string UNKNOWN = "Unknown";
        /// <summary>
        /// Confirmation and error message keys.
        /// </summary>
        internal const string DO_YOU_WANT_SAVE = "DoYouWantToSaveYourChanges";
        /// <summary>
        /// Several default messages in this group embed "&amp;#10;", the XML character reference
        /// for a line feed, as literal text. This class does not convert it.
        /// </summary>
        internal const string RESTORE_VERIFY = "Restore_Verify";
        internal const string IMPORT_VERIFY = "Import_Verify";
        internal const string SHUTDOWN_MESSAGE = "ShutDown_Message";
        internal const string CRITICAL_ERROR = "CriticalError";
        /// <summary>
        /// The key string contains a dot ("POS.NetNotInstalledMessage"), so it is not a plain
        /// identifier.
        /// </summary>
        internal const string NOT_INSTALLED_MESSAGE = "POS.NetNotInstalledMessage";
        internal const string CONFIGURATION_ACCESS_ERROR = "ConfigurationFileAccessError";
        internal const string CONFIGURATION_FORMAT_ERROR = "ConfigurationFileFormatError";
        /// <summary>
        /// Input validation messages. All of their keys share the "DynamicUI_msg_" prefix.
        /// </summary>
        internal const string INVALID_IP_MSG = "DynamicUI_msg_invalid_IP";
        internal const string INVALID_COM_MSG = "DynamicUI_msg_invalid_COM";
        internal const string INVALID_LPT_MSG = "DynamicUI_msg_invalid_LPT";

        /// <summary>
        /// Messages for a logical device name that is already taken or left empty.
        /// </summary>
        internal const string LDN_EXIST_MSG = "DynamicUI_msg_ldn_exist";
        internal const string LDN_EMPTY_MSG = "DynamicUI_msg_ldn_empty";

        /// <summary>
        /// Validation feedback. The min and max length defaults are bare labels ("Minimum length",
        /// "Maximum length") with no number in them.
        /// </summary>
        internal const string VALID_VALUE_MSG = "DynamicUI_msg_value_valid";
        internal const string VALID_VALUES_MSG = "DynamicUI_msg_valid_values";
        internal const string VALID_MIN_LENGTH_MSG = "DynamicUI_msg_valid_min_length";
        internal const string VALID_MAX_LENGTH_MSG = "DynamicUI_msg_valid_max_length";
        /// <summary>
        /// The default text holds a "{0}" composite-format placeholder. The offending character
        /// appears only if the text goes through string.Format with that character as argument 0.
        /// </summary>
        internal const string INVALID_TEXT_MSG = "DynamicUI_msg_invalid_text";

        /// <summary>
        /// Text for unused entries. Its default is the key itself.
        /// </summary>
        internal const string NOT_USED = "NotUsed";

        /// <summary>
        /// Header text for exported files, plus titles for the import and export file dialogs.
        /// </summary>
        internal const string FILE_HEADER = "FileHeader";
        internal const string IMPORT_DIALOG = "ImportDialogTitle";
        internal const string EXPORT_DIALOG = "ExportDialogTitle";

        /// <summary>
        /// Prompt shown while no device is selected.
        /// </summary>
        internal const string CHOOSE_DEVICE_MESSAGE = "ChooseDeviceMessage";

        /// <summary>
        /// Message reporting that the actions failed and the changes were not saved.
        /// </summary>
        internal const string EPURASUPDATE_FAILED = "EPuraUpdateFailed";
        /// <summary>
        /// The default text is the same as DO_YOU_WANT_SAVE, but it has its own key, so a locale
        /// file can word the two differently.
        /// </summary>
        internal const string CHECKHEALTH_SAVE_MESSAGE = "CH_Save_Message";

        /// <summary>
        /// Caption for the entry that creates a new logical port.
        /// </summary>
        internal const string LOGICALPORTNAME_CREATE_ITEM = "CreateLogicalPortItem";
        /// <summary>
        /// The default text embeds "&amp;#10;&amp;#10;" as literal text, the same way as the
        /// messages above.
        /// </summary>
        internal const string DO_YOU_WANT_DELETE_EJ_FILES = "DoYouWantToDeleteEJFiles";

        /// <summary>
        /// The single shared instance. It is null before the first Instance read and again after
        /// the Release that brings the count to zero.
        /// </summary>
        private static Localize m_objSingleton = null;
        /// <summary>
        /// Returns the shared object and counts the read. Every read must be paired with exactly
        /// one Release call.
        /// </summary>
        internal static Localize Instance
        {
            get
            {
                // Creation is lazy. The constructor ends by calling Refresh, so the first read
                // also selects a locale and loads its file.
                if (m_objSingleton == null)
                {
                    m_objSingleton = new Localize();
                }

                // The count goes up on every read, including the one that created the object. For
                // example, evaluating Localize.Instance three times, even inside one expression
                // chain, needs three Release calls before the object is torn down.
                m_objSingleton.m_iReferenceCount++;

                return m_objSingleton;
            }
        }

        /// <summary>
        /// Private so that Instance is the only way to get an object. It runs at most once per
        /// lifetime of the singleton field.
        /// </summary>
        private Localize()
        {
            // Each entry pairs a key constant with its built-in English text and the UNCATEGORIZED
            // type. The table is filled before Refresh runs, so the defaults already exist when
            // the locale file is read.
            m_aobjDefaults = new PropertyHandler.PropertyInfo[]
				{
                    // Menu Items
					new PropertyHandler.PropertyInfo(TITLE, "SetupPOS", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(FILE_MENU, "&File", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(EDIT_MENUITEM, "&Edit", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(VIEW_MENUITEM, "&View", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(TOOLS_MENUITEM, "&Tools", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(HELP_MENUITEM, "&Help", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(SAVE_MENUITEM, "&Save", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(RESTORE_MENUITEM, "&Restore", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(IMPORT_MENUITEM, "&Import...", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(EXPORT_MENUITEM, "Exp&ort...", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(EXIT_MENUITEM, "E&xit", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(COPY_MENUITEM, "&Copy\tCtrl+C", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PASTE_MENUITEM, "&Paste\tCtrl+V", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(DELETE_MENUITEM, "&Delete\tDel", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ADD_MENUITEM, "&Add...", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(MODIFY_MENUITEM, "&Modify", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(TOOLBAR_MENUITEM, "&Toolbar", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(STATUSBAR_MENUITEM, "&Status bar", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SORT_LDN, "Sort By Logical Device Name", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SORT_MIVOLIX, "Sort By MIVOLIX Standard", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SORT_CONN, "Sort By Connection Type", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(EXPAND_MENUITEM, "&Expand Tree Automatically", PropertyHandler.PropertyType.UNCATEGORIZED),
                    new PropertyHandler.PropertyInfo(SERVICE_SETTINGS_MENUITEM, "Service &Settings...", PropertyHandler.PropertyType.UNCATEGORIZED),
                    new PropertyHandler.PropertyInfo(PREFERENCES_MENUITEM, "&Preferences...", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ABOUT_MENUITEM, "&About SetupPOS", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(FILE_STATUSBAR, "Contains configuration file operations.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(EDIT_STATUSBAR, "Contains edit commands.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(VIEW_STATUSBAR, "Contains commands for manipulating the view.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(TOOLS_STATUSBAR, "Contains tools commands.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(HELP_STATUSBAR, "Contains help command.", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(SAVE_STATUSBAR, "Saves device settings.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(RESTORE_STATUSBAR, "Undo changes to device settings since last save.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(IMPORT_STATUSBAR, "Imports device settings from a file.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(EXPORT_STATUSBAR, "Exports device settings to a file.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(EXIT_STATUSBAR, "Exits SetupPOS for OPOS.NET.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(COPY_STATUSBAR, "Copies the selected device.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PASTE_STATUSBAR, "Inserts the copied device.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(DELETE_STATUSBAR, "Removes the selected device.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ADD_STATUSBAR, "Adds a new device.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(MODIFY_STATUSBAR, "Enables or disables device modification.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(CH_STATUSBAR, "Start CheckHealth Test.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(TOOLBAR_STATUSBAR, "Shows or hides the toolbar.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(STATUSBAR_STATUSBAR, "Shows or hides the status bar.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SORT_LDN_STATUSBAR, "Sorts tree alphabetically by logical device name.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SORT_MIVOLIX_STATUSBAR, "Sorts tree by device category.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SORT_CONN_STATUSBAR, "Sorts tree by communication settings.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(EXPAND_STATUSBAR, "Expands or Collapses the tree automatically.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SERVICE_SETTINGS_STATUSBAR, "Modifies Service Settings.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PREFERENCES_STATUSBAR, "Modifies visual preferences.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ABOUT_STATUSBAR, "Displays application information.", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(SAVE_TOOLITEM, "Save", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(COPY_TOOLITEM, "Copy", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PASTE_TOOLITEM, "Paste", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(DELETE_TOOLITEM, "Delete", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ADD_TOOLITEM, "Add", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(MODIFY_TOOLITEM, "Modify", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(VIEW_TOOLITEM, "View", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SERVICE_SETTINGS_TOOLITEM, "Service Settings", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PREFERENCES_TOOLITEM, "Preferences", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(SAVE_TOOLTIP, "Save changes", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(COPY_TOOLTIP, "Copy selected device", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PASTE_TOOLTIP, "Insert copied device", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(DELETE_TOOLTIP, "Remove selected device", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ADD_TOOLTIP, "Add a new device", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(MODIFY_TOOLTIP, "Enable/Disable device modification", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SORT_TOOLTIP, "Sort Devices", PropertyHandler.PropertyType.UNCATEGORIZED),
                    new PropertyHandler.PropertyInfo(SERVICE_SETTINGS_TOOLTIP, "Modify service settings", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PREFERENCES_TOOLTIP, "Modify visual preferences", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(RIGHT_CLICK_COPY, "&Copy", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(RIGHT_CLICK_PASTE, "&Paste", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(RIGHT_CLICK_DELETE, "&Delete", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(RIGHT_CLICK_ADD, "&Add", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(RIGHT_CLICK_MODIFY, "&Modify", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(RIGHT_CLICK_CH, "Check&Health", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(OK, OK, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(CANCEL, CANCEL, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ADD_ENTRY, "Add Device", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(NEXT, NEXT, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PREV, "Previous", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(DONE, DONE, PropertyHandler.PropertyType.UNCATEGORIZED),

                    new PropertyHandler.PropertyInfo(CHANGE_LDN, "Change Logical Name", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(SERVICE_SETTINGS_TITLE, "Service Setting", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ENABLE_TRACING, "Enable Tracing", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(TRACE_MODE, "Tracing mode", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(TRACE_FILE, "Tracing File", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(TRACE_MAX_SIZE, "File Max Size (KB)", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(DEVICE_STAT, "Support Statistics", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(DEVICE_STAT_TITLE, "Device Statistics", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ON, ON, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(OFF, OFF, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(COMPATIBILITY, "Compatibility", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(UPOS_SEPCIFICATION, "OPOS.NET version 1.9", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(INTERFACE_COMPATIBILITY, "communication compatibility", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(USB_SERIAL_SEPCIFICATION, "USB/Serial compatibility", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(PREFERENCES_TITLE, "Preferences", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(LOCALE, LOCALE, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ICONS, ICONS, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SMALL, SMALL, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(LARGE, LARGE, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(TEXT_IN_TOOLBAR, "Show Toolbar text", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(NO_LOCALES_MSG, "Can not find any supported locales", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(ABOUT_SETUPPOS, "About SetupPOS", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(COPYRIGHT, "Copyright &copy; 2005 IXVOMEX MIVOLIX CORP.", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(MIVOLIX, MIVOLIX, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(OTHER, OTHER, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(POSPRINTER, POSPRINTER, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(LINEDISPLAY, LINEDISPLAY, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(CASHDRAWER, CASHDRAWER, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(MICR, MICR, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(CHECKSCANNER, CHECKSCANNER, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SCANNER, SCANNER, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ELECTRONICJOURNAL, ELECTRONICJOURNAL, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(BUMPBAR, BUMPBAR, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(CASH_CHANGER, CASH_CHANGER, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(POS_KEYBOARD, POS_KEYBOARD, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(COIN_DISPENSER, COIN_DISPENSER, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(FISCAL_PRINTER, FISCAL_PRINTER, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(HARD_TOTALS, HARD_TOTALS, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(KEYLOCK, KEYLOCK, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(MSR, MSR, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PINPAD, PINPAD, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(REMOTE_ORDER_DISPLAY, REMOTE_ORDER_DISPLAY, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SCALE, SCALE, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SIGNATURE_CAPTURE,	SIGNATURE_CAPTURE, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(TONE_INDICATOR, TONE_INDICATOR, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(CAT, CAT, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(NOTSUPPORTED, "Not Supported", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(PORT, "Port", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SERIAL, SERIAL, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(PARALLEL, PARALLEL, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(USB, USB, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(KEYBOARD, KEYBOARD, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(USB_SEARCH, "Search", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(USB_DEVICE_NAME, "Device Name", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(USB_PORT_NAME, "Port Name", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(ETHERNET, "Wired Network", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(WIRELESS, "Wireless Network", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(BLUETOOTH, BLUETOOTH, PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(UNKNOWN, UNKNOWN, PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(DO_YOU_WANT_SAVE, "Do you want to save your changes?", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(RESTORE_VERIFY, "This will undo your changes!&#10;Are you sure you want to restore?", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(IMPORT_VERIFY, "This file has some conflicts with the existing devices!&#10;Import will ignore the conflicted devices.&#10;&#10;Do you want to continue importing?", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(SHUTDOWN_MESSAGE, "Application will be shutdown.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(CRITICAL_ERROR, "Critical Error.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(NOT_INSTALLED_MESSAGE, "POS for .NET is not installed on your machine.&#10;&#10;Please confirm installation of Microsoft's POS for .NET.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(CONFIGURATION_ACCESS_ERROR, "User does not have sufficient access permissions.&#10;&#10;Please execute SetupPOS as user with Administrator rights.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(CONFIGURATION_FORMAT_ERROR, "Configuration File Syntax is incorrect.&#10;&#10;Please check your POS for .NET installation.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(INVALID_IP_MSG, "IP Address format is incorrect.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(INVALID_COM_MSG, "Not a valid COM Port.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(INVALID_LPT_MSG, "Not a valid LPT Port.", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(LDN_EXIST_MSG, "This logical device name already exists.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(LDN_EMPTY_MSG, "Name should not be left blank.", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(VALID_VALUE_MSG, "Value is now valid.", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(VALID_VALUES_MSG, "Valid values", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(VALID_MIN_LENGTH_MSG, "Minimum length", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(VALID_MAX_LENGTH_MSG, "Maximum length", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(INVALID_TEXT_MSG, "Invalid character '{0}'", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(NOT_USED, NOT_USED, PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(FILE_HEADER, "File Generated by MIVOLIX's SetupPOS", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(IMPORT_DIALOG, "Import Data From", PropertyHandler.PropertyType.UNCATEGORIZED),
					new PropertyHandler.PropertyInfo(EXPORT_DIALOG, "Export Data To", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(CHOOSE_DEVICE_MESSAGE, "Select a device to view it here.", PropertyHandler.PropertyType.UNCATEGORIZED),

					new PropertyHandler.PropertyInfo(EPURASUPDATE_FAILED, "SetupPOS actions failed, all changes will not be saved.", PropertyHandler.PropertyType.UNCATEGORIZED),
                    new PropertyHandler.PropertyInfo(CHECKHEALTH_SAVE_MESSAGE, "Do you want to save your changes?", PropertyHandler.PropertyType.UNCATEGORIZED),
                    new PropertyHandler.PropertyInfo(LOGICALPORTNAME_CREATE_ITEM, "create new port", PropertyHandler.PropertyType.UNCATEGORIZED),
                    new PropertyHandler.PropertyInfo(DO_YOU_WANT_DELETE_EJ_FILES, "If the configuration is changed, the saved ElectronicJournal information for this device will no longer be useable. &#10;&#10;Delete all saved files for this device? Click OK to delete all saved files for this device.", PropertyHandler.PropertyType.UNCATEGORIZED)
				};

            // Loads the locale file once the defaults are in place. Refresh swallows the
            // SetupPOSException and IOException types it catches, so a missing file still leaves a
            // usable object.
            Refresh();
        }

        /// <summary>
        /// Reloads the property table from the locale file chosen from the configured locale and
        /// the locales that are actually embedded. It can be called again later; each call starts
        /// from an empty table.
        /// </summary>
        internal override void Refresh()
        {
            // Clears first, so keys from a previously loaded locale do not survive a switch.
            m_objProperties.Clear();
            // Borrowed here and always balanced by the Release call in the finally block, whether
            // or not loading succeeds.
            SetupPOSProps objProps = SetupPOSProps.Instance;
            // Both start as null so the finally block can tell which resources were actually
            // acquired before any failure.
            AssemblyHelper objRes = null;
            Stream sRead = null;

            try
            {
                // The locale string stored in configuration under "Config.Locale". It is used
                // unchanged only if no locale resources are found.
                string strLocale = objProps.GetString("Config.Locale");
                // LocaleList builds a fresh list from the resource assembly on every read,
                // borrowing and returning its own SetupPOSProps and AssemblyHelper.
                object[] aobjSortedLocale = LocaleList.ToArray();
                // The order comes from LocaleComparator, which is built with the configured
                // locale. Whatever the comparator puts first becomes the locale used.
                System.Array.Sort(aobjSortedLocale, new LocaleComparator(strLocale));
                // With an empty list, there is no element 0 to read, so the configured locale
                // string is kept as it is.
                if (aobjSortedLocale.Length != 0)
                    strLocale = (string)aobjSortedLocale[0];					//Take first match.

                // For a locale "de", for example, this builds
                // "SetupRES.Locales.WePOS_de.localize".
                string strFileName = LOCALE_FILE_HEADER + strLocale + LOCALE_FILE_FOOTER;
                // Same resource location that LocaleList scans, so the name built above refers to
                // an entry from that list unless the list was empty.
                objRes = objProps.GetAssemblyHelper("Location.SetupRES");
                Stream objFile = objRes.GetEntryInputStream(strFileName);
                // Kept in a separate variable so the finally block can close the stream even if
                // Load throws.
                sRead = objFile;

                // Fills the cleared table from the stream. If anything fails before this point,
                // the table stays empty.
                m_objProperties.Load(objFile);
            }
            catch (SetupPOSException objEx)
            {
                // Failures from the configuration or resource helpers are logged as warnings and
                // not rethrown. Exception types other than these two still propagate, after the
                // finally block runs.
                Log.Warn(objEx);
            }
            catch (IOException objEx)
            {
                // Read failures are also only logged as warnings. The table then holds whatever
                // Load had added before the failure.
                Log.Warn(objEx);
            }
            finally
            {
                // The stream is closed only if the resource was opened. A failure while closing is
                // logged and does not stop the cleanup steps that follow.
                if (sRead != null)
                {
                    try
                    {
                        sRead.Close();
                    }
                    catch (IOException objEx)
                    {
                        Log.Warn(objEx);
                    }
                }

                // Hands the assembly helper back through Free only if it was obtained.
                if (objRes != null)
                    objProps.Free(objRes);

                // Balances the SetupPOSProps.Instance read at the top on every path, success or
                // failure.
                objProps.Release();
            }
        }

        /// <summary>
        /// Does nothing. Localized text is only read from the embedded resources, never written
        /// back.
        /// </summary>
        internal override void Save()
        { }

        /// <summary>
        /// Undoes one Instance read. When the count reaches zero, it clears this object's state and
        /// drops the shared reference.
        /// </summary>
        internal virtual void Release()
        {
            // The count never goes below zero. A Release with the count already at zero therefore
            // still falls into the teardown below.
            if (m_iReferenceCount > 0)
                m_iReferenceCount--;

            // For example, after two Instance reads, the first Release leaves the count at 1 and
            // the object intact, and the second brings it to 0 and runs this block.
            if (m_iReferenceCount == 0)
            {
                try
                {
                    // Any caller still holding this reference afterwards sees an empty property
                    // table.
                    m_objProperties.Clear();
                    m_bDirty = false;

                    // The inherited cleanup runs inside the try, so a SetupPOSException from it or
                    // from the steps above is caught.
                    FreeAll();
                }
                catch (SetupPOSException objEx)
                {
                    // Logs only the exception message, not the exception object, so no stack trace
                    // is written.
                    Log.Warn(objEx.Message);
                }
                // Runs even when the cleanup threw, so the next Instance read always builds a new
                // object and calls Refresh again.
                m_objSingleton = null;
            }
        }

        /// <summary>
        /// Lists the locale codes of all embedded locale files, in the order the assembly helper
        /// returns its entries.
        /// </summary>
        internal virtual ArrayList LocaleList
        {
            get
            {
                // A new list is built on every read, so changes made to it do not affect later
                // reads.
                ArrayList objLocaleList = new ArrayList();
                // Borrowed for the lookup and released in the finally block.
                SetupPOSProps objProps = SetupPOSProps.Instance;
                AssemblyHelper objAssembly = null;
                try
                {
                    // Resolves the resource assembly from the "Location.SetupRES" setting, the
                    // same location Refresh reads from.
                    objAssembly = objProps.GetAssemblyHelper("Location.SetupRES");
                    // The cast to string in the foreach assumes every entry the helper returns is
                    // a string.
                    foreach (string objFileName in objAssembly.Entries())
                    {
                        string strNewName = objFileName;
                        // Only names with both the prefix and the suffix count, and the match is
                        // case-sensitive. Other embedded resources are skipped.
                        if (strNewName.StartsWith(LOCALE_FILE_HEADER) &&
                            strNewName.EndsWith(LOCALE_FILE_FOOTER))
                        {
                            // The length is the total minus the prefix and suffix. For example,
                            // "SetupRES.Locales.WePOS_de.localize" has 34 characters, so
                            // Substring(23, 34 - 9 - 23 = 2) gives "de". A name with nothing
                            // between prefix and suffix yields an empty string.
                            strNewName = strNewName.Substring(LOCALE_FILE_HEADER.Length,
                                strNewName.Length - LOCALE_FILE_FOOTER.Length - LOCALE_FILE_HEADER.Length);
                            // Duplicates are not filtered. Each matching entry adds one element.
                            objLocaleList.Add(strNewName);
                        }
                    }
                }
                catch (SetupPOSException objEx)
                {
                    // On failure the error is logged and the list is returned with whatever was
                    // gathered, possibly nothing. Refresh then keeps the configured locale.
                    Log.Error(objEx);
                }
                finally
                {
                    // The helper is handed back only if it was obtained, then SetupPOSProps is
                    // released on every path.
                    if (objAssembly != null)
                        objProps.Free(objAssembly);
                    objProps.Release();
                }
                // The list can be empty, but it is never null.
                return objLocaleList;
            }
        }
    }
}
