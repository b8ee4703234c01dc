using System;
using System.Collections;
using System.Reflection;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;


namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers
{
    
    public class ContentParser
    {
        private static ContentParser m_Object = null;

        /// <summary>Stores the Statistic ID</summary>
        protected readonly ArrayList m_listStatisticID = new ArrayList();


        /// <summary>Constructor</summary>
        private ContentParser()
        {
            // Get the values of Statistic Id constants
            Type oClass = typeof(StatisticsConst);
            FieldInfo[] p_arrStatisticsIDs = oClass.GetFields();
            object p_objValueInFieldInfo;
            for (int i = 0; i < p_arrStatisticsIDs.Length; ++i)
            {
                p_objValueInFieldInfo = p_arrStatisticsIDs[i].GetValue(null);
                if ((p_objValueInFieldInfo is Int32) == true)
                {
                    // Only integer constants strictly between 2000 and 2999 count as statistic
                    // IDs. A one-byte offset from 2000 can reach at most 2255 of them.
                    if ( (Int32)p_objValueInFieldInfo > 2000 && (Int32)p_objValueInFieldInfo < 2999 )
                    {
                        m_listStatisticID.Add(p_objValueInFieldInfo);
                    }
                }
            }
        }


        /// <summary>Gets the ContentParser instance</summary>
        /// <returns>the instance of ContentParser</returns>
        public static ContentParser GetInstance()
        {
            // Created lazily without any locking, so concurrent first calls may each build an
            // instance.
            if (m_Object == null)
            {
                m_Object = new ContentParser();
            }
            
            return m_Object;
        }


        /// <summary>Parses the contents of the marker file</summary>
        /// <param name="rawContent">the content of the marker file</param>
        /// <returns>the structure containing the elements from the content</returns>
        /// <exception cref="EJException">thrown in case of any parsing error</exception>
        public virtual MarkerContentStruct ParseMarkerContent(string rawContent) 
        {
            // Null content gives a null result rather than an exception, so callers must check for
            // null.
            if (rawContent == null) 
            {
                return null;
            }

            MarkerContentStruct resultStruct = new MarkerContentStruct();

            string p_strRawContent = rawContent;
            string[] p_arrContentSepFromMarker;
            p_arrContentSepFromMarker = p_strRawContent.Split(':');

            // Fewer than three parts passes this check and then fails on the missing index inside
            // the try block. Either way the error code is the same.
            if ( p_arrContentSepFromMarker.Length > 3 ) 
            {
                throw new EJException(2, "Error parsing marker file content");
            }
            try 
            {
                // Any parse failure, such as a non-numeric log number or position, is reported as
                // the same EJException.
                resultStruct.SetMarkerName(p_arrContentSepFromMarker[0]);
                resultStruct.SetLogNumber(Int32.Parse(p_arrContentSepFromMarker[1]));
                resultStruct.SetMarkerPosition(Int64.Parse(p_arrContentSepFromMarker[2]));
            } 
            catch(Exception) 
            {
                throw new EJException(2, "Error parsing marker file content");
            }
            
            return resultStruct;
        }


        /// <summary>Assembles the contents of marker file</summary>
        /// <param name="contentStruct">the structure containing the elements of the contents of the marker file</param>
        /// <returns>the contents of the marker file as a string</returns>
        /// <exception cref="EJException">thrown in case of any error while assembling the contents</exception>
        public virtual String AssembleMarkerContent(MarkerContentStruct contentStruct) 
        {
            string assembledContent = "";
            // Produces "name:logNumber:position", the layout that ParseMarkerContent splits on
            // ':'. A marker name that contains ':' would not parse back.
            assembledContent += contentStruct.GetMarkerName() + ":";
            assembledContent += contentStruct.GetLogNumber() + ":";
            assembledContent += contentStruct.GetMarkerPosition();
            
            return assembledContent;
        }


        /// <summary>Assembls the contents of the log image file</summary>
        /// <param name="contentStruct">the structure containing the elements of the contents of the log image file</param>
        /// <returns>the contents of the log image file in the form of bytes</returns>
        /// <exception cref="EJException">thrown in case of any errors while assembling the binary content</exception>
        public virtual byte[] AssembleBinaryContent(BinaryContentStruct contentStruct) 
        {
            ByteArray byteArray = new ByteArray();
            // The field order here must match the reads in ParseBinaryContent: transaction length,
            // command data length, error image size, statistics, then print command.
            byteArray.Append(ToBytes(contentStruct.GetTransactionLength(), 4));
            byteArray.Append(ToBytes(contentStruct.GetCommandDataLength(), 4));

            byteArray.Append(ToBytes(contentStruct.GetErrorImageSize(), 4));
            byte[]  p_aStatisticsInBytes = AssembleStatistics(contentStruct);	
            byteArray.Append(p_aStatisticsInBytes);

            byteArray.Append(contentStruct.GetPrintCommand());

            return byteArray.GetBytes();
        }


        /// <summary>Parses the contents of the log image file</summary>
        /// <param name="rawContent">the content of the log image file</param>
        /// <returns>the sructure containing the elements from the content</returns>
        /// <exception cref="EJException">thrown in case of any parsing error</exception>
        public virtual BinaryContentStruct ParseBinaryContent(byte[] rawContent) 
        {
            BinaryContentStruct contentStruct = new BinaryContentStruct();

            System.IO.Stream sim = new System.IO.MemoryStream(rawContent);

            // Gets Transaction Length
            byte[]  p_aTransactionLengthInBytes = new byte[4];
            sim.Read(p_aTransactionLengthInBytes, 0, 4);
            int p_nTransactionLength = ToInt(p_aTransactionLengthInBytes);

            // The first field stores the length of the whole record, so a truncated or padded file
            // is rejected here, before any other field is used.
            if (p_nTransactionLength != rawContent.Length)
            {
                throw new EJException(2, "Error parsing log image file content");
            }

            // Gets Command Data Length
            byte[] p_aCommandDataLengthInBytes = new byte[4];
            sim.Read(p_aCommandDataLengthInBytes, 0, 4);
            int p_nCommandDataLength = ToInt(p_aCommandDataLengthInBytes);

            // Gets ErrorImageSize
            byte[]  p_aErrorImageSizeInBytes = new byte[4];
            sim.Read(p_aErrorImageSizeInBytes, 0, 4);
            contentStruct.SetErrorImageSize(ToInt(p_aErrorImageSizeInBytes));

            // Gets Statistics
            int p_nStatisticsLength = p_nTransactionLength - p_nCommandDataLength - 12;
            byte[]  p_aStatisticsInBytes = new byte[p_nStatisticsLength];
            sim.Read(p_aStatisticsInBytes, 0, p_nStatisticsLength);
            ParseStatistics(p_aStatisticsInBytes, contentStruct);


            // A second length check, made after parsing. The command data length must equal the
            // total less the header and 5 bytes for each stored statistic. Statistics with a
            // repeated ID would count once here and fail this check.
            if (p_nCommandDataLength != p_nTransactionLength - 12 - contentStruct.GetStatistics().Count * 5)
            {
                throw new EJException(2, "Error parsing log image file content");
            }

            //Gets the print command
            byte[]  p_aPrintCommandInBytes = new byte[p_nCommandDataLength];
            sim.Read(p_aPrintCommandInBytes, 0, p_nCommandDataLength);
            contentStruct.SetPrintCommand(p_aPrintCommandInBytes);

            
            return contentStruct;
        }


        /// <summary>Converts the given array of bytes to an integer</summary>
        /// <param name="inputInBytes">an array of bytes containing the integer</param>
        /// <returns>the integer representation of the given set of bytes</returns>
        /// <exception cref="EJException">thrown in case of any errors while conversion</exception>
        internal virtual int ToInt(byte[] inputInBytes)
        {
            int p_nLength = inputInBytes.Length;

            // Parameter check
            if (p_nLength < 1)
            {
                throw new EJException(19, "Length is less than zero");
            }

            int result = 0;
            for (int i = 0; i < p_nLength; ++i)
            {
                // Each byte is one base-128 digit, least significant first, so { 5, 1, 0, 0 }
                // gives 5 + 1 * 128 = 133. Four bytes cover up to 127 * (1 + 128 + 16384 +
                // 2097152) = 268435455.
                result += inputInBytes[i] * ((int)Math.Pow(0x80, i));
            }

            return result;
        }


        /// <summary>Converts the given integer to an equivalent array of bytes</summary>
        /// <param name="value">integer value that is to be converted to byte array</param>
        /// <param name="length">the number of bytes in the resulting byte array</param>
        /// <returns>converted byte array</returns>
        /// <exception cref="EJException">for any conversion error or if the given integer has to be represented by a higher number of bytes</exception>
        internal virtual byte[] ToBytes(int value, int length)
        {
            // The value may not exceed 128 raised to (length - 1). With length 4 that is 2097152,
            // below what four base-128 digits could hold.
            if (value > (int)Math.Pow(0x80, length - 1))
            {
                throw new EJException(19);
            }

            byte[] result = new byte[length];
            int remainder = value;
            // Digits are filled from the highest power down, which is the layout ToInt reads back.
            // For 133 and length 4: result[3] = 0, result[2] = 0, result[1] = 1, result[0] = 5.
            for (int i = length - 1; i >= 0; i--)
            {
                int divisor = (int)Math.Pow(0x80, i);
                result[i] = (byte)(remainder / divisor);
                remainder %= divisor;   // Update the remainder after storing the value into the byte
            }

            return result;
        }


        /// <summary>Parses statistics from the given bytes and updates the BinaryContentStruct</summary>
        /// <param name="statisticsinBytes">the statistic info in bytes to be converted to integers</param>
        /// <param name="contentStruct">the BinaryContentStruct that should be updated with the right contents</param>
        /// <exception cref="EJException">thrown in case of parsing error</exception>
        protected virtual void ParseStatistics(byte[] statisticsinBytes, BinaryContentStruct contentStruct) 
        {
            // Check if the length of the Statistics is wrong
            if (statisticsinBytes.Length % 5 != 0)
            {
                throw new EJException(2, "Error parsing log image file content");
            }

            int p_nStatisticsCount = statisticsinBytes.Length / 5;
            System.IO.Stream sim = new System.IO.MemoryStream(statisticsinBytes);
            byte[] p_arrReadEachBytes = new byte[1];
            byte[] p_arrReadStatisticsValue = new byte[4];
            int p_nReadStatisticsID = 0;
            for (int i = 0; i < p_nStatisticsCount; ++i)
            {
                // Gets the Statistic ID
                sim.Read(p_arrReadEachBytes, 0, 1);
                // Gets the Statistics value
                sim.Read(p_arrReadStatisticsValue, 0, 4);
                // The file stores each ID as a single byte offset from 2000. Only IDs collected
                // from StatisticsConst in the constructor are accepted, and any other ID fails the
                // parse.
                p_nReadStatisticsID = p_arrReadEachBytes[0] + 2000;
                if (m_listStatisticID.Contains(p_nReadStatisticsID))
                {
                    contentStruct.AddStatistics(p_nReadStatisticsID,
                                                               ToInt(p_arrReadStatisticsValue));
                }
                else
                {
                    throw new EJException(2, "Error parsing log image file content");
                }
            }
        }


        /// <summary>Converts the statistics information into a byte array</summary>
        /// <param name="contentStruct">the structure containing the statistcs in the form of an integer</param>
        /// <returns>byte array representation of the statistcs</returns>
        /// <exception cref="EJException">thrown in case of any errors while converting the statistics</exception>
        protected virtual byte[] AssembleStatistics(BinaryContentStruct contentStruct) 
        {
            Hashtable hashTable = contentStruct.GetStatistics();
            ByteArray byteArray = new ByteArray();

            // Entries come out in Hashtable key order, so the order of statistics in the output is
            // not fixed. ParseStatistics does not depend on their order.
            foreach (int key in hashTable.Keys) 
            {
                // Writes the ID as its offset from 2000 in one byte, followed by a 4-byte value.
                // This is the 5-byte entry that ParseStatistics reads back.
                byteArray.Append((byte)(key - 2000));
                byteArray.Append(ToBytes((System.Int32)hashTable[key], 4));
            }
            
            return byteArray.GetBytes();
        }
    }
}
