/*
 * Manages page-mode printing for one station through a Hashtable of print areas keyed by
 * Rectangle, each a CommonPageModeArea that builds its own command bytes. Collaborators and the
 * start printer setting must be set first, because each new area copies them when it is created.
 * SetMode enters or leaves page mode, and the Append methods route data to the area for the
 * current print area. ClearPrintArea drops areas or queues clear commands in a buffer, and
 * GetPageModeData wraps the buffer and all area data in begin and print commands.
 * m_objCurrentPrinterSetting holds the printer state after the last emitted area, so setting
 * commands are added only where states differ.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	using System;
	using System.Collections;
	using System.Drawing;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
	using jp.co.mivolix.upos.core.v1_11_0002.stat;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
	using jp.co.mivolix.uposcommon;

	/// <summary>
	/// ページモード管理クラス
	/// </summary>
	public class CommonPageModeManager : BasePageMode
	{
		/// <summary>
		/// デバイス性能情報オブジェクト
		/// </summary>
		protected DeviceCapabilityStruct m_objDeviceCapabilityStruct	= null;
		/// <summary>
		/// コマンド作成クラスのインターフェイスオブジェクト
		/// </summary>
		protected BaseCommandCreator		m_objCommandCreator		= null;
		/// <summary>
		/// ビットマップ設定クラスのインターフェイスオブジェクト
		/// </summary>
		protected BaseSetBitmap				m_objSetBitmap			= null;
		/// <summary>
		/// プリンタサービス
		/// </summary>
		protected CommonPrinterService		m_objCommonPrinterService = null;
		/// <summary>
		/// 統計情報クラスのオブジェクト
		/// </summary>
		protected StatisticsPrintStruct		m_objPrintStruct		= null;
		/// <summary>
		/// ページモード開始時プリンタ設定
		/// </summary>
		protected BasePrinterSetting		m_objStartPrinterSetting= null;
		/// <summary>
		/// ページモード終了時プリンタ設定
		/// </summary>
		protected BasePrinterSetting		m_objEndPrinterSetting	= null;
		/// <summary>
		/// ページモード印字済みプリンタ設定
		/// </summary>
		protected BasePrinterSetting		m_objCurrentPrinterSetting	= null;
		/// <summary>
		/// ページモードフラグ
		/// </summary>
		protected bool						m_bPageMode				= false;
		/// <summary>
		///　印刷対象のステーション
		/// </summary>
		protected int						m_iTargetStationIndex	= 0;
		/// <summary>
		/// ページモードプリントエリアテーブル
		/// </summary>
		protected Hashtable					m_objPrintAreaTable		= null;
		/// <summary>
		/// ページモード方向性設定
		/// </summary>
		protected int						m_iPageModeDescriptor	= 0;
		/// <summary>
		/// ページモード印字密度
		/// </summary>
		protected int						m_iPageModeDensity		= 0;
		/// <summary>
		/// 最大ページモード印字領域
		/// </summary>
		protected Size						m_objMaxPageModeSize	= new Size(0,0);
		/// <summary>
		/// コマンドのバッファ
		/// </summary>
		protected ByteArray					m_objCommandBuffer		= new ByteArray();
		/// <summary>
		/// コマンドを作成したエリア
		/// </summary>
		protected Rectangle					m_objCreateCommandArea	= new Rectangle();
		/// <summary>
		/// 強調印刷
		/// </summary>
		protected int						m_iEmphasis				= 0;

		/// <summary>
		/// ページモードの印字密度を得るメソッド
		/// </summary>
		/// <returns>ページモードの印字密度</returns>
		public virtual int GetDensity()
		{
			return m_iPageModeDensity;
		}

		/// <summary>
		/// ページモードの印字密度を設定するメソッド
		/// </summary>
		/// <param name="iPageModeDensity">ページモードの印字密度</param>
		/// <exception cref="PrinterCommandException">ページモード中</exception>
		public virtual void SetDensity(int iPageModeDensity)
		{
			// Density is copied into each area when it is created and sent with the begin command
			// in GetPageModeData, so it is locked while page mode is on to keep both in step.
			lock(this)
			{
				if(m_bPageMode)
				{
					// ページモード中にページモードの印字密度を設定しようとしています。
					throw new PrinterCommandException(
						-1, 
						"setDensity function called in PageMode");
				}
				m_iPageModeDensity = iPageModeDensity;
			}
		}
		/// <summary>
		/// 印刷対象のステーションを返すメソッド
		/// </summary>
		/// <returns>印刷対象のステーション</returns>
		public virtual int GetStation()
		{
			return m_iTargetStationIndex;
		}
	
		/// <summary>
		/// ビットマップ設定クラスのインターフェイスオブジェクトを設定するメソッド
		/// </summary>
		/// <param name="objSetBitmap">ビットマップ設定クラスのインターフェイスオブジェクト</param>
		/// <exception cref="IllegalParameterException">objSetBitmapがnullの場合</exception>
		public virtual void SetImageInstance(BaseSetBitmap objSetBitmap)
		{
			lock (this)
			{
				// Null is refused with code 1004; the stored reference is handed to each area
				// created afterwards, not to areas that already exist.
				if (objSetBitmap == null)
				{
					// objSetBitmap_Property_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objSetBitmap");
				}
				m_objSetBitmap = objSetBitmap;
			}
		}

		/// <summary>
		/// プリンタサービスの参照を設定するメソッド
		/// </summary>
		/// <param name="objCommonPrinterService">プリンタサービス</param>
		/// <exception cref="IllegalParameterException">プリンタサービスがnullの場合</exception>
		public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
			lock (this)
			{
				// Unlike the other collaborators, the printer service is not copied into an area
				// at creation; AppendPrintData passes it to the area on each call.
				if (objCommonPrinterService == null)
				{
					// Driver_Property_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objCommonPrinterService");
				}
				m_objCommonPrinterService = objCommonPrinterService;
			}
		}

		/// <summary>
		/// デバイス性能情報オブジェクトを設定するメソッド
		/// </summary>
		/// <param name="objDeviceCapabilityStruct">デバイス性能クラスのオブジェクト</param>
		/// <exception cref="IllegalParameterException">objDeviceCapabilityStructがnullの場合</exception>
		public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapabilityStruct)
		{
			lock (this)
			{
				if (objDeviceCapabilityStruct == null)
				{
					// objDeviceCapability_Property_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objDeviceCapability");
				}
				m_objDeviceCapabilityStruct = objDeviceCapabilityStruct;
			}
		}

		/// <summary>
		/// コマンド作成クラスのインターフェイスオブジェクトを設定するメソッド
		/// </summary>
		/// <param name="objCommandCreator">コマンド作成クラスのインターフェイスオブジェクト</param>
		/// <exception cref="IllegalParameterException">objCommandCreatorがnullの場合</exception>
		public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator)
		{
			lock (this)
			{
				if (objCommandCreator == null)
				{
					//objCommandCreator_Property_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objCommandCreator");
				}
				m_objCommandCreator = objCommandCreator;
			}
		}
		/// <summary>
		/// 強調印刷を設定するメソッド
		/// </summary>
		/// <param name="iEmphasis">強調印刷</param>
		public virtual void SetEmphasis(int iEmphasis)
		{
			// Neither locked nor checked; a value of 1 makes GetPageModeData wrap the page print
			// in bold on and off, and UpdateAreaProperties passes the value on to areas.
			m_iEmphasis = iEmphasis;
		}

		/// <summary>
		/// 統計情報クラスのオブジェクトを返すメソッド<br />
		/// 呼び出されたタイミングで、保存している情報をリセットする。
		/// </summary>
		/// <returns>統計情報クラスのオブジェクト</returns>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			StatisticsPrintStruct objClone = null;
			lock(this)
			{
				// Null until InitializePageModeInstance runs, and null again after DeleteInstance.
				if(m_objPrintStruct == null)
				{
					return null;
				}
				// A clone is returned and the live counts are then reset, so each call yields only
				// what was counted since the previous call.
				objClone = (StatisticsPrintStruct)m_objPrintStruct.Clone();
				m_objPrintStruct.ResetCountData();
			}
			return objClone;
		}

		/// <summary>
		/// ページモード処理中かどうかを返す。
		/// </summary>
		/// <returns>ページモードフラグ</returns>
		public virtual bool IsPageMode()
		{
			return m_bPageMode;
		}

		/// <summary>
		/// ページモード終了時のプリンタ設定を返す。
		/// </summary>
		/// <returns>ページモード終了時のプリンタ設定</returns>
		public virtual BasePrinterSetting GetEndSetting()
		{
			return m_objEndPrinterSetting;
		}

		/// <summary>
		/// ページモード開始時のプリンタ設定を返す。
		/// </summary>
		/// <returns>ページモード開始時のプリンタ設定</returns>
		public virtual BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}

		/// <summary>
		/// ページモード開始時のプリンタ設定を設定する。
		/// </summary>
		/// <param name="objStartPrinterSetting">ページモード開始時のプリンタ設定</param>
		public virtual void SetStartSetting(BasePrinterSetting objStartPrinterSetting)
		{
			// A null argument keeps the earlier setting. The stored setting is a clone, so later
			// changes by the caller do not reach it, and each new area gets a further clone.
			if(objStartPrinterSetting == null)
			{
				return;
			}
            m_objStartPrinterSetting = (BasePrinterSetting)objStartPrinterSetting.Clone();
		}

		/// <summary>
		///　コマンドバッファを返す
		/// </summary>
		/// <returns>コマンドバッファ</returns>
		protected virtual ByteArray GetCommandBuffer()
		{
			// ClearCommandBuffer sets the buffer to null, so it is rebuilt here on first use.
			if(m_objCommandBuffer == null)
			{
				m_objCommandBuffer = new ByteArray();
			}
			return m_objCommandBuffer;
		}

		/// <summary>
		/// ページモードのデータを初期化します。
		/// </summary>
		/// <param name="iStationIndex">ターゲットステーション</param>
		/// <param name="objPrinterCommonProperties">印刷共通プロパティ管理クラスのオブジェクト</param>
		public virtual void InitializePageModeInstance(int iStationIndex, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock(this)
			{
				// The station is set before UpdateProperties because that method reads it; the
				// statistics object is replaced, which discards earlier counts.
				m_iTargetStationIndex = iStationIndex;
				UpdateProperties(objPrinterCommonProperties);
				m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
			}
		}

		/// <summary>
		/// ページモードのデータを削除します。
		/// </summary>
		public virtual void DeleteInstance()
		{
			lock (this)
			{
				// Each area is flushed before its entry is dropped. m_bPageMode and the printer
				// service reference are left as they are.
				DeleteAllPrintArea();
				ClearCommandBuffer();
				m_objDeviceCapabilityStruct = null;
				m_objCommandCreator = null;
				m_objSetBitmap = null;
				m_objPrintStruct = null;
				m_objStartPrinterSetting = null;
				m_objEndPrinterSetting = null;
				m_objCurrentPrinterSetting = null;
			}
		}

		/// <summary>
		/// 印刷共通プロパティの内容でプロパティを更新する。
		/// </summary>
		/// <param name="objPrinterCommonProperties">印刷共通プロパティ管理クラスのオブジェクト</param>
		public virtual void UpdateProperties(PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objPrinterCommonProperties == null)
				{
					// objPrinterCommonProperties_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}

				Size objPageModePrintableSize;
				 // ページモードの印刷可能エリアの大きさを取得する
				objPageModePrintableSize = objPrinterCommonProperties.GetPageModeArea(m_iTargetStationIndex);
				// The maximum size reaches only areas created later; existing areas keep the size
				// they were built with.
				m_objMaxPageModeSize = new Size(objPageModePrintableSize.Width, objPageModePrintableSize.Height);
				m_iPageModeDescriptor = objPrinterCommonProperties.GetPageModeDescriptor(m_iTargetStationIndex);		
			}
		}

		/// <summary>
		/// AppendPrintData()が呼ばれたときにプリントデータを作成する。
		/// </summary>
		/// <param name="strData">印字データ</param>
		/// <param name="objPrinterSetting">プリンタ設定オブジェクト</param>
		/// <param name="objPrinterCommonProperties">印刷共通プロパティ管理クラスのオブジェクト</param>
		/// <exception cref="PrinterCommandException">ページモードでは無い</exception>
		public virtual void AppendPrintData(
			string strData, 
			BasePrinterSetting objPrinterSetting, 
			PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (strData == null)
				{
					// strData_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "strData");
				}
				if (objPrinterSetting == null)
				{
					// objPrinterSetting_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objPrinterSetting");
				}
				if (objPrinterCommonProperties == null)
				{
					// objPrinterCommonProperties_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}
				if (!m_bPageMode)
				{
					// PageModeでは無い場合
					throw new PrinterCommandException(-1, "appendPrintData not in PageMode");
				}
				// The area is looked up by the current page-mode print rectangle and created if
				// none matches, so data sent with the same rectangle accumulates in one area.
				// Position, direction and emphasis are refreshed on every call because a reused
				// area may hold older values.
				Rectangle objPageModePrintRect;
				BasePageModeArea objPageModeArea;
				// ページモードプリントエリアの属性を取得
				objPageModePrintRect = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
				// ページモードエリアを取得する
				objPageModeArea = GetPageModeArea(objPageModePrintRect);
				// ページモードエリアのプロパティを更新
				UpdateAreaProperties(objPageModeArea, objPrinterCommonProperties);
				// プリントエリアにプリンタサービスの参照を設定
				objPageModeArea.SetPrinterService(m_objCommonPrinterService);
				// ページモードエリアでプリントデータを作成
				objPageModeArea.AppendPrintData(strData, objPrinterSetting, objPrinterCommonProperties);
			}
		}

		/// <summary>
		/// AppendBarcodeData()が呼ばれたときにバーコードデータを作成する。
		/// </summary>
		/// <param name="objBarcodeStruct">バーコードの情報構造体</param>
		/// <param name="objPrinterSetting">プリンタ設定オブジェクト</param>
		/// <param name="objPrinterCommonProperties">印刷共通プロパティ管理クラスのオブジェクト</param>
		/// <exception cref="PrinterCommandException">ページモードでは無い</exception>
		public virtual void AppendBarcodeData(
			BarCodeCommandStruct objBarcodeStruct, 
			BasePrinterSetting objPrinterSetting, 
			PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objBarcodeStruct == null)
				{
					// objBarcodeStruct_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objBarcodeStruct");
				}
				if (objPrinterSetting == null)
				{
					// objPrinterSetting_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objPrinterSetting");
				}
				if (objPrinterCommonProperties == null)
				{
					// objPrinterCommonProperties_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}
				if (!m_bPageMode)
				{
					// PageModeでは無い場合
					throw new PrinterCommandException(-1, "appendBarcodeData not in PageMode");
				}
				// Same lookup and refresh as AppendPrintData, except that the printer service
				// reference is not passed to the area here.
				Rectangle objPageModePrintRect;
				BasePageModeArea objPageModeArea;
				// ページモードプリントエリアの属性を取得
				objPageModePrintRect = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
				// ページモードエリアを取得する
				objPageModeArea = GetPageModeArea(objPageModePrintRect);
				// ページモードエリアのプロパティを更新
				UpdateAreaProperties(objPageModeArea, objPrinterCommonProperties);
				// ページモードエリアでプリントデータを作成
				objPageModeArea.AppendBarcodeData(objBarcodeStruct, objPrinterSetting, objPrinterCommonProperties);
			}
		}


		/// <summary>
		/// AppendBitmapData()が呼ばれたときにビットマップデータを作成する。
		/// </summary>
		/// <param name="objPageModeImageStruct">イメージ情報</param>
		/// <param name="objPrinterSetting">プリンタ設定オブジェクト</param>
		/// <param name="objPrinterCommonProperties">共通プロパティオブジェクト</param>
		public virtual void AppendBitmapData(
			PageModeImageStruct objPageModeImageStruct, 
			BasePrinterSetting objPrinterSetting, 
			PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objPageModeImageStruct == null)
				{
					// Driver_Property_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objSidewayPrintImageStruct");
				}
				if (objPrinterSetting == null)
				{
					// objPrinterSetting_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objPrinterSetting");
				}
				if (objPrinterCommonProperties == null)
				{
					// objPrinterCommonProperties_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}
				if (!m_bPageMode)
				{
					// PageModeでは無い場合
					throw new PrinterCommandException(-1, "appendBitmapData not in PageMode");
				}
				// Same steps as AppendBarcodeData, with the image data handed to the area instead.
				Rectangle objPageModePrintRect;
				BasePageModeArea objPageModeArea;
				// ページモードプリントエリアの属性を取得
				objPageModePrintRect = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
				// ページモードエリアを取得する
				objPageModeArea = GetPageModeArea(objPageModePrintRect);
				// ページモードエリアのプロパティを更新
				UpdateAreaProperties(objPageModeArea, objPrinterCommonProperties);
				// ページモードエリアでプリントデータを作成
				objPageModeArea.AppendBitmapData(objPageModeImageStruct, objPrinterSetting, objPrinterCommonProperties);
			}
		}

		/// <summary>
		/// ページモードのデータを連接して返すメソッド
		/// </summary>
		/// <param name="objPrinterCommonProperties">印刷共通プロパティ管理クラスのオブジェクト</param>
		/// <returns>ページモードデータ</returns>
		public virtual byte[] GetPageModeData(PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				Rectangle objPageModePrintRect;
				ByteArray objPageModeData;
				BasePrinterSetting objTempPrinterSetting;
				byte[] pageModeData;
				// Outside page mode nothing is built and an empty array is returned.
				if (m_bPageMode == false)
				{
					return new byte[0];
				}
				// ページモードプリントエリアの属性を取得
				objPageModePrintRect = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);

				// ページモードエリアを取得する
				GetPageModeArea(objPageModePrintRect);
				// 新しくデータ連接用のByteArrayを生成（変数へ割り当て）
				objPageModeData = new ByteArray();
				// The GetPageModeArea call only makes sure an area exists for the current print
				// rectangle. The buffer holds commands queued earlier by ClearPrintArea, and these
				// go ahead of the area data.
				if(m_objCommandBuffer != null)
				{
					objPageModeData.Append(m_objCommandBuffer.GetBytes());
				}

				// AppendPageModePrintCommand moves m_objCurrentPrinterSetting forward. Its end
				// state is kept as a clone in m_objEndPrinterSetting and the field is then put
				// back, so a later call starts from the same printer state as this one.
				objTempPrinterSetting = m_objCurrentPrinterSetting;
				AppendPageModePrintCommand(objPageModeData);
				m_objEndPrinterSetting = (BasePrinterSetting)m_objCurrentPrinterSetting.Clone();
				m_objCurrentPrinterSetting = objTempPrinterSetting;
				pageModeData = objPageModeData.GetBytes();
				// When neither the buffer nor any area produced bytes, the size, begin and print
				// commands are left out and the empty array is returned.
				if(pageModeData.Length == 0)
				{
					return pageModeData;
				}

				// The order is printable-area size, begin with density, the collected data,
				// optional bold on, page print, then optional bold off. For example, a print
				// rectangle of 512 by 400 sends 512 and 400 as the area size, whatever its
				// location.
				ByteArray objTransactionData = new ByteArray();
				//ページモードで印字する印字可能エリアと、プロパティに設定されている印字可能エリアが異なることがあります。
				//ページモードで印字する印字可能エリアに、プロパティに設定されている印字可能エリアを適応する
                objTransactionData.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(objPageModePrintRect.Width, objPageModePrintRect.Height, 0, 1));
				// ページモードの開始コマンド
				objTransactionData.Append(m_objCommandCreator.GetCommandPageModeBegin(m_iPageModeDensity));
				//　コマンド連接
				objTransactionData.Append(pageModeData);
				// Bold is added only when emphasis is exactly 1, and it uses the font index from
				// the end setting.
				if(m_iEmphasis == 1)
				{
					int iFontIndex = m_objEndPrinterSetting.GetFontIndex();
                    objTransactionData.Append(m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, m_iTargetStationIndex));
				}
				// ページモードの印刷コマンド
				objTransactionData.Append(m_objCommandCreator.GetCommandPagePrint());
				// The matching bold-off command follows the page print.
				if(m_iEmphasis == 1)
				{
					int iFontIndex = m_objEndPrinterSetting.GetFontIndex();
                    objTransactionData.Append(m_objCommandCreator.GetCommandBold(iFontIndex, false, 0, 0, 0, m_iTargetStationIndex));
				}

				pageModeData = objTransactionData.GetBytes();
				return pageModeData;
			}
		}

		/// <summary>
		/// 印刷モードを設定する
		/// </summary>
		/// <param name="objPrinterCommonProperties">印刷共通プロパティ管理クラスのオブジェクト</param>
		/// <param name="iControl">ページモードの制御値</param>
		/// <exception cref="IllegalParameterException">無効な値が指定された場合</exception>
		public virtual void SetMode(int iControl, PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				bool bChkPageMode = false;
				Rectangle objPrintArea;

				// 0x01 and 0x02 turn page mode on, 0x03 and 0x04 turn it off, and any other value
				// throws code 1004 before any state changes.
				switch (iControl)
				{
					case 0x03: 
						bChkPageMode = false;
						break;
					case 0x01: 
						bChkPageMode = true;	// TRUE=PageMode
						break;
					case 0x02: 
						bChkPageMode = true;	// TRUE=PageMode
						break;
					case 0x04: 
						bChkPageMode = false;
						break;
					default: 
						throw new IllegalParameterException(1004, "iControl");
				}

				// Leaving page mode flushes and drops every area and clears the buffer; entering
				// keeps existing areas and makes sure one exists for the current print rectangle.
				if(bChkPageMode == false)
				{
					DeleteAllPrintArea();
					ClearCommandBuffer();
				}
				else
				{ 
					// ページモードの印刷領域を取得
					objPrintArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);
					// ページモードエリアを取得する
					GetPageModeArea(objPrintArea);
				}
				m_bPageMode = bChkPageMode;
			}
		}

		/// <summary>
		/// ClearPrintAreaメソッド
		/// </summary>
		/// <param name="objPrinterCommonProperties">印刷共通プロパティ管理クラスのオブジェクト</param>
		public virtual void ClearPrintArea(PrinterCommonProperties objPrinterCommonProperties)
		{
			lock (this)
			{
				if (objPrinterCommonProperties == null)
				{
					// objPrinterCommonProperties_PageMode_nullion_Exception
					throw new IllegalParameterException(1004, "objPrinterCommonProperties");
				}
				Rectangle objPrintArea;
				objPrintArea = objPrinterCommonProperties.GetPageModePrintArea(m_iTargetStationIndex);

				Size objPageModeSize;
				objPageModeSize = objPrinterCommonProperties.GetPageModeArea(m_iTargetStationIndex);
		
				// Only sizes are compared, not locations. With a page-mode area of 512 by 400, a
				// print rectangle at 10,10 of size 512 by 400 also counts as the whole page, so
				// all areas and buffered commands are thrown away and a fresh area is made.
				if (objPageModeSize.Equals(objPrintArea.Size))
				{
					ClearCommandBuffer();
					DeleteAllPrintArea();
					GetPageModeArea(objPrintArea);
					return;
				}
				// The area that exactly matches the print rectangle is flushed and removed first.
				DeletePrintArea(objPrintArea);
				// Keys are copied into an ArrayList because DeletePrintArea removes entries during
				// the loop, which would invalidate an enumerator over the Hashtable itself.
				IEnumerator enm = new ArrayList(m_objPrintAreaTable.Keys).GetEnumerator();
				Rectangle objAreaWork = new Rectangle(0,0,0,0);
				// The running union starts from the region already written into the buffer and
				// grows by every non-empty remaining area, whether or not that area gets deleted.
				Rectangle objSumClearArea = new Rectangle(m_objCreateCommandArea.Location,m_objCreateCommandArea.Size);
				bool	IsSplit   = false;
				while (enm.MoveNext())
				{
					objAreaWork = new Rectangle(((Rectangle)enm.Current).Location,((Rectangle)enm.Current).Size);
					if (objAreaWork.IsEmpty == false)
					{
						// Areas wholly inside the rectangle are dropped because the clear covers
						// them; an area that only partly overlaps cannot be trimmed, so it marks a
						// split.
						if (objPrintArea.Contains(objAreaWork))
						{
							DeletePrintArea(objAreaWork);
						}
						else if (objAreaWork.IntersectsWith(objPrintArea))
						{
							IsSplit = true;
						}
						if (objSumClearArea.IsEmpty)
						{
							objSumClearArea = objAreaWork;
						}
						else
						{
							objSumClearArea = Rectangle.Union(objSumClearArea,objAreaWork);
						}
					}
				}
				// On a split, every remaining area is rendered into the buffer now, the clear
				// command follows, the areas are discarded, and the buffered region becomes the
				// union. Example with nothing buffered yet: area 0,0,100,100 and clear rectangle
				// 50,50,100,100 overlap partly, so the area's data is written, then the clear, and
				// the recorded region becomes 0,0,100,100.
				if (IsSplit)
				{
					ByteArray objByteArray = GetCommandBuffer();
					AppendPageModePrintCommand(objByteArray);
					AppendClearAreaCommand(objByteArray,objPrintArea);
					DeleteAllPrintArea();
					m_objCreateCommandArea = objSumClearArea;
				}
				else
				{
					// Without a split, a clear command is queued only if the rectangle overlaps
					// what the buffer already draws; otherwise an empty area is registered for the
					// rectangle.
					if(m_objCreateCommandArea.IntersectsWith(objPrintArea))
					{
						ByteArray objByteArray2 = GetCommandBuffer();
						AppendClearAreaCommand(objByteArray2,objPrintArea);
					}
					else
					{
						GetPageModeArea(objPrintArea);
					}
				}
			}
		}

		/// <summary>
		/// ページモードエリアのインスタンスを作成して返すメソッド
		/// </summary>
		/// <param name="objArea">ページモードエリア</param>
		/// <returns>作成したインスタンス</returns>
		protected virtual BasePageModeArea CreatePageModeAreaInstance(Rectangle objArea)
		{
			BasePageModeArea objPageModeArea = null;
			
			// The area is set up with the station, maximum size and density held at this moment.
			objPageModeArea = new CommonPageModeArea();

			objPageModeArea.InitializePageMode(
				m_iTargetStationIndex, 
				m_objMaxPageModeSize,
				m_iPageModeDensity);
			// If any of these setters throws IllegalParameterException, the remaining setters are
			// skipped, and the partly set up area is still returned and then stored by
			// GetPageModeArea.
			try 
			{
				objPageModeArea.SetCommandCreator(m_objCommandCreator);
				objPageModeArea.SetDeviceCapability(m_objDeviceCapabilityStruct);
				objPageModeArea.SetImageInstance(m_objSetBitmap);
				objPageModeArea.SetStartSetting((BasePrinterSetting)m_objStartPrinterSetting.Clone());
				objPageModeArea.SetPageModeArea(objArea);
			}
			catch (IllegalParameterException)
			{
			}
			return objPageModeArea;
		}
		/// <summary>
		/// 印刷共通プロパティで設定されている内容でページモードエリアのプロパティを更新
		/// </summary>
		/// <param name="objPageModeArea">ページモードエリア</param>
		/// <param name="objPrinterCommonProperties">印刷共通プロパティ管理クラスのオブジェクト</param>
		protected virtual void UpdateAreaProperties(
			BasePageModeArea objPageModeArea,
			PrinterCommonProperties objPrinterCommonProperties)
		{
			// Values are read for this station on each call, so a reused area follows the latest
			// position, direction and emphasis.
			objPageModeArea.SetHorizontalPosition(objPrinterCommonProperties.GetPageModeHorizontalPosition(m_iTargetStationIndex));
			objPageModeArea.SetVerticalPosition(objPrinterCommonProperties.GetPageModeVerticalPosition(m_iTargetStationIndex));
			objPageModeArea.SetPrintDirection(objPrinterCommonProperties.GetPageModePrintDirection(m_iTargetStationIndex));
			objPageModeArea.SetEmphasis(m_iEmphasis);
		}

		/// <summary>
		/// ページモードエリアを返すメソッド
		/// </summary>
		/// <param name="objArea">ページモードプリントエリア</param>
		/// <returns>ページモードエリア</returns>
		protected BasePageModeArea GetPageModeArea(Rectangle objArea)
		{
			BasePageModeArea objPageModeArea = null;
			// The table is created lazily. Rectangle compares by location and size, so any
			// rectangle with the same four values finds the same area.
			if (m_objPrintAreaTable != null)
			{
				if (m_objPrintAreaTable.ContainsKey(objArea))
				{
					objPageModeArea = (BasePageModeArea)m_objPrintAreaTable[objArea];
				}
			}
			else
			{
				m_objPrintAreaTable = new Hashtable();
			}

			// A miss creates and stores a new area, so every call leaves an entry for the
			// rectangle.
			if (objPageModeArea == null)
			{
				// ページモードエリアのインスタンスが無かったら作成する
				objPageModeArea = CreatePageModeAreaInstance(objArea);
				// 作成したページモードエリアをテーブルへ挿入
				m_objPrintAreaTable.Add(objArea, objPageModeArea);
			}
			return objPageModeArea;
		}

		/// <summary>
		/// 指定したプリントエリアを削除処理
		/// </summary>
		/// <param name="objArea">ページモードプリントエリア</param>
		protected virtual void DeletePrintArea(Rectangle objArea)
		{
			// A missing table or an unknown rectangle makes this a no-op.
			if (m_objPrintAreaTable == null)
			{
				return;
			}
			if (!m_objPrintAreaTable.ContainsKey(objArea))
			{
				return;
			}
			BasePageModeArea objPageModeArea = null;
			// The area is taken out of the table, given its own rectangle, and told to flush its
			// pending data.
			objPageModeArea = (BasePageModeArea)m_objPrintAreaTable[objArea];
			m_objPrintAreaTable.Remove(objArea);
			objPageModeArea.SetPageModeArea(objArea);
			m_objPrintAreaTable.Remove(objArea);
			objPageModeArea.FlushPageModeData();
			objPageModeArea = null;
		}

		/// <summary>
		///  全ページモードプリントエリアを削除処理
		/// </summary>
		/// <remarks>
		/// 設定されているすべてのページモードプリントエリアを削除し、
		/// テーブルの中身をクリアします。
		/// </remarks>
		protected virtual void DeleteAllPrintArea()
		{
			if (m_objPrintAreaTable != null)
			{
				// A fresh enumerator is taken after each deletion because removing an entry
				// invalidates the old one; the loop ends when the table is empty.
				IEnumerator enm = m_objPrintAreaTable.Keys.GetEnumerator();
				while (enm.MoveNext())
				{
					DeletePrintArea((Rectangle)enm.Current);
					enm = m_objPrintAreaTable.Keys.GetEnumerator();
				}
				m_objPrintAreaTable.Clear();
			}
		}

		/// <summary>
		/// 各ページモードエリアの印字コマンドを連接する。
		/// </summary>
		/// <param name="objBuffer">ページモードコマンドのバッファ</param>
		protected virtual void AppendPageModePrintCommand(ByteArray objBuffer)
		{
			BasePageModeArea objPageModeArea	= null;
			// Areas are visited in Hashtable enumeration order, not in the order they were added.
			IEnumerator enm						= m_objPrintAreaTable.Keys.GetEnumerator();
			BasePrinterSetting objCurrentPrinterSetting = m_objCurrentPrinterSetting;
			BasePrinterSetting objPrevPrinterSetting = null;
			BasePrinterSetting objStartPrinterSetting = null; 
			Rectangle objPageModePrintArea	= new Rectangle(0,0,0,0);
			long	lIndependentProperties	= 0;

			// If nothing has been rendered since the last ClearCommandBuffer, the start setting
			// serves as the baseline.
			if (objCurrentPrinterSetting == null)
			{
				objCurrentPrinterSetting = m_objStartPrinterSetting;
			}
			
			// 印字していないプロパティを保持する
			lIndependentProperties = objCurrentPrinterSetting.GetIndependentProperties();

			// The independent property bits of the baseline are carried into the loop and sent
			// with the first area that is emitted.
			while (enm.MoveNext())
			{
				// ページモードエリア情報
				objPageModeArea = (BasePageModeArea)m_objPrintAreaTable[enm.Current];

				// 印刷済みでなければ作成、印刷をすませていればスキップする
				objPageModePrintArea = objPageModeArea.GetPageModeArea();
				// Areas with an empty rectangle are skipped.
				if (!objPageModePrintArea.IsEmpty)
				{
					// 直前のスタート設定
					objStartPrinterSetting = objPageModeArea.GetStartSetting();
			
					// プロパティ、フォント印字は最初のページモードデータ印字時のみ連接する
					lIndependentProperties = objCurrentPrinterSetting.CompareProperties(objStartPrinterSetting) |lIndependentProperties;

					// The bits mark properties where the running state differs from the area's
					// start setting, plus any carried bits. When any bit is set, commands that
					// bring the printer to the area's start setting are added and the bits are
					// cleared, so carried bits go out only once.
					if (lIndependentProperties != 0)
					{
						objBuffer.Append(m_objCommandCreator.GetAppendedCommand(lIndependentProperties, objStartPrinterSetting));
						lIndependentProperties = 0;
					}
					// ページモードコマンド連接
					objBuffer.Append(objPageModeArea.GetPageModeData());

					// 統計情報
					UpdateStatisticsCount(objPageModeArea.GetStatisticsPrintStruct());
					// ページモードで印字決定されたプリンタ設定
					objPrevPrinterSetting = objPageModeArea.GetPrintSetting();
					// The area's final setting becomes the baseline for the next area; if the area
					// reports none, the previous baseline stays.
					if (objPrevPrinterSetting != null)
					{
						objCurrentPrinterSetting = objPrevPrinterSetting;
					}
				}
			}
			
			// A clone is stored so that later edits to an area's setting do not change the tracked
			// state.
			m_objCurrentPrinterSetting = (BasePrinterSetting)objCurrentPrinterSetting.Clone();
		}

		/// <summary>
		/// コマンドバッファをクリア
		/// </summary>
		protected virtual void ClearCommandBuffer()
		{
			// Nulling the current setting makes the next rendering start from the start setting.
			// GetCommandBuffer rebuilds the buffer, and the empty rectangle tells ClearPrintArea
			// that nothing has been rendered.
			m_objCurrentPrinterSetting	= null;
			m_objCommandBuffer			= null;
			m_objCreateCommandArea		= new Rectangle();
		}
		/// <summary>
		/// 印刷エリアをクリアするコマンドを追加する
		/// </summary>
		protected virtual void AppendClearAreaCommand(ByteArray objBuffer,Rectangle objArea)
		{
			// The print-area command comes first so that the following clear acts on that
			// rectangle.
			objBuffer.Append(m_objCommandCreator.GetCommandPageModePrintArea(objArea));
			objBuffer.Append(m_objCommandCreator.GetCommandPageModeClear());
		}

		/// <summary>
		/// 統計情報加算
		/// </summary>
		/// <param name="objStatistics">統計情報</param>
		protected virtual void UpdateStatisticsCount(StatisticsPrintStruct objStatistics)
		{
			// Null statistics are ignored.
			if (objStatistics == null)
			{
				return;
			}

			// Each of the area's six counts is passed to the matching setter of the live
			// statistics object.
			m_objPrintStruct.SetBarCodePrintedCount(objStatistics.GetBarCodePrintedCount());
			m_objPrintStruct.SetCharPrintedCount(objStatistics.GetCharPrintedCount());
			m_objPrintStruct.SetLineFeedCount(objStatistics.GetLineFeedCount());
			m_objPrintStruct.SetLinePrintedCount(objStatistics.GetLinePrintedCount());
			m_objPrintStruct.SetRecPaperCutCount(objStatistics.GetRecPaperCutCount());
			m_objPrintStruct.SetStampFireCount(objStatistics.GetStampFireCount());	
		}
	}
}
