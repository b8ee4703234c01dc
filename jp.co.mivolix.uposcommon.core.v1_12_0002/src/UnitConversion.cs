using System;

namespace jp.co.mivolix.uposcommon.core.v1_12_0002.util
{
	public class UnitConversion
	{
        /// <summary>
        /// convert the map coordinates value to the number of dots.
        /// </summary>
        /// <param name="iValue">Value [Map Coordinates]</param>
        /// <param name="iMapModeType">Map mode type</param>
        /// <param name="iDpi">Resolution [DPI]</param>
        /// <returns>Value [Dot number]</returns>
        public static int ConvertMapToDot(int iValue, int iMapModeType, int iDpi)
        {
            int iRet = iValue;
            int iChangeUnit = 0;
            bool bMinus = false;

            //符号値を修正
            if (iValue < 0)
            {
                iValue = Math.Abs(iValue);
                bMinus = true;
            }

            switch (iMapModeType)
            {
                case UposConst.JPOS_MM_DOTS:	//単位[ドット]
                    iChangeUnit = iDpi;
                    break;
                case UposConst.JPOS_MM_TWIPS:	//単位[トウィップ]
                    iChangeUnit = UposConst.JPOS_TWIPS_DPI;
                    break;
                case UposConst.JPOS_MM_ENGLISH:	//ミル(インチの1000分の1)
                    iChangeUnit = UposConst.JPOS_ENGLISH_DPI;
                    break;
                case UposConst.JPOS_MM_METRIC:	//1/100mm
                    iChangeUnit = UposConst.JPOS_METRIC_DPI;
                    break;
            }

            //オーバーフローガード
            int iV1 = (Int32.MaxValue / iDpi);
            if (iValue > iV1)
            {
                iValue = iV1;
            }

            //変換(切り上げさせるため、-1して加算)
            iRet = ((iValue * iDpi) + (iChangeUnit - 1)) / iChangeUnit;

            //変換後の値とオーバーフロー値の比較
            if (iRet >= iV1)
            {
                iRet = iV1;
            }

            //負値の時は,符号を反対にして戻す
            if (bMinus)
            {
                iRet *= -1;
            }

            return iRet;
        }

        /// <summary>
        /// convert the number of dots to the map width.
        /// </summary>
        /// <param name="iValue">Value [Dot]</param>
        /// <param name="iMapModeType">Map mode type</param>
        /// <param name="iDpi">Resolution [DPI]</param>
        /// <returns>Value [Map coordinates]</returns>
        public static int ConvertDotToMap(int iValue, int iMapModeType, int iDpi)
        {
            int iRet = iValue;
            int iChangeUnit = 0;
            bool bMinus = false;

            //符号値を修正
            if (iValue < 0)
            {
                iValue = Math.Abs(iValue);
                bMinus = true;
            }

            switch (iMapModeType)
            {
                case UposConst.JPOS_MM_DOTS:	//単位[ドット]
                    iChangeUnit = iDpi;
                    break;
                case UposConst.JPOS_MM_TWIPS:	//単位[トウィップ]
                    iChangeUnit = UposConst.JPOS_TWIPS_DPI;
                    break;
                case UposConst.JPOS_MM_ENGLISH:	//ミル(インチの1000分の1)
                    iChangeUnit = UposConst.JPOS_ENGLISH_DPI;
                    break;
                case UposConst.JPOS_MM_METRIC:	//1/100mm
                    iChangeUnit = UposConst.JPOS_METRIC_DPI;
                    break;
            }

            //オーバーフローガード
            int iV1 = (Int32.MaxValue / iChangeUnit);
            if (iValue > iV1)
            {
                iValue = iV1;
            }

            //変換
            iRet = (iValue * iChangeUnit) / iDpi;

            //変換後の値とオーバーフロー値の比較
            if (iRet >= iV1)
            {
                iRet = iV1;
            }

            //負値の時は,符号を反対にして戻す
            if (bMinus)
            {
                iRet *= -1;
            }

            return iRet;
        }
	}
}
