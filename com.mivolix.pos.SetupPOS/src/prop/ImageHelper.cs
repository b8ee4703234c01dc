/*
 * Maps short image names to resource names under SetupRES.images and hands them to the inherited
 * PropertyHandler machinery, which m_aobjDefaults, m_objProperties and GetImage belong to. The
 * constructor builds a large and a small table, then calls Refresh, which reads the
 * Config.SmallIcons preference and the SetupRES location and picks one table through the
 * SmallIcons setter. Callers share one instance through Instance, which counts every access, and
 * each access is paired with a Release. When the count reaches zero the cached properties are
 * cleared and the singleton is dropped, so the next Instance builds a fresh object and reads the
 * preference again.
 */
using System;
using System.Resources;
using com.mivolix.pos.SetupPOS.util;
namespace com.mivolix.pos.SetupPOS.prop
{
    /// <summary>
    /// Each image name doubles as the lookup key and as the tail of its resource name, so the
    /// constants must match the resource file names exactly.
    /// </summary>
    internal class ImageHelper : PropertyHandler
    {
		// locations to store different images
		private const String IMAGES_LOCATION="SetupRES.images.";
		/// <summary>
		/// The large and small shell folders differ only in their last segment; switching icon size
		/// swaps which prefix the toolbar entries use.
		/// </summary>
		private const String SHELL_LARGE_IMAGES_LOCATION = "SetupRES.images.shell.large.";
		private const String SHELL_SMALL_IMAGES_LOCATION = "SetupRES.images.shell.small.";
		/// <summary>
		/// Tree images come from one small folder, and both tables point at it, so tree images look
		/// the same whatever the icon size.
		/// </summary>
		private const String TREE_IMAGES_LOCATION = "SetupRES.images.tree.small.";

		//names of images
		internal const String POS_ICON                       = "pos.ico";
		//names for shell images
		internal const String SAVE                           = "save.png";
		internal const String COPY                           = "copy.png";
		internal const String PASTE                          = "paste.png";
		internal const String DELETE                         = "delete.png";
		internal const String ADD                            = "add.png";
		internal const String MODIFY                         = "modify.png";
		internal const String SORT                           = "sort.png";
		internal const String SERVICE_SETTINGS               = "service_settings.png";
		internal const String PREFERENCES                    = "preferences.png";
		// names for tree images
		internal const String POS                            = "pos.png";
		internal const String LDN                            = "ldn.png";
		internal const String NONE                           = "None.png";
		internal const String POSPRINTER                     = "PosPrinter.png";
		internal const String LINE_DISPLAY                   = "LineDisplay.png";
		internal const String MICR                           = "Micr.png";
		internal const String CHECK_SCANNER                  = "CheckScanner.png";
		internal const String CASH_DRAWER                    = "CashDrawer.png";
		internal const String SCANNER                        = "Scanner.png";
		 internal const String BUMPBAR                        = "BumpBar.png";
		 internal const String CASH_CHANGER                   = "CashChanger.png";
		 internal const String POS_KEYBOARD                   = "POSKeyboard.png";
		 internal const String COINDISPENSER                  = "CoinDispenser.png";
		 internal const String FISCALPRINTER                  = "FiscalPrinter.png";
		 internal const String HARDTOTALS                     = "HardTotals.png";
		 internal const String KEYLOCK                        = "Keylock.png";
		 internal const String MSR                            = "Msr.png";
		 internal const String ELECTRONICJOURNAL              = "ElectronicJournal.png";
		 internal const String PINPAD                         = "PinPad.png";
		 internal const String REMOTE_ORDER_DISPLAY           = "RemoteOrderDisplay.png";
		 internal const String SCALE                          = "Scale.png";
		 internal const String SIGNATURE_CAPTURE              = "SignatureCapture.png";
		 internal const String TONE_INDICATOR                 = "ToneIndicator.png";
		 internal const String CAT                            = "Cat.png";
		internal const String PORT                           = "port.png";
		internal const String SERIAL                         = "Serial.png";
		internal const String PARALLEL                       = "Parallel.png";
		internal const String USB                            = "USB.png";
		internal const String WIRED_NETWORK                  = "WiredNetwork.png";
		internal const String WIRELESS_NETWORK               = "WirelessNetwork.png";
		internal const String BLUETOOTH                      = "Bluetooth.png";
		internal const String KEYBOARD                       = "Keyboard.png";

		internal const String IMAGE_TYPE                     = ".png";

