/*
 * Marquee output contract: it is configured with text data, window capabilities, marquee type,
 * format and attribute, then produces output through CreateNextOutputData, GetOutputCommand and an
 * end-flag check.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	public interface BaseDisplayMarquee
	{
		byte[] GetOutputCommand();
		void CreateNextOutputData();
		
		void SetMarqueeType(int iMarqueeType);
		
		void SetMarqueeFormat(int iFormat);
		
		bool IsEndFlag();

		TextDisplayData GetTextDisplayData();
		
		void SetTextDisplayData(TextDisplayData objTextDisplayData);
		
		void SetCapWindowStruct(CapWindowStruct objCapWindowStruct);
		
		void SetAttribute(int iAttribute);
		
		int GetAttribute();
		
		void CreateRefreshCommand();
	}
}
