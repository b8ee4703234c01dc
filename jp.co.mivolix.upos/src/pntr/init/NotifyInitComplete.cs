namespace jp.co.mivolix.upos.pntr.init
{
    /// <summary>
    /// Processing for delegates.
    /// </summary>
    public delegate void NotifyInitComplete(PrinterInitializeEvent objEvent);
}
