using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io.files;
using MarkerContentStruct = jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers.MarkerContentStruct;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io
{
    
    /// <summary>
    /// The class that manage marker file access </summary>
	public class MarkerIO
	{
		
		protected MarkerFile m_objMarkerFile;
		
		protected string m_strMarkerFilePath;
		
		protected Hashtable m_htAllMarkers;

		//Used to verify proper order of entry:
		protected MarkerContentStruct m_lastContentStruct;
		
		protected AccessToEJService m_EJService;
		
		protected string m_strDirectory;
		protected string m_strLogicalName;
		protected string m_strDeviceName;
		protected string m_strPortName;
		
		protected bool IsLoaded;
		
		/// <summary>
		/// The trailing backslash added here lets file names be built by plain concatenation.
		/// </summary>
		public MarkerIO(AccessToEJService EJservice)
		{
			m_EJService = EJservice;
			EJservice.GetHeaderVeriSpecifics(out m_strLogicalName, out m_strDeviceName, out m_strPortName, out m_strDirectory);
			m_strDirectory += (m_strDirectory.EndsWith("\\"))? "":"\\";
		}

        //Method called if Close is missed by app

        public virtual void UnLoadMarkerContents()
		{
			// Closes the file and then deletes it, and also drops all in-memory markers, so a
			// later load starts from an empty marker set.
			CloseCurrentFile();
			if (m_objMarkerFile != null)
			{
				m_objMarkerFile.Delete();
			}
			if (m_htAllMarkers != null)
			{
				m_htAllMarkers.Clear();
			}
			
			m_lastContentStruct = null;
			
			IsLoaded = false;
		}
		
		public virtual bool GetIsLoaded()
		{
			return IsLoaded;
		}
		
		/// <summary>
		/// Loading twice without unloading is refused, so markers already in memory are never
		/// merged with a second read.
		/// </summary>
		public virtual void LoadMarkerContents()
		{
			if (IsLoaded)
			{
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_NOT_READ_EJ, "The Marker contents are already loaded");
			}
			
			Reset();
			m_objMarkerFile = new MarkerFile(m_strLogicalName, m_strDeviceName, m_strPortName, m_strDirectory, m_EJService.GetMaxMarkerFileSize());
			bool fileExists = m_objMarkerFile.InitializeInstance();
			m_strMarkerFilePath = m_objMarkerFile.GetFullPath();
			
			Hashtable tempTable = new Hashtable();
			//Load existing markers into memory:
			if (fileExists)
			{
				m_objMarkerFile.Open(m_strMarkerFilePath);
				MarkerContentStruct markercontentstruct = null;
				
				// Reading starts just past the header; records are read until ReadContent returns
				// null.
				m_objMarkerFile.SetAbsolutePosition(m_objMarkerFile.GetHeaderSize());
				m_objMarkerFile.GetFileSize();
				while (true)
				{
					markercontentstruct = m_objMarkerFile.ReadContent();
					if (markercontentstruct == null)
					{
						break;
					}
					// Hashtable.Add throws if the file holds the same marker name twice, and the
					// load then fails before IsLoaded is set.
					tempTable.Add(markercontentstruct.GetMarkerName(), markercontentstruct);
					//Last struct that was written and stored in memory, assumes its last one in file:
					m_lastContentStruct = markercontentstruct;
				}
			}
			else
			{
				try
				{
					m_objMarkerFile.Create(m_strMarkerFilePath);
				}
				catch (System.Exception)
				{
					if (System.IO.File.Exists(m_strMarkerFilePath))
					{
						System.IO.File.Delete(m_strMarkerFilePath);
					}
					throw;
				}
			}

			// The table is published only after a full read, so a failed load leaves the earlier
			// table in place.
			m_htAllMarkers = tempTable;
			IsLoaded = true;
		}

		
		/// <summary>
		/// Checks run before the write, so a marker that is rejected leaves the file and the table
		/// unchanged.
		/// </summary>
		public virtual void AddMarkerContent(string markerString, int logNumber, long markerposition)
		{
			//Check if this marker already exists:
			if (m_htAllMarkers.ContainsKey(markerString))
			{
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_MARKER_ALREADY_EXIST, "One of the Marker Strings already exists");
			}
			//Check for chronological order of entry:
			if (m_lastContentStruct != null)
			{
				// Entries must not go backwards: a lower log number fails, and an equal log number
				// with a lower position fails. Equal log number and equal position is allowed.
				if (logNumber < m_lastContentStruct.GetLogNumber())
				{
					throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_INVALID_LOG_POS, "Illegal Log Number and/or position");
				}
					else if (logNumber == m_lastContentStruct.GetLogNumber() && markerposition < m_lastContentStruct.GetMarkerPosition())
					{
						throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_INVALID_LOG_POS, "Illegal Log Number and/or position");
					}
			}
			
			MarkerContentStruct contentStruct = new MarkerContentStruct();
			contentStruct.SetMarkerName(markerString);
			contentStruct.SetLogNumber(logNumber);
			contentStruct.SetMarkerPosition(markerposition);

			if (m_objMarkerFile == null)
			{
				throw new EJException(1, "File name not found");
			}
			m_strMarkerFilePath = m_objMarkerFile.GetFullPath();
			m_objMarkerFile.Open(m_strMarkerFilePath);
			// New records are always appended at the end, which keeps file order equal to entry
			// order.
			m_objMarkerFile.SetAbsolutePosition(m_objMarkerFile.GetFileSize());
			m_objMarkerFile.WriteContent(contentStruct);
			// The in-memory table and the last marker change only after WriteContent returns
			// without throwing.
			m_htAllMarkers.Add(contentStruct.GetMarkerName(), contentStruct);
			m_lastContentStruct = contentStruct;
		}
		
		public virtual bool CheckMarkerOrder(string Marker1, string Marker2)
		{
			//Return false if either Marker is empty string, signals to play from the beggining or to the end respectively:
			if ((Marker1 == "") || (Marker2 == ""))
			{
				return false;
			}
			
			if (Marker1.Equals(Marker2))
			{
				throw new EJException(10, "The two markers have identical text");
			}
			
			// Both markers are expected to be present already; a missing name yields null and the
			// call below fails.
			MarkerContentStruct contentStruct1 = (MarkerContentStruct) m_htAllMarkers[Marker1];
			MarkerContentStruct contentStruct2 = (MarkerContentStruct) m_htAllMarkers[Marker2];
			
			#region checking the chronological order
			
			if (contentStruct2.GetLogNumber() < contentStruct1.GetLogNumber())
			{
				throw new EJException(10, "File Markers are not in the correct order");
			}
			else if (contentStruct2.GetLogNumber() == contentStruct1.GetLogNumber() && contentStruct2.GetMarkerPosition() < contentStruct1.GetMarkerPosition())
				{
					throw new EJException(10, "File Markers are not in the correct order");
				}
				else if (contentStruct2.GetLogNumber() == contentStruct1.GetLogNumber() && contentStruct2.GetMarkerPosition() == contentStruct1.GetMarkerPosition())
				{
					// True only when both markers point at the same log number and position;
					// markers in proper order return false.
					return true;
				}
			return false;

			#endregion
		}
		
		public virtual void CheckMarker(string Marker, bool ExistingMarker)
		{
			if (Marker == null || Marker == "")
			{
				throw new EJException(15, "One of the Markers contains empty string");
			}
			if (Marker.Length > 512)
			{
				//Marker too long:
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_INVALID_LENGTH, "Illegal length of the characters are used");
			}
			// Rejects control characters U+0000 to U+001F, U+007F and the colon.
			Regex regex = new Regex("[\u0000-\u001F:\u007F]");
			Match match = regex.Match(Marker);
			if (match.Length > 0)
			{
				//Illegal Characters:
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_ILLEGAL_CHARACTER, "Illegal characters are used for Marker");
			}
			if (ExistingMarker && (!m_htAllMarkers.ContainsKey(Marker)))
			{
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_MARKER_DOES_NOT_EXIST, "One of the Marker Strings does not exist");
			}
			if ((!ExistingMarker) && m_htAllMarkers.ContainsKey(Marker))
			{
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_MARKER_ALREADY_EXIST, "One of the Marker Strings already exists");
			}
			
			if (ExistingMarker)
			{
				//Get the file name which contains this marker based upon where this marker is supposed to be found:
				MarkerContentStruct contentstruct = (MarkerContentStruct) m_htAllMarkers[Marker];
				// The EJ file name follows the pattern directory + device_logical_N.ejl; for
				// example, log 7 gives "...\Dev_Log_7.ejl".
				string basicEJName = m_strDirectory + m_strDeviceName + "_" + m_strLogicalName + "_";
				if (!File.Exists(basicEJName + contentstruct.GetLogNumber().ToString() + ".ejl"))
				{
					//Actual EJ file does not exist
					throw new EJException(16, "File name not found");
				}
			}
		}
		
		/// <summary>
		/// Returns normally only when both the .ejm file and the .ejl file for the log number
		/// exist; otherwise code 16 is thrown.
		/// </summary>
		public virtual void FileExists(int logNumber)
		{
			//Get the file name which contains this marker based upon where this marker is supposed to be found:
			string basicEJName = m_strDirectory + m_strDeviceName + "_" + m_strLogicalName;
			//Check if master marker file exists:
			if (File.Exists(basicEJName + ".ejm"))
			{
				//Check if individual transaction files exist:
				if (File.Exists(basicEJName + "_" + logNumber + ".ejl"))
				{
					//Everything exists, no need to throw exceptions
					return ;
				}
			}
			
			//Cannot open file as something is missing:
			throw new EJException(16, "File name not found");
		}
		
		/// <summary>
		/// Get MarkerContentStruct of the specified marker text
		/// </summary>
		/// <param name="markerText">The marker text</param>
		/// <returns>The MarkerContentStruct</returns>
		public virtual MarkerContentStruct GetMarkerContentStruct(string markerText)
		{
			// A null name returns null, while an empty name throws in CheckMarker.
			if (markerText == null)
			{
				return null;
			}
			
			//Check if marker exists:
			CheckMarker(markerText, true);
			
			return (MarkerContentStruct) m_htAllMarkers[markerText];
		}
		
		
		/// <summary>
		/// This function resets the marker file instance.
		/// </summary>
		protected virtual void Reset()
		{
			// Only closes the file; the reference is kept so AddMarkerContent can reopen it.
			if (m_objMarkerFile != null)
			{
				m_objMarkerFile.Close();
			}
		}
		
		public virtual void CloseCurrentFile()
		{
			Reset();
		}
	}
}
