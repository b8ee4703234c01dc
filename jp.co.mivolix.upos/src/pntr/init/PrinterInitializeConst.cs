/*
 * Shared constants for the printer initialization classes: capability bit flags, font and color
 * bits, setting IDs, tri-state setting values and initialization progress codes. Several flag
 * groups reuse the same values, so each group must be kept in its own integer field.
 */
using System;

namespace jp.co.mivolix.upos.pntr.init
{
	// 共通　Const
	public class PrinterInitializeConst
	{
		// 機能ビット
		public const int PTR_FUNC_SLIP = 0x01;
		public const int PTR_FUNC_VALIDATION = 0x02;
		public const int PTR_FUNC_REVERSEPRINT = 0x04;
		public const int PTR_FUNC_MICR = 0x08;
		public const int PTR_FUNC_CHECK = 0x10;
		public const int PTR_FUNC_CARD = 0x20;
		public const int PTR_FUNC_SLIP_PULLOUT = 0x40;

		/// <summary>
		/// These reuse 0x01 to 0x08 from the slip group and so cannot share a field with it. In the
		/// shown code, slip bits go to m_iSlipFunction, while the process-ID, realtime-status,
		/// offline-response, buffer-clear, power and OCRB bits go to m_iOtherFunction.
		/// </summary>
		public const int PTR_FUNC_IMAGE_NV = 0x01;
		public const int PTR_FUNC_IMAGE_GRAYSCALE = 0x02;
		public const int PTR_FUNC_IMAGE_SHARPNESS = 0x04;
		public const int PTR_FUNC_IMAGE_BINARY = 0x08;

		public const int PTR_FUNC_LABEL = 0x0100;
		public const int PTR_FUNC_BLACKMARK = 0x0200;
		public const int PTR_FUNC_PEELER = 0x0400;

		public const int PTR_FUNC_CUTTER = 0x1000;
		public const int PTR_FUNC_OFFLINE_RESPONSE	= 0x2000;
		public const int PTR_FUNC_CLEAR_BUFFER = 0x4000;

		public const int PTR_FUNC_PROCESSID = 0x080000;
		public const int PTR_FUNC_DLE_DC4_1 = 0x100000;
		public const int PTR_FUNC_DLE_DC4_8 = 0x200000;
		public const int PTR_FUNC_POWERON = 0x400000;
		public const int PTR_FUNC_POWEROFF = 0x800000;
		public const int PTR_FUNC_OCRB = 0x1000000;
		public const int PTR_FUNC_BATTERY_POWER_SUPPLY = 0x2000000;

		public const int PTR_FONT_ANK = 0x01;											// [1-5][n8]
		public const int PTR_FONT_JAPANESE = 0x02;										// [n5]
		public const int PTR_FONT_TRADITIONAL = 0x04;									// [n3]
		public const int PTR_FONT_SIMPLIFIED = 0x08;									// [n7]
		public const int PTR_FONT_GB18030 = 0x10;

		public const int PTR_COLOR_PRIMARY = 0x01;										// color function of the printer
		public const int PTR_COLOR_CUSTOM1 = 0x02;										// color function of the printer

		public const int PTR_SET_ID_COLOR = 0x01;										// PrinterColor
		public const int PTR_SET_ID_LANGUAGE = 0x02;									// KanjiLanguageFormat
		public const int PTR_SET_ID_REC_PAPERSIZE = 0x03;								// ReceiptPaperSize
		public const int PTR_SET_ID_REC_SPACE = 0x04;									// ColorReceiptSpacing
		public const int PTR_SET_ID_SLP_SPACE = 0x05;									// SlipSpacing
		public const int PTR_SET_ID_AUTOPOWER = 0x06;									// AutoPowerSaving
		public const int PTR_SET_ID_MEM_SW = 0x07;										// NVMemorySwitch
		public const int PTR_SET_ID_SHARPNESS = 0x08;									// ImageSegmentSharpness
		public const int PTR_SET_ID_BINARY_TRANSFER = 0x09;								// Binarizing A Color Image
		public const int PTR_SET_ID_PEELER = 0x0a;										// UsePeelerStatus
		public const int PTR_SET_ID_U375_COMPATIBLE = 0x0b;								// ZEROCompatible
		public const int PTR_SET_ID_KANJI_TWOWAYS_PRINT = 0x0c;							// KanjiTwoWaysPrint
		public const int PTR_SET_ID_OUTPUT_BUFFER_SIZE = 0x0d;							// OutputBufferSize

		/// <summary>
		/// Tri-state used for m_iSetPowerReporting and the receipt paper size request: -1 means
		/// nothing to set, 1 ON or present, 0 OFF or absent.
		/// </summary>
		public const int PTR_SET_NOT_SETTING = -1;	// 未設定
		public const int PTR_SET_TRUE = 1;			// 設定ありまたはON設定必要
		public const int PTR_SET_FALSE = 0;			// 設定なしまたはOFF設定必要

		public const int PTR_INIT_NONE = 0;
		public const int PTR_INIT_COMMON_DONE = 1;
		public const int PTR_INIT_ALL_DONE = 2;
		/// <summary>
		/// PTR_INIT_ERROR and PTR_INIT_NO_INFORMATION share Int32.MinValue, so a comparison cannot
		/// tell them apart.
		/// </summary>
		public const int PTR_INIT_ERROR = Int32.MinValue;

		public const int PTR_INIT_NO_INFORMATION = Int32.MinValue;					// プリンタ未識別
	}
}
