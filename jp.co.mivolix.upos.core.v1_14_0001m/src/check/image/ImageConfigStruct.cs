/*
 * Settings bag for ConvertImage, which reads its rotation, trim flag, threshold and default
 * rectangle from it. Rotation defaults to 90 degrees, so images are rotated unless it is set to
 * IMAGE_ROTATE_NONE.
 */
using System.Drawing;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	//----
	//	イメージ設定構造体の定義
	//----
	public class ImageConfigStruct : CommonStruct
	{
		//----
		//	メンバ変数定義
		//----
		private int m_iRotate = ImageConst.IMAGE_ROTATE_90;
		private bool m_bSharpness = false;
		/// <summary>
		/// When true and an image area is set, ConvertImage clips to that area.
		/// </summary>
		private bool m_bTrim = true;
		private string m_strComment = "";
		/// <summary>
		/// Gray levels strictly below this become set bits in mono conversion, so 0 sets none and
		/// 256 sets all.
		/// </summary>
		private int m_iThreshold = 128;
		private int m_iQuality = 75;
		/// <summary>
		/// Used only when trimming is off; its X is an offset from the image's right edge and its Y
		/// from the top.
		/// </summary>
		private Rectangle m_objDefaultRect = Rectangle.Empty;
		private int m_iContrast = 50;

		//----
		//	コンストラクタ
		//----
		public ImageConfigStruct()
		{
		}

		//----
		//	メンバメソッド
		//----
		public virtual int GetRotate()
		{
			return m_iRotate;
		}

		/// <summary>
		/// Values other than the ImageConst rotate codes act as 90 degrees, while 0 turns rotation
		/// off.
		/// </summary>
		public virtual void SetRotate(int iRotate)
		{
			m_iRotate = iRotate;
		}

		public virtual bool GetTrim()
		{
			return m_bTrim;
		}

		public virtual void SetTrim(bool bTrim)
		{
			m_bTrim = bTrim;
		}

		public virtual bool GetSharpness()
		{
			return m_bSharpness;
		}

		public virtual void SetSharpness(bool bSharpness)
		{
			m_bSharpness = bSharpness;
		}

		public virtual string GetComment()
		{
			return m_strComment;
		}

		public virtual void SetComment(string strComment)
		{
			m_strComment = strComment;
		}

		public virtual int GetThreshold()
		{
			return m_iThreshold;
		}

		public virtual void SetThreshold(int iThreshold)
		{
			m_iThreshold = iThreshold;
		}

		public virtual int GetQuality()
		{
			return m_iQuality;
		}

		public virtual void SetQuality(int iQuality)
		{
			m_iQuality = iQuality;
		}

		public virtual void SetDefaultRect(Rectangle objRect)
		{
			m_objDefaultRect = objRect;
		}

		public virtual Rectangle GetDefaultRect()
		{
			return m_objDefaultRect;
		}

		public void SetContrast(int iContrast)
		{
			m_iContrast = iContrast;
		}

		public int GetContrast()
		{
			return m_iContrast;
		}
	}
}
