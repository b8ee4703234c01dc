/*
 * Hands out one lazily created instance of each image component and passes itself in, so
 * components can reach the shared codec. Instances persist across calls until Reset drops them.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	//--***--
	//	イメージ処理クラスの生成クラスの定義
	//--***--
	public class ImageComponentFactory
	{
		//--***--
		//	メンバ変数定義
		//--***--
		protected BaseSharpnessImage m_objSharpness = null;
		protected BaseTrimImage m_objTrim = null;
		protected BaseConvertImage m_objConvert = null;
		protected ImageCodec m_objCodec = null;
		protected BaseContrastImage m_objContrast = null;

		//--***--
		//	コンストラクタ
		//--***--
		public ImageComponentFactory()
		{
		}

		//--***--
		//	メンバメソッド
		//--***--
		public virtual BaseSharpnessImage CreateSharpness(SharpnessConfigStruct objConfig)
		{
			if (m_objSharpness == null) {
				m_objSharpness = new SharpnessImage(this);
			}

			return m_objSharpness;
		}

		public virtual BaseTrimImage CreateTrim(TrimConfigStruct objConfig)
		{
			// The trim component is replaced only when the requested type differs from the cached
			// one; a type matching neither constant returns whatever is cached.
			if (objConfig.GetTrimType() == ImageConst.IMAGE_TRIM_TYPE_SIMPLE && m_objTrim is SimpleTrimImage == false) {
				m_objTrim = new SimpleTrimImage(this);
			}
			else if (objConfig.GetTrimType() == ImageConst.IMAGE_TRIM_TYPE_INTERSECTION && m_objTrim is IntersectionTrimImage == false) {
				m_objTrim = new IntersectionTrimImage(this);
			}

			return m_objTrim;
		}

		public virtual BaseConvertImage CreateConvert(ImageConfigStruct objConfig)
		{
			if (m_objConvert == null) {
				m_objConvert = new ConvertImage(this);
			}

			return m_objConvert;
		}

		public BaseContrastImage CreateContrast(ContrastConfigStruct objConfig)
		{
			if (m_objContrast == null) {
				m_objContrast = new ContrastImage(this);
			}

			return m_objContrast;
		}


		public virtual ImageCodec CreateImageCodec()
		{
			if (m_objCodec == null) {
				m_objCodec = new ImageCodec(this);
			}

			return m_objCodec;
		}

		/// <summary>
		/// Drops the sharpness, trim, convert and codec instances so the next calls build new ones;
		/// the contrast instance stays cached.
		/// </summary>
		public virtual void Reset()
		{
			m_objSharpness = null;
			m_objTrim = null;
			m_objConvert = null;
			m_objCodec = null;
		}
	}
}
