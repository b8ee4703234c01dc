namespace jp.co.mivolix.upos.disp.win
{
    using System;

    /// <summary>
    /// Byte number back event of the processing of the specified event handler delegate of this class.
    /// </summary>
    public delegate void TeletypeNotifyHandler(TeletypeNotifyEvent e);
}
