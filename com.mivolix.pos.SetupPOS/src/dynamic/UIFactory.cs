/*
 * Builds objects from XML tag names: a static table maps each tag to the public parameterless
 * constructor of a data, action or UI class, and GetObject invokes the matching constructor to
 * return a new instance on every call. The table is filled on the first GetObject call, and an
 * unknown tag raises SetupPOSException.
 */
namespace com.mivolix.pos.SetupPOS.dynamic
{
    using System;
    using System.Collections;
    using System.Reflection;
    using com.mivolix.pos.SetupPOS.dynamic.action;
    using com.mivolix.pos.SetupPOS.dynamic.data;
    using com.mivolix.pos.SetupPOS.dynamic.ui;
    using com.mivolix.pos.SetupPOS.util;

    internal class UIFactory
    {
        /// <summary>
        /// Maps each tag name to a ConstructorInfo; it stays null until the first GetObject call.
        /// </summary>
        private static Hashtable m_objObjects;
        private static void GenerateHashtable()
        {
            m_objObjects = new Hashtable();
            // The empty type array selects the public parameterless constructor. GetConstructor
            // returns null for a type without one, and GetObject would then report that tag as
            // invalid; Hashtable.Add throws if a tag is repeated.
            Type[] objParams = new Type[] { };
            m_objObjects.Add("param", typeof(Param).GetConstructor(objParams));
            m_objObjects.Add("label", typeof(DataLabel).GetConstructor(objParams));
            m_objObjects.Add("tooltip", typeof(DataToolTip).GetConstructor(objParams));
            m_objObjects.Add("item", typeof(Item).GetConstructor(objParams));
            m_objObjects.Add("select", typeof(ActionSelect).GetConstructor(objParams));
            m_objObjects.Add("load", typeof(ActionLoad).GetConstructor(objParams));
            m_objObjects.Add("unload", typeof(ActionUnload).GetConstructor(objParams));
            m_objObjects.Add("functionCall", typeof(FunctionCall).GetConstructor(objParams));
            m_objObjects.Add("choice", typeof(UIChoice).GetConstructor(objParams));
            m_objObjects.Add("page", typeof(UIPage).GetConstructor(objParams));
            m_objObjects.Add("panel", typeof(UIPanel).GetConstructor(objParams));
            m_objObjects.Add("string", typeof(UIString).GetConstructor(objParams));
            m_objObjects.Add("integer", typeof(UIInteger).GetConstructor(objParams));
            m_objObjects.Add("byte", typeof(UIByte).GetConstructor(objParams));
            m_objObjects.Add("checkbox", typeof(UICheckBox).GetConstructor(objParams));
            m_objObjects.Add("check", typeof(ActionCheck).GetConstructor(objParams));
            m_objObjects.Add("uncheck", typeof(ActionUncheck).GetConstructor(objParams));
            m_objObjects.Add("hide", typeof(ActionHide).GetConstructor(objParams));
            m_objObjects.Add("set", typeof(ActionSet).GetConstructor(objParams));
            m_objObjects.Add("show", typeof(ActionShow).GetConstructor(objParams));
            m_objObjects.Add("enable", typeof(ActionEnable).GetConstructor(objParams));
            m_objObjects.Add("disable", typeof(ActionDisable).GetConstructor(objParams));
            m_objObjects.Add("add", typeof(ActionAdd).GetConstructor(objParams));
            m_objObjects.Add("empty", typeof(ActionEmpty).GetConstructor(objParams));
            m_objObjects.Add("refresh", typeof(ActionRefresh).GetConstructor(objParams));
            m_objObjects.Add("remove", typeof(ActionRemove).GetConstructor(objParams));
            m_objObjects.Add("xmlroot", typeof(UIParent).GetConstructor(objParams));
        }

        public static Object GetObject(String strTag)
        {
            if (m_objObjects == null)
            {
                GenerateHashtable();
            }
            // The lookup is case-sensitive, and a missing key yields null.
            ConstructorInfo reflectConstructorInfo = (ConstructorInfo)m_objObjects[strTag];
            if (reflectConstructorInfo == null)
            {
                throw new SetupPOSException("Invalid tag name - " + strTag);
            }
            // Each call builds a new instance, which the caller casts to the type it expects.
            return reflectConstructorInfo.Invoke(new Object[] { });
        }
    }
}
