/*
 * Builds printer response frames one byte per call and passes each finished frame to a handler
 * chosen by its first byte. A frame opens on a byte that the base header check accepts. It closes
 * on a 0x00 byte, which stays in the frame. Between calls, m_bDataFlag and the temporary buffer
 * hold the open frame. Frames that start with 0x3B, 0x37, 0x3F or 0x5F go to their own analyzers;
 * any other frame becomes a generic event tagged with m_iDataType.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;

namespace jp.co.mivolix.upos.H6000VI.pntr.io
{
    public class H6000VI_PrinterResponseAnalyzer : PrinterResponseAnalyzer
    {
        public H6000VI_PrinterResponseAnalyzer()
        {
            // Both tables hold seven entries in matching order, so for example 0x3F and 32768 both
            // sit at index 3.
            this.m_abyResponseHeader = new byte[] { 0x3B, ((byte)'7'),
                0x3D, ((byte)'?'), ((byte)'_'),
                0x5B, ((byte)'{') };
            this.m_aiResponseConstant = new int[] { 8,
                256, 128,
                32768, 512,
                4096, 16384 };
        } //コンストラクタ
        
        protected override bool AnalyzeDefineHeader(byte byData)
        {
            if (this.m_bDataFlag == false)
            {
                // Outside a frame, a byte that the header check rejects is dropped and nothing is
                // buffered.
                if (ConfirmHeaderType(byData) == false)
                {
                    return (false);
                } //if (ConfirmHeaderType(byData) == false)

                //受信データ保持配列の初期化
                ClearTempData();

                //受信データをバッファに入れる
                AddTempData(byData);

                this.m_bDataFlag = true;
                return (true);
            } //if(this.m_bDataFlag == false)

            if (this.m_bDataFlag && byData == 0)
            {
	            //ヌルコード検出
                AddTempData(byData);
                byte[] abyTempData = GetTempData();
                PrinterResponseEvent ea = null;
                // The 0x00 is appended before this switch, so the array holds at least a header
                // and a terminator. Headers 0x3D, 0x5B and 0x7B go to the default case.
                switch (abyTempData[0])
                {
                    case 0x3B:
                        AnalyzePower(abyTempData);
                        break;
                    case 0x37:
                        Analyze37Header(abyTempData);
                        break;
                    case 0x3F:
                        Analyze3FHeader(abyTempData);
                        break;
                    case 0x5F:
                        Analyze5FHeader(abyTempData);
                        break;
                    default:
                        ea = new PrinterResponseEvent(this.m_iDataType, abyTempData);
                        NotifyResponseEvent(ea);
                        break;
                } //switch (abyTempData[0])
                // Clearing the flag means the next byte is tested as a possible new header.
                this.m_bDataFlag = false;
                ClearTempData();
                return (false);
            } //if(this.m_bDataFlag && byData == 0)

            if (this.m_bDataFlag)
            {
                // For data types 256 and 512, a byte of 0x80 or more (negative as sbyte) right
                // after the header aborts the frame. As the third byte, it aborts only when the
                // two buffered bytes decode to 512 or 64. Example: a header followed by 0x90 finds
                // one buffered byte, so the frame is dropped and no event is sent.
                if (this.m_iDataType == 256
                        || this.m_iDataType == 512)
                {
                    int	nTempDataSize = GetTempDataSize();

                    if ((sbyte)byData < 0 && nTempDataSize == 1)
                    {
                        this.m_bDataFlag = false;
                        ClearTempData();
                        return (false);
                    }
                    else if ((sbyte)byData < 0 && nTempDataSize == 2)
                    {
                        int	iResult = DecodeData(GetTempData());
                        if (iResult == 512 ||
                                iResult == 64)
                        {
                            this.m_bDataFlag = false;
                            ClearTempData();
                            return (false);
                        }
                    }

                }
                //受信データをバッファに入れる
                AddTempData(byData);
                return (true);
            } //if(this.m_bDataFlag == true )
            
            return (false);
        } //AnalyzeDefineHeader(byte byData)

        //コマンドセット番号==0x3Fの解析処理
        protected virtual void Analyze3FHeader(byte[] abyData)
        {
            // Sends the whole frame, terminator included, as an event of type 32768.
            PrinterResponseEvent ea = new PrinterResponseEvent(32768, abyData);
	        NotifyResponseEvent(ea);
        }
    } //class H6000VI_PrinterResponseAnalyzer
}
