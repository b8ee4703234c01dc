/*
 * Implements the printer service's UPOS print, bitmap, rotation, transaction, cut, side-change,
 * slip and page-mode operations as overrides on the shim base. Most calls take the service lock,
 * check the open/claim state and map the station value to an index. They then validate their
 * parameters and choose a path from per-station state arrays: the rotate, page-mode and
 * transaction objects, plus the command setters indexed by that station index. Execution helpers
 * then send data or queue it in a transaction. m_objPrintStruct carries print statistics from the
 * print step to the counting step, and it is cleared or reset by these methods.
 */
namespace jp.co.mivolix.upos.pntr
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.PointOfService;
	using Opos.PointOfService;
	using Opos.PointOfService.BasicShimServiceObjects;

	using jp.co.mivolix.upos;
	using jp.co.mivolix.upos.pntr.io;
	using jp.co.mivolix.upos.pntr.state;
	using jp.co.mivolix.upos.pntr.cmd;
	using jp.co.mivolix.upos.pntr.prop;
	using jp.co.mivolix.upos.pntr.image;
	using jp.co.mivolix.upos.firm;
	using jp.co.mivolix.upos.stat;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.util;
using CheckHealthCallback = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallback;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;
	using global::Service.jp.co.mivolix.upos;

	/// <summary>
	/// 共通プリンタサービスクラス
	/// </summary>
	public abstract partial class CommonPrinterService : PosPrinterShimBasic,
		BaseAccessToService, CheckHealthCallback, BaseConfigProperties,
		BaseNotifyFirmProcess, BaseFirmEventListener,
		BaseGetConfirmState
	{
		/// <summary>
		/// SetBitmap の内部メソッド
		/// </summary>
		/// <param name="bitmapNumber">
		/// ビットイメージの登録 NO(1 から BitmapNumber までの連続した値)
		/// プロパティ BitmapNumber を参照
		/// </param>
		/// <param name="station">
		/// ターゲットステーション
		/// PrinterStationList を参照
		/// </param>
		/// <param name="fileName">
		/// ビットマップのファイル名(絶対パスか相対パス)
		/// </param>
		/// <param name="width">
		/// ビットマップの幅。モード PrinterBitmapWidth を参照
		/// </param>
		/// <param name="alignment">
		/// ビットマップの横配置。PrinterBitmapAlignment を参照
		/// </param>
		protected override void SetBitmap(
			int bitmapNumber,
			PrinterStation station,
			string fileName,
			PrinterBitmapWidth width,
			PrinterBitmapAlignment alignment)
		{
			// Validation runs in this order: open/claim, initialization (only when the UPOS
			// version string is "false"), station value 1 rejected, bitmap capability,
			// registration number, then file name.
			lock(this){
				string strUposVersion
					= CommonProperties.GetUposVersion();
				int lStation = (int) station;			// ここでキャストする
				int lWidth = (int) width;				// ここでキャストする
				int lAlignment = (int) alignment;		// ここでキャストする

				// OpenClaim チェック
				CheckOpenClaimEnable();
				// Open/Claim/DeviceEnabled チェック
				if(strUposVersion == "false") {
					CheckInitialized();
				}
				// The index returned here addresses every per-station array below; it is computed
				// before the check that rejects station value 1.
				int iStationIndex = GetStationIndex(lStation);

				if(lStation == 1){
					throw new PosControlException("\"station\" parameter is illegal.",
						(ErrorCode.Extended), 1004);
				}
				// StationIndexチェック
				if(!GetCapBitmap(iStationIndex)){
					throw new PosControlException(
						"There is no function.",
						ErrorCode.Extended, 1003);
				}
				// Checking of bitmapNumber
				if(bitmapNumber < 1 || bitmapNumber > 20){
					// Registration numbers are limited to 1 through 20 inclusive, so 0 or 21 fail
					// with extended code 1004.
					throw new PosControlException(
						"\"bitmapNumber\" parameter is illegal.",
						ErrorCode.Extended, 1004);
				}
				// null チェック
				if(fileName == null){
					throw new PosControlException(
						"The file type is different.",
						ErrorCode.Extended, 1004);
				}
				// An empty file name is not an error: it deletes the bitmap already registered
				// under this number for the station and returns before any conversion or image
				// setup.
				if(fileName.Length == 0){		// ファイル指定パス文字列サイズチェック
					DeleteBitmap(iStationIndex, bitmapNumber, true);
					return;
				}
				// CheckBitmapParameter validates the raw enum values for width and alignment
				// before any map-mode unit conversion is applied.
				int iWidth = lWidth;
				int iAlignment = lAlignment;
				// Checking of Width and Aligment
				CheckBitmapParameter(iStationIndex, iWidth, iAlignment, true);
				int iMapMode = m_objProperties.GetMapMode();
				// SetBitmap は MAP_MODE を適用する
				if(m_objProperties.GetMapMode() != 1){
					// When map mode is not 1, only positive width and alignment values are
					// converted from map units to dots with the station's horizontal DPI; zero or
					// negative values pass through unchanged.
					if(iWidth > 0){
						iWidth = UnitConversion.ConvertMapToDot(
							lWidth, iMapMode,
							m_objCapStruct.GetPrintDpiX(iStationIndex));
					}
					if(iAlignment > 0){
						iAlignment = UnitConversion.ConvertMapToDot(
							lAlignment, iMapMode,
							m_objCapStruct.GetPrintDpiX(iStationIndex));
					}
				}

				// The shared image command control is set to this station, marked as a SetBitmap
				// operation and given the station's letter quality before any image command struct
				// is requested.
				m_objImageCommandControl.SetStationIndex(iStationIndex);
				m_objImageCommandControl.SetSetBitmap(true);
				m_objImageCommandControl.SetLetterQuality(
					GetLetterQuality(iStationIndex));

				bool bResult = false;

				try{
					// Repeats until one of the three store helpers returns true; a null struct
					// ends the loop by throwing with code -1.
					while(true){
						ImageCommandStruct objImageStruct = GetImageCommandStruct(
							iStationIndex, 1, 0);
						if(objImageStruct == null){
							throw new PosControlException(
								"SetBitmap",
								(ErrorCode)(-1));
						}
						int iCommandType = objImageStruct.GetCommandType();
						// Command type bits choose the store. When both bits of 768 (0x300) are
						// set, the NV path is used; otherwise bit 256 (0x100) selects VRAM, and
						// anything else goes to memory. The 768 test must come first because 768
						// contains bit 256: type 0x300 goes to NV, 0x100 to VRAM and 0x200 to
						// memory.
						if((iCommandType & 768) == 768){
							// With no NV control object, the loop goes back for another command
							// struct instead of storing.
							if(m_objNVControl == null){
								continue;
							}
							bResult = SetNVRAMDownloadImage(
								bitmapNumber, iStationIndex,
								fileName, iWidth, iAlignment,
								objImageStruct);
						}else if((iCommandType & 256) == 256){
							bResult = SetVRAMDownloadImage(
								bitmapNumber, iStationIndex,
								fileName, iWidth, iAlignment,
								objImageStruct);
						}else{
							bResult = SetMemoryImage(
								bitmapNumber, iStationIndex,
								fileName, iWidth, iAlignment,
								objImageStruct);
						}
						if(bResult){
							break;
						}
					}
				}catch(PosControlException e){
					throw e;
				}finally{
					// The station's SetBitmap holder has its image data cleared whether storing
					// succeeded or threw.
					m_aobjSetBitmap[iStationIndex].ClearImageData();
				}
			}
		}

		/// <summary>
		/// PrintNormal の内部メソッド
		/// </summary>
		/// <param name="station">
		/// ターゲットステーション
		/// PrinterStationList を参照
		/// </param>
		/// <param name="strData">
		/// エミュレーションコマンドまたは文字列
		/// </param>
		public override void PrintNormal(
			PrinterStation station, string strData)
		{
			// Exactly one print path is chosen per call, and 90-degree rotation takes priority
			// over both page mode and transaction printing.
			lock(this){
				int lStation = (int)station;	// ここでキャストする

				// OpenClaim チェック
				CheckOpenClaimEnable();
				int iStationIndex = GetStationIndex(lStation);

				if(strData == null){
					throw new PosControlException(
						"The 2nd parameter is illegal.",
						(ErrorCode.Extended),
						1004);
				}

				// 変換文字列(0x0000～0x00FF)で作成した
				// 文字列からバイト配列を作成する。
				string strConvert = strData;
				// For character sets 254 and 255, ConvertStringToBytes first turns the string into
				// bytes with the configured binary conversion. Each byte then becomes one char
				// from 0x00 to 0xFF; for example, byte 0x8A becomes U+008A. Any conversion failure
				// is reported as extended code 1004.
				if(CharacterSet == 254
						|| CharacterSet == 255){
					byte[] bData = null;
					try{
						bData = ConvertStringToBytes(strData, m_iBinaryConversion);
					}catch(PosControlException){
						throw new PosControlException(
							"The 2nd parameter is illegal.",
							ErrorCode.Extended, 1004);
					}

					char[] cData = new char[bData.Length];
					for(int i = 0; i < cData.Length; i++){
						cData[i] = (char)(bData[i] & 0xFF);
					}
					strConvert = new String(cData);
				}

				// CR LF から LF に置き換える
				strConvert = ReplaceCRLF(strConvert);

				// Rotate is set when the station's rotate object reports 90-degree rotation; page
				// mode and transaction flags are only set when not rotating.
				bool bRotatePrint = false;
				bool bTransaction = false;
				bool bPageModePrint = false;
				// 回転印刷中かどうかのチェック
				if(m_aobjRotatePrint[iStationIndex] != null
					&& m_aobjRotatePrint[iStationIndex].IsRotate90()){
					bRotatePrint = true;
				}
				// 対象ステーション上でページモードの有効化をチェック
				if(bRotatePrint == false
					&& m_aobjPageMode[iStationIndex] != null
					&& m_aobjPageMode[iStationIndex].IsPageMode()){
					bPageModePrint = true;
				}
				// トランザクション印刷チェック
				if(bRotatePrint == false
					&& m_aobjTransactionPrint[iStationIndex] != null){
					bTransaction = true;
				}

				// ページモード中か判断
				if(bPageModePrint){
					// Page-mode data goes to ExecutePageModePrint and ends the call, so the
					// transaction flag computed above does not apply in page mode.
					ExecutePageModePrint(iStationIndex, strConvert);
					return;
				}
				if(!bRotatePrint){
					// The normal path passes the transaction flag, with false as the last
					// argument, whereas PrintImmediate passes true there.
					ExecuteNormalPrint(iStationIndex, strConvert,
						bTransaction, true, false);
				}else{
					// The sideways path takes no transaction flag, and bTransaction is never set
					// while rotating.
					ExecuteSidewayPrint(iStationIndex, strConvert);
				}
			}
		}

		/// <summary>
		/// PrintImmediate の内部メソッド
		/// </summary>
		/// <param name="station">
		/// ターゲットステーション
		/// PrinterStationList を参照
		/// </param>
		/// <param name="strData">
		/// エミュレーションコマンドまたは文字列
		/// </param>
		public override void PrintImmediate(PrinterStation station, string strData)
		{
			// Uses the same null check, character-set conversion and CR LF handling as
			// PrintNormal, but it does not consult rotation, page mode or transaction state.
			lock(this){
				int lStation = (int) station;	// ここでキャストする

				// OpenClaim チェック
				CheckOpenClaimEnable();
				int iStationIndex = GetStationIndex(lStation);

				if(strData == null){
					throw new PosControlException(
						"The 2nd parameter is illegal.",
						(ErrorCode.Extended),
						1004);
				}

				string strConvert = strData;
				if(CharacterSet == 254
						|| CharacterSet == 255){
					byte[] bData = null;
					try{
						bData = ConvertStringToBytes(strData, m_iBinaryConversion);
					}catch(PosControlException){
						throw new PosControlException(
							"The 2nd parameter is illegal.",
							ErrorCode.Extended, 1004);
					}

					char[] cData = new char[bData.Length];
					for(int i = 0; i < cData.Length; i++){
						cData[i] = (char)(bData[i] & 0xFF);
					}
					strConvert = new String(cData);
				}

				// CR LF から LF に置き換える
				strConvert = ReplaceCRLF(strConvert);

				// SendRequestバッファ待ち(対象は非同期スレッド出力の時のみ)
				m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);
				// The immediate-request wait is switched on before printing and switched off in
				// finally, so a failing print still releases it. Both calls use the configured XML
				// transmit timeout.
				try{
					// 即時印刷
					ExecuteNormalPrint(iStationIndex, strConvert, false, true, true);
				}finally{
					// SendRequestバッファ待ち解除(対象は非同期スレッド出力の時のみ)
					m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
				}
			}
		}

		/// <summary>
		/// PrintMemoryBitmap の内部メソッド
		/// </summary>
		/// <param name="station">
		/// ターゲットステーション
		/// PrinterStationList を参照
		/// </param>
		/// <param name="data">
		/// イメージデータの配列
		/// </param>
		/// <param name="type">
		/// ビットマップのフォーマット。PrintBitmapType を参照
		/// </param>
		/// <param name="width">
		/// ビットマップの幅。モードを参照
		/// </param>
		/// <param name="alignment">
		/// ビットマップの横配置。PrinterBitmapAlignment を参照
		/// </param>
		protected override void PrintMemoryBitmap(
			PrinterStation station,
			byte[] data,
			PrintBitmapType type,
			PrinterBitmapWidth width,
			PrinterBitmapAlignment alignment)
		{
			// The station, capability and width/alignment checks match SetBitmap, but the
			// initialization check is absent and page mode adds its own bitmap check.
			lock(this){
				int lStation = (int) station;			// ここでキャストする
				int lWidth = (int) width;				// ここでキャストする
				int lAlignment = (int) alignment;		// ここでキャストする

				// OpenClaim チェック
				CheckOpenClaimEnable();
				int iStationIndex = GetStationIndex(lStation);

				if(lStation == 1){
					throw new PosControlException(
						"\"station\" parameter is illegal.",
						(ErrorCode.Extended), 1004);
				}
				// StationIndexチェック
				if(!GetCapBitmap(iStationIndex)){
					throw new PosControlException(
						"There is no function.",
						ErrorCode.Extended, 1003);
				}
				// While the station is in page mode, CheckPageModePrintBitmap must also pass,
				// otherwise the call fails with extended code 1003.
				if(m_aobjPageMode[iStationIndex] != null){
					if(m_aobjPageMode[iStationIndex].IsPageMode()){
						if(!CheckPageModePrintBitmap(iStationIndex)){
							throw new PosControlException(
								"There is no function.",
								ErrorCode.Extended, 1003);
						}
					}
				}

				int iWidth = lWidth;
				int iAlignment = lAlignment;
				// Checking of Width and Aligment
				CheckBitmapParameter(iStationIndex, iWidth, iAlignment, false);
				int iMapMode = m_objProperties.GetMapMode();
				// The DPI used for conversion starts as horizontal. It switches to vertical for
				// 90-degree rotation with bitmap rotation, and also for page mode with print
				// direction 4 or 2.
				int iPrintDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
				if(m_aobjRotatePrint[iStationIndex] != null
					&& m_aobjRotatePrint[iStationIndex].IsRotate90()
					&& m_aobjRotatePrint[iStationIndex].IsRotateBitmap()){
					iPrintDpiX = m_objCapStruct.GetPrintDpiY(iStationIndex);
				}

				bool bPageMode = false;
				if(m_aobjPageMode[iStationIndex] != null){
					if(m_aobjPageMode[iStationIndex].IsPageMode()){
						bPageMode = true;
						int iPrintDirection
							= m_objProperties.GetPageModePrintDirection(iStationIndex);
						if(iPrintDirection == 4
							|| iPrintDirection == 2){
							iPrintDpiX = m_objCapStruct.GetPrintDpiY(iStationIndex);
						}
					}
				}
				// With map mode other than 1, positive width and alignment are converted to dots
				// using the DPI chosen above.
				if(iMapMode != 1){
					if(iWidth > 0){
						iWidth = UnitConversion.ConvertMapToDot(lWidth, iMapMode, iPrintDpiX);
					}
					if(iAlignment > 0){
						iAlignment = UnitConversion.ConvertMapToDot(
							lAlignment, iMapMode, iPrintDpiX);
					}
				}
				// The byte array is decoded as an image through a memory stream and cast to
				// Bitmap; undecodable data throws from the imaging library rather than as a
				// PosControlException.
				Bitmap objBitmap
					= (Bitmap)System.Drawing.Image.FromStream(new System.IO.MemoryStream(data));
				// 幅は横方向の DPI で変換し直す
				if(iMapMode != 1 && iWidth > 0){
					// Width is converted again from the raw value with horizontal DPI, replacing
					// the value computed above, so only alignment keeps the rotation or
					// page-direction DPI.
					iWidth = UnitConversion.ConvertMapToDot(lWidth, iMapMode,
						m_objCapStruct.GetPrintDpiX(iStationIndex));
				}

				// ----- ページモード中印刷
				if(bPageMode){
					// In page mode the bitmap goes to the page-mode helper and the call ends
					// before rotation, transaction or counting are considered.
					ExecutePageModePrintMemoryBitmap(
						iStationIndex, objBitmap, type, iWidth, iAlignment);
					return;
				}

				// Rotate mode defaults to 1 and takes the rotate object's mode only when bitmap
				// rotation is on; isRotate additionally needs 90-degree rotation. CheckRotatePrint
				// then yields the mode passed to the command builders.
				int iRotateMode = 1;
				bool isRotate = false;
				bool isTransaction = false;
				// 回転印刷対象かをチェック
				if(m_aobjRotatePrint[iStationIndex] != null){
					if(m_aobjRotatePrint[iStationIndex].IsRotateBitmap()){
						iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
						if(m_aobjRotatePrint[iStationIndex].IsRotate90()){
							isRotate = true;
						}
					}
				}
				iRotateMode = CheckRotatePrint(
					iStationIndex, iRotateMode, false,
					true, false);
				// トランザクション対象かをチェック
				if(!isRotate){
					// Transaction printing applies only when not rotating and the station has a
					// transaction object.
					if(m_aobjTransactionPrint[iStationIndex] != null){
						isTransaction = true;
					}
				}
				// イメージデータを作成
				BasePrintBitmap basePrintBitmap
					= new ImageControlFactory().CreatePrintBitmap(
						m_objXMLDeviceInfo);
				// The rotated path below passes basePrintBitmap to PrintSidewayBitmap rather than
				// the returned imageData bytes.
				byte[] imageData = GetPrintBitmapCommand(iStationIndex,
					ImageDataType.BitmapObject,
					null, objBitmap, type, iWidth, iAlignment,
					basePrintBitmap, iRotateMode);

				if(isRotate){
					// ----- 回転印刷
					PrintSidewayBitmap(iStationIndex, basePrintBitmap,
						iRotateMode);
					return;
				}
				// ----- 通常印刷
				try{
					// After a normal print, counts from m_objPrintStruct go to the service helper
					// for direct printing, or to the station's transaction object when in a
					// transaction.
					PrintNormalBitmap(iStationIndex, imageData, iRotateMode, isTransaction);
					// カウント処理
					if(!isTransaction){
						// ステーションカウント印刷
						m_objServiceHelper.SetPrintData(m_objPrintStruct);
					}else{
						// トランザクションカウント印刷
						m_aobjTransactionPrint[iStationIndex].IncrementPrintData(
							m_objPrintStruct);
					}
				}catch(PosControlException ex){
					throw ex;
				}finally{
					// m_objPrintStruct is cleared whether printing succeeded or failed, so the
					// next call starts without leftover statistics.
					m_objPrintStruct = null;
				}
			}
		}

		/// <summary>
		/// PrintTwoNormal の内部メソッド
		/// </summary>
		/// <param name="stations">
		/// ターゲットステーション
		/// PrinterStationList を参照
		/// </param>
		/// <param name="strData1">
		/// エミュレーションコマンドまたは文字配列 1
		/// </param>
		/// <param name="strData2">
		/// エミュレーションコマンドまたは文字配列 2
		/// </param>
		public override void PrintTwoNormal(
				PrinterStation stations, string strData1,
				string strData2)
		{
			// The station pair must match a concurrent capability. 3 or 32771 needs
			// CapConcurrentJrnRec, 5 or 32773 needs CapConcurrentJrnSlp, and 6 or 32774 needs
			// CapConcurrentRecSlp. A missing capability gives extended code 1003; any other value
			// gives 1004.
			lock(this) {
				int iStations
					= (int)stations;			// ここでキャストする

				CheckOpenClaimEnable();
				switch(iStations)
				{
					case 3:
					case 32771:
						if(!CapConcurrentJrnRec) {
							throw new PosControlException(
								"The specified station is not mounted.",
									ErrorCode.Extended,
									1003);
						}
						break;
					case 5:
					case 32773:
						if(!CapConcurrentJrnSlp) {
							throw new PosControlException(
								"The specified station is not mounted.",
									ErrorCode.Extended,
									1003);
						}
						break;
					case 6:
					case 32774:
						if(!CapConcurrentRecSlp) {
							throw new PosControlException(
								"The specified station is not mounted.",
									ErrorCode.Extended,
									1003);
						}
						break;
					default:
						throw new PosControlException(
								"\"station\" parameter is illegal.",
								ErrorCode.Extended,
								1004);
				}
			}
		}

		/// <summary>
		/// RotatePrint の内部メソッド
		/// </summary>
		/// <param name="station">
		/// ターゲットステーション
		/// PrinterStationList を参照
		/// </param>
		/// <param name="rotation">
		/// 回転印刷のモード
		/// PrintRotation を参照
		/// </param>
		public override void RotatePrint(
			PrinterStation station,
			PrintRotation rotation)
		{
			lock(this){
				int lStation = (int) station;		// ここでキャストする
				int lRotation = (int) rotation;		// ここでキャストする

				// OpenClaim チェック
				CheckOpenClaimEnable();
				int iStationIndex = GetStationIndex(lStation);

				if(lStation == 1){
					throw new PosControlException(
						"\"station\" parameter is illegal.",
						(ErrorCode.Extended),
						1004);
				}
				// Rotateフラグチェック
				bool isRotateBitmap
					= ((lRotation & 8192) != 0);
				bool isRotateBarcode
					= ((lRotation & 4096) != 0);
				// Bit 8192 marks bitmap rotation and bit 4096 barcode rotation; CheckRotatePrint
				// validates the request and returns the mode used for the hardware. A result of 1
				// with either flag set is rejected with extended code 1004.
				int iRotateMode = CheckRotatePrint(
					iStationIndex, lRotation, true, isRotateBitmap, isRotateBarcode);
				if(iRotateMode == 1
					&& (isRotateBitmap | isRotateBarcode)) {
					throw new PosControlException(
						"The 2nd parameter is illegal.",
						ErrorCode.Extended,
						1004);
				}
				// ページモード中かどうかのチェック
				if(m_aobjPageMode[iStationIndex] != null) {
					if(m_aobjPageMode[iStationIndex].IsPageMode()) {
						throw new PosControlException(
							"Under pagemode printing.",
							ErrorCode.Extended,
							1005);
					}
				}
				// 以前の設定値と同値なら何も行わない
				if(m_aobjRotatePrint[iStationIndex] != null) {
					// A request equal to the stored mode, flags included, returns without any
					// action.
					if(m_aobjRotatePrint[iStationIndex].GetMode() == lRotation) {
						return;
					}
				}
				// The previous mode is compared without its two flag bits, so a change only in
				// flags sends no hardware command. For example, stored 8449 (257 plus 8192) masks
				// to 257, and no command is sent if the new mode is also 257. With no rotate
				// object, the previous mode counts as 1.
				int preRotateMode = 1;
				if(m_aobjRotatePrint[iStationIndex] != null) {
					preRotateMode = (m_aobjRotatePrint[iStationIndex].GetMode()
								& ~(8192 | 4096));
				}
				// hardware set if different
				if(preRotateMode != iRotateMode) {
					ExecuteRotatePrint(
						iStationIndex, iRotateMode, AsyncMode);
				}
				// Software set
				if(m_aobjRotatePrint[iStationIndex] != null) {
					// The full requested value, flags included, is stored only if the station has
					// a rotate object at this point.
					m_aobjRotatePrint[iStationIndex].SetMode(lRotation);
				}
			}
		}

		/// <summary>
		/// TransactionPrint の内部メソッド
		/// </summary>
		/// <param name="station">
		/// ターゲットステーション
		/// PrinterStationList を参照
		/// </param>
		/// <param name="control">
		/// ターゲットステーション。PrinterTransactionControl を参照
		/// </param>
		public override void TransactionPrint(
			PrinterStation station, PrinterTransactionControl control)
		{
			// Only control values 11 and 12 are accepted; anything else gives extended code 1004.
			lock(this){
				int lStation = (int) station;		// ここでキャストする
				int lControl = (int) control;		// ここでキャストする

				// OpenClaim チェック
				CheckOpenClaimEnable();
				int iStationIndex = GetStationIndex(lStation);

				// パラメータチェック
				if(lControl != 11
					&& lControl != 12){
					throw new PosControlException(
						"The 2nd parameter is illegal.",
						ErrorCode.Extended,
						1004);
				}
				// 以前の設定値と同値なら何も行わない
				if(m_aobjTransactionPrint[iStationIndex] != null){
					if(m_aobjTransactionPrint[iStationIndex].GetMode() == lControl){
						return;
					}
				}
				// Control 12 with no transaction object is a no-op, so ExecuteTransactionPrint
				// receives 12 only while a transaction object exists, and receives 11 whenever it
				// differs from the stored mode.
				if(m_aobjTransactionPrint[iStationIndex] == null
						&& lControl == 12){
					return;
				}
				ExecuteTransactionPrint(iStationIndex, lControl, AsyncMode);
			}
		}

		/// <summary>
		/// CutPaper の内部メソッド
		/// </summary>
		/// <param name="iPercentage">
		/// 用紙を残す割合(0-100%)。
		/// 0%の場合は用紙全量カット、
		/// 100%の場合は用紙をカットしない（カットの意味がない）
		/// </param>
		public override void CutPaper(int iPercentage)
		{
			// Checks run in order: cut capability, then percentage 0 to 100, then page mode on the
			// station of value 2. A percentage of 0 returns before anything is sent; after that,
			// rotation mode 257 or 258 is rejected with extended code 1005.
			lock(this){
				// OpenClaimチェック
				CheckOpenClaimEnable();
				// カット処理チェック
				if(!CapRecPaperCut){
					throw new PosControlException(
						"There is no function.",
						ErrorCode.Extended, 1003);
				}
				// パラメータチェック
				if(iPercentage < 0 || iPercentage > 100){
					throw new PosControlException(
						"Parameter is illegal.",
						ErrorCode.Extended, 1004);
				}
				// ページモード中か
				int iStationIndex = GetStationIndex(2);
				if(m_aobjPageMode[iStationIndex] != null){
					if(m_aobjPageMode[iStationIndex].IsPageMode()){
						throw new PosControlException(
							"Under pagemode printing.",
							ErrorCode.Extended, 1005);
					}
				}
				if(iPercentage == 0){
					return;
				}
				int iRotationMode
						= m_objPrinterSetting.GetStationSettingObject(iStationIndex).GetRotationMode();
				if(iRotationMode == 257
					|| iRotationMode == 258){
					throw new PosControlException(
						"Under rotation printing.",
						ErrorCode.Extended, 1005);
				}

				// Partial Cut
				byte[] byteCutCommand
					= m_aobjCommandSetter[iStationIndex].GetCommandCutter(iPercentage);
				// The setting is cloned before SetBuffer(true) is applied to it, and both the cut
				// command and the clone are passed along, the clone as the start setting.
				BasePrinterSetting objSetting
					= m_objPrinterSetting.GetPrinterSetting(iStationIndex);
				BasePrinterSetting objStartDefSetting
					= (BasePrinterSetting)objSetting.Clone();
				objSetting.SetBuffer(true);
				// 非トランザクション
				if(m_aobjTransactionPrint[iStationIndex] == null){
					// Without a transaction, the cut is sent immediately in the current async mode
					// and counted under counter 2008.
					OutputDataStruct objOutputData = new OutputDataStruct();
					objOutputData.SetDataInformation(byteCutCommand,
						objSetting, objStartDefSetting, true);
					SendOutputData(objOutputData, AsyncMode, true, false);

					m_objServiceHelper.CountData(2008, 1);

					return;
				}
				// トランザクション
				m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
				m_objPrintStruct.SetRecPaperCutCount(1);
				AddTransactionData(iStationIndex, byteCutCommand,
					objSetting, objStartDefSetting);
			}
		}

		/// <summary>
		/// ChangePrintSide の内部メソッド
		/// </summary>
		/// <param name="side">
		/// PrinterSide を参照
		/// </param>
		public override void ChangePrintSide(PrinterSide side)
		{
			lock(this){
				int lSide = (int) side;			// ここでキャストする

				// OpenClaimチェック
				CheckOpenClaimEnable();
				// SlipStationチェック
				ConfirmStation(1);

				// 上下面対応チェック
				if(!CapSlpBothSidesPrint){
					throw new PosControlException(
						"There is no function.",
						ErrorCode.Extended,
						1003);
				}

				// プリンタエラー状態チェック
				try{
					// ConfirmCondition errors are mapped. IllegalParameterException becomes a
					// PosControlException with code -1, and PrinterStateException is converted
					// through the UPOS exception creator.
					m_objConfirmState.ConfirmCondition(1);
				}catch(IllegalParameterException ex){
					throw new PosControlException(
						ex.GetMessage(), (ErrorCode)(-1), ex);
				}catch(PrinterStateException ex){
					throw m_objUPOSExceptionCreator.CreatePosControlException(
						ex, false);
				}
				// ページモードのチェック
				if(m_aobjPageMode[1] != null){
					if(m_aobjPageMode[1].IsPageMode()){
						throw new PosControlException(
							"Under pagemode printing.",
							ErrorCode.Extended, 1005);
					}
				}

				// SlpPrintSide取得
				int iSlpPrintSide = m_objProperties.GetSlpPrintSide();
				// 変更先面指定取得
				int iChangeSide = -1;
				// Side 1 or 2 is used as given unless it already equals SlpPrintSide, in which
				// case iChangeSide stays -1. Side 3 toggles: current side 1 gives 2, and any other
				// current side gives 1. Other values give extended code 1004.
				switch(lSide)
				{
				case 1:
				case 2:
				{
					// 同じ面にしようとしている場合は何も行わない
					if(iSlpPrintSide == lSide){
						break;
					}
					iChangeSide = lSide;
					break;
				}
				case 3:			// 前面⇔裏面をトグル動作させる
				{
					if(iSlpPrintSide == 1){
						iChangeSide = 2;
						break;
					}
					iChangeSide = 1;
					break;
				}
				default:
				{
					throw new PosControlException(
						"Parameter is illegal.",
						ErrorCode.Extended,
						1004);
				}
				}
				// アンカー挿入待ち処理中かどうかのチェック
				// （DataQueueに溜まっているかどうか）
				if(!m_objDataQueue.IsEmpty()){
					// Queued data makes the call fail with Busy before anything is sent, even when
					// no side change is needed.
					throw new PosControlException(
						"Under asynchronous output.",
						ErrorCode.Busy);
				}
				// Buffered data is sent first, then form control mode 5 is held while the side
				// command is sent and WaitChangeSide(5000) runs. Success counts 2011; failure
				// counts 2012 and rethrows. The mode returns to -1 in finally.
				if(iChangeSide != -1){
					// データ送信
					SendBufferingData(iChangeSide);
					m_objConfirmState.SetFormControlMode(5);
					// 面変更命令送信
					try{
						SendChangeSideCommand(iChangeSide);
						WaitChangeSide(5000);
						m_objServiceHelper.CountData(2011, 1);
					}catch(PosControlException ex){
						m_objServiceHelper.CountData(2012, 1);
						throw ex;
					}finally{
						m_objConfirmState.SetFormControlMode(-1);
					}
				}
			}
		}

		/// <summary>
		/// MarkFeed の内部メソッド
		/// </summary>
		/// <param name="type">
		/// 送り量。PrinterMarkFeeds を参照
		/// </param>
		public override void MarkFeed(PrinterMarkFeeds type)
		{
			lock(this)
			{
				// Exactly one of 1, 2, 4 or 8 is accepted. The call returns without sending
				// anything when that bit is set in CapRecMarkFeed, and otherwise throws extended
				// code 1003: type 2 with capability 6 returns, while type 1 with capability 6
				// throws.
				int iType = (int)type;
				// OpenClaim チェック
				CheckOpenClaimEnable();

				// type チェック
				if (iType != 4 &&
					iType != 2 &&
					iType != 8 &&
					iType != 1)
				{
					throw new PosControlException(
						"Parameter is illegal.",
						ErrorCode.Extended,
						1004);
				}

				// Capチェック
				if (((int)CapRecMarkFeed & iType) != 0)
				{
					return;
				}

				throw new PosControlException(
					"There is no function.",
					ErrorCode.Extended,
					1003);
			}
		}

		/// <summary>
		/// BeginInsertion の内部メソッド
		/// </summary>
		/// <param name="iTimeout">
		/// 伝票挿入待ち中の無変化状態のタイムアウト(1/1,000s)
		/// </param>
		public override void BeginInsertion(int iTimeout)
		{
			// A timeout of -1 or any value of 0 or more is accepted; other negative values give
			// extended code 1004.
			lock(this)
			{
				// OpenClaim チェック
				CheckOpenClaimEnable();
				// Open/Claim/DeviceEnabled チェック
				string strUposVersion
					= CommonProperties.GetUposVersion();
				if(strUposVersion == "false"){
					CheckInitialized();
				}

				// パラメータチェック
				if(iTimeout != -1 && iTimeout < 0)
				{
					throw new PosControlException(
						"Parameter is illegal.",
						ErrorCode.Extended,
						1004);
				}

				// 指定ステーションが印刷ステーションかどうか
				ConfirmStation(1);

				int iSlpSelect = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
				// Slip selection 1124 returns before the feasibility check, so no insertion
				// command is sent in that state.
				if(iSlpSelect == 1124){
					return;
				}

				// The feasibility check, the insertion command and WaitInsertion run in that
				// order, using the caller's timeout.
				CheckBeginInsertionFeasible(iSlpSelect);

				// 挿入開始命令送信
				SendInsertionCommand(iSlpSelect);

				// 挿入完了待ち
				WaitInsertion(iTimeout);
			}
		}

		/// <summary>
		/// EndInsertion の内部メソッド
		/// </summary>
		public override void EndInsertion()
		{
			// The UPOS version string is read before the lock is taken; the checks after it match
			// BeginInsertion except the timeout check.
			string strUposVersion
					= CommonProperties.GetUposVersion();
			lock(this)
			{
				int iSlpSelect = 0;			// 挿入位置
				// OpenClaim チェック
				CheckOpenClaimEnable();
				// Open/Claim/DeviceEnabled チェック
				if(strUposVersion == "false"){
					CheckInitialized();
				}

				// 指定ステーションが印刷ステーションかどうか
				ConfirmStation(1);

				iSlpSelect = m_objConfirmState.GetPrinterPropStruct()
							.GetSlipSelect();

				CheckEndInsertionFeasible(iSlpSelect);

				// 搬送命令送信
				SendLoadingCommand(iSlpSelect);

				try{
					// The loading wait is 10000 plus the configured clamp time; for example, a
					// clamp time of 1500 gives 11500. Insertion count 2002 is incremented only on
					// success, and on failure CancelInsertion runs before the exception is
					// rethrown.
					int lWaitTime = 10000
							+ m_iXmlSlipClampTime;
					WaitLoading(iSlpSelect, lWaitTime);
					// 挿入回数カウント
					m_objServiceHelper.CountData(2002, 1);

				}catch(PosControlException e){
					CancelInsertion();
					throw e;
				}
			}
		}

		/// <summary>
		/// BeginRemoval の内部メソッド
		/// </summary>
		/// <param name="iTimeout">
		/// 伝票挿入待ち中の無変化状態のタイムアウト(1/1,000s)
		/// </param>
		public override void BeginRemoval(int iTimeout)
		{
			// The version, timeout and station checks match BeginInsertion, but there is no early
			// return for any slip selection; the eject command follows CheckBeginRemovalFeasible,
			// and WaitRemoval uses the timeout.
			lock(this){
				string strUposVersion
						= CommonProperties.GetUposVersion();

				// OpenClaim チェック
				CheckOpenClaimEnable();
				// Open/Claim/DeviceEnabled チェック
				if(strUposVersion == "false"){
					CheckInitialized();
				}

				// パラメータチェック
				if(iTimeout != -1 && iTimeout < 0){
					throw new PosControlException(
						"Parameter is illegal.",
						ErrorCode.Extended,
						1004);
				}

				// 指定ステーションが印刷ステーションかどうか
				ConfirmStation(1);

				// プリンタ状態をチェック
				int iSlpSelect
						= m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

				CheckBeginRemovalFeasible(iSlpSelect);

				SendEjectCommand(iSlpSelect);

				// 待ち処理
				WaitRemoval(iTimeout);
			}
		}

		/// <summary>
		/// EndRemoval の内部メソッド
		/// </summary>
		public override void EndRemoval()
		{
			// Performs the open/claim, initialization and station checks, then
			// CheckEndRemovalFeasible for the current slip selection; the method body sends no
			// command.
			lock(this)
			{
				string strUposVersion
						= CommonProperties.GetUposVersion();
				// OpenClaim チェック
				CheckOpenClaimEnable();
				// Open/Claim/DeviceEnabled チェック
				if(strUposVersion
					== "false")
				{
					CheckInitialized();
				}

				// 指定ステーションが印刷ステーションかどうか
				ConfirmStation(1);

				// プリンタ状態をチェック
				int iSlpSelect
						= m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
				CheckEndRemovalFeasible(iSlpSelect);
			}
		}

		/// <summary>
		/// ValidateData の内部メソッド
		/// </summary>
		/// <param name="station">
		/// ターゲットステーション
		/// PrinterStationList を参照
		/// </param>
		/// <param name="strData">
		/// 印刷するエミュレーションコマンドまたは文字配列
		/// </param>
		public override void ValidateData(PrinterStation station, string strData)
		{
			// Validates data with the station's parser after the same null check, character-set
			// conversion and CR LF handling as PrintNormal.
			lock(this){
				int lStation = (int)station;	// ここでキャストする

				// OpenClaim チェック
				CheckOpenClaimEnable();
				int iStationIndex = GetStationIndex(lStation);

				if(strData == null){
					throw new PosControlException(
						"The 2nd parameter is illegal.",
						(ErrorCode.Extended),
						1004);
				}

				// 変換文字列(0x0000～0x00FF)で作成した
				// 文字列からバイト配列を作成する。
				string strConvert = strData;
				if(CharacterSet == 254
						|| CharacterSet == 255){
					byte[] bData = null;
					try{
						bData = ConvertStringToBytes(strData, m_iBinaryConversion);
					}catch(PosControlException){
						throw new PosControlException(
							"The 2nd parameter is illegal.",
							ErrorCode.Extended, 1004);
					}

					char[] cData = new char[bData.Length];
					for(int i = 0; i < cData.Length; i++){
						cData[i] = (char)(bData[i] & 0xFF);
					}
					strConvert = new String(cData);
				}

				// CR LF から LF に置き換える
				strConvert = ReplaceCRLF(strConvert);

				try{
					string strNormalClass = m_astrXmlNormalClass[iStationIndex];
					// When the raw data contains neither ESC|cA nor ESC|rA, a parser class name
					// containing _thermal is used without that suffix; the test looks at strData,
					// not the converted string.
					if(strData.IndexOf("\u001B|cA") == -1
						&& strData.IndexOf(
							"\u001B|rA") == -1
						&& strNormalClass.IndexOf("_thermal") != -1){
						strNormalClass = strNormalClass.Replace("_thermal", "");
					}
					// The parser is created from the station's configured class and assembly
					// names. It is then given the station's command setter, the capabilities, the
					// SetBitmap holder when present, and this service.
					BaseAnalyzeESCSequence objParser = (BaseAnalyzeESCSequence)CreateInstance(
						strNormalClass,
						m_astrXmlNormalClassAssem[iStationIndex]);
					objParser.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
					objParser.SetDeviceCapability(m_objCapStruct);
					if(m_aobjSetBitmap[iStationIndex] != null){
						objParser.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
					}
					objParser.SetPrinterService(this);

					BasePrinterSetting setting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
					// The station's printer setting is attached to the parser only around its
					// ValidateData call and set back to null after it returns.
					objParser.SetDevicePrintersetting(setting);
					objParser.ValidateData(strConvert, m_objProperties, setting);
					objParser.SetDevicePrintersetting(null);
				}catch(PrinterCommandException ex){
					// PrinterCommandException keeps its own error code and extended code; any
					// other exception becomes code -1 with the original as the inner exception.
					throw new PosControlException(ex.GetMessage(),
						(ErrorCode)ex.GetErrorCode(), ex.GetErrorCodeExtended());
				}catch(System.Exception ex){
					throw new PosControlException(ex.Message,
						(ErrorCode)(-1), ex);
				}
			}
		}

		/// <summary>
		/// SetLogo の内部メソッド
		/// </summary>
		/// <param name="location">
		/// ロゴ印刷位置。以下の値から指定
		/// PTR_L_TOP: 上部ロゴ印刷位置
		/// PTR_L_BOTTOM: 下部ロゴ印刷位置
		/// </param>
		/// <param name="strData">
		/// 印刷するエミュレーションコマンドまたは文字列
		/// </param>
		public override void SetLogo(PrinterLogoLocation location, string strData)
		{
			lock(this){
				int lLocation = (int) location;
				// OpenClaim チェック
				CheckOpenClaimEnable();

				// Location must be 1 or 2; null data, or data containing the ESC|tL or ESC|bL
				// sequences, gives extended code 1004.
				if(lLocation < 1 || lLocation > 2){
					throw new PosControlException("The 1st parameter is illegal.",
						ErrorCode.Extended, 1004);
				}

				if(strData == null
					|| strData.IndexOf("\u001B|tL") != -1
					|| strData.IndexOf("\u001B|bL") != -1){
					throw new PosControlException("The 2nd parameter is illegal.",
						ErrorCode.Extended, 1004);
				}
				string strConvert = strData;
				if(CharacterSet == 254
						|| CharacterSet == 255){
					byte[] bData = null;
					try{
						bData = ConvertStringToBytes(strData, m_iBinaryConversion);
					}catch(PosControlException){
						throw new PosControlException("The 2nd parameter is illegal.",
							ErrorCode.Extended, 1004);
					}

					char[] cData = new char[bData.Length];
					for(int i = 0; i < cData.Length; i++){
						cData[i] = (char)(bData[i] & 0xFF);
					}
					strConvert = new String(cData);
				}
				// CR LF から LF に置き換える
				strConvert = ReplaceCRLF(strConvert);
				// The converted logo is set on every non-null station command setter. If an
				// IllegalParameterException occurs, stations handled earlier in the loop keep the
				// new logo.
				int iLength = m_aobjCommandSetter.Length;
				for(int i = 0; i < iLength; i++){
					if(m_aobjCommandSetter[i] != null){
						try{
							m_aobjCommandSetter[i].SetLogo(lLocation, strConvert);
						}catch (IllegalParameterException ex){
							throw new PosControlException(
								ex.GetMessage(), (ErrorCode)(-1), ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// ClearPrintArea の内部メソッド
		/// </summary>
		public override void ClearPrintArea()
		{
			// The station comes from the PageModeStation property; 0 gives extended code 1005, and
			// a station without a page-mode object returns without doing anything. Errors from the
			// page-mode object are wrapped with code -1.
			CheckOpenClaimEnable();
            int iStation = 0;
			iStation = m_objProperties.GetPageModeStation();
			if(iStation == 0){
				throw new PosControlException(
					"Invalid value is set to the PageModeStation property.",
					ErrorCode.Extended, 1005);
			}
			int iStationIndex = GetStationIndex(iStation);
			if(m_aobjPageMode[iStationIndex] == null){
				return;
			}
			try{
				m_aobjPageMode[iStationIndex].ClearPrintArea(m_objProperties);
			}catch (PrinterCommandException pex){
				throw new PosControlException(
					"clearPrintArea: Throw PrinterCommandException.",
					(ErrorCode)(-1), pex);
			}catch (IllegalParameterException iex){
				throw new PosControlException(
					"clearPrintArea: Throw IllegalParameterException.",
					(ErrorCode)(-1), iex);
			}
		}

		/// <summary>
		/// PageModePrint の内部メソッド
		/// </summary>
		/// <param name="objControl">
		/// PageMode印刷制御コード。PrinterPageModePrintControl を参照
		/// </param>
		public override void PageModePrint(PageModePrintControl objControl)
		{
			// OpenClaim チェック
			CheckOpenClaimEnable();
			// Open/Claim/DeviceEnabled チェック
			string strUposVersion
					= CommonProperties.GetUposVersion();
			if(strUposVersion == "false"){
				CheckInitialized();
			}

			// The station comes from PageModeStation, with 0 rejected, and it must support page
			// mode according to the properties, otherwise extended code 1003.
			int iStation = 0;
			iStation = m_objProperties.GetPageModeStation();
			if(iStation == 0){
				throw new PosControlException(
					"Invalid value is set to the PageModeStation property.",
					ErrorCode.Extended, 1005);
			}
			int iStationIndex = GetStationIndex(iStation);

			// Xml でPageModeがサポートされているかどうか
			if(!m_objProperties.GetCapStnPageMode(iStationIndex)){
				throw new PosControlException(
					"Station that was specified with the PageModeStation property"
					+ " is not supporting this function.",
					ErrorCode.Extended, 1003);
			}
			bool bAsync = m_objProperties.GetAsyncMode();
			// Controls 2 and 3 require page mode and print through PrintPageMode with the async
			// setting. Control 4 only checks for page mode. Control 1 returns if page mode is
			// already active and is refused while the station has a rotate object.
			switch((int)objControl){
			case 3:		// ページモード印刷
			{
				// ページモード中かどうか
				if(m_aobjPageMode[iStationIndex] == null
					|| !m_aobjPageMode[iStationIndex].IsPageMode()){
					throw new PosControlException(
						"Not pagemode printing.",
						ErrorCode.Extended, 1005);
				}
				PrintPageMode(iStationIndex, bAsync);
				break;
			}
			case 4:				// ページモード印刷キャンセル
			{
				// ページモード中かどうか
				if(m_aobjPageMode[iStationIndex] == null
					|| !m_aobjPageMode[iStationIndex].IsPageMode()){
					throw new PosControlException(
						"Not pagemode printing.",
						ErrorCode.Extended, 1005);
				}
				break;
			}
			case 2:				// ページモード印刷(領域保持)
			{
				// ページモード中かどうか
				if(m_aobjPageMode[iStationIndex] == null
					|| !m_aobjPageMode[iStationIndex].IsPageMode()){
					throw new PosControlException(
						"Not pagemode printing.",
						ErrorCode.Extended, 1005);
				}
				PrintPageMode(iStationIndex, bAsync);
				break;
			}
			case 1:			// ページモード開始
			{
				// ページモード中かどうか
				if(m_aobjPageMode[iStationIndex] != null){
					if(m_aobjPageMode[iStationIndex].IsPageMode()){
						return;
					}
				}
				// 回転印刷中かどうか
				if(m_aobjRotatePrint[iStationIndex] != null){
					throw new PosControlException(
						"Under rotation printing.",
						ErrorCode.Extended, 1005);
				}
				break;
			}
			default:
				throw new PosControlException("Parameter is illegal.",
					ErrorCode.Extended, 1004);
			}
			// A page-mode object is created only when none exists, which after the switch can only
			// happen for control 1. It starts from the station's current printer setting.
			if(m_aobjPageMode[iStationIndex] == null){
				InitializePageModeStation(iStationIndex);
				m_aobjPageMode[iStationIndex].SetStartSetting(
					m_objPrinterSetting.GetPrinterSetting(iStationIndex));
			}
			try{
				// SetMode applies the control value to the page-mode object; any failure is
				// wrapped with code -1.
				m_aobjPageMode[iStationIndex].SetMode((int)objControl,
					m_objProperties);
			}catch (System.Exception ex){
				throw new PosControlException("pageModePrint: setMode.",
					(ErrorCode)(-1), ex);
			}

			// PageMode印刷が行われない場合、インスタンスを開放する
			if(!m_aobjPageMode[iStationIndex].IsPageMode()){
				// If the object is not in page mode after SetMode, it is deleted, so later calls
				// see null for this station.
				DeletePageModeInstance(iStationIndex);
			}
		}
	}
}
