/*
 * Sets the receipt station's characters-per-line choices and line width from the paper width in
 * millimetres and from whether kanji two-way printing is on. InitializeReceiptProperties takes the
 * width from the XML setting. UpdateProperties takes it from device setting 3 instead, so
 * whichever of the two runs last sets the values. SetRecCharInfo keeps the current
 * characters-per-line if it is one of the two values allowed for that width. Otherwise it resets
 * it to the smaller value, then stores the allowed pair and the width. UpdateKanjiTwoWaysPrint is
 * overridden with an empty body, so the base class version never runs for this model.
 */
namespace jp.co.mivolix.upos.U220II.pntr
{
    using jp.co.mivolix.upos.core.v1_14_0001.pntr;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
    using jp.co.mivolix.upos.U220II.pntr.init;
    using Microsoft.PointOfService;
    using opos.constants;

	//-------------------------------------------------------------------------
	/// <summary>
	/// <para>This class provides a function to control a printer. </para>
	/// </summary>
	/// <remarks>This class inherits U220IIService.</remarks>
	/// <since>1.4.0000</since>
	//-------------------------------------------------------------------------
	[ServiceObject(DeviceType.PosPrinter, "TM-U220IIB", "MIVOLIX TM-U220IIB", 1, 14)]
	public class U220IIBService : U220IIService
	{
		//---------------------------------------------------------------------
		/// <summary>
		/// <para>The constructor of the class.</para>
		/// </summary>
		/// <since>1.4.0000</since>
		//---------------------------------------------------------------------
		public U220IIBService()
		{
			// The base constructor runs before this body, so any values it gave these three
			// properties are replaced here.
			CommonProperties.ServiceObjectDescription	= "TM-U220IIB Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2003-" + OPOSConst.RELEASE_COPYRIGHT_YEAR;
			CommonProperties.DeviceDescription			= "MIVOLIX TM-U220IIB Printer";
			CommonProperties.DeviceName					= "TM-U220IIB";
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// <para>Set the character information of receipt station.</para>
		/// </summary>
		/// <param name="iPaperSize">Receipt printer paper width</param>
		//---------------------------------------------------------------------
		protected virtual void SetRecCharInfo(int iPaperSize)
		{
			// Page mode 0 is the only slot read or written in this method; every Get/Set call
			// below passes it.
			int iPageMode = 0;
			int iSelected = 0;

			// With two-way kanji printing the tables are narrower: at 58 mm the choices are 23/28
			// and the width is 141, instead of 25/30 and 150.
			if (m_bXmlKanjiTwoWaysPrint)
			{
				switch (iPaperSize)
				{
					case 58:
						// Example: a current value of 28 is kept, while 36 left over from a wider
						// paper is outside {23, 28} and is reset to 23.
						iSelected = m_objProperties.GetStnLineChars(iPageMode);
						switch (iSelected)
						{
							case 23:
							case 28:
								break;
							default:
								m_objProperties.SetStnLineChars(23, iPageMode);
								break;
						}
						// The list is stored after the check, so the selected value is always one
						// of the listed pair.
						m_objProperties.SetStnLineCharsList(new int[]{23, 28}, iPageMode);
						m_objProperties.SetStnLineWidth(141, iPageMode);
						break;

					case 70:
						iSelected = m_objProperties.GetStnLineChars(iPageMode);
						switch (iSelected)
						{
							case 28:
							case 34:
								break;
							default:
								m_objProperties.SetStnLineChars(28, iPageMode);
								break;
						}
						m_objProperties.SetStnLineCharsList(new int[]{28, 34}, iPageMode);
						m_objProperties.SetStnLineWidth(171, iPageMode);
						break;

					// 76 mm and any width not listed above share the 30/36, width 180 setting.
					case 76:
					default:
						iSelected = m_objProperties.GetStnLineChars(iPageMode);
						switch (iSelected)
						{
							case 30:
							case 36:
								break;
							default:
								m_objProperties.SetStnLineChars(30, iPageMode);
								break;
						}
						m_objProperties.SetStnLineCharsList(new int[]{30, 36}, iPageMode);
						m_objProperties.SetStnLineWidth(180, iPageMode);
						break;
				}
			}
			else
			{
				// Without two-way kanji printing each width gets a wider pair of character counts
				// and a larger line width.
				switch (iPaperSize)
				{
					case 58:
						iSelected = m_objProperties.GetStnLineChars(iPageMode);
						switch (iSelected)
						{
							case 25:
							case 30:
								break;
							default:
								m_objProperties.SetStnLineChars(25, iPageMode);
								break;
						}
						m_objProperties.SetStnLineCharsList(new int[]{25, 30}, iPageMode);
						m_objProperties.SetStnLineWidth(150, iPageMode);
						break;

					case 70:
						iSelected = m_objProperties.GetStnLineChars(iPageMode);
						switch (iSelected)
						{
							case 30:
							case 36:
								break;
							default:
								m_objProperties.SetStnLineChars(30, iPageMode);
								break;
						}
						m_objProperties.SetStnLineCharsList(new int[]{30, 36}, iPageMode);
						m_objProperties.SetStnLineWidth(180, iPageMode);
						break;

					case 76:
						iSelected = m_objProperties.GetStnLineChars(iPageMode);
						switch (iSelected)
						{
							case 33:
							case 40:
								break;
							default:
								m_objProperties.SetStnLineChars(33, iPageMode);
								break;
						}
						m_objProperties.SetStnLineCharsList(new int[]{33, 40}, iPageMode);
						m_objProperties.SetStnLineWidth(200, iPageMode);
						break;

					// Unlisted widths use the same values as 76 mm; for example, 80 gives 33/40
					// with width 200.
					default:
						iSelected = m_objProperties.GetStnLineChars(iPageMode);
						switch (iSelected)
						{
							case 33:
							case 40:
 								break;
							default:
								m_objProperties.SetStnLineChars(33, iPageMode);
								break;
						}
						m_objProperties.SetStnLineCharsList(new int[]{33, 40}, iPageMode);
						m_objProperties.SetStnLineWidth(200, iPageMode);
						break;
				}
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// <para>Initializes receipt station properties by using 
		/// printer model information.</para>
		/// </summary>
		//---------------------------------------------------------------------
		protected override void InitializeReceiptProperties()
		{
			// Base runs first, so anything it sets for these receipt properties is replaced by the
			// values computed next.
			base.InitializeReceiptProperties();

			SetRecCharInfo(m_iXmlRecPaperSize);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// <para>Updates printer property based on printer status and settings.
		/// This function is called when openning device.</para>
		/// </summary>
		//---------------------------------------------------------------------
		protected override void UpdateProperties()
		{
			base.UpdateProperties();

			// The setting is unboxed as an int and divided by 100, so 7000 gives 70 and 5800 gives
			// 58; integer division drops any remainder.
			int iPaperSize = (int)m_objPrinterInit.GetDeviceSetting(3) / 100;

			// Running after the base update makes the device-reported width replace the XML width
			// applied during initialization.
			SetRecCharInfo(iPaperSize);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// <para>Update KanjiTwoWaysPrint property with data in settings.xml.</para>
		/// <para>The update of KanjiTwoWaysPrint property must call 
		/// after set RecLineChars by SetRecCharInfo.</para>
		/// </summary>
		//---------------------------------------------------------------------
		protected override void UpdateKanjiTwoWaysPrint()
		{
		}
	}
}
