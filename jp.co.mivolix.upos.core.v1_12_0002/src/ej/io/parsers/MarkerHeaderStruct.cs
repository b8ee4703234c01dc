// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/io/parsers/MarkerHeaderStruct.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers
{	
	/// <summary>
	/// MarkerHeaderStruct is derived from CommonHeaderStruct
	/// There is no extra method/member in this class specific to the
	/// markers.
	/// </summary>
    public class MarkerHeaderStruct : CommonHeaderStruct
	{
        /// <summary>
        /// The marker header holds only the common name, device and port fields.
        /// </summary>
        public MarkerHeaderStruct()
            : base()
        { }
	}
}
