/*
 * Stand-in for EncodeBarcode.dll, the maker's native barcode sizing module (not the real product),
 * for the QR code sizing that uposcommon's EncodeBarcode (Mivolix.opos.tm.common) calls without a
 * catch on every QR code print. Mono maps it here through the dllmap of
 * Mivolix.opos.tm.common.dll.config. The symbol is encoded with libqrencode (Debian
 * libqrencode-dev), so the size is the real one for the data and error correction level.
 * - CheckSize(data, bcodeinf, bytes, count): for type 258 (QR code), the smallest version (or
 *   lInputVersion when not 0) that holds the bytes at error level lErrorLevel 0..3 (L, M, Q, H).
 *   The symbol is lModuleWidth dots a module; wider than lMaxWidth (when set) gives MKB_TOOMUCHDATA.
 *   Other types give MKB_INVALIDARG.
 * - GetWidth/GetHeight: the symbol's width and height in dots from the last CheckSize.
 * Build: gcc -shared -fPIC -o out/libEncodeBarcode-standin.so stubs/EncodeBarcode/EncodeBarcode.c -lqrencode
 */
#include <stdint.h>
#include <qrencode.h>

#define MKB_OK 0
#define MKB_INVALIDARG (-1)
#define MKB_TOOMUCHDATA (-6)
#define MKB_TYPE_QRCODE 258

typedef struct { int32_t lType, lWidth, lHeight, lHRIPos, lHRISize; } INPUTDATA;
typedef struct {
	int32_t lColumn, lErrCrctLvlType, lErrCrctLvl, lModuleWidth, lModuleHeight, lOption, lRow, lErrorLevel,
		lModel, lResolution, lMode, lMaxWidth, lInputVersion, lQuietZone, lLayer, lCellSize;
} INPUTBCODEINF;

static int32_t g_width = 0, g_height = 0;

int32_t CS_InitializeModule(void)
{
	g_width = g_height = 0;
	return MKB_OK;
}

int32_t CS_FinalizeModule(void)
{
	return MKB_OK;
}

int32_t CheckSize(INPUTDATA *data, INPUTBCODEINF *inf, uint8_t *bytes, int32_t count)
{
	static const QRecLevel levels[] = { QR_ECLEVEL_L, QR_ECLEVEL_M, QR_ECLEVEL_Q, QR_ECLEVEL_H };
	QRcode *code;
	int32_t module;

	if (data == 0 || inf == 0 || bytes == 0 || count <= 0 || data->lType != MKB_TYPE_QRCODE
		|| inf->lErrorLevel < 0 || inf->lErrorLevel > 3)
	{
		return MKB_INVALIDARG;
	}
	code = QRcode_encodeData(count, bytes, inf->lInputVersion, levels[inf->lErrorLevel]);
	if (code == 0)
	{
		return MKB_TOOMUCHDATA;
	}
	module = inf->lModuleWidth > 0 ? inf->lModuleWidth : 1;
	g_width = g_height = code->width * module;
	QRcode_free(code);
	if (inf->lMaxWidth > 0 && g_width > inf->lMaxWidth)
	{
		return MKB_TOOMUCHDATA;
	}
	return MKB_OK;
}

int32_t GetWidth(void)
{
	return g_width;
}

int32_t GetHeight(void)
{
	return g_height;
}
