/*
 * String constants for the setup XML: element names, attribute names, the values some attributes
 * take, and the schema resource name. Code that reads or builds the XML can match names through
 * these constants. XML names are case-sensitive, so each value must match the files character for
 * character.
 */
namespace com.mivolix.pos.SetupPOS.util
{
	internal class XMLConstants
	{
	    // Constants
    	internal const string SCHEMA_LOCATION = @"SetupXML.SetupPOS.xsd";
	    /// <summary>
	    /// Element names.
	    /// </summary>
	    internal const string XMLTAG_XMLROOT = "xmlroot";
	    internal const string XMLTAG_LIMIT = "limit";
	    internal const string XMLTAG_PAGE = "page";
	    internal const string XMLTAG_PANEL = "panel";
	    internal const string XMLTAG_STRING = "string";
	    internal const string XMLTAG_CHOICE = "choice";
	    internal const string XMLTAG_INTEGER = "integer";
	    internal const string XMLTAG_BYTE = "byte";
	    internal const string XMLTAG_CHECKBOX = "checkbox";
	    internal const string XMLTAG_ACTION = "action";
	    internal const string XMLTAG_SELECT = "select";
	    internal const string XMLTAG_CHECK = "check";
	    internal const string XMLTAG_UNCHECK = "uncheck";
	    internal const string XMLTAG_HIDE = "hide";
	    internal const string XMLTAG_SET = "set";
	    internal const string XMLTAG_SHOW = "show";
	    internal const string XMLTAG_UNLOAD = "unload";
	    internal const string XMLTAG_ENABLE = "enable";
	    internal const string XMLTAG_DISABLE = "disable";
	    internal const string XMLTAG_ADD = "add";
	    internal const string XMLTAG_EMPTY = "empty";
	    internal const string XMLTAG_REFRESH = "refresh";
	    internal const string XMLTAG_REMOVE = "remove";
	    internal const string XMLTAG_LOAD = "load";
		/// <summary>
		/// Mixed case, unlike the other element names, and it must match exactly.
		/// </summary>
		internal const string XMLTAG_FUNCTIONCALL = "functionCall";
	    internal const string XMLTAG_ITEM = "item";
	    internal const string XMLTAG_LABEL = "label";
	    internal const string XMLTAG_TOOLTIP = "tooltip";
	    internal const string XMLTAG_PARAM = "param";
	    /// <summary>
	    /// Attribute names, each followed by values grouped under its prefix.
	    /// </summary>
	    internal const string XMLTAG_ATTR_ID = "id";
	    internal const string XMLTAG_ATTR_XMLITEM = "xmlItem";
	    internal const string XMLTAG_ATTR_BORDER = "border";
	    internal const string XMLTAG_ATTR_BORDER_TITLED = "TitledBorder";
	    internal const string XMLTAG_ATTR_TYPE = "type";
	    /// <summary>
	    /// Event values grouped under the type attribute.
	    /// </summary>
	    internal const string XMLTAG_ATTR_TYPE_ONENTRY = "onEntry";
	    internal const string XMLTAG_ATTR_TYPE_ONCHANGE = "onChange";
	    internal const string XMLTAG_ATTR_TYPE_ONEXIT = "onExit";
	    /// <summary>
	    /// Same strings as XMLTAG_ATTR_ID and XMLTAG_ATTR_XMLITEM. These are separate constants, so
	    /// changing one pair leaves the other unchanged.
	    /// </summary>
	    internal const string XMLTAG_ATTR_TYPE_ID = "id";
	    internal const string XMLTAG_ATTR_TYPE_CONST = "const";
	    internal const string XMLTAG_ATTR_TYPE_XMLITEM = "xmlItem";
	    internal const string XMLTAG_ATTR_TYPE_DROPDOWN = "dropdown";
	    internal const string XMLTAG_ATTR_TYPE_RADIOBUTTON = "radiobutton";
	    internal const string XMLTAG_ATTR_TYPE_EDITABLEDROPDOWN = "editabledropdown";
	    /// <summary>
	    /// The location attribute and its four values.
	    /// </summary>
	    internal const string XMLTAG_ATTR_LOCATION = "location";
	    internal const string XMLTAG_ATTR_LOCATION_BEFORE = "before";
	    internal const string XMLTAG_ATTR_LOCATION_AFTER = "after";
	    internal const string XMLTAG_ATTR_LOCATION_LEFT = "left";
	    internal const string XMLTAG_ATTR_LOCATION_RIGHT = "right";
	    /// <summary>
	    /// Mode values include and exclude.
	    /// </summary>
	    internal const string XMLTAG_ATTR_MODE_INCLUDE = "include";
	    internal const string XMLTAG_ATTR_MODE_EXCLUDE = "exclude";
	    internal const string XMLTAG_ATTR_LANG = "lang";
	    internal const string XMLTAG_ATTR_RESET_FORCE = "force";
	    /// <summary>
	    /// "check" also appears as XMLTAG_CHECK and XMLTAG_ATTR_ITEM_TYPE_CHECK. Each role has its
	    /// own constant.
	    /// </summary>
	    internal const string XMLTAG_ATTR_RESET_CHECK = "check";
	    /// <summary>
	    /// Lower-case text forms of booleans. A plain comparison against them is case-sensitive.
	    /// </summary>
	    internal const string XMLTAG_VALUE_TRUE = "true";
	    internal const string XMLTAG_VALUE_FALSE = "false";
	    internal const string XMLTAG_ATTR_CLASSNAME = "className";
	    internal const string XMLTAG_ATTR_FUNCTIONNAME = "functionName";
	    /// <summary>
	    /// Item type values that use the same spellings as the choice, check and uncheck elements.
	    /// </summary>
	    internal const string XMLTAG_ATTR_ITEM_TYPE_CHOICE = "choice";
	    internal const string XMLTAG_ATTR_ITEM_TYPE_CHECK = "check";
	    internal const string XMLTAG_ATTR_ITEM_TYPE_UNCHECK = "uncheck";
	    internal const string XMLTAG_ATTR_VALUE = "value";
	    internal const string XMLTAG_ATTR_MIN = "min";
	    internal const string XMLTAG_ATTR_MAX = "max";
	    internal const string XMLTAG_ATTR_STEP = "step";
	    internal const string XMLTAG_ATTR_READONLY = "readonly";
	    internal const string XMLTAG_ATTR_VALIDATE = "validate";
	    /// <summary>
	    /// By its XMLTAG_ prefix, an element name, even though it follows the attribute constants.
	    /// </summary>
	    internal const string XMLTAG_OPTION = "option";
	}
}
