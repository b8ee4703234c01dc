// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/init/InitInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init
{
    public delegate void NotifyInitComplete(PrinterInitializeEvent objEvent);
}
