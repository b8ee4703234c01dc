using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	/// <summary>
	/// Creates and keeps the image processing components.
	/// </summary>
	public class ImageComponentFactory
	{
		/// <summary>
		/// Sharpnessインスタンス
		/// </summary>
		protected BaseSharpnessImage m_objSharpness = null;
		
		/// <summary>
		/// trimインスタンス
		/// </summary>
		protected BaseTrimImage m_objTrim = null;
		
		/// <summary>
		/// Convertインスタンス
		/// </summary>
		protected BaseConvertImage m_objConvert = null;
		
		/// <summary>
		/// ImageCodecインスタンス
		/// </summary>
		protected ImageCodec m_objCodec = null;

		/// <summary>
		/// contrastインスタンス
		/// </summary>
		protected BaseContrastImage m_objContrast = null;
		
		public ImageComponentFactory()
		{
			
		}
		
		/// <summary>
		/// Sharpness Function
		/// </summary>
		/// <param name="objConfig">SharpnessConfig</param>
		/// <returns>Sharpness Instance</returns>
		public virtual BaseSharpnessImage CreateSharpness(SharpnessConfigStruct objConfig)
		{
			// Created on first request and reused afterwards; the config argument is not used.
			if (m_objSharpness == null) 
			{
				//One resident
				m_objSharpness = new SharpnessImage(this);
			}
			return m_objSharpness;
		}

		/// <summary>
		/// Trim Function
		/// </summary>
		/// <param name="objConfig">TrimConfig</param>
		/// <returns>Trim Instance</returns>
		public virtual BaseTrimImage CreateTrim(TrimConfigStruct objConfig)
		{
			// Only one trim instance is kept. Switching between type 0 and type 1 replaces it, and
			// any other type returns the current instance, which may be null.
			if (objConfig.GetTrimType() == 0)
			{
				if (!(m_objTrim is SimpleTrimImage))
				{
					//One resident
					m_objTrim = new SimpleTrimImage(this);
				}
			}
			else if (objConfig.GetTrimType() == 1)
			{
				if (!(m_objTrim is IntersectionTrimImage))
				{
					//One resident
					m_objTrim = new IntersectionTrimImage(this);
				}
			}
			return m_objTrim;
		}

		/// <summary>
		/// Convert image Function.
		/// </summary>
		/// <param name="objConfig">ImageConfig</param>
		/// <returns>Convert Instance</returns>
		public virtual BaseConvertImage CreateConvert(ImageConfigStruct objConfig)
		{
			if (m_objConvert == null) 
			{
				//One resident
				m_objConvert = new ConvertImage(this);
			}
			return m_objConvert;
		}

		/// <summary>
		/// Contrast Function.
		/// </summary>
		/// <param name="objConfig">ContrastConfig</param>
		/// <returns>Contrast Instance</returns>
		public BaseContrastImage CreateContrast(ContrastConfigStruct objConfig)
		{
			if (m_objContrast == null) 
			{
				//One resident
				m_objContrast = new ContrastImage(this);
			}
			return m_objContrast;
		}

		/// <summary>
		/// ImageCodec Function.
		/// </summary>
		/// <returns>ImageCodec Instance</returns>
		public virtual ImageCodec CreateImageCodec()
		{
			// Every caller shares this codec until Reset clears it.
			if (m_objCodec == null) 
			{
				//One resident
				m_objCodec = new ImageCodec(this);
			}
			return m_objCodec;
		}
		
		/// <summary>
		/// Reset of instance.
		/// </summary>
		public virtual void Reset()
		{
			// Reset leaves m_objContrast in place, so CreateContrast keeps returning the same
			// instance.
			m_objSharpness = null;
			m_objTrim = null;
			m_objConvert = null;
			m_objCodec = null;
		}
	}
}
