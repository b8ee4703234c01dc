namespace jp.co.mivolix.uposcommon.core.v1_11_0003.util
{
	
	public class UnitConversion
	{
		
		//**********************************************************************
		// メソッド名　：ConvertMapToDot
		// 機能概要　　：単位系から論理的なドットへの変換を行う。
		// パラメータ　：iValue			…　変換する数値
		// 			　　iMapModeType	…　変換前の単位系
		// 			　　iDpi			…　解像度
		// 戻り値　　　：論理的なドット数
		//**********************************************************************
		public static int ConvertMapToDot(int iValue, int iMapModeType, int iDpi)
		{
			int iRet = iValue;
			int iDiv = 0;
			bool bMinus = false;
			
			//マイナスの数値にも対応する
			if (iValue < 0)
			{
				iValue = System.Math.Abs(iValue);
				bMinus = true;
			}
			
			//変換前の単位系から除数を割り出す
			switch (iMapModeType)
			{
				
				case 1: //ドット
					iDiv = iDpi;
					break;
				
				case 2: //トゥイップ
					iDiv = 1440;
					break;
				
				case 3: //1/1000インチ
					iDiv = 1000;
					break;
				
				case 4: //1/100ミリ
					iDiv = 2540;
					break;
			}
			
			//上限値を超えないように丸める
			int limitValue = System.Int32.MaxValue / iDpi;
			if (iValue > limitValue)
			{
				iValue = limitValue;
			}
			
			iRet = (iValue * iDpi + (iDiv - 1)) / iDiv;
			if (iRet >= limitValue)
			{
				iRet = limitValue;
			}
			
			//マイナスの時
			if (bMinus)
			{
				iRet *= -1;
			}
			
			return iRet;
		}
		
		
		//**********************************************************************
		// メソッド名　：ConvertDotToMap
		// 機能概要　　：論理的なドットから単位系への変換を行う。
		// パラメータ　：iValue			…　変換する数値
		// 			　　iMapModeType	…　変換後の単位系
		// 			　　iDpi			…　解像度
		// 戻り値　　　：単位系の値
		//**********************************************************************
		public static int ConvertDotToMap(int iValue, int iMapModeType, int iDpi)
		{
			int iRet = iValue;
			int iDiv = 0;
			bool bMinus = false;
			
			//マイナスの数値にも対応する
			if (iValue < 0)
			{
				iValue = System.Math.Abs(iValue);
				bMinus = true;
			}
			
			//変換後の単位系から乗数を割り出す
			switch (iMapModeType)
			{
				
				case 1: //ドット
					iDiv = iDpi;
					break;
				
				case 2: //トゥイップ
					iDiv = 1440;
					break;
				
				case 3: //1/1000インチ
					iDiv = 1000;
					break;
				
				case 4: //1/100ミリ
					iDiv = 2540;
					break;
			}
			
			//上限値を超えないように丸める
			int limitValue = System.Int32.MaxValue / iDiv;
			if (iValue > limitValue)
			{
				iValue = limitValue;
			}
			
			iRet = (iValue * iDiv) / iDpi;
			if (iRet >= limitValue)
			{
				iRet = limitValue;
			}
			
			//マイナスの時
			if (bMinus)
			{
				iRet *= -1;
			}
			
			return iRet;
		}
	}
}
