namespace jp.co.mivolix.uposcommon.barcode
{
    /// <summary>
    /// EncodeBarcode Constant class
    /// </summary>
    public class EncodeBarcodeConst
    {
		/// <summary> Normal Action </summary>
        public const int ENCODE_SUCCESS = 0;
		/// <summary> UnNormal Action </summary>
		public const int ENCODE_ERROR = -1;

		/// <summary>Success</summary>
		/// <remarks>int:int:0</remarks>
		public const int MKB_OK = 0;
 		/// <summary>Invalid argument</summary>
		/// <remarks>int:int:-1</remarks>
		public const int MKB_INVALIDARG = -1;
		/// <summary>No memory</summary>
		/// <remarks>int:int:-2</remarks>
		public const int MKB_OUTOFMEMORY = -2;
		/// <summary>Error occurred</summary>
		/// <remarks>int:int:-3</remarks>
		public const int MKB_FAIL = -3;
		/// <summary>Invalid length of added data</summary>
		/// <remarks>int:int:-4</remarks>
		public const int MKB_INVALIDLEN = -4;
		///<summary>Invalid added data</summary>
		/// <remarks>int:int:-5</remarks>
		public const int MKB_INVALIDDATA = -5;
        ///<summary>Too much added data</summary>
        /// <remarks>int:int:-6</remarks>
        public const int MKB_TOOMUCHDATA = -6;
		///<summary>Parameters not within range but processing finished</summary>
		/// <remarks>int:int:-10</remarks>
        public const int MKB_BADRANGE = -10;

		///<summary>2DCode</summary>
		/// <remarks>int:int:256</remarks>
		public const int MKB_TYPE_2DCODE = 256;
		///<summary>UPC-A</summary>
		/// <remarks>int:int:0</remarks>
		public const int MKB_TYPE_UPCA = 0;
		///<summary>UPC-E</summary>
		/// <remarks>int:int:1</remarks>
		public const int MKB_TYPE_UPCE = 1;
		///<summary>JAN13(EAN)</summary>
		/// <remarks>int:int:2</remarks>
		public const int MKB_TYPE_JAN13 = 2;
		///<summary>EAN</summary>
		/// <remarks>int:int:2</remarks>
		public const int MKB_TYPE_EAN = 2;
		///<summary>JAN8(EAN)</summary>
		/// <remarks>int:int:3</remarks>
		public const int MKB_TYPE_JAN8 = 3;
		///<summary>CODE39</summary>
		/// <remarks>int:int:4</remarks>
		public const int MKB_TYPE_CODE39 = 4;
		///<summary>ITF</summary>
		/// <remarks>int:int:5</remarks>
		public const int MKB_TYPE_ITF = 5;
		///<summary>CODABAR</summary>
		/// <remarks>int:int:6</remarks>
		public const int MKB_TYPE_CODABAR = 6;
		///<summary>CODE93</summary>
		/// <remarks>int:int:7</remarks>
		public const int MKB_TYPE_CODE93 = 7;
		///<summary>CODE128</summary>
		/// <remarks>int:int:8</remarks>
		public const int MKB_TYPE_CODE128 = 8;
		///<summary>GS1-128</summary>
		/// <remarks>int:int:9</remarks>
        public const int MKB_TYPE_RSS_UCCEAN128 = 9;
		///<summary>GS1 DataBar Omnidirectional</summary>
		/// <remarks>int:int:10</remarks>
        public const int MKB_TYPE_RSS14 = 10;
		///<summary>GS1 DataBar Truncated</summary>
		/// <remarks>int:int:11</remarks>
        public const int MKB_TYPE_RSS14_TRUNCATED = 11;
		///<summary>RSS Limited</summary>
		/// <remarks>int:int:12</remarks>
        public const int MKB_TYPE_RSS_LIMITED = 12;
		///<summary>Ver2.07 RSS Limited Type</summary>
		/// <remarks>int:int:140</remarks>
        public const int MKB_TYPE_RSS_LIMITED_VER207 = 140;
		///<summary>GS1 DataBar Expanded</summary>
		/// <remarks>int:int:13</remarks>
        public const int MKB_TYPE_RSS_EXPANDED = 13;
		///<summary>Composite</summary>
		/// <remarks>int:int:14</remarks>
        public const int MKB_TYPE_UCCEAN128M = 14;
		///<summary>Composite</summary>
		/// <remarks>int:int:15</remarks>
        public const int MKB_TYPE_RSS_EXPANDEDM = 15;
		///<summary>2 of 5</summary>
		/// <remarks>int:int:16</remarks>
        public const int MKB_TYPE_CODE2OF5 = 16;
		///<summary>CODE39(with Check Digit)</summary>
		/// <remarks>int:int:17</remarks>
        public const int MKB_TYPE_CODE39_CD = 17;
		///<summary>ITF(with Check Digit)</summary>
		/// <remarks>int:int:18</remarks>
        public const int MKB_TYPE_ITF_CD = 18;
		///<summary>2of5(with Check Digit)</summary>
		/// <remarks>int:int:19</remarks>
        public const int MKB_TYPE_CODE2OF5_CD = 19;

