// Written for core v1_11_0002 from its callers (PrinterPreInitialization): the slip, colour, language and other
// function bits and the device setting numbers, with the values core v1_12_0002's PrinterPreInitialization sets at
// the same places (the slip, ORCB, cutter and peeler bits are PrinterInitializeConst's PTR_FUNC_* of core
// v1_14_0001T1, the two device settings its PTR_SET_ID_U375_COMPATIBLE and PTR_SET_ID_KANJI_TWOWAYS_PRINT, the two
// that it too answers from the entry).
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.init.preInit
{
	public class PrnConst
	{
		public class BasicInit
		{
			public enum InitConstants
			{
				OP_SLP_CBM = 0x02,
				OP_SLP_ENDORSE = 0x04,
				OP_SLP_MICR = 0x08,
				CLR_MONO = 1,
				CLR_COLOR = 2,
				LANG_SBCS = 1,
				LANG_JAPANESE = 2,
				LANG_KOREAN = 8,
				LANG_SIMPLIFIED_CHINESE = 4,
				LANG_THAI = 16,
				OP_OTH_RD = 0x100,
				OP_OTH_RD_SCROLL = 0x200,
				OP_OTH_PEELER = 0x400,
				OP_OTH_CUTTER = 0x1000,
				OP_OTH_ORCB = 0x1000000,
				DEV_375_CMPTL = 11,
				DEV_SPL_ON_UDF = 12
			}
		}
	}
}
