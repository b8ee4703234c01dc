using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.scan.decode
{
	
	/// <summary> the ScanDataDecoder class.
	/// 
	/// </summary>
	public class ScanDataDecoder:BaseScanDataDecoder
	{
		
		/// <summary> Contracts</summary>
		public ScanDataDecoder()
		{
		}
		
		/// <summary> It decodes data that we read, and it saves.
		/// 
		/// </summary>
		public virtual void  DecodeData(System.String strRawData)
		{
			lock (this)
			{
				// The previous result is cleared first, so an empty or null input leaves empty
				// data and label and an Unknown type.
				Reset();
				
				if (strRawData == null || strRawData.Equals(""))
				{
					return ;
				}
				
				m_strScanData = strRawData.ToString();
				m_strScanDataLabel = strRawData.ToString();
				
				// With no symbology table the raw input is returned as both data and label, and
				// the type stays Unknown.
				if (m_objSymbolInfo == null)
				{
					return ;
				}
				
				System.Collections.IEnumerator enumeration = m_objSymbolInfo.Iterator();
				SymbologyValue objSymbol;
				int iSymbologyIDLength = 0;
				
				// The first matching prefix wins, so the table's iteration order decides between
				// IDs where one is a prefix of another. An ID that is an empty string would match
				// every input.
				while (enumeration.MoveNext())
				{
                    objSymbol = (SymbologyValue) enumeration.Current;
					if (strRawData.StartsWith(objSymbol.GetSymbologyID()))
					{
						iSymbologyIDLength = objSymbol.GetSymbologyID().Length;
						// The label is the raw data with the symbology ID prefix removed.
						m_strScanDataLabel = strRawData.Substring(iSymbologyIDLength);
						m_iScanDataType = objSymbol.GetType();
						break;
					}
				}
				
				enumeration = null;
				
				// A check digit is only considered once the type is known. CheckDigit itself
				// changes only UPC-A, UPC-E, EAN-8 and EAN-13 labels that lack their digit.
				if (m_iScanDataType != (int) BarCodeSymbology.Unknown)
				{
					m_strScanDataLabel = CheckDigit(m_strScanDataLabel, m_iScanDataType);
				}
			}
		}
		
		/// <summary> It returns the scan data.
		/// 
		/// </summary>
		/// <returns> ScanData
		/// </returns>
		public virtual byte[] GetScanData()
		{
			lock (this)
			{
				// An empty string returns a new zero-length array rather than null.
				if (m_strScanData.Equals(""))
				{
					return new byte[0];
				}
				
				return jp.co.mivolix.uposcommon.util.CommonConvert.ToByteArray(m_strScanData);
			}
		}
		
		/// <summary> It returns the scan label.
		/// 
		/// </summary>
		/// <returns> ScanDataLabel
		/// </returns>
		public virtual byte[] GetScanDataLabel()
		{	
			lock (this)
			{
				if (m_strScanDataLabel.Equals(""))
				{
					return new byte[0];
				}
				
				return jp.co.mivolix.uposcommon.util.CommonConvert.ToByteArray(m_strScanDataLabel);
			}
		}
		
		/// <summary> It returns the coded character type.
		/// 
		/// </summary>
		/// <returns> ScanDataType
		/// </returns>
		public virtual int GetScanDataType()
		{
			lock (this)
			{
				return m_iScanDataType;
			}
		}
		
		/// <summary> It set a decode setting value.
		/// 
		/// </summary>
		/// <param name="iSetting">Decode setting value
		/// </param>
		public virtual void  SetSetting(int iSetting)
		{
			lock (this)
			{
				// Only the value 0 is accepted. Any other setting throws code 2.
				if (iSetting != 0)
				{
					throw new ScanDataDecoderException(2);
				}
			}
		}
		
		/// <summary> It set the value of ACT code correlation.
		/// 
		/// </summary>
		/// <param name="iEnable">The value of ACT code correlation
		/// </param>
		public virtual void  SetDigitEnable(int iEnable)
		{
			lock (this)
			{
				// Only the value 1 is accepted. Any other value throws code 2.
				if (iEnable != 1)
				{
					throw new ScanDataDecoderException(2);
				}
			}
		}
		
		/// <summary> It set symbology information.
		/// 
		/// </summary>
		/// <param name="objSymbol">Symbology information
		/// </param>
		public virtual void  SetSymbologyInfo(BaseSymbologyInfo objSymbol)
		{
			lock (this)
			{
				if (objSymbol == null)
				{
					throw new ScanDataDecoderException(2);
				}
				
                // A clone is stored, so later changes to the caller's object do not affect
                // decoding.
                m_objSymbolInfo = objSymbol.CloneObject();
			}
		}
		
		/// <summary> It initializes a value.
		/// 
		/// </summary>
		protected virtual void  Reset()
		{
			m_strScanData = "";
			m_strScanDataLabel = "";
			m_iScanDataType = (int) BarCodeSymbology.Unknown;
		}
		
		/// <summary> It returns a confirmation digit.
		/// 
		/// </summary>
		/// <param name="strData">The character string of a convert origin
		/// </param>
		/// <param name="iType">ScanDataType property
		/// </param>
		/// <returns> The character string date to which the chirping is done
		/// </returns>
		protected virtual System.String CheckDigit(System.String strData, int iType)
		{
			// The check digit is only appended when the length equals the code's length without
			// its check digit. For example, 11 digits for UPC-A or 12 for EAN-13. Any other
			// length, including one that already has the digit, is returned unchanged.
			if (strData == null || strData.Equals(""))
			{
				return "";
			}

            int iDataLength = strData.Length;
            int iCheckLength = -1;
            char[] acNumber;
            int iSumValue;
            int iDecodeValue;
            int iTmpValue;
            int iCheckValue;

            switch (iType)
            {
                case (int) BarCodeSymbology.Upca:	// UPC-A
                    iCheckLength = 11;
                    break;
                case (int) BarCodeSymbology.Upce:	// UPC-E
                    iCheckLength = 6;
                    break;
                case (int) BarCodeSymbology.EanJan8:	// EAN8
                    iCheckLength = 7;
                    break;
                case (int) BarCodeSymbology.EanJan13:	// EAN13
                    iCheckLength = 12;
                    break;
                default:					// Other items
                    iCheckLength = -1;
                    break;
            }
			
			if (iDataLength != iCheckLength)
			{
				return strData;
			}
			
			// A leading 0 is added to UPC-E before weighting, and it is removed again after the
			// digit is computed.
			if (iType == (int) BarCodeSymbology.Upce)
			{
				strData = "0" + strData;
				iDataLength = iDataLength + 1;
			}
			
			acNumber = strData.ToCharArray();
			iSumValue = 0;
			iDecodeValue = 0;
			
            // Digits are weighted from the right: the rightmost digit counts 3, the next 1, and so
            // on. For example, with EAN-8 "9638507", 7·3+0+5·3+8+3·3+6+9·3 = 86, giving 10-6 = 4,
            // so the label becomes "96385074". The input is assumed to be ASCII digits.
            for (iTmpValue = 0; iTmpValue < iDataLength; iTmpValue++)
            {
                iDecodeValue = iDataLength - 1 - iTmpValue;
                if ((iTmpValue % 2) != 0)
                {
                    iSumValue += (acNumber[iDecodeValue] - '0');
                }
                else
                {
                    iSumValue += (acNumber[iDecodeValue] - '0') * 3;
                }
            }

            // A sum divisible by 10 gives a check digit of 0, not 10.
            iCheckValue = (iSumValue % 10);
			if (iCheckValue != 0)
			{
				iCheckValue = 10 - iCheckValue;
			}
			
			if (iType == (int) BarCodeSymbology.Upce)
			{
				strData = strData.Substring(1);
			}
			
			return strData + iCheckValue;
		}

        /// <summary> Decode data</summary>
        protected string m_strScanData = "";

        /// <summary> Decode label</summary>
        protected string m_strScanDataLabel = "";

        /// <summary> Decode type</summary>
        protected int m_iScanDataType;

        /// <summary> Symbology information</summary>
        protected BaseSymbologyInfo m_objSymbolInfo = null;
	}
}
