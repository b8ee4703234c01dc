namespace com.mivolix.pos.SetupPOS.dynamic
{
    using System;
    using System.Collections;
    using System.Text;
    using com.mivolix.pos.SetupPOS.dynamic.ui;
    using com.mivolix.pos.SetupPOS.util;

    /// <summary>
    /// IDManager
    /// </summary>
    internal class IDManager
    {
        /// <summary>
        /// Data store (Large Scale)
        /// </summary>
        private IDictionary m_objHashMap;

        /// <summary>
        /// Constructor
        /// </summary>
        internal IDManager()
        {
            // Keys are ID strings and values are UIObjects; Add keeps both unique, so each object
            // maps back to exactly one ID.
            m_objHashMap = new Hashtable();
        }

        /// <summary>
        /// Empty property
        /// </summary>
        internal bool Empty
        {
            get { return m_objHashMap.Count == 0; }
            // Any assignment clears the store, whether the value given is true or false.
            set { m_objHashMap.Clear(); }
        }

        /// <summary>
        /// Get the ID from a specified UIObject
        /// </summary>
        /// <returns>ID name</returns>
        internal String GetID(UIObject objUIObject)
        {
            // This is a linear search over all values, so the cost grows with the number of stored
            // objects.
            foreach (object o in m_objHashMap.Values)
            {
                if (o.Equals(objUIObject))
                {
                    return ((UIObject)o).ID;
                }
            }
            // A null argument or an object that was never added ends here with an exception
            // instead of a null return.
            throw new SetupPOSException("The ID does not exist for the UIObject - " + objUIObject);
        }

        /// <summary>
        /// Get a specified UIObject from a specified ID
        /// </summary>
        /// <returns>UIObject data</returns>
        internal UIObject GetObject(String strID)
        {
            // Checking first turns a missing ID into a SetupPOSException instead of the null that
            // the Hashtable indexer would return.
            if (m_objHashMap.Contains(strID))
            {
                return (UIObject)m_objHashMap[strID];
            }
            throw new SetupPOSException("The UIObject does not exist for the ID - " + strID);
        }

        /// <summary>
        /// Get UIObjects from specified XML Item
        /// </summary>
        /// <returns>UIObject data array</returns>
        internal ArrayList GetObjectsFromXMLItem(String strXMLItem)
        {
            ArrayList objList = new ArrayList();
            // Every stored object is compared, so the list comes back empty, never null, when
            // nothing matches.
            foreach (UIObject o in m_objHashMap.Values)
            {
                if (o.XMLItem.Equals(strXMLItem))
                {
                    objList.Add(o);
                }
            }
            return objList;
        }

        /// <summary>
        /// This method returns a string representation of an IDManager object
        /// </summary>
        /// <returns>A string representation of an IDManager object.</returns>
        public override string ToString()
        {
            // Each entry is written as "Name = ..., Value = ..." followed by a newline, after a
            // header that has no line break of its own.
            StringBuilder strSettings = new StringBuilder("IDManager(Size = " + m_objHashMap.Count + ")");
            foreach (string strName in m_objHashMap.Keys)
            {
                strSettings.Append("Name = " + strName + ", Value = " + m_objHashMap[strName] + "\n");
            }
            strSettings.Append("---IDManager---");
            return strSettings.ToString();
        }

        // Main Methods

        /// <summary>
        /// Add an ID and a UIObject to the list
        /// </summary>
        /// <param name="strID">Target item ID</param>
        /// <param name="objUIObject">UIObject data</param>
        /// <exception cref="SetupPOSException">The ID already exists or not valid; The UIObject already exists</exception>
        internal void Add(String strID, UIObject objUIObject)
        {
            // The ID is checked first, so an input where both ID and object are duplicates reports
            // the ID error.
            if (Contains(strID))
            {
                throw new SetupPOSException("The ID already exists or not valid - " + strID);
            }
            // This scans all values, so each Add costs time proportional to the store size.
            if (Contains(objUIObject))
            {
                throw new SetupPOSException("The UIObject already exists - " + objUIObject);
            }
            m_objHashMap[strID] = objUIObject;
        }

        /// <summary>
        /// This method checks whether an ID exists
        /// </summary>
        /// <param name="strID">ID name</param>
        /// <returns>true if an element with the specified ID is found in the Hashtable Object; otherwise, false.</returns>
        internal bool Contains(String strID)
        {
            return m_objHashMap.Contains(strID);
        }

        /// <summary>
        /// This method checks whether a UIObject exists
        /// </summary>
        /// <param name="objUIObject">UIObject data</param>
        /// <returns>true if an element with the specified UIObject is found in the Hashtable Object; otherwise, false.</returns>
        internal bool Contains(UIObject objUIObject)
        {
            foreach (Object o in m_objHashMap.Values)
            {
                if (o.Equals(objUIObject))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Remove an ID from the UIObject list
        /// </summary>
        /// <param name="strID">ID name</param>
        /// <exception cref="SetupPOSException">strID is null; the ID does not exist</exception>
        internal void RemoveID(String strID)
        {
            // A null key would make the Hashtable throw, so it is reported as a SetupPOSException
            // instead.
            if (strID == null)
            {
                throw new SetupPOSException("strID == null");
            }
            if (m_objHashMap.Contains(strID))
            {
                m_objHashMap.Remove(strID);
            }
            else
            {
                throw new SetupPOSException("The ID does not exist.");
            }
        }

        /// <summary>
        /// Remove a UIObject from the list
        /// </summary>
        internal void RemoveObject(UIObject objUIObject)
        {
            if (objUIObject == null)
            {
                throw new SetupPOSException("objUIObject == null");
            }
            // GetID throws if the object is absent, so the else branch below is reached only if
            // the ID vanishes between the two lookups.
            String strID = GetID(objUIObject);
            if (Contains(strID))
            {
                m_objHashMap.Remove(strID);
            }
            else
            {
                throw new SetupPOSException("The UIObject does not exist.");
            }
        }

        /// <summary>
        /// Size of data (Large Scale)
        /// </summary>
        internal int Size
        {
            get { return m_objHashMap.Count; }
        }
    }
}
