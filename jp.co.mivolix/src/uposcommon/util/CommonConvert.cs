using System;
using System.Collections;
using System.IO;

namespace jp.co.mivolix.uposcommon.util
{
	/// <summary> Class to convert type </summary>
	public class CommonConvert
	{
		public CommonConvert()
		{
		}
		/// <summary> Change string variables to byte array.</summary>
		///
		/// <param name="strSource">strSource is string object </param>

		/// <returns> byte of array </returns>

		public static System.Byte[] ToByteArray(System.String strSource)
		{
			
			System.Char[] aStr = strSource.ToCharArray();
			System.Byte[] byteArray = new System.Byte[strSource.Length];
			
			for (System.Int32 i = 0; i < strSource.Length; i++)
			{
				byteArray[i] = (Byte) aStr[i];
			}
			
			return byteArray;
		}
		
		
		/// <summary> Change object type array to byte array.</summary>
		///
		/// <param name="aobjSources">Object type array  </param>

		/// <returns> byte of array </returns>
		
		public static System.Byte[] ToByteArray(System.Object[] aobjSources)
		{
			
			System.Byte[] abyResult = new System.Byte[aobjSources.Length];
			for (System.Int32 i = 0; i < aobjSources.Length; i++)
			{
				// Unboxing requires every element to be a boxed Byte. A boxed int throws
				// InvalidCastException.
				abyResult[i] = (Byte) aobjSources[i];
			}
			
			return abyResult;
		}
		
		/// <summary>Change byte array variables to char array. </summary>
		///
		/// <param name="byteArray">byteArray is byte array variables object </param>
		
		/// <returns> char array </returns>

		public static System.Char[] ToCharArray(System.Byte[] byteArray)
		{
			// Each byte becomes the char with the same code (0 to 255). This is the reverse of
			// ToByteArray(String) only for chars below 256.
			System.Char[] ret = new System.Char[byteArray.Length];
			byteArray.CopyTo(ret, 0);
			return ret;
		}
		
		/// <summary>Change byte array variables to string type variables. </summary>
		///
		/// <param name="abySources">Byte type array</param>

		/// <returns>string</returns>

		public static System.String ToString(System.Byte[] abySources)
		{
			return new System.String(CommonConvert.ToCharArray(abySources));
		}
		/// <param name="arrayList">ArrayList</param>
		/// <param name="element">Object to remove</param>
		public static System.Boolean VectorRemoveElement(System.Collections.ArrayList arrayList, System.Object element)
		{
			// The return value tells whether the element was present. Only the first equal element
			// is removed.
			System.Boolean ret = arrayList.Contains(element);
			arrayList.Remove(element);
			return ret;
		}
		
		/// <summary> Read byte data from byte stream.
		/// </summary>
		/// <param name="sourceStream">Stream to read</param>
		/// <param name="target">Byte type array</param>
		/// <param name="start">Start position</param>
		/// <param name="count">Number of bytes to read</param>
		public static System.Int32 ReadInput(System.IO.Stream sourceStream, ref System.Byte[] target, System.Int32 start, System.Int32 count)
		{
			if (target.Length == 0)
			{
				return 0;
			}
			
			System.Byte[] byteArray = new System.Byte[target.Length];
			// Read fills the scratch buffer at the same offset, so start + count must not exceed
			// target.Length. End of stream returns -1, and an empty target returns 0 without
			// reading.
			System.Int32 ret = sourceStream.Read(byteArray, start, count);
			if (ret == 0)
			{
				return - 1;
			}
			for (System.Int32 i = start; i < start + ret; i++)
			{
				target[i] = byteArray[i];
			}
			
			return ret;
		}
		
		/// <summary> Read byte data from text reader.
		/// </summary>
		/// <param name="sourceTextReader">Text reader to read</param>
		/// <param name="target">Byte type array</param>
		/// <param name="start">Start position</param>
		/// <param name="count">Number of characters to read</param>
		public static System.Int32 ReadInput(System.IO.TextReader sourceTextReader, ref System.Byte[] target, System.Int32 start, System.Int32 count)
		{
			if (target.Length == 0)
			{
				return 0;
			}
			
			System.Char[] charArray = new System.Char[target.Length];
			System.Int32 ret = sourceTextReader.Read(charArray, start, count);
			if (ret == 0)
			{
				return - 1;
			}
			for (System.Int32 i = start; i < start + ret; i++)
			{
				// Chars are truncated to their low byte, as in ToByteArray(String).
				target[i] = (byte) charArray[i];
			}
			
			return ret;
		}
    }
}
