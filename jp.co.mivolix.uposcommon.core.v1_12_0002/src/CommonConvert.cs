using System;
using System.Collections;
using System.IO;

namespace jp.co.mivolix.uposcommon.core.v1_12_0002.util
{
    /// <summary>
    /// Class that has been exposed to third parties (build in different to implement applications)
    /// was provided with the various methods used in every situation.
    /// </summary>
    public class CommonConvert
    {
        #region 変換系メソッド群

        /// <summary>
        /// source string data of type string to an array of type byte variable.
        /// </summary>
        /// <param name="strSource">string data of conversion source</param>
        /// <returns>the conversion result an array of type byte variable.</returns>
        public static byte[] ToByteArray(string strSource)
        {
            char[] chars = strSource.ToCharArray();
            byte[] bytes = new byte[strSource.Length];
            for (int x = 0; x < strSource.Length; x++)
            {
                bytes[x] = (byte)chars[x];
            }
            return bytes;
        }

        /// <summary>
        /// source array of type object variable to an array of type byte variable.
        /// </summary>
        /// <param name="aobjSources">object array data of the conversion source</param>
        /// <returns>the conversion result an array of type byte variable.</returns>
        public static byte[] ToByteArray(Object[] aobjSources)
        {
            byte[] bytes = new byte[aobjSources.Length];
            for (int x = 0; x < aobjSources.Length; x++)
            {
                bytes[x] = (byte)aobjSources[x];
            }
            return bytes;
        }

        /// <summary>
        /// source array of type byte variable to an array of type char variable.
        /// </summary>
        /// <param name="byteArray">an array of bytes of the conversion source variables</param>
        /// <returns>the conversion result an array of type char variable.</returns>
        public static char[] ToCharArray(byte[] byteArray)
        {
            char[] cnvArray = new char[byteArray.Length];
            byteArray.CopyTo(cnvArray, 0);
            return cnvArray;
        }

        /// <summary>
        /// source array of type byte to a string of type string.
        /// </summary>
        /// <param name="abySources">an array of bytes of the conversion source variables</param>
        /// <returns>the conversion result string of type string.</returns>
        public static string ToString(byte[] abySources)
        {
            //戻り値作成(変換前にキャストが必要)
            char[] cData = ToCharArray(abySources);
            return new string(cData);
        }

        #endregion

        #region Vectorの配列のユーティリティメソッド

        /// <summary>
        /// array instances method for deleting the Vector type.
        /// </summary>
        /// <param name="arrayList">object to the array of type Vector</param>
        /// <param name="element">element object to the array of type Vector</param>
        /// <returns>deletion results (True: Success, False: Failure)</returns>
        public static bool VectorRemoveElement(ArrayList arrayList, Object element)
        {
            bool bRes = arrayList.Contains(element);
            arrayList.Remove(element);
            return bRes;
        }

        #endregion

        #region Stream系 ユーティリティメソッド

        /// <summary>
        /// data read method of the Stream type.
        /// </summary>
        /// <param name="sourceStream">Stream object</param>
        /// <param name="target">read data of the Byte array of destination</param>
        /// <param name="start">index to store read data of the Byte array of destination</param>
        /// <param name="count">number of read bytes</param>
        /// <returns>Return value if the read status of the normal (and the data length of the Read method type is int),
        /// If nothing could be read, returns -1</returns>
        public static int ReadInput(Stream sourceStream, ref byte[] target, int start, int count)
        {
            //Bufferに0を指定している時には、OSによって動作の差があるため、
            //事前に確認して、意図しない値を返却されないようにする仕様
            if (target.Length == 0)
            {
                return 0;
            }
            byte[] tencoded = new byte[target.Length];
            int bytesRead = sourceStream.Read(tencoded, start, count);
            //呼び出し側が作成しているByte配列とは異なる領域を使用して、
            //読み込みを行っているため、呼び出し側で作成しているByte配列にデータをコピーしている
            //動作をエミュレーションしている。
            if (bytesRead == 0) return -1;
            for (int i = start; i < start + bytesRead; i++)
                target[i] = tencoded[i];
            return bytesRead;
        }

        /// <summary>
        /// data read method of the TextReader type.
        /// </summary>
        /// <param name="sourceTextReader">TextReader object</param>
        /// <param name="target">read data of the Byte array of destination</param>
        /// <param name="start">index to store read data of the Byte array of destination</param>
        /// <param name="count">number of read bytes</param>
        /// <returns>Return value if the read status of the normal (and the data length of the Read method type is int),
        /// If nothing could be read, returns -1</returns>
        public static int ReadInput(TextReader sourceTextReader, ref byte[] target, int start, int count)
        {
            //Bufferに0を指定している時には、OSによって動作の差があるため、
            //事前に確認して、意図しない値を返却されないようにする仕様
            if (target.Length == 0)
            {
                return 0;
            }

            char[] charTarget = new char[target.Length];
            int bytesRead = sourceTextReader.Read(charTarget, start, count);
            //呼び出し側が作成しているByte配列とは異なる領域を使用して、
            //読み込みを行っているため、呼び出し側で作成しているByte配列にデータをコピーしている
            //動作をエミュレーションしている。
            if (bytesRead == 0) return -1;
            for (int i = start; i < start + bytesRead; i++)
                target[i] = (byte)charTarget[i];
            return bytesRead;
        }

        #endregion
    }
}
