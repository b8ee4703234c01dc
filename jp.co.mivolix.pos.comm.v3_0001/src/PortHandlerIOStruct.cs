// comm v3_0001's name for the unversioned comm (045) PortHandlerIOStruct (046 and 052 use it under v3_0001).
namespace jp.co.mivolix.pos.comm.v3_0001
{
    /// <summary>
    /// PortHandler用 IOCtl (all members in the unversioned PortHandlerIOStruct).
    /// </summary>
    public class PortHandlerIOStruct : jp.co.mivolix.pos.comm.PortHandlerIOStruct
    {
    }
}
