// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/disp/win/BaseDisplayWindow.cs).
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.io;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	/// <summary>
	/// Window on a graphic display, which adds bitmap images and a width for multibyte characters.
	/// </summary>
	public interface BaseGraphicWindow : BaseDisplayWindow
	{

		/// <summary>
		/// Sets the image store that this window uses to look up and draw registered bitmaps.
		/// </summary>
		void SetBaseSetImage(BaseSetImage objSetIamge);
		/// <summary>
		/// Sets the width of a multibyte character, used when working out column positions.
		/// </summary>
		void SetMultibyteCharWidth(int iWidth);

		/// <summary>
		/// True when the given image number is shown in this window.
		/// </summary>
		bool IsDisplayImage(int iImageNumber);
	}
}
