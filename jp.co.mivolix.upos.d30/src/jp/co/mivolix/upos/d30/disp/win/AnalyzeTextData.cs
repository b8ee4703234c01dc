/*
 * Encodes one character of a display string into device bytes, choosing the encoding by turning
 * the character set into a ByteArray table index and then into an encoding name, so file overrides
 * read by ByteArray apply here too.
 */
using System;
using System.Text;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
using jp.co.mivolix.upos.d30.disp.util;

namespace jp.co.mivolix.upos.d30.disp.win
{
    public class AnalyzeTextData : jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.AnalyzeTextData
    {
        public AnalyzeTextData() : base()
        {
        }

        /// <summary>
        /// It converts it into the byte-array from the character string.
        /// </summary>
        /// <param name="strData">String type</param>
        /// <param name="iOffset">Integer type</param>
        /// <param name="iCharacterSet">Integer type</param>
        /// <returns>Array of bytes</returns>
        protected override byte[] GetEncodedData(string strData, int iOffset, int iCharacterSet)
        {
           
            byte[] abyData = new byte[0];
            int iCodePageIndex = ByteArray.GetCodePageIndex(iCharacterSet);
            Encoder objEncoder = null;
            Encoding objenc = null;
            Int32 iByteSize = 0;
            // Only the character at iOffset is encoded; an offset outside the string throws
            // ArgumentOutOfRangeException here, before the try.
            char[] cc = strData.ToCharArray(iOffset, 1);
            try
            {
                // An unmapped set such as Cp949 gives index -1 and an empty name; any failure in
                // this block falls back to Encoding.Default.
                objenc = Encoding.GetEncoding(ByteArray.GetCodePageString(iCodePageIndex));
                objEncoder = objenc.GetEncoder();
                // A new encoder is made on each call and flush is false, so no state carries
                // between calls; the byte count is taken first to size the output exactly.
                iByteSize = objEncoder.GetByteCount(cc, 0, cc.Length, false);
                abyData = new byte[iByteSize];
                objEncoder.GetBytes(cc, 0, cc.Length, abyData, 0, false);
            }
            catch (Exception)
            {
                objenc = Encoding.Default;
                objEncoder = objenc.GetEncoder();
                iByteSize = objEncoder.GetByteCount(cc, 0, cc.Length, false);
                abyData = new byte[iByteSize];
                objEncoder.GetBytes(cc, 0, cc.Length, abyData, 0, false);
            }

            return abyData;
        }
    }
}
