/*
 * Declares the callback signature that delivers a CommDataEvent to its handlers.
 */
namespace jp.co.mivolix.pos.comm.v2_0001
{
    using jp.co.mivolix.pos.comm.v3_0001;

    public delegate void CommDataOccurred(CommDataEvent e);
}
