/*
 * Keeps the page-mode print areas of one printer station in a table keyed by their rectangle, and
 * turns them into one page-mode command sequence. SetMode enters or leaves page mode. While page
 * mode is on, AppendPrintData, AppendBarcodeData and AppendBitmapData find or create the area for
 * the current print rectangle, refresh its position, direction and emphasis, and pass the data to
 * it. GetPageModeData joins any commands buffered earlier with each area's data, inserts
 * printer-setting commands where settings differ, and wraps the result in printable-area,
 * page-mode-begin and page-print commands. ClearPrintArea removes, flushes or clears areas that
 * overlap a cleared rectangle. The command creator, the other collaborators and the start setting
 * must be set before any area is created, and the appending, mode and clearing methods lock on the
 * instance.
 */
using System;
using System.Collections;
using System.Drawing;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	//--------------------------------------------------------------------
	// コマンド生成関連処理を行う管理者クラスの基底クラス
	// <BR>機能: コマンド生成関連処理を行うクラスの実装用基底クラス</P>
	//--------------------------------------------------------------------
	public class CommonPageModeManager : BasePageMode
	{
		//----------------------------------------------------------
		// 外部にて設定される変数
		//----------------------------------------------------------
		//--------------------------------------------------------------------
		// デバイスケーパビリティ情報
		//--------------------------------------------------------------------
		protected DeviceCapabilityStruct m_objDeviceCapabilityStruct;
		//--------------------------------------------------------------------
		// コマンドクリエイタークラス
		//--------------------------------------------------------------------
		protected BaseCommandCreator m_objCommandCreator;
		//--------------------------------------------------------------------
		// 画像生成管理クラス
		//--------------------------------------------------------------------
		protected BaseSetBitmap m_objSetBitmap;
		//--------------------------------------------------------------------
		// サービスクラス
		//--------------------------------------------------------------------
		protected CommonPrinterService m_objCommonPrinterService;
		//--------------------------------------------------------------------
		// 印字統計情報
		//--------------------------------------------------------------------
		protected StatisticsPrintStruct m_objPrintStruct;
		//--------------------------------------------------------------------
		// プリンタ設定情報（ページモード開始時点）
		//--------------------------------------------------------------------
		protected BasePrinterSetting m_objStartPrinterSetting;
		//--------------------------------------------------------------------
		// プリンタ設定情報（ページモード終了時点）
		//--------------------------------------------------------------------
		protected BasePrinterSetting m_objEndPrinterSetting;
		//--------------------------------------------------------------------
		// プリンタ設定情報
		//--------------------------------------------------------------------
		protected BasePrinterSetting m_objCurrentPrinterSetting;
		//--------------------------------------------------------------------
		// PageMode状態フラグ(true:PageMode false:通常)
		//--------------------------------------------------------------------
		protected bool m_bPageMode;
		//--------------------------------------------------------------------
		// 対象ステーション
		//--------------------------------------------------------------------
		protected int m_iTargetStationIndex;
		//--------------------------------------------------------------------
		// 印字データのHash管理オブジェクト
		//--------------------------------------------------------------------
		protected Hashtable m_objPrintAreaTable;
		//--------------------------------------------------------------------
		// ページモード領域の最大サイズ
		//--------------------------------------------------------------------
		protected Size m_objMaxPageModeSize = new Size( 0, 0 );//MaxPageModeArea
		//--------------------------------------------------------------------
		// ページモード有無
		//--------------------------------------------------------------------
		protected int m_iPageModeDescriptor;//PageModeDescriptor
		//--------------------------------------------------------------------
		// ページモード印字濃度
		//--------------------------------------------------------------------
		protected int m_iPageModeDensity;

		//---------- 外部変更なし ----------
		//--------------------------------------------------------------------
		// コマンドバッファ
		//--------------------------------------------------------------------
		protected ByteArray m_objCommandBuffer;
		//--------------------------------------------------------------------
		// 印字データ生成エリア
		//--------------------------------------------------------------------
		protected Rectangle m_objCreateCommandArea;
		//--------------------------------------------------------------------
		// 強調モード情報
		//--------------------------------------------------------------------
		protected int m_iEmphasis;

		//--------------------------------------------------------------------
		// コンストラクタ
		//--------------------------------------------------------------------
		public CommonPageModeManager()
		{
			// The buffer is allocated here, but ClearCommandBuffer later sets it to null and
			// GetCommandBuffer recreates it on demand. m_bPageMode starts false, so every Append
			// method throws until SetMode enters page mode.
			m_objCommandBuffer = new ByteArray();
			m_objCreateCommandArea = new Rectangle();
			m_iEmphasis = 0;
		}

		//--------------------------------------------------------------------
		// 印刷濃度の取得
		//--------------------------------------------------------------------
		public virtual int GetDensity()
		{
			return m_iPageModeDensity;
		}

		//--------------------------------------------------------------------
		// 印刷濃度の設定
		//--------------------------------------------------------------------
		public virtual void SetDensity(int iPageModeDensity)
		{
			lock (this)
			{
				// The density is given to each area when it is created and to the page-mode-begin
				// command in GetPageModeData. A change while page mode is active would leave
				// existing areas on the old value, so it is rejected with a
				// PrinterCommandException.
				if (m_bPageMode)
				{
					throw new PrinterCommandException(-1,
						"setDensity function called in PageMode");
				}

				m_iPageModeDensity = iPageModeDensity;
			}
		}

		//--------------------------------------------------------------------
		// 印字ステーション情報の取得
		//--------------------------------------------------------------------
		public virtual int GetStation()
		{
			return m_iTargetStationIndex;
		}

		//--------------------------------------------------------------------
		// 画像生成管理クラスのインスタンスを設定
		//--------------------------------------------------------------------
		public virtual void SetImageInstance(BaseSetBitmap objSetBitmap)
		{
			lock (this)
			{
				// Like the other collaborator setters, this rejects null with code 1004.
				if (objSetBitmap == null)
				{
					throw new IllegalParameterException(1004, "objSetBitmap");
				}

				// Only areas created after this call receive the new instance, through
				// CreatePageModeAreaInstance. Areas already in the table keep the one they were
				// given.
				m_objSetBitmap = objSetBitmap;
			}
		}

		//--------------------------------------------------------------------
		// サービスクラスのインスタンスを設定
		//--------------------------------------------------------------------
		public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
			lock (this)
			{
				if (objCommonPrinterService == null)
				{
					throw new IllegalParameterException(1004, "objCommonPrinterService");
				}

				// The service is handed to the area on every AppendPrintData call, so a
				// replacement takes effect with the next text append, including for existing
				// areas.
				m_objCommonPrinterService = objCommonPrinterService;
			}
		}

		//--------------------------------------------------------------------
		// デバイスケーパビリティクラスのインスタンスを設定
		//--------------------------------------------------------------------
		public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapabilityStruct)
		{
			lock (this)
			{
				if (objDeviceCapabilityStruct == null)
				{
					throw new IllegalParameterException(1004, "objDeviceCapability");
				}

				m_objDeviceCapabilityStruct = objDeviceCapabilityStruct;
			}
		}

		//--------------------------------------------------------------------
		// コマンド生成管理クラスのインスタンスを設定
		//--------------------------------------------------------------------
		public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator)
		{
			lock (this)
			{
				if (objCommandCreator == null)
				{
					throw new IllegalParameterException(1004, "objCommandCreator");
				}

				m_objCommandCreator = objCommandCreator;
			}
		}

		//--------------------------------------------------------------------
		// 強調モードの設定
		//--------------------------------------------------------------------
		public virtual void SetEmphasis(int iEmphasis)
		{
			// A value of 1 makes GetPageModeData put bold-on and bold-off commands around the page
			// print command. The value is also pushed to the area on every append through
			// UpdateAreaProperties. This method takes no lock.
			m_iEmphasis = iEmphasis;
		}

		//--------------------------------------------------------------------
		// 印字統計情報の取得
		//--------------------------------------------------------------------
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			lock (this)
			{
				// The struct is null before InitializePageModeInstance and after DeleteInstance.
				if (m_objPrintStruct == null)
				{
					return null;
				}

				// The copy is returned before the counts are reset, so each call reports only what
				// was counted since the previous call.
				StatisticsPrintStruct objReturnStruct = (StatisticsPrintStruct)m_objPrintStruct.Clone();

				m_objPrintStruct.ResetCountData();

				return objReturnStruct;
			}
		}

		//--------------------------------------------------------------------
		// ページモード状態の取得
		//--------------------------------------------------------------------
		public virtual bool IsPageMode()
		{
			return m_bPageMode;
		}

		//--------------------------------------------------------------------
		// プリンタ設定情報（ページモード終了時点）の取得
		//--------------------------------------------------------------------
		public virtual BasePrinterSetting GetEndSetting()
		{
			// GetPageModeData sets this value. It is null before the first non-empty output and
			// after DeleteInstance.
			return m_objEndPrinterSetting;
		}

		//--------------------------------------------------------------------
		// プリンタ設定情報（ページモード開始時点）の取得
		//--------------------------------------------------------------------
		public virtual BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}

		//--------------------------------------------------------------------
		// プリンタ設定情報（ページモード開始時点）の設定
		//--------------------------------------------------------------------
		public virtual void SetStartSetting(BasePrinterSetting objStartPrinterSetting)
		{
			// A null argument is ignored and the previous start setting is kept.
			if (objStartPrinterSetting == null)
			{
				return;
			}

			// A clone is stored. Each area created later gets its own clone in
			// CreatePageModeAreaInstance, and AppendPageModePrintCommand falls back to this value
			// when there is no current setting.
			m_objStartPrinterSetting = (BasePrinterSetting)objStartPrinterSetting.Clone();
		}

		//--------------------------------------------------------------------
		// コマンドバッファの取得
		//--------------------------------------------------------------------
		protected virtual ByteArray GetCommandBuffer()
		{
			// ClearCommandBuffer sets the field to null, so code that appends to the buffer must
			// use this method rather than the field.
			if (m_objCommandBuffer == null)
			{
				m_objCommandBuffer = new ByteArray();
			}

			return m_objCommandBuffer;
		}

		//----------------------------------------------------------
		// 以下、状態管理の処理
		//----------------------------------------------------------
		//--------------------------------------------------------------------
		// ページモード管理クラスを初期化
		//--------------------------------------------------------------------
		public virtual void InitializePageModeInstance(int iStationIndex, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				// The station is stored before UpdateProperties because that method reads
				// per-station values through m_iTargetStationIndex.
				m_iTargetStationIndex = iStationIndex;

				UpdateProperties(objPrinterCommonProperties);

				// A new statistics struct is created on every initialization, which discards any
				// counts not yet read.
				m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
			}
		}

		//--------------------------------------------------------------------
		// 全てのプロパティ、データを初期化
		//--------------------------------------------------------------------
		public virtual void DeleteInstance()
		{
			// Areas are flushed and the buffer is cleared before the collaborators are released.
			// After this, the setters and SetStartSetting must be called again before new areas
			// are created, because creating an area clones the start setting. The area table
			// itself is emptied but not discarded.
			lock (this)
			{
				//---------- 印字データのXY座標情報を初期化 ----------
				DeleteAllPrintArea();

				//---------- コマンドバッファを初期化 ----------
				ClearCommandBuffer();

				//---------- プリンタサポート情報を初期化 ----------
				m_objDeviceCapabilityStruct = null;

				//---------- コマンドクリエイタークラスを初期化 ----------
				m_objCommandCreator = null;

				//---------- 画像生成処理を行うクラスを初期化 ----------
				m_objSetBitmap = null;

				//---------- 印字統計情報を初期化 ----------
				m_objPrintStruct = null;


				//---------- プリンター設定情報を初期化 ----------
				m_objStartPrinterSetting = null;
				m_objEndPrinterSetting = null;
				m_objCurrentPrinterSetting = null;
			}
		}

		//--------------------------------------------------------------------
		// 必要なプロパティの更新
		//--------------------------------------------------------------------
		public virtual void UpdateProperties(PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}

				// The maximum size reaches only areas created after this call, through
				// InitializePageMode. Existing areas keep the size they were given.
				Size objAreaSize = objPrinterCommonProperties.GetPageModeArea(m_iTargetStationIndex);

				m_objMaxPageModeSize = new Size(objAreaSize.Width, objAreaSize.Height);
				m_iPageModeDescriptor = objPrinterCommonProperties.GetPageModeDescriptor(m_iTargetStationIndex);
			}
		}

		//--------------------------------------------------------------------
		// (Jorunal EmulationのInterpreterのprintNormal対応)
		// printPageModeData対応
		// 文字列データが設定された文字列コマンド要素管理クラスのインスタンスを作成し、
		// 生成エリアのオブジェクトへ追加
		//--------------------------------------------------------------------
		public virtual void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				//---------- パラメータチェック ----------
				if (strData == null)
				{
					throw new IllegalParameterException(1004, "strData");
				}

				if (objPrinterSetting == null)
				{
					throw new IllegalParameterException(1004, "objPrinterSetting");
				}

				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}

				//---------- PageMode状態チェック ----------
				if (m_bPageMode == false)
				{
					throw new PrinterCommandException(-1,
						"appendPrintData not in PageMode");
				}

				// Areas are keyed by the current print-area rectangle. Two appends made while the
				// print area is (0,0,200,100) go to the same area. Changing the print area to
				// (0,100,200,100) starts a new area.
				Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);

				BasePageModeArea objPageModeArea = GetPageModeArea(objArea);

				// Position and direction are re-read on every append, so the area works with the
				// values current at this call rather than those it was created with.
				UpdateAreaProperties(objPageModeArea, objPrinterCommonProperties);

				// Only the text path hands the printer service to the area. The barcode and bitmap
				// paths do not.
				objPageModeArea.SetPrinterService(m_objCommonPrinterService);
				objPageModeArea.AppendPrintData(strData, objPrinterSetting, objPrinterCommonProperties);
			}
		}

		//--------------------------------------------------------------------
		// バーコードが設定されたバーコードコマンド要素管理クラスのインスタンスを作成し、
		// 生成エリアのオブジェクトへ追加
		//--------------------------------------------------------------------
		public virtual void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				//---------- パラメータチェック ----------
				if (objBarcodeStruct == null)
				{
					throw new IllegalParameterException(1004, "objBarcodeStruct");
				}

				if (objPrinterSetting == null)
				{
					throw new IllegalParameterException(1004, "objPrinterSetting");
				}

				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}

				//---------- PageMode状態チェック ----------
				if (m_bPageMode == false)
				{
					throw new PrinterCommandException(-1,
						"appendBarcodeData not in PageMode");
				}

				// This follows the same lookup-and-refresh sequence as AppendPrintData, without
				// setting the printer service.
				Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);

				BasePageModeArea objPageModeArea = GetPageModeArea(objArea);

				UpdateAreaProperties(objPageModeArea, objPrinterCommonProperties);

				objPageModeArea.AppendBarcodeData(objBarcodeStruct, objPrinterSetting, objPrinterCommonProperties);
			}
		}

		//--------------------------------------------------------------------
		// 印刷する為のPageModeImageStructとBasePrinterSettingを
		// 元に印刷データを作成する
		//--------------------------------------------------------------------
		public virtual void AppendBitmapData(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				//---------- パラメータチェック ----------
				if (objPageModeImageStruct == null)
				{
					throw new IllegalParameterException(1004, "objSidewayPrintImageStruct");
				}

				if (objPrinterSetting == null)
				{
					throw new IllegalParameterException(1004, "objPrinterSetting");
				}

				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}

				//---------- PageMode状態チェック ----------
				if (m_bPageMode == false)
				{
					throw new PrinterCommandException(-1,
						"appendBitmapData not in PageMode");
				}

				// This follows the same lookup-and-refresh sequence as AppendPrintData, without
				// setting the printer service.
				Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);

				BasePageModeArea objPageModeArea = GetPageModeArea(objArea);

				UpdateAreaProperties(objPageModeArea, objPrinterCommonProperties);

				objPageModeArea.AppendBitmapData(objPageModeImageStruct, objPrinterSetting, objPrinterCommonProperties);
			}
		}

		//--------------------------------------------------------------------
		// 印字指示
		//--------------------------------------------------------------------
		public virtual byte[] GetPageModeData(PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				//---------- Standard Mode ----------
				if (m_bPageMode == false)
				{
					// Outside page mode nothing is produced and no state is changed.
					return new byte[0];
				}

				//---------- 生成エリアのデータ作成 ----------
				Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);

				// 存在しない場合は実行されないと思われる
				// もし、されたら
				// 印刷するものがないコマンド文字列を出力する。
				GetPageModeArea(objArea);

				// The GetPageModeArea call above ensures an area exists for the current print
				// rectangle. The output begins with the commands that ClearPrintArea moved into
				// the command buffer, followed by the data of every area.
				ByteArray objBuffer = new ByteArray();

				//---------- CommandBufferとPageMode内の生成分を格納 ----------
				if (m_objCommandBuffer != null)
				{
					objBuffer.Append(m_objCommandBuffer.GetBytes());
				}

				// AppendPageModePrintCommand overwrites the current setting. It is saved here and
				// restored below, so repeated calls start from the same setting and emit the same
				// setting-change commands.
				BasePrinterSetting objPrinterSetting = m_objCurrentPrinterSetting;

				AppendPageModePrintCommand(objBuffer);

				// The setting in effect after the last area is kept as the end setting. Below it
				// supplies the font index for the bold commands, and GetEndSetting returns it.
				m_objEndPrinterSetting = (BasePrinterSetting)m_objCurrentPrinterSetting.Clone();

				m_objCurrentPrinterSetting = objPrinterSetting;

				//---------- 生成コマンドの反映 ----------
				byte[] tmpCommands = objBuffer.GetBytes();

				// With no data, the empty array is returned without the wrapping commands. The end
				// setting has already been updated at this point.
				if (tmpCommands.Length == 0)
				{
					// 何もデータがないならば出力しない
					return tmpCommands;
				}

				//---------- ページモードにおける印字エリアの大きさ設定（強調の為）----------
				// 1は水平,0は垂直
				ByteArray objCreateBuffer = new ByteArray();

				// 出力させるように追加部分
				// 最初に生成エリア情報をセット
				objCreateBuffer.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(objArea.Width, objArea.Height, 0, 1));
				// ページモード開始
				objCreateBuffer.Append(m_objCommandCreator.GetCommandPageModeBegin(m_iPageModeDensity));
				// 生成コマンドの反映
				objCreateBuffer.Append(tmpCommands);

				// The final order is printable-area size, page-mode begin with the density, area
				// data, bold on, page print, and bold off. Bold is switched on just before the
				// print command and off right after it. Any emphasis value other than 1 adds no
				// bold commands.
				if (m_iEmphasis == 1)
				{
					int iFontIndex = m_objEndPrinterSetting.GetFontIndex();
					objCreateBuffer.Append(
						m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, m_iTargetStationIndex));
				}

				// ページモードの印刷
				objCreateBuffer.Append(m_objCommandCreator.GetCommandPagePrint());

				if (m_iEmphasis == 1)
				{
					int iFontIndex = m_objEndPrinterSetting.GetFontIndex();
					objCreateBuffer.Append(
						m_objCommandCreator.GetCommandBold(iFontIndex, false, 0, 0, 0, m_iTargetStationIndex));
				}

				return objCreateBuffer.GetBytes();
			}
		}

		//--------------------------------------------------------------------
		// ページモード情報の設定
		//--------------------------------------------------------------------
		public virtual void SetMode(int iControl, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				bool bPageModeState = false;
				// Values 1 and 2 enter page mode, and 3 and 4 leave it. Any other value throws
				// code 1004 and leaves the state unchanged.
				switch (iControl)
				{
					case 3:
						//ExitPageModeの処理が同等だったため
					case 4:
						bPageModeState = false;
						break;
					//PageModeに入る
					case 1:
					case 2:
						bPageModeState = true;
						break;
					default:
						throw new IllegalParameterException(1004,
							"iControl");
				}

				if (bPageModeState == false)
				{
					// Leaving page mode discards every area and all buffered commands without
					// producing any output.
					DeleteAllPrintArea();

					ClearCommandBuffer();
				}
				else
				{
					//---------- この時点で初期化の確認 ----------
					//---------- プロパティface値のため、ここで各エリア初期化は不要
					Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
					// Entering page mode creates the area for the current print rectangle up
					// front. The properties are read only on this path.
					GetPageModeArea(objArea);
				}

				// The flag is set last, so if creating the area throws, the mode stays as it was.
				m_bPageMode = bPageModeState;
			}
		}

		//--------------------------------------------------------------------
		// 印刷データのリセット処理
		//--------------------------------------------------------------------
		public virtual void ClearPrintArea(PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objPrinterCommonProperties == null)
				{
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}

				Rectangle objArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
				// The page-mode area size and the current print rectangle are both read for the
				// target station.
				Size objPageModeSize = objPrinterCommonProperties.GetPageModeArea(m_iTargetStationIndex);

				// ページモード領域をクリアする場合、印刷エリア全体を対象にする場合は高速処理
				//例外：値が同じでも、ID_TYPEで違いがあったりした場合の対応は
				//PageModeの中で全てのオブジェクトを比較すれば対応可能
				if (objPageModeSize.Equals(objArea.Size))
				{
					// Only sizes are compared, not locations. With a page-mode area of 576x800, a
					// print area of (0,0,576,800) or of (10,10,576,800) takes this path. All areas
					// and buffered commands are dropped, and one empty area is recreated for the
					// rectangle.
					ClearCommandBuffer();
					DeleteAllPrintArea();

					// ページモード領域は印字領域に対応するオブジェクトを事前に生成しておく
					// オブジェクト一覧取得で処理を行う為、ここでオブジェクトを取得しておく
					GetPageModeArea(objArea);
					return;
				}

				// The entry keyed exactly by the cleared rectangle is removed first, so it is not
				// part of the key snapshot taken below.
				DeletePrintArea(objArea);

				// The keys are copied into an ArrayList so that the loop can delete entries
				// without invalidating its enumerator.
				IEnumerator tmpIEnum = new ArrayList(m_objPrintAreaTable.Keys).GetEnumerator();
				// 数個以上を個別に保持しているのであれば
				// その制御を行うクラスを作成して置き換えた方がよい
				Rectangle tmpKeyArea = new Rectangle(0, 0, 0, 0);
				// The union starts from the region whose data already sits in the command buffer.
				Rectangle tmpCreateArea = new Rectangle(m_objCreateCommandArea.Location, m_objCreateCommandArea.Size);
				bool bDeleted = false;

				// 全体ループ
				while (tmpIEnum.MoveNext())
				{
					tmpKeyArea = (Rectangle)tmpIEnum.Current;

					// Keys with an empty rectangle are neither deleted nor merged into the union.
					if (tmpKeyArea.IsEmpty == false)
					{
						// Contains includes the edges. When clearing (0,100,200,50), the key
						// (0,110,100,20) lies fully inside and is flushed and removed. The key
						// (0,80,200,40) only overlaps rows 100 to 120, so it stays in the table
						// and sets bDeleted.
						if (objArea.Contains(tmpKeyArea))
						{
							DeletePrintArea(tmpKeyArea);
						}
						else if (tmpKeyArea.IntersectsWith(objArea))
						{
							bDeleted = true;
						}

						// Both contained and overlapping keys are merged. Starting from an empty
						// area with the key (0,80,200,40), the union becomes (0,80,200,40).
						if (tmpCreateArea.IsEmpty)
						{
							tmpCreateArea = tmpKeyArea;
						}
						else
						{
							tmpCreateArea = Rectangle.Union(tmpCreateArea, tmpKeyArea);
						}
					}
				} // end while

				// 印刷済みデータを上書きしているエリアが存在する場合
				if (bDeleted)
				{
					//---------- CommandBufferにまで及んでいるので初期化
					ByteArray objCmdBuffer = GetCommandBuffer();

					// PageMode印刷コマンドを付加
					AppendPageModePrintCommand(objCmdBuffer);
					// エリアクリアのコマンドを付加
					AppendClearAreaCommand(objCmdBuffer, objArea);

					// PageMode内の全オブジェクトを削除
					DeleteAllPrintArea();

					// In the overlap case, the data of the remaining areas is first rendered into
					// the command buffer, then a clear command for the rectangle is added, and all
					// areas are dropped. The union recorded here lets later clears that touch this
					// region add their clear command to the buffer. No area is recreated; the next
					// append creates one.
					m_objCreateCommandArea = tmpCreateArea;
					return;
				}

				// 生成中のデータが印字データ領域に及んでいる場合
				if (m_objCreateCommandArea.IntersectsWith(objArea))
				{
					// No area overlaps, but data already moved to the buffer does. Only a clear
					// command is added, and no area is created for the rectangle.
					ByteArray objCmdBuffer = GetCommandBuffer();
					AppendClearAreaCommand(objCmdBuffer, objArea);
					return;
				}

				// 上書き対象ではない時
				GetPageModeArea(objArea);
			}
		}

		//----------------------------------------------------------
		// 以下に内部メソッドを記述
		//----------------------------------------------------------
		//--------------------------------------------------------------------
		// ページモード印字領域管理クラスのインスタンスを生成
		//--------------------------------------------------------------------
		protected virtual BasePageModeArea CreatePageModeAreaInstance(Rectangle objArea)
		{
			// A CommonPageModeArea is always created here. Subclasses can override this method to
			// create another area type.
			BasePageModeArea objPageModeArea = null;

			// MivolixCommonが利用しているクラスを生成
			objPageModeArea = new CommonPageModeArea();

			// ページモード制御に必要な情報を基底クラスで必要な情報を初期化
			objPageModeArea.InitializePageMode(m_iTargetStationIndex, m_objMaxPageModeSize, m_iPageModeDensity);

			// An IllegalParameterException from any setter is caught. The setters after it are
			// skipped, and the area is still returned and registered by GetPageModeArea.
			try
			{
				objPageModeArea.SetCommandCreator(m_objCommandCreator);
				objPageModeArea.SetDeviceCapability(m_objDeviceCapabilityStruct);
				objPageModeArea.SetImageInstance(m_objSetBitmap);
				// Each area gets its own clone of the start setting, so its changes stay separate
				// from the shared one. m_objStartPrinterSetting must be non-null here, since this
				// catch handles only IllegalParameterException.
				objPageModeArea.SetStartSetting((BasePrinterSetting)m_objStartPrinterSetting.Clone());
				objPageModeArea.SetPageModeArea(objArea);
			}
			catch (IllegalParameterException)
			{
			}

			return objPageModeArea;
		}

		//--------------------------------------------------------------------
		// プリンタの共通プロパティから印字データ生成処理で必要な情報を取得後、
		// PageModeAreaに反映
		//--------------------------------------------------------------------
		protected virtual void UpdateAreaProperties(BasePageModeArea objPageModeArea, PrinterCommonProperties objPrinterCommonProperties)
		{
			// Both positions and the direction are read for the target station.
			objPageModeArea.SetHorizontalPosition(objPrinterCommonProperties.GetPageModeHorizontalPosition(m_iTargetStationIndex));
			objPageModeArea.SetVerticalPosition(objPrinterCommonProperties.GetPageModeVerticalPosition(m_iTargetStationIndex));

			objPageModeArea.SetPrintDirection(objPrinterCommonProperties.GetPageModePrintDirection(m_iTargetStationIndex));

			objPageModeArea.SetEmphasis(m_iEmphasis);
		}

		//--------------------------------------------------------------------
		// 印刷データのHash管理オブジェクトから印刷データ生成領域に対応する
		// PageModeAreaを生成、又は取得する。
		//--------------------------------------------------------------------
		protected BasePageModeArea GetPageModeArea(Rectangle objArea)
		{
			BasePageModeArea objPageModeArea = null;

			// The table is created lazily on the first lookup.
			if (m_objPrintAreaTable != null)
			{
				// Rectangle is a value type compared by X, Y, Width and Height, so any rectangle
				// with equal coordinates finds the same entry.
				if (m_objPrintAreaTable.ContainsKey(objArea))
				{
					objPageModeArea = (BasePageModeArea)m_objPrintAreaTable[objArea];
				}
			}
			else
			{
				m_objPrintAreaTable = new Hashtable();
			}

			if (objPageModeArea == null)
			{
				// 印字データの格納先を生成エリアが存在しない場合は生成し
				// Hashエリア情報管理へ登録
				objPageModeArea = CreatePageModeAreaInstance(objArea);

				// The key is known to be absent here, so Add does not throw for a duplicate.
				m_objPrintAreaTable.Add(objArea, objPageModeArea);
			}

			return objPageModeArea;
		}

		//--------------------------------------------------------------------
		// 指定された印刷データ生成エリアに対応するPageModeAreaを削除
		//--------------------------------------------------------------------
		protected virtual void DeletePrintArea(Rectangle objArea)
		{
			if (m_objPrintAreaTable != null)
			{
				if (m_objPrintAreaTable.ContainsKey(objArea))
				{
					// The area is taken out of the table before FlushPageModeData is called on it.
					// After this it can no longer be reached through the table.
					BasePageModeArea objPageModeArea = (BasePageModeArea)m_objPrintAreaTable[objArea];

					// Hashのオブジェクトから削除
					m_objPrintAreaTable.Remove(objArea);

					objPageModeArea.SetPageModeArea(objArea);
					m_objPrintAreaTable.Remove(objArea);
					objPageModeArea.FlushPageModeData();
				}
			}
		}

		//--------------------------------------------------------------------
		// 指定された印刷データ生成エリアに対応するPageModeAreaを全て削除
		//--------------------------------------------------------------------
		protected virtual void DeleteAllPrintArea()
		{
			if (m_objPrintAreaTable != null)
			{
				// The enumerator is fetched again after every deletion, because removing an entry
				// from a Hashtable invalidates an existing enumerator. The loop ends once the
				// table is empty.
				IEnumerator objKeys = m_objPrintAreaTable.Keys.GetEnumerator();

				while (objKeys.MoveNext())
				{
					//---------- DeletePrintAreaが印刷エリアを削除し、同じ領域を生成して戻す仕様を反映 ----------
					DeletePrintArea((Rectangle)objKeys.Current);
					objKeys = m_objPrintAreaTable.Keys.GetEnumerator();
				}

				m_objPrintAreaTable.Clear();
			}
		}

		//--------------------------------------------------------------------
		// ページモード印刷コマンドの付加
		//--------------------------------------------------------------------
		protected virtual void AppendPageModePrintCommand(ByteArray objBuffer)
		{
			BasePageModeArea objPageModeArea = null;
			// Areas are visited in Hashtable enumeration order, which does not follow the order in
			// which they were created.
			IEnumerator objKeys = m_objPrintAreaTable.Keys.GetEnumerator();

			BasePrinterSetting objPrinterSetting = m_objCurrentPrinterSetting;
			BasePrinterSetting objCurrentSetting;
			BasePrinterSetting objStartPrinterSetting = null;

			Rectangle objArea = new Rectangle(0, 0, 0, 0);

			long lDiffType = 0;

			// When no current setting exists, for example after ClearCommandBuffer, the start
			// setting is used instead. At least one of the two must be non-null for the call
			// below.
			if (objPrinterSetting == null)
			{
				objPrinterSetting = m_objStartPrinterSetting;

			}

			// The initial difference comes from the independent properties. A non-zero value
			// forces a setting command before the first non-empty area.
			lDiffType = objPrinterSetting.GetIndependentProperties();

			while (objKeys.MoveNext())
			{
				objPageModeArea = (BasePageModeArea)m_objPrintAreaTable[objKeys.Current];
				objArea = objPageModeArea.GetPageModeArea();

				// An area with an empty rectangle produces no data and no statistics, and does not
				// advance the setting.
				if (objArea.IsEmpty == false)
				{
					objStartPrinterSetting = objPageModeArea.GetStartSetting();

					// 前印字エリアで使用したプリンタ設定情報と、現在の(次)印刷エリアの
					// プリンタ設定情報が異なる場合は、設定コマンドを挿入する。
					lDiffType |= objPrinterSetting.CompareProperties(objStartPrinterSetting);

					// Differences are accumulated with OR and reset after a command is emitted.
					// For example, if the initial value is 0 and the comparison returns 2, the
					// command for this area's start setting is appended and the value goes back to
					// 0.
					if (lDiffType != 0)
					{
						objBuffer.Append(
							m_objCommandCreator.GetAppendedCommand(lDiffType, objStartPrinterSetting));

						lDiffType = 0;
					}

					objBuffer.Append(objPageModeArea.GetPageModeData());


					// Each area's statistics are passed on right after its data is appended. A
					// null struct is ignored.
					UpdateStatisticsCount(objPageModeArea.GetStatisticsPrintStruct());

					objCurrentSetting = objPageModeArea.GetPrintSetting();

					// 設定が行われていなくても次のエリアで更に設定される
					// 初期値は属性毎に保持しておいた方が良いかも
					if (objCurrentSetting != null)
					{
						// The next area is compared against this area's print setting. A null
						// print setting keeps the previous one.
						objPrinterSetting = objCurrentSetting;
					}
				}
			}

			// A clone is stored, so later changes to an area's setting do not alter the current
			// setting.
			m_objCurrentPrinterSetting = (BasePrinterSetting)objPrinterSetting.Clone();
		}

		//--------------------------------------------------------------------
		// PageMode管理クラスのコマンドバッファを初期化
		//--------------------------------------------------------------------
		protected virtual void  ClearCommandBuffer()
		{
			// With the setting null, the next AppendPageModePrintCommand starts from the start
			// setting. With the buffer null, GetCommandBuffer recreates it. With the create area
			// empty, ClearPrintArea's intersection test on it is false.
			m_objCurrentPrinterSetting = null;
			m_objCommandBuffer = null;
			m_objCreateCommandArea = new Rectangle();
		}

		//--------------------------------------------------------------------
		// エリアのクリアコマンドをコマンドバッファに追加
		//--------------------------------------------------------------------
		protected virtual void AppendClearAreaCommand(ByteArray objBuffer, Rectangle objArea)
		{
			// The print area is set to the rectangle before the clear command, so the clear
			// applies to that rectangle.
			objBuffer.Append(m_objCommandCreator.GetCommandPageModePrintArea(objArea));
			objBuffer.Append(m_objCommandCreator.GetCommandPageModeClear());
		}

		//--------------------------------------------------------------------
		// 印刷済みの印刷統計情報を加算
		//--------------------------------------------------------------------
		protected virtual void UpdateStatisticsCount(StatisticsPrintStruct objStatistics)
		{
			// A null struct is ignored. For a non-null one, m_objPrintStruct must exist, which
			// InitializePageModeInstance ensures.
			if (objStatistics == null)
			{
				return;
			}

			// Six counters are passed from the area's struct to the manager's struct through its
			// setters.
			m_objPrintStruct.SetBarCodePrintedCount(objStatistics.GetBarCodePrintedCount());
			m_objPrintStruct.SetCharPrintedCount(objStatistics.GetCharPrintedCount());
			m_objPrintStruct.SetLineFeedCount(objStatistics.GetLineFeedCount());
			m_objPrintStruct.SetLinePrintedCount(objStatistics.GetLinePrintedCount());
			m_objPrintStruct.SetRecPaperCutCount(objStatistics.GetRecPaperCutCount());
			m_objPrintStruct.SetStampFireCount(objStatistics.GetStampFireCount());
		}
	}
}
