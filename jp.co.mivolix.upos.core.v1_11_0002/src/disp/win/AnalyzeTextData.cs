namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win {
    using System;
    using System.Collections;
    using System.Text;

    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

    /// <summary>
    /// This class is the parsing text data.
    /// </summary>
    public class AnalyzeTextData {
        /// <summary>Value of m_bInitializedInstance</summary>
        protected  bool m_bInitializedInstance = false;
        /// <summary>Value of m_objCharacterAttribute</summary>
        protected CharacterDataStruct m_objCharacterAttribute;
        /// <summary>Value of m_objCapEscapeSequence</summary>
        protected CapEscapeSequenceStruct m_objCapEscapeSequence;
        /// <summary>Value of m_bDisplayBitmapFlag</summary>
        protected bool m_bDisplayBitmapFlag = false;
        /// <summary>Value of m_bMustAllBlink</summary>
        protected bool m_bMustAllBlink = false;
        /// <summary>Value of m_bMustAllReverse</summary>
        protected bool m_bMustAllReverse = false;
        /// <summary>Width of the multibyte character</summary>
        protected int          m_iMultibyteCharWidth = 2;
        /// <summary>Maximum value for the character display size</summary>
        protected int          m_iMaxCharacterWidth = 0;
        /// <summary>Value of m_iViewColumns</summary>
        protected int m_iViewColumns = 0;
        /// <summary>Value of m_vAnalyzedData</summary>
        protected ArrayList m_vAnalyzedData = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AnalyzeTextData() {
            //Processing is not done.
        }
        /// <summary>
        /// Initialize instance.
        /// </summary>
        /// <param name="iViewColumns">
        ///		Number of view columns
        /// </param>
        /// <param name="objCapEscapeSequence">
        ///		The escape sequence permission information
        /// </param>
        public virtual void InitializeInstance(int iViewColumns, CapEscapeSequenceStruct objCapEscapeSequence) {
            if (iViewColumns <= 0) {
                // "iViewColumns" is a zero or less.
                throw new IllegalParameterException(1004, "iViewColumns");
            }
            if (objCapEscapeSequence == null) {
                // "objCapEscapeSequence" is a NULL value.
                throw new IllegalParameterException(1004, "objCapEscapeSequence");
            }

            // A second initialisation throws error 12, so FinalizeInstance must run before
            // reinitialising.
            if (this.m_bInitializedInstance) {
                String strMessage		= "The instance is already initialized.";
                throw new DisplayWindowException(12, strMessage);
            }

            this.m_iViewColumns			= iViewColumns;
            this.m_objCapEscapeSequence	= objCapEscapeSequence;
            // The per-call results are reset before the instance is marked initialised.
            this.ResetAllValue();

            this.m_bInitializedInstance = true;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        public virtual void FinalizeInstance() {
            ResetAllValue();

            this.m_vAnalyzedData		= null;
            this.m_iViewColumns			= 0;
            this.m_objCapEscapeSequence	= null;
            this.m_objCharacterAttribute= null;

            // After this call, AnalyzeData throws error 11 until InitializeInstance is called
            // again.
            this.m_bInitializedInstance	= false;
        }

        /// <summary>
        ///		It acquires the character attribute information.
        /// </summary>
        /// <returns>
        ///		Character attribute information
        /// </returns>
        public virtual CharacterDataStruct GetCharacterAttribute() {
            return (this.m_objCharacterAttribute);
        }

        /// <summary>
        ///		Whether they are bitmap display.
        /// </summary>
        /// <returns>
        ///		TRUE		: Since it is bitmap display exists, it is TRUE.
        ///		FALSE		: Since it is bitmap display does not exist, it is FALSE.
        /// </returns>
        public virtual bool GetDisplayBitmapFlag() {
            return (this.m_bDisplayBitmapFlag);
        }

        /// <summary>
        ///		It acquires the applicable range of the blink attribute.
        /// </summary>
        /// <returns>
        ///		TRUE		: Scope of the blink attribute is valid.
        ///		FALSE		: Scope of the blink attribute is invalid.
        /// </returns>
        public virtual bool GetMustAllBlink() {
            return (this.m_bMustAllBlink);
        }

        /// <summary>
        ///		It acquires the applicable range of the reverse attribute.
        /// </summary>
        /// <returns>
        ///		TRUE		: Scope of the reverse attribute is valid.
        ///		FALSE		: Scope of the reverse attribute is invalid.
        /// </returns>
        public virtual bool GetMustAllReverse() {
            return (this.m_bMustAllReverse);
        }


        /// <summary>
        ///		Permit the escape sequence is set.
        /// </summary>
        /// <param name="objCapEscapeSequence">
        ///		The escape sequence permission information
        /// </param>
        public virtual void SetCapEscapeSequence(CapEscapeSequenceStruct objCapEscapeSequence) {
            if (objCapEscapeSequence == null) {
                // "objCapEscapeSequence" is a NULL value.
                throw new IllegalParameterException(1004, "objCapEscapeSequence");
            }
            
            this.m_objCapEscapeSequence = objCapEscapeSequence;
        }

        /// <summary>
        ///		Set the width of the multibyte character.
        /// </summary>
        /// <param name="iWidth">
        ///		Width of the multibyte character
        /// </param>
        public virtual void SetMultibyteCharWidth(int iWidth) {
            if ((iWidth < 0) || (iWidth % 2 != 0)) {
                throw new IllegalParameterException(1004, "iWidth");
            }

            this.m_iMultibyteCharWidth = iWidth;
        }

        /// <summary>
        ///		Character data analysis of the escape sequence.
        /// </summary>
        ///	<param name="strData">
        ///		Specified character string
        ///	</param>
        /// <param name="iAttribute">
        ///		Character attributes of the display
        /// </param>
        /// <param name="objAttribute">
        ///		Character attribute information
        /// </param>
        ///	<returns>
        ///		Character data analysis results
        ///	</returns>
        public virtual ArrayList AnalyzeData(string strData, int iAttribute, CharacterDataStruct objAttribute) {
            // An empty string is rejected here, because CheckIllegalArea requires a length of at
            // least 1.
            return (AnalyzeData(strData, iAttribute, 0, strData.Length, objAttribute));
        }

        /// <summary>
        ///		Character data analysis of the escape sequence.
        /// </summary>
        ///	<param name="strData">
        ///		Specified character string
        ///	</param>
        /// <param name="iAttribute">
        ///		Character attributes of the display
        /// </param>
        ///	<param name="iOffset">
        ///		Start position of the character string you want to analyze in Value
        /// </param>
        /// <param name="iLength">
        ///		Length of the character string you want to analyze in Value
        /// </param>
        /// <param name="objAttribute">
        ///		Character attribute information
        /// </param>
        ///	<returns>
        ///		Character data analysis results
        ///	</returns>
        public virtual ArrayList AnalyzeData(string strData, int iAttribute, int iOffset, int iLength, CharacterDataStruct objAttribute) {
            CheckAnalyzeDataParam(strData, iAttribute, iOffset, iLength, objAttribute);
            CheckInitialized();
            // The caller's attribute object is stored and then changed by the escape sequences, so
            // the caller sees the final attributes after the call.
            this.m_objCharacterAttribute = objAttribute;

            int    iDatalength       = iLength;
            string strTargetData     = strData;
            int    iCount            = 0;

            ResetAllValue();

            // The attribute conversion is applied before the attributes are checked, and it keeps
            // only bit 1 (blink) and bit 2 (reverse).
            int iConvertedAttribute  = ConvertAttributes(iAttribute, true);
            CheckAttributeParam(iConvertedAttribute);

            // A substring is taken only when the range does not cover the whole string. For
            // example, offset 2 with length 3 on "abcdefg" analyses "cde".
            if (iLength != strData.Length) {
                strTargetData        = new string(strData.ToCharArray(iOffset, iLength));
                iDatalength          = strTargetData.Length;
            }

            int  iGetSequenceSize    = 0;
            int  iLoopCount          = iCount;
            CharacterDataStruct objCurrentCharacter = null;
            byte[] abyText = null;
            int iTextLength = 0;

            while (iCount < iDatalength) {
                iGetSequenceSize             = 0;
                iLoopCount                   = iCount;
                // Each character starts from a clone of the current attributes, so later escape
                // sequences do not change characters already added.
                objCurrentCharacter          = (CharacterDataStruct) this.m_objCharacterAttribute.Clone();

                // When the contents of the character string was "ESC sequence + string"
                if (strTargetData[iCount] == (char) 27) {
                    iLoopCount               = AnalyzeEscapeSequence(strTargetData, iConvertedAttribute, iCount);
                    iCount                   = iLoopCount;
                    continue;
                } else if (strTargetData[iCount] == '\r') {
                    // A CR or CR+LF is stored as a single '\n' entry. A lone CR does not move the
                    // position, so it falls through and is encoded as an ordinary character.
                    iLoopCount               = AnalyzeReturn(strTargetData, iCount);
                    if (iLoopCount != iCount) {
                        objCurrentCharacter.SetCharData((byte)('\n'));
                        AddCharacterDataStruct(objCurrentCharacter);
                        iCount               = iLoopCount;
                        continue;
                    }
                }

                // Characters other than a control character
                abyText                      = GetEncodedData(strTargetData, iCount, objCurrentCharacter.GetCharacterSet());
                iTextLength                  = abyText.Length;

                if (iTextLength > 1)
                {
                    // A character that encodes to more than one byte gets half the multibyte width
                    // on each byte. For example, a width of 2 gives a width of 1 for each of its 2
                    // bytes.
                    objCurrentCharacter.SetCharWidth(this.m_iMultibyteCharWidth / 2);
                }

                int j = 0;
                for (j = 0; j < iTextLength; j++) {
                    objCurrentCharacter.SetCharLength(iTextLength);
                    objCurrentCharacter.SetMultiBytePosition(j + 1);
                    objCurrentCharacter.SetCharData(abyText[j]);
                    // The viewport is checked only on the first byte of a character. Error 42
                    // means the widest character seen so far exceeds the view columns.
                    if (!CheckViewportLimit(objCurrentCharacter)) {
                        throw new DisplayWindowException(42, "The width of the view port is too narrow to indicate the specified character.");
                    }
                    AddCharacterDataStruct(objCurrentCharacter);
                }
                iGetSequenceSize++;
                // The position always advances by exactly one character after each character is
                // encoded.
                iCount					+= iGetSequenceSize;
            }

            // A clone of the list is returned, so the next call's reset does not empty the list
            // the caller received.
            return (ArrayList) m_vAnalyzedData.Clone();
        }

        /// <summary>
        ///		It converts the "attributes" of normal video display.
        ///		It converts the attribute from the "printer attribute" to "internal attributes"
        ///		Or converted from "internal attributes" to "printer attribute".
        /// </summary>
        /// <param name="iAttributes">
        ///		Attribute to be converted
        /// </param>
        /// <param name="bConvertToOriginalValue">
        ///		TRUE		: Converts from "printer attribute" to "internal attributes"
        ///		FALSE		: Converted from "internal attributes" to "printer attribute"
        /// </param>
        /// <returns>
        ///		Converted attribute
        /// </returns>
        public virtual int ConvertAttributes(int iAttributes, bool bConvertToOriginalValue) {
            int iConvertedAttribute      = 0;

            // Both branches currently map the bits the same way: 1 stays 1 and 2 stays 2, and all
            // other bits are dropped.
            if (bConvertToOriginalValue) {
                // Lighting is set?
                if ((iAttributes & 1) != 0) {
                    iConvertedAttribute     |= 1;
                }

                // Reverse is set?
                if ((iAttributes & 2) != 0) {
                    iConvertedAttribute     |= 2;
                }
            } else {
                // Lighting is set?
                if ((iAttributes & 1) != 0) {
                    iConvertedAttribute     |= 1;
                }

                // Reverse is set?
                if ((iAttributes & 2) != 0) {
                    iConvertedAttribute     |= 2;
                }
            }

            return (iConvertedAttribute);
        }

        /// <summary>
        ///		It adds the character data.
        /// </summary>
        /// <param name="objCharacterData">
        ///		Character data
        /// </param>
        protected virtual void AddCharacterDataStruct(CharacterDataStruct objCharacterData) {
            if (m_vAnalyzedData == null) {
                m_vAnalyzedData = new ArrayList(0);
            }

            objCharacterData.SetDataType(1);
            // A clone is stored so that the caller can keep changing the same object for its
            // following bytes.
            m_vAnalyzedData.Add(objCharacterData.Clone());
        }

        /// <summary>
        ///		It adds the image data.
        /// </summary>
        /// <param name="objImageData">
        ///		Image data
        /// </param>
        protected virtual void AddImageDataStruct(ImageDataStruct objImageData) {
            if (m_vAnalyzedData == null) {
                m_vAnalyzedData = new ArrayList(0);
            }

            objImageData.SetDataType(2);
            m_vAnalyzedData.Add(objImageData.Clone());
        }

        /// <summary>
        ///		The scope of the attribute sets effective.
        /// </summary>
        ///	<param name="iAttribute">
        ///		Character attributes
        ///	</param>
        protected virtual void CheckAttributeParam(int iAttribute) {
            // Lighting attribute is set?
            if ((iAttribute & 1) != 0) {
                SetBlinkAttribute(true);
            } else {
                SetBlinkAttribute(false);
            }

            // Reverse attribute is set?
            if ((iAttribute & 2) != 0) {
                SetReverseAttribute(true);
            } else {
                SetReverseAttribute(false);
            }
        }

        /// <summary>
        ///		It sets the blink attribute.
        /// </summary>
        ///	<param name="bBlinkAttribute">
        ///		Blink attribute
        ///	</param>
        protected virtual void SetBlinkAttribute(bool bBlinkAttribute) {
            m_objCharacterAttribute.SetBlinkAttribute(bBlinkAttribute);
            // The flag records the current blink state, so later escape sequences in the text can
            // also change it.
            m_bMustAllBlink = bBlinkAttribute;
        }

        /// <summary>
        ///		It sets reverse attributes.
        /// </summary>
        ///	<param name="bReverseAttribute">
        ///		Reverse attribute
        ///	</param>
        protected virtual void SetReverseAttribute(bool bReverseAttribute) {
            m_objCharacterAttribute.SetReverseAttribute(bReverseAttribute);
            m_bMustAllReverse = bReverseAttribute;
        }

        /// <summary>
        ///		It sets the bold attributes.
        /// </summary>
        ///	<param name="bBoldAttribute">
        ///		Bold attribute
        ///	</param>
        protected virtual void SetBoldAttribute(bool bBoldAttribute) {
            m_objCharacterAttribute.SetBoldAttribute(bBoldAttribute);
        }

        /// <summary>
        ///		It sets the normal attribute.
        /// </summary>
        /// <param name="iAttribute">
        ///		Character attributes of the display
        /// </param>
        protected virtual void SetNormalAttribute(int iAttribute) {
            // If does not specify a blinking attribute, lighting becomes OFF
            if ((iAttribute & 1) == 0) {
                SetBlinkAttribute(false);
            }
            // If reverse attribute is not specified, inversion becomes OFF
            if ((iAttribute & 2) == 0) {
                SetReverseAttribute(false);
            }

            SetBoldAttribute(false);
            // The normal sequence also resets the size to 1x1 and turns bold off; blink and
            // reverse stay on if the display attribute requests them.
            SetCharacterRate(1, 1);
        }

        /// <summary>
        ///		It sets attributes for the fonts of the multi-horizontal stretch.
        /// </summary>
        ///	<param name="iESCHolizontal">
        ///		Horizontal ratio of the font
        ///	</param>
        /// <param name="iESCVertical">
        ///		Vertical ratio of the font
        /// </param>
        protected virtual void SetCharacterRate(int iESCHolizontal, int iESCVertical) {
            int    iESCVH     = iESCHolizontal;
            int    iESCVV     = iESCVertical;

            // A value of -1 means leave this axis unchanged. Other values are clamped to the range
            // 1 to the capability rate. For example, 5 with a rate of 2 gives 2.
            if (iESCVV != -1) {
                if ((iESCVV < 1) || (iESCVV > this.m_objCapEscapeSequence.GetESCVerticalRate())) {
                    if (iESCVV < 1) {
                        iESCVV = 1;
                    } else if (iESCVV > this.m_objCapEscapeSequence.GetESCVerticalRate()) {
                        iESCVV = this.m_objCapEscapeSequence.GetESCVerticalRate();
                    }
                }
            }
            if (iESCVH != -1) {
                if ((iESCVH < 1) || (iESCVH > this.m_objCapEscapeSequence.GetESCHorizontalRate())) {
                    if (iESCVH < 1) {
                        iESCVH = 1;
                    } else if (iESCVH > this.m_objCapEscapeSequence.GetESCHorizontalRate()) {
                        iESCVH = this.m_objCapEscapeSequence.GetESCHorizontalRate();
                    }
                }
            }

            if (iESCVV != -1) {
                // This guards against a capability rate of 0, which would otherwise set a rate of
                // 0.
                if (iESCVV == 0) {
                    iESCVV = 1;
                }
                m_objCharacterAttribute.SetHeightRate(iESCVV);
            }

            if (iESCVH != -1) {
                // Changed the cannot set to the value of the non-magnified.
                if (iESCVH == 0) {
                    iESCVH = 1;
                }
                m_objCharacterAttribute.SetWidthRate(iESCVH);
            }
        }

        /// <summary>
        ///		Conversion processing.
        /// </summary>
        /// <param name="iESCValue">
        ///		Conversion value
        /// </param>
        ///
        protected virtual void ConvertESCC(int iESCValue) {
            int    iESCVV     = iESCValue;

            // Values are clamped to 1 through 4: 1 is 1x1, 2 is double width, 3 is double height,
            // and 4 is both.
            if (iESCVV < 1) {
                iESCVV = 1;
            } else if (iESCVV > 4) {
                iESCVV = 4;
            }

            switch (iESCVV) {
                case 1:
                    SetCharacterRate(1, 1);
                    break;
                case 2:
                    SetCharacterRate(2, 1);
                    break;
                case 3:
                    SetCharacterRate(1, 2);
                    break;
                case 4:
                    SetCharacterRate(2, 2);
                    break;
            }
        }

        /// <summary>
        ///		It sets the image that you want to display to be read.
        /// </summary>
        /// <param name="iESCImageNumber">
        ///		Image number to be displayed
        /// </param>
        ///
        protected virtual void SetDisplayBitmap(int iESCImageNumber) {
            int    iESCValue     = iESCImageNumber;

            // Image numbers are clamped to 1 through 100, which lies below the 256 boundary used
            // for window-owned images.
            if (iESCValue < 1) {
                iESCValue = 1;
            } else if (iESCValue > 100) {
                iESCValue = 100;
            }

            m_bDisplayBitmapFlag = true;

            ImageDataStruct objImageData     = new ImageDataStruct();
            objImageData.SetImageNumber(iESCValue);
            AddImageDataStruct(objImageData);
        }

        /// <summary>
        ///		Parsing CR, and NL
        /// </summary>
        ///	<param name="strData">
        ///		Specified character string
        ///	</param>
        ///	<param name="iOffset">
        ///		Location to be analyzed
        ///	</param>
        ///	<returns>
        ///		Position of the next character after the end of the analysis
        ///	</returns>
        ///
        protected virtual int AnalyzeReturn(string strData, int iOffset) {
            int    iLocation    = iOffset;
            int    iSeqence     = iOffset;
            int    iLength      = strData.Length;

            // LF followed by CR counts as one break. AnalyzeData only calls this at a CR, so this
            // branch is not reached from there.
            if (strData.ToCharArray(iLocation, 1)[0] == 10) {
                // Character is 'NL'?
                iLocation++;
                // When a continuous 'CR'
                if (iLocation < iLength) {
                    if (strData.ToCharArray(iLocation, 1)[0] == 13) {
                        iLocation++;
                    }
                }
                iSeqence								 = iLocation;
            } else if (strData.ToCharArray(iLocation, 1)[0] == 13) {
                // Character is 'CR'
                if (iLocation + 1 < iLength) {
                    // Continuous 'NL'
                    if (strData.ToCharArray(iLocation + 1, 1)[0] == 10) {
                        iLocation++;
                        iLocation++;
                    }
                }
                iSeqence								 = iLocation;
            } else {
                iSeqence								 = iLocation;
            }
            return iSeqence;
        }

        /// <summary>
        ///		It parses the escape sequence.
        /// </summary>
        ///	<param name="strData">
        ///		Specified character string
        ///	</param>
        /// <param name="iAttribute">
        ///		Character attributes of the display
        /// </param>
        ///	<param name="iOffset">
        ///		Location to be analyzed
        ///	</param>
        ///	<returns>
        ///		Position of the next character after the end of the analysis
        ///	</returns>
        protected virtual int AnalyzeEscapeSequence(string strData, int iAttribute, int iOffset) {
            int    iLocation    = iOffset + 1;
            int    iSeqence     = iOffset + 1;
            int    iLength      = strData.Length;

            // Anything not starting ESC '|' consumes only the ESC character and leaves the next
            // character as text.
            if (iSeqence < iLength) {
                if (strData.ToCharArray(iLocation, 1)[0] == '|') {
                    iLocation++;
                    if (iLocation < iLength) {
                        iSeqence						 = CheckESCWithoutRange(strData, iAttribute, iLocation);
                        if (iSeqence == iLocation) {
                            // The fixed-name sequences are tried first, then the numeric ones. If
                            // neither matches, ESC and '|' are skipped and the rest is shown as
                            // text.
                            iSeqence					 = CheckESCWithRange(strData, iAttribute, iLocation);
                            if (iSeqence == iLocation) {
                                iSeqence = iOffset + 2;
                            }
                        }
                    } else if (iLocation == iLength) {
                        // If the escape sequence was at the end of the character string, the escape sequence is
                        // discarded
                        iSeqence						 = iOffset + 2;
                    }
                }
            }
            // The returned position never goes past the end of the string.
            if (iSeqence > iLength) {
                iSeqence = iOffset + 2;
            }

            return iSeqence;
        }

        /// <summary>
        ///		Apply escape sequence without a range.
        /// </summary>
        ///	<param name="strData">
        ///		Character string
        ///	</param>
        /// <param name="iAttribute">
        ///		Character attributes of the display
        /// </param>
        /// <param name="iOffset">
        ///		Location to be analyzed
        /// </param>
        ///	<returns>
        ///		Position of the next character after the end of the analysis
        ///	</returns>
        protected virtual int CheckESCWithoutRange(string strData, int iAttribute, int iOffset) {
            int    iLocation    = iOffset;
            int    iSeqence     = iOffset;
            int    iLength      = strData.Length;

            // These sequences are always consumed, even when the capability is off, so the
            // sequence text is never displayed.
            if ((iLocation + "rvC".Length <= iLength) &&
                (strData.Substring(iLocation).StartsWith("rvC"))) {
                if (this.m_objCapEscapeSequence.GetESCReverse()) {
                    SetReverseAttribute(true);
                }
                iSeqence							   += "rvC".Length;
            } else if ((iLocation + "bC".Length <= iLength) &&
                            (strData.Substring(iLocation).StartsWith("bC"))) {
                if (this.m_objCapEscapeSequence.GetESCBold()) {
                    SetBoldAttribute(true);
                }
                iSeqence							   += "bC".Length;
            } else if ((iLocation + "kC".Length <= iLength) &&
                            (strData.Substring(iLocation).StartsWith("kC"))) {
                if (this.m_objCapEscapeSequence.GetESCBlink()) {
                    SetBlinkAttribute(true);
                }
                iSeqence							   += "kC".Length;
            } else if ((iLocation + "N".Length <= iLength) &&
                            (strData.Substring(iLocation).StartsWith("N"))) {
                SetNormalAttribute(iAttribute);
                iSeqence							   += "N".Length;
            }
            return iSeqence;
        }

        /// <summary>
        ///		Apply escape sequence with a range.
        /// </summary>
        ///	<param name="strData">
        ///		Character string
        ///	</param>
        /// <param name="iAttribute">
        ///		Character attributes of the display
        /// </param>
        /// <param name="iOffset">
        ///		Location to be analyzed
        /// </param>
        ///	<returns>
        ///		Position of the next character after the end of the analysis
        ///	</returns>
        protected virtual int CheckESCWithRange(string strData, int iAttribute, int iOffset) {
            int    iLocation    = iOffset;
            int    iSeqence     = iOffset;
            int    iLength      = strData.Length;
            int    iValue		= 0;
            int    iRetValue    = iOffset;

            char objGetChar;
            int    intValue     = -1;

            // Digits are read one at a time, with the whole prefix parsed each time. An overflow
            // stops the loop at that digit and keeps the last value that parsed.
            do {
                objGetChar = strData[iLocation];
                if (!Char.IsDigit(objGetChar)) {
                    break;
                }
                intValue = ToIntValue(strData.Substring(iOffset, iLocation + 1 - iOffset));
                if (intValue < 0) {
                    break;
                }
                iLocation++;
            } while (iLocation < iLength);

            iValue = intValue;

            // When there are no digits, this returns iOffset, which the caller reads as an unknown
            // sequence.
            if (iValue < 0) {
                iRetValue							   = iLocation;
            } else {
                // After the number, only "hC", "vC", "C" and "B" are recognised. Any other suffix
                // returns iOffset, so the whole sequence is treated as unknown.
                iSeqence							   += (iLocation - iOffset);
                // "hC" must be tested before "C" and "vC", because "C" alone would match the start
                // of neither but would hide the 'h' and 'v' forms if it were checked first in a
                // different order.
                if ((iSeqence + "hC".Length <= iLength) &&
                    (strData.Substring(iSeqence).StartsWith("hC"))) {
                    SetCharacterRate(iValue, -1);
                    iRetValue						  = iSeqence + "hC".Length;
                } else if ((iSeqence + "vC".Length <= iLength) &&
                                (strData.Substring(iSeqence).StartsWith("vC"))) {
                    SetCharacterRate(-1, iValue);
                    iRetValue						  = iSeqence + "vC".Length;
                } else if ((iSeqence + "C".Length <= iLength) &&
                                (strData.Substring(iSeqence).StartsWith("C"))) {
                    ConvertESCC(iValue);
                    iRetValue						  = iSeqence + "C".Length;
                } else if ((iSeqence + "B".Length <= iLength) &&
                                (strData.Substring(iSeqence).StartsWith("B"))) {
                    // "B" is consumed even when bitmaps are not supported, so the digits do not
                    // appear as text.
                    if (this.m_objCapEscapeSequence.GetESCBitmap()) {
                        SetDisplayBitmap(iValue);
                    }
                    iRetValue						  = iSeqence + "B".Length;
                }
            }
            return iRetValue;
        }

        /// <summary>
        ///		It gets the data encoding.
        /// </summary>
        ///	<param name="strData">
        ///		Data to be encoded
        ///	</param>
        /// <param name="iOffset">
        ///		Start location
        /// </param>
        /// <param name="iCharacterSet">
        ///		Character set
        /// </param>
        ///	<returns>
        ///		Data after encoding
        ///	</returns>
        protected virtual byte[] GetEncodedData(string strData, int iOffset, int iCharacterSet) {
            byte[] abyResultData		= new byte[0];
            // If the code page of this character set cannot be obtained, the system default
            // encoding is used instead.
            int codePageIndex			= ByteArray.GetCodePageIndex(iCharacterSet);
            Encoder objEncoder			= null;
            Encoding objEncoding		= null;
            int iEncodedDataLength		= 0;
            // Exactly one UTF-16 unit is encoded, so a surrogate pair is encoded as two separate
            // units.
            char[] abyCharacter			= strData.ToCharArray(iOffset, 1);

            try {
                objEncoding				= Encoding.GetEncoding(ByteArray.GetCodePageString(codePageIndex));
                objEncoder				= objEncoding.GetEncoder();
                // flush=false with a new encoder per call means no state carries over between
                // characters.
                iEncodedDataLength		= objEncoder.GetByteCount(abyCharacter, 0, abyCharacter.Length, false);
                abyResultData			= new byte[iEncodedDataLength];
                objEncoder.GetBytes(abyCharacter, 0, abyCharacter.Length, abyResultData, 0, false);
            } catch (Exception) {
                objEncoding				= Encoding.Default;
                objEncoder				= objEncoding.GetEncoder();
                iEncodedDataLength		= objEncoder.GetByteCount(abyCharacter, 0, abyCharacter.Length, false);
                abyResultData			= new byte[iEncodedDataLength];
                objEncoder.GetBytes(abyCharacter, 0, abyCharacter.Length, abyResultData, 0, false);
            }

            return abyResultData;
        }

        /// <summary>
        ///		Convert string to integer.
        /// </summary>
        /// <param name="strNumber">
        ///		Numeric string to be converted
        /// </param>
        /// <returns>
        ///		Converted string
        /// </returns>
        protected virtual int ToIntValue(string strNumber) {
            // Returns -1 for an empty or unparsable string, including one that overflows Int32.
            if (strNumber.Length == 0) {
                return -1;
            }

            int iRetVal = -1;
            try {
                int iWork = Int32.Parse(strNumber);
                iRetVal		= iWork;
            } catch (Exception) {
                //** Fail in change. 
            }
            return iRetVal;
        }

        /// <summary>
        ///		Check to be initialized.
        /// </summary>
        protected virtual void CheckInitialized() {
            if (!this.m_bInitializedInstance) {
                // It has not been initialized.
                String strMessage		= "The instance is not initialized.";
                throw new DisplayWindowException(11, strMessage);
            }
        }

        /// <summary>
        ///		It checks the parameters of the AnalyzeData() method.
        /// </summary>
        /// <param name="strData">
        ///		Data to be analyzed
        /// </param>
        /// <param name="iAttribute">
        ///		Character attributes of the display
        /// </param>
        /// <param name="iOffset">
        ///		Start position of the analysis
        /// </param>
        /// <param name="iLength">
        ///		Length of the character string to be analyzed
        /// </param>
        /// <param name="objCharacterAttribute">
        ///		Character attribute information
        /// </param>
        protected virtual void CheckAnalyzeDataParam(string strData, int iAttribute, int iOffset, int iLength, CharacterDataStruct objCharacterAttribute) {
            if (strData == null) {
                // "strData" is a NULL value.
                throw new IllegalParameterException(1004, "strData");
            }
            CheckIllegalArea(iOffset, iLength, strData.Length);
            if (objCharacterAttribute == null) {
                // "objCharacterAttribute" is a NULL value.
                throw new IllegalParameterException(1004, "objCharacterAttribute");
            }
        }

        /// <summary>
        ///		Check for invalid range.
        /// </summary>
        /// <param name="iOffset">
        ///		Start position
        /// </param>
        /// <param name="iLength">
        ///		Length
        /// </param>
        /// <param name="iSize">
        ///		Size
        /// </param>
        protected virtual void CheckIllegalArea(int iOffset, int iLength, int iSize) {
            if (iOffset < 0) {
                // "iOffset" is less than zero.
                throw new IllegalParameterException(1004, "iOffset");
            }
            // This check allows an offset equal to the size; the length check below then rejects a
            // length of zero.
            if (iOffset + iLength > iSize) {
                // "iOffset" or "iLength" is a value in the invalid range.
                throw new IllegalParameterException(1004, "iOffset or iLength");
            }
            if (iLength <= 0) {
                // "iLength" is a zero or less.
                throw new IllegalParameterException(1004, "iLength");
            }
        }

        /// <summary>
        ///		It resets all the value attributes.
        /// </summary>
        protected virtual void ResetAllValue() {
            if (m_vAnalyzedData != null) {
                ArrayList vAnalyzedData = this.m_vAnalyzedData;
                vAnalyzedData.RemoveRange(0, vAnalyzedData.Count);
            }

            // The old list is emptied as well as replaced, so anyone still holding it sees it as
            // empty.
            m_vAnalyzedData = new ArrayList(0);
            m_bDisplayBitmapFlag = false;
            m_iMaxCharacterWidth = 0;
            m_bMustAllBlink = false;
            m_bMustAllReverse = false;
        }

        /// <summary>
        ///		Check whether the capacity of the view port has been exceeded.
        /// </summary>
        /// <param name="objCurrentCharacter">
        ///		Character information (character including the size)
        /// </param>
        ///	<returns>
        ///     TRUE		: Have not yet exceeded.
        ///     FALSE		: I have exceeded.
        /// </returns>
        protected virtual bool CheckViewportLimit(CharacterDataStruct objCurrentCharacter) {
            bool bRetVal = true;
            int iMaxCharacterWidth = 0;
            // Only the first byte of a character is measured, so one multibyte character counts
            // once.
            if (objCurrentCharacter.GetMultiBytePosition() == 1) {
                iMaxCharacterWidth = GetMaxCharacterWidth(objCurrentCharacter);
                if (UpdateMaxCharacterWidth(iMaxCharacterWidth)) {
                    // The check is made only when the maximum width increases; an equal or
                    // narrower character cannot newly exceed the view.
                    if (this.m_iMaxCharacterWidth > this.m_iViewColumns) {
                        bRetVal = false;
                    }
                }
            }
            return bRetVal;
        }

        /// <summary>
        ///		Update the maximum value of the character size.
        /// </summary>
        /// <param name="iMaxCharacterWidth">
        ///		Maximum value of the character size
        /// </param>
        ///	<returns>
        ///     TRUE		: Updated.
        ///     FALSE		: Has not changed.
        /// </returns>
        protected virtual bool UpdateMaxCharacterWidth(int iMaxCharacterWidth) {
            bool bRetVal = false;
            if (this.m_iMaxCharacterWidth < iMaxCharacterWidth) {
                this.m_iMaxCharacterWidth	= iMaxCharacterWidth;
                bRetVal						= true;
            }
            return bRetVal;
        }

        /// <summary>
        ///		To obtain the size of the maximum character.
        /// </summary>
        /// <param name="objCharacterData">
        ///		Character information
        /// </param>
        ///	<returns>
        ///		Character size
        /// </returns>
        protected virtual int GetMaxCharacterWidth(CharacterDataStruct objCharacterData) {
            int iMaxCharacterWidth = 1;

            // Width calculated by multiplying the magnification ratio of the characters, horizontal
            int iTmpWidth = objCharacterData.GetCharWidth() * objCharacterData.GetWidthRate();
            // Width equals width × rate × byte count. For example, a half width of 1 at rate 2
            // over 2 bytes gives 4 columns.
            iMaxCharacterWidth = iTmpWidth * objCharacterData.GetCharLength();

            return iMaxCharacterWidth;
        }
    }
}
