namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers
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
