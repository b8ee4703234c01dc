using System;
using System.Text;
using System.IO;
using Microsoft.Win32;
using System.Collections;
using jp.co.mivolix.uposcommon.util;

using opos;
using opos.process;

namespace jp.co.mivolix.uposcommon.util
{
    /// <summary>
    /// This class has byte array data and can convert its into String
    /// It is a class which is easy to handle data.
    /// Please use class in common in each Class in opos.
    /// </summary>
    public class ByteArray
    {
        //Code system is vocadurally represented, and make it familiar with the code number.
        public const int CODE437 = 0; // 437
        public const int CODE850 = 1; // 850
        public const int CODE858 = 2; // 858
        public const int CODE860 = 3; // 860
        public const int CODE863 = 4; // 863
        public const int CODE865 = 5; // 865
        public const int CODE932 = 6; // 932
        public const int CODE936 = 7; // 936
        public const int CODE950 = 8; // 950
        public const int CODE852 = 9; // 852
        public const int CODE866 = 10; // 866

        public const int CODE1252 = 11; // 1252
        public const int CODE999 = 11; // 999
        
        //If you make the data which is not converted to neither character code,
        //please use the constant number below.
        public const int CODE_BLANK255 = 12;
        public const int CODE_BLANK254 = 13;
        public const int CODE_GB18030 = 14; // GB18030

