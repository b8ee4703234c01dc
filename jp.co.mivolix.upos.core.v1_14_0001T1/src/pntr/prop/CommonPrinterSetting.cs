// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/prop/CommonPrinterSetting.cs).
using AbstractPrinter = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.AbstractPrinter;
using ConstPrinter = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.ConstPrinter;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop
{
	/// <summary>
	/// This class manage the setting information.
	/// </summary>
	public class CommonPrinterSetting : BasePrinterSetting
	{
		// --------------------------------------------
		//                 constant
		// --------------------------------------------
		/// <summary>
		/// Property type:CharacterHeight
		/// 文字高さ
		/// </summary>
		protected const int CHAR_HEIGHT = 1;

		/// <summary>
		/// Property type:CharacterWidth
		/// 文字幅
		/// </summary>
		protected const int CHAR_WIDTH = 2;

		/// <summary>
		/// Property type:CharacterCharAboveBaseLine
		/// </summary>
		protected const int CHAR_ABOVE_BASELINE = 3;

		/// <summary>
		/// Property type:2BytesCharacterHeight
		/// </summary>
		protected const int TWO_BYTE_CHAR_HEIGHT = 4;

		/// <summary>
		/// Property type:2BytesCharacterWidth
		/// </summary>
		protected const int TWO_BYTE_CHAR_WIDTH = 5;

		/// <summary>
		/// Property type:2BytesCharAboveBaseline
		/// </summary>
		protected const int TWO_BYTE_CHAR_ABOVE_BASELINE = 6;


		/// <summary>
		/// Buffering
		/// </summary>
		protected bool m_bBuffer;

		/// <summary>
		/// BecomeWaitRemoval
		/// </summary>
		protected bool m_bBecomeWaitRemoval = false;

		/// <summary>
		/// Property being set independently
		/// </summary>
		protected long m_lIndependentProperties;

		/// <summary>
		/// Error state
		/// </summary>
		protected int m_iErrorState;

		/// <summary>
		/// Setting of receipt
		/// </summary>
		protected BaseStationSetting m_objReceiptProperty = null;

		/// <summary>
		/// Setting of journal
		/// </summary>
		protected BaseStationSetting m_objJournalProperty = null;

		/// <summary>
		/// Setting of slip
		/// </summary>
		protected BaseStationSetting m_objCurrentSlipProperty;

		/// <summary>
		/// Setting of slip
		/// </summary>
		protected BaseStationSetting m_objSlipProperty = null; // Needed only if there is a slip station

		/// <summary>
		/// Setting of slip reverse
		/// </summary>
		protected BaseStationSetting m_objSlipReverseProperty = null; // Needed only if there is a slip station

		/// <summary>
		/// Setting of validation
		/// </summary>
		protected BaseStationSetting m_objValidationProperty = null; // Needed only if there is a slip station

		/// <summary>
		/// The size of the send image
		/// </summary>
		protected int m_iTransmitImageSize;

		/// <summary>
		/// Current selected slip station
		/// </summary>
		protected int m_iSlipSelection = -1;

		/// <summary>
		/// Current station type
		/// </summary>
		protected int m_iStationIndex = -1;

		/// <summary>
		/// Character set
		/// </summary>
		protected int m_iCharacterSet = -1;

		/// <summary>
		/// International character
		/// </summary>
		protected int m_iInternationalCharacter = -1;

		/// <summary>
		/// Including ESC sequence
		/// </summary>
		protected int m_iIncludeEscSequence = -1;

		/// <summary>
		/// Font typeface
		/// </summary>
		protected int m_iFontTypeface = -1;

		/// <summary>
		/// Font typeface name
		/// </summary>
		protected string m_strFontTypefaceName = "";

		// -------------------------
		//    Public function
		// -------------------------

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iEnableStation"> Station that can be used
		/// </param>
		public CommonPrinterSetting(int iEnableStation)
		{
			// Each station flag that is present gets its own fresh setting object. Stations whose
			// flags are absent stay null, and every later access checks for that null.
			if ((iEnableStation & (ConstPrinter.PTR_TP_JOURNAL)) == (ConstPrinter.PTR_TP_JOURNAL))
			{
				if (m_objJournalProperty == null)
				{
					m_objJournalProperty = new CommonStationSetting();
				}
			}

			if ((iEnableStation & (ConstPrinter.PTR_TP_RECEIPT)) == (ConstPrinter.PTR_TP_RECEIPT))
			{
				if (m_objReceiptProperty == null)
				{
					m_objReceiptProperty = new CommonStationSetting();
				}
			}

			if ((iEnableStation & (ConstPrinter.PTR_TP_SLIP)) == (ConstPrinter.PTR_TP_SLIP))
			{
				if (m_objSlipProperty == null)
				{
					m_objSlipProperty = new CommonStationSetting();
				}
			}

			if ((iEnableStation & (ConstPrinter.PTR_TP_VALIDATION)) == (ConstPrinter.PTR_TP_VALIDATION))
			{
				if (m_objValidationProperty == null)
				{
					m_objValidationProperty = new CommonStationSetting();
				}
			}

			if ((iEnableStation & (ConstPrinter.PTR_TP_SLIP_REVERSE)) == (ConstPrinter.PTR_TP_SLIP_REVERSE))
			{
				if (m_objSlipReverseProperty == null)
				{
					m_objSlipReverseProperty = new CommonStationSetting();
				}
			}

			// The current slip setting is chosen in the order slip, reverse slip, validation. It
			// is an alias of one of those objects, not a separate copy.
			if (m_objCurrentSlipProperty == null)
			{
				if (m_objSlipProperty != null)
				{
					m_objCurrentSlipProperty = m_objSlipProperty;
					m_iSlipSelection = ConstPrinter.SLST_SLIP;
				}
				else if (m_objSlipReverseProperty != null)
				{
					m_objCurrentSlipProperty = m_objSlipReverseProperty;
					m_iSlipSelection = ConstPrinter.SLST_SLIP_REVERSE;
				}
				else if (m_objValidationProperty != null)
				{
					m_objCurrentSlipProperty = m_objValidationProperty;
					m_iSlipSelection = ConstPrinter.SLST_VALIDATION;
				}
				else
				{
					// With no slip-type station, the selection stays -1 and the current slip
					// setting stays null.
					m_iSlipSelection = -1;
				}
			}
		}//CommonPrinterSetting

		/// <summary>
		/// Gets a buffer (batch) designation
		/// 
		/// </summary>
		/// <returns> Buffering
		/// </returns>

		public virtual bool GetBuffer()
		{
			return m_bBuffer;
		}

		/// <summary>
		/// Sets a buffer (batch) designation
		/// 
		/// </summary>
		/// <param name="bBuffer">
		/// Buffering
		/// </param>
		/// <returns> Nothing
		/// </returns>

		public virtual void SetBuffer(bool bBuffer)
		{
			m_bBuffer = bBuffer;
		}

		/// <summary>
		/// Property (BecomeWaitRemoval) <br>
		/// IF (data type: bool) </br>
		/// Gets the Waiting to remove the paper setting value in batch. 
		/// 
		/// </summary>
		/// <returns> Returns the Waiting to remove the paper setting value in batch.  </returns>

		public virtual bool GetBecomeWaitRemoval()
		{
			return m_bBecomeWaitRemoval;
		}


		/// <summary>
		/// Property (BecomeWaitRemoval) <br>
		/// IF (data type: bool) </br>
		/// Sets the Waiting to remove the paper setting value in batch.  
		/// 
		/// </summary>
		/// <param name="bBecomeWaitRemoval"> Waiting to remove the paper setting value in batch.  </param>
		/// <returns> Nothing </returns>

		public virtual void SetBecomeWaitRemoval(bool bBecomeWaitRemoval)
		{
			m_bBecomeWaitRemoval = bBecomeWaitRemoval;
		}

		/// <summary>
		/// Gets a current station to print
		/// 
		/// </summary>
		/// <returns> Current station to print
		/// </returns>

		public virtual int GetStation()
		{
			return m_iStationIndex;
		}


		/// <summary>
		/// Sets a current station to print
		/// 
		/// </summary>
		/// <param name="iStationIndex">Current station to print
		/// </param>
		/// <returns> Nothing
		/// </returns>

		public virtual void SetStation(int iStationIndex)
		{
			// A station is accepted only when its setting object exists. An unknown or unavailable
			// station leaves the current station unchanged, with no error.
			switch (iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_iStationIndex = iStationIndex;
					}
					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_iStationIndex = iStationIndex;
					}
					break;
				case ConstPrinter.STATIONINT_SLIP:
					// For the slip case, availability depends on the current slip alias, not on
					// the slip setting itself.
					if (m_objCurrentSlipProperty != null)
					{
						m_iStationIndex = iStationIndex;
					}
					break;
				case ConstPrinter.STATIONINT_NULL:
					// Selecting the null station does not store it directly. It triggers a full
					// reset, which sets the station to STATIONINT_NULL inside
					// UpdateStationProperty.
					this.UpdateProperties(null);
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Gets a character set
		/// 
		/// </summary>
		/// <returns> Character set
		/// </returns>
		public virtual int GetCharacterSet()
		{
			return m_iCharacterSet;
		}


		/// <summary>
		/// Sets a character set
		/// 
		/// </summary>
		/// <param name="iCharacterSet">Character set
		/// </param>
		/// <returns> Nothing
		/// </returns>
		public virtual void SetCharacterSet(int iCharacterSet)
		{
			m_iCharacterSet = iCharacterSet;
		}


		/// <summary>
		/// Gets a international charcter kind
		/// 
		/// </summary>
		/// <returns> International charcter kind
		/// </returns>
		public virtual int GetInternationalCharacter()
		{
			return m_iInternationalCharacter;
		}


		/// <summary>
		/// Sets a international charcter kind
		/// 
		/// </summary>
		/// <param name="iInternationalCharacter">International charcter kind
		/// </param>
		/// <returns> Nothing
		/// </returns>
		public virtual void SetInternationalCharacter(int iInternationalCharacter)
		{
			// Only 0 through 17 are accepted. Any other value is ignored and the previous value is
			// kept, so -1 remains possible only as the initial unset state.
			switch (iInternationalCharacter)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
					m_iInternationalCharacter = iInternationalCharacter;
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Gets if specified including escape sequence when printing received data.  
		/// 
		/// </summary>
		/// <returns>if specified including escape sequence when printing received data.  
		/// </returns>
		public virtual int GetIncludeEscSequence()
		{
			return m_iIncludeEscSequence;
		}


		/// <summary>
		/// Sets if specified including escape sequence when printing received data.  
		/// 
		/// </summary>
		/// <param name="iIncludeEscSequence">if specified including escape sequence when printing received data.  
		/// </param>
		/// <returns> Nothing.
		/// </returns>
		public virtual void SetIncludeEscSequence(int iIncludeEscSequence)
		{
			// Only the two flag values are accepted. -1 can be restored only by a reset, and
			// CompareProperties treats -1 as always changed.
			switch (iIncludeEscSequence)
			{
				case AbstractPrinter.CM_FALSE:
					m_iIncludeEscSequence = iIncludeEscSequence;
					break;
				case AbstractPrinter.CM_TRUE:
					m_iIncludeEscSequence = iIncludeEscSequence;
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Gets the typeface of the font.
		/// </summary>
		/// <returns> the typeface of the font.
		/// </returns>
		public virtual int GetFontTypeface()
		{
			return m_iFontTypeface;
		}


		/// <summary>
		/// Sets the typeface of the font.
		/// </summary>
		/// <param name="iFontTypeface">the typeface of the font.
		/// </param>
		/// <returns> Nothing.
		/// </returns>
		public virtual void SetFontTypeface(int iFontTypeface)
		{
			// Negative values are ignored, so -1 remains possible only as the unset state restored
			// by a reset.
			if (iFontTypeface < 0)
			{
				return;
			}

			m_iFontTypeface = iFontTypeface;
		}

		/// <summary>
		/// Gets the typeface's name of the font. 
		/// 
		/// </summary>
		/// <returns> the typeface's name of the font.
		/// </returns>
		public virtual string GetFontTypefaceName()
		{
			return m_strFontTypefaceName;
		}


		/// <summary>
		/// Sets the typeface's name of the font.
		/// 
		/// </summary>
		/// <param name="strFontTypefaceName">the typeface's name of the font.
		/// </param>
		public virtual void SetFontTypefaceName(string strFontTypefaceName)
		{
			// Null becomes an empty string, so GetFontTypefaceName never returns null.
			if (strFontTypefaceName == null)
			{
				strFontTypefaceName = "";
			}

			m_strFontTypefaceName = strFontTypefaceName;
		}


		/// <summary>
		/// Gets a slip station selected currently
		/// 
		/// </summary>
		/// <returns> Slip station selected currently
		/// </returns>

		public virtual int GetSlipSelection()
		{
			return m_iSlipSelection;
		}


		/// <summary>
		/// Sets a slip station selected currently
		/// 
		/// </summary>
		/// <param name="iSlipSelection">Slip station selected currently
		/// </param>
		/// <returns> Nothing
		/// </returns>

		public virtual void SetSlipSelection(int iSlipSelection)
		{
			// Selecting a slip-type station that has no setting object is ignored, and both the
			// selection and the alias stay as they were.
			switch (iSlipSelection)
			{
				case ConstPrinter.SLST_SLIP:
					if (m_objSlipProperty != null)
					{
						m_objCurrentSlipProperty = m_objSlipProperty;
						m_iSlipSelection = iSlipSelection;
					}
					break;
				case ConstPrinter.SLST_VALIDATION:
					if (m_objValidationProperty != null)
					{
						m_objCurrentSlipProperty = m_objValidationProperty;
						m_iSlipSelection = iSlipSelection;
					}
					break;
				case ConstPrinter.SLST_SLIP_REVERSE:
					if (m_objSlipReverseProperty != null)
					{
						m_objCurrentSlipProperty = m_objSlipReverseProperty;
						m_iSlipSelection = iSlipSelection;
					}
					break;
				// SLST_WIDTH is accepted but changes nothing.
				case ConstPrinter.SLST_WIDTH:
					break;
				case ConstPrinter.SLST_NULL:
					// SLST_NULL changes the selection number only. The current slip alias keeps
					// pointing at its previous object.
					m_iSlipSelection = iSlipSelection;
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Gets the property being set independently
		/// 
		/// </summary>
		/// <returns>the property being set independently
		/// </returns>

		public virtual long GetIndependentProperties()
		{
			return this.m_lIndependentProperties;
		}


		/// <summary>
		/// Sets a property being set independently
		/// 
		/// </summary>
		/// <param name="lProperties">Property being set independently
		/// </param>

		public virtual void SetIndependentProperties(long lProperties)
		{
			// Only these seven station properties can be independent. Other bits passed in are
			// dropped.
			long lMask = PrinterPropertyConst.PTR_PROP_ROTATION_MODE | PrinterPropertyConst.PTR_PROP_FONT_INDEX | PrinterPropertyConst.PTR_PROP_LINE_HEIGHT
				| PrinterPropertyConst.PTR_PROP_LETTER_QUALITY | PrinterPropertyConst.PTR_PROP_LINE_SPACING | PrinterPropertyConst.PTR_PROP_ALIGNMENT
				| PrinterPropertyConst.PTR_PROP_LEFT_MARGIN;

			lProperties &= lMask;

			this.m_lIndependentProperties = lProperties;
		}


		/// <summary>
		/// Gets a error state
		/// 
		/// </summary>
		/// <returns> Error state
		/// </returns>
		public virtual int GetErrorState()
		{
			return m_iErrorState;
		}


		/// <summary>
		/// Sets a error state
		/// 
		/// </summary>
		/// <param name="iErrorState">Error state
		/// </param>
		/// <returns> Nothing
		/// </returns>
		public virtual void SetErrorState(int iErrorState)
		{
			// Error codes other than ERROR_NORMAL are ORed into the state, so they accumulate. For
			// example, 0x1 and then 0x4 give 0x5. Only ERROR_NORMAL clears the state.
			if (iErrorState != ErrorCommon.ERROR_NORMAL)
			{
				m_iErrorState |= iErrorState;
			}
			else
			{
				m_iErrorState = iErrorState;
			}
		}


		// -------------------------
		//    Public function
		//         property
		// -------------------------


		/// <summary>
		/// Get a rotation mode
		/// 
		/// </summary>
		/// <returns> Rotation state kind of the specified station
		/// </returns>

		public virtual int GetRotationMode()
		{
			// With no current station or setting, this returns PTR_RP_NORMAL rather than an error.
			int iRetVal = ConstPrinter.PTR_RP_NORMAL;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetRotationMode();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetRotationMode();
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetRotationMode();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Set a rotation mode
		/// 
		/// </summary>
		/// <param name="iRotationMode">Custom-made rotation state of printing</param>
		/// <returns> Nothing</returns>

		public virtual void SetRotationMode(int iRotationMode)
		{
			// Every setter below writes first to the current station's setting and then, when the
			// property is not independent, to all stations.
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetRotationMode(iRotationMode);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetRotationMode(iRotationMode);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					// Unlike the other setters, rotation for the slip case is written to the slip,
					// reverse slip and validation settings alike, not only the current slip.
					if (m_objSlipProperty != null)
					{
						m_objSlipProperty.SetRotationMode(iRotationMode);
					}

					if (m_objSlipReverseProperty != null)
					{
						m_objSlipReverseProperty.SetRotationMode(iRotationMode);
					}

					if (m_objValidationProperty != null)
					{
						m_objValidationProperty.SetRotationMode(iRotationMode);
					}

					break;
				default:
					break;
			}

			// When the independent bit is clear, the value is spread to every station, which
			// overwrites the per-station write above.
			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_ROTATION_MODE) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_ROTATION_MODE, iRotationMode);
			}
		}


		/// <summary>
		/// Gets a font kind
		/// 
		/// </summary>
		/// <returns> Font kind of the specified station
		/// </returns>

		public virtual int GetFontIndex()
		{
			// With no current station, this returns 0. Line height and letter quality return -1
			// instead.
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetFontIndex();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetFontIndex();
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetFontIndex();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a font kind
		/// 
		/// </summary>
		/// <param name="iFontIndex">Custom-made font kind of printing</param>
		/// <returns> Nothing</returns>

		public virtual void SetFontIndex(int iFontIndex)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetFontIndex(iFontIndex);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetFontIndex(iFontIndex);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetFontIndex(iFontIndex);
					}

					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_FONT_INDEX) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_FONT_INDEX, iFontIndex);
			}
		}


		/// <summary>
		/// Get a line height
		/// 
		/// </summary>
		/// <returns> Row height of the specified station
		/// </returns>

		public virtual int GetLineHeight()
		{
			int iRetVal = -1;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetLineHeight();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetLineHeight();
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetLineHeight();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a line height
		/// 
		/// </summary>
		/// <param name="iLineHeight">Row height of printing</param>
		/// <returns> Nothing</returns>

		public virtual void SetLineHeight(int iLineHeight)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetLineHeight(iLineHeight);
					}
					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetLineHeight(iLineHeight);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetLineHeight(iLineHeight);
					}
					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LINE_HEIGHT) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_LINE_HEIGHT, iLineHeight);
			}
		}


		/// <summary>
		/// Gets a letter quality
		/// 
		/// </summary>
		/// <returns> Letter quality of the specified station
		/// </returns>

		public virtual int GetLetterQuality()
		{
			int iRetVal = -1;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetLetterQuality();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetLetterQuality();
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetLetterQuality();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a letter quality
		/// 
		/// </summary>
		/// <param name="iLetterQuality">the Letter quality of printing</param>
		/// <returns> Nothing</returns>

		public virtual void SetLetterQuality(int iLetterQuality)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetLetterQuality(iLetterQuality);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetLetterQuality(iLetterQuality);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetLetterQuality(iLetterQuality);
					}

					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LETTER_QUALITY) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_LETTER_QUALITY, iLetterQuality);
			}
		}


		/// <summary>
		/// Gets a line space
		/// 
		/// </summary>
		/// <returns> Line space of the specified station
		/// </returns>

		public virtual int GetLineSpacing()
		{
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetLineSpacing();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetLineSpacing();
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetLineSpacing();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a line space
		/// 
		/// </summary>
		/// <param name="iLineSpacing">the Line space of printing</param>
		/// <returns> Nothing</returns>

		public virtual void SetLineSpacing(int iLineSpacing)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetLineSpacing(iLineSpacing);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetLineSpacing(iLineSpacing);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetLineSpacing(iLineSpacing);
					}

					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LINE_SPACING) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_LINE_SPACING, iLineSpacing);
			}
		}
		/// <summary>
		/// Gets a alignmnet
		/// 
		/// </summary>
		/// <returns> alignmnet of the specified station
		/// </returns>

		public virtual int GetAlignment()
		{
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetAlignment();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetAlignment();
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetAlignment();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a alignmnet
		/// 
		/// </summary>
		/// <param name="iAlignment">the alignmnet of printing</param>
		/// <returns> Nothing</returns>

		public virtual void SetAlignment(int iAlignment)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetAlignment(iAlignment);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetAlignment(iAlignment);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetAlignment(iAlignment);
					}

					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_ALIGNMENT) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_ALIGNMENT, iAlignment);
			}
		}


		/// <summary>
		/// Gets a left margin
		/// 
		/// </summary>
		/// <returns> left margin of the specified station
		/// </returns>

		public virtual int GetLeftMargin()
		{
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetLeftMargin();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetLeftMargin();
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetLeftMargin();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a left margin
		/// 
		/// </summary>
		/// <param name="iLeftMargin">the left margin of printing</param>
		/// <returns> Nothing</returns>

		public virtual void SetLeftMargin(int iLeftMargin)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetLeftMargin(iLeftMargin);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetLeftMargin(iLeftMargin);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetLeftMargin(iLeftMargin);
					}

					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LEFT_MARGIN) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_LEFT_MARGIN, iLeftMargin);
			}
		}


		/// <summary>
		/// Gets a height of present font （Individual Specification)
		/// 
		/// </summary>
		/// <returns> the height of present font
		/// </returns>

		public virtual int GetCurrentCharHeight()
		{
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetCurrentCharHeight();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetCurrentCharHeight();
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetCurrentCharHeight();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a height of present font （Individual Specification)
		/// 
		/// </summary>
		/// <param name="iCharHeight">the height of present font</param>
		/// <returns> Nothing</returns>

		public virtual void SetCurrentCharHeight(int iCharHeight)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetCurrentCharHeight(iCharHeight);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetCurrentCharHeight(iCharHeight);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetCurrentCharHeight(iCharHeight);
					}

					break;
				default:
					break;
			}

			// Character size is gated by the font-index bit, because the size follows the font.
			// With font index independent, each station keeps its own sizes.
			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_FONT_INDEX) == 0)
			{
				UpdateCharSizeProperties(CHAR_HEIGHT, iCharHeight);
			}
		}


		/// <summary>
		/// Gets width of present font（Individual Specification)
		/// 
		/// </summary>
		/// <returns> the width of present font
		/// </returns>

		public virtual int GetCurrentCharWidth()
		{
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetCurrentCharWidth();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetCurrentCharWidth();
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetCurrentCharWidth();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a width of present font（Individual Specification)
		/// 
		/// </summary>
		/// <param name="iCharWidth">the width of present font</param>
		/// <returns> Nothing</returns>

		public virtual void SetCurrentCharWidth(int iCharWidth)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetCurrentCharWidth(iCharWidth);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetCurrentCharWidth(iCharWidth);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetCurrentCharWidth(iCharWidth);
					}

					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_FONT_INDEX) == 0)
			{
				UpdateCharSizeProperties(CHAR_WIDTH, iCharWidth);
			}
		}


		/// <summary>
		/// Gets a allowance of height（Individual Specification)
		/// 
		/// </summary>
		/// <returns> allowance of height
		/// </returns>

		public virtual int GetCurrentCharAboveBaseLine()
		{
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetCurrentCharAboveBaseLine();
					}
					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetCurrentCharAboveBaseLine();
					}
					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetCurrentCharAboveBaseLine();
					}
					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a allowance of height（Individual Specification)
		/// 
		/// </summary>
		/// <param name="iCharAboveBaseLine">allowance of height</param>
		/// <returns> Nothing</returns>

		public virtual void SetCurrentCharAboveBaseLine(int iCharAboveBaseLine)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetCurrentCharAboveBaseLine(iCharAboveBaseLine);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetCurrentCharAboveBaseLine(iCharAboveBaseLine);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetCurrentCharAboveBaseLine(iCharAboveBaseLine);
					}

					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_FONT_INDEX) == 0)
			{
				UpdateCharSizeProperties(CHAR_ABOVE_BASELINE, iCharAboveBaseLine);
			}
		}


		/// <summary>
		/// Gets a height of Chinese character （Individual Specification)
		/// 
		/// </summary>
		/// <returns> Chinese character
		/// </returns>

		public virtual int GetCurrent2ByteCharHeight()
		{
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetCurrent2ByteCharHeight();
					}
					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetCurrent2ByteCharHeight();
					}
					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetCurrent2ByteCharHeight();
					}
					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a height of Chinese character （Individual Specification)
		/// 
		/// </summary>
		/// <param name="iCurrent2ByteCharHeight">Chinese character</param>
		/// <returns> Nothing</returns>

		public virtual void SetCurrent2ByteCharHeight(int iCurrent2ByteCharHeight)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetCurrent2ByteCharHeight(iCurrent2ByteCharHeight);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetCurrent2ByteCharHeight(iCurrent2ByteCharHeight);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetCurrent2ByteCharHeight(iCurrent2ByteCharHeight);
					}

					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_FONT_INDEX) == 0)
			{
				UpdateCharSizeProperties(TWO_BYTE_CHAR_HEIGHT, iCurrent2ByteCharHeight);
			}
		}


		/// <summary>
		/// Gets a width of Chinese character （Individual Specification)
		/// 
		/// </summary>
		/// <returns> width of Chinese character
		/// </returns>

		public virtual int GetCurrent2ByteCharWidth()
		{
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetCurrent2ByteCharWidth();
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetCurrent2ByteCharWidth();
					}
					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetCurrent2ByteCharWidth();
					}

					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets a width of Chinese character （Individual Specification)
		/// 
		/// </summary>
		/// <param name="iCurrent2ByteCharWidth">width of Chinese character</param>
		/// <returns> Nothing</returns>

		public virtual void SetCurrent2ByteCharWidth(int iCurrent2ByteCharWidth)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetCurrent2ByteCharWidth(iCurrent2ByteCharWidth);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetCurrent2ByteCharWidth(iCurrent2ByteCharWidth);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetCurrent2ByteCharWidth(iCurrent2ByteCharWidth);
					}

					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_FONT_INDEX) == 0)
			{
				UpdateCharSizeProperties(TWO_BYTE_CHAR_WIDTH, iCurrent2ByteCharWidth);
			}
		}


		/// <summary>
		/// Gets allowance of Chinese character （Individual Specification)
		/// 
		/// </summary>
		/// <returns> allowance of Chinese character
		/// </returns>

		public virtual int GetCurrent2ByteCharAboveBaseLine()
		{
			int iRetVal = 0;

			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						iRetVal = m_objJournalProperty.GetCurrent2ByteCharAboveBaseLine();
					}
					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						iRetVal = m_objReceiptProperty.GetCurrent2ByteCharAboveBaseLine();
					}
					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						iRetVal = m_objCurrentSlipProperty.GetCurrent2ByteCharAboveBaseLine();
					}
					break;
				default:
					break;
			}

			return iRetVal;
		}


		/// <summary>
		/// Sets allowance of Chinese character （Individual Specification)
		/// 
		/// </summary>
		/// <param name="iCurrent2ByteCharAboveBaseLine">allowance of Chinese character</param>
		/// <returns> Nothing</returns>

		public virtual void SetCurrent2ByteCharAboveBaseLine(int iCurrent2ByteCharAboveBaseLine)
		{
			switch (m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						m_objJournalProperty.SetCurrent2ByteCharAboveBaseLine(iCurrent2ByteCharAboveBaseLine);
					}
					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (m_objReceiptProperty != null)
					{
						m_objReceiptProperty.SetCurrent2ByteCharAboveBaseLine(iCurrent2ByteCharAboveBaseLine);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (m_objCurrentSlipProperty != null)
					{
						m_objCurrentSlipProperty.SetCurrent2ByteCharAboveBaseLine(iCurrent2ByteCharAboveBaseLine);
					}
					break;
				default:
					break;
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_FONT_INDEX) == 0)
			{
				UpdateCharSizeProperties(TWO_BYTE_CHAR_ABOVE_BASELINE, iCurrent2ByteCharAboveBaseLine);
			}
		}

		/// <summary>
		/// Gets the size of the image to be sent
		/// </summary>
		/// <returns> the size of the image to be sent
		/// </returns>
		public virtual int GetTransmitImageSize()
		{
			return m_iTransmitImageSize;
		}

		// -------------------------
		//    Public function
		// -------------------------

		/// <summary>
		/// Gets a data value in the printer object
		/// 
		/// </summary>
		/// <param name="iStationIndex">Station type
		/// </param>
		/// <returns> CommonPrinterSetting data
		/// </returns>

		public virtual BasePrinterSetting GetPrinterSetting(int iStationIndex)
		{
			// The slip case may change this to the reverse-slip or validation index so that the
			// clone is stored under its own slot.
			int iWorkIndex = iStationIndex; //  Workable index
			BaseStationSetting objStationSetting = null;
			BasePrinterSetting objPrinterSetting;

			switch ( iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (m_objJournalProperty != null)
					{
						objStationSetting = (BaseStationSetting) m_objJournalProperty.Clone();
					}
					break;
				case(ConstPrinter.STATIONINT_RECEIPT):
					if (m_objReceiptProperty != null)
					{
						objStationSetting = (BaseStationSetting) m_objReceiptProperty.Clone();
					}
					break;
				case(ConstPrinter.STATIONINT_SLIP):
					switch ( m_iSlipSelection)
					{
						case ConstPrinter.SLST_SLIP:
							if (m_objSlipProperty != null)
							{
								objStationSetting = (BaseStationSetting) m_objSlipProperty.Clone();
							}
							break;
						case ConstPrinter.SLST_SLIP_REVERSE:
							if (m_objSlipReverseProperty != null)
							{
								objStationSetting = (BaseStationSetting) m_objSlipReverseProperty.Clone();
								iWorkIndex = ConstPrinter.STATIONINT_SLIP_REVERSE;
							}
							break;
						case ConstPrinter.SLST_VALIDATION:
							if (m_objValidationProperty != null)
							{
								objStationSetting = (BaseStationSetting) m_objValidationProperty.Clone();
								iWorkIndex = ConstPrinter.STATIONINT_VALIDATION;
							}
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}

			// A missing station, or a slip selection without a setting object, gives null rather
			// than an empty setting.
			if (objStationSetting == null)
			{
				return null;
			}

			// PTR_TP_NULL creates no station objects, so the copy holds only the single cloned
			// station inserted next.
			objPrinterSetting = new CommonPrinterSetting(AbstractPrinter.PTR_TP_NULL);

			objPrinterSetting.SetStationSettingObject(iWorkIndex, objStationSetting);

			if (iStationIndex == ConstPrinter.STATIONINT_SLIP)
			{
				objPrinterSetting.SetSlipSelection(iWorkIndex);
			}


			// SetStation is called only after the setting object is in place, because it refuses
			// stations whose setting is null.
			objPrinterSetting.SetStation(iStationIndex);
			// The scalar values go through the setters, so the same range checks apply. For
			// example, an unset font typeface of -1 is skipped and the copy keeps its own initial
			// -1.
			objPrinterSetting.SetBuffer(GetBuffer());
			objPrinterSetting.SetBecomeWaitRemoval(GetBecomeWaitRemoval());
			objPrinterSetting.SetFontTypeface(GetFontTypeface());
			objPrinterSetting.SetFontTypefaceName(GetFontTypefaceName());
			objPrinterSetting.SetIncludeEscSequence(GetIncludeEscSequence());
			objPrinterSetting.SetCharacterSet(GetCharacterSet());
			objPrinterSetting.SetInternationalCharacter(GetInternationalCharacter());

			return objPrinterSetting;
		}


		/// <summary>
		/// Sets to the printer setting value to each station
		/// 
		/// </summary>
		/// <param name="iStationIndex">Station type of setting object
		/// </param>
		/// <param name="objStationSetting">Station setting object
		/// </param>

		public virtual void SetStationSettingObject(int iStationIndex, BaseStationSetting objStationSetting)
		{
			// The new object replaces the old one by reference. The caller's object is stored
			// as-is, not copied.
			switch (iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (this.m_objJournalProperty != null)
					{
						m_objJournalProperty = null;
					}
					m_objJournalProperty = objStationSetting;
					break;
				case(ConstPrinter.STATIONINT_RECEIPT):
					if (this.m_objReceiptProperty != null)
					{
						m_objReceiptProperty = null;
					}
					m_objReceiptProperty = objStationSetting;
					break;
				case(ConstPrinter.STATIONINT_SLIP):
					if (this.m_objSlipProperty != null)
					{
						m_objSlipProperty = null;
					}
					m_objSlipProperty = objStationSetting;
					break;
				case ConstPrinter.STATIONINT_VALIDATION:
					if (this.m_objValidationProperty != null)
					{
						m_objValidationProperty = null;
					}
					m_objValidationProperty = objStationSetting;
					break;
				case ConstPrinter.STATIONINT_SLIP_REVERSE:
					if (this.m_objSlipReverseProperty != null)
					{
						m_objSlipReverseProperty = null;
					}
					m_objSlipReverseProperty = objStationSetting;
					break;
				default:
					// An unknown index returns before CorrectSelection, so nothing changes.
					return;
			}

			// Selection is fixed only when a station is removed. Adding one does not change the
			// current slip or station.
			if (objStationSetting == null)
			{
				CorrectSelection();
			}
		}


		// -------------------------
		//    Protected function
		// -------------------------

		/// <summary>
		/// If the slip station selection for a device is default station,
		/// it corrects like station being able to use.
		/// </summary>
		protected virtual void CorrectSelection()
		{
			bool bSelect = false;

			// The current slip is reselected only if the selected slip type lost its setting
			// object.
			switch (this.m_iSlipSelection)
			{
				case ConstPrinter.SLST_SLIP:
					if (this.m_objSlipProperty == null)
					{
						bSelect = true;
					}
					break;
				case ConstPrinter.SLST_VALIDATION:
					if (this.m_objValidationProperty == null)
					{
						bSelect = true;
					}
					break;
				case ConstPrinter.SLST_SLIP_REVERSE:
					if (this.m_objSlipReverseProperty == null)
					{
						bSelect = true;
					}
					break;
				default:
					break;
			}

			if (bSelect)
			{
				// When there is an area in an order of slip, validation, reverse, reservation
				if (this.m_objSlipProperty != null)
				{
					this.m_iSlipSelection = ConstPrinter.SLST_SLIP;
					this.m_objCurrentSlipProperty = this.m_objSlipProperty;
				}
				else if (this.m_objSlipReverseProperty != null)
				{
					this.m_iSlipSelection = ConstPrinter.SLST_SLIP_REVERSE;
					this.m_objCurrentSlipProperty = this.m_objSlipReverseProperty;
				}
				else if (this.m_objValidationProperty != null)
				{
					this.m_iSlipSelection = ConstPrinter.SLST_VALIDATION;
					this.m_objCurrentSlipProperty = this.m_objValidationProperty;
				}
				else
				{
					// No station which prints a seal.
					this.m_iSlipSelection = ConstPrinter.SLST_NULL;
					this.m_objCurrentSlipProperty = null;
				}
			}

			bSelect = false;

			// The station is reselected only if it now has no setting. The fallback order is
			// receipt, then slip, then journal, and finally STATIONINT_NULL.
			switch (this.m_iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (this.m_objJournalProperty == null)
					{
						bSelect = true;
					}
					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (this.m_objReceiptProperty == null)
					{
						bSelect = true;
					}
					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (this.m_objCurrentSlipProperty == null)
					{
						bSelect = true;
					}
					break;
				default:
					break;
			}

			// The presently selected station is needed to project it if unneed.
			if (bSelect)
			{
				// Preferential selection is given to the printing on a receipt. 
				if (this.m_objReceiptProperty != null)
				{
					this.m_iStationIndex = ConstPrinter.STATIONINT_RECEIPT;
				}
				else if (this.m_objCurrentSlipProperty != null)
				{
					this.m_iStationIndex = ConstPrinter.STATIONINT_SLIP;
				}
				else if (this.m_objJournalProperty != null)
				{
					this.m_iStationIndex = ConstPrinter.STATIONINT_JOURNAL;
				}
				else
				{
					this.m_iStationIndex = ConstPrinter.STATIONINT_NULL;
				}
			}
		}//CorrectSelection

		/// <summary>
		/// Gets the setting object of a specified station
		/// 
		/// </summary>
		/// <param name="iStationIndex">station type</param>
		/// <returns> BaseStationSetting data</returns>

		public virtual BaseStationSetting GetStationSettingObject(int iStationIndex)
		{
			// For STATIONINT_SLIP, this returns the slip setting itself, not the current slip
			// alias.
			switch (iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					return this.m_objJournalProperty;
				case (ConstPrinter.STATIONINT_RECEIPT):
					return this.m_objReceiptProperty;
				case (ConstPrinter.STATIONINT_SLIP):
					return this.m_objSlipProperty;
				case ConstPrinter.STATIONINT_VALIDATION:
					return this.m_objValidationProperty;
				case ConstPrinter.STATIONINT_SLIP_REVERSE:
					return this.m_objSlipReverseProperty;
			}

			return null;
		}


		/// <summary>
		/// Replicates this object
		/// 
		/// </summary>
		/// <returns> the clone of itself
		/// </returns>

		public virtual object Clone()
		{
			// The station flags are rebuilt from the setting objects that exist, so the clone has
			// the same set of stations.
			int iEnableStation = AbstractPrinter.PTR_TP_NULL;

			if (m_objJournalProperty != null)
			{
				iEnableStation |= AbstractPrinter.PTR_TP_JOURNAL;
			}
			if (m_objReceiptProperty != null)
			{
				iEnableStation |= AbstractPrinter.PTR_TP_RECEIPT;
			}
			if (m_objSlipProperty != null)
			{
				iEnableStation |= AbstractPrinter.PTR_TP_SLIP;
			}
			if (m_objSlipReverseProperty != null)
			{
				iEnableStation |= AbstractPrinter.PTR_TP_SLIP_REVERSE;
			}
			if (m_objValidationProperty != null)
			{
				iEnableStation |= AbstractPrinter.PTR_TP_VALIDATION;
			}

			BasePrinterSetting objClone = new CommonPrinterSetting(iEnableStation);
			// UpdateProperties leaves the current station at whichever station was updated last,
			// so SetStation restores the original one afterwards.
			objClone.UpdateProperties(this);
			objClone.SetStation(GetStation());

			return objClone;
		}


		/// <summary>
		/// Compares the security data for the present printing with the data of transfer destination to detect the specification to be to update. 
		/// 
		/// </summary>
		/// <param name="objProperties">Setting object
		/// </param>
		/// <returns> The property to be updated
		/// </returns>

		public virtual long CompareProperties(BasePrinterSetting objProperties)
		{
			// A null source cannot be compared, so -1 is returned.
			if (objProperties == null)
			{
				return -1L;
			}

			// With no current station there is nothing to compare, so -1 is returned.
			if (GetStation() == AbstractPrinter.STATIONINT_NULL)
			{
				return -1L;
			}

			long lRetVal = 0;
			// This stays true only while every check finds a difference. Each equal value clears
			// it, and only when it survives is -1 returned instead of the bit mask.
			bool bCompResult = true; // Collation result

			if (this.m_iStationIndex != objProperties.GetStation())
			{
				lRetVal |= ErrorCommon.ERROR_PROP_STATION;
			}
			else
			{
				bCompResult = false;
			}

			if (this.m_iCharacterSet != objProperties.GetCharacterSet())
			{
				lRetVal |= ErrorCommon.ERROR_PROP_CHARACTERSET;
			}
			else
			{
				bCompResult = false;
			}

			if (this.m_iInternationalCharacter != objProperties.GetInternationalCharacter())
			{
				lRetVal |= ErrorCommon.ERROR_PROP_INTERNATIONALCHAR;
			}
			else
			{
				bCompResult = false;
			}

			// An unset escape-sequence flag is always reported as a change, whatever the other
			// object holds.
			if (this.m_iIncludeEscSequence == -1)
			{
				// Because data is output to the printer even if end, 
				// the value is not compared.  
				lRetVal |= ErrorCommon.ERROR_PROP_INDEPENDENT_CONCN;
			}
			else
			{
				bCompResult = false;
			}

			if (this.m_iFontTypeface != objProperties.GetFontTypeface())
			{
				lRetVal |= ErrorCommon.ERROR_PROP_FONTTYPEFACE;
			}
			else
			{
				bCompResult = false;
			}

			// The other object's current-station values go into a fresh station setting so the
			// station-level CompareProperties can compare like with like.
			BaseStationSetting objStationSetting = new CommonStationSetting();

			objStationSetting.SetRotationMode(objProperties.GetRotationMode());
			objStationSetting.SetFontIndex(objProperties.GetFontIndex());
			objStationSetting.SetLineHeight(objProperties.GetLineHeight());
			objStationSetting.SetLetterQuality(objProperties.GetLetterQuality());
			objStationSetting.SetLineSpacing(objProperties.GetLineSpacing());
			objStationSetting.SetAlignment(objProperties.GetAlignment());
			objStationSetting.SetLeftMargin(objProperties.GetLeftMargin());

			long lStationResult = ErrorCommon.ERROR_NORMAL;
			long lIndependentResult = PrinterPropertyConst.PTR_PROP_ROTATION_MODE | PrinterPropertyConst.PTR_PROP_FONT_INDEX | PrinterPropertyConst.PTR_PROP_LINE_HEIGHT
				| PrinterPropertyConst.PTR_PROP_LETTER_QUALITY | PrinterPropertyConst.PTR_PROP_LINE_SPACING | PrinterPropertyConst.PTR_PROP_ALIGNMENT
				| PrinterPropertyConst.PTR_PROP_LEFT_MARGIN;

			// The station is chosen by the other object's current station, but the values compared
			// come from this object's matching setting. If this object lacks that station, the
			// result stays ERROR_NORMAL.
			switch (objProperties.GetStation())
			{
				case AbstractPrinter.STATIONINT_JOURNAL:
					if (this.m_objJournalProperty != null)
					{
						lStationResult = this.m_objJournalProperty.CompareProperties(objStationSetting);
					}
					break;
				case AbstractPrinter.STATIONINT_RECEIPT:
					if (this.m_objReceiptProperty != null)
					{
						lStationResult = this.m_objReceiptProperty.CompareProperties(objStationSetting);
					}
					break;
				case AbstractPrinter.STATIONINT_SLIP:
					if (this.m_objCurrentSlipProperty != null)
					{
						lStationResult = this.m_objCurrentSlipProperty.CompareProperties(objStationSetting);
					}
					break;
				default:
					break;
			}

			// With the escape-sequence flag unset, all seven independent bits are reported as
			// changed, so the driver resends every one of them.
			if (this.m_iIncludeEscSequence == -1)
			{
				// Because data is output to the printer even if end, 
				// the value is not compared.
				lStationResult = lIndependentResult;
			}
			else
			{
				// Alignment and left margin are cleared from the result here, so a difference in
				// them alone never shows up as a change.
				lStationResult &= ~PrinterPropertyConst.PTR_PROP_ALIGNMENT;		// Alignment is not reported as a change.
				lStationResult &= ~PrinterPropertyConst.PTR_PROP_LEFT_MARGIN;	// Left margin is not reported as a change.
			}

			// Only a station result with all seven bits set keeps the all-different outcome alive.
			if (lStationResult != lIndependentResult)
			{
				bCompResult = false;
			}

			lRetVal |= lStationResult;

			if (bCompResult)
			{
				// -1 replaces the whole mask, so callers cannot tell which bits differed in this
				// case.
				lRetVal = -1L;
			}


			return lRetVal;
		}


		/// <summary>
		/// Updates printer property value and extracts individual property 
		/// 
		/// </summary>
		/// <param name="objProperties"> Setting object of printer
		/// </param>

		public virtual void UpdateProperties(BasePrinterSetting objProperties)
		{
			// A null source clears the independent mask. Each station update below then takes the
			// reset path.
			if (objProperties == null)
			{
				m_lIndependentProperties = ErrorCommon.ERROR_NORMAL;
			}

			// The stations are updated in the order journal, receipt, slip. Only the current slip
			// type is updated, not every slip-type station.
			if (m_objJournalProperty != null)
			{
				UpdateStationProperty(objProperties, AbstractPrinter.STATIONINT_JOURNAL);
			}

			if (m_objReceiptProperty != null)
			{
				UpdateStationProperty(objProperties, AbstractPrinter.STATIONINT_RECEIPT);
			}

			if (m_objCurrentSlipProperty != null)
			{
				int iWorkIndex = ConstPrinter.STATIONINT_SLIP;

				switch (m_iSlipSelection)
				{
					case ConstPrinter.SLST_SLIP:
						if (m_objSlipProperty != null)
						{
							UpdateStationProperty(objProperties, iWorkIndex);
						}
						break;
					case ConstPrinter.SLST_SLIP_REVERSE:
						if (m_objSlipReverseProperty != null)
						{
							iWorkIndex = ConstPrinter.STATIONINT_SLIP_REVERSE;
							UpdateStationProperty(objProperties, iWorkIndex);
						}
						break;
					case ConstPrinter.SLST_VALIDATION:
						if (m_objValidationProperty != null)
						{
							iWorkIndex = ConstPrinter.STATIONINT_VALIDATION;
							UpdateStationProperty(objProperties, iWorkIndex);
						}
						break;
					default:
						break;
				}

			}

		}//UpdateProperties


		/// <summary>
		/// Updates an individual station setting object
		/// 
		/// </summary>
		/// <param name="objProperties"> Source object which updates it
		/// </param>
		/// <param name="iStationIndex"> Station to update
		/// </param>

		public virtual void UpdateStationProperty(BasePrinterSetting objProperties, int iStationIndex)
		{
			// With no station objects at all, nothing is changed, including the scalar fields.
			if (m_objReceiptProperty == null && m_objJournalProperty == null && m_objSlipProperty == null && m_objSlipReverseProperty == null && m_objValidationProperty == null)
			{
				return;
			}

			// An empty-station source resets in the same way as a null one. The font typeface name
			// is not touched in this branch, so it keeps its last value.
			if (objProperties == null || (objProperties != null && objProperties.GetStation() == AbstractPrinter.STATIONINT_NULL))
			{
				m_bBuffer = false;
				m_bBecomeWaitRemoval = false;
				m_iStationIndex = AbstractPrinter.STATIONINT_NULL;
				m_iCharacterSet = -1;
				m_iInternationalCharacter = -1;
				m_iIncludeEscSequence = -1;
				m_iFontTypeface = -1;

				// Accumulate the image size that has not been sent yet.
				if (objProperties != null)
				{
					// The size is added rather than assigned, so image data from settings that
					// were dropped keeps piling up until a real update sets it back to zero.
					IncrementTransmitImageSize(objProperties.GetTransmitImageSize());
				}

				// ResetStationProperty runs after the scalar fields are cleared. It also reselects
				// the current slip station and resets every property not marked independent on all
				// stations.
				ResetStationProperty(iStationIndex);

				return;
			}

			// This is written on every call. UpdateProperties calls this once per present station,
			// so the last station updated is left as the current one until the caller calls
			// SetStation again.
			m_iStationIndex = iStationIndex;
			m_bBuffer = objProperties.GetBuffer();
			m_bBecomeWaitRemoval = objProperties.GetBecomeWaitRemoval();
			m_iCharacterSet = objProperties.GetCharacterSet();
			m_iInternationalCharacter = objProperties.GetInternationalCharacter();
			m_iIncludeEscSequence = objProperties.GetIncludeEscSequence();
			m_iFontTypeface = objProperties.GetFontTypeface();
			m_strFontTypefaceName = objProperties.GetFontTypefaceName();
			// The independent mask is copied before the loop below reads it, so the source's mask
			// decides which properties are pushed to every station.
			m_lIndependentProperties = objProperties.GetIndependentProperties();
			// A real update means the pending image data is no longer counted, so the running
			// total restarts at zero.
			m_iTransmitImageSize = 0;  // The image size to be accumulated is no longer sent, so it resets it.

			BaseStationSetting objTargetStationSetting = null;

			switch (iStationIndex)
			{
				case AbstractPrinter.STATIONINT_JOURNAL:
					objTargetStationSetting = this.m_objJournalProperty;
					break;
				case AbstractPrinter.STATIONINT_RECEIPT:
					objTargetStationSetting = this.m_objReceiptProperty;
					break;
				case AbstractPrinter.STATIONINT_SLIP:

					// The slip selection comes from the source, so the target slip setting follows
					// the source's choice, not this object's.
					this.m_iSlipSelection = objProperties.GetSlipSelection();

					switch (this.m_iSlipSelection)
					{
						case ConstPrinter.SLST_SLIP:
							if (this.m_objSlipProperty != null)
							{
								objTargetStationSetting = m_objSlipProperty;
							}

							break;
						case ConstPrinter.SLST_SLIP_REVERSE:
							if (this.m_objSlipReverseProperty != null)
							{
								objTargetStationSetting = m_objSlipReverseProperty;
							}

							break;
						case ConstPrinter.SLST_VALIDATION:
							if (this.m_objValidationProperty != null)
							{
								objTargetStationSetting = m_objValidationProperty;
							}

							break;
						default:
							break;
					}

					break;
				default:
					// Validation and reverse indices land here when passed directly, so only the
					// scalar fields are updated for them.
					objTargetStationSetting = null;
					break;
			}


			// Update the station being selected.
			if (objTargetStationSetting != null)
			{
				// These calls copy the source's values into the existing station object, so the
				// object itself is kept and not replaced.
				objTargetStationSetting.SetRotationMode(objProperties.GetRotationMode());
				objTargetStationSetting.SetFontIndex(objProperties.GetFontIndex());
				objTargetStationSetting.SetLineHeight(objProperties.GetLineHeight());
				objTargetStationSetting.SetLetterQuality(objProperties.GetLetterQuality());
				objTargetStationSetting.SetLineSpacing(objProperties.GetLineSpacing());
				objTargetStationSetting.SetAlignment(objProperties.GetAlignment());
				objTargetStationSetting.SetLeftMargin(objProperties.GetLeftMargin());

				objTargetStationSetting.SetCurrentCharHeight(objProperties.GetCurrentCharHeight());
				objTargetStationSetting.SetCurrentCharWidth(objProperties.GetCurrentCharWidth());
				objTargetStationSetting.SetCurrentCharAboveBaseLine(objProperties.GetCurrentCharAboveBaseLine());
				objTargetStationSetting.SetCurrent2ByteCharHeight(objProperties.GetCurrent2ByteCharHeight());
				objTargetStationSetting.SetCurrent2ByteCharWidth(objProperties.GetCurrent2ByteCharWidth());
				objTargetStationSetting.SetCurrent2ByteCharAboveBaseLine(objProperties.GetCurrent2ByteCharAboveBaseLine());
			}

			// An individual property is set and the individual property setting is never changed. 
			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_ROTATION_MODE) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_ROTATION_MODE, objProperties.GetRotationMode());
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_FONT_INDEX) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_FONT_INDEX, objProperties.GetFontIndex());
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LINE_HEIGHT) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_LINE_HEIGHT, objProperties.GetLineHeight());
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LETTER_QUALITY) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_LETTER_QUALITY, objProperties.GetLetterQuality());
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LINE_SPACING) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_LINE_SPACING, objProperties.GetLineSpacing());
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_ALIGNMENT) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_ALIGNMENT, objProperties.GetAlignment());
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LEFT_MARGIN) == 0)
			{
				UpdateIndependentProperties(PrinterPropertyConst.PTR_PROP_LEFT_MARGIN, objProperties.GetLeftMargin());
			}

		} //UpdateStationProperty

		/// <summary>
		/// Update a printer station property value (all); 
		///
		/// </summary>
		/// <param name="iStationIndex">  Station</param>
		/// <returns> Nothing</returns>

		protected virtual void ResetStationProperty(int iStationIndex)
		{
			// Reset all stations. 
			switch (iStationIndex)
			{
				case ConstPrinter.STATIONINT_JOURNAL:
					if (this.m_objJournalProperty != null)
					{
						this.m_objJournalProperty.UpdateProperties(null);
					}

					break;
				case ConstPrinter.STATIONINT_RECEIPT:
					if (this.m_objReceiptProperty != null)
					{
						this.m_objReceiptProperty.UpdateProperties(null);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP:
					if (this.m_objSlipProperty != null)
					{
						this.m_objSlipProperty.UpdateProperties(null);
					}

					break;
				case ConstPrinter.STATIONINT_SLIP_REVERSE:
					if (this.m_objSlipReverseProperty != null)
					{
						this.m_objSlipReverseProperty.UpdateProperties(null);
					}

					break;
				case ConstPrinter.STATIONINT_VALIDATION:
					if (this.m_objValidationProperty != null)
					{
						this.m_objValidationProperty.UpdateProperties(null);
					}
					break;
				default:
					break;
			}

			// After a reset, the current slip again follows the order slip, reverse slip,
			// validation. The alias is reassigned only if it already existed.
			if (m_objCurrentSlipProperty != null)
			{
				if (m_objSlipProperty != null)
				{
					m_objCurrentSlipProperty = m_objSlipProperty;
					m_iSlipSelection = ConstPrinter.SLST_SLIP;
				}
				else if (m_objSlipReverseProperty != null)
				{
					m_objCurrentSlipProperty = m_objSlipReverseProperty;
					m_iSlipSelection = ConstPrinter.SLST_SLIP_REVERSE;
				}
				else if (m_objValidationProperty != null)
				{
					m_objCurrentSlipProperty = m_objValidationProperty;
					m_iSlipSelection = ConstPrinter.SLST_VALIDATION;
				}
			}


			// Properties not marked independent are reset on all stations, not only on the station
			// named by iStationIndex.
			if ((this.m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_ROTATION_MODE) == 0L)
			{
				ResetIndependentProperties(PrinterPropertyConst.PTR_PROP_ROTATION_MODE);
			}

			if ((this.m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_FONT_INDEX) == 0L)
			{
				ResetIndependentProperties(PrinterPropertyConst.PTR_PROP_FONT_INDEX);
			}

			if ((this.m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LINE_HEIGHT) == 0L)
			{
				ResetIndependentProperties(PrinterPropertyConst.PTR_PROP_LINE_HEIGHT);
			}

			if ((this.m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LETTER_QUALITY) == 0L)
			{
				ResetIndependentProperties(PrinterPropertyConst.PTR_PROP_LETTER_QUALITY);
			}

			if ((this.m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LINE_SPACING) == 0L)
			{
				ResetIndependentProperties(PrinterPropertyConst.PTR_PROP_LINE_SPACING);
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_ALIGNMENT) == 0)
			{
				ResetIndependentProperties(PrinterPropertyConst.PTR_PROP_ALIGNMENT);
			}

			if ((m_lIndependentProperties & PrinterPropertyConst.PTR_PROP_LEFT_MARGIN) == 0)
			{
				ResetIndependentProperties(PrinterPropertyConst.PTR_PROP_LEFT_MARGIN);
			}

		} //ResetStationProperty

		/// <summary>
		/// Updates the printer independent property value
		/// 
		/// </summary>
		/// <param name="lPropertyType">  Property type
		/// </param>
		/// <param name="iPropertySetting">  Set value
		/// </param>
		/// <returns> Nothing
		/// </returns>

		protected virtual void UpdateIndependentProperties(long lPropertyType, int iPropertySetting)
		{
			// An unknown property type changes nothing.
			if (lPropertyType == PrinterPropertyConst.PTR_PROP_ROTATION_MODE)
			{
				if (this.m_objJournalProperty != null)
				{
					m_objJournalProperty.SetRotationMode(iPropertySetting);
				}

				if (this.m_objReceiptProperty != null)
				{
					m_objReceiptProperty.SetRotationMode(iPropertySetting);
				}

				if (this.m_objSlipProperty != null)
				{
					m_objSlipProperty.SetRotationMode(iPropertySetting);
				}

				if (this.m_objValidationProperty != null)
				{
					m_objValidationProperty.SetRotationMode(iPropertySetting);
				}

				if (this.m_objSlipReverseProperty != null)
				{
					m_objSlipReverseProperty.SetRotationMode(iPropertySetting);
				}
			}
			else if (lPropertyType == PrinterPropertyConst.PTR_PROP_FONT_INDEX)
			{
				if (this.m_objJournalProperty != null)
				{
					m_objJournalProperty.SetFontIndex(iPropertySetting);
				}

				if (this.m_objReceiptProperty != null)
				{
					m_objReceiptProperty.SetFontIndex(iPropertySetting);
				}
				if (this.m_objSlipProperty != null)
				{
					m_objSlipProperty.SetFontIndex(iPropertySetting);
				}

				if (this.m_objValidationProperty != null)
				{
					m_objValidationProperty.SetFontIndex(iPropertySetting);
				}

				if (this.m_objSlipReverseProperty != null)
				{
					m_objSlipReverseProperty.SetFontIndex(iPropertySetting);
				}
			}
			else if (lPropertyType == PrinterPropertyConst.PTR_PROP_LINE_HEIGHT)
			{
				if (this.m_objJournalProperty != null)
				{
					m_objJournalProperty.SetLineHeight(iPropertySetting);
				}

				if (this.m_objReceiptProperty != null)
				{
					m_objReceiptProperty.SetLineHeight(iPropertySetting);
				}
				if (this.m_objSlipProperty != null)
				{
					m_objSlipProperty.SetLineHeight(iPropertySetting);
				}

				if (this.m_objValidationProperty != null)
				{
					m_objValidationProperty.SetLineHeight(iPropertySetting);
				}

				if (this.m_objSlipReverseProperty != null)
				{
					m_objSlipReverseProperty.SetLineHeight(iPropertySetting);
				}
			}
			else if (lPropertyType == PrinterPropertyConst.PTR_PROP_LETTER_QUALITY)
			{
				if (this.m_objJournalProperty != null)
				{
					m_objJournalProperty.SetLetterQuality(iPropertySetting);
				}

				if (this.m_objReceiptProperty != null)
				{
					m_objReceiptProperty.SetLetterQuality(iPropertySetting);
				}
				if (this.m_objSlipProperty != null)
				{
					m_objSlipProperty.SetLetterQuality(iPropertySetting);
				}

				if (this.m_objValidationProperty != null)
				{
					m_objValidationProperty.SetLetterQuality(iPropertySetting);
				}

				if (this.m_objSlipReverseProperty != null)
				{
					m_objSlipReverseProperty.SetLetterQuality(iPropertySetting);
				}
			}
			else if (lPropertyType == PrinterPropertyConst.PTR_PROP_LINE_SPACING)
			{
				if (this.m_objJournalProperty != null)
				{
					m_objJournalProperty.SetLineSpacing(iPropertySetting);
				}

				if (this.m_objReceiptProperty != null)
				{
					m_objReceiptProperty.SetLineSpacing(iPropertySetting);
				}
				if (this.m_objSlipProperty != null)
				{
					m_objSlipProperty.SetLineSpacing(iPropertySetting);
				}

				if (this.m_objValidationProperty != null)
				{
					m_objValidationProperty.SetLineSpacing(iPropertySetting);
				}

				if (this.m_objSlipReverseProperty != null)
				{
					m_objSlipReverseProperty.SetLineSpacing(iPropertySetting);
				}
			}

			else if (lPropertyType == PrinterPropertyConst.PTR_PROP_ALIGNMENT)
			{
				if (this.m_objJournalProperty != null)
				{
					m_objJournalProperty.SetAlignment(iPropertySetting);
				}

				if (this.m_objReceiptProperty != null)
				{
					m_objReceiptProperty.SetAlignment(iPropertySetting);
				}
				if (this.m_objSlipProperty != null)
				{
					m_objSlipProperty.SetAlignment(iPropertySetting);
				}

				if (this.m_objValidationProperty != null)
				{
					m_objValidationProperty.SetAlignment(iPropertySetting);
				}

				if (this.m_objSlipReverseProperty != null)
				{
					m_objSlipReverseProperty.SetAlignment(iPropertySetting);
				}
			}

			else if (lPropertyType == PrinterPropertyConst.PTR_PROP_LEFT_MARGIN)
			{
				if (this.m_objJournalProperty != null)
				{
					m_objJournalProperty.SetLeftMargin(iPropertySetting);
				}

				if (this.m_objReceiptProperty != null)
				{
					m_objReceiptProperty.SetLeftMargin(iPropertySetting);
				}
				if (this.m_objSlipProperty != null)
				{
					m_objSlipProperty.SetLeftMargin(iPropertySetting);
				}

				if (this.m_objValidationProperty != null)
				{
					m_objValidationProperty.SetLeftMargin(iPropertySetting);
				}

				if (this.m_objSlipReverseProperty != null)
				{
					m_objSlipReverseProperty.SetLeftMargin(iPropertySetting);
				}
			}
		} //UpdateIndependentProperties

		/// <summary>
		/// Updates the value of printer's size of the characters property item
		/// 
		/// </summary>
		/// <param name="iPropertyType">  Property type
		/// </param>
		/// <param name="iPropertySetting">  Set value
		/// </param>
		/// <returns> Nothing
		/// </returns>

		protected virtual void UpdateCharSizeProperties(int iPropertyType, int iPropertySetting)
		{
			// Each present station receives the same size value. An unknown property type is
			// ignored.
			if (this.m_objJournalProperty != null)
			{
				switch (iPropertyType)
				{
					case CHAR_HEIGHT:
						this.m_objJournalProperty.SetCurrentCharHeight(iPropertySetting);
						break;
					case CHAR_WIDTH:
						this.m_objJournalProperty.SetCurrentCharWidth(iPropertySetting);
						break;
					case CHAR_ABOVE_BASELINE:
						this.m_objJournalProperty.SetCurrentCharAboveBaseLine(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_HEIGHT:
						this.m_objJournalProperty.SetCurrent2ByteCharHeight(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_WIDTH:
						this.m_objJournalProperty.SetCurrent2ByteCharWidth(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_ABOVE_BASELINE:
						this.m_objJournalProperty.SetCurrent2ByteCharAboveBaseLine(iPropertySetting);
						break;
					default:
						break;
				}
			}

			if (this.m_objReceiptProperty != null)
			{
				switch (iPropertyType)
				{
					case CHAR_HEIGHT:
						this.m_objReceiptProperty.SetCurrentCharHeight(iPropertySetting);
						break;
					case CHAR_WIDTH:
						this.m_objReceiptProperty.SetCurrentCharWidth(iPropertySetting);
						break;
					case CHAR_ABOVE_BASELINE:
						this.m_objReceiptProperty.SetCurrentCharAboveBaseLine(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_HEIGHT:
						this.m_objReceiptProperty.SetCurrent2ByteCharHeight(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_WIDTH:
						this.m_objReceiptProperty.SetCurrent2ByteCharWidth(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_ABOVE_BASELINE:
						this.m_objReceiptProperty.SetCurrent2ByteCharAboveBaseLine(iPropertySetting);
						break;
					default:
						break;
				}
			}

			if (this.m_objSlipProperty != null)
			{
				switch (iPropertyType)
				{
					case CHAR_HEIGHT:
						this.m_objSlipProperty.SetCurrentCharHeight(iPropertySetting);
						break;
					case CHAR_WIDTH:
						this.m_objSlipProperty.SetCurrentCharWidth(iPropertySetting);
						break;
					case CHAR_ABOVE_BASELINE:
						this.m_objSlipProperty.SetCurrentCharAboveBaseLine(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_HEIGHT:
						this.m_objSlipProperty.SetCurrent2ByteCharHeight(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_WIDTH:
						this.m_objSlipProperty.SetCurrent2ByteCharWidth(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_ABOVE_BASELINE:
						this.m_objSlipProperty.SetCurrent2ByteCharAboveBaseLine(iPropertySetting);
						break;
					default:
						break;
				}
			}
			if (this.m_objValidationProperty != null)
			{
				switch (iPropertyType)
				{
					case CHAR_HEIGHT:
						this.m_objValidationProperty.SetCurrentCharHeight(iPropertySetting);
						break;
					case CHAR_WIDTH:
						this.m_objValidationProperty.SetCurrentCharWidth(iPropertySetting);
						break;
					case CHAR_ABOVE_BASELINE:
						this.m_objValidationProperty.SetCurrentCharAboveBaseLine(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_HEIGHT:
						this.m_objValidationProperty.SetCurrent2ByteCharHeight(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_WIDTH:
						this.m_objValidationProperty.SetCurrent2ByteCharWidth(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_ABOVE_BASELINE:
						this.m_objValidationProperty.SetCurrent2ByteCharAboveBaseLine(iPropertySetting);
						break;
					default:
						break;
				}
			}
			if (this.m_objSlipReverseProperty != null)
			{
				switch (iPropertyType)
				{
					case CHAR_HEIGHT:
						this.m_objSlipReverseProperty.SetCurrentCharHeight(iPropertySetting);
						break;
					case CHAR_WIDTH:
						this.m_objSlipReverseProperty.SetCurrentCharWidth(iPropertySetting);
						break;
					case CHAR_ABOVE_BASELINE:
						this.m_objSlipReverseProperty.SetCurrentCharAboveBaseLine(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_HEIGHT:
						this.m_objSlipReverseProperty.SetCurrent2ByteCharHeight(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_WIDTH:
						this.m_objSlipReverseProperty.SetCurrent2ByteCharWidth(iPropertySetting);
						break;
					case TWO_BYTE_CHAR_ABOVE_BASELINE:
						this.m_objSlipReverseProperty.SetCurrent2ByteCharAboveBaseLine(iPropertySetting);
						break;
					default:
						break;
				}
			}

		} //UpdateCharSizeProperties

		/// <summary>
		/// Resets the printer independent property
		/// 
		/// </summary>
		/// <param name="lPropertyType">  Property type
		/// </param>
		/// <returns> Nothing
		/// </returns>

		protected virtual void ResetIndependentProperties(long lPropertyType)
		{
			// Every present station resets the same property, so shared properties stay equal
			// across stations.
			if (this.m_objJournalProperty != null)
			{
				this.m_objJournalProperty.ResetProperty(lPropertyType);
			}

			if (this.m_objReceiptProperty != null)
			{
				this.m_objReceiptProperty.ResetProperty(lPropertyType);
			}
			if (this.m_objSlipProperty != null)
			{
				this.m_objSlipProperty.ResetProperty(lPropertyType);
			}

			if (this.m_objValidationProperty != null)
			{
				this.m_objValidationProperty.ResetProperty(lPropertyType);
			}

			if (this.m_objSlipReverseProperty != null)
			{
				this.m_objSlipReverseProperty.ResetProperty(lPropertyType);
			}

		} //ResetIndependentProperties

		/// <summary>
		/// To append (add) image data data size  
		/// </summary>
		/// <param name="iImageSize"></param>
		public virtual void IncrementTransmitImageSize(int iImageSize)
		{
			// There is no overflow check. In an unchecked context, an int total past its maximum
			// wraps to a negative value.
			m_iTransmitImageSize = m_iTransmitImageSize + iImageSize;
		}


		/// <summary>
		/// To clear image data data size  
		/// </summary>
		public virtual void ClearTransmitImageSize()
		{
			m_iTransmitImageSize = 0;
		}

		/// <summary>
		/// Get character-encoding type for Unicode. 
		/// </summary>
		/// <returns>character-encoding type for Unicode. 
		/// </returns>
		public virtual int GetCharacterTableForUnicode()
		{
			// The base class has no Unicode character table and returns -1. Subclasses return real
			// values.
			return -1;
		}
		/// <summary>
		/// Get international-character-set type for Unicode. 
		/// </summary>
		/// <returns>international-character-set type for Unicode. 
		/// </returns>
		public virtual int GetInternationalCharForUnicode()
		{
			return -1;
		}
		/// <summary>
		/// Get advanced-character-set type for Unicode. 
		/// </summary>
		/// <returns>advanced-character-set type for Unicode. 
		/// </returns>
		public virtual int GetKanjiModeForUnicode()
		{
			return -1;
		}

		/// <summary>
		/// Resets the character-related setting for Unicode. 
		/// </summary>
		public virtual void ResetCharacterSettingForUnicode()
		{
			//It puts down it for each printer in a sub-class.
		}

		/// <summary>
		/// Sets the character encoding type for Unicode. 
		/// </summary>
		/// <param name="characterTable"> Character encoding type </param>
		public virtual void SetCharacterTableForUnicode(int characterTable)
		{
			//It puts down it for each printer in a sub-class.
		}
		/// <summary>
		/// Sets the International character set Type for Unicode. 
		/// </summary>
		/// <param name="internationalChar"> International character set Type for Unicode. </param>
		public virtual void SetInternationalCharForUnicode(int internationalChar)
		{
			//It puts down it for each printer in a sub-class.
		}
		/// <summary>
		/// Sets the Advanced Character set Type for Unicode
		/// </summary>
		/// <param name="kanjiMode"> Advanced character set Type for Unicode </param>
		public virtual void SetKanjiModeForUnicode(int kanjiMode)
		{
			//It puts down it for each printer in a sub-class.
		}
	}
}