		/// <summary>
		/// Table used when Config.SmallIcons is true, or when that preference cannot be read.
		/// </summary>
		private PropertyHandler.PropertyInfo[] m_aobjPropertyInfoSmall;
		/// <summary>
		/// Table used when Config.SmallIcons reads as false; ADD here resolves to
		/// SetupRES.images.shell.large.add.png.
		/// </summary>
		private PropertyHandler.PropertyInfo[] m_aobjPropertyInfoLarge;

        /// <summary>
        /// Shared instance; stays null until the first Instance access and goes back to null when
        /// the reference count returns to zero in Release.
        /// </summary>
        private static ImageHelper m_objSingleton = null;

		/// <summary>
		/// Each read of this property adds a reference, whether it creates the object or reuses it.
		/// Code that reads Instance twice must call Release twice before the cleanup runs.
		/// </summary>
		internal static ImageHelper Instance
		{
			get
			{
			  if(m_objSingleton == null)
			  {
				  m_objSingleton = new ImageHelper();
			  }
			  // The counter rises on every access, including the one that created the object, so a
			  // fresh instance starts with a count of one.
			  m_objSingleton.m_iReferenceCount++;
			  return m_objSingleton;
			}
		}

		// Private constructor for the singleton pattern
		private ImageHelper()
		{
			// Both tables are built in full up front; the SmallIcons setter only switches the
			// reference between them, so changing size never rebuilds entries.
			m_aobjPropertyInfoLarge =
			  new PropertyHandler.PropertyInfo[] {
			new PropertyHandler.PropertyInfo(ADD, SHELL_LARGE_IMAGES_LOCATION + ADD,
					   8),
			new PropertyHandler.PropertyInfo(COPY, SHELL_LARGE_IMAGES_LOCATION + COPY,
					  8),
			new PropertyHandler.PropertyInfo(DELETE, SHELL_LARGE_IMAGES_LOCATION + DELETE,
					   8),
			new PropertyHandler.PropertyInfo(MODIFY, SHELL_LARGE_IMAGES_LOCATION + MODIFY,
					   8),
			new PropertyHandler.PropertyInfo(PASTE, SHELL_LARGE_IMAGES_LOCATION +  PASTE,
						8),
			new PropertyHandler.PropertyInfo(PREFERENCES, SHELL_LARGE_IMAGES_LOCATION + PREFERENCES,
					    8),
			new PropertyHandler.PropertyInfo(SAVE, SHELL_LARGE_IMAGES_LOCATION + SAVE,
					     8),
			new PropertyHandler.PropertyInfo(SORT, SHELL_LARGE_IMAGES_LOCATION + SORT,
					   8),
			new PropertyHandler.PropertyInfo(SERVICE_SETTINGS, SHELL_LARGE_IMAGES_LOCATION + SERVICE_SETTINGS,
						 8),
			new PropertyHandler.PropertyInfo(CASH_DRAWER, TREE_IMAGES_LOCATION + CASH_DRAWER,
					   8),
			new PropertyHandler.PropertyInfo(CHECK_SCANNER, TREE_IMAGES_LOCATION + CHECK_SCANNER,
					     8),
			new PropertyHandler.PropertyInfo(KEYBOARD, TREE_IMAGES_LOCATION + KEYBOARD,
					 8),
			new PropertyHandler.PropertyInfo(LDN, TREE_IMAGES_LOCATION + LDN,
					 8),
			new PropertyHandler.PropertyInfo(LINE_DISPLAY, TREE_IMAGES_LOCATION + LINE_DISPLAY,
					       8),
			new PropertyHandler.PropertyInfo(MICR, TREE_IMAGES_LOCATION + MICR,
					 8),
			new PropertyHandler.PropertyInfo(NONE, TREE_IMAGES_LOCATION + NONE,
					 8),
			new PropertyHandler.PropertyInfo(POS, TREE_IMAGES_LOCATION + POS,
					 8),
			new PropertyHandler.PropertyInfo(POS_ICON, IMAGES_LOCATION + POS_ICON,
					     8),
			new PropertyHandler.PropertyInfo(PARALLEL, TREE_IMAGES_LOCATION + PARALLEL,
					   8),
			new PropertyHandler.PropertyInfo(PORT, TREE_IMAGES_LOCATION + PORT,
					 8),
			new PropertyHandler.PropertyInfo(POSPRINTER, TREE_IMAGES_LOCATION + POSPRINTER,
					     8),
			new PropertyHandler.PropertyInfo(SCANNER, TREE_IMAGES_LOCATION + SCANNER,
					     8),
			new PropertyHandler.PropertyInfo(SERIAL, TREE_IMAGES_LOCATION + SERIAL,
					     8),
			new PropertyHandler.PropertyInfo(USB, TREE_IMAGES_LOCATION + USB,
					 8),
			new PropertyHandler.PropertyInfo(WIRED_NETWORK, TREE_IMAGES_LOCATION + WIRED_NETWORK,
						 8),
			new PropertyHandler.PropertyInfo(WIRELESS_NETWORK, TREE_IMAGES_LOCATION + WIRELESS_NETWORK,
					   8),
			new PropertyHandler.PropertyInfo(BLUETOOTH, TREE_IMAGES_LOCATION + BLUETOOTH,
						 8),
			new PropertyHandler.PropertyInfo(BUMPBAR, TREE_IMAGES_LOCATION + BUMPBAR,
						 8),
			new PropertyHandler.PropertyInfo(CASH_CHANGER, TREE_IMAGES_LOCATION + CASH_CHANGER,
					       8),
			new PropertyHandler.PropertyInfo(POS_KEYBOARD, TREE_IMAGES_LOCATION + POS_KEYBOARD,
						 8),
			new PropertyHandler.PropertyInfo(COINDISPENSER, TREE_IMAGES_LOCATION + COINDISPENSER,
						 8),
			new PropertyHandler.PropertyInfo(FISCALPRINTER, TREE_IMAGES_LOCATION + FISCALPRINTER,
					      8),
			new PropertyHandler.PropertyInfo(HARDTOTALS, TREE_IMAGES_LOCATION + HARDTOTALS,
					     8),
			new PropertyHandler.PropertyInfo(KEYLOCK, TREE_IMAGES_LOCATION + KEYLOCK,
					     8),
			new PropertyHandler.PropertyInfo(MSR, TREE_IMAGES_LOCATION + MSR,
					 8),
			new PropertyHandler.PropertyInfo(ELECTRONICJOURNAL, TREE_IMAGES_LOCATION + ELECTRONICJOURNAL,
						 8),
			new PropertyHandler.PropertyInfo(PINPAD, TREE_IMAGES_LOCATION + PINPAD,
					 8),
			new PropertyHandler.PropertyInfo(REMOTE_ORDER_DISPLAY, TREE_IMAGES_LOCATION + REMOTE_ORDER_DISPLAY,
						 8),
			new PropertyHandler.PropertyInfo(SCALE, TREE_IMAGES_LOCATION + SCALE,
					 8),
			new PropertyHandler.PropertyInfo(SIGNATURE_CAPTURE, TREE_IMAGES_LOCATION + SIGNATURE_CAPTURE,
						 8),
			new PropertyHandler.PropertyInfo(TONE_INDICATOR, TREE_IMAGES_LOCATION + TONE_INDICATOR,
						 8),
			new PropertyHandler.PropertyInfo(CAT, TREE_IMAGES_LOCATION + CAT,
					 8),
			  };

			// Lists the same names as the large set. Only the
			// toolbar entries point to a different folder; tree entries and POS_ICON use the same
			// resource in both sets.
			m_aobjPropertyInfoSmall =
			  new PropertyHandler.PropertyInfo[] {
			new PropertyHandler.PropertyInfo(ADD, SHELL_SMALL_IMAGES_LOCATION + ADD,
					   8),
			new PropertyHandler.PropertyInfo(COPY, SHELL_SMALL_IMAGES_LOCATION + COPY,
					  8),
			new PropertyHandler.PropertyInfo(DELETE, SHELL_SMALL_IMAGES_LOCATION + DELETE,
					   8),
			new PropertyHandler.PropertyInfo(MODIFY, SHELL_SMALL_IMAGES_LOCATION + MODIFY,
					   8),
			new PropertyHandler.PropertyInfo(PASTE, SHELL_SMALL_IMAGES_LOCATION +  PASTE,
						8),
			new PropertyHandler.PropertyInfo(PREFERENCES, SHELL_SMALL_IMAGES_LOCATION + PREFERENCES,
						 8),
			new PropertyHandler.PropertyInfo(SAVE, SHELL_SMALL_IMAGES_LOCATION + SAVE,
					     8),
			new PropertyHandler.PropertyInfo(SORT, SHELL_SMALL_IMAGES_LOCATION + SORT,
					   8),
			new PropertyHandler.PropertyInfo(SERVICE_SETTINGS, SHELL_SMALL_IMAGES_LOCATION + SERVICE_SETTINGS,
						 8),
			new PropertyHandler.PropertyInfo(CASH_DRAWER, TREE_IMAGES_LOCATION + CASH_DRAWER,
					   8),
			new PropertyHandler.PropertyInfo(CHECK_SCANNER, TREE_IMAGES_LOCATION + CHECK_SCANNER,
					     8),
			new PropertyHandler.PropertyInfo(KEYBOARD, TREE_IMAGES_LOCATION + KEYBOARD,
					 8),
			new PropertyHandler.PropertyInfo(LDN, TREE_IMAGES_LOCATION + LDN,
					 8),
			new PropertyHandler.PropertyInfo(LINE_DISPLAY, TREE_IMAGES_LOCATION + LINE_DISPLAY,
					       8),
			new PropertyHandler.PropertyInfo(MICR, TREE_IMAGES_LOCATION + MICR,
					 8),
			new PropertyHandler.PropertyInfo(NONE, TREE_IMAGES_LOCATION + NONE,
					 8),
			new PropertyHandler.PropertyInfo(POS, TREE_IMAGES_LOCATION + POS,
					 8),
			new PropertyHandler.PropertyInfo(POS_ICON, IMAGES_LOCATION + POS_ICON,
					     8),
			new PropertyHandler.PropertyInfo(PARALLEL, TREE_IMAGES_LOCATION + PARALLEL,
					   8),
			new PropertyHandler.PropertyInfo(PORT, TREE_IMAGES_LOCATION + PORT,
					 8),
			new PropertyHandler.PropertyInfo(POSPRINTER, TREE_IMAGES_LOCATION + POSPRINTER,
					     8),
			new PropertyHandler.PropertyInfo(SCANNER, TREE_IMAGES_LOCATION + SCANNER,
					     8),
			new PropertyHandler.PropertyInfo(SERIAL, TREE_IMAGES_LOCATION + SERIAL,
					     8),
			new PropertyHandler.PropertyInfo(USB, TREE_IMAGES_LOCATION + USB,
					 8),
			new PropertyHandler.PropertyInfo(WIRED_NETWORK, TREE_IMAGES_LOCATION + WIRED_NETWORK,
						 8),
			new PropertyHandler.PropertyInfo(WIRELESS_NETWORK, TREE_IMAGES_LOCATION + WIRELESS_NETWORK,
					       8),
			new PropertyHandler.PropertyInfo(BLUETOOTH, TREE_IMAGES_LOCATION + BLUETOOTH,
						 8),
			new PropertyHandler.PropertyInfo(BUMPBAR, TREE_IMAGES_LOCATION + BUMPBAR,
						 8),
			new PropertyHandler.PropertyInfo(CASH_CHANGER, TREE_IMAGES_LOCATION + CASH_CHANGER,
						 8),
			new PropertyHandler.PropertyInfo(POS_KEYBOARD, TREE_IMAGES_LOCATION + POS_KEYBOARD,
						 8),
			new PropertyHandler.PropertyInfo(COINDISPENSER, TREE_IMAGES_LOCATION + COINDISPENSER,
						 8),
			new PropertyHandler.PropertyInfo(FISCALPRINTER, TREE_IMAGES_LOCATION + FISCALPRINTER,
					      8),
			new PropertyHandler.PropertyInfo(HARDTOTALS, TREE_IMAGES_LOCATION + HARDTOTALS,
					     8),
			new PropertyHandler.PropertyInfo(KEYLOCK, TREE_IMAGES_LOCATION + KEYLOCK,
					     8),
			new PropertyHandler.PropertyInfo(MSR, TREE_IMAGES_LOCATION + MSR,
					 8),
			new PropertyHandler.PropertyInfo(ELECTRONICJOURNAL, TREE_IMAGES_LOCATION + ELECTRONICJOURNAL,
						 8),
			new PropertyHandler.PropertyInfo(PINPAD, TREE_IMAGES_LOCATION + PINPAD,
					 8),
			new PropertyHandler.PropertyInfo(REMOTE_ORDER_DISPLAY, TREE_IMAGES_LOCATION + REMOTE_ORDER_DISPLAY,
						 8),
			new PropertyHandler.PropertyInfo(SCALE, TREE_IMAGES_LOCATION + SCALE,
					 8),
			new PropertyHandler.PropertyInfo(SIGNATURE_CAPTURE, TREE_IMAGES_LOCATION + SIGNATURE_CAPTURE,
						 8),
			new PropertyHandler.PropertyInfo(TONE_INDICATOR, TREE_IMAGES_LOCATION + TONE_INDICATOR,
						 8),
			new PropertyHandler.PropertyInfo(CAT, TREE_IMAGES_LOCATION + CAT,
					 8),
			  };

			// Refresh resets m_bDirty to false straight away and then installs a table. The
			// constructor therefore ends with one table selected and an empty property cache.
			m_bDirty = true;
			Refresh();
		}


