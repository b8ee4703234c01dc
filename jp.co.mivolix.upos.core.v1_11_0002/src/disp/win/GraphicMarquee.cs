/*
 * Marquee for graphic windows that overrides only GetOutputCommand, returning a copy of the
 * inherited command buffer taken while holding a lock on this instance.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	//--------------------------------------------------------------------
	// Graphic Windows Marquee display class
	//--------------------------------------------------------------------
	public class GraphicMarquee : TextMarquee
	{
		//------------------------------------------------------
		// Constructor and Class methods
		//------------------------------------------------------
		public GraphicMarquee()
		{
		}

		//------------------------------------------------------
		// override method
		//------------------------------------------------------
		public override byte[] GetOutputCommand()
		{	
			byte[] returnValue;

			lock(this)
			{

				// Because the result is a copy, callers can keep or change it without touching
				// m_abyOutputCommand.
				byte[] abyTmp = new byte[m_abyOutputCommand.Length];
				m_abyOutputCommand.CopyTo(abyTmp, 0);
				returnValue = abyTmp;
			}

			return returnValue;
		}
	}
}
