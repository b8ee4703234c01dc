// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/CommonPrinterService.cs and CommonPrinterService.Constructors.cs: the
// settings that the pieces taken over from core v1_12_0002 read. Core v1_11_0002 reads none of them from the device
// XML, so each keeps the value it is declared with.
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	public abstract partial class CommonPrinterService
	{
        protected bool m_bXMLGS1128GSReplace = false;

        protected bool m_bXMLHighQualityImagePrint = false;

        /*
         * Is it set generational to meet the characteristics of the device font. 
         */
        protected bool m_bXMLForceCharacterReplace = true;
	}
}
