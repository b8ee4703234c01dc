namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary>
	/// The page mode capability bits (UPOS PageModeDescriptor: PTR_PM_BITMAP, PTR_PM_BARCODE,
	/// PTR_PM_BM_ROTATE, PTR_PM_BC_ROTATE) the page-mode checks of CommonPrinterService test.
	/// </summary>
	public enum PageModeDescriptorBits
	{
		Graphic = 0x0001,
		Barcode = 0x0002,
		Bitmap90 = 0x0004,
		Rotate90 = 0x0008,
	}
}