		/// <summary>
		/// Write-only switch: it calls FreeAll first and then points m_aobjDefaults at one of the
		/// two arrays. It assigns the array reference and does not copy the entries.
		/// </summary>
		private Boolean SmallIcons
		{
			set
			{
				// Runs before the table swap, so whatever FreeAll releases is released while the
				// old table is still the default set.
				FreeAll();
				if(value)
				{
					m_aobjDefaults = m_aobjPropertyInfoSmall;
				}
				else
				{
					m_aobjDefaults = m_aobjPropertyInfoLarge;
				}
			}

		}

		/// <summary>
		/// Drops one reference. At zero it clears the cached properties, frees everything and
		/// forgets the singleton. For example, two Instance reads give a count of 2: the first
		/// Release leaves 1 and does nothing else, the second reaches 0 and cleans up.
		/// </summary>
		internal virtual void Release()
		{
			// The guard keeps the count from going below zero. A Release made when the count is
			// already zero still falls through to the cleanup below.
			if( m_iReferenceCount > 0 )
			{
			  m_iReferenceCount--;
			}

			if( m_iReferenceCount == 0 )
			{
			  try
			  {
				// m_bDirty is cleared along with the cache, so no pending state remains on the
				// discarded instance.
				m_objProperties.Clear();
				m_bDirty = false;
				FreeAll();

			  }
			  catch (SetupPOSException e)
			  {
				// A SetupPOSException during cleanup is only logged as a warning. Control still
				// reaches the line that nulls the singleton, so the instance is dropped either
				// way.
				Log.Warn(e.Message);
			  }
			  // Callers that still hold the old object keep using it, but any later Instance read
			  // creates a new ImageHelper that runs the constructor and Refresh again.
			  m_objSingleton = null;



			}
		}

