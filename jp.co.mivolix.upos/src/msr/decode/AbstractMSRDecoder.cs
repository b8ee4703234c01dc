using System;
using System.Text;

using jp.co.mivolix.uposcommon;

using jp.co.mivolix.upos.msr;
using jp.co.mivolix.upos.msr.io;

namespace jp.co.mivolix.upos.msr.decode
{
	/// <summary>
	/// This is explanation class of MSR Track data.
	/// </summary>
	public abstract class AbstractMSRDecoder : BaseMSRDataDecoder
	{
		/// <summary>
		/// The interpreted track data is stored.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
        protected MSRDecodeStruct m_objMSRDecodeStruct = new MSRDecodeStruct();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public AbstractMSRDecoder()
			: base()
		{
		}

		/// <summary>
		/// Get the interpreted track data.
		/// </summary>
        /// <returns>The interpreted track data</returns>
		/// <remarks>
		/// 
		/// </remarks>
        public virtual MSRDecodeStruct GetMSRDecodeStruct()
		{
			return m_objMSRDecodeStruct;
		}

		/// <summary>
		/// Interpret the track data.
		/// </summary>
		/// <param name="strMSRTrackData">The original asking of an interpretation target </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void DecodeData(String strMSRTrackData)
		{
			if (strMSRTrackData == null)
			{
				throw new IllegalParameterException(1004, "strMSRTrackData");
			}
            // A new struct is made for each call, so fields from an earlier decode are not carried
            // over. Callers that kept the old struct still hold the previous result.
            m_objMSRDecodeStruct = new MSRDecodeStruct();

			DecodeDataProcess(strMSRTrackData);
		}

		/// <summary>
		/// Interpret the track data.
		/// </summary>
		/// <param name="strMSRTrackData">The original asking of an interpretation target </param>
		/// <remarks>
		/// 
		/// </remarks>
		protected abstract void DecodeDataProcess(String strMSRTrackData);

		/// <summary>
		/// Change the character string into a byte array.
		/// </summary>
		/// <param name="strData">A character string</param>
		/// <remarks>
		/// </remarks>
		protected virtual byte[] StringToByteArray(String strData)
		{
			byte[] abyDestData = new byte[0];

			// Encoding.Default is the system ANSI code page, so the bytes produced depend on the
			// machine's locale.
			System.Text.Encoding jens = System.Text.Encoding.Default;

			System.Text.Encoder jenc = jens.GetEncoder();

			int iLengthOfMultibyteString = 0;
			Char[] workChar = strData.ToCharArray();

			// The byte count is taken first, so the array has exactly the length of the encoded
			// string.
			iLengthOfMultibyteString = jenc.GetByteCount(workChar, 0, workChar.Length, false);

			abyDestData = new byte[iLengthOfMultibyteString];

			jenc.GetBytes(workChar, 0, workChar.Length, abyDestData, 0, false);

			return abyDestData;
		}

	}
}
