using System;
using System.Collections;
using System.Xml;

namespace jp.co.mivolix.uposcommon.util
{
	/// <summary> Reference variables set for UPOS base classes.  </summary>
	public class CommonOPOSEntry
	{
		public CommonOPOSEntry()
		{
		}
		/// <summary> Gets node that relates to node name & node value pair in
		/// node list of a given element.  
		/// </summary>
		/// <param name="listAttributes">Element node to find</param>
		/// <param name="strAttributeName">Name of attribute </param>
		/// <returns>XmlNode</returns>
		/// <since>1.0.0.0</since>
		public static System.Xml.XmlNode GetAttributeNode(System.Xml.XmlAttributeCollection listAttributes, System.String strAttributeName)
		{

			// The name match is exact and case-sensitive. The first match wins, and null is
			// returned when nothing matches.
			System.Xml.XmlNode element = null;
			
			for (System.Int32 i = 0; i < listAttributes.Count; i++)
			{
				element = listAttributes.Item(i);
				
				if (element.NodeType != System.Xml.XmlNodeType.Attribute)
				{
					element = null;
				}
				else
				{
					if (strAttributeName.Equals(element.Name))
					{
						break;
					}
					else
					{
						element = null;
					}
				}
			}
			
			return element;
		}
		/// <summary> Gets all elements node.  
		/// </summary>
		/// <param name="xmlTree">Whole XML DOM tree </param>
		/// <param name="strKey">Element name to find </param>
		/// <returns> Element node with element name </returns>
		/// <since>1.0.0.0</since>
		public static System.Collections.ArrayList GetNodes(System.Xml.XmlDocument xmlTree, System.String strKey)
		{

			System.Collections.ArrayList elements = new System.Collections.ArrayList(0);
			// GetElementsByTagName matches at any depth in document order, so nested elements of
			// the same name are included. The result is an empty list, never null, when nothing
			// matches.
			System.Xml.XmlNodeList baseElements = xmlTree.GetElementsByTagName(strKey);
			
			if (baseElements == null)
			{
				return elements;
			}

			System.Xml.XmlNode element = null;
			
			for (System.Int32 i = 0; i < baseElements.Count; i++)
			{
				element = baseElements[i];
				
				if (element.NodeType == System.Xml.XmlNodeType.Element)
				{
					elements.Add(element);
				}
			}
			
			return elements;
		}
		/// <summary> Gets attribute value. 
		/// It will return string value that is located between root / 
		/// root target / root target attribute. 
		///</summary>
		/// <param name="xmlTree">Whole XML DOM tree</param>
		/// <param name="strElementType">Element name to find</param>
		/// <param name="strElementAttribute">Attribute name of relative strElementType</param>
		/// <param name="strElementName">Element attribute value</param>
		/// <param name="strAttributeName">Element attribute value</param>
		/// <returns>String attribute value</returns>
		/// <since>1.0.0.0</since>
		public static System.String GetAttributeValue(System.Xml.XmlDocument xmlTree, System.String strElementType, System.String strElementAttribute, System.String strElementName, System.String strAttributeName)
		{
			
			// This picks the first strElementType element whose strElementAttribute equals
			// strElementName and returns that element's strAttributeName value. Every element of
			// that type must carry strElementAttribute, or reading its Value throws
			// NullReferenceException. No match, or a missing target attribute, returns "".
			System.Collections.ArrayList specifiedNodes = GetNodes(xmlTree, strElementType);
			System.Xml.XmlNode targetElementAttribute = null;
			System.String attributeValue = "";
			
			foreach (System.Xml.XmlNode node in specifiedNodes)
			{
				targetElementAttribute = GetAttributeNode(node.Attributes, strElementAttribute);
				if (strElementName.Equals(targetElementAttribute.Value))
				{
					targetElementAttribute = GetAttributeNode(node.Attributes, strAttributeName);
					if (targetElementAttribute == null)
					{
						break;
					}

					attributeValue = targetElementAttribute.Value;
					break;
				}
			}
			
			return attributeValue;
		}
		/// <summary>Gets attribute value. 
		/// It will return string value that is located between root / root target attribute. 
		/// </summary>
		/// <param name="xmlTree">Whole XML DOM tree</param>
		/// <param name="strElementType">Element name to find</param>
		/// <param name="strElementAttrivute">Attribute name of relative strElementType</param>
		/// <returns>String attribute value</returns>
		/// <since>1.0.0.0</since>
		public static System.String GetAttributeValue(System.Xml.XmlDocument xmlTree, System.String strElementType, System.String strElementAttrivute)
		{
			
			System.Collections.ArrayList specifiedNodes = GetNodes(xmlTree, strElementType);
			System.Xml.XmlNode targetElementAttribute = null;
			System.String attributeValue = "";
			
			// Only the first element of the given type is examined. If it lacks the attribute the
			// result is "", even when later elements have it.
			foreach (System.Object node in specifiedNodes)
			{
				targetElementAttribute = GetAttributeNode((((System.Xml.XmlNode) node)).Attributes, strElementAttrivute);
				if (targetElementAttribute == null)
				{
					break;
				}
				attributeValue = targetElementAttribute.Value;
				break;
			}
			
			return attributeValue;
		}
		/// <summary> Change data according to data-type.
		/// The list is below.
		/// 1.localIf and client program (type is String) -> String
		/// 2.localIf and client program (type is Boolean) -> bool
		/// 3.localIf and client program (type is Character) -> char
		/// 4.localIf and client program (type is Integer) -> int
		/// 5.localIf and client program (type is Long) -> long
		/// 6.localIf and client program (type is Byte) -> byte
		/// 7.localIf and client program (type is Short) -> short
		/// 8.localIf and client program (type is Double) -> double
		/// 9.localIf and client program (type is Float) -> Float
		/// 10.localIf and client program (type is URI) -> URI
		/// </summary>
		/// <param name="strValue">Value to convert</param>
		/// <param name="strType">Type of variables</param>
		/// <returns>Object</returns>
		/// <since>0.1.0.0</since>
		public static System.Object GetValue(System.String strValue, System.String strType)
		{
			// Type names are case-sensitive, and an unknown name returns null. Conversions use the
			// current culture, so whether "1.5" parses as Double depends on the decimal separator.
			// Boolean accepts "True" or "False" in any case, and Character needs exactly one char.
			System.Object ret = null;
			switch (strType)
			{
				// String
				case "String": 
					// A new string is built from the chars instead of returning strValue itself.
					ret = new System.String(strValue.ToCharArray());
					break;
				// bool
				case "Boolean": 
					ret = System.Convert.ToBoolean(strValue);
					break;
				// char
				case "Character": 
					ret = System.Convert.ToChar(strValue);
					break;
				// int
				case "Integer": 
					ret = System.Convert.ToInt32(strValue);
					break;
				// long
				case "Long": 
					ret = System.Convert.ToInt64(strValue);
					break;
				// byte
				case "Byte": 
					ret = System.Convert.ToByte(strValue);
					break;
				// short
				case "Short": 
					ret = System.Convert.ToInt16(strValue);
					break;
				// double
				case "Double": 
					ret = System.Convert.ToDouble(strValue);
					break;
				// float
				case "Float": 
					ret = System.Convert.ToSingle(strValue);
					break;
				// URI
				case "URI": 
					ret = new System.Uri(strValue);
					break;
				}
			return ret;
		}
		/// <summary> Gets the data-type. 
		/// The list is below.
		/// 1.localIf and client program (type is String) -> typeof(String)
		/// 2.localIf and client program (type is Boolean) -> typeof(bool)
		/// 3.localIf and client program (type is Character) -> typeof(char)
		/// 4.localIf and client program (type is Integer) -> typeof(int)
		/// 5.localIf and client program (type is Long) -> typeof(long)
		/// 6.localIf and client program (type is Byte) -> typeof(byte)
		/// 7.localIf and client program (type is Short) -> typeof(short)
		/// 8.localIf and client program (type is Double) -> typeof(double)
		/// 9.localIf and client program (type is Float) -> typeof(float)
		/// 10.localIf and client program (type is URI) -> typeof(URI)
		/// </summary>
		/// <param name="strType">strType is type of value</param>
		/// <returns>data-type</returns>
		/// <since>0.1.0.0</since>
		public static System.Type GetType(System.String strType)
		{
			// This uses the same type names as GetValue, so the two must be changed together. An
			// unknown name returns null.
			System.Type ret = null;
			switch (strType)
			{
				// String
				case "String": 
					ret = System.Type.GetType("System.String");
					break;
				// bool
				case "Boolean": 
					ret = System.Type.GetType("System.Boolean");
					break;
				// char
				case "Character": 
					ret = System.Type.GetType("System.Char");
					break;
				// int
				case "Integer": 
					ret = System.Type.GetType("System.Int32");
					break;
				// long
				case "Long": 
					ret = System.Type.GetType("System.Int64");
					break;
				// byte
				case "Byte": 
					ret = System.Type.GetType("System.Byte");
					break;
				// short
				case "Short": 
					ret = System.Type.GetType("System.Int16");
					break;
				// double
				case "Double": 
					ret = System.Type.GetType("System.Double");
					break;
				// float
				case "Float": 
					ret = System.Type.GetType("System.Single");
					break;
				// URI
				case "URI": 
					ret = System.Type.GetType("System.Uri");
					break;
				}
			return ret;
		}
    }
}
