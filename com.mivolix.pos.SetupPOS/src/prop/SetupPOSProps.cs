/*
 * A shared settings object for the setup tool that keeps its values in the SetupPOS.properties
 * file. Reading Instance creates the object on first use and counts a reference each time. Release
 * gives one back, and when the count reaches zero it clears the values, frees all tracked
 * resources and drops the singleton, so the next Instance reloads from the file. Changes live in
 * memory until Save writes them, and teardown without Save drops them.
 */
using System;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS.prop
{
	class SetupPOSProps : PropertyHandler
	{
		/// <summary>
		/// Every read increments the reference count, the first one included, so each read must be
		/// matched by one Release.
		/// </summary>
		internal static SetupPOSProps Instance
		{
			get
			{
				if(m_objSingleton == null)
				{
					m_objSingleton = new SetupPOSProps();
				}

				m_objSingleton.m_iReferenceCount++;
				return m_objSingleton;
			}
		}
		private SetupPOSProps()
		{
			// The lookup table GetDefault scans; the locale default is the current culture's name
			// at the moment the singleton is built.
			m_aobjDefaults = new PropertyInfo[]
			{
				new PropertyInfo(SMALLICON, TRUE_VALUE, BOOLEAN),
				new PropertyInfo(LOCALE, System.Globalization.CultureInfo.CurrentCulture.Name, STRING),
				new PropertyInfo(TOOLTEXT, TRUE_VALUE, BOOLEAN),
				new PropertyInfo(RESOURCE, "Mivolix.opos.tm.setup.resource.dll", ASSEMBLY),
				new PropertyInfo(SETUPXML, "Mivolix.opos.tm.setup.xml.dll", ASSEMBLY),
				new PropertyInfo(SETUPXMLCONFIG, "SetupXML.SetupXml.setup", STRING),
				new PropertyInfo(LOGNAME, "SetupPOS.log", STRING),
				new PropertyInfo(LOGLEVEL, "0", NUMBER),
				new PropertyInfo(LOGSIZE, "1000", NUMBER),
				new PropertyInfo(POSITIONTREE, "300", NUMBER),
				new PropertyInfo(TREE_MIN_WIDTH, "150", NUMBER),
				new PropertyInfo(POSITIONX, "-1", NUMBER),
				new PropertyInfo(POSITIONY, "-1", NUMBER),
				new PropertyInfo(SUPPORTED_DEV_T81, "-1", STRING),
				new PropertyInfo(SUPPORTED_DEV_TMOLD, "-1", STRING),
				new PropertyInfo(UNIT_PACKAGE_DEVICE_LIST, "", STRING),
				new PropertyInfo(SUPPORTED_DEV_T88III, "-1", STRING),
				new PropertyInfo(DIALOGSIZEY, "480", NUMBER),
				new PropertyInfo(DIALOGSIZEX, "360", NUMBER),
				new PropertyInfo(SIZEMINY, "535", NUMBER),
				new PropertyInfo(SIZEY, "535", NUMBER),

				new PropertyInfo(SIZEMINX, "640", NUMBER),
				new PropertyInfo(SIZEX, "640", NUMBER),
				new PropertyInfo(MAXIMIZED, FALSE_VALUE, BOOLEAN),
				new PropertyInfo(AUTOEXPAND, TRUE_VALUE, BOOLEAN),
				new PropertyInfo(OPTION, OPTION_DEV,STRING),
				new PropertyInfo(STATUSBAR, TRUE_VALUE, BOOLEAN),
				new PropertyInfo(TOOLBAR, TRUE_VALUE, BOOLEAN),
				new PropertyInfo(DEVSTATS,"1", NUMBER),
				new PropertyInfo(TRACE, FALSE_VALUE, BOOLEAN),
				new PropertyInfo(TRACEPATH, "trace.log", STRING),
				new PropertyInfo(TRACESIZE, "1000", NUMBER),
				new PropertyInfo(SPEC_c, FALSE_VALUE, BOOLEAN),
				new PropertyInfo(USB_SERIAL, FALSE_VALUE, BOOLEAN),
				new PropertyInfo(INTERRUT_MESSAGE, FALSE_VALUE, BOOLEAN)
			};
			// Forcing the flag lets Refresh pass its guard and load the file; Refresh then clears
			// it again.
			m_bDirty = true;
			Refresh();
		}

		internal virtual void Release()
		{
			// The count never goes below zero, and calling Release when it is already zero still
			// runs the teardown.
			if(m_iReferenceCount > 0)
			{
				m_iReferenceCount--;
			}

			if(m_iReferenceCount == 0)
			{
				try
				{
					m_objProperties.Clear();
					// Clearing the flag before teardown means unsaved changes are dropped, not
					// written.
					m_bDirty = false;
					FreeAll();
				}
				catch(SetupPOSException e)
				{
					Log.Warn(e.Message);
				}
				// Dropping the reference makes the next Instance build a new object and load the
				// file again.
				m_objSingleton = null;
			}
		}

		override internal void Refresh()
		{
			// Runs only while dirty, so after a change it discards the in-memory edits and
			// reloads; a failed load is logged and leaves the values empty.
			if(m_bDirty)
			{
				m_objProperties.Clear();
				m_bDirty = false;
				try
				{
					m_objProperties.Load(SETUPPOS_PROPS_LOCATION);
				}
				catch(Exception)
				{
					Log.Warn("could not access " + SETUPPOS_PROPS_LOCATION);
				}
			}
		}

		override internal void Save()
		{
			if(m_bDirty)
			{
				Localize objLocalize = Localize.Instance;
				try
				{
					m_objProperties.Save(SETUPPOS_PROPS_LOCATION, objLocalize.GetString("FileHeader") + objLocalize.GetString("Copyright"));
				}
				catch(SetupPOSException e)
				{
					Log.Error(e);
				}
				catch(Exception)
				{
					Log.Error("could not access " + SETUPPOS_PROPS_LOCATION);
				}
				finally
				{
					objLocalize.Release();
				}
				// The flag is cleared even when writing failed, so a second Save does not retry.
				m_bDirty = false;
			}
		}

		internal const string SMALLICON = "Config.SmallIcons";
		internal const string LOCALE = "Config.Locale";
		internal const string TOOLTEXT = "Config.ToolItemText";
		internal const string RESOURCE = "Location.SetupRES";
		internal const string SETUPXML = "Location.SetupXML";
		internal const string SETUPXMLCONFIG = "Stream.SetupXML";
		internal const string LOGNAME = "Log.FileName";
		internal const string LOGLEVEL = "Log.Level";
		internal const string LOGSIZE = "Log.Size";
		internal const string POSITIONTREE = "Position.Tree";
		internal const string POSITIONX = "Position.x";
		internal const string POSITIONY = "Position.y";

		internal const string SUPPORTED_DEV_T81 = "Supported.device.TM-T81";
		internal const string SUPPORTED_DEV_TMOLD = "Supported.device.TM-OLD";
		internal const string UNIT_PACKAGE_DEVICE_LIST = "UnitPackageDeviceList";
		/// <summary>
		/// These two names and the OPTION_* values have no entry in the defaults table, so
		/// GetDefault rejects them as keys.
		/// </summary>
		internal const string SUPPORTED_DEV_TMLD = "TM-LD";
		internal const string UNIT_PACKAGE_DEVICE_LIST_TMT20 = "TM-T20";
		internal const string SUPPORTED_DEV_T88III = "Supported.device.TM-T88III";

		internal const string DIALOGSIZEY = "Size.AddDialog.Y";
		internal const string DIALOGSIZEX = "Size.AddDialog.X";

		internal const string SIZEMINY = "Size.Height.Min";
		internal const string SIZEY = "Size.Height";
		internal const string SIZEMINX = "Size.Width.Min";
		internal const string SIZEX = "Size.Width";
		internal const string MAXIMIZED = "WindowState.Maximized";
		internal const string AUTOEXPAND = "View.AutoExpand";
		internal const string OPTION = "View.Option";
		internal const string STATUSBAR = "View.StatusBar";
		internal const string TOOLBAR = "View.ToolBar";
		/// <summary>
		/// Values for the View.Option key, whose default is DevCat.
		/// </summary>
		internal const string OPTION_DEV = "DevCat";
		internal const string OPTION_ALPHABETIC = "Alphabetic";
		internal const string OPTION_CONNECT = "Connection";
		internal const string TREE_MIN_WIDTH = "TreeMinWidth";
		internal const string DEVSTATS = "SupportStatistics";
		internal const string TRACE = "mivolix.tracing";
		internal const string TRACEPATH = "mivolix.trace.file";
		internal const string TRACESIZE = "mivolix.trace.max.size";
		internal const string SPEC_c = "Upos.Spec_c";
		internal const string USB_SERIAL = "Upos.USB_Serial";
		internal const string INTERRUT_MESSAGE = "InterruptMessage";

		private const string SETUPPOS_PROPS_LOCATION = "SetupPOS.properties";
		private static SetupPOSProps m_objSingleton = null;
	}
}
