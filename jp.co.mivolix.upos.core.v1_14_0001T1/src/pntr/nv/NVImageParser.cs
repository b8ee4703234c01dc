/*
 * Wraps an XmlDocument with a cursor for reading and one element slot per depth for writing.
 * ParseFile loads and schema-validates a file, ReadRootNode puts the cursor on a named element,
 * and MoveChildNode and BackParentNode move down by a child's Name attribute and back up.
 * HasMoreNodes, HasMoreNodeElements and GetCurrentAttributeValue walk child and grandchild
 * elements and read their attributes. For writing, CreateEmptyDocument starts a document,
 * CreateElement, SetAttribute, AppendNode and AppendText build and attach elements depth by depth,
 * and Serialize writes the file. ParseFile and ReadRootNode swallow their errors, leaving the
 * document or current node null.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;




namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv
{
    public class NVImageParser	{
        //---読み込み系
        protected XmlDocument m_objDocument = null;
        protected string     m_strFileName;
        protected string     m_strTopTagName;
        protected string     m_strNodeName;
        /// <summary>
        /// Current node; null after a failed ReadRootNode or MoveChildNode, which makes the
        /// counting and iteration methods return 0 or false.
        /// </summary>
        protected XmlNode    m_objNode = null;
        /// <summary>
        /// Children of the current node, including text and other non-element nodes that the
        /// iteration methods skip.
        /// </summary>
        protected XmlNodeList m_objNodeList = null;
        /// <summary>
        /// Children of the child at m_iIndex, loaded lazily by HasMoreNodeElements.
        /// </summary>
        protected XmlNodeList m_objMoreNodeList = null;
        /// <summary>
        /// Depth below the node chosen by ReadRootNode; BackParentNode does not go above zero.
        /// </summary>
        protected int        m_iLevel = 0;
        //---書き込み系
        protected XmlElement[] m_objElement = new XmlElement[1];
        protected XmlText[]    m_objText = new XmlText[1];
        //
        protected int        m_iIndex = -1;
        /// <summary>
        /// Position of the current grandchild in m_objMoreNodeList, -1 when reading the child
        /// itself.
        /// </summary>
        protected int        m_iNodeIndex = -1;
        
        
        //----- Public -----
        
        /// <summary>
        /// オブジェクトの生成の子生成を行います。
        /// </summary>
        public NVImageParser() {
        }
        
        ///////////////////////////////////
        // 解析系
        ///////////////////////////////////

        /// <summary>
        /// XMLのデータを読み込みます。
        /// </summary>
        public virtual void ParseFile(string strFileName) {
            m_objDocument = null;
            m_objNode = null;
            m_iLevel = 0;
            m_iIndex = -1;
            m_iNodeIndex = -1;
            m_strFileName = strFileName;
            Stream fs = null;
            Stream chkfs = null;
            ValidationEventHandler pp = new ValidationEventHandler(CallbackValidationError);
            try {
                FileInfo fiFileInfo = new FileInfo(m_strFileName);
                // The file is opened twice because each load uses up its stream: the first load
                // only validates, the second builds the document that is kept.
                fs = new FileStream(fiFileInfo.FullName, FileMode.Open, FileAccess.Read);
                chkfs = new FileStream(fiFileInfo.FullName, FileMode.Open, FileAccess.Read);
            }
            catch (Exception exception) {
                //---XMLファイル読み込みがこけるように。
            }
            XmlValidatingReader vreader = null;
            try {
                //---バリデーション用XmlPareserを使ってスキーマ確認。
                vreader = new XmlValidatingReader(new XmlTextReader(chkfs));
                vreader.ValidationEventHandler += pp;
                //---XmlDocument load を用いてスキーマ確認。
                XmlDocument objloadDoc = new XmlDocument();              
                objloadDoc.Load(vreader);
                vreader.Close();

                //---DOMバージョンのパーサ実行。
                vreader = new XmlValidatingReader(new XmlTextReader(fs));
                vreader.ValidationEventHandler += pp;
                m_objDocument = new XmlDocument();
                m_objDocument.Load(vreader);
            }
            catch (Exception exception) {
                //---XMLファイル読み込みがこけるように内容薄く。
            }
            finally {
                if (vreader != null) {
                    vreader.Close();
                    chkfs.Close();
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// スキーマに従ってXMLデータを解析します。
        /// </summary>
        public virtual void ReadRootNode(string strTagName) {
            m_strTopTagName = strTagName;
            m_objNode = null;
            m_iLevel = 0;
            m_iIndex = -1;
            m_iNodeIndex = -1;
            try {
                // Takes the first element with this tag anywhere in the document; a missing
                // document or tag leaves m_objNode null.
                XmlNodeList sNodeList = m_objDocument.GetElementsByTagName(m_strTopTagName);
                m_objNode = sNodeList.Item(0);
                m_objNodeList = m_objNode.ChildNodes;
                m_strNodeName = m_strTopTagName;
                m_objMoreNodeList = null;
            }
            catch (Exception exception) {
                //---ここのエラーは解析できない＝無視。
            }
        }

        /// <summary>
        /// 現在のNodeの子ノードに移動します。
        /// </summary>
        public virtual void MoveChildNode(string strName) {
            m_objNode = null;
            m_iIndex = -1;
            m_iNodeIndex = -1;
            bool nullFlg = true;
            // Enters the first element child whose Name attribute equals strName. When none
            // matches, m_objNode stays null, so navigation reports nothing until ReadRootNode is
            // called again.
            for (int i=0 ; i<m_objNodeList.Count ; i++) {
                XmlNode nd = m_objNodeList.Item(i);
                if (nd.NodeType == XmlNodeType.Element) {
                    if (((XmlElement)nd).GetAttribute("Name").Equals(strName)) {
                        m_objNode = m_objNodeList.Item(i);
                        m_objNodeList = m_objNode.ChildNodes;
                        m_objMoreNodeList = null;
                        m_iLevel++;
                        m_strNodeName = strName;
                        nullFlg = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 現在のNodeの親ノードに移動します。
        /// </summary>
        public virtual void BackParentNode() {
            if (m_iLevel <= 0 || m_objNode == null) {
                return;
            }
            //
            m_objNode = m_objNode.ParentNode;
            m_objNodeList = m_objNode.ChildNodes;
            m_objMoreNodeList = null;
            m_iLevel--;
            m_iIndex = -1;
            m_iNodeIndex = -1;
        }

        /// <summary>
        /// 現在のNodeの子ノードの数を取得します。
        /// </summary>
        public virtual int GetNodesCount() {
            int iLength = 0;
            if (m_objNode == null) {
                return 0;
            }
            //---ヌル配列。
            for (int i=0;i<m_objNodeList.Count;i++) {
                if (m_objNodeList.Item(i).NodeType == XmlNodeType.Element) {
                    iLength++;
                }
            }
            return iLength;
        }

        /// <summary>
        /// 現在のNodeの子ノードの次の要素があるかを確認し、存在した時のみ子ノードのインデックスを進めます。
        /// </summary>
        public virtual bool HasMoreNodes() {
            if (m_objNode == null) {
                return false;
            }
            // Moves to the next element child after m_iIndex and resets the grandchild position.
            // Typical use: while (HasMoreNodes()) { read attributes; while (HasMoreNodeElements())
            // { read attributes } }.
            for (int i = (m_iIndex + 1); i<m_objNodeList.Count ; i++) {
                if (m_objNodeList.Item(i).NodeType == XmlNodeType.Element) {
                    m_iIndex = i;
                    m_iNodeIndex = -1;
                    m_objMoreNodeList = null;
                    return true;;
                }
            }
            return false;
        }

        /// <summary>
        /// 現在示されている子ノードの属性の次の要素があるかを確認し、存在した時のみ子ノードのインデックスを進めます。
        /// </summary>
        public virtual bool HasMoreNodeElements() {
            if (m_objNode == null) {
                return false;
            }
            if (m_iIndex == -1) {
                return false;
            }
            // The grandchild list is loaded on the first call for each child. After the last
            // grandchild both values are reset, so GetCurrentAttributeValue reads the child itself
            // again.
            if (m_iNodeIndex == -1) {
                m_objMoreNodeList = (m_objNodeList.Item(m_iIndex)).ChildNodes;
            }
            for (int i=(m_iNodeIndex + 1) ; i<m_objMoreNodeList.Count ; i++) {
                if (m_objMoreNodeList.Item(i).NodeType == XmlNodeType.Element) {
                    m_iNodeIndex = i;
                    return true;
                }
            }
            m_iNodeIndex = -1;
            m_objMoreNodeList = null;
            return false;
        }

        /// <summary>
        /// 現在のNodeの属性値を読み取ります。子ノードは読み取れません。
        /// </summary>
        public virtual string GetCurrentAttributeValue(string strName) {
            XmlNode objReadNode = null;
            string strValue = "";
            if (m_objNode == null) {
                return strValue;
            }
            if (m_iIndex == -1) {
                return strValue;
            }
            // Reads the current grandchild when one is selected, otherwise the current child; a
            // missing attribute gives an empty string.
            if (m_iNodeIndex == -1) {
                objReadNode = m_objNodeList.Item(m_iIndex);
            }
            else {
                objReadNode = m_objMoreNodeList.Item(this.m_iNodeIndex);
            }
            
            strValue = ((XmlElement)objReadNode).GetAttribute(strName);
            return strValue;
        }

        /// <summary>
        /// ルートノードの属性値を読み取ります。
        /// </summary>
        public virtual string GetRootAttributeValue(string strName) {
            // A document that did not load, or a missing attribute, gives an empty string.
            if (m_objDocument == null || m_objDocument.DocumentElement == null) {
                return "";
            }
            return m_objDocument.DocumentElement.GetAttribute(strName);
        }

        ///////////////////////////////////
        // シリアライズ
        ///////////////////////////////////
        
        /// <summary>
        /// 空のドキュメントを作成し、それに対してRowdataの階層に応じた出力を行います。
        /// ドキュメントの階層が指定階層より少なかった場合は指定階層分まで構成します。
        /// </summary>
        public virtual void CreateEmptyDocument(int ilevel) {
            m_objDocument = new XmlDocument();
            m_objNode = null;
            m_iLevel = 0;
            m_iIndex = -1;
            m_iNodeIndex = -1;
            // At least one depth. There are depth + 1 slots, so CreateElement and AppendNode
            // accept depths 1 to depth + 1.
            if (ilevel < 1) {
                ilevel = 1;
            }
            m_objElement = new XmlElement[ilevel + 1];
            m_objText = new XmlText[ilevel + 1];
            for (int i=0 ; i<m_objElement.Length ; i++) {
                m_objElement[i] = null;
                m_objText[i] = null;
            }
        }
        
        /// <summary>
        /// 二重化のelementsを初期化します。
        /// </summary>
        public virtual void CreateElement(int ilevel, string strName) {
            if (m_objDocument == null) {
                return;
            }
            if (m_objElement.Length < ilevel) {
                return;
            }
            if (ilevel <= 0) {
                return;
            }
            // Depth n uses slot n - 1; the text node made with it holds the element name plus
            // "txt", for example "Logo" gives "Logotxt".
            int iEntry = ilevel - 1;
            m_objElement[iEntry] = m_objDocument.CreateElement(strName);
            m_objText[iEntry] = m_objDocument.CreateTextNode(strName + "txt");
        }
        
        /// <summary>
        /// 指定した親Elementに対して、指定ノードel小ノードを追加します。
        /// </summary>
        public virtual void AppendNode(int ilevel) {
            if (m_objDocument == null) {
                return;
            }
            if (m_objElement.Length < ilevel) {
                return;
            }
            if (ilevel <= 0) {
                return;
            }
            int iEntry = ilevel - 1;
            // Depth 1 attaches to the document, deeper ones to the element still held one slot up.
            // Appending clears this slot and every deeper one, so children go first and depth 1
            // last; attributes must be set before this call.
            if (iEntry == 0) {
                m_objDocument.AppendChild(m_objElement[iEntry]);
            }
            else {
                m_objElement[iEntry-1].AppendChild(m_objElement[iEntry]);
            }
            for (int i=iEntry;i<m_objElement.Length;i++) {
                m_objElement[i] = null;
            }
        }
        
        /// <summary>
        /// 指定した親Elementの下に子ノードを追加します。
        /// </summary>
        public virtual void AppendText(int ilevel) {
            if (m_objDocument == null) {
                return;
            }
            if (m_objText.Length < ilevel) {
                return;
            }
            if (ilevel <= 0) {
                return;
            }
            int iEntry = ilevel - 1;
            // The text made at this depth goes under the element one depth up, or under the
            // document at depth 1; only text slots are cleared, so the elements stay available.
            if (iEntry == 0) {
                m_objDocument.AppendChild(m_objText[iEntry]);
            }
            else {
                m_objElement[iEntry-1].AppendChild(m_objText[iEntry]);
            }
            for (int i=iEntry ; i<m_objText.Length ; i++) {
                m_objText[i] = null;
            }
        }
        
        /// <summary>
        /// 指定した親Elementに属性値を与えます。
        /// </summary>
        public virtual void SetAttribute(int ilevel, string strName, string strValue) {
            SetAttribute(ilevel, strName, strValue, "", "");
        }

        /// <summary>
        /// 指定した親Elementに属性値を与えます。(prefix, Namespaceあり版)
        /// </summary>
        public virtual void SetAttribute(int ilevel, string strName, string strValue, string strPrefix, string strNameSpace) {
            if (m_objDocument == null) {
                return;
            }
            if (m_objElement.Length < ilevel) {
                return;
            }
            if (ilevel <= 0) {
                return;
            }
            int iEntry = ilevel - 1;
            if (m_objElement[iEntry] == null) {
                return;
            }
            // Without both a prefix and a namespace the attribute is set plainly; with both, a
            // namespaced attribute is created and attached. An empty slot, for example after
            // AppendNode cleared it, makes this do nothing.
            if ((strNameSpace.Length == 0) || (strPrefix.Length == 0)) {
                m_objElement[iEntry].SetAttribute(strName, strValue);
                return;
            }
            XmlAttribute objXmlAttr = m_objDocument.CreateAttribute(strPrefix, strName, strNameSpace);
            objXmlAttr.Value = strValue;
            m_objElement[iEntry].SetAttributeNode(objXmlAttr);            
        }
        
        /// <summary>
        /// シリアライズしてXMLファイルを生成します。
        /// </summary>
        public virtual void Serialize(string strFileName) {
            Stream theStream = null;
            //---ファイル取得。
            theStream = new FileStream((new FileInfo(strFileName)).FullName, FileMode.Create);
            StreamWriter theStreamWriter = new StreamWriter(theStream, Encoding.UTF8);
            XmlSerializer theSerializer = new XmlSerializer(typeof(XmlDocument));
            try {
                theSerializer.Serialize(theStreamWriter, m_objDocument);
            }
            catch (Exception exception) {
                throw exception;
            }
            finally {
                theStream.Close();
            }
        }
        
        /// <summary>
        /// スキーマチェック時のエラー記録用コールバックメソッドです。
        /// </summary>
        protected void CallbackValidationError(object sender, ValidationEventArgs args) {
            // Throwing here aborts the Load that ran validation; ParseFile catches the exception.
            throw new XmlException(args.Message, args.Exception);
        }
        
    }
}
