// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/win/GraphicMarquee.cs): DMD500Service's device XML names the display's window classes.
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
    using System;
    using jp.co.mivolix.upos.core.v1_14_0001T1;
    using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;

    public class GraphicMarquee : TextMarquee
    {
        public GraphicMarquee()
        {
        }

        public override byte[] GetOutputCommand()
        {
            // The copy is taken under the lock so callers never see the array while another thread
            // replaces it, and they cannot change the stored command.
            lock (this)
            {
                byte[] destinationArray = new byte[m_abyOutputCommand.Length];
                m_abyOutputCommand.CopyTo(destinationArray, 0);
                return destinationArray;
            }
        }
    }
}
