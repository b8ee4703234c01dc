/*
 * Device-specific overrides on the common check scanner service. They set the descriptive strings,
 * the trim skip areas and limits, and extra colour capability bits when the printer reports them.
 * They also convert command rectangles into the device frame, check DirectIO rectangle strings
 * more strictly, and refresh the station after ChangeMode. Each override calls its base method:
 * before its own work in the initializers, after validation in CheckAndCreateDIORectangle, and
 * before the station refresh in ChangeMode.
 */
using System;
using System.Drawing;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_12_0001;
using jp.co.mivolix.upos.core.v1_12_0001.check;
using jp.co.mivolix.upos.core.v1_14_0001m.check.image;
using jp.co.mivolix.upos.core.v1_14_0001m.check;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_12_0001.check
{
/// <summary>
/// TM-H6000IIデバイスのサービスクラス
/// </summary>
[ServiceObject(DeviceType.CheckScanner, "TM-H6000II","MIVOLIX TM-H6000II Scanner", 1, 12)]
public class H6000IIService : CommonCheckScannerService {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public H6000IIService() : base() {
		CommonProperties.ServiceObjectDescription = "TM-H6000II CheckScanner Service Driver,Copyright(c) IXVOMEX MIVOLIX CORPORATION 2003-2017";
		CommonProperties.DeviceName = "TM-H6000II";
		CommonProperties.DeviceDescription = "MIVOLIX TM-H6000II Scanner";
		DevicePath = "MIVOLIX TM-H6000II Scanner";
	}

	/// <summary>
	/// トリム設定関連を初期化します
	/// </summary>
	protected override void InitializeTrimSetting() {
		// Base initialization comes first so m_aobjTrimConfig[0] exists before its skip areas and
		// limits are set.
		base.InitializeTrimSetting();

		int[][] aiArea = new int[][] {
			// 伝票用
			new int[]{3, 17},
			// ファームウェアが伝票の範囲を認識できない場合に使用する範囲
			new int[]{157, 17},
			// 伝票挿入解除通知用
			new int[]{199, 198},
			// 開局通知用
			new int[]{422, 17},
			// 呼出通知用
			new int[]{540, 16},
		};

		// The five pairs are passed as given; left is capped at 256 and bottom at 40.
		m_aobjTrimConfig[0].SetSkipAreas(aiArea);
		m_aobjTrimConfig[0].SetMaxLeft(256);
		m_aobjTrimConfig[0].SetMaxBottom(40);
	}

	// <summary>
	/// デバイス機能を初期化します
	/// </summary>
	protected override void InitializeDeviceFunction() {
		base.InitializeDeviceFunction();

		int iRet = 0;
		iRet = m_objPrinterInit.GetOtherFunction();

		// カラー機能
		if ((iRet & 2) != 0) {
			ScanStation objStation = GetStationInstance(0);
			StationProperties objStationProp = objStation.GetStationProperties();

			int iCap = objStationProp.GetCapColor();
			iCap |= 2;
			objStationProp.SetCapColor(iCap);

			iCap = objStationProp.GetCapImageFormat();
			iCap |= 8;
			objStationProp.SetCapImageFormat(iCap);

			objStation.SetStationProperties(objStationProp);
		}
	}

	/// <summary>
	/// コマンドのスキャン領域を同期するように調整します。
	/// </summary>
	/// <param name="objRect">コマンドで指定されるスキャン領域</param>
	/// <returns>スキャンの指定領域</returns>
	protected override Rectangle AdjustCommandRectangle(Rectangle objRect) {
		// Empty input stays empty and skips all clamping.
		if (objRect.IsEmpty) {
			return Rectangle.Empty;
		}

		int iX = objRect.X;
		int iY = objRect.Y;
		int iWidth = objRect.Width;
		int iHeight = objRect.Height;

		int iMaxWidth = 0;
		int iMaxHeight = 0;
		iMaxHeight = m_objProperties.GetDocumentHeight();
		iMaxWidth = m_objProperties.GetDocumentWidth();

		int iQuality = m_objProperties.GetQuality();
		// Each coordinate and the document size are converted with the same quality and divided by
		// 100, so all of them share one unit.
		iX = UnitConversion.ConvertDotToMap(iX,
									4,
									iQuality)/100;
		iY = UnitConversion.ConvertDotToMap(iY, 
									4,
									iQuality)/100;
		iWidth = UnitConversion.ConvertDotToMap(iWidth,
									4,
									iQuality)/100;
		iHeight = UnitConversion.ConvertDotToMap(iHeight,
									4,
									iQuality)/100;
		iMaxWidth = UnitConversion.ConvertDotToMap(iMaxWidth,
									4,
									iQuality)/100;
		iMaxHeight = UnitConversion.ConvertDotToMap(iMaxHeight,
									4,
									iQuality)/100;

		int iTmp = 0;
		// Rotates the rectangle into the device frame: new X counts from the far end of the
		// document height, new Y from the far end of its width, and width and height swap. Example
		// with max width 230, max height 100 and (10, 20, 50, 30): Y = 230-10-50 = 170, X =
		// 100-20-30 = 50, size 30 by 50.
		iTmp = iMaxWidth  - iX - iWidth;
		iX = iMaxHeight - iY - iHeight;
		iY = iTmp;
		iTmp = iWidth;
		iWidth = iHeight;
		iHeight = iTmp;

		// Mask -2 clears bit 0. Positions round down to even and sizes round up, so 31 becomes 32
		// and 30 stays 30; a negative X of -3 becomes -4.
		int iMask = -2;
		iX &= iMask;
		iY &= iMask;
		iWidth = (iWidth + 1) & iMask;
		iHeight = (iHeight + 1) & iMask;

		// Clamps to a 100 by 230 area. A negative origin moves to 0 and its overshoot is taken off
		// the size, and an origin is capped two short of the edge. Sizes at or below 0 become 2,
		// and sizes past the edge are cut. The example above, (50, 170, 30, 50), passes unchanged.
		if (iX > 98) {
			iX = 98;
		} else if (iX < 0) {
			iWidth += iX;
			iX = 0;
		}
		if (iY > 228) {
			iY = 228;
		} else if ( iY < 0) {
			iHeight += iY;
			iY = 0;
		}
		if (iWidth <= 0) {
			iWidth = 2;
		} else if ((iX+iWidth) > 100) {
			iWidth = (100 - iX);
		}
		if (iHeight <= 0) {
			iHeight = 2;
		} else if ((iY+iHeight) > 230) {
			iHeight = (230 - iY);
		}

		Rectangle objNewRectangle = System.Drawing.Rectangle.Empty;
		objNewRectangle = new Rectangle(iX, iY, iWidth, iHeight);
		return objNewRectangle;
	}

	/// <summary>
	/// ダイレクトI/O ChangeMode変更イベントのパラメータの妥当性を確認します。
	/// </summary>
	/// <param name="strRectString">ダイレクトI/Oの引数</param>
	/// <returns>ダイレクトI/Oの引数を解析した結果</returns>
	protected override Rectangle CheckAndCreateDIORectangle(string strRectString) {
		// A non-empty string with a leading or trailing comma is rejected with Illegal and
		// extended code 1004; everything else goes to the base parser.
		if (!strRectString.Equals("")) {
			if (strRectString.StartsWith(",") ||
				strRectString.EndsWith(",")) {
				throw new PosControlException("The 3rd parameter is illegal.",
						ErrorCode.Illegal, 1004);
			}
		}

		return base.CheckAndCreateDIORectangle(strRectString);
	}

	/// <summary>
	/// ダイレクトI/O ChangeMode変更イベント実行の前処理を行います。
	/// </summary>
	/// <param name="aiData">ダイレクトI/Oの引数</param>
	/// <param name="objData">ダイレクトI/Oのデータ</param>
	protected override void DirectIO_ChangeMode(int[] aiData, Object objData) {
		int iMode = aiData[0];
		base.DirectIO_ChangeMode(aiData, objData);

		// The current station is refreshed after the base has applied the mode change.
		UpdateCurrentStation();
	}
}
}
