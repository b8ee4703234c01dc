/*
 * Accumulates bytes in a MemoryStream and turns text into bytes with an encoding picked by a
 * code-page index. The CODE constants are indexes into a static table of encoding names.
 * GetCodePageIndex maps a CharacterSetIndexes value to such an index, and GetCodePageString reads
 * the name back. The static constructor may overwrite table entries from a CodePageInfo.property
 * file found through the registry, and every instance and AnalyzeTextData see that change. Insert
 * and SetAt rebuild the stream rather than edit it in place, which leaves its position at the end
 * so later appends still add to the tail.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Collections;
using System.Text;

namespace jp.co.mivolix.upos.d30.disp.util
{
    public class ByteArray
    {
        #region Fields

        /// <summary>
        /// Index into m_astrCodePageString (one of the CODE constants, not a code-page number) used
        /// when strings and chars are converted; it starts at 0, which is CODE437.
        /// </summary>
        protected int m_iCodePage;
        /// <summary>
        /// Holds every byte appended so far; each Append writes at the stream's current position,
        /// which stays at the end because nothing in this class seeks it.
        /// </summary>
        protected MemoryStream m_baosByteArray = new MemoryStream();


        /// <summary>
        /// CodePage
        /// </summary>
        public const int CODE437 = 0;
        public const int CODE850 = 1;
        public const int CODE858 = 2;
        public const int CODE860 = 3;
        public const int CODE863 = 4;
        public const int CODE865 = 5;
        public const int CODE932 = 6;
        public const int CODE936 = 7;
        public const int CODE950 = 8;
        public const int CODE852 = 9;
        public const int CODE866 = 10;
        public const int CODE1252 = 11;
        /// <summary>
        /// CODE999 shares index 11 with CODE1252, so both character sets encode with the same table
        /// entry, and a file override for either one changes both.
        /// </summary>
        public const int CODE999 = 11;
        /// <summary>
        /// Indexes 12 and 13 have empty names in the table; ConvertStringToByteArray does not look
        /// them up and takes each character's low byte instead.
        /// </summary>
        public const int CODE_BLANK255 = 12;
        public const int CODE_BLANK254 = 13;
        public const int CODE_GB18030 = 14;
        public const int CODE150 = 15;
        public const int CODE151 = 16;
        public const int CODE152 = 17;
        public const int CODE737 = 18;
        public const int CODE775 = 19;
        public const int CODE855 = 20;
        public const int CODE857 = 21;
        public const int CODE861 = 22;
        public const int CODE862 = 23;
        public const int CODE869 = 24;
        public const int CODE1250 = 25;
        public const int CODE1251 = 26;
        public const int CODE1253 = 27;
        public const int CODE1254 = 28;
        public const int CODE1255 = 29;
        public const int CODE1257 = 30;

        /// <summary>
        /// CodePage String
        /// </summary>
        private static string[] m_astrCodePageString = {
			"IBM437",		// CodePage 437
			"ibm850",		// CodePage 850
			"IBM00858",		// CodePage 858
			"IBM860",		// CodePage 860
			"IBM863",		// CodePage 863
			"IBM865",		// CodePage 865
			"SJIS",			// CodePage 932
			"gb2312",		// CodePage 936
			"big5",			// CodePage 950
			"ibm852",		// CodePage 852
			"cp866",		// CodePage 866
			"Windows-1252",	// CodePage 1252
			"",				// CodePage 255
			"",				// CodePage 254
			"GB18030",		// GB18030
			"iso-8859-7",	// CodePage 150
			"iso-8859-2",	// CodePage 151
			"iso-8859-15",	// CodePage 152
			"ibm737",		// CodePage 737
			"ibm775",		// CodePage 775
			"IBM855",       // CodePage 855
			"ibm857",       // CodePage 857
			"ibm861",       // CodePage 861
			"DOS-862",      // CodePage 862
			"ibm869",       // CodePage 869
			"windows-1250", // CodePage 1250
			"windows-1251", // CodePage 1251
			"windows-1253", // CodePage 1253
			"windows-1254", // CodePage 1254
			"windows-1255", // CodePage 1255
			"windows-1257", // CodePage 1257
		};

        #endregion

        #region Constructors

        public ByteArray()
        {
        }

        public ByteArray(byte byData) : this()
        {
            this.Append(byData);
        }
        public ByteArray(byte[] abyData) : this()
        {
            this.Append(abyData);
        }
        /// <summary>
        /// Goes through Append(int), so a value above 0xFF leaves the new array empty.
        /// </summary>
        public ByteArray(int iData) : this()
        {
            this.Append(iData);
        }
        public ByteArray(char cData) : this()
        {
            this.Append(cData);
        }
        /// <summary>
        /// The string is encoded with CODE437 because m_iCodePage is still 0 during construction;
        /// for another encoding, create the instance empty, call SetCodePage, then Append.
        /// </summary>
        public ByteArray(String strData) : this()
        {
            this.Append(strData);
        }

        #endregion

        #region FieldOerations
        public virtual int GetCodePage()
        {
            return m_iCodePage;
        }

        /// <summary>
        /// Affects only later string and char conversions; bytes already appended are not
        /// re-encoded. There is no range check here, and an index outside the table makes
        /// ConvertStringToByteArray use Encoding.Default.
        /// </summary>
        public virtual void SetCodePage(int iCodepage)
        {
            this.m_iCodePage = iCodepage;
        }

        /// <summary>
        /// MemoryStream.ToArray returns a new array, so changing the result leaves this instance's
        /// content as it was.
        /// </summary>
        public virtual byte[] GetBytes()
        {
            return m_baosByteArray.ToArray();
        }

        /// <summary>
        /// An index outside the table, such as the -1 GetCodePageIndex gives for an unmapped set,
        /// raises IndexOutOfRangeException, which is caught and turned into an empty name.
        /// </summary>
        public static String GetCodePageString(int iIndex)
        {
            try
            {
                return m_astrCodePageString[iIndex];
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Maps a CharacterSetIndexes value to a table index; a value with no case, for example
        /// Cp949, leaves the result at -1.
        /// </summary>
        public static int GetCodePageIndex(int iCodePageNumber)
        {
            int iCodePageIndex = -1;

            switch (iCodePageNumber)
            {
                case CharacterSetIndexes.Cp150:
                    iCodePageIndex = CODE150;		// CodePage 150
                    break;

                case CharacterSetIndexes.Cp151:
                    iCodePageIndex = CODE151;		// CodePage 151
                    break;

                case CharacterSetIndexes.Cp152:
                    iCodePageIndex = CODE152;		// CodePage 152
                    break;

                case CharacterSetIndexes.Cp254:
                    iCodePageIndex = CODE_BLANK254;
                    break;

                case CharacterSetIndexes.Cp255:
                    iCodePageIndex = CODE_BLANK255;
                    break;

                case CharacterSetIndexes.Cp437:
                    iCodePageIndex = CODE437;
                    break;

                case CharacterSetIndexes.Cp737:
                    iCodePageIndex = CODE737;
                    break;

                case CharacterSetIndexes.Cp775:
                    iCodePageIndex = CODE775;
                    break;

                case CharacterSetIndexes.Cp850:
                    iCodePageIndex = CODE850;
                    break;

                case CharacterSetIndexes.Cp852:
                    iCodePageIndex = CODE852;
                    break;

                case CharacterSetIndexes.Cp855:
                    iCodePageIndex = CODE855;
                    break;

                case CharacterSetIndexes.Cp857:
                    iCodePageIndex = CODE857;
                    break;

                case CharacterSetIndexes.Cp858:
                    iCodePageIndex = CODE858;
                    break;

                case CharacterSetIndexes.Cp860:
                    iCodePageIndex = CODE860;
                    break;

                case CharacterSetIndexes.Cp861:
                    iCodePageIndex = CODE861;
                    break;

                case CharacterSetIndexes.Cp862:
                    iCodePageIndex = CODE862;
                    break;

                case CharacterSetIndexes.Cp863:
                    iCodePageIndex = CODE863;
                    break;

                case CharacterSetIndexes.Cp865:
                    iCodePageIndex = CODE865;
                    break;

                case CharacterSetIndexes.Cp866:
                    iCodePageIndex = CODE866;
                    break;

                case CharacterSetIndexes.Cp869:
                    iCodePageIndex = CODE869;
                    break;

                case CharacterSetIndexes.Cp932:
                    iCodePageIndex = CODE932;
                    break;

                case CharacterSetIndexes.Cp936:
                    iCodePageIndex = CODE936;
                    break;

                case CharacterSetIndexes.Cp950:
                    iCodePageIndex = CODE950;
                    break;

                case CharacterSetIndexes.Cp999:
                    iCodePageIndex = CODE999;
                    break;

                case CharacterSetIndexes.Cp1252:
                    iCodePageIndex = CODE1252;
                    break;

                case CharacterSetIndexes.Cp18030:
                    iCodePageIndex = CODE_GB18030;
                    break;

                case CharacterSetIndexes.Cp1250:
                    iCodePageIndex = CODE1250;		// CodePage 1250
                    break;

                case CharacterSetIndexes.Cp1251:
                    iCodePageIndex = CODE1251;		// CodePage 1251
                    break;

                case CharacterSetIndexes.Cp1253:
                    iCodePageIndex = CODE1253;		// CodePage 1253
                    break;

                case CharacterSetIndexes.Cp1254:
                    iCodePageIndex = CODE1254;		// CodePage 1254
                    break;

                case CharacterSetIndexes.Cp1255:
                    iCodePageIndex = CODE1255;		// CodePage 1255
                    break;

                case CharacterSetIndexes.Cp1257:
                    iCodePageIndex = CODE1257;		// CodePage 1257
                    break;
            }
            return iCodePageIndex;
        }

        #endregion

        #region Static constructor

        /// <summary>
        /// static functions.
        /// Reads the encoding information from CodePageInfo.property which is created by the installer
        /// [from the registry] 
        /// </summary>
        static ByteArray()
        {
            //Read CodePageInfo.property
            RegistryKey keyRegistry = null;
            // Static field initializers run before this body, so the built-in names are already in
            // the table when file entries overwrite them; this runs once, before the class is
            // first used.
            String strPropertyFile = "";
            bool bExist = false;


            try
            {
                String strKeyPath = "\\ControlAssemblies";
                // On a 64-bit OS the key is opened under Wow6432Node, where the 32-bit registry
                // view keeps its entries.
                if (opos.process.ProcessBitness.Is64BitOperatingSystem())
                {
                    keyRegistry = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\POSfor.NET" + strKeyPath, false);
                }
                else
                {
                    keyRegistry = Registry.LocalMachine.OpenSubKey("SOFTWARE\\POSfor.NET" + strKeyPath, false);
                }

                if (keyRegistry != null)
                {
                    // The value is taken as a folder holding CodePageInfo.property; the file is
                    // parsed only if it exists at the combined path.
                    strPropertyFile = (String)keyRegistry.GetValue("EPSONSOs", "");
                    strPropertyFile = Path.Combine(strPropertyFile, "CodePageInfo.property");

                    if (File.Exists(strPropertyFile))
                    {
                        bExist = true;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The key is closed whether or not the lookup threw; bExist is set last in the
                // try, so any registry or file-check error leaves it false and the built-in table
                // unchanged.
                if (keyRegistry != null)
                {
                    keyRegistry.Close();
                }
            }

            if (bExist)
            {
                ReadEncodeInfo(strPropertyFile);
            }
        }

        /// <summary>
        /// Reads the whole file into a list, then parses each line as number=name. For a line such
        /// as ' 858 = IBM00858 ', the trimmed parts are 858 and 'IBM00858'; if 858 equals a
        /// CharacterSetIndexes constant handled by GetCodePageIndex, that name replaces the entry
        /// at the mapped index.
        /// </summary>
        protected static void ReadEncodeInfo(String strFileName)
        {
            StreamReader stReader = null;
            ArrayList arrayList = new System.Collections.ArrayList();

            try
            {
                String strLine = "";
                stReader = new StreamReader(strFileName);

                do
                {
                    strLine = stReader.ReadLine();
                    if (strLine != null)
                        arrayList.Add(strLine);
                } while (strLine != null);

                int iCodepageIndex = 0;
                int iCodepage = 0;
                String strEncodingName = "";
                String[] astrEncodeInfo = null;

                for (int i = 0; i < arrayList.Count; i++)
                {
                    strLine = (String)arrayList[i];

                    // Create element array of "=" [division] and acquires it
                    astrEncodeInfo = strLine.Split("=".ToCharArray());

                    // Array that is not a length of 2 is ignored
                    if (astrEncodeInfo.Length != 2)
                    {
                        // A name that itself contains '=' also lands here, because Split then
                        // yields three or more parts.
                        continue;
                    }

                    // When the CodePage corresponding to the CodePage list does not exist, Exception is generated and ignored
                    try
                    {
                        // Spaces around both the number and the name are trimmed before use.
                        iCodepage = Convert.ToInt32(astrEncodeInfo[0].Trim());
                        strEncodingName = astrEncodeInfo[1].Trim();
                    }
                    catch
                    {
                        continue;
                    }

                    // Acquisition of the pcCodePageIndex corresponding to CodePage
                    iCodepageIndex = GetCodePageIndex(iCodepage);

                    // Index of the corresponding CodePage is set to CodePageString
                    if (iCodepageIndex >= 1)
                    {
                        // Index 0 (CODE437) cannot be overridden because the test needs 1 or more,
                        // and the -1 of an unmapped number is skipped; a later line for the same
                        // index replaces an earlier one.
                        m_astrCodePageString[iCodepageIndex] = strEncodingName;
                    }

                }
            }
            catch
            {
            }
            finally
            {
                // A failure while opening or reading the file happens before the parse loop, so
                // the table keeps its built-in names; the reader is closed in every case.
                if (stReader != null)
                {
                    stReader.Close();
                }
            }
        }

        #endregion

        #region ArrayOerations


        /// <summary>
        /// Returns the length of the byte array.
        /// </summary>
        /// <returns>Integer</returns>
        public virtual int Length()
        {
            return (int)m_baosByteArray.Length;
        }

        /// <summary>
        /// Adds 1 byte.
        /// </summary>
        /// <param name="byData">Byte</param>
        public virtual void Append(byte byData)
        {
            byte[] data = new byte[] { byData };
            m_baosByteArray.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Adds the byte array.
        /// </summary>
        /// <param name="abyData">Array of bytes</param>
        public virtual void Append(byte[] abyData)
        {
            // An empty array appends nothing; a null array makes Write throw
            // ArgumentNullException.
            m_baosByteArray.Write(abyData, 0, abyData.Length);
        }

        /// <summary>
        /// Adds 1 byte of data.
        /// </summary>
        /// <param name="iData">Integer</param>
        public virtual void Append(int iData)
        {
            // Values above 0xFF are dropped without error; the cast keeps the low 8 bits, so a
            // negative value such as -1 is written as 0xFF.
            if (iData > 0xFF)
                return;

            byte byData = (byte)iData;
            this.Append(byData);
        }

        /// <summary>
        /// Adds the character string.
        /// </summary>
        /// <param name="cData">Character type</param>
        public virtual void Append(char cData)
        {
            char[] data = { cData };
            String strData = new String(data);
            // The char is converted through the current code page, so one char can add more than
            // one byte; a double-byte character under SJIS adds two.
            this.Append(ConvertStringToByteArray(strData));
        }

        /// <summary>
        /// Adds the character string.
        /// </summary>
        /// <param name="strData">String type</param>
        public virtual void Append(String strData)
        {
            this.Append(ConvertStringToByteArray(strData));
        }


        /// <summary>
        /// Add 1byte byte array from offset to backward.
        /// </summary>
        /// <param name="iOffset">Integer</param>
        /// <param name="byData">Byte</param>
        public virtual void Insert(int iOffset, byte byData)
        {
            // Rebuilds the content as prefix, new byte, remainder: inserting X at offset 1 into A
            // B C gives A X B C. iOffset must lie from 0 to Length or MemoryStream.Write throws;
            // the new stream ends positioned at its end, so later Append calls still add to the
            // tail.
            byte[] data = new byte[m_baosByteArray.Length];
            data = m_baosByteArray.ToArray();
            MemoryStream objBaos = new MemoryStream();
            objBaos.Write(data, 0, iOffset);
            byte[] adata = new byte[] { byData };
            objBaos.Write(adata, 0, adata.Length);
            objBaos.Write(data, iOffset, data.Length - iOffset);
            m_baosByteArray = null;
            m_baosByteArray = objBaos;
        }

        /// <summary>
        /// Adds Byte sequence from offset to backward.
        /// </summary>
        /// <param name="iOffset">Integer</param>
        /// <param name="abyData">Array of bytes</param>
        public virtual void Insert(int iOffset, byte[] abyData)
        {
            // Same rebuild as the single-byte Insert; offset 0 prepends the array and offset
            // Length appends it.
            byte[] data = new byte[m_baosByteArray.Length];
            data = m_baosByteArray.ToArray();
            MemoryStream objBaos = new MemoryStream();
            objBaos.Write(data, 0, iOffset);
            objBaos.Write(abyData, 0, abyData.Length);
            objBaos.Write(data, iOffset, data.Length - iOffset);
            m_baosByteArray = null;
            m_baosByteArray = objBaos;
        }

        /// <summary>
        /// Adds 1-byte data from offset to backward.
        /// </summary>
        /// <param name="iOffset">Integer</param>
        /// <param name="iData">Integer</param>
        public virtual void Insert(int iOffset, int iData)
        {
            // As in Append(int), values above 0xFF are ignored and nothing is inserted.
            if (iData > 0xFF)
                return;

            byte byData = (byte)iData;
            this.Insert(iOffset, byData);
        }

        /// <summary>
        /// Adds a string from offset to backward.
        /// </summary>
        /// <param name="iOffset">Integer</param>
        /// <param name="cData">Character type</param>
        public virtual void Insert(int iOffset, char cData)
        {
            char[] data = { cData };
            String strData = new String(data);
            this.Insert(iOffset, ConvertStringToByteArray(strData));
        }

        /// <summary>
        /// Add a string from offset to backward.
        /// </summary>
        /// <param name="iOffset">Integer</param>
        /// <param name="strData">String type</param>
        public virtual void Insert(int iOffset, String strData)
        {
            // The inserted bytes use the current code page, so the number of bytes inserted can
            // differ from the string's length.
            this.Insert(iOffset, ConvertStringToByteArray(strData));
        }


        /// <summary>
        /// Byte data of 1byte is stored in the specified location of the byte array.
        /// </summary>
        /// <param name="iOffset">Integer</param>
        /// <param name="byData">Byte</param>
        public virtual void SetAt(int iOffset, byte byData)
        {
            // Copies the content, changes one byte in the copy and writes it to a fresh stream; an
            // offset outside 0..Length-1 throws IndexOutOfRangeException before the stream is
            // replaced, so the content stays as it was.
            byte[] data = new byte[m_baosByteArray.Length];
            data = m_baosByteArray.ToArray();
            data[iOffset] = byData;
            MemoryStream objBaos = new MemoryStream();
            objBaos.Write(data, 0, data.Length);
            m_baosByteArray = null;
            m_baosByteArray = objBaos;
        }

        /// <summary>
        /// Byte data of 1byte is stored in the specified location of the byte array.
        /// </summary>
        /// <param name="iOffset">Integer</param>
        /// <param name="iData">Integer</param>
        public virtual void SetAt(int iOffset, int iData)
        {
            if (iData > 0xFF)
                return;

            byte byData = (byte)iData;
            this.SetAt(iOffset, byData);
        }

        /// <summary>
        /// The byte data of 1byte was acquired from the specified location of the byte array.
        /// </summary>
        /// <param name="iIndex">Integer</param>
        /// <returns>Byte</returns>
        public virtual byte ByteAt(int iIndex)
        {
            // Reads from a copy of the content; the index must be within 0..Length-1 or
            // IndexOutOfRangeException is thrown.
            byte[] data = new byte[m_baosByteArray.Length];
            data = m_baosByteArray.ToArray();
            return data[iIndex];
        }

        /// <summary>
        /// Converts from a character string (UNICODE) into a code (code page) of the specified character string.
        /// </summary>
        /// <param name="strData">String type</param>
        /// <returns>Array of bytes</returns>
        private byte[] ConvertStringToByteArray(String strData)
        {
            // An empty string yields an empty array on both paths below.
            byte[] abyData = new byte[0];

            // The blank indexes skip encodings and keep each char's low 8 bits: 'A' (U+0041)
            // becomes 0x41 and U+00E9 becomes 0xE9.
            if ((m_iCodePage == CODE_BLANK254) || (m_iCodePage == CODE_BLANK255))
            {
                char[] achData = strData.ToCharArray();
                abyData = new byte[achData.Length];
                for (int i = 0; i < abyData.Length; i++)
                {
                    abyData[i] = (byte)achData[i];
                }
            }
            else
            {
                MemoryStream objBaos = new MemoryStream();
                char[] achData = strData.ToCharArray();
                byte[] abyTmp = null;

                Encoding objenc = null;

                try // Setting CodePageString
                {
                    // m_iCodePage is a table index; an index outside the table or a name the
                    // runtime does not know throws here, and the system default encoding is used
                    // instead.
                    objenc = Encoding.GetEncoding(m_astrCodePageString[m_iCodePage]);
                }
                catch (Exception)
                {
                    objenc = Encoding.Default;
                }

                // Characters are encoded one at a time so the bytes of each can be checked by the
                // test below.
                for (int i = 0; i < achData.Length; i++)
                {
                    abyTmp = objenc.GetBytes(achData, i, 1);

                    // When one character encodes to six or more bytes starting with 27 (the value
                    // of CODE1253), three bytes are dropped from each end: an 8-byte result keeps
                    // only bytes 3 and 4.
                    if (abyTmp[0] == CODE1253 && 6 <= abyTmp.Length)
                    {
                        objBaos.Write(abyTmp, 3, abyTmp.Length - 6);
                        continue;
                    }
                    objBaos.Write(abyTmp, 0, abyTmp.Length);
                }
                abyData = objBaos.ToArray();
            }

            return abyData;
        }
        #endregion

        #region EncodingName
        public static bool MivolixCodePageString(string strEncodingName)
        {
            // Strings shorter than five characters return false here, which also keeps
            // Substring(0, 5) from throwing.
            if (strEncodingName.Length < 5)
            {
                return false;
            }

            return "Mivolix".Equals(strEncodingName.Substring(0, 5));
        }
        #endregion
    }
}
