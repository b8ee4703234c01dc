/*
 * Reads an XML file into a document and walks it with a cursor, and also builds a new document
 * level by level and writes it to a file. Reading starts with ParseFile and ReadRootNode.
 * MoveChildNode and BackParentNode then move the current node, and HasMoreNodes and
 * HasMoreNodeElements step through its element children and grandchildren.
 * GetCurrentAttributeValue reads from the position those two loops reach. Building starts with
 * CreateEmptyDocument, then CreateElement, SetAttribute and AppendNode per level, with slot arrays
 * holding the element still open at each level; Serialize writes the result out.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Text;
using System.Xml.Serialization;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.nv
{
	/// <summary>
	/// XML G^[p[X 
	/// </summary>
	public class NVImageParser {
	
		/// <summary>
		///  
		/// </summary>
		protected XmlDocument m_objDocument;

		/// <summary>
		/// t@C 
		/// </summary>
		protected String m_strFileName;

		/// <summary>
		///  
		/// </summary>
		protected String m_strTopTagName;

		/// <summary>
		/// m[h 
		/// </summary>
		protected String m_strNodeName;

		/// <summary>
		///  
		/// </summary>
		protected XmlNode m_objNode;

		/// <summary>
		/// m[hXg 
		/// </summary>
		protected XmlNodeList m_objNodeList;

		/// <summary>
		/// m[hXg 
		/// </summary>
		protected XmlNodeList m_objMoreNodeList;

		/// <summary>
		/// lCe[u 
		/// </summary>
		protected int m_iLevel;

		/// <summary>
		/// v f 
		/// </summary>
		protected XmlElement[] m_objElement;

	 	/// <summary>
		/// m[he L[g 
		/// </summary>
		protected XmlText[] m_objText;

		/// <summary>
		/// C f bNX 
		/// </summary>
		protected int m_iIndex;

		/// <summary>
		///  m[he f bNX 
		/// </summary>
		protected int m_iNodeIndex;

		/// <summary>
		/// f tHg R XgN^ 
		/// </summary>
		public NVImageParser()
		{
			// One-slot arrays allow only level 1 until CreateEmptyDocument resizes them; an index
			// of -1 means no child or grandchild is selected yet.
			m_objElement = new XmlElement[1];
			m_objText = new XmlText[1];
			m_iIndex = -1;
			m_iNodeIndex = -1;
		}
		
		/// <summary>
		/// t@Cǂݍ 
		/// </summary>
		/// <param name="strFileName">t@C </param>
		public virtual void ParseFile(String strFileName)
		{
			// Clears any earlier cursor so a failed load leaves every navigation method returning
			// its empty result.
			m_objDocument = null;
			m_objNode = null;
			m_iLevel = 0;
			m_iIndex = -1;
			m_iNodeIndex = -1;
			m_strFileName = strFileName;

			Stream objStreamXsd = null;
			Stream objStream = null;
			// The callback throws on every reported validation event, so validation problems
			// become exceptions inside the try below.
			ValidationEventHandler objValidationEventHandler = new ValidationEventHandler(this.CallbackValidationError);
			try {
				// Both streams open the same file: one feeds a validation-only pass, the other the
				// pass that keeps the document.
				FileInfo objFileInfo = new FileInfo(m_strFileName);
				objStream = new FileStream(objFileInfo.FullName, FileMode.Open, FileAccess.Read);
				objStreamXsd = new FileStream(objFileInfo.FullName, FileMode.Open, FileAccess.Read);
			}
			catch (Exception) {
			}

			XmlDocument objDocXsd = null;
			XmlTextReader objTextReaderXsd = null;
			XmlValidatingReader objValidator = null;
			// Any exception from either pass, including the one the validation callback raises, is
			// caught and not reported to the caller.
			try {
				objTextReaderXsd = new XmlTextReader(objStreamXsd);
				objValidator = new XmlValidatingReader(objTextReaderXsd);

				 // The first load exists only to run validation; its document is thrown away right
				 // after.
				 objValidator.ValidationEventHandler += objValidationEventHandler;
				objDocXsd = new XmlDocument();
				objDocXsd.Load(objValidator);
				objValidator.Close();
				objDocXsd = null;

				objTextReaderXsd = new XmlTextReader(objStream);
				objValidator = new XmlValidatingReader(objTextReaderXsd);
				objValidator.ValidationEventHandler += objValidationEventHandler;

				// The field is assigned before Load, so a failure here still leaves a non-null
				// document, while a failure in the first pass leaves it null.
				m_objDocument = new XmlDocument();
				m_objDocument.Load(objValidator);
			}
			catch(Exception) {
			}
			finally{
				if(objValidator != null){
					objValidator.Close();
					objStreamXsd.Close();
					objStream.Close();
				}
			}
			return;
		}
		
		///<summary>
		///[gm[h܂ŐiށB[gm[ĥ݂B[gm[h
		///[gm[h^O 
		///</summary>
		public virtual void ReadRootNode(String strTagName)
		{
			// Selects the first element with the given tag anywhere in the document; if there is
			// none, the dereference throws, is caught, and the cursor stays null.
			m_strTopTagName = strTagName;
			m_objNode = null;
			m_iLevel = 0;
			m_iIndex = -1;
			m_iNodeIndex = -1;
			try {
				XmlNodeList objNodeList = m_objDocument.GetElementsByTagName(m_strTopTagName);
				m_objNode = objNodeList.Item(0);
				m_objNodeList = m_objNode.ChildNodes;
				m_strNodeName = m_strTopTagName;
				m_objMoreNodeList = null;
			}
			catch(Exception) {
			}
			return;
		}

		/// <summary>
		/// qm[hk 
		/// </summary>
		/// <param name="strName"> </param>
		public virtual void MoveChildNode(String strName)
		{
			// Matches on the "Name" attribute of element children, not on the tag name.
			m_objNode = null;
			m_iIndex = -1;
			m_iNodeIndex = -1;

			bool blnFound = true;
			// If nothing matches, the current node stays null but the node list and level are
			// unchanged, so a retry with another name still searches the same siblings.
			for (int iCountNodeList = 0; m_objNodeList != null && iCountNodeList < m_objNodeList.Count; iCountNodeList++) {
				XmlNode objNodeTemp = m_objNodeList.Item(iCountNodeList);
				if (objNodeTemp.NodeType == XmlNodeType.Element) {
					XmlElement objElemTemp = (XmlElement) objNodeTemp;
					String strNameTemp = objElemTemp.GetAttribute("Name");
					if (strNameTemp.Equals(strName)) {
						m_objNode = m_objNodeList.Item(iCountNodeList);
						m_objNodeList = m_objNode.ChildNodes;
						m_objMoreNodeList = null;
						// The level counts successful descents so BackParentNode never climbs
						// above the node ReadRootNode chose.
						m_iLevel++;
						m_strNodeName = strName;
						blnFound = false;
						break;
					}
				}
			}
			return;
		}

		/// <summary>
		/// [nextm[hPɖ߂ 
		/// </summary>
		public virtual void BackParentNode()
		{
			if (m_iLevel <= 0 || m_objNode == null) {
				return;
			}
			// Moving up resets both indexes, so iteration restarts from the first child of the
			// parent.
			m_objNode = m_objNode.ParentNode;
			m_objNodeList = m_objNode.ChildNodes;
			m_objMoreNodeList = null;
			m_iLevel--;
			m_iIndex = -1;
			m_iNodeIndex = -1;
			return;
		}

		/// <summary>
		/// q m[h̐Ԃ 
		/// </summary>
		/// <returns>m[h̐ </returns>
		public virtual int GetNodesCount()
		{
			int iCountReturn = 0;
			if (m_objNode == null) {
				return 0;
			}
			// Only element children count; text, whitespace and comment nodes are skipped.
			for (int iCountNodeList = 0; iCountNodeList < m_objNodeList.Count; iCountNodeList++) {
				XmlNode objNodeTemp = m_objNodeList.Item(iCountNodeList);
				if (objNodeTemp.NodeType == XmlNodeType.Element) {
					iCountReturn = iCountReturn + 1;
				}
			}
			return iCountReturn;
		}

		/// <summary>
		/// q m[h݂m[h邩ǂ 
		/// </summary>
		/// <returns>True:   </returns>
		public virtual bool HasMoreNodes()
		{
			if (m_objNode == null) {
				return false;
			}
			// Resumes after the last hit: for children [text, elem, text, elem] successive calls
			// select index 1, then 3, then return false and keep index 3, so a new pass needs a
			// reset by one of the move methods.
			for (int iCountNodeList = m_iIndex + 1; iCountNodeList < m_objNodeList.Count; iCountNodeList++) {
				XmlNode objNodeTemp = m_objNodeList.Item(iCountNodeList);
				if (objNodeTemp.NodeType == XmlNodeType.Element) {
					m_iIndex = iCountNodeList;
					// Choosing a new child drops any grandchild position so HasMoreNodeElements
					// starts again under it.
					m_iNodeIndex = -1;
					m_objMoreNodeList = null;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		///  m[vFm[h݂m[h邩ǂ 
		/// </summary>
		/// <returns>True:  </returns>
		public virtual bool HasMoreNodeElements()
		{
			if (m_objNode == null) {
				return false;
			}
			if (m_iIndex == -1) {
				return false;
			}
			if (m_iNodeIndex == -1) {
				// The grandchild list is loaded only when starting a pass, so later calls continue
				// in the same list.
				m_objMoreNodeList = m_objNodeList.Item(m_iIndex).ChildNodes;
			}
			for (int iCountNodeList = m_iNodeIndex + 1; iCountNodeList < m_objMoreNodeList.Count; iCountNodeList++) {
				XmlNode objNodeTemp = m_objMoreNodeList.Item(iCountNodeList);
				if (objNodeTemp.NodeType == XmlNodeType.Element) {
					m_iNodeIndex = iCountNodeList;
					return true;
				}
			}

			// Exhausting the grandchildren rewinds this loop and makes GetCurrentAttributeValue
			// fall back to the child.
			m_iNodeIndex = -1;
			m_objMoreNodeList = null;
			return false;
		}

		/// <summary>
		/// q f excAbr擾 
		/// </summary>
		public virtual String GetCurrentAttributeValue(String strName)
		{

			XmlNode objNodeTemp = null;
			String strReturn = "";
			if (m_objNode == null) {
				return strReturn;
			}
			if (m_iIndex == -1) {
				return strReturn;
			}
			// The grandchild wins when one is selected; otherwise the child chosen by HasMoreNodes
			// is read.
			if (m_iNodeIndex == -1) {
				objNodeTemp = m_objNodeList.Item(m_iIndex);
			}
			else {
				objNodeTemp = m_objMoreNodeList.Item(m_iNodeIndex);
			}
			XmlElement objElemTemp = (XmlElement) objNodeTemp;

			// A missing attribute gives an empty string, the same as having no selection.
			strReturn = objElemTemp.GetAttribute(strName);

			return strReturn;
		}

		/// <summary>
		/// Reads an attribute of the root node; a document that did not load, or a missing
		/// attribute, gives an empty string.
		/// </summary>
		public virtual String GetRootAttributeValue(String strName)
		{
			if (m_objDocument == null || m_objDocument.DocumentElement == null) {
				return "";
			}
			// This ignores the cursor and always reads the document's top element, even when
			// ReadRootNode chose a different tag.
			return m_objDocument.DocumentElement.GetAttribute(strName);
		}

		/// <summary>
		///  
		/// </summary>
		public virtual void CreateEmptyDocument(int ilevel)
		{
			m_objDocument = new XmlDocument();
			m_objNode = null;
			m_iLevel = 0;
			m_iIndex = -1;
			m_iNodeIndex = -1;
			// Values below 1 are raised to 1, so the arrays always have at least two slots.
			if (ilevel < 1) ilevel = 1;

			// Level n uses slot n-1; for example CreateEmptyDocument(3) gives length 4, and levels
			// 1 to 4 are accepted by the builder methods.
			m_objElement = new XmlElement[ilevel + 1];
			m_objText = new XmlText[ilevel + 1];

			for (int iCountSub = 0; iCountSub <= m_objElement.Length - 1; iCountSub++) {

				m_objElement[iCountSub] = null;

				m_objText[iCountSub] = null;
			}
			return;
		}
		
		/// <summary>
		/// v f 
		/// </summary>
		/// <param name="ilevel">[Nɑ </param>
		/// <param name="strName">v f </param>
		public virtual void CreateElement(int ilevel, String strName)
		{
			if (m_objDocument == null) {
				return;
			}
			if (m_objElement.Length < ilevel) {
				return;
			}
			if (ilevel <= 0) {
				return;
			}
			int iOffset = ilevel - 1;
			m_objElement[iOffset] = m_objDocument.CreateElement(strName);
			// The paired text node holds the element name followed by "txt" and is attached only
			// by AppendText.
			m_objText[iOffset] = m_objDocument.CreateTextNode(strName + "txt");
			return;
		}

		/// <summary>
		/// p[ m[h 
		/// </summary>
		/// <param name="ilevel">p[Nɑ </param>
		public virtual void AppendNode(int ilevel)
		{
			if (m_objDocument == null) {
				return;
			}
			if (m_objElement.Length < ilevel) {
				return;
			}
			if (ilevel <= 0) {
				return;
			}
			int iOffset = ilevel - 1;
			// Level 1 goes under the document itself; deeper levels go under the element still
			// held in the slot one level up, which must not have been appended yet.
			if (iOffset == 0) {
				m_objDocument.AppendChild(m_objElement[iOffset]);
			}
			else {
				m_objElement[iOffset - 1].AppendChild(m_objElement[iOffset]);
			}
			// Appending clears this slot and all deeper ones, so children must be appended before
			// their parent; after AppendNode(1), a later AppendNode(2) would find its parent slot
			// null.
			for (int iCountSub = iOffset; iCountSub <= m_objElement.Length - 1; iCountSub++) {

				m_objElement[iCountSub] = null;
			}
			return;
		}
		
		/// <summary>
		/// p[e m[h 
		/// </summary>
		/// <param name="ilevel">p[Nɑ </param>
		public virtual void AppendText(int ilevel)
		{
			if (m_objDocument == null) {
				return;
			}
			if (m_objText.Length < ilevel) {
				return;
			}
			if (ilevel <= 0) {
				return;
			}
			int iOffset = ilevel - 1;
			// Attaches the text node at the same place an element of this level would go, then
			// clears this text slot and all deeper ones.
			if (iOffset == 0) {
				m_objDocument.AppendChild(m_objText[iOffset]);
			}
			else {
				m_objElement[iOffset - 1].AppendChild(m_objText[iOffset]);
			}
			for (int iCountSub = iOffset; iCountSub <= m_objText.Length - 1; iCountSub++) {

				m_objText[iCountSub] = null;
			}
			return;
		}

		/// <summary>
		/// ݒ 
		/// </summary>
		/// <param name="ilevel">[Nɑ </param>
		/// <param name="strName"> </param>
		public virtual void SetAttribute(int ilevel, String strName, String strValue)
		{
			// Empty prefix and namespace send this to the plain, unqualified branch of the
			// overload below.
			this.SetAttribute(ilevel, strName, strValue, "", "");
			return;
		}

		/// <summary>
		/// ݒp 咆 
		/// </summary>
		/// <param name="ilevel">[Nɑ </param>
		/// <param name="strName"> </param>
		/// <param name="strPrefix">v tBbNX </param>
		public virtual void SetAttribute(int ilevel, String strName, String strValue, String strPrefix, String strNameSpace)
		{
			if (m_objDocument == null) {
				return;
			}
			if (m_objElement.Length < ilevel) {
				return;
			}
			if (ilevel <= 0) {
				return;
			}
			int iOffset = ilevel - 1;
			// Attributes can only be set between CreateElement and AppendNode for that level,
			// while the slot still holds the element.
			if (m_objElement[iOffset] == null) {
				return;
			}
			// A qualified attribute needs both a prefix and a namespace; if either is empty, the
			// plain name is used.
			if (strNameSpace.Length == 0 || strPrefix.Length == 0) {
				m_objElement[iOffset].SetAttribute(strName, strValue);
				return;
			}
			
			XmlAttribute objAttribute = m_objDocument.CreateAttribute(strPrefix, strName, strNameSpace);
			objAttribute.Value = strValue;
			m_objElement[iOffset].SetAttributeNode(objAttribute);
		}

		/// <summary>
		/// ̃VAWEHBgt@CÉo 
		/// </summary>
		/// <param name="strFileName">o t@C  </param>
		public virtual void Serialize(String strFileName)
		{
			Stream objStream = null;
			FileInfo objFileInfo = new FileInfo(strFileName);
			// FileMode.Create replaces any existing file at that path.
			objStream = new FileStream(objFileInfo.FullName, FileMode.Create);

			StreamWriter objStreamWriter = new StreamWriter(objStream, System.Text.Encoding.UTF8);

			// The document is written through XmlSerializer with a UTF-8 writer and not through
			// the document's own Save.
			XmlSerializer objSerializer = new XmlSerializer(typeof(XmlDocument));

			try {
				objSerializer.Serialize(objStreamWriter, m_objDocument);
			}
			catch (Exception objException) {
				throw objException;
			}
			finally {
				objStream.Close();
			}
		}

		/// <summary>
		/// ̃VAWEXMLtF̃R[obN֐ 
		/// </summary>
		/// <param name="sender">x g̔s</param>
		/// <param name="args">G[f[^ </param>
		protected void CallbackValidationError(Object sender, ValidationEventArgs args)
		{
			// The original validation exception is kept as the inner exception.
			throw new XmlException(args.Message, args.Exception);
		}
	}
}