		/// <summary>
		/// Reloads the icon-size preference and the resource location and discards cached
		/// properties. If reading the preference throws, the small icon set is used. The assembly
		/// helper is fetched whether or not the preference could be read.
		/// </summary>
		internal override void Refresh()
		{

		  // This reference is paired with the Release at the end of the method.
		  SetupPOSProps objSetupPOSProps = SetupPOSProps.Instance;

		  m_objProperties.Clear();
		  m_bDirty = false;
		  // This default is applied when the read fails.
		  Boolean bSmall = true;
		  try
		  {
			// When this throws, bSmall keeps its initial true, so the small table is chosen and
			// the error is logged.
			bSmall = objSetupPOSProps.GetBoolean("Config.SmallIcons");
		  }
		  catch (SetupPOSException e)
		  {
			Log.Error( e.Message );
		  }
		  // The table is switched before the assembly helper is fetched, so the table change takes
		  // effect even if the fetch below fails.
		  SmallIcons = bSmall;
		  try
		  {
			// If this throws, the assignment never happens and m_objAssemblyHelper keeps its
			// earlier value, which may be null on the first Refresh.
			m_objAssemblyHelper = objSetupPOSProps.GetAssemblyHelper("Location.SetupRES");
		  }
		  catch (SetupPOSException e)
		  {
			Log.Error( e.Message );
		  }

		  // Returns the reference taken at the top, so Refresh leaves the SetupPOSProps count
		  // where it was found.
		  objSetupPOSProps.Release();
		}

		internal override void Save()
		{


		}

		/// <summary>
		/// Reports whether GetImage can supply strImage from the current table. The image it loads
		/// is not returned, and only a SetupPOSException is turned into false.
		/// </summary>
		internal Boolean ImageExists(String strImage)
		{
			try
			{
			  // Any exception type other than SetupPOSException is not caught here and passes to
			  // the caller.
			  GetImage(strImage);

			  return true;

			}
			catch (SetupPOSException)
			{
				return false;
			}
		}


    }
}
