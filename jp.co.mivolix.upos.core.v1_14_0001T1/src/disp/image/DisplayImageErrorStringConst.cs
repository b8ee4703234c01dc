namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.image
{
	using System;
	
	/// <summary>プリンタ外字で使用するエラーメッセージ文字列を定義するインタフェース</summary>
	public class DisplayImageErrorStringConst
	{
		
		/// <summary>プリンタ外字エラーメッセージ文字列(内部バッファが満杯です)</summary>
		public const System.String ERROR_STR_IMG_BUFFER_FULL = "The registration area of the device became full.";
	}
}
