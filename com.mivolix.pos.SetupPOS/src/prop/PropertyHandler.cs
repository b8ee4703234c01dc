/*
 * An abstract base for typed settings. Every key must appear in the m_aobjDefaults table a
 * subclass fills in, and each entry carries the default text and a bit mask of allowed types. Each
 * getter finds the entry through GetDefault and checks the type bit. It then reads the stored text
 * from m_objProperties and converts it, and if the stored text cannot be parsed or opened it logs
 * a warning and uses the default. Setters call the matching getter first, so they write and set
 * m_bDirty only on a real change. Streams and AssemblyHelper objects handed out are tracked until
 * Free or FreeAll, and images and icons are cached until FreeAll.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using com.mivolix.pos.SetupPOS.util;

namespace com.mivolix.pos.SetupPOS.prop
{
	abstract class PropertyHandler
	{
		// property type
		protected internal const int STRING     =  1;
		/// <summary>
		/// Each type is a separate bit, so one PropertyInfo.Type can combine several and every
		/// check tests it with a bitwise AND.
		/// </summary>
		protected internal const int FILE       =  2;
		protected internal const int ASSEMBLY   =  4;
		protected internal const int IMAGE      =  8;
		protected internal const int NUMBER     = 16;
		protected internal const int BOOLEAN    = 32;

		/// <summary>
		/// UNCATEGORIZED is the STRING bit itself, so it passes exactly the STRING checks.
		/// </summary>
		internal class PropertyType
		{
			// display texts are plain strings
			internal const int UNCATEGORIZED = STRING;
		}

		// boolean constants
		protected internal const string TRUE_VALUE = "true";
		protected internal const string FALSE_VALUE = "false";

		abstract internal void Refresh();
		abstract internal void Save();

		/// <summary>
		/// Becomes true when any setter changes a stored value; only subclass code clears it again.
		/// </summary>
		virtual internal bool Dirty
		{
			get
			{
				return m_bDirty;
			}
		}

		virtual internal string GetString(string strKey)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			// GetDefault has already thrown for an unknown key or a zero reference count before
			// this type test runs.
			if((objPropertyInfo.Type & STRING) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not a STRING");
			}

			// The table default is passed as the second index argument together with the key.
			return m_objProperties[strKey, objPropertyInfo.Value];
		}

		virtual internal void SetString(string strKey, string strValue)
		{
			// Going through GetString reuses its key and type checks, and writing an equal value
			// leaves m_bDirty untouched.
			if(!GetString(strKey).Equals(strValue))
			{
				m_objProperties[strKey] = strValue;
				m_bDirty = true;
			}
		}
		virtual internal long GetLong(string strKey)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			if((objPropertyInfo.Type & NUMBER) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not a NUMBER");
			}

			long lValue = 0;
			try
			{
				// Only FormatException falls back to the default, so with stored text "abc" and
				// default "300" the result is 300; an out-of-range number raises
				// OverflowException, which passes through.
				lValue = Int64.Parse(m_objProperties[strKey, objPropertyInfo.Value]);
			}
			catch(FormatException)
			{
				Log.Warn(GetType().FullName + "." + strKey + " not NUMBER");
				try
				{
					lValue = Int64.Parse(objPropertyInfo.Value);
				}
				catch(FormatException)
				{
					throw new SetupPOSException("Key '" + strKey + "' default value invalid");
				}
			}

			return lValue;
		}

		virtual internal void SetLong(string strKey, long lValue)
		{
			if(GetLong(strKey) != lValue)
			{
				// Stored as decimal text so GetLong and GetInt can parse it back.
				m_objProperties[strKey] = Convert.ToString(lValue);
				m_bDirty = true;
			}
		}

		virtual internal int GetInt(string strKey)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			if((objPropertyInfo.Type & NUMBER) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not a NUMBER");
			}

			int iValue = 0;
			try
			{
				// Same fallback as GetLong, but Int32.Parse also raises OverflowException for text
				// beyond the int range, and that is not caught.
				iValue = Int32.Parse(m_objProperties[strKey, objPropertyInfo.Value]);
			}
			catch(FormatException)
			{
				Log.Warn(GetType().FullName + "." + strKey + " not NUMBER");
				try
				{
					iValue = Int32.Parse(objPropertyInfo.Value);
				}
				catch(FormatException)
				{
					throw new SetupPOSException("Key '" + strKey + "' default value invalid");
				}
			}

			return iValue;
		}

		virtual internal void SetInt(string strKey, int iValue)
		{
			if(GetInt(strKey) != iValue)
			{
				m_objProperties[strKey] = Convert.ToString(iValue);
				m_bDirty = true;
			}
		}

		virtual internal bool GetBoolean(string strKey)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			if((objPropertyInfo.Type & BOOLEAN) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not a BOOLEAN");
			}

			bool bValue = true;
			string strValue = m_objProperties[strKey, objPropertyInfo.Value];
			// Stored text must be exactly "true" or "false", so "True" falls to the default with a
			// warning; the default is lower-cased before the same comparison.
			if(TRUE_VALUE.Equals(strValue))
			{
				bValue = true;
			}
			else if(FALSE_VALUE.Equals(strValue))
			{
				bValue = false;
			}
			else
			{
				Log.Warn(GetType().FullName + "." + strKey + " not BOOLEAN");
				strValue = objPropertyInfo.Value;
				if(TRUE_VALUE.Equals(strValue.ToLower()))
				{
					bValue = true;
				}
				else if(FALSE_VALUE.Equals(strValue.ToLower()))
				{
					bValue = false;
				}
				else
				{
					throw new SetupPOSException("Key '" + strKey + "' default value invalid");
				}
			}

			return bValue;
		}

		virtual internal void SetBoolean(string strKey, bool bValue)
		{
			if(GetBoolean(strKey) != bValue)
			{
				m_objProperties[strKey] = bValue ? TRUE_VALUE : FALSE_VALUE;
				m_bDirty = true;
			}
		}

		virtual internal Stream GetInputStream(string strKey)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			if((objPropertyInfo.Type & FILE) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not a FILE");
			}

			Stream objInputStream = null;
			try
			{
				// Opens the stored path read-only; only FileNotFoundException retries with the
				// default path, while other IO errors such as a missing directory propagate.
				objInputStream = new System.IO.FileStream(m_objProperties[strKey, objPropertyInfo.Value], FileMode.Open, FileAccess.Read);
			}
			catch(FileNotFoundException)
			{
				Log.Warn(GetType().FullName + "." + strKey + " not existing FILE");
				try
				{
					objInputStream = new FileStream(objPropertyInfo.Value, FileMode.Open, FileAccess.Read);
				}
				catch(FileNotFoundException)
				{
					throw new SetupPOSException("Key '" + strKey + "' default value invalid");
				}
			}

			// Tracked so Free or FreeAll can close it later; the caller should hand it back
			// through Free.
			m_objInstances.Add(objInputStream);
			return objInputStream;
		}

		virtual internal Stream GetOutputStream(string strKey)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			if((objPropertyInfo.Type & FILE) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not a FILE");
			}

			Stream objOutputStream = null;
			try
			{
				// FileMode.Create creates the file or truncates an existing one.
				objOutputStream = new FileStream(m_objProperties[strKey, objPropertyInfo.Value], FileMode.Create, FileAccess.Write);
			}
			catch(FileNotFoundException)
			{
				Log.Warn(GetType().FullName + "." + strKey + " not existing FILE");
				try
				{
					objOutputStream = new FileStream(objPropertyInfo.Value, FileMode.Create, FileAccess.Write);
				}
				catch(FileNotFoundException)
				{
					throw new SetupPOSException("Key '" + strKey + "' default value invalid");
				}
			}

			m_objInstances.Add(objOutputStream);
			return objOutputStream;
		}

		virtual internal void SetFile(string strKey, System.IO.FileInfo objValue)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			if((objPropertyInfo.Type & FILE) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not a FILE");
			}

			string strValuePath = objValue.FullName;
			// Paths are compared in full form, so a relative stored value and an absolute argument
			// for the same file count as equal and nothing is written.
			if(!new System.IO.FileInfo(m_objProperties[strKey, objPropertyInfo.Value]).FullName.Equals(strValuePath))
			{
				if(objValue.Exists)
				{
					string currentDir = "";
					currentDir = System.Environment.CurrentDirectory;
					// A plain string-prefix test: with current directory C:\app and file
					// C:\app\cfg\a.xml, the stored value becomes "cfg\a.xml" once the leading
					// separator is removed.
					if(strValuePath.StartsWith(currentDir))
					{
						strValuePath = strValuePath.Substring(currentDir.Length);
						char pathsep = '\\';
						pathsep = Path.DirectorySeparatorChar;
						if(strValuePath[0] == pathsep)
						{
							strValuePath = strValuePath.Substring(1);
						}
					}
					m_objProperties[strKey] = strValuePath;
					m_bDirty = true;
				}
				else
				{
					// A missing file is only logged; the stored value and m_bDirty stay unchanged.
					Log.Error("file " + objValue.FullName + " does not exist property " + strKey + " not saved");
				}
			}
		}

		virtual internal Image GetImage(string strKey)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			if((objPropertyInfo.Type & IMAGE) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not an IMAGE");
			}

			// The cache key and the assembly entry name are both the default value, so the stored
			// property text plays no part in which image is loaded.
			if(m_objImageHash.ContainsKey(objPropertyInfo.Value))
			{
				return (Image)m_objImageHash[objPropertyInfo.Value];
			}

			// A subclass must assign m_objAssemblyHelper before images or icons can be loaded.
			if(m_objAssemblyHelper == null)
			{
				throw new SetupPOSException("Assembly undefined cannot get IMAGE");
			}

			Image objImage = null;
			try
			{
				objImage = Image.FromStream(m_objAssemblyHelper.GetEntryInputStream(objPropertyInfo.Value), true);
			}
			catch(Exception)
			{
				throw new SetupPOSException("Key '" + strKey + "' default value invalid");
			}

			m_objImageHash.Add(objPropertyInfo.Value, objImage);
			return objImage;
		}

		virtual internal Icon GetIcon(string strKey)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			if((objPropertyInfo.Type & IMAGE) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not an IMAGE");
			}

			// GetImage and GetIcon share one cache keyed by entry name, so the cast assumes the
			// entry was first loaded through this same method.
			if(m_objImageHash.ContainsKey(objPropertyInfo.Value))
			{
				return (Icon)m_objImageHash[objPropertyInfo.Value];
			}

			if(m_objAssemblyHelper == null)
			{
				throw new SetupPOSException("Assembly undefined cannot get IMAGE");
			}

			Icon objIcon = null;
			try
			{
				objIcon = new Icon(m_objAssemblyHelper.GetEntryInputStream(objPropertyInfo.Value));
			}
			catch(Exception e)
			{
				// The original exception is logged at debug level before it is replaced by a
				// SetupPOSException.
				Log.Debug(e);
				throw new SetupPOSException("Key '" + strKey + "' default value invalid");
			}

			m_objImageHash.Add(objPropertyInfo.Value, objIcon);
			return objIcon;
		}

		virtual internal AssemblyHelper GetAssemblyHelper(string strKey)
		{
			PropertyInfo objPropertyInfo = GetDefault(strKey);

			if((objPropertyInfo.Type & ASSEMBLY) == 0)
			{
				throw new SetupPOSException("Key '" + strKey + "' is not an Assembly");
			}

			AssemblyHelper objAssemblyHelper = null;
			try
			{
				// load any driver configuration file that has to be added (sp2/tm-t88iii)
				string[] lstAssemblyFiles = null;
				try
				{
					// Only the Location.SetupXML key with a .dll value looks for extra assemblies:
					// "X.dll" becomes the pattern "X_*.dll" in the current directory.
					if (strKey.Equals("Location.SetupXML"))
					{
						string fileString = m_objProperties[strKey, objPropertyInfo.Value];
						if (fileString.EndsWith(".dll")) 
						{
							string fileStringWildCard = fileString.Replace(".dll", "_*.dll");
							lstAssemblyFiles = System.IO.Directory.GetFiles(@".\", fileStringWildCard);

							System.Collections.ArrayList matchingFiles = new System.Collections.ArrayList();
							if (lstAssemblyFiles != null && lstAssemblyFiles.Length > 0)
							{
								// find out what packages to check out...

								string matchAgainst = this.GetString(SetupPOSProps.UNIT_PACKAGE_DEVICE_LIST);
								// An empty device list (the table default is "") skips filtering,
								// so every wildcard match is kept.
								if (matchAgainst != null && matchAgainst.Length > 0)
								{
									for (int i = 0; i < lstAssemblyFiles.Length; i++)
									{
										// The package name lies between the first "_" and ".dll":
										// ".\X_sp2.dll" yields "sp2;", which matches a list such
										// as "sp2;tm88;" by substring.
										int startPackageName = lstAssemblyFiles[i].IndexOf("_");
										int endPackageName      = lstAssemblyFiles[i].IndexOf(".dll");
										if (startPackageName > 0 && endPackageName > startPackageName)
										{
											string packageName = lstAssemblyFiles[i].Substring(startPackageName + 1, endPackageName - startPackageName - 1) + ";";
											if (matchAgainst.IndexOf(packageName) >= 0)
											{
												// match
												matchingFiles.Add(lstAssemblyFiles[i]);
											}
										}
									}
									lstAssemblyFiles = (string[])matchingFiles.ToArray(typeof(string));
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					// Discovery errors are only logged; loading goes on with the single assembly.
					Log.Warn("File IO error" + e.Message);
				}

				// When extra assemblies were found they are passed with the main one; otherwise
				// only the main one is loaded.
				if (lstAssemblyFiles != null && lstAssemblyFiles.Length > 0)
				{
					objAssemblyHelper = new AssemblyHelper(m_objProperties[strKey, objPropertyInfo.Value], lstAssemblyFiles);
				}
				else
				{
					objAssemblyHelper = new AssemblyHelper(m_objProperties[strKey, objPropertyInfo.Value]);
				}

			}
			catch(SetupPOSException)
			{
				Log.Warn(GetType().FullName + "." + strKey + " not existing assembly");
				try
				{
					objAssemblyHelper = new AssemblyHelper(objPropertyInfo.Value);
				}
				catch(SetupPOSException)
				{
					throw new SetupPOSException("Key '" + strKey + "' default value invalid");
				}
			}

			// Tracked like streams; Free(AssemblyHelper) only removes it from the list.
			m_objInstances.Add(objAssemblyHelper);
			return objAssemblyHelper;
		}

		/// <summary>
		/// Only streams handed out by this object are closed; a stream that is unknown or already
		/// freed is only logged.
		/// </summary>
		virtual internal void Free(Stream objStream)
		{
			if(m_objInstances.Contains(objStream))
			{
				// Removal comes before Close, so the stream leaves the list even if Close throws,
				// and FreeAll's loop still shrinks.
				m_objInstances.Remove(objStream);
				try
				{
					objStream.Close();
				}
				catch(IOException e)
				{
					throw new SetupPOSException(e.Message);
				}
			}
			else
			{
				Log.Error("InputStream previously freed or not opened by " + GetType().FullName);
			}
		}

		virtual internal void Free(AssemblyHelper objAssemblyHelper)
		{
			if(m_objInstances.Contains(objAssemblyHelper))
			{
				m_objInstances.Remove(objAssemblyHelper);
			}
			else
			{
				Log.Error("AssemblyHelper previously freed or not opened by " + GetType().FullName);
			}
		}

		/// <summary>
		/// Each pass handles element 0, and every branch removes it, so the loop ends; close errors
		/// are joined with ", " and thrown only after the images are disposed.
		/// </summary>
		virtual protected internal void FreeAll()
		{
			System.Text.StringBuilder strbExceptions = new System.Text.StringBuilder("");

			while(m_objInstances.Count != 0)
			{
				try
				{
					object objInstance = m_objInstances[0];
					if(objInstance is Stream)
					{
						Free((Stream)objInstance);
					}
					else if(objInstance is AssemblyHelper)
					{
						Free((AssemblyHelper)objInstance);
					}
					else
					{
						Log.Warn(objInstance.GetType().FullName + " unknown type opened by " + GetType().FullName);
						m_objInstances.Remove(objInstance);
					}
				}
				catch(SetupPOSException e)
				{
					if(strbExceptions.Length > 0)
					{
						strbExceptions.Append(", ");
					}
					strbExceptions.Append(e.Message);
				}
			}

			System.Collections.IEnumerator objEnumerator = m_objImageHash.Values.GetEnumerator();
			while(objEnumerator.MoveNext())
			{
				object objDisposable = objEnumerator.Current;
				if(objDisposable is Image)
				{
					((Image)objDisposable).Dispose();
				}
				else if(objDisposable is Icon)
				{
					((Icon)objDisposable).Dispose();
				}
				else
				{
					Log.Warn("Unsupported Image type." + objDisposable.GetType().Name);
				}
			}

			// Clearing after disposal makes later GetImage or GetIcon calls reload fresh objects.
			m_objImageHash.Clear();

			if(strbExceptions.Length > 0)
			{
				throw new SetupPOSException(strbExceptions.ToString());
			}
		}

		/// <summary>
		/// A linear scan with case-sensitive key comparison; until a subclass raises
		/// m_iReferenceCount above zero, every typed getter and setter fails here.
		/// </summary>
		virtual protected internal PropertyInfo GetDefault(string strKey)
		{
			if(m_iReferenceCount == 0)
			{
				throw new SetupPOSException("Reference Count = 0 get new Instance");
			}

			int iIndex = 0;
			while(!m_aobjDefaults[iIndex].Key.Equals(strKey))
			{
				iIndex++;
				if(iIndex == m_aobjDefaults.Length)
				{
					throw new SetupPOSException("Key '" + strKey + "' not found in properties");
				}
			}

			return m_aobjDefaults[iIndex];
		}

		/// <summary>
		/// An immutable triple of key, default text and allowed-type mask.
		/// </summary>
		protected internal class PropertyInfo
		{
			virtual protected internal string Key
			{
				get
				{
					return m_strKey;
				}
			}
			virtual protected internal string Value
			{
				get
				{
					return m_strValue;
				}
			}
			virtual protected internal int Type
			{
				get
				{
					return m_iType;
				}
			}
			protected internal PropertyInfo(string strKey, string strValue, int iType)
			{
				m_strKey = strKey;
				m_strValue = strValue;
				m_iType = iType;
			}

			private string m_strKey;
			private string m_strValue;
			private int m_iType;
		}

		protected internal Properties m_objProperties = new Properties();
		/// <summary>
		/// Streams and AssemblyHelper objects handed out and not yet freed.
		/// </summary>
		protected internal ArrayList m_objInstances = new ArrayList();
		/// <summary>
		/// Image or Icon objects keyed by assembly entry name, disposed in FreeAll.
		/// </summary>
		protected internal Hashtable m_objImageHash = new Hashtable();
		protected internal PropertyInfo[] m_aobjDefaults;
		/// <summary>
		/// Must be above zero for GetDefault to answer.
		/// </summary>
		protected internal int m_iReferenceCount = 0;
		protected internal bool m_bDirty = false;
		/// <summary>
		/// Source assembly for GetImage and GetIcon; it stays null unless a subclass sets it.
		/// </summary>
		protected internal AssemblyHelper m_objAssemblyHelper = null;
	}
}
