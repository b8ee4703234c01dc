/*
 * Holds one printer station's print settings as integers: rotation, font, line height, letter
 * quality, line spacing, alignment, left margin, and the current single- and two-byte character
 * metrics. Most fields use -1 to mark a value that is not yet set. The setters silently ignore
 * input outside their accepted range and keep the old value. UpdateProperties copies every field
 * from another BaseStationSetting, and Clone uses it to duplicate an instance. CompareProperties
 * reports the differing settings as a bit mask, and ResetProperty takes one of those same bit
 * values to return the matching settings to their unset state.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop {
    /// <summary>
    /// Every accessor is virtual and every field is protected, so a subclass can override the
    /// accepted ranges or read the stored values directly.
    /// </summary>
    public class CommonStationSetting : BaseStationSetting
    {
        /// <summary>
        /// Alignment starts at 0, unlike the other fields at -1. UpdateProperties(null) and
        /// ResetProperty(512) also restore 0, although SetAlignment itself never accepts 0.
        /// </summary>
        protected int m_iAlignment;
        /// <summary>
        /// Here and below, -1 means unset. The setters reject negative input, so -1 can only come
        /// back through UpdateProperties or ResetProperty.
        /// </summary>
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

        /// <summary>
        /// Accepts only 1, 0x101, 0x102 or 0x103, optionally combined with bits 0x1000 and 0x2000.
        /// Any other value leaves the stored mode unchanged.
        /// </summary>
        public virtual void SetRotationMode(int iRotationMode)
        {
            // -12289 equals ~0x3000, so bits 0x1000 and 0x2000 are cleared before matching. The
            // case constant, not the argument, is stored, so those bits are dropped: 0x2102
            // matches 0x102 and stores 0x102.
            switch ((iRotationMode & -12289))
            {
                case 1:
                {
                    // A plain 1 is taken only without the extra bits. 0x1001 masks to 1 but is
                    // rejected here, whereas 0x1101 masks to 0x101 and is stored.
                    if (iRotationMode != 1)
                    {
                        break;
                    }
                    this.m_iRotationMode = 1;
                    break;
                }
                case 0x101:
                {
                    this.m_iRotationMode = 0x101;
                    break;
                }
                case 0x102:
                {
                    this.m_iRotationMode = 0x102;
                    break;
                }
                case 0x103:
                {
                    this.m_iRotationMode = 0x103;
                    break;
                }
            }
        }

        public virtual int GetFontIndex()
        {
            return this.m_iFontIndex;
        }

        /// <summary>
        /// Like the other size setters below, negative input is ignored, and zero or any positive
        /// value is stored with no upper bound check.
        /// </summary>
        public virtual void SetFontIndex(int iFontIndex)
        {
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

        /// <summary>
        /// Only 0 and 1 are stored. Any other value, including -1, keeps the previous quality.
        /// </summary>
        public virtual void SetLetterQuality(int iLetterQuality)
        {
            if (iLetterQuality != 0)
            {
                if (iLetterQuality != 1)
                {
                    return;
                }
            }
            this.m_iLetterQuality = iLetterQuality;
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

        /// <summary>
        /// Only -1, -2 and -3 are accepted, so a caller cannot return alignment to 0 through this
        /// setter; ResetProperty(512) does that.
        /// </summary>
        public virtual void SetAlignment(int iAlignment)
        {
            switch (iAlignment)
            {
                case -1:
                case -2:
                case -3:
                {
                    this.m_iAlignment = iAlignment;
                    break;
                }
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

        /// <summary>
        /// The six current character metrics are not checked by CompareProperties. They are only
        /// copied by UpdateProperties and reset together with the font index by ResetProperty(32).
        /// </summary>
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

        /// <summary>
        /// Builds a fresh instance with default fields and copies all thirteen fields from this one
        /// through UpdateProperties. The result is always a CommonStationSetting, even when called
        /// on a subclass instance.
        /// </summary>
        public object Clone()
        {
            CommonStationSetting commonStationSetting = new CommonStationSetting();
            commonStationSetting.UpdateProperties(this);
            return commonStationSetting;
        }

        /// <summary>
        /// Returns a mask whose set bits name the settings that differ from objProperties. For
        /// example, if only font index and left margin differ, the result is 0x20 | 0x400 = 0x420;
        /// if everything compared matches, it is 0.
        /// </summary>
        public virtual long CompareProperties(BaseStationSetting objProperties)
        {
            // 0x7f0 has the seven bits 0x10 through 0x400 set, one per compared setting, so a null
            // argument reports every setting as different.
            long num = 0x7f0L;
            if (objProperties == null)
            {
                return num;
            }
            if (this.m_iRotationMode == objProperties.GetRotationMode())
            {
                // Each negative constant is the complement of one bit (-17 is ~0x10, -1025 is
                // ~0x400), so ANDing clears only that setting's bit when the values match.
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

        /// <summary>
        /// Values go straight into the fields without the setters' range checks, so whatever the
        /// source getters return, including -1 or an otherwise rejected value, is stored as is.
        /// </summary>
        public virtual void UpdateProperties(BaseStationSetting objProperties)
        {
            if (objProperties == null)
            {
                // A null source puts every field back to its initial state: -1 for every value
                // except alignment, which becomes 0.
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

        /// <summary>
        /// Expects exactly one of the bit values that CompareProperties uses. A combined mask such
        /// as 0x30, or any other value, matches no branch and changes nothing.
        /// </summary>
        public virtual void ResetProperty(long lPropertyType)
        {
            if (lPropertyType == 16)
            {
                this.m_iRotationMode = -1;
            }
            else if (lPropertyType == 32)
            {
                // Resetting the font also resets all six current character metrics, because they
                // belong to the font that was selected.
                this.m_iFontIndex = -1;
                this.m_iCurrentCharHeight = -1;
                this.m_iCurrentCharWidth = -1;
                this.m_iCurrentCharAboveBaseLine = -1;
                this.m_iCurrent2ByteCharHeight = -1;
                this.m_iCurrent2ByteCharWidth = -1;
                this.m_iCurrent2ByteCharAboveBaseLine = -1;
            }
            else if (lPropertyType == 64)
            {
                this.m_iLineHeight = -1;
            }
            else if (lPropertyType == 128)
            {
                this.m_iLetterQuality = -1;
            }
            else if (lPropertyType == 256)
            {
                this.m_iLineSpacing = -1;
            }
            else if (lPropertyType == 512)
            {
                // Alignment is reset to 0 rather than -1, matching its initial value and the null
                // case of UpdateProperties.
                this.m_iAlignment = 0;
            }
            else if (lPropertyType == 1024)
            {
                this.m_iLeftMargin = -1;
            }
        }
    }
}
