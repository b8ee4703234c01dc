/*
 * Loads a statistics XML document from an embedded resource, a file or an in-memory string,
 * validating it against an embedded XSD, and then either walks it with a cursor or builds a new
 * document level by level and serializes it. ParseFile picks the source and schema from the
 * resource flag given to the constructor and fills the shared document field. ReadRootNode must
 * run before MoveChildNode, BackParentNode and the iteration calls, which all share the current
 * node, its child list and two indexes. The build calls share per-level element and text slots
 * that CreateEmptyDocument sizes, so it has to come first. Serialize writes whatever document is
 * current.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.PointOfService;
using ByteArray=jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
    /// <summary>
    /// The current node, its child list, the level and the two indexes form one cursor that every
    /// navigation call resets or advances. m_iIndex points at an element in m_objNodeList and
    /// m_iNodeIndex at an element in m_objMoreNodeList, with -1 meaning none is selected.
    /// m_objElement and m_objText hold, per build level, the element and text node not yet
    /// attached.
    /// </summary>
    public class StatisticsParser
    {
    // メンバ変数定義
        /// <summary>
        /// ドキュメントオブジェクト
        /// </summary>
        protected XmlDocument 		m_objDocument;
        /// <summary>
        /// リソースフラグ
        /// </summary>
        protected int 				m_iResource;
        /// <summary>
        /// ファイル名
        /// </summary>
        protected string 			m_strFileName;
        /// <summary>
        /// トップタグ名
        /// </summary>
        protected string 			m_strTopTagName;
        /// <summary>
        /// 処理中ノード名
        /// </summary>
        protected string 			m_strNodeName;
        /// <summary>
        /// パース中XMLノード
        /// </summary>
        protected XmlNode 			m_objNode;
        /// <summary>
        /// パース中XMLノードリスト
        /// </summary>
        protected XmlNodeList 		m_objNodeList;
        /// <summary>
        /// パース中XMLノードリスト
        /// </summary>
        protected XmlNodeList 		m_objMoreNodeList;
        /// <summary>
        /// パースレベル
        /// </summary>
        protected int 				m_iLevel;
        /// <summary>
        /// パース方式
        /// </summary>
        protected int 				m_iParseMode;
        /// <summary>
        /// XMLEment配列
        /// </summary>
        protected XmlElement[] 		m_objElement		= new XmlElement[1];
        /// <summary>
        /// XMLText配列
        /// </summary>
        protected XmlText [] 		m_objText		= new XmlText[1];
        /// <summary>
        /// ノードカウント
        /// </summary>
        protected int 				m_iIndex = -1;
        /// <summary>
        /// サブノードカウント
        /// </summary>
        protected int 				m_iNodeIndex = -1;

    // 構築／消滅
        /// <summary>
        /// パーサーの初期化
        /// </summary>
        /// <param name="iResource">読み込むリソースフラグ</param>
        public StatisticsParser(int iResource)
        {
            // The flag decides where ParseFile takes its data from: 1 an embedded resource, 2 a
            // file path, 3 a string whose bytes, as ByteArray yields them, are parsed as the XML.
            // It can't be changed after construction.
            m_iResource = iResource;
        }

    // パブリックメソッド　
        /// <summary>
        /// XML形式のファイルをパースし、ドキュメントオブジェクトを生成
        /// </summary>
        /// <param name="strFileName">パースするファイル名</param>
        public virtual void ParseFile(string strFileName)
        {
            // メンバ変数を初期化
            m_objDocument = null;
            // Parsing discards any earlier document and cursor, so the navigation calls see no
            // current node until ReadRootNode runs again.
            m_objNode = null;
            m_iLevel = 0;
            m_iIndex = -1;
            m_iNodeIndex = -1;
            
            // ファイル名の設定
            m_strFileName = strFileName;

            // ストリームを設定する
            Stream objFileStream = null;
            // Two streams over the same data are opened because mode 2 reads the data twice and
            // each read consumes its stream. The other modes read only the first stream.
            Stream objFileStreamX = null;

            // XMLSchema設定
            XmlSchema xsSchemaSet = new XmlSchema();
            // The handler throws, so the first validation error, or warning, ends the load inside
            // the try block below.
            ValidationEventHandler validationError = new ValidationEventHandler(CallbackValidationError);
        
            switch (m_iResource)
            {
                case 1:
                    // A resource that isn't embedded fails here as a parse failure, the way a saved
                    // file that can't be opened does in mode 2, so callers fall back on it.
                    try{
                    objFileStream = GetResourceStream(m_strFileName);
                    objFileStream = new BufferedStream(objFileStream);
                    objFileStreamX = new BufferedStream(GetResourceStream(m_strFileName));
                    
                    // Only the part after the last '/' is compared:
                    // "/mivolix/xml/stat/statistics.xml" gives "statistics.xml" and selects mode 4
                    // with the statistics schema. A name without '/' gives LastIndexOf -1, so the
                    // whole name is compared.
                    if (m_strFileName.Substring(m_strFileName.LastIndexOf("/") + 1
                        , m_strFileName.Length - (m_strFileName.LastIndexOf("/") + 1)).Equals(StatisticsParserConst.DVS_STR_COMMON_PROPERTIES_FILENAME))
                    {
                        m_iParseMode = 4;
                        xsSchemaSet = XmlSchema.Read(GetResourceStream(StatisticsParserConst.DVS_STR_SCHEMA_STATISTICS), validationError);
                    }
                    else
                    {
                        m_iParseMode = 3;   // スキーマに合わせて、他を検索すればいいようにフラグをたてておく。
                        xsSchemaSet = XmlSchema.Read(GetResourceStream(StatisticsParserConst.DVS_STR_SCHEMA_DEVICE), validationError);
                    }
                    }catch(Exception eX){
                        throw new PosControlException("A resource wasn't opened. (" + m_strFileName + ")", ErrorCode.Illegal, eX);
                    }
                    break;
                case 2:
                    try{
                        FileInfo objFile = new FileInfo(m_strFileName);
                        objFileStream = new FileStream(objFile.FullName,FileMode.Open,FileAccess.Read);
                        objFileStreamX = new FileStream(objFile.FullName,FileMode.Open,FileAccess.Read);
                        
                        m_iParseMode = 2;
                        xsSchemaSet = XmlSchema.Read(GetResourceStream(StatisticsParserConst.DVS_STR_SCHEMA_SAVEDATA), validationError);
                    }catch(Exception eX){
                        throw new PosControlException("A saved file wasn't opened. (" + m_strFileName + ")", ErrorCode.Illegal, eX);
                    }
                    break;
                case 3:
                    // An empty string returns before any stream or document is made. The document
                    // stays null, so a following ReadRootNode reports that no document exists.
                    if(strFileName.Length <= 0)
                    {
                        return;
                    }
                    ByteArray	tmpByteArray = new ByteArray(m_strFileName);
                    objFileStream = new MemoryStream(tmpByteArray.GetBytes());
                    objFileStreamX = new MemoryStream(tmpByteArray.GetBytes()); 

                    // Text input is validated against the same saved-data schema as a file in mode
                    // 2, and it also takes the double read below.
                    m_iParseMode = 2;
                    xsSchemaSet = XmlSchema.Read(GetResourceStream(StatisticsParserConst.DVS_STR_SCHEMA_SAVEDATA), validationError);
                    break;
            }

            XmlReaderSettings objSettings = ValidatingSettings(validationError);
            XmlReader xmlValidatingReader = null;
            try
            {
                objSettings.Schemas.Add(xsSchemaSet);
                // Only saved data (mode 2) is first loaded into a throwaway document from the
                // second stream and then loaded again for real. Resource modes 3 and 4 go straight
                // to the single load.
                if(m_iParseMode == 2)
                {
                    xmlValidatingReader = XmlReader.Create(objFileStreamX, objSettings);
                    new XmlDocument().Load(xmlValidatingReader);
                    xmlValidatingReader.Close();
                }
                xmlValidatingReader = XmlReader.Create(objFileStream, objSettings);

                m_objDocument = new XmlDocument();
                m_objDocument.Load(xmlValidatingReader);
            }
            catch (Exception eX)
            {
                // Exceptions thrown by the validation handler, malformed XML, and a null stream
                // from a resource flag other than 1 to 3 all surface here as a Failure, with the
                // cause as the inner exception.
                throw new PosControlException("It failed in the Parsing.", ErrorCode.Failure, eX);
            }
            finally
            {
                if (null != xmlValidatingReader)
                {
                    xmlValidatingReader.Close();
                    objFileStreamX.Close();
                    objFileStream.Close();
                }
            }
        }

        /// <summary>
        /// The settings of a validating XmlReader (not XmlValidatingReader, which finds no declaration in the
        /// schemas added to it under Mono): it reports warnings too, as XmlValidatingReader does, to the handler,
        /// and fetches no external entities or DTDs.
        /// </summary>
        public static XmlReaderSettings ValidatingSettings(ValidationEventHandler validationError)
        {
            XmlReaderSettings objSettings = new XmlReaderSettings();
            objSettings.ValidationType = ValidationType.Schema;
            objSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            objSettings.ValidationEventHandler += validationError;
            objSettings.XmlResolver = null;
            return objSettings;
        }

        /// <summary>
        /// ルートノードの取得
        /// </summary>
        /// <param name="strTagName">タグ名</param>
        public virtual void ReadRootNode(string strTagName)
        {
            if(null == m_objDocument)
            {
                throw new PosControlException("Document doesn't exist.",ErrorCode.Failure);
            }
            
            // メンバ変数を初期化
            m_strTopTagName = strTagName;
            m_objNode = null;
            // Setting the level to 0 makes this node the floor that BackParentNode never climbs
            // above.
            m_iLevel = 0;
            m_iIndex = -1;
            m_iNodeIndex = -1;

            try
            {
                // ドキュメントからノードを取得
                XmlNodeList objBuffer = m_objDocument.GetElementsByTagName(m_strTopTagName);
                // Only the first element with the tag anywhere in the document is taken. When none
                // exists, Item(0) gives null and reading ChildNodes throws, which becomes the
                // "node doesn't exist" error below.
                m_objNode = objBuffer.Item(0);
                m_objNodeList = m_objNode.ChildNodes;
                m_strNodeName = m_strTopTagName;

                // Clearing the inner list means a HasMoreNodes call must come before
                // HasMoreNodeElements can read any grandchildren.
                m_objMoreNodeList = null;
            }
            catch (Exception)
            {
                throw new PosControlException(strTagName + " node doesn't exist.",ErrorCode.Failure);
            }
        }

        /// <summary>
        /// 子ノードへの移動
        /// </summary>
        /// <param name="strName">タグ名(nameアトリビュート参照)</param>
        public virtual void MoveChildNode(string strName)
        {
            if(null == m_objDocument)
            {
                throw new PosControlException("Document doesn't exist.",ErrorCode.Failure);
            }
            if(null == m_objNode)
            {
                throw new PosControlException("A node doesn't exist.",ErrorCode.Failure);
            }

            XmlNode objBuffer = null;
            bool bFlag = true;

            // The cursor is cleared before the search. A name that matches no child therefore
            // leaves no current node: GetNodesCount returns 0 and BackParentNode throws until
            // ReadRootNode runs again.
            m_objNode = null;
            m_iIndex = -1;
            m_iNodeIndex = -1;

            for (int i = 0; i < m_objNodeList.Count; i++)
            {
                objBuffer = m_objNodeList.Item(i);

                // Matching uses the "Name" attribute, not the tag name, and the first matching
                // element child wins; text and comment children are skipped. GetAttribute returns
                // "" when the attribute is absent, so an empty strName matches the first element
                // child that has no Name.
                if (objBuffer.NodeType.Equals(XmlNodeType.Element) && ((XmlElement)objBuffer).GetAttribute("Name").Equals(strName))
                {
                    m_objNode = m_objNodeList.Item(i);

                    m_objNodeList = m_objNode.ChildNodes;
                    m_objMoreNodeList = null;
                    // Each successful move raises the level by one, which lets BackParentNode
                    // climb back exactly as many times.
                    m_iLevel++;
                    m_strNodeName = strName;

                    bFlag = false;
                    break;
                }
            }

            if(bFlag)
            {
                throw new PosControlException(strName + " node doesn't exist.",ErrorCode.Failure);
            }
        }

        /// <summary>
        /// 親ノードへの移動
        /// </summary>
        public virtual void BackParentNode()
        {
            if(null == m_objNode)
            {
                throw new PosControlException("A node doesn't exist.",ErrorCode.Failure);
            }
            // At level 0, the root chosen by ReadRootNode, the call does nothing, so extra calls
            // stay at the root.
            if(0 >= m_iLevel)
            {
                return;
            }

            m_objNode = m_objNode.ParentNode;
            
            m_objNodeList = m_objNode.ChildNodes;
            m_objMoreNodeList = null;
            m_iLevel--;

            // Moving up restarts iteration, so the next HasMoreNodes call returns the parent's
            // first element child.
            m_iIndex = -1;
            m_iNodeIndex = -1;
        }

        /// <summary>
        /// エレメントノードの数を取得
        /// </summary>
        /// <returns>ノード数</returns>
        public virtual int GetNodesCount()
        {
            // Counts only element children of the current node and doesn't move the cursor. For
            // example, children [text, Item, comment, Item] give 2.
            int iCount = 0;
            if(null == m_objNode)
            {
                return 0;
            }

            for (int i = 0; i < m_objNodeList.Count; i++)
            {
                if (m_objNodeList.Item(i).NodeType.Equals(XmlNodeType.Element))
                {
                    iCount++;
                }
            }
            return iCount;
        }
        
        /// <summary>
        /// エレメントノードが存在するか確認
        /// </summary>
        /// <returns>ノードが存在：true、存在しない：false</returns>
        public virtual bool HasMoreNodes()
        {
            if(null == m_objNode)
            {
                return false;
            }

            // Scanning starts after the last element returned, so children [text, A, text, B] give
            // true at index 1, true at index 3, then false. After false, m_iIndex stays where it
            // is, so further calls keep returning false until a navigation call resets it.
            for(int i = m_iIndex + 1; i < m_objNodeList.Count; i++)
            {
                if(m_objNodeList.Item(i).NodeType.Equals(XmlNodeType.Element))
                {
                    m_iIndex = i;
                    // Selecting a new element restarts any inner iteration over its children.
                    m_iNodeIndex = -1;
                    m_objMoreNodeList = null;
                    return true;
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// エレメントノードが存在するか確認
        /// </summary>
        /// <returns>ノードが存在：true、存在しない：false</returns>
        public virtual bool HasMoreNodeElements()
        {
            if(null == m_objNode)
            {
                return false;
            }

            // Inner iteration needs an element that HasMoreNodes has already selected.
            if(-1 == m_iIndex)
            {           
                return false;
            }
            if (-1 == m_iNodeIndex)
            {
                // The grandchild list is fetched only when an inner pass starts, so the calls that
                // follow walk that same list.
                m_objMoreNodeList = m_objNodeList.Item(m_iIndex).ChildNodes;
            }
            
            for(int i = m_iNodeIndex + 1; i < m_objMoreNodeList.Count; i++)
            {
                if(m_objMoreNodeList.Item(i).NodeType.Equals(XmlNodeType.Element))
                {
                    m_iNodeIndex = i;
                    return true;
                }
            }

            // When the grandchildren run out, the inner state resets. GetCurrentAttributeValue
            // then reads the outer element again, and the next call starts over from its first
            // grandchild.
            m_iNodeIndex = -1;
            m_objMoreNodeList = null;
            return false;
        }

        /// <summary>
        /// アトリビュート値を取得
        /// </summary>
        /// <param name="strName">アトリビュート名</param>
        /// <returns>アトリビュート値</returns>
        public virtual string GetCurrentAttributeValue(string strName)
        {
            XmlNode objNode = null;
            string strValue = "";

            if(null == m_objNode)
            {
                return strValue;
            }
            if(-1 == m_iIndex)
            {
                return strValue;
            }

            // While an inner iteration is active, the attribute comes from the current grandchild;
            // otherwise it comes from the element chosen by HasMoreNodes. With no node or no
            // selected element, "" is returned.
            if(-1 == m_iNodeIndex)
            {           
                objNode = m_objNodeList.Item(m_iIndex);
            }else{
                objNode = m_objMoreNodeList.Item(m_iNodeIndex);
            }
            
            strValue = ((XmlElement)objNode).GetAttribute(strName);
            return strValue;
        }

        /// <summary>
        /// 空ドキュメントのXMLオブジェクトを作成
        /// </summary>
        /// <param name="ilevel">作成するエレメントの深さ</param>
        public virtual void CreateEmptyDocument(int ilevel)
        {
            // Replaces any parsed document and clears the cursor, so the navigation calls see no
            // node afterwards.
            m_objDocument = new XmlDocument();
            m_objNode = null;
            m_iLevel = 0;
            m_iIndex = -1;
            m_iNodeIndex = -1;

            // A level below 1 is raised to 1. The slot arrays get one entry more than the level,
            // so CreateEmptyDocument(3) makes four slots, and the build calls then accept levels 1
            // to 4.
            if(ilevel < 1)
            {
                ilevel = 1;
            }

            m_objElement = new XmlElement[ilevel + 1];
            m_objText = new XmlText[ilevel + 1];
            for(int i = 0; i < m_objElement.Length; i++)
            {
                m_objElement[i] = null;
                m_objText[i] = null;
            }
        }

        /// <summary>
        /// エレメント作成
        /// </summary>
        /// <param name="ilevel">エレメントを作成する層</param>
        /// <param name="strName">エレメント名</param>
        public virtual void CreateElement(int ilevel, string strName)
        {
            if(null == m_objDocument)
            {
                return;
            }
            if(m_objElement.Length < ilevel)
            {
                return;
            }
            if(ilevel <= 0)
            {
                return;
            }
            
            // Levels are 1-based: level n uses slot n-1. A level below 1 or beyond the slot count
            // is ignored without an error.
            int i = ilevel - 1;
            m_objElement[i] = m_objDocument.CreateElement(strName);
            // The paired text node starts with the element name plus "txt" as its value. It is
            // attached only if AppendText is called for that level.
            m_objText[i] = m_objDocument.CreateTextNode(strName + "txt");
        }

        /// <summary>
        /// エレメントの追加
        /// </summary>
        /// <param name="ilevel">エレメントを追加する層</param>
        public virtual void AppendNode(int ilevel)
        {
            if(null == m_objDocument)
            {
                return;
            }
            if(m_objElement.Length < ilevel)
            {
                return;
            }
            if(ilevel <= 0)
            {
                return;
            }

            int i = ilevel - 1;
            // Level 1 attaches to the document itself; deeper levels attach to the element still
            // held one slot up, so that parent must already be created and not yet appended. A
            // working order is CreateElement(1,"SaveData"), CreateElement(2,"Category"),
            // AppendNode(2), AppendNode(1).
            if(i == 0)
            {
                m_objDocument.AppendChild(m_objElement[i]);
            }else{
                m_objElement[i-1].AppendChild(m_objElement[i]);
            }
            
            // Appending clears this slot and every deeper one, so children must be appended before
            // their parent. Appending the parent first leaves any child still waiting in a deeper
            // slot out of the tree.
            for(int j = i; j < m_objElement.Length; j++)
            {
                m_objElement[j] = null;
            }
        }
        
        /// <summary>
        /// 値の追加
        /// </summary>
        /// <param name="ilevel">値を追加する層</param>
        public virtual void AppendText(int ilevel)
        {
            if(null == m_objDocument)
            {
                return;
            }
            if(m_objText.Length < ilevel)
            {
                return;
            }
            if(ilevel <= 0)
            {
                return;
            }

            int i = ilevel - 1;
            // The text node made for level n is attached to the element of level n-1, the same
            // parent AppendNode(n) uses, and not to the level-n element itself.
            if(i == 0)
            {
                m_objDocument.AppendChild(m_objText[i]);
            }else{
                m_objElement[i-1].AppendChild(m_objText[i]);
            }
            
            // Only the text slots are cleared here, so the level's element is still available to
            // AppendNode.
            for(int j = i; j < m_objText.Length; j++)
            {
                m_objText[j] = null;
            }
        }

        /// <summary>
        /// アトリビュートの追加
        /// </summary>
        /// <param name="ilevel">アトリビュートを追加する層</param>
        /// <param name="strName">アトリビュート名</param>
        /// <param name="strValue">アトリビュート値</param>
        public virtual void SetAttribute(int ilevel, string strName, string strValue)
        {
            this.SetAttribute(ilevel, strName, strValue, "", "");
        }

        /// <summary>
        /// プレフィックス付きアトリビュートの追加
        /// </summary>
        /// <param name="ilevel">アトリビュートを追加する層</param>
        /// <param name="strName">アトリビュート名</param>
        /// <param name="strValue">アトリビュート値</param>
        /// <param name="strPrefix">プレフィックス名</param>
        /// <param name="strNameSpace">プレフィックスのネームスペース</param>
        public virtual void SetAttribute(int ilevel, string strName, string strValue, string strPrefix, string strNameSpace)
        {
            if(null == m_objDocument)
            {
                return;
            }
            if(m_objElement.Length < ilevel)
            {
                return;
            }
            if(ilevel <= 0)
            {
                return;
            }

            int i = ilevel - 1;
            // If the slot's element has already been appended or was never created, the call does
            // nothing.
            if(null == m_objElement[i])
            {
                return;
            }
            
            // A namespaced attribute is made only when both prefix and namespace are non-empty.
            // The three-argument overload passes empty strings, so it always uses the plain form.
            if((strNameSpace.Length == 0) || (strPrefix.Length == 0))
            {
                m_objElement[i].SetAttribute(strName, strValue);
            }else{
                XmlAttribute objAttr = m_objDocument.CreateAttribute(strPrefix, strName, strNameSpace);
                objAttr.Value = strValue; 

                m_objElement[i].SetAttributeNode(objAttr);
            }
        }

        /// <summary>
        /// 値の編集
        /// </summary>
        /// <param name="ilevel">値を編集する層</param>
        /// <param name="strValue">値</param>
        public virtual void SetText(int ilevel, string strValue)
        {
            if(null == m_objDocument)
            {
                return;
            }
            if(m_objText.Length < ilevel)
            {
                return;
            }
            if(ilevel <= 0)
            {
                return;
            }

            int i = ilevel - 1;
            if(null == m_objText[i])
            {
                return;
            }
            
            // This replaces the "txt" placeholder. It must happen before AppendText, which clears
            // the slot; the attached node keeps whatever value it had then.
            m_objText[i].Value = strValue;
        }
        
        /// <summary>
        /// シリアライズ
        /// </summary>
        /// <param name="strCodeType">コード体系</param>
        /// <returns>シリアライズデータ</returns>
        public virtual string Serialize(string strCodeType)
        {
            MemoryStream stmAsStream = new MemoryStream();
            // ストリームを設定する
            StreamWriter objStreamWriter = new StreamWriter(stmAsStream, Encoding.UTF8);
          
            // 指定されたドキュメントをXMLに書き出す
            XmlSerializer objXmlSerializer = new XmlSerializer(typeof(XmlDocument));
            // XmlSerializer writes the XmlDocument through a UTF-8 writer into memory. The stream
            // is then rewound and read back, so the return value is the XML text.
            objXmlSerializer.Serialize(objStreamWriter, m_objDocument);

            stmAsStream.Position = 0;
            return new StreamReader(stmAsStream, Encoding.UTF8).ReadToEnd();

        }

        /// <summary>
        /// シリアライズ
        /// </summary>
        /// <param name="strCodeType">コード体系</param>
        /// <param name="strFileName">シリアライズファイル名</param>
        public virtual void Serialize(string strCodeType, string strFileName)
        {
            Stream objFileStream = null;

            // ファイルを設定する
            objFileStream = new FileStream((new FileInfo(strFileName)).FullName, FileMode.Create);
            // ストリームを設定する
            StreamWriter objStreamWriter = new StreamWriter(objFileStream, Encoding.UTF8);
          
            // 指定されたドキュメントをXMLに書き出す
            XmlSerializer objXmlSerializer = new XmlSerializer(typeof(XmlDocument));
            try{
                objXmlSerializer.Serialize(objStreamWriter, m_objDocument);
            }catch(Exception eX){
                throw eX;
            }finally{
                // The file stream is closed whether or not serialization throws.
                objFileStream.Close();
            }
             
        }

    // プロテクテッドメソッド　
        /// <summary>
        /// リソースを読み込む
        /// </summary>
        /// <param name="strFileName">ファイル名</param>
        /// <returns>ストリーム</returns>
        protected virtual Stream GetResourceStream(string strFileName)
        {
            Assembly objTargetAssembly = null;
            objTargetAssembly = Assembly.GetExecutingAssembly();
            
            string[] arrStr = objTargetAssembly.GetManifestResourceNames();

            Stream stmAsStream = null;
            // Only the file-name part is used. It is matched as a suffix of the executing
            // assembly's manifest resource names, so "/mivolix/xml/stat/device.xsd" is looked up
            // as "device.xsd". The first name ending with it wins, and null is returned when none
            // does.
            string strFile = System.IO.Path.GetFileName(strFileName);

            for(int i = 0; i< arrStr.Length; i++)
            {
                if(arrStr[i].EndsWith(strFile))
                {
                    stmAsStream = objTargetAssembly.GetManifestResourceStream(arrStr[i]);
                    break;
                }
            }
        
            return stmAsStream;
        }

        
        /// <summary>
        /// エラー発生時に行う処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="args">イベントデータ</param>
        protected void CallbackValidationError(object sender, ValidationEventArgs args)
        {
            // Throwing here turns every reported issue into an exception out of XmlDocument.Load,
            // which ParseFile wraps as a parse failure.
            throw new XmlException(args.Message, args.Exception);
        }
    }
}
