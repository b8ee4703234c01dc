/*
 * Line display service that extends the DMD100 variant. It reports descriptor support with 20
 * descriptors and sends an empty initialization command.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.disp
{
	public class CommonDMD200Service:CommonDMD100Service
	{
		
		override protected void  InitializePropertyValue()
		{
			base.InitializePropertyValue();
			
			((LineDisplayProperties) m_objProperties).SetCapDescriptors(true);
			((LineDisplayProperties) m_objProperties).SetDeviceDescriptors(20);
		}
		
		protected override byte[] GetInitializeCommand()
		{
			// A zero-length array means no initialization bytes are sent.
			byte[] init = new byte[0];
			return init;
		}
	}
}
