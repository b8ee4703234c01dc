using System;
using System.Collections;
using System.IO;

namespace jp.co.mivolix.uposcommon.core.v1_14_0001.util
{
	/// <summary>
	/// Summary description for CommonConvert.
	/// </summary>
	public class CommonConvert
	{
		public CommonConvert()
		{
		}
		/// <summary>
		/// 指定した文字列をバイト配列に変換します。
		/// </summary>
		/// <param name="strSource"></param>
		/// <returns>byte[]</returns>
		public static byte[] ToByteArray(String strSource)
		{
			char[] cSource  = strSource.ToCharArray();
			byte[] aobjData = new byte[strSource.Length];
			for (int  i = 0; i < strSource.Length; i++)
			{
				aobjData[i] = (byte)cSource[i];
			}
			return aobjData;
		}

		/// <summary>
		/// 指定したオブジェクト配列をバイト配列に変換します。
		/// </summary>
		/// <param name="aobjSources"></param>
		/// <returns>byte[]</returns>
		public static byte[] ToByteArray(Object[] aobjSources)
		{
			byte[] aobjData = new byte[aobjSources.Length];
			for (int  i = 0; i < aobjSources.Length; i++)
			{
				// Each element must be a boxed byte; any other boxed type throws
				// InvalidCastException.
				aobjData[i] = (byte)aobjSources[i];
			}
			return aobjData;
		}
		/// <summary>
		/// バイト配列を文字配列に変換して返す
		/// </summary>
		/// <param name="byteArray">バイト配列</param>
		/// <returns>文字配列</returns>
		public static char[] ToCharArray(byte[] byteArray)
		{
			char[] cArr = new char[byteArray.Length];
			byteArray.CopyTo(cArr, 0);
			return cArr;
		}
		/// <summary>
		/// バイト配列をStringに変換して返す
		/// </summary>
		/// <param name="abySources">バイト配列</param>
		/// <returns>文字列</returns>
		public static String ToString(byte[] abySources)
		{
			return new String(ToCharArray(abySources));
		}

		/// <summary>
		/// Arrayの要素から指定したオブジェクトを削除します。
		/// </summary>
		/// <param name="arrayList">リスト</param>
		/// <param name="element">削除する要素</param>
		/// <returns>true - 指定した要素はArrayに存在しました</returns>
		public static bool VectorRemoveElement(ArrayList arrayList, Object element)
		{
			bool rtnValue = arrayList.Contains(element);
			arrayList.Remove(element);
			return rtnValue;
		}


		/// <summary>
		/// 入力情報を読み込み、数値型配列(target)に格納します。
		/// 引数startから始まる配列に、引数countで指定された文字数分読み込みを行います。
		///
		/// 入力元がバイナリストリームの場合
		/// </summary>
		/// <param name="sourceStream">入力情報</param>
		/// <param name="target">数値型配列</param>
		/// <param name="start">格納開始位置</param>
		/// <param name="count">文字数分</param>
		/// <returns>読み込み文字数 -1は入力情報が空のとき</returns>
		public static int ReadInput(Stream sourceStream, ref byte[] target, int start, int count)
		{
			// An empty target returns 0 without touching the stream, so 0 does not mean end of
			// input here.
			if (target.Length == 0)
			{
				return 0;
			}

			int ishift = start;

			byte[] inByte = new byte[target.Length];

			// start + count must not exceed target.Length, because the scratch buffer is the same
			// size as target.
			int readCount = sourceStream.Read(inByte, start, count);

			// -1 marks end of input, matching the documented return value.
			if (readCount == 0)
			{
				return -1;
			}

			for (int i= ishift; i < ishift + readCount; i++)
			{
				target[i]= inByte[i];
			}

			return readCount;
		}

		/// <summary>
		/// 入力情報を読み込み、数値型配列(target)に格納します。
		/// 引数startから始まる配列に、引数countで指定された文字数分読み込みを行います。
		///
		/// 入力元がキャラクタストリームの場合
		/// </summary>
		/// <param name="sourceTextReader">入力情報</param>
		/// <param name="target">数値型配列</param>
		/// <param name="start">格納開始位置</param>
		/// <param name="count">文字数分</param>
		/// <returns>読み込み文字数 -1は入力情報が空のとき</returns>
		public static int ReadInput(TextReader sourceTextReader, ref byte[] target, int start, int count)
		{
			if (target.Length == 0)
			{
				return 0;
			}

			int ishift = start;

			char[] inByte = new char[target.Length];

			int readCount = sourceTextReader.Read(inByte, start, count);

			if (readCount == 0)
			{
				return -1;
			}

			for (int i= ishift; i < ishift + readCount; i++)
			{
				// Only the low 8 bits of each character are stored.
				target[i]= (byte)inByte[i];
			}

			return readCount;
		}
	}
}
