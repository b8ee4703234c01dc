/*
 * Declares a general event callback that takes an integer event type and EventArgs.
 */
using System;

namespace jp.co.mivolix.pos.comm.v2_0001
{
    public delegate void FireEvents(int iEventType,EventArgs e);
}