        //Code system of Object ByteArray by this member variable are treated.
        protected int m_iCodePage;
        /// <summary>
        /// Entries are indexed by the CODE constants above, so order must match them. Entries 12
        /// and 13 are never passed to an encoding, because the blank code pages bypass encoding.
        /// Entries 1 to 14 can be replaced from the settings file.
        /// </summary>
        private static string[] m_astrCodePageString = {
                                                           "IBM437",
                                                           "ibm850",
                                                           "IBM00858",
                                                           "IBM860",
                                                           "IBM863",
                                                           "IBM865",
                                                           "SJIS",
                                                           "gb2312",
                                                           "big5",
                                                           "ibm852",
                                                           "cp866",
                                                           "Windows-1252",
                                                           "",
                                                           "",
                                                           "GB18030"
                                                       };
        /// <summary>
        /// Runs once per process before first use. Overrides are read only here, so edits to the
        /// settings file take effect only after a restart.
        /// </summary>
        static ByteArray()
        {
            RegistryKey registryKey = null;
            String strFileName = "";
            bool bFileExists = false;

            try
            {
                string strSubKey = "\\ControlAssemblies";
                // On a 64-bit OS the key is looked up under the 32-bit registry view path.
                if (ProcessBitness.Is64BitOperatingSystem())
                {
                    registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\POSfor.NET" + strSubKey, false);
                }
                else
                {
                    registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\POSfor.NET" + strSubKey, false);
                }

                if (registryKey != null)
                {
                    // Any failure here, such as a missing key, value or file, is swallowed and
                    // leaves the built-in encoding names in use.
                    strFileName = (string)registryKey.GetValue("EPSONSOs", "");
                    strFileName = Path.Combine(strFileName, "CodePageInfo.property");
                    if (System.IO.File.Exists(strFileName))
                    {
                        bFileExists = true;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The key is closed before the file is read, so the registry handle is held only
                // while the path is built.
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }

            // The file is read outside the try block. ReadEncodeInfo catches its own errors.
            if (bFileExists)
            {
                ReadEncodeInfo(strFileName);
            }
        }

        #region constructor

        /// <summary>
        /// This class's constructor.
        ///
        /// </summary>
        public ByteArray()
        {
        }

        /// <summary>
        /// This class's constructor.
        ///
        /// </summary>
        public ByteArray(byte byData)
            : this()
        {
            // The code page is still index 0 here, so text passed to the char and string
            // constructors is always encoded with the CODE437 entry.
            Append(byData);
        }

        /// <summary>
        /// This class's constructor.
        ///
        /// </summary>
        public ByteArray(byte[] abyData)
            : this()
        {
            Append(abyData);
        }

        /// <summary>       
		/// This class's constructor.
        ///
        /// </summary>
        public ByteArray(int iData)
            : this()
        {
            Append(iData);
        }

        /// <summary>
        /// This class's constructor.
        /// </summary>
        public ByteArray(char cData)
            : this()
        {
            Append(cData);
        }

        /// <summary>
        /// This class's constructor.
        /// </summary>
        public ByteArray(string strData)
            : this()
        {
            Append(strData);
        }
        #endregion

        #region Member method

        /// <summary>
        /// This method returns CodePage
        /// </summary>
        /// <summary>
        /// CodePageを返す。
        /// </summary>
        public virtual int GetCodePage()
        {
            return m_iCodePage;
        }

        /// <summary>
        /// This method sets CodePage
        /// </summary>
        /// <summary>
        /// CodePageを設定する
        /// </summary>
        public virtual void SetCodePage(int iCodepage)
        {
            // Takes a table index, not a code page number; use GetCodePageIndex to convert. Only
            // later text conversions change, and bytes already stored keep their old encoding.
            m_iCodePage = iCodepage;
        }

        /// <summary>
        /// This method returns byte array to be set into object
        /// </summary>
        ///
        /// <returns>be set into object byte array </returns>
        /// <summary>
        /// Objectにセットされたbyte配列を返す。 
        /// </summary>
        ///
        /// <returns>Objectにセットされたbyte配列を返す。</returns>
        public virtual byte[] GetBytes()
        {
            return m_baosByteArray.ToArray();
        }

        /// <summary>
        /// Static function to return the encoding name for a code page index.
		/// </summary>
        public static string GetCodePageString(int iIndex)
        {
            return m_astrCodePageString[iIndex];
        }

        /// <summary>
        /// Maps a printer code page number to a table index. Unlisted numbers give -1, which
        /// GetCodePageString rejects with an index exception. 999 and 1252 both map to index 11.
        /// </summary>
        public static int GetCodePageIndex(int iCodePageNumber)
        {
            int iReturnCode = -1;

            switch (iCodePageNumber)
            {
                case 254:
                    iReturnCode = CODE_BLANK254;
                    break;
                case 255:
                    iReturnCode = CODE_BLANK255;
                    break;
                case 437:
                    iReturnCode = CODE437;
                    break;
                case 850:
                    iReturnCode = CODE850;
                    break;
                case 852:
                    iReturnCode = CODE852;
                    break;
                case 858:
                    iReturnCode = CODE858;
                    break;
                case 860:
                    iReturnCode = CODE860;
                    break;
                case 863:
                    iReturnCode = CODE863;
                    break;
                case 865:
                    iReturnCode = CODE865;
                    break;
                case 866:
                    iReturnCode = CODE866;
                    break;
				case 932:
                    iReturnCode = CODE932;
                    break;
                case 936:
                    iReturnCode = CODE936;
                    break;
                case 950:
                    iReturnCode = CODE950;
                    break;
                case 999:
                    iReturnCode = CODE999;
                    break;
                case 1252:
                    iReturnCode = CODE1252;
                    break;
                case 18030:
                    iReturnCode = CODE_GB18030;
                    break;
            }
            return iReturnCode;
        }

        /// <summary>
        /// Each line has the form "number=name", for example "936 = GB18030", which sets index 7 to
        /// that name. The change goes into the shared static table and affects every instance.
        /// </summary>
        protected static void ReadEncodeInfo(String strFileName)
        {
            StreamReader reader = null;
            ArrayList strFileLines = new ArrayList();

            try
            {
                String strLine = "";
                reader = new StreamReader(strFileName);

                // All lines are read before any is applied. A read error therefore aborts before
                // any override is made.
                do
                {
                    strLine = reader.ReadLine();
                    if (strLine != null)
                    {
                        strFileLines.Add(strLine);
                    }
                } while (strLine != null);

                //Analyzing information written in the file
                int iCodePageIndex  = 0;
                int iCpNumber       = 0;
                string strEncodeString = "";
                string[] strLines   = null;
                for (int i = 0; i < strFileLines.Count; i++)
                {
                    strLine = (string)(strFileLines[i]);
                    strLines = strLine.Split("=".ToCharArray());
                    // Lines without exactly one '=' are skipped, including names that contain '='.
                    if (strLines.Length == 2)
                    {
                        try
                        {
                            // A number that is not an integer skips the line. Surrounding spaces
                            // are trimmed from both sides.
                            iCpNumber = Convert.ToInt32(strLines[0].Trim());
                            strEncodeString = strLines[1].Trim();
                        }
                        catch
                        {
                            continue;
                        }

                        iCodePageIndex = GetCodePageIndex(iCpNumber);
                        // Index 0 (437) and unknown numbers (-1) are never overridden. Because 999
                        // and 1252 share index 11, the later of the two lines in the file wins.
                        if (iCodePageIndex >= 1)
                        {
                            m_astrCodePageString[iCodePageIndex] = strEncodeString;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return;
        }

        /// <summary>
        /// The method to return number of byte array.
        /// </summary>
        ///
        /// <returns>number of byte array</returns>
        /// <summary>
        /// バイトの配列の数を返す
        /// </summary>
        ///
        /// <returns>バイトの配列の数</returns>
        public virtual int Length()
        {
            // MemoryStream.Length is a long. The cast assumes the buffer stays below int.MaxValue
            // bytes.
            return (int)(m_baosByteArray.Length);
        }

        /// <summary>
        /// This method adds byte array to be set into object and byte.
        /// </summary>
        ///
        /// <param name="byData">param byData is byte type</param>
        /// <summary>
        /// Objectにセットされたbyte配列とbyteを足す。
        /// </summary>
        ///
        /// <param name="byData">paramのbyDataはbyte型</param>
        public virtual void Append(byte byData)
        {
            byte[] abyTemporaryData = new byte[1];
            abyTemporaryData[0] = byData;
            m_baosByteArray.Write(abyTemporaryData, 0, abyTemporaryData.Length);
        }

        /// <summary>
        /// This method adds byte array to be set into object
        /// </summary>
        ///
        /// <param name="byData">param byData is byte type array</param>
        ///
        /// <summary>
        /// Objectにセットされたbyte配列にbyte配列を足す。
        /// </summary>
        ///
        /// <param name="byData">paramのbyDataはbyte型配列</param>
        public virtual void Append(byte[] abyData)
        {
            // A null array makes Write throw and leaves the buffer unchanged.
            m_baosByteArray.Write(abyData, 0, abyData.Length);
        }

        /// <summary>
        /// This method adds data to be set into object
        /// </summary>
        ///
        /// <param name="iData">param iData is int type</param>
        ///
        /// <summary>
        /// Objectにセットされたbyte配列とint型の足す。 
        /// </summary>
        ///
        /// <param name="iData">paramのiDataはint型</param>
        public virtual void Append(int iData)
        {
            // Values above 255 are dropped without error. Negative values pass this check.
            if (iData > 255)
            {
                return;
            }
            byte byTemporaryData = (byte)iData;
            Append(byTemporaryData);
        }

        /// <summary>
        /// This method adds char type data to be set into object.
        /// </summary>
        ///
        /// <param name="cData">param cData is char type</param>
        ///
        /// <summary>
        /// Objectにセットされたbyte配列にchar型の足す。
        /// </summary>
        ///
        /// <param name="cData">paramのcDataはchar型</param>
        public virtual void Append(char cData)
        {
            string strTemporaryData = new string(cData, 1);
            // The char is encoded with the current code page, so one char can add several bytes.
            Append(ConvertStringToByteArray(strTemporaryData));
        }

        /// <summary>
        /// This method adds String type data to be set into object.
        /// </summary>
        /// <param name="strData">param strData is String type</param>
        ///
        /// <summary>
        /// Objectにセットされたbyte配列にString型の足す。
        /// </summary>
        /// <param name="strData">paramのstrDataはString型</param>
        public virtual void Append(string strData)
        {
            Append(ConvertStringToByteArray(strData));
        }

        /// <summary>
        /// This method inserts byte array to be set into object and byte.
        /// </summary>
        ///
        /// <param name="iOffset">param iOffset is int type</param>
        /// <param name="byData">param byData is byte type</param>
        ///
        /// <summary>
        /// Objectにセットされたbyte配列にbyteを挿入する。
        /// </summary>
        ///
        /// <param name="iOffset">paramのiOffsetはint型</param>
        /// <param name="byData">paramのbyDataはbyte型</param>
        public virtual void Insert(int iOffset, byte byData)
        {
            // The buffer is only replaced after all writes succeed. An iOffset outside 0..Length
            // makes Write throw and leaves the contents unchanged. Offset 0 prepends and offset
            // Length appends.
            byte[] abyTemporaryData = new byte[m_baosByteArray.Length];
            abyTemporaryData = m_baosByteArray.ToArray();

            MemoryStream memoryStreamTemporary = new MemoryStream();

            memoryStreamTemporary.Write(abyTemporaryData, 0, iOffset);

            byte[] abyTemporaryData2 = new byte[1];
            abyTemporaryData2[0] = byData;
            memoryStreamTemporary.Write(abyTemporaryData2, 0, abyTemporaryData2.Length);

            memoryStreamTemporary.Write(abyTemporaryData, iOffset, abyTemporaryData.Length - iOffset);

            m_baosByteArray = null;
            m_baosByteArray = memoryStreamTemporary;
        }

        /// <summary>
        /// This method inserts byte array to be set into object and byte array.
        /// </summary>
        ///
        /// <param name="iOffset">param iOffset is int type</param>
        /// <param name="byData">param byData is byte type array</param>
        ///
        /// <summary>
        /// Objectにセットされたbyte配列にbyte配列を挿入する。
        /// </summary>
        ///
        /// <param name="iOffset">paramのiOffsetはint型</param>
        /// <param name="byData">paramのbyDataはbyte型配列</param>
        public virtual void Insert(int iOffset, byte[] abyData)
        {
            // Same rules as the single-byte Insert: 0 <= iOffset <= Length. Every insert copies
            // the whole buffer.
            byte[] abyTemporaryData = new byte[m_baosByteArray.Length];
            abyTemporaryData = m_baosByteArray.ToArray();

            MemoryStream memoryStreamTemporary = new MemoryStream();

            memoryStreamTemporary.Write(abyTemporaryData, 0, iOffset);

            memoryStreamTemporary.Write(abyData, 0, abyData.Length);

            memoryStreamTemporary.Write(abyTemporaryData, iOffset, abyTemporaryData.Length - iOffset);

            m_baosByteArray = null;
            m_baosByteArray = memoryStreamTemporary;
        }

        public virtual void Insert(int iOffset, int iData)
        {
            if (iData > 255)
            {
                return;
            }
            byte byTemporaryData = (byte)iData;
            Insert(iOffset, byTemporaryData);
        }

        /// <summary>
        /// This method inserts byte array to be set into object and char type data.
        /// </summary>
        ///
        /// <param name="iOffset">param iOffset is int type</param>
        /// <param name="cData">param cData is char type</param>
        ///
        /// <summary>
        /// Objectにセットされたbyte配列にchar型を挿入する。
        /// </summary>
        ///
        /// <param name="iOffset">paramのiOffsetはint型</param>
        /// <param name="cData">paramのcDataはchar型</param>
        public virtual void Insert(int iOffset, char cData)
        {
            string strTemporaryData = new string(cData, 1);
            Insert(iOffset, ConvertStringToByteArray(strTemporaryData));
        }

        /// <summary>
        /// This method inserts byte array to be set into object and String type data.
        /// </summary>
        ///
        /// <param name="iOffset">param iOffset is int type</param>
        /// <param name="strData">param strData is String type</param>
        ///
        /// <summary>
        /// Objectにセットされたbyte配列にString型を挿入する。
        /// </summary>
        ///
        /// <param name="iOffset">paramのiOffsetはint型</param>
        /// <param name="strData">paramのstrDataはString型</param>
        public virtual void Insert(int iOffset, string strData)
        {
            Insert(iOffset, ConvertStringToByteArray(strData));
        }

        /// <summary>
        /// This method sets data in byte array set into object.
        /// </summary>
        ///
        /// <param name="iOffset">param iOffset is int type</param>
        /// <param name="byData">param byData is byte type </param>
        ///
        /// <summary>
        /// Objectにセットされたbyte配列のデータをセットする。
        /// </summary>
        ///
        /// <param name="iOffset">paramのiOffsetはint型</param>
        /// <param name="byData">paramのbyDataはbyte型</param>
        public virtual void SetAt(int iOffset, byte byData)
        {
            // iOffset must be below Length, otherwise an index exception is thrown before the
            // buffer is replaced.
            byte[] abyTemporaryData = new byte[m_baosByteArray.Length];
            abyTemporaryData = m_baosByteArray.ToArray();

            abyTemporaryData[iOffset] = byData;

            MemoryStream memoryStreamTemporary = new MemoryStream();

            memoryStreamTemporary.Write(abyTemporaryData, 0, abyTemporaryData.Length);

            m_baosByteArray = null;
            m_baosByteArray = memoryStreamTemporary;
        }

        /// <summary>
        /// This method sets data into byte array set into constructor.
        /// </summary>
        ///
        /// <param name="iOffset">param iOffset is int type</param>
        /// <param name="iData">param iData is int type</param>
        /// <summary>
        /// Objectにセットされたbyte配列の指定位置にデータをセットする。
        /// </summary>
        ///
        /// <param name="iOffset">paramのiOffsetはint型</param>
        /// <param name="iData">paramのiDataはint型</param>
        public virtual void SetAt(int iOffset, int iData)
        {
            if (iData > 255)
            {
                return;
            }
            byte byTemporaryData = (byte)iData;
            SetAt(iOffset, byTemporaryData);
        }

        public virtual byte ByteAt(int iIndex)
        {
            // ToArray copies the whole buffer on each call, so reading every byte this way costs
            // time proportional to the square of the length.
            byte[] abyTemporaryData = new byte[m_baosByteArray.Length];
            abyTemporaryData = m_baosByteArray.ToArray();
            return abyTemporaryData[iIndex];
        }

        /// <summary>
        /// This method converts String type data into a byte array using the current code page.
        /// </summary>
        private byte[] ConvertStringToByteArray(string strData)
        {
            byte[] byData = new byte[0];

            if (m_iCodePage == CODE_BLANK254 || m_iCodePage == CODE_BLANK255)
            {
                char[] c = strData.ToCharArray();
                byData = new byte[c.Length];

                for (int i = 0; i < byData.Length; i++)
                {
                    byData[i] = (byte)c[i];
                }
            }
            else
            {
                MemoryStream memoryStreamTemporary = new MemoryStream();

                char[] acTmp = strData.ToCharArray();
                byte[] abyTemporaryData = null;
                Encoding code = null;
                try
                {
                    // An unknown name, or a code page index outside the table, falls back to the
                    // system default encoding instead of throwing.
                    code = Encoding.GetEncoding(m_astrCodePageString[m_iCodePage]);
                }
                catch (Exception e)
                {
                    code = Encoding.Default;
                }

                for (int j = 0; j < acTmp.Length; j++)
                {
                    // Each char is encoded on its own, so an encoding that emits escape sequences
                    // repeats them for every character.
                    abyTemporaryData = code.GetBytes(acTmp, j, 1);

                    // When a single char's bytes start with ESC and span at least 6 bytes, the
                    // first and last 3 bytes are treated as escape sequences and dropped. For
                    // example, 8 bytes yield the 2 bytes at offsets 3 and 4.
                    if (abyTemporaryData[0] == 27 && abyTemporaryData.Length >= 6)
                    {
                        memoryStreamTemporary.Write(abyTemporaryData, 3, abyTemporaryData.Length - 6);
                    } 
                    else {
                        memoryStreamTemporary.Write(abyTemporaryData, 0, abyTemporaryData.Length);
                    }
                }
                byData = memoryStreamTemporary.ToArray();
            }
            return byData;
        }

        public static bool MivolixCodePageString(string strEncodingName)
        {
            if (strEncodingName.Length < 5)
            {
                return false;
            }

            if ("Mivolix".Equals(strEncodingName.Substring(0, 5)))
            {
                return true;
            }

            return false;
        }
        #endregion Member method

        #region Member variable

        //Create the byte array object.
        protected MemoryStream m_baosByteArray = new MemoryStream();
        #endregion Member variable
    }
}
