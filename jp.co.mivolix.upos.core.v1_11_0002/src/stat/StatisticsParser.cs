using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.stat
{
	/// <summary>
	/// Parse the XML file.
	/// </summary>
	public class StatisticsParser
	{
		//*****************************************************************
		// Member variable
		//*****************************************************************

		/// <summary>
		/// XML document
		/// </summary>
		protected XmlDocument m_objDocument;
		/// <summary>
		/// Resource
		/// </summary>
		protected int m_iResource;
		/// <summary>
		/// XML file name
		/// </summary>
		protected string m_strFileName;
		/// <summary>
		/// The max node name
		/// </summary>
		protected string m_strTopTagName;
		/// <summary>
		/// Node name
		/// </summary>
		protected string m_strNodeName;
		/// <summary>
		/// Current XML node
		/// </summary>
		protected XmlNode m_objNode;
		/// <summary>
		/// XML node list
		/// </summary>
		protected XmlNodeList m_objNodeList;
		/// <summary>
		/// XML node list
		/// </summary>
		protected XmlNodeList m_objMoreNodeList;
		/// <summary>
		/// The number of the child nodes
		/// </summary>
		protected int m_iLevel;
		/// <summary>
		/// Parsing mode
		/// </summary>
		protected int m_iParseMode;
		/// <summary>
		/// XML element(when the XML file is written)
		/// </summary>
		protected XmlElement[] m_objElement = new XmlElement[1];
		/// <summary>
		/// XML text(when the XML file is written)
		/// </summary>
		protected XmlText[] m_objText = new XmlText[1];
		/// <summary>
		/// Node index
		/// </summary>
		protected int m_iIndex = -1;
		/// <summary>
		/// Node index
		/// </summary>
		protected int m_iNodeIndex = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iResource">An resource</param>
		public StatisticsParser(int iResource)
		{
			// The resource mode chosen here decides how ParseFile opens the file: 1 reads embedded
			// resources, 2 reads a file on disk, 3 reads from a ByteArray built from the file name
			// string.
			m_iResource = iResource;
		}

		/// <summary>
		/// It parse the XML document.
		/// </summary>
		/// <param name="strFileName">The XML file name</param>
		public virtual void ParseFile(string strFileName)
		{
			//Initialize of Member variable
			m_objDocument = null;
			m_objNode = null;
			m_iLevel = 0;
			m_iIndex = -1;
			m_iNodeIndex = -1;

			//Initialize of Local variable
			m_strFileName = strFileName;

			Stream objFile = null;
			Stream objFileForValidation = null;
			XmlSchema objXmlSchema = new XmlSchema();
			ValidationEventHandler objValidationEventHandler = new ValidationEventHandler(this.CallbackValidationError);

			// Any other resource value leaves both streams null, so the later XmlTextReader
			// construction fails and surfaces as the "It failed in the Parsing." exception.
			switch(m_iResource)
			{
				case 1:
				{
					// A resource that isn't embedded (a device without its own statistics file) fails
					// as a parse failure, which the category table falls back on.
					try
					{
					objFile = GetResourceStream(m_strFileName);
					objFile = new BufferedStream(objFile);
					objFileForValidation = new BufferedStream(GetResourceStream(m_strFileName));
					// Takes the text after the last "/", or the whole name when there is none,
					// because LastIndexOf returns -1 and the start index becomes 0.
					string strTmpName = m_strFileName.Substring(m_strFileName.LastIndexOf("/") + 1, (m_strFileName.Length - (m_strFileName.LastIndexOf("/") + 1)));
					// Only an exact, case-sensitive "statistics.xml" selects the statistics
					// schema; every other resource name is checked against device.xsd.
					if(strTmpName.Equals("statistics.xml"))
					{
						//statistics.xml
						m_iParseMode = 4;
						objXmlSchema = XmlSchema.Read(GetResourceStream("mivolix/xml/statistics.xsd"), objValidationEventHandler);
					}
					else
					{
						//UPOSPrinter_device.xml
						m_iParseMode = 3;
						objXmlSchema = XmlSchema.Read(GetResourceStream("mivolix/xml/device.xsd"), objValidationEventHandler);
					}
					}
					catch(Exception exception)
					{
						throw new PosControlException("A resource wasn't opened. (" + m_strFileName + ")", ErrorCode.Illegal, exception);
					}
					break;
				}

				case 2:
				{
					// Only the file opening and schema reading are wrapped, so any failure in
					// these steps is reported as ErrorCode.Illegal with the file name, not as a
					// parse failure.
					try
					{
						FileInfo objFileInfo = new FileInfo(m_strFileName);
						objFile = new FileStream(objFileInfo.FullName, FileMode.Open, FileAccess.Read);
						objFileForValidation = new FileStream(objFileInfo.FullName, FileMode.Open, FileAccess.Read);
						m_iParseMode = 2;
						objXmlSchema = XmlSchema.Read(GetResourceStream("mivolix/xml/savedata.xsd"), objValidationEventHandler);
					}
					catch(Exception exception)
					{
						throw new PosControlException("A saved file wasn't opened. (" + m_strFileName + ")", ErrorCode.Illegal, exception);
					}
					break;
				}

				case 3:
				{
					// An empty name returns before any document is loaded, so m_objDocument stays
					// null and a later ReadRootNode throws "Document doesn't exist."
					if(strFileName.Length <= 0)
					{
						return;
					}
					ByteArray objDecrypt = new ByteArray(m_strFileName);
					// Two separate MemoryStreams are needed because the validation pass reads its
					// stream to the end before the main load starts.
					objFile = new MemoryStream(objDecrypt.GetBytes());
					objFileForValidation = new MemoryStream(objDecrypt.GetBytes());
					m_iParseMode = 2;
					objXmlSchema = XmlSchema.Read(GetResourceStream("mivolix/xml/savedata.xsd"), objValidationEventHandler);
					break;
				}
			}

			XmlDocument objDocumentForValidation = null;
			// Core v1_14_0001T1's validating settings: XmlValidatingReader finds no declaration under Mono.
			XmlReaderSettings objSettings = v1_14_0001T1.stat.StatisticsParser.ValidatingSettings(objValidationEventHandler);
			XmlReader objValidation = null;
			try
			{
				objSettings.Schemas.Add(objXmlSchema);
				// Mode 2 makes a full extra validation pass over a separate stream and then throws
				// that document away. A schema error therefore stops loading before m_objDocument
				// is assigned.
				if(m_iParseMode == 2)
				{
					objValidation = XmlReader.Create(objFileForValidation, objSettings);
					objDocumentForValidation = new XmlDocument();
					objDocumentForValidation.Load(objValidation);
					objValidation.Close();
					objDocumentForValidation = null;
				}

				//Parse of the xml file
				objValidation = XmlReader.Create(objFile, objSettings);
				// m_objDocument is assigned before Load, so a failed load leaves a fresh empty
				// document rather than null.
				m_objDocument = new XmlDocument();
				m_objDocument.Load(objValidation);
			}
			catch(Exception exception)
			{
				throw new PosControlException("It failed in the Parsing.", ErrorCode.Failure, exception);
			}
			finally
			{
				// Streams are closed only once a validating reader exists. An exception before
				// that point, in either pass, leaves the opened streams to the garbage collector.
				if(objValidation != null)
				{				
					objValidation.Close();
					objFileForValidation.Close();
					objFile.Close();
				}
			}
		}

		/// <summary>
		/// Specify the node of the top level.
		/// </summary>
		/// <param name="strTagName">Node name</param>
		public virtual void ReadRootNode(string strTagName)
		{

			if(m_objDocument == null)
			{
				//When the document doesn't exist 
				throw new PosControlException("Document doesn't exist.", ErrorCode.Failure);
			}

			//Initialize of Member variable
			m_strTopTagName = strTagName;
			m_objNode = null;
			m_iLevel = 0;
			m_iIndex = -1;
			m_iNodeIndex = -1;

			//An exception process when it is failed to make a node	  
			try
			{
				XmlNodeList objNodeList = m_objDocument.GetElementsByTagName(m_strTopTagName);
				// Only the first element with this tag anywhere in the document is used. When none
				// exists, Item(0) returns null and the next line throws, which becomes the "node
				// doesn't exist" exception.
				m_objNode = objNodeList.Item(0);
				m_objNodeList = m_objNode.ChildNodes;
				m_strNodeName = m_strTopTagName;
				m_objMoreNodeList = null;
			}
			catch(Exception)
			{
				throw new PosControlException(strTagName + " node doesn't exist.", ErrorCode.Failure);
			}
		}

		/// <summary>
		/// Specify the child node.
		/// </summary>
		/// <param name="strName">Node name</param>
		public virtual void MoveChildNode(string strName)
		{
			if(m_objDocument == null)
			{
				//When the document doesn't exist 
				throw new PosControlException("Document doesn't exist.", ErrorCode.Failure);
			}

			if(m_objNode == null)
			{
				//When the node doesn't exist 
				throw new PosControlException("A node doesn't exist.", ErrorCode.Failure);
			}

			//Initialize of Member variable
			m_objNode = null;
			m_iIndex = -1;
			m_iNodeIndex = -1;

			//Replace the node
			bool bErrorFlag = true;
			// Children are matched on their "Name" attribute, not on the tag name, and only the
			// first match is used. m_objNode is already null here, so a miss leaves the parser
			// with no current node.
			for(int i=0; i<m_objNodeList.Count; i++)
			{
				XmlNode objPrevNode = m_objNodeList.Item(i);
				if(XmlNodeType.Element == objPrevNode.NodeType)
				{
					XmlElement element = (XmlElement)objPrevNode;
					string strPrevTagName = element.GetAttribute("Name");
					if(strPrevTagName.Equals(strName))
					{
						m_objNode = m_objNodeList.Item(i);
						m_objNodeList = m_objNode.ChildNodes;
						m_objMoreNodeList = null;
						m_iLevel++;
						m_strNodeName = strName;
						bErrorFlag = false;
						break;
					}
				}
			}
			if(bErrorFlag == true)
			{
				//It is an exception process when unspecified element is specified. 
				throw new PosControlException(strName + " node doesn't exist.", ErrorCode.Failure);
			}
		}
		
		/// <summary>
		/// Return to parent node.
		/// </summary>
		public virtual void BackParentNode()
		{
			if(m_objNode == null)
			{
				//When the node doesn't exist 
				throw new PosControlException("A node doesn't exist.", ErrorCode.Failure);
			}

			// At the root level this call does nothing, so extra BackParentNode calls can never
			// climb above the node chosen by ReadRootNode.
			if (m_iLevel <= 0)
			{
				//Don't deal with it
				return;
			}
			m_objNode = m_objNode.ParentNode;
			m_objNodeList = m_objNode.ChildNodes;
			m_objMoreNodeList = null;
			m_iLevel--;
			//Initialize of Member variable
			m_iIndex = -1;
			m_iNodeIndex = -1;
		}

		/// <summary>
		/// The number of the node of the child of the node which is specified currently is returned. 
		/// </summary>
		/// <returns>The number of the node</returns>
		public virtual int GetNodesCount()
		{
			int iCount = 0;

			if(m_objNode == null)
			{
				//When the node doesn't exist 
				return 0;
			}

			for(int i=0; i<m_objNodeList.Count; i++)
			{
				XmlNode objPrevList = m_objNodeList.Item(i);
				if(XmlNodeType.Element == objPrevList.NodeType)
				{
					iCount++;
				}
			}
			return iCount;
		}

		/// <summary>
		/// When the node doesn't exist, false is returned. 
		/// </summary>
		/// <returns>bool</returns>
		public virtual bool HasMoreNodes()
		{
			if(m_objNode == null)
			{
				//When the node doesn't exist 
				return false;
			}

			// Each call moves m_iIndex to the next element child, skipping text and comment nodes.
			// Callers loop while it returns true and read attributes in between.
			for(int i=m_iIndex+1; i<m_objNodeList.Count; i++)
			{
				XmlNode objPrevList = m_objNodeList.Item(i);
				if(XmlNodeType.Element == objPrevList.NodeType)
				{
					//Initialize of Member variable
					m_iIndex = i;
					m_iNodeIndex = -1;
					m_objMoreNodeList = null;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// When the node doesn't exist, false is returned. 
		/// </summary>
		/// <returns>bool</returns>
		public virtual bool HasMoreNodeElements()
		{
			if(m_objNode == null)
			{
				//When the node doesn't exist 
				return false;
			}

			if(m_iIndex == -1)
			{
				return false;
			}

			// The grandchild list is fetched again only when a new child is selected, since
			// HasMoreNodes resets m_iNodeIndex to -1.
			if(m_iNodeIndex == -1)
			{
				m_objMoreNodeList = m_objNodeList.Item(m_iIndex).ChildNodes;
			}

			for(int i=m_iNodeIndex+1; i<m_objMoreNodeList.Count; i++)
			{
				XmlNode objMoreList = m_objMoreNodeList.Item(i);
				if(XmlNodeType.Element == objMoreList.NodeType)
				{
					//Initialize of Member variable
					m_iNodeIndex = i;
					return true;
				}
			}
			// Once the grandchildren run out, the index resets, so GetCurrentAttributeValue reads
			// from the child at m_iIndex again.
			m_iNodeIndex = -1;
			m_objMoreNodeList = null;
			return false;
		}

		/// <summary>
		/// Wchich is specified currently Return the attribute value of the node. 
		/// </summary>
		/// <param name="strName">attribute name</param>
		/// <returns>attribute value</returns>
		public virtual string GetCurrentAttributeValue(string strName)
		{
			XmlNode node = null;
			string strAttribute = "";

			if(m_objNode == null)
			{
				//When the node doesn't exist 
				return strAttribute;
			}

			if(m_iIndex == -1)
			{
				return strAttribute;
			}

			if(m_iNodeIndex == -1)
			{
				node = m_objNodeList.Item(m_iIndex);
			}
			else
			{
				node = m_objMoreNodeList.Item(m_iNodeIndex);
			}

			// This cast assumes the selected node is an element, which holds because both
			// iterators stop only on element nodes.
			XmlElement element = (XmlElement)node;
			strAttribute = element.GetAttribute(strName);

			return strAttribute;
		}

		/// <summary>
		/// The XML document which makes is initialized
		/// </summary>
		/// <param name="ilevel">The level of the XML document</param>
		public virtual void CreateEmptyDocument(int ilevel)
		{
			//Initialize of Member variable
			m_objDocument = new XmlDocument();
			m_objNode = null;
			m_iLevel = 0;
			m_iIndex = -1;
			m_iNodeIndex = -1;

			//Make an element
			if(ilevel < 1)
			{
				ilevel = 1;
			}
			// Slots are sized level+1, and levels are 1-based with slot level-1. For example,
			// CreateEmptyDocument(3) allows levels 1 to 3 and makes 4 slots. Values below 1 are
			// raised to 1.
			m_objElement = new XmlElement[ilevel+1];
			m_objText = new XmlText[ilevel+1];
			for(int i=0; i<m_objElement.Length; i++)
			{
				m_objElement[i] = null;
				m_objText[i] = null;
			}
		}

		/// <summary>
		/// When the node is made, the element object and the text object make it.
		/// </summary>
		/// <param name="ilevel">The level</param>
		/// <param name="strName">Node name</param>
		public virtual void CreateElement(int ilevel, string strName)
		{
			if(m_objDocument == null)
			{
				//When the document doesn't exist 
				return;
			}

			// Guards against a level past the array. Here ilevel equal to Length is still
			// accepted, which maps to the last slot.
			if(m_objElement.Length < ilevel)
			{
				//When the level is unspecified element is specified. 
				return;
			}

			if(ilevel <= 0)
			{
				//When the level is unspecified element is specified. 
				return;
			}

			int iIndex = ilevel- 1;
			m_objElement[iIndex] = m_objDocument.CreateElement(strName);
			// The text node starts with placeholder content of the name plus "txt", and SetText
			// later replaces it.
			m_objText[iIndex] = m_objDocument.CreateTextNode(strName + "txt");
		}

		/// <summary>
		/// The node is connected to the parent node.
		/// </summary>
		/// <param name="ilevel">The level</param>
		public virtual void AppendNode(int ilevel)
		{
			if(m_objDocument == null)
			{
				//When the document doesn't exist 
				return;
			}

			if(m_objElement.Length < ilevel)
			{
				//When the level is unspecified element is specified. 
				return;
			}

			if(ilevel <= 0)
			{
				//When the level is unspecified element is specified. 
				return;
			}

			int iIndex = ilevel-1;
			if(iIndex == 0)
			{
				//Root element
				m_objDocument.AppendChild(m_objElement[iIndex]);
			}
			else
			{
				//When the node is other than root
				m_objElement[iIndex-1].AppendChild(m_objElement[iIndex]);
			}

			//Making all the nodes subsequent of the specified node null
			for(int i=iIndex; i<m_objElement.Length; i++)
			{
				m_objElement[i] = null;
			}
		}

		/// <summary>
		/// The text is connected to the parent node.
		/// </summary>
		/// <param name="ilevel">The level</param>
		public virtual void AppendText(int ilevel)
		{
			if(m_objDocument == null)
			{
				//When the document doesn't exist 
				return;
			}

			if(m_objText.Length < ilevel)
			{
				//When the level is unspecified element is specified. 
				return;
			}

			if(ilevel <= 0)
			{
				//When the level is unspecified element is specified. 
				return;
			}

			int iIndex = ilevel-1;
			if(iIndex == 0)
			{
				//Root element
				m_objDocument.AppendChild(m_objText[iIndex]);
			}
			else
			{
				//When the node is other than root
				m_objElement[iIndex-1].AppendChild(m_objText[iIndex]);
			}

			//Making all the nodes subsequent of the specified node null
			for(int i=iIndex; i<m_objText.Length; i++)
			{
				m_objText[i] = null;
			}
		}

		/// <summary>
		/// Register the attribute in the node.
		/// </summary>
		/// <param name="ilevel">Level</param>
		/// <param name="strName">Attribute name</param>
		/// <param name="strValue">Attribuate value</param>
		public virtual void SetAttribute(int ilevel, string strName, string strValue)
		{
			SetAttribute(ilevel, strName, strValue, "", "");
		}

		/// <summary>
		/// Register the attribute in the node.
		/// </summary>
		/// <param name="ilevel">Level</param>
		/// <param name="strName">Attribute name</param>
		/// <param name="strValue">Attribuate value</param>
		/// <param name="strPrefix">The name of the space of name namespace</param>
		/// <param name="strNameSpace">The value of the space of name namespace</param>
		public virtual void SetAttribute(int ilevel, string strName, string strValue, string strPrefix, string strNameSpace)
		{
			if(m_objDocument == null)
			{
				//When the document doesn't exist 
				return;
			}

			if(m_objElement.Length < ilevel)
			{
				//When the level is unspecified element is specified. 
				return;
			}

			if(ilevel <= 0)
			{
				//When the level is unspecified element is specified. 
				return;
			}
		
			int iIndex = ilevel-1;
			if(m_objElement[iIndex] == null)
			{
				//Specified element is null
				return;
			}

			// A namespaced attribute is created only when both the prefix and the namespace are
			// non-empty. Otherwise the plain overload is used and both are ignored.
			if(strNameSpace.Length == 0 || strPrefix.Length == 0)
			{
				m_objElement[iIndex].SetAttribute(strName, strValue);
			}
			else
			{
				XmlAttribute attribute = m_objDocument.CreateAttribute(strPrefix, strName, strNameSpace);
				attribute.Value = strValue;
				m_objElement[iIndex].SetAttributeNode(attribute);
			}
		}

		/// <summary>
		/// Register the text in the node.
		/// </summary>
		/// <param name="ilevel">Level</param>
		/// <param name="strValue">The value of the text</param>
		public virtual void SetText(int ilevel, string strValue)
		{
			if(m_objDocument == null)
			{
				//When the document doesn't exist 
				return;
			}

			if(m_objText.Length < ilevel)
			{
				//When the level is unspecified element is specified. 
				return;
			}

			if(ilevel <= 0)
			{
				//When the level is unspecified element is specified. 
				return;
			}
		
			int iIndex = ilevel-1;
			if(m_objText[iIndex] == null)
			{
				//The specified text is null
				return;
			}

			m_objText[iIndex].Value = strValue;
		}

		/// <summary>
		/// The XML of the document is expressed by XML, and it returns. 
		/// </summary>
		/// <param name="strCodeType">Type of code</param>
		/// <returns>The XML document which changed it into XML</returns>
		public virtual string Serialize(string strCodeType)
		{
			string strXmlDocument = null;

			//Writing set of XmlTextWriter
			MemoryStream objStream = new MemoryStream();
			// The UTF8 encoding here writes a byte-order mark, which the UTF8 reader consumes when
			// it reads the text back.
			StreamWriter objWriter = new StreamWriter(objStream, System.Text.Encoding.UTF8);
			XmlSerializer objSerializer = new XmlSerializer(typeof(XmlDocument));

			// No flush happens before rewinding. Whatever the serializer leaves buffered in the
			// StreamWriter is missing from the returned string.
			objSerializer.Serialize(objWriter, m_objDocument);
			objStream.Position = 0;
			StreamReader objReader = new StreamReader(objStream, System.Text.Encoding.UTF8);
			strXmlDocument = objReader.ReadToEnd();

			return strXmlDocument;
		}

		/// <summary>
		/// The XML of the document is expressed by XML, and it saves. 
		/// </summary>
		/// <param name="strCodeType">Type of code</param>
		/// <param name="strFileName">Name of save file</param>
		public virtual void Serialize(string strCodeType, string strFileName)
		{
			Stream objStream = null;
			FileInfo objFileInfo = new FileInfo(strFileName);

			// FileMode.Create overwrites any existing file. Only the underlying stream is closed,
			// not the writer, so bytes still buffered in the writer are not written.
			objStream = new FileStream(objFileInfo.FullName, FileMode.Create);
			StreamWriter objWriter = new StreamWriter(objStream, System.Text.Encoding.UTF8);
			XmlSerializer objSerializer = new XmlSerializer(typeof(XmlDocument));
			try
			{
				objSerializer.Serialize(objWriter, m_objDocument);
			}
			catch(Exception exception)
			{
				throw exception;
			}
			finally
			{
				objStream.Close();
			}
		}

		/// <summary>
		/// Acquire the stream of the resourse.
		/// </summary>
		/// <param name="strFileName">File name</param>
		/// <returns>Stream</returns>
		protected virtual System.IO.Stream GetResourceStream(string strFileName)
		{
			Assembly assembly = null;
			assembly = Assembly.GetExecutingAssembly();

			string[] strResources = assembly.GetManifestResourceNames();
			System.IO.Stream objStream = null;
			string strTempName = System.IO.Path.GetFileName(strFileName);
			for(int i = 0; i < strResources.Length; i++)
			{
				// Matching is a plain suffix test on the file name alone, so the first manifest
				// resource whose name ends with the same text wins, whatever folder path was
				// passed.
				if(strResources[i].EndsWith(strTempName)) 
				{
					objStream = assembly.GetManifestResourceStream(strResources[i]);
					break;
				}
			}
			return objStream;
		}

		/// <summary>
		/// Inspection of the verified error occurred and it returns.
		/// </summary>
		/// <param name="sender">Event resource</param>
		/// <param name="args">Event data</param>
		protected void CallbackValidationError(Object sender, ValidationEventArgs args)
		{
		    // Throwing from the handler makes any validation warning or error abort the load. The
		    // parse step then wraps it as ErrorCode.Failure.
		    throw new System.Xml.XmlException(args.Message, args.Exception);
		}
	}
}
