// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/io/MarkerIO.cs).
using System;
using System.IO;
using System.Collections;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io.files;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io 
{
    /// <summary>
    /// MarkerIO controls the markerfile
    /// </summary>
	public class MarkerIO
	{
        /// <summary>
        /// Set only by LoadMarkerContents; null until then, and kept after UnLoadMarkerContents
        /// deletes the file.
        /// </summary>
        protected MarkerFile m_objMarkerFile;
        protected String m_strMarkerFilePath;
        /// <summary>
        /// Most recently read or added marker; AddMarkerContent uses it to refuse a log number or
        /// position that goes backwards.
        /// </summary>
        protected MarkerContentStruct m_lastContentStruct;
        protected AccessToEJService m_EJService;
        /// <summary>
        /// Marker name to MarkerContentStruct; keys are unique because Hashtable.Add throws on a
        /// duplicate name.
        /// </summary>
        protected Hashtable m_htAllMarkers;
        protected String m_strDirectory;
        protected String m_strLogicalName;
        protected String m_strDeviceName;
        protected String m_strPortName;
        protected bool IsLoaded;
        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="EJservice"></param>
		public MarkerIO(AccessToEJService EJservice)
		{
			this.m_EJService = EJservice;
			// Directory, device and logical names here build every marker and log file path
			// checked below.
			EJservice.GetHeaderVeriSpecifics(out m_strLogicalName,out m_strDeviceName,out m_strPortName,
				out m_strDirectory);   
            // append file seperator if not present
			m_strDirectory += (m_strDirectory.EndsWith("\\")?"":"\\");
		}
        /// <summary>
        /// Reset the contents of the marker file
        /// and delete the marker file
        /// </summary>
		public virtual void UnLoadMarkerContents()
		{
			// The file is closed before Delete so that the handle is released first.
			this.CloseCurrentFile();
			if (this.m_objMarkerFile !=null)
			{
				this.m_objMarkerFile.Delete();
			}
			if (this.m_htAllMarkers !=null)
			{
				this.m_htAllMarkers.Clear();
			}
			// Clearing the last marker lets the next load or add start without an ordering
			// constraint.
			this.m_lastContentStruct=null;
			IsLoaded=false;
		}
        /// <summary>
        /// Indicates if marker contents are loaded into memory
        /// </summary>
        /// <returns></returns>
		public virtual bool GetIsLoaded() 
		{
			return this.IsLoaded;
		}
        /// <summary>
        /// Load Marker contents into memory. This includes creating
        /// the marker file if it doesnt exist. All existing markers
        /// are created into the memory
        /// </summary>
		public virtual void LoadMarkerContents()
		{
			//marker information is updated only once
			if (this.IsLoaded) 
				throw new EJException(19,"The Marker contents are already loaded");
			// Closes any handle from an earlier file object before it is replaced.
			Reset();
			this.m_objMarkerFile=new MarkerFile(m_strLogicalName,m_strDeviceName,m_strPortName,
				m_strDirectory,
				m_EJService.GetMaxMarkerFileSize());
			// True when the marker file is already on disk; false means it must be created.
			bool bMarkerFilePresent=m_objMarkerFile.InitializeInstance();
			this.m_strMarkerFilePath=m_objMarkerFile.GetFullPath();
			Hashtable htLoadedMarkers=new Hashtable();
			if (bMarkerFilePresent)
			{
				m_objMarkerFile.Open(this.m_strMarkerFilePath);
				MarkerContentStruct objContentStruct=null;
				// Reading starts past the text header, so only "name:log:position" entries reach
				// ReadContent.
				this.m_objMarkerFile.SetAbsolutePosition(this.m_objMarkerFile.GetHeaderSize());
				this.m_objMarkerFile.GetFileSize();
				while(true)
				{
					// ReadContent returns null at the end of the file, which is the only way out
					// of this loop.
					objContentStruct=this.m_objMarkerFile.ReadContent();
					if (objContentStruct==null) 
						break;
					// A duplicate name in the file makes Add throw, so loading stops and IsLoaded
					// stays false.
					htLoadedMarkers.Add(objContentStruct.GetMarkerName(),objContentStruct);
					this.m_lastContentStruct=objContentStruct;
				}//eofor
			}//if file is already present
			else
			{
				try 
				{
					// If Create fails partway, the half-written file is removed so the next load
					// does not see it as present.
					m_objMarkerFile.Create(m_strMarkerFilePath);
				}
				catch (Exception) 
				{
					if (System.IO.File.Exists(m_strMarkerFilePath)) 
							System.IO.File.Delete(m_strMarkerFilePath);
					throw;
				}
			}// eof else
			// The table is swapped in only after a full read, so a failed load leaves the previous
			// table in place.
			this.m_htAllMarkers=htLoadedMarkers;
			IsLoaded=true;
		}
        /// <summary>
        /// Add the given marker text to all the existing markers in the memory
        /// forst we add to the memory list and then append it to marker file
        /// </summary>
        /// <param name="markerString"></param>
        /// <param name="logNumber"></param>
        /// <param name="markerposition"></param>
		public virtual void AddMarkerContent(String markerString,int logNumber,long markerposition)
		{
			// Uniqueness is checked before any write so that the file and the table stay in step.
			if (this.m_htAllMarkers.ContainsKey(markerString)) 
				throw new EJException(14,"One of the Marker Strings already exists");
			
			if (this.m_lastContentStruct!=null)
			{
				// Markers must be in non-decreasing (log number, position) order; for example
				// after (3, 500), (3, 400) and (2, 900) are refused but (3, 500) is accepted.
				if (logNumber<this.m_lastContentStruct.GetLogNumber())
					throw new EJException(23,"Illegal Log Number and/or position");
				if (logNumber==this.m_lastContentStruct.GetLogNumber())
				{
					if (markerposition< this.m_lastContentStruct.GetMarkerPosition())
						throw new EJException(23,"Illegal Log Number and/or position");
				}
			}
			MarkerContentStruct objMarkerContent=new MarkerContentStruct();
			objMarkerContent.SetMarkerName(markerString);
			objMarkerContent.SetLogNumber(logNumber);
			objMarkerContent.SetMarkerPosition(markerposition);
			if 	(this.m_objMarkerFile==null)//just a check - should never hit this line
				throw new EJException(1,"File name not found");
			this.m_strMarkerFilePath=m_objMarkerFile.GetFullPath();
			this.m_objMarkerFile.Open(this.m_strMarkerFilePath);
			// Seeks to the end so the new entry is appended and existing entries are kept.
			this.m_objMarkerFile.SetAbsolutePosition(this.m_objMarkerFile.GetFileSize());
			this.m_objMarkerFile.WriteContent(objMarkerContent);
			// The table is updated only after WriteContent returns, so a failed write adds nothing
			// in memory.
			this.m_htAllMarkers.Add(objMarkerContent.GetMarkerName(),objMarkerContent);
			this.m_lastContentStruct=objMarkerContent;
		}
        /// <summary>
        /// Check if the order of the two markers are correct
        /// </summary>
        /// <param name="Marker1"></param>
        /// <param name="Marker2"></param>
        /// <returns></returns>
		public virtual bool CheckMarkerOrder(String Marker1,String Marker2)
		{
			// An empty name yields false and not an exception; null is not handled here and throws
			// at Equals.
			if (Marker1=="" || Marker2=="") 
						return false;
			if (Marker1.Equals(Marker2)) 
				throw new EJException(10,"The two markers have identical text");
			
			// Both names are expected to exist already, for example from CheckMarker with
			// ExistingMarker true; otherwise the lookup is null and the next line throws.
			MarkerContentStruct objFirstStruct=(MarkerContentStruct)this.m_htAllMarkers[Marker1];
			MarkerContentStruct objSecondStruct=(MarkerContentStruct)this.m_htAllMarkers[Marker2];
			if (objSecondStruct.GetLogNumber()<objFirstStruct.GetLogNumber())
				throw new EJException(10,"File Markers are not in the correct order");
			if (objSecondStruct.GetLogNumber()==objFirstStruct.GetLogNumber())
			{
				// Returns true only when both markers point to the same log and position; a
				// correct strict order returns false.
				if (objSecondStruct.GetMarkerPosition()<objFirstStruct.GetMarkerPosition())
					throw new EJException(10,"File Markers are not in the correct order");
				else if(objSecondStruct.GetMarkerPosition()==objFirstStruct.GetMarkerPosition())
					return true;
			}
			return false;
		}
        /// <summary>
        /// Checks to see if the marker string is a valid one
        /// </summary>
        /// <param name="Marker"></param>
		public virtual void CheckMarker(String Marker,bool ExistingMarker)
		{
			if (Marker==null || Marker=="") 
				throw new EJException(15,"One of the Markers contains empty string");
			// Names are limited to 512 characters.
			if (Marker.Length > 512)
				throw new EJException(12,"Illegal length of the characters are used");
			System.Text.RegularExpressions.Regex objRegex=new System.Text.RegularExpressions.Regex(
				"[" + "\x0000-\x001F" + "\x003A" + "\x007F" + "]");
			if (objRegex.Match(Marker).Length > 0) 
				throw new EJException(11,"Illegal characters are used for Marker");
			if (ExistingMarker && !this.m_htAllMarkers.ContainsKey(Marker))
				throw new EJException(13,"One of the Marker Strings does not exist");
			if (!ExistingMarker && this.m_htAllMarkers.ContainsKey(Marker)) 
				throw new EJException(14,"One of the Marker Strings already exists");
			if (ExistingMarker)//further check if the log file where the marker points to is present or not
			{
				MarkerContentStruct objStruct=(MarkerContentStruct)this.m_htAllMarkers[Marker];
				// Log file path is <dir><device>_<logical>_<logNumber>.ejl, for example
				// "C:\ej\Dev_Log_3.ejl" for log 3.
				if (!System.IO.File.Exists(m_strDirectory + this.m_strDeviceName +"_" + this.m_strLogicalName + "_" +
					objStruct.GetLogNumber() + ".ejl")) 
					throw new EJException(16,"File name not found");
			}
		}
        /// <summary>
        /// Checks if the binary file with the given log number exists or not
        /// </summary>
        /// <param name="logNumber"></param>
        public virtual void FileExists(int logNumber)
        {
            // Needs both the .ejm file and the .ejl file for the log number; either one missing
            // throws error 16.
            String fileName=this.m_strDirectory + this.m_strDeviceName + "_" + this.m_strLogicalName;
            if (!System.IO.File.Exists(fileName + ".ejm") || !System.IO.File.Exists(fileName + "_" +
                logNumber + ".ejl")) 
                throw new EJException(16,"File name not found");
        }
        /// <summary>
        /// Gets the struct of the marker whose text is given as a parameter
        /// This call does nothing but calls the checkmarker with a paramecter
        /// of existingmarker set to true
        /// </summary>
        /// <param name="markerText"></param>
        /// <returns></returns>
		public virtual MarkerContentStruct GetMarkerContentStruct(String markerText)
		{
			// Null gives null with no exception; an empty or unknown name throws through
			// CheckMarker.
			if  (markerText == null)	return null;
			CheckMarker(markerText,true);
			return (MarkerContentStruct)this.m_htAllMarkers[markerText];
		}
        /// <summary>
        /// Closes the current marker file.
        /// </summary>
        protected virtual void Reset()
        {
            if (this.m_objMarkerFile!=null) this.m_objMarkerFile.Close();
        }
        /// <summary>
        /// closes the "marker file" for access from another process
        /// </summary>
        public virtual void CloseCurrentFile()
        {
            this.Reset();
        }
	}
}
