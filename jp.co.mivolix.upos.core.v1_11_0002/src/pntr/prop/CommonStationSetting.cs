/*
 * Holds one print station's settings as plain integers. Every field uses -1 for unset except
 * alignment, whose unset value is 0. Each setter ignores out-of-range input rather than throwing,
 * so a rejected call keeps the previous value. UpdateProperties copies all fields from another
 * BaseStationSetting through its getters, and Clone uses it to build a copy. CompareProperties and
 * ResetProperty share the same single-bit codes, 16 through 1024, so a bit reported as different
 * can be passed straight back to ResetProperty to clear that setting.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.prop
{
	public class CommonStationSetting : BaseStationSetting
	{
		/// <summary>
		/// Has no initializer, so it starts at 0; SetAlignment accepts only -1, -2 and -3, so 0
		/// marks an alignment that was never set, and UpdateProperties(null) and ResetProperty(512)
		/// put it back to 0.
		/// </summary>
		protected int m_iAlignment;

		protected int m_iRotationMode = -1;

		protected int m_iFontIndex = -1;

		protected int m_iLineHeight = -1;

		protected int m_iLetterQuality = -1;

		protected int m_iLineSpacing = -1;

		protected int m_iLeftMargin = -1;

		protected int m_iCurrentCharHeight = -1;

		protected int m_iCurrentCharWidth = -1;

		protected int m_iCurrentCharAboveBaseLine = -1;

		protected int m_iCurrent2ByteCharHeight = -1;

		protected int m_iCurrent2ByteCharWidth = -1;

		protected int m_iCurrent2ByteCharAboveBaseLine = -1;

		public CommonStationSetting()
		{
		}

		public virtual int GetRotationMode()
		{
			return this.m_iRotationMode;
		}

		public virtual void SetRotationMode(int iRotationMode)
		{
			// The mask clears bits 0x1000 and 0x2000 before matching, so those flags are accepted
			// but dropped from the stored value: 257 | 0x1000 = 4353 masks to 257, and 257 is
			// stored. A value that matches no case, such as 2, leaves the old mode in place.
			switch (iRotationMode & -12289)
			{
			// Mode 1 is taken only as the exact value, so 1 with either masked flag set falls
			// through and is ignored.
			case 1:
				if (iRotationMode != 1)
				{
					break;
				}
				this.m_iRotationMode = 1;
				return;
			case 257:
				this.m_iRotationMode = 257;
				return;
			case 258:
				this.m_iRotationMode = 258;
				return;
			case 259:
				this.m_iRotationMode = 259;
				return;
			}
		}

		public virtual int GetFontIndex()
		{
			return this.m_iFontIndex;
		}

		public virtual void SetFontIndex(int iFontIndex)
		{
			// Negative values are ignored, so -1 (unset) can come back only through
			// UpdateProperties or ResetProperty; the same holds for the other size and margin
			// setters.
			if (iFontIndex < 0)
			{
				return;
			}
			this.m_iFontIndex = iFontIndex;
		}

		public virtual int GetLineHeight()
		{
			return this.m_iLineHeight;
		}

		public virtual void SetLineHeight(int iLineHeight)
		{
			if (iLineHeight < 0)
			{
				return;
			}
			this.m_iLineHeight = iLineHeight;
		}

		public virtual int GetLetterQuality()
		{
			return this.m_iLetterQuality;
		}

		public virtual void SetLetterQuality(int iLetterQuality)
		{
			// Only 0 and 1 are stored; any other value keeps the previous quality.
			switch (iLetterQuality)
			{
			case 0:
			case 1:
				this.m_iLetterQuality = iLetterQuality;
				return;
			}
		}

		public virtual int GetLineSpacing()
		{
			return this.m_iLineSpacing;
		}

		public virtual void SetLineSpacing(int iLineSpacing)
		{
			if (iLineSpacing < 0)
			{
				return;
			}
			this.m_iLineSpacing = iLineSpacing;
		}

		public virtual int GetAlignment()
		{
			return this.m_iAlignment;
		}

		public virtual void SetAlignment(int iAlignment)
		{
			switch (iAlignment)
			{
			case -1:
			case -2:
			case -3:
				this.m_iAlignment = iAlignment;
				return;
			}
		}

		public virtual int GetLeftMargin()
		{
			return this.m_iLeftMargin;
		}

		public virtual void SetLeftMargin(int iLeftMargin)
		{
			if (iLeftMargin < 0)
			{
				return;
			}
			this.m_iLeftMargin = iLeftMargin;
		}

		public virtual int GetCurrentCharHeight()
		{
			return this.m_iCurrentCharHeight;
		}

		public virtual void SetCurrentCharHeight(int iCharHeight)
		{
			if (iCharHeight < 0)
			{
				return;
			}
			this.m_iCurrentCharHeight = iCharHeight;
		}

		public virtual int GetCurrentCharWidth()
		{
			return this.m_iCurrentCharWidth;
		}

		public virtual void SetCurrentCharWidth(int iCharWidth)
		{
			if (iCharWidth < 0)
			{
				return;
			}
			this.m_iCurrentCharWidth = iCharWidth;
		}

		public virtual int GetCurrentCharAboveBaseLine()
		{
			return this.m_iCurrentCharAboveBaseLine;
		}

		public virtual void SetCurrentCharAboveBaseLine(int iCharAboveBaseLine)
		{
			if (iCharAboveBaseLine < 0)
			{
				return;
			}
			this.m_iCurrentCharAboveBaseLine = iCharAboveBaseLine;
		}

		public virtual int GetCurrent2ByteCharHeight()
		{
			return this.m_iCurrent2ByteCharHeight;
		}

		public virtual void SetCurrent2ByteCharHeight(int iCurrent2ByteCharHeight)
		{
			if (iCurrent2ByteCharHeight < 0)
			{
				return;
			}
			this.m_iCurrent2ByteCharHeight = iCurrent2ByteCharHeight;
		}

		public virtual int GetCurrent2ByteCharWidth()
		{
			return this.m_iCurrent2ByteCharWidth;
		}

		public virtual void SetCurrent2ByteCharWidth(int iCurrent2ByteCharWidth)
		{
			if (iCurrent2ByteCharWidth < 0)
			{
				return;
			}
			this.m_iCurrent2ByteCharWidth = iCurrent2ByteCharWidth;
		}

		public virtual int GetCurrent2ByteCharAboveBaseLine()
		{
			return this.m_iCurrent2ByteCharAboveBaseLine;
		}

		public virtual void SetCurrent2ByteCharAboveBaseLine(int iCurrent2ByteCharAboveBaseLine)
		{
			if (iCurrent2ByteCharAboveBaseLine < 0)
			{
				return;
			}
			this.m_iCurrent2ByteCharAboveBaseLine = iCurrent2ByteCharAboveBaseLine;
		}

		public object Clone()
		{
			// The copy is always a CommonStationSetting, even when this object is a subclass, and
			// it is filled by reading this object through its virtual getters.
			BaseStationSetting baseStationSetting = new CommonStationSetting();
			baseStationSetting.UpdateProperties(this);
			return baseStationSetting;
		}

		public virtual long CompareProperties(BaseStationSetting objProperties)
		{
			// 2032 is 16+32+64+128+256+512+1024, one bit per compared setting, all starting as
			// different, so a null argument reports every setting as changed.
			long num = 2032L;
			if (objProperties == null)
			{
				return num;
			}
			// Each match clears its bit, leaving set only the settings that differ: if only the
			// font index differs, the result is 32. The six character-size fields are not
			// compared.
			if (this.m_iRotationMode == objProperties.GetRotationMode())
			{
				num &= -17L;
			}
			if (this.m_iFontIndex == objProperties.GetFontIndex())
			{
				num &= -33L;
			}
			if (this.m_iLineHeight == objProperties.GetLineHeight())
			{
				num &= -65L;
			}
			if (this.m_iLetterQuality == objProperties.GetLetterQuality())
			{
				num &= -129L;
			}
			if (this.m_iLineSpacing == objProperties.GetLineSpacing())
			{
				num &= -257L;
			}
			if (this.m_iAlignment == objProperties.GetAlignment())
			{
				num &= -513L;
			}
			if (this.m_iLeftMargin == objProperties.GetLeftMargin())
			{
				num &= -1025L;
			}
			return num;
		}

		public virtual void UpdateProperties(BaseStationSetting objProperties)
		{
			// Null resets every field to unset: -1 everywhere except alignment, which goes back to
			// 0.
			if (objProperties == null)
			{
				this.m_iRotationMode = -1;
				this.m_iFontIndex = -1;
				this.m_iLineHeight = -1;
				this.m_iLetterQuality = -1;
				this.m_iLineSpacing = -1;
				this.m_iAlignment = 0;
				this.m_iLeftMargin = -1;
				this.m_iCurrentCharHeight = -1;
				this.m_iCurrentCharWidth = -1;
				this.m_iCurrentCharAboveBaseLine = -1;
				this.m_iCurrent2ByteCharHeight = -1;
				this.m_iCurrent2ByteCharWidth = -1;
				this.m_iCurrent2ByteCharAboveBaseLine = -1;
			}
			else
			{
				// Copies all thirteen fields, including the character sizes that CompareProperties
				// ignores.
				this.m_iRotationMode = objProperties.GetRotationMode();
				this.m_iFontIndex = objProperties.GetFontIndex();
				this.m_iLineHeight = objProperties.GetLineHeight();
				this.m_iLetterQuality = objProperties.GetLetterQuality();
				this.m_iLineSpacing = objProperties.GetLineSpacing();
				this.m_iAlignment = objProperties.GetAlignment();
				this.m_iLeftMargin = objProperties.GetLeftMargin();
				this.m_iCurrentCharHeight = objProperties.GetCurrentCharHeight();
				this.m_iCurrentCharWidth = objProperties.GetCurrentCharWidth();
				this.m_iCurrentCharAboveBaseLine = objProperties.GetCurrentCharAboveBaseLine();
				this.m_iCurrent2ByteCharHeight = objProperties.GetCurrent2ByteCharHeight();
				this.m_iCurrent2ByteCharWidth = objProperties.GetCurrent2ByteCharWidth();
				this.m_iCurrent2ByteCharAboveBaseLine = objProperties.GetCurrent2ByteCharAboveBaseLine();
			}
		}

		public virtual void ResetProperty(long lPropertyType)
		{
			// The codes are the bits CompareProperties reports; a value with several bits set, or
			// any other value, matches no branch and changes nothing.
			if (lPropertyType == 16L)
			{
				this.m_iRotationMode = -1;
				return;
			}
			if (lPropertyType == 32L)
			{
				// Code 32 clears the font index together with all six current character-size
				// fields.
				this.m_iFontIndex = -1;
				this.m_iCurrentCharHeight = -1;
				this.m_iCurrentCharWidth = -1;
				this.m_iCurrentCharAboveBaseLine = -1;
				this.m_iCurrent2ByteCharHeight = -1;
				this.m_iCurrent2ByteCharWidth = -1;
				this.m_iCurrent2ByteCharAboveBaseLine = -1;
				return;
			}
			if (lPropertyType == 64L)
			{
				this.m_iLineHeight = -1;
				return;
			}
			if (lPropertyType == 128L)
			{
				this.m_iLetterQuality = -1;
				return;
			}
			if (lPropertyType == 256L)
			{
				this.m_iLineSpacing = -1;
				return;
			}
			if (lPropertyType == 512L)
			{
				this.m_iAlignment = 0;
				return;
			}
			if (lPropertyType == 1024L)
			{
				this.m_iLeftMargin = -1;
			}
		}
	}
}
