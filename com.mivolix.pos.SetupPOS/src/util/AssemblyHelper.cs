using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace com.mivolix.pos.SetupPOS.util
{
	/// <summary>
	/// Reads the resources embedded in a resource assembly (and in its package assemblies).
	/// </summary>
	internal class AssemblyHelper
	{
		private ArrayList m_listAssemblies = new ArrayList();

		internal AssemblyHelper(string strFileName) : this(strFileName, new string[0])
		{
		}

		internal AssemblyHelper(string strFileName, string[] astrExtraFiles)
		{
			m_listAssemblies.Add(LoadAssembly(strFileName));
			foreach (string strFile in astrExtraFiles)
			{
				m_listAssemblies.Add(LoadAssembly(strFile));
			}
		}

		private static Assembly LoadAssembly(string strFileName)
		{
			try
			{
				return Assembly.LoadFrom(Path.GetFullPath(strFileName));
			}
			catch (Exception e)
			{
				throw new SetupPOSException("Cannot load " + strFileName + ": " + e.Message);
			}
		}

		/// <summary>
		/// The stream of the named resource, or null when no assembly holds it.
		/// </summary>
		internal Stream GetEntryInputStream(string strName)
		{
			foreach (Assembly objAssembly in m_listAssemblies)
			{
				Stream objStream = objAssembly.GetManifestResourceStream(strName);
				if (objStream != null)
				{
					return objStream;
				}
			}
			return null;
		}

		internal string[] Entries()
		{
			ArrayList listNames = new ArrayList();
			foreach (Assembly objAssembly in m_listAssemblies)
			{
				listNames.AddRange(objAssembly.GetManifestResourceNames());
			}
			return (string[])listNames.ToArray(typeof(string));
		}

		internal string Title
		{
			get
			{
				Assembly objAssembly = (Assembly)m_listAssemblies[0];
				object[] aobjTitles = objAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				string strTitle = aobjTitles.Length > 0 ? ((AssemblyTitleAttribute)aobjTitles[0]).Title : objAssembly.GetName().Name;
				return strTitle + " " + objAssembly.GetName().Version;
			}
		}
	}
}