		///<summary>PDF417</summary>
		/// <remarks>int:int:257</remarks>
		public const int MKB_TYPE_PDF417 = 257;
		///<summary>QR Code</summary>
		/// <remarks>int:int:258</remarks>
		public const int MKB_TYPE_QRCODE = 258;
		///<summary>MaxiCode</summary>
		/// <remarks>int:int:259</remarks>
		public const int MKB_TYPE_MAXICODE = 259;
		///<summary>GS1 DataBar Stacked</summary>
		/// <remarks>int:int:260</remarks>
        public const int MKB_TYPE_RSS14_STACKED = 260;
		///<summary>GS1 DataBar Stacked Omnidirectional</summary>
		/// <remarks>int:int:261</remarks>
        public const int MKB_TYPE_RSS14_STACKED_OMI = 261;
		///<summary>GS1 DataBar Expanded Stacked</summary>
		/// <remarks>int:int:262</remarks>
        public const int MKB_TYPE_RSS_EXPANDED_STACKED = 262;
		///<summary>Aztec</summary>
		/// <remarks>int:int:263</remarks>
        public const int MKB_TYPE_AZTEC = 263;
		///<summary>DataMatrix</summary>
		/// <remarks>int:int:264</remarks>
        public const int MKB_TYPE_DATAMATRIX = 264;

		///<summary>HRI None</summary>
		/// <remarks>Not Print</remarks>
		public const int MKB_HRI_NONE = 0;
		///<summary>HRI Print Header</summary>
		/// <remarks>int:int:1>Header</remarks>
		public const int MKB_HRI_HEADER = 1;
		///<summary>HRI Print Footer</summary>
		/// <remarks>int:int:2>Footer</remarks>
		public const int MKB_HRI_FOOTER = 2;
		///<summary>HRI Print Header and Footer</summary>
		/// <remarks>int:int:3>Both sides</remarks>
		public const int MKB_HRI_BOTH = 3;

		///<summary>composite message mode</summary>
		/// <remarks>int:int:0</remarks>
		public const int MKB_COMPOSITE_NONE = 0;
		///<summary>composite message mode</summary>
		/// <remarks>int:int:1</remarks>
		public const int MKB_COMPOSITE_EANUCC_CC_A = 1;
		///<summary>composite message mode</summary>
		/// <remarks>int:int:2</remarks>
		public const int MKB_COMPOSITE_EANUCC_CC_B = 2;
		///<summary>composite message mode</summary>
		/// <remarks>int:int:3</remarks>
		public const int MKB_COMPOSITE_EANUCC_CC_C = 3;
		///<summary>composite message mode</summary>
		/// <remarks>int:int:4</remarks>
		public const int MKB_COMPOSITE_EANUCC_CC_AUTO = 4;

		///<summary>MKB_ROTATE_NORMAL</summary>
		/// <remarks>int:int:0</remarks>
		public const int MKB_ROTATE_NORMAL = 0;
    ///<summary>90 degree rotation</summary>
    /// <remarks>int:int:1</remarks>
    public const int MKB_ROTATE_90 = 1;
    ///<summary>180 degree rotation</summary>
    /// <remarks>int:int:2</remarks>
    public const int MKB_ROTATE_180 = 2;
    ///<summary>270 degree rotation</summary>
    /// <remarks>int:int:3</remarks>
    public const int MKB_ROTATE_270 = 3;

    ///<summary>Full range mode</summary>
    /// <remarks>int:int:0</remarks>
    public const int MKB_AZTEC_FULLRANGE_MODE = 0;
    ///<summary>Compact range mode</summary>
    /// <remarks>int:int:1</remarks>
    public const int MKB_AZTEC_COMPACT_MODE = 1;

    ///<summary>Error correction level is a default value of size level</summary>
    /// <remarks>int:int:0</remarks>
    public const int MKB_AZTEC_ERRORLEVEL_DEFAULT = 0;

    ///<summary>Set the number of layers to the minimum value by the input data to automatically set</summary>
    /// <remarks>int:int:0</remarks>
    public const int MKB_AZTEC_LAYER_AUTO = 0;
  }
}
