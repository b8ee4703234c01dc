/*
 * Graphic window contract that adds an injected BaseSetImage, a multibyte character width and a
 * check of whether an image number is displayed to BaseDisplayWindow.
 */
using jp.co.mivolix.upos.core.v1_11_0002.disp.image;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	//======================================================================
	//Graphic Windows display class
	//======================================================================
	public interface BaseGraphicWindow: BaseDisplayWindow
	{
		void SetBaseSetImage(BaseSetImage objSetIamge);

			void SetMultibyteCharWidth(int iWidth);

			bool IsDisplayImage(int iImageNumber);
		
	}
}
