// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/disp/CommonDisplayService.cs).
using System;
using System.Reflection;
using System.Threading;
using Opos.PointOfService.BasicShimServiceObjects;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.glyph;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommHelper;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// LineDisplay共通クラス
	/// </summary>
	public class CommonDisplayService: LineDisplayShimBasic, CheckHealthCallback, CheckHealthCallbackInteractive, jp.co.mivolix.uposcommon.util.BaseConfigProperties 
	{
		protected bool m_bStatusUpdateDone = false;
		
		#region Version 1.2
		private int m_iPreviousPowerState = 0;
		#endregion
		
		/// <summary>LineDisplay機種依存情報</summary>
		protected BaseXMLDeviceInfo m_objXMLDeviceInfo = null;
		/// <summary>LineDisplay例外作成クラス</summary>
		protected jp.co.mivolix.upos.core.v1_14_0001T1.pntr.BaseUPOSExceptionCreator m_objExceptionCreator = null;
		/// <summary>ディスプレーウィンドウ基本クラス</summary>
		protected BaseDisplayWindow[] m_aobjBaseDisplayWindow = null;
		/// <summary>ディスプレーウィンドウの番号を設定したテーブル</summary>
		protected int[] m_aiWindowNumber = null;
		/// <summary>ディスプレーポート管理クラス</summary>
		protected DisplayPortControl m_objDisplayPortControl = null;
		/// <summary>エスケープシーケンス判定用保有構造体(テキストウィンドウ用)</summary>
		protected CapEscapeSequenceStruct m_objCapEscapeSequenceStruct = null;
		/// <summary>イメージ登録クラス</summary>
		protected BaseSetImage m_objBaseSetImage = null;
		/// <summary>イメージ再登録フラグ</summary>
		protected bool m_bChangeImageRegistry = false;
		/// <summary>ポートオープン時のポート種別</summary>
		protected int m_iPortType = 0;
		/// <summary>コネクションエラーが発生したカウント</summary>
		protected int m_iClaimErrorCount = 0;
		/// <summary>ディスプレーサービスコマンドクラス</summary>
		protected DisplayServiceCommand m_objCommand = null;
		/// <summary>ディスプレーウィンドウの継承先クラス名を持った構造体</summary>
		protected ClassNameStruct m_objWindowClassName = null;
		
		/// <summary>Descriptorの値設定テーブル</summary>
		protected int[] m_aiDescriptors = null;
		/// <summary>Marqueeタイプ不可中設定保持テーブル</summary>
		protected int[] m_aiDisableMarqueeType = null;
		/// <summary>Marqueeフォーマット不可中設定保持テーブル</summary>
		protected int[] m_aiDisableMarqueeFormat = null;
		/// <summary>文字間ウェイト不可中設定保持テーブル</summary>
		protected int[] m_aiDisableIChar = null;
		/// <summary>行間設定値</summary>
		protected int m_iLineSpacing = 0;
		
		/// <summary>可能な最大ウィンドウ数</summary>
		protected int m_iMaxWindowCount = 0;
		/// <summary>サポートしているフォント数</summary>
		protected int m_iSupportFontCount = 0;
		/// <summary>フォント指定コマンドを持つラッピングクラス</summary>
		protected DisplayGlyph[] m_aobjDisplayGlyph = null;
		/// <summary>デフォルトのフォントタイプ</summary>
		protected int m_iGlyphDefaultFont = 0;
		/// <summary>文字幅</summary>
		protected int[] m_aiCharacterWidth = null;
		/// <summary>文字高さ</summary>
		protected int[] m_aiCharacterHeight = null;
		/// <summary>２バイト文字幅</summary>
		protected int m_iMultibyteWidth = 0;
		/// <summary>２バイトコマンド指定ESC指定</summary>
		protected bool m_bSupportMultibyteCommand = false;
		
		/// <summary>次回 CreateWindow にてグラフィックウィンドウを作成するか</summary>
		protected bool m_bNextCreateGraphic = false;
		/// <summary>破壊透過ON</summary>
		protected bool m_bTransparent = false;
		/// <summary>文字ウィンドウの最大行数</summary>
		protected int m_iMaxCharacterRows = 0;
		/// <summary>文字ウィンドウの最大列数</summary>
		protected int m_iMaxCharacterColumns = 0;
		/// <summary>グラフィックウィンドウの最大行数</summary>
		protected int m_iMaxGraphicRows = 0;
		/// <summary>グラフィックウィンドウの最大列数</summary>
		protected int m_iMaxGraphicColumns = 0;
		
		#region Version 1.2
		protected bool m_bDuringDeviceEnabled = false;
		protected bool m_bInitialized = false;
		public jp.co.mivolix.upos.core.v1_14_0001T1.disp.io.DisplayIntializationThread m_InitThread = null;
		
		#region Properties
		/// <summary>DeviceEnableプロパティ</summary>
		public override bool DeviceEnabled
		{
			get
			{
				CheckOpen();
				return base.DeviceEnabled;
			}
			set
			{
				// The string returned by GetUposVersion selects between two enable paths. With
				// "false", enabling checks the power status first, registers this service with the
				// port control and runs device initialization. With "true", EnableDevice is called
				// directly.
				lock(this)
				{
					CheckOpenClaim();
					string strValue = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
					// On the "true" path, clearing this flag makes EnableDevice register the
					// status listener again.
					if(strValue == "true"){
						
						m_bStatusUpdateDone = false;
					}
					
					if(strValue == "false"){
						try
						{
							if(value)
							{
								// A power status of 4 raises the power-off error, but only when
								// the device is currently disabled. Re-enabling an already enabled
								// device skips the check.
								int iPowerStatus = m_objDisplayPortControl.checkPowerstatus();
								if (iPowerStatus == 4 && !base.DeviceEnabled)
									throw new PrinterStateException(2002, "The power supply of the device is off.");
							}
						}
						catch(PrinterStateException oStateException)
						{
							// The PrinterStateException is wrapped with code 102 so that
							// CreateException passes it to the exception creator. That produces
							// the standard PosControlException for a power-off condition.
							try
							{
								throw new DisplayIOException(102, oStateException.GetMessage(), oStateException);
							}
							catch(DisplayIOException oIOException)
							{
								CreateException(oIOException);
							}
						}
					}
					// Setting the value the device already has does nothing. This comparison comes
					// after the power check, so enabling an already enabled device never reaches
					// the "power off" error.
					if(base.DeviceEnabled == value)
						return;
					if(strValue == "false"){
						
						// On the "false" path base.DeviceEnabled is set here, before
						// initialization. EnableDevice and DisableDevice then set it again.
						m_objDisplayPortControl.setDisplayservice(this);
						base.DeviceEnabled = value;
					}
					if(value)
					{
						#region Version 1.2
						// Resetting the previous power state means the first power event after
						// enabling is always queued, even if the state matches the one reported
						// before the last disable.
						m_iPreviousPowerState = 0;
						#endregion
						if(strValue == "false"){
						// This flag tells ThreadIntialize_Display that an enable is in progress.
						// Only when it is set does the initialization thread finish enabling the
						// device.
						m_bDuringDeviceEnabled = true;
						m_objDisplayPortControl.Device_Intialize(m_objServiceHelper);
						// Once initialization has already completed, enabling runs synchronously.
						// Otherwise only the status listener is set up here, and the
						// initialization thread calls EnableDevice later.
						if(m_bInitialized){
								
								EnableDevice();
						}
						else{
							
								DeviceStatusUpdate();
						}
						}
						if(strValue == "true"){
							EnableDevice();
						}
					}
					else
					{
						// Disabling clears the flag so that the next enable registers the
						// DisplayStatusEvent handler again.
						m_bStatusUpdateDone = false;
						DisableDevice();
					}
				}
			}
		}
		#endregion
		
		
		
		#region CheckHealthText プロパティ
		///<summary>CheckHealthText プロパティ</summary>
		public override string CheckHealthText
		{
			get
			{
				CheckOpen();
				return m_objProperties.GetCheckHealthText();
			}
		}
		#endregion
		
		#region CapBlink プロパティ
		///<summary>CapBlink プロパティ</summary>
		public override DisplayBlink CapBlink
		{
			get
			{
				CheckOpen();
				return (DisplayBlink)((LineDisplayProperties)m_objProperties).GetCapBlink();
			}
		}
		#endregion
		
		#region CapBitmap プロパティ
		///<summary>CapBitmap プロパティ</summary>
		public override bool CapBitmap
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapBitmap();
			}
		}
		#endregion
		
		#region CapBlinkRate プロパティ
		///<summary>CapBlinkRate プロパティ</summary>
		public override bool CapBlinkRate
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapBlinkRate();
			}
		}
		#endregion
		
		#region CapBrightness プロパティ
		///<summary>CapBrightness プロパティ</summary>
		public override bool CapBrightness
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapBrightness();
			}
		}
		#endregion
		
		#region CapCharacterSet プロパティ
		///<summary>CapCharacterSet プロパティ</summary>
		public override CharacterSetCapability CapCharacterSet
		{
			get
			{
				CheckOpen();
				return (CharacterSetCapability)((LineDisplayProperties)m_objProperties).GetCapCharacterSet();
			}
		}
		#endregion
		
		#region CapCursorType プロパティ
		///<summary>CapCursorType プロパティ</summary>
		public override DisplayCursors CapCursorType
		{
			get
			{
				CheckOpen();
				return (DisplayCursors)((LineDisplayProperties)m_objProperties).GetCapCursorType();
			}
		}
		#endregion
		
		#region CapCustomGlyph プロパティ
		///<summary>CapCustomGlyph プロパティ</summary>
		public override bool CapCustomGlyph
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapCustomGlyph();
			}
		}
		#endregion
		
		#region During DeviceEnable
		/// <summary>
		/// DeviceEnable中の状態
		/// </summary>
		internal bool DuringDeviceEnable
		{
			get{return m_bDuringDeviceEnabled;}
			set{m_bDuringDeviceEnabled = value;}
		}
		#endregion
		
		
		#region Intialize Thread
		/// <summary>
		/// Intialize Thread
		/// </summary>
		internal bool Device_Intialized
		{
			get{return m_bInitialized;}
			set{m_bInitialized = value;}
		}
		#endregion
		#endregion
		
		#region CapDescriptors プロパティ
		///<summary>CapDescriptors プロパティ</summary>
		public override bool CapDescriptors
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapDescriptors();
			}
		}
		#endregion
		
		#region CapHMarquee プロパティ
		///<summary>CapHMarquee プロパティ</summary>
		public override bool CapHMarquee
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapHMarquee();
			}
		}
		#endregion
		
		#region CapICharWait プロパティ
		///<summary>CapICharWait プロパティ</summary>
		public override bool CapICharWait
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapICharWait();
			}
		}
		#endregion
		
		#region CapMapCharacterSet プロパティ
		///<summary>CapMapCharacterSet プロパティ</summary>
		public override bool CapMapCharacterSet
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapMapCharacterSet();
			}
		}
		#endregion
		
		#region CapReadBack プロパティ
		///<summary>CapReadBack プロパティ</summary>
		public override DisplayReadBack CapReadBack
		{
			get
			{
				CheckOpen();
				return (DisplayReadBack)((LineDisplayProperties)m_objProperties).GetCapReadBack();
			}
		}
		#endregion
		
		#region CapReverse プロパティ
		///<summary>CapReverse プロパティ</summary>
		public override DisplayReverse CapReverse
		{
			get
			{
				CheckOpen();
				return (DisplayReverse)((LineDisplayProperties)m_objProperties).GetCapReverse();
			}
		}
		#endregion
		
		#region CapScreenMode プロパティ
		///<summary>CapScreenMode プロパティ</summary>
		public override bool CapScreenMode
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapScreenMode();
			}
		}
		#endregion
		
		#region CapVMarquee プロパティ
		///<summary>CapVMarquee プロパティ</summary>
		public override bool CapVMarquee
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCapVMarquee();
			}
		}
		#endregion
		
		#region BlinkRate プロパティ
		///<summary>BlinkRate プロパティ</summary>
		public override int BlinkRate
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetBlinkRate();
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					// The capability check comes before the range check, so an unsupported device
					// reports "no function" even when the value is also invalid.
					if(!((LineDisplayProperties)m_objProperties).GetCapBlinkRate())
						CreateExceptionCapability(null);
					// Zero and negative rates are rejected; only values of 1 or more are passed to
					// the port control.
					if(value <= 0)
						CreateExceptionBadParam(0, "blinkRate", null);
					try
					{
						m_objDisplayPortControl.SetBlinkRate(value);
					}
					catch(DisplayIOException oIOException)
					{
						CreateException(oIOException);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("setBlinkRate", oParamException);
					}
					// The property stores the rate read back from the port control, not the
					// requested value, in case the device adjusted it.
					int iRate = m_objDisplayPortControl.GetBlinkRate();
					((LineDisplayProperties)m_objProperties).SetBlinkRate(iRate);
				}
			}
		}
		#endregion
		
		#region CharacterSet プロパティ
		///<summary>CharacterSet プロパティ</summary>
		public override int CharacterSet
		{
			get
			{
				CheckOpenClaimEnable();
				return ((LineDisplayProperties)m_objProperties).GetCharacterSet();
			}
			set
			{
				lock(this)
				{
					CheckOpenClaimEnable();
					// Only values found in CharacterSetList are accepted.
					CheckCharacterSetParam(value);
					((LineDisplayProperties)m_objProperties).SetCharacterSet(value);
				}
			}
		}
		#endregion
		
		#region CharacterSetList プロパティ
		///<summary>CharacterSetList プロパティ</summary>
		public override int[] CharacterSetList
		{
			get
			{
				CheckOpen();
				return (int[])((LineDisplayProperties)m_objProperties).GetCharacterSetList().Clone();
			}
		}
		#endregion
		
		#region Columns プロパティ
		///<summary>Columns プロパティ</summary>
		public override int Columns
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetColumns();
			}
		}
		#endregion
		
		#region CurrentWindow プロパティ
		///<summary>CurrentWindow プロパティ</summary>
		public override int CurrentWindow
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					int iMaximumWindowNumber = ((LineDisplayProperties)m_objProperties).GetDeviceWindows();
					// Window numbers run from 0 to DeviceWindows inclusive. Window 0 is the base
					// window, so the array holds DeviceWindows + 1 slots.
					if(value < 0 || value > iMaximumWindowNumber)
						CreateExceptionBadParam(0, "currentWindow", null);
					BaseDisplayWindow objCurrentWindow = m_aobjBaseDisplayWindow[value];
					// A number inside the range can still refer to a window that was never created
					// or was destroyed; that also counts as a bad parameter.
					if(objCurrentWindow == null)
						CreateExceptionBadParam(0, "currentWindow", null);
					ChangeWindowNumber(value);
				}
			}
		}
		#endregion
		
		#region CursorColumn プロパティ
		///<summary>CursorColumn プロパティ</summary>
		public override int CursorColumn
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCursorColumn();
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					// The column may equal Columns, unlike the row check below, which excludes
					// Rows. This allows a cursor position just past the last column.
					if(value < 0 || ((LineDisplayProperties)m_objProperties).GetColumns() < value)
						CreateExceptionBadParam(0, "cursorColumn", null);
					try
					{
						GetCurrentDisplayWindow().SetCursorColumn(value);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("setCursorColumn", oParamException);
					}
				}
			}
		}
		#endregion
		
		#region CursorRow プロパティ
		///<summary>CursorRow プロパティ</summary>
		public override int CursorRow
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCursorRow();
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					// Rows must be strictly less than the row count, so valid values are 0 to
					// Rows-1.
					if(value < 0 || ((LineDisplayProperties)m_objProperties).GetRows() <= value)
						CreateExceptionBadParam(0, "cursorRow", null);
					try
					{
						GetCurrentDisplayWindow().SetCursorRow(value);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("setCursorRow", oParamException);
					}
				}
			}
		}
		#endregion
		
		#region CursorType プロパティ
		///<summary>CursorType プロパティ</summary>
		public override DisplayCursors CursorType
		{
			get
			{
				CheckOpen();
				return (DisplayCursors)((LineDisplayProperties)m_objProperties).GetCursorType();
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					int iValue = (int)value;
					CheckCursorTypeParam(iValue);
					try
					{
						GetCurrentDisplayWindow().SetCursorType(iValue);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("setCursorType", oParamException);
					}
				}
			}
		}
		#endregion
		
		#region CursorUpdate プロパティ
		///<summary>CursorUpdate プロパティ</summary>
		public override bool CursorUpdate
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetCursorUpdate();
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					GetCurrentDisplayWindow().SetCursorUpdate(value);
				}
			}
		}
		#endregion
		
		#region CustomGlyphList プロパティ
		///<summary>CustomGlyphList プロパティ</summary>
		public override RangeOfCharacters[] CustomGlyphList
		{
			get
			{
				CheckOpen();
				return CloneCustomGlyphList();
			}
		}
		#endregion
		
		#region DeviceBrightness プロパティ
		///<summary>DeviceBrightness プロパティ</summary>
		public override int DeviceBrightness
		{
			get
			{
				CheckOpenClaimEnable();
				return ((LineDisplayProperties)m_objProperties).GetDeviceBrightness();
			}
			set
			{
				lock(this)
				{
					CheckOpenClaimEnable();
					if(!((LineDisplayProperties)m_objProperties).GetCapBrightness())
						CreateExceptionCapability(null);
					// Brightness is a percentage from 0 to 100 inclusive.
					if(value < 0 || 100 < value)
						CreateExceptionBadParam(0, "deviceBrightness", null);
					try
					{
						// The device must be online before the brightness command is sent. The
						// property changes only when no exception was raised.
						m_objDisplayPortControl.CheckPrinterOnline();
						m_objDisplayPortControl.SetDeviceBrightness(value);
					}
					catch(DisplayIOException oIOException)
					{
						CreateException(oIOException);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("setDeviceBrightness", oParamException);
					}
					((LineDisplayProperties)m_objProperties).SetDeviceBrightness(value);
				}
			}
		}
		#endregion
		
		#region DeviceColumns プロパティ
		///<summary>DeviceColumns プロパティ</summary>
		public override int DeviceColumns
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetDeviceColumns();
			}
		}
		#endregion
		
		#region DeviceDescriptors プロパティ
		///<summary>DeviceDescriptors プロパティ</summary>
		public override int DeviceDescriptors
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetDeviceDescriptors();
			}
		}
		#endregion
		
		#region DeviceRows プロパティ
		///<summary>DeviceRows プロパティ</summary>
		public override int DeviceRows
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetDeviceRows();
			}
		}
		#endregion
		
		#region DeviceWindows プロパティ
		///<summary>DeviceWindows プロパティ</summary>
		public override int DeviceWindows
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetDeviceWindows();
			}
		}
		#endregion
		
		#region GlyphHeight プロパティ
		///<summary>GlyphHeight プロパティ</summary>
		public override int GlyphHeight
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetGlyphHeight();
			}
		}
		#endregion
		
		#region GlyphWidth プロパティ
		///<summary>GlyphWidth プロパティ</summary>
		public override int GlyphWidth
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetGlyphWidth();
			}
		}
		#endregion
		
		#region InterCharacterWait プロパティ
		///<summary>InterCharacterWait プロパティ</summary>
		public override int InterCharacterWait
		{
			get
			{
				CheckOpen();
				int iValue = 0;
				// While the device is disabled, the value comes from the per-window table saved by
				// SaveDisableProperties, not from the live window properties.
				bool bDeviceEnable = base.DeviceEnabled;
				if(!bDeviceEnable)
				{
					int iWindow = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
					iValue = m_aiDisableIChar[iWindow];
				}
				else
				{
					iValue = ((LineDisplayProperties)m_objProperties).GetInterCharacterWait();
				}
				return iValue;
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					if(!((LineDisplayProperties)m_objProperties).GetCapICharWait())
						CreateExceptionCapability(null);
					if(value < 0)
						CreateExceptionBadParam(0, "interCharacterWait", null);
					BaseDisplayWindow objCurrentWindow = GetCurrentDisplayWindow();
					int iID = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
					int iOldValue = ((LineDisplayProperties)m_objProperties).GetInterCharacterWait();
					bool bDeviceEnable = base.DeviceEnabled;
					// While disabled, the new value is only stored per window.
					// RestoreDisableProperties applies it when the device is enabled again.
					if(!bDeviceEnable)
					{
						m_aiDisableIChar[iID] = value;
						return;
					}
					try
					{
						objCurrentWindow.SetInterCharacterWait(value);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("setInterCharacterWait", oParamException);
					}
					// Moving from a non-zero wait to 0 ends teletype output. Unless a marquee is
					// set, the window's buffered content must be sent at once so that it is not
					// lost.
					if(value == 0 && iOldValue != 0)
					{
						int iMarqueeType = objCurrentWindow.GetWindowProperties().GetMarqueeType();
						if(iMarqueeType == 0)
						{
							byte[] abyOutputCommand = objCurrentWindow.GetOutputCommand();
							int iAttribute = objCurrentWindow.GetAttribute();
							try
							{
								// If the send fails, the old wait is restored, the display thread
								// is resumed and the buffered data is undone. This leaves the
								// window as it was before the setter ran.
								SendCommand(abyOutputCommand, iID, iAttribute);
							}
							catch(PosControlException oPosControlException)
							{
								try
								{
									objCurrentWindow.SetInterCharacterWait(iOldValue);
								}
								catch(IllegalParameterException oParamException)
								{
									CreateExceptionProgramError("setInterCharacterWait", oParamException);
								}
								try
								{
									objCurrentWindow.SetDisplayThreadSuspend(false);
								}
								catch(DisplayWindowException)
								{
								}
								objCurrentWindow.UndoData();
								throw oPosControlException;
							}
						}
						// After the switch to immediate mode, the teletype buffer is no longer
						// needed.
						objCurrentWindow.ClearTeletypeData();
					}
				}
			}
		}
		#endregion
		
		#region MapCharacterSet プロパティ
		///<summary>MapCharacterSet プロパティ</summary>
		public override bool MapCharacterSet
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetMapCharacterSet();
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					if(!((LineDisplayProperties)m_objProperties).GetCapMapCharacterSet())
					{
						// Setting false is always allowed. Only requesting true on a device
						// without the capability raises an error.
						if(value)
							CreateExceptionCapability(null);
					}
					((LineDisplayProperties)m_objProperties).SetMapCharacterSet(value);
				}
			}
		}
		#endregion
		
		#region MarqueeFormat プロパティ
		///<summary>MarqueeFormat プロパティ</summary>
		public override DisplayMarqueeFormat MarqueeFormat
		{
			get
			{
				CheckOpen();
				int iValue = 0;
				bool bDeviceEnable = base.DeviceEnabled;
				if(!bDeviceEnable)
				{
					int iWindow = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
					iValue = m_aiDisableMarqueeFormat[iWindow];
				}
				else
				{
					iValue = ((LineDisplayProperties)m_objProperties).GetMarqueeFormat();
				}
				return (DisplayMarqueeFormat)iValue;
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					int iValue = (int)value;
					// Marquee settings are refused on window 0, the base window.
					CheckBaseWindowNumber();
					CheckMarqueeFormatParam(iValue);
					bool bDeviceEnable = base.DeviceEnabled;
					// When enabled, the format is applied to the current window. When disabled, it
					// is stored per window and restored on the next enable.
					if(bDeviceEnable)
					{
						try
						{
							GetCurrentDisplayWindow().SetMarqueeFormat(iValue);
						}
						catch(IllegalParameterException oParamException)
						{
							CreateExceptionProgramError("setMarqueeFormat", oParamException);
						}
						return;
					}
					int iWindow = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
					m_aiDisableMarqueeFormat[iWindow] = iValue;
				}
			}
		}
		#endregion
		
		#region MarqueeRepeatWait プロパティ
		///<summary>MarqueeRepeatWait プロパティ</summary>
		public override int MarqueeRepeatWait
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetMarqueeRepeartWait();
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					BaseDisplayWindow objCurrentWindow = GetCurrentDisplayWindow();
					int iID = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
					// Direction type 3 requires horizontal or vertical marquee capability, and a
					// window larger than its viewport in at least one dimension.
					CheckMarqueeDirection(3, objCurrentWindow);
					if(value < 0)
						CreateExceptionBadParam(0, "marqueeRepeatWait", null);
					try
					{
						objCurrentWindow.SetMarqueeRepeatWait(value);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("setMarqueeRepeatWait", oParamException);
					}
				}
			}
		}
		#endregion
		
		#region MarqueeType プロパティ
		///<summary>MarqueeType プロパティ</summary>
		public override DisplayMarqueeType MarqueeType
		{
			get
			{
				CheckOpen();
				int iValue = 0;
				bool bDeviceEnable = base.DeviceEnabled;
				if(!bDeviceEnable)
				{
					int iWindow = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
					iValue = m_aiDisableMarqueeType[iWindow];
				}
				else
				{
					iValue = ((LineDisplayProperties)m_objProperties).GetMarqueeType();
				}
				return (DisplayMarqueeType)iValue;
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					int iValue = (int)value;
					CheckBaseWindowNumber();
					CheckMarqueeTypeParam(iValue);
					bool bDeviceEnable = base.DeviceEnabled;
					// The old type is read before the change so the code can detect the switch
					// from 5 to 0 below.
					int iOldMarqueeType = ((LineDisplayProperties)m_objProperties).GetMarqueeType();
					
					try
					{
						// The device must be online before the marquee type is changed, whether or
						// not the device is enabled.
						m_objDisplayPortControl.CheckPrinterOnline();
					}
					catch(DisplayIOException oIOException)
					{
						CreateException(oIOException);
					}
					if(bDeviceEnable)
					{
						try
						{
							GetCurrentDisplayWindow().SetMarqueeType(iValue);
						}
						catch(Exception oException)
						{
							CreateExceptionProgramError("setMarqueeType", oException);
						}
						// Leaving type 5 (the mode CheckMarquee reports as "Marquee initialization
						// mode") for type 0 sends the window's accumulated output at once. An I/O
						// error on this send is ignored.
						if(iOldMarqueeType == 5 && iValue == 0)
						{
							byte[] abyOutputCommand = GetCurrentDisplayWindow().GetOutputCommand();
							int iID = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
							int iAttribute = GetCurrentDisplayWindow().GetAttribute();
							try
							{
								// An attribute of -1 means the window has no attribute, so the
								// overload without one is used.
								if(iAttribute == -1)
									m_objDisplayPortControl.OutputToDisplay(abyOutputCommand, iID);
								else
									m_objDisplayPortControl.OutputToDisplay(abyOutputCommand, iID, iAttribute);
							}
							catch(DisplayIOException)
							{
							}
							catch(IllegalParameterException oParamException)
							{
								CreateExceptionProgramError("setMarqueeType", oParamException);
							}
						}
						return;
					}
					int iWindow = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
					m_aiDisableMarqueeType[iWindow] = iValue;
				}
			}
		}
		#endregion
		
		#region MarqueeUnitWait プロパティ
		///<summary>MarqueeUnitWait プロパティ</summary>
		public override int MarqueeUnitWait
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetMarqueeUnitWait();
			}
			set
			{
				lock(this)
				{
					CheckOpen();
					BaseDisplayWindow objCurrentWindow = GetCurrentDisplayWindow();
					int iID = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
					CheckMarqueeDirection(3, objCurrentWindow);
					if(value < 0)
						CreateExceptionBadParam(0, "marqueeUnitWait", null);
					try
					{
						objCurrentWindow.SetMarqueeUnitWait(value);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("setMarqueeUnitWait", oParamException);
					}
				}
			}
		}
		#endregion
		
		#region MaximumX プロパティ
		///<summary>MaximumX プロパティ</summary>
		public override int MaximumX
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetMaximumX();
			}
		}
		#endregion
		
		#region MaximumY プロパティ
		///<summary>MaximumY プロパティ</summary>
		public override int MaximumY
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetMaximumY();
			}
		}
		#endregion
		
		#region Rows プロパティ
		///<summary>Rows プロパティ</summary>
		public override int Rows
		{
			get
			{
				CheckOpen();
				return ((LineDisplayProperties)m_objProperties).GetRows();
			}
		}
		#endregion
		
		#region ScreenMode プロパティ
		///<summary>ScreenMode プロパティ</summary>
		public override int ScreenMode
		{
			get
			{
				CheckOpenClaim();
				return ((LineDisplayProperties)m_objProperties).GetScreenMode();
			}
			set
			{
				lock(this)
				{
					CheckOpenClaim();
					// The screen mode can only change while the device is claimed but disabled.
					if(base.DeviceEnabled)
						throw new PosControlException("Enable state.", ErrorCode.Illegal, 1005);
					// Mode 0 is always accepted. Any other mode requires CapScreenMode.
					if(!((LineDisplayProperties)m_objProperties).GetCapScreenMode() && value != 0)
						CreateExceptionCapability(null);
					if(((LineDisplayProperties)m_objProperties).GetScreenMode() == value)
						return;
					DisplayScreenMode[] aobjScreenModeList = ((LineDisplayProperties)m_objProperties).GetScreenModeList();
					int iLength = aobjScreenModeList.Length;
					// The upper bound is the list length inclusive. With 3 entries, values 0
					// through 3 are accepted.
					if(value < 0 || iLength < value)
						CreateExceptionBadParam(0, "screenMode", null);
					((LineDisplayProperties)m_objProperties).SetScreenMode(value);
				}
			}
		}
		#endregion
		
		#region ScreenModeList プロパティ
		///<summary>ScreenModeList プロパティ</summary>
		public override DisplayScreenMode[] ScreenModeList
		{
			get
			{
				CheckOpen();
				return CloneScreenModeList();
			}
		}
		#endregion
		
		/// <summary>次回 CreateWindow を実行したときに作成するグラフィック文字のフォントタイプ</summary>
		protected int m_iCurrentGraphicFontType = 1;
		/// <summary>ステータスリスナースレッド用スリープタイム</summary>
		protected long m_lThreadSleepTime = 1000;
		
		//////////////////////////////////////////////////////////////////
		// インスタンス生成情報格納フィールド
		//////////////////////////////////////////////////////////////////
		/// <summary>プリンタ名</summary>
		protected string m_strXMLPrinterName = "";
		/// <summary>プリンタ設定ファイル名</summary>
		protected string m_strXMLPrinterSettingFileName = "";
		/// <summary>LineDisplay設定ファイル名</summary>
		protected string m_strXMLDeviceSettingFileName	= "";
		/// <summary>XMLからのイメージ登録クラス(クラス名)</summary>
		protected string m_strXMLBitmapRegistryClassName = "";
		/// <summary>XMLからのフォント登録クラス(クラス名)</summary>
		protected string m_strXMLGlyphRegistryClassName	= "";
		/// <summary>XMLからのテキストウィンドウ作成クラス(クラス名)</summary>
		protected string m_strXMLTextWindowClassName = "";
		/// <summary>XMLからのグラフィックウィンドウ作成クラス(クラス名)</summary>
		protected string m_strXMLGraphicWindowClassName = "";
		/// <summary>XMLからのポートコントロールクラス(クラス名)</summary>
		protected string m_strXMLPortClassName = "";
		/// <summary>XMLからのスタティスティックスクラス(クラス名)</summary>
		protected string m_strXMLStatisticsClassName = "";
		/// <summary>XMLからの例外作成クラス(クラス名)</summary>
		protected string m_strXMLExceptionCreatorClassName = "";
		/// <summary>XMLからのイメージ登録クラス(アセンブリ名)</summary>
		protected string m_strXMLBitmapRegistryAssemName = "";
		/// <summary>XMLからのフォント登録クラス(アセンブリ名)</summary>
		protected string m_strXMLGlyphRegistryAssemName	= "";
		/// <summary>XMLからのテキストウィンドウ作成クラス(アセンブリ名)</summary>
		protected string m_strXMLTextWindowAssemName = "";
		/// <summary>XMLからのグラフィックウィンドウ作成クラス(アセンブリ名)</summary>
		protected string m_strXMLGraphicWindowAssemName = "";
		/// <summary>XMLからのポートコントロールクラス(アセンブリ名)</summary>
		protected string m_strXMLPortAssemName = "";
		/// <summary>XMLからのスタティスティックスクラス(アセンブリ名)</summary>
		protected string m_strXMLStatisticsAssemName = "";
		/// <summary>XMLからの例外作成クラス(アセンブリ名)</summary>
		protected string m_strXMLExceptionCreatorAssemName = "";
		
		/// <summary>プリンタスレッドスタート機能(USB接続時は無効)</summary>
		protected string m_strXMLPrinterInitClassName = "";
		/// <summary>プリンタ初期化 ResponseAnalyze 登録用クラス(クラス名)</summary>
		protected string m_strXMLPrinterAnalyzerClassName = "";
		/// <summary>プリンタスレッドスタート機能(USB接続時は無効)</summary>
		protected string m_strXMLPrinterInitAssemName = "";
		/// <summary>プリンタ初期化 ResponseAnalyze 登録用クラス(アセンブリ名)</summary>
		protected string m_strXMLPrinterAnalyzerAssemName = "";
		/// <summary>プリンタの初期化動作で使用するNVメモリのスイッチ設定値</summary>
		protected int m_iXMLPrinterMemorySwitch = 0;
		/// <summary>プリンタ初期化の Timeout 値</summary>
		protected int m_iXMLPrinterInitResponseTimeout = 0;
		/// <summary>プリンタ初期化スレッドの sleep 時間</summary>
		protected int m_iXMLPrinterInitThreadInterval = 0;
		/// <summary>2バイト文字設定</summary>
		protected int m_iXMLTwoByteChar = 0;
		/// <summary>文字モード設定</summary>
		protected int m_iXMLCharacterMode = 0;
		/// <summary>独立GraphicWindowの論理サイズ変更許可フラグ</summary>
		protected bool m_bXMLGraphicLogicalArea = false;
		/// <summary>統計情報取得サポートフラグ</summary>
		protected bool m_bXMLSupportStatistics = false;
		/// <summary>接続種別</summary>
		protected int m_iXMLConnectionType = 0;
		
		/// <summary>ポート名</summary>
		protected string m_strPortName = "";
		
		/// <summary>サービスオブジェクトヘルパークラス</summary>
		protected CommonServiceHelper m_objServiceHelper = null;
		/// <summary>プロパティクラス</summary>
		protected CommonProperties m_objProperties = null;
		/// <summary>UPOSEntryクラス</summary>
		protected jp.co.mivolix.uposcommon.util.UPOSEntry m_objEntry = null;
		
		/// <summary>
		/// CommonDisplayService
		/// </summary>
		public CommonDisplayService():base()
		{
			// Both helpers share the base class's CommonProperties, so values written through
			// either one are visible to the other.
			m_objProperties = new LineDisplayProperties(base.CommonProperties);
			m_objServiceHelper = new CommonServiceHelper(base.CommonProperties);
		}
		
		/// <summary>
		/// Device has been opened.
		/// Open the device when it has not been opened, and add it to the cache.
		/// </summary>
		/// <exception cref="PosControlException">
		/// If an error occurs while generating "UPOSEntry", the following exception
		/// will be thrown.
		/// ErrorCode.NoService : Entry information is missing from the XML file.
		/// </exception>
		public override void Open()
		{
			lock(this)
			{
				
				base.Open();
				
				m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
				// A missing entry closes the base again before throwing, so a failed Open leaves
				// nothing open.
				if(m_objEntry == null)
				{
					base.Close();
					throw new PosControlException("was not found.", ErrorCode.NoService);
				}
				
				try
				{
					SubOpenDevice();
				}
				catch(PosControlException oPosControlException)
				{
					// When a sub-step fails, everything already created is torn down before the
					// exception is rethrown.
					SubCloseDevice();
					throw oPosControlException;
				}
			}
		}
		
		/// <summary>
		/// Close the device after releasing the resources that are used by the device.
		/// </summary>
		/// <exception cref="PosControlException">
		/// If the device is opened, the following exception is thrown.
		/// ErrorCode.NoExist : The device is not open.
		/// </exception>
		public override void Close()
		{
			lock(this)
			{
				CheckOpen();
				// Close releases a claimed device first, which also disables it.
				if(base.Claimed)
					Release();
				SubCloseDevice();
			}
		}
		
		/// <summary>
		/// Acquire exclusive access rights for accessing the device.
		/// Even if the device is active, wait for the device to stop if a timeout value is specified.
		/// The control is returned to the caller if the device is acquired within the specified time,
		/// or if a timeout is specified
		/// If the device cannot be leased by a timeout, the following exception is thrown.
		/// </summary>
		/// <param name="timeout">Specify the wait time (in milliseconds) until exclusive access is acquired for the device from the application program.
		/// The following two types of wait time can be specified.
		/// 0: If the device cannot be leased, control is returned to the caller immediately.
		/// -1: If the device cannot be leased, the device waits until the control returns to the caller.
		/// Other than 0 and 1: Specify the number of milliseconds until the timeout time has elapsed and the control is returned to the caller.
		/// </param>
		/// <exception cref="PosControlException">
		/// If a value other than those described above is specified for the timeout
		/// value, or if the device has not been opened, the following exception will
		/// be thrown.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : Another program may be occupying the device.
		/// </exception>
		public override void Claim(int timeout)
		{
			lock(this)
			{
				CheckOpen();
				// Only -1 (wait forever) and values of 0 or more are accepted.
				if(timeout != -1 && timeout < 0)
					CreateExceptionBadParam(0, "timeout", null);
				// Claiming twice is a no-op.
				if(base.Claimed)
					return;
				try
				{
					base.Claim(timeout);
				}
				catch(PosControlException oPosControlException)
				{
					// If the base claim fails, the port is still closed, in case earlier partial
					// state exists.
					SubReleaseDevice();
					throw oPosControlException;
				}
				try
				{
					SubClaimDevice(timeout);
				}
				catch(PosControlException oPosControlException)
				{
					// If device setup fails after the base claim succeeded, the port is closed and
					// the base claim is released. The service is then left unclaimed.
					SubReleaseDevice();
					base.Release();
					throw oPosControlException;
				}
			}
		}
		
		/// <summary>
		/// Release exclusive access to the device.
		/// </summary>
		/// <exception cref="PosControlException">
		/// The following exception is thrown in any of the cases listed below.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device is not locked.
		/// </exception>
		public override void Release()
		{
			lock(this)
			{
				CheckOpen();
				if(!base.Claimed)
					throw new PosControlException("The exclusive access right had not been acquired.", ErrorCode.Illegal);
				// Release disables the device first, so that listeners and display threads are
				// stopped before the port closes.
				if(base.DeviceEnabled)
					DeviceEnabled = false;
				
				#region Version 1.2
				string strValue = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
				if(strValue == "false"){
				// The initialization thread is stopped and the flag cleared, so the next claim and
				// enable start initialization from the beginning.
				m_bInitialized = false;
				if(m_InitThread != null){
					m_InitThread.StopThread();
					m_InitThread = null;
				}
				}
				#endregion
				
				SubReleaseDevice();
				base.Release();
			}
		}
		
		#region Version 1.2
		/// <summary>
		/// 初期化スレッドから呼ばれるディスプレイ初期化処理
		/// </summary>
		public virtual void 	ThreadIntialize_Display( ) {
			
			if(DuringDeviceEnable){
				this.EnableDevice();
				
				// The power listener is detached while initialization commands are sent, then
				// always attached again. This avoids power events caused by the initialization
				// itself.
				m_objDisplayPortControl.DeleteCommPowerListener();
				try {
					SendInitializeCommand();
				}catch{
					throw;
				}finally{
					
					m_objDisplayPortControl.AddCommPowerListener();
				}
				
				// Marks initialization as done. From now on, DeviceEnabled enables synchronously.
				this.DuringDeviceEnable = false;
				this.Device_Intialized = true;
			}
			
		}
		#endregion
		
		#region DirectIO
		/// <summary>
		/// DirectIO
		/// </summary>
		/// <param name="command">コマンド</param>
		/// <param name="data">data</param>
		/// <param name="obj">コマンドで指定されたパラメータ</param>
		/// <exception cref="PosControlException">
		/// The following exceptions are thrown in any of the cases listed below.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been claimed., the DeviceEnabled property was false or DataCount property was 0.
		/// </exception>
		protected override void DirectIO(int command, ref int data, ref object obj)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				int[] aiData = new int[1];
				aiData[0] = data;
				// The obj argument must not be null for any command.
				if(obj == null)
					CreateExceptionBadParam(3, "obj", null);
				switch(command)
				{
					// Command 100 is the only supported DirectIO command. It writes raw bytes in
					// obj to the port.
					case 100:
						DoDirectIOOutput(obj);
						break;
					default:
						throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
				}
				// data is passed back unchanged through the one-element array.
				data = aiData[0];
			}
		}
		#endregion

		/// <summary>
		/// ClearText
		/// </summary>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// </exception>
		public override void ClearText()
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				BaseDisplayWindow objCurrentWindow = GetCurrentDisplayWindow();
				// ClearText is allowed in marquee initialization mode (type 5), but not while a
				// marquee is running.
				CheckMarquee(objCurrentWindow, false);
				try
				{
					objCurrentWindow.ClearText();
				}
				catch(DisplayWindowException oWindowExp)
				{
					CreateExceptionProgramError("clearText", oWindowExp);
				}
				try
				{
					SendCommandAndSaveData(false, false, 0);
				}
				catch(PosControlException oPosException)
				{
					// In teletype mode the display thread is resumed after a failed send, so
					// output does not stay suspended.
					if(objCurrentWindow.IsTeletypeMode())
					{
						try
						{
							objCurrentWindow.SetDisplayThreadSuspend(false);
						}
						catch(DisplayWindowException){}
					}
					throw oPosException;
				}
				// After a successful clear in teletype mode, pending teletype data is discarded.
				if(objCurrentWindow.IsTeletypeMode())
					objCurrentWindow.ClearTeletypeData();
			}
		}
		
		/// <summary>
		/// DisplayText
		/// </summary>
		/// <param name="data">data</param>
		/// <param name="attribute">attribute</param>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Illegal : Marquee is in execution.
		/// </exception>
		public override void DisplayText(string data, DisplayTextMode attribute)
		{
			lock(this)
			{
				// DisplayText writes at the current cursor position stored in the properties.
				int row = ((LineDisplayProperties)m_objProperties).GetCursorRow();
				int column = ((LineDisplayProperties)m_objProperties).GetCursorColumn();
				int iAttribute = (int)attribute;
				SubDisplayTextAt(row, column, data, iAttribute);
			}
		}

		/// <summary>
		/// DisplayText
		/// </summary>
		/// <param name="row">row</param>
		/// <param name="column">column</param>
		/// <param name="data">data</param>
		/// <param name="attribute">attribute</param>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Illegal : Marquee is in execution.
		/// </exception>
		public override void DisplayTextAt(int row, int column, string data, DisplayTextMode attribute)
		{
			lock(this)
			{
				int iAttribute = (int)attribute;
				SubDisplayTextAt(row, column, data, iAttribute);
			}
		}
		/// <summary>
		/// ScrollText
		/// </summary>
		/// <param name="direction">direction</param>
		/// <param name="units">units</param>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device has not been opened.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Illegal : Marquee is in execution.
		/// ErrorCode.Illegal : The window is in the mode.
		/// </exception>
		public override void ScrollText(DisplayScrollText direction, int units)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				int iDirection = (int)direction;
				CheckScrollTextParam(iDirection, units);
				BaseDisplayWindow objCurrentWindow = GetCurrentDisplayWindow();
				// Scrolling is refused both during a marquee and in initialization mode (type 5),
				// and also in teletype mode.
				CheckMarquee(objCurrentWindow, true);
				CheckTeletype(objCurrentWindow);
				try
				{
					objCurrentWindow.ScrollText(iDirection, units);
				}
				catch(Exception oException)
				{
					CreateExceptionProgramError("scrollText", oException);
				}
				SendCommandAndSaveData(false, false, 0);
			}
		}
		
		/// <summary>
		/// ClearDescriptors
		/// </summary>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Failure : An error from the device.
		/// ErrorCode.Illegal : The device does not have the specified functionality.
		/// </exception>
		public override void ClearDescriptors()
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				bool bDeviceDescriptor = ((LineDisplayProperties)m_objProperties).GetCapDescriptors();
				if (!bDeviceDescriptor)
				{
					CreateExceptionCapability(null);
				}
				byte[] bCommand = m_objCommand.GetAllDescriptorClearCommand();
				// ID 999 appears to address the device as a whole rather than a single window. The
				// same ID is used for window creation and glyph commands.
				SendCommand(bCommand, 999);
				// After the clear command succeeds, the local table is reset so it matches the
				// device.
				InitializeDescriptor();
			}
		}
		
		/// <summary>
		/// SetDescriptor
		/// </summary>
		/// <param name="descriptor">descriptor</param>
		/// <param name="attribute">attribute</param>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Failure : An error from the device.
		/// ErrorCode.Illegal : The device does not have the specified functionality.
		/// ErrorCode.Illegal : The requested descriptor does not exist.
		/// </exception>
		public override void SetDescriptor(int descriptor, DisplaySetDescriptor attribute)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				int iAttribute = (int)attribute;
				int iDeviceDescriptors = ((LineDisplayProperties)m_objProperties).GetDeviceDescriptors();
				bool bDeviceDescriptor = ((LineDisplayProperties)m_objProperties).GetCapDescriptors();
				if(!bDeviceDescriptor)
				{
					CreateExceptionCapability(null);
				}
				if(descriptor < 0 || descriptor >= iDeviceDescriptors)
				{
					CreateExceptionBadParam(1, "descriptor", null);
				}
				// Only attributes 0, 1 and 2 are accepted.
				if((iAttribute != 1) &&
				   (iAttribute != 0) &&
				   (iAttribute != 2))
				{
					CreateExceptionBadParam(2, "attribute", null);
				}
				int iOldAttribute = m_aiDescriptors[descriptor];
				// Turning off a descriptor that is already off sends nothing. Other attributes are
				// sent again even when they have not changed.
				if((iOldAttribute == iAttribute) && (iAttribute == 0))
				{
					return;
				}
				byte[] bCommand = m_objCommand.CreateDescriptorCommand(descriptor, iAttribute);
				int iAttributeReal = iAttribute;
				// The wire attribute is 1 only for attribute 2, and 0 for attribute 1.
				if(iAttributeReal == 2)
					iAttributeReal = 1;
				else
					iAttributeReal = 0;
				try
				{
					if(iAttribute == 0)
						SendCommand(bCommand, 999);
					else
						m_objDisplayPortControl.OutputToDisplay(bCommand, 999, iAttributeReal, 1);
				}
				catch(DisplayIOException oIOException)
				{
					CreateException(oIOException);
				}
				catch(IllegalParameterException oParamException)
				{
					CreateExceptionProgramError("setDescriptor", oParamException);
				}
				int iWriteValue = iAttribute;
				// Attribute 2 is stored as 1. GetRefreshCommand then rebuilds descriptors with
				// attribute 1 after a reinitialization.
				if(iWriteValue == 2)
					iWriteValue = 1;
				m_aiDescriptors[descriptor] = iWriteValue;
			}
		}
		
		/// <summary>
		/// CreateWindow
		/// </summary>
		/// <param name="viewportRow">viewportRow</param>
		/// <param name="viewportColumn">viewportColumn</param>
		/// <param name="viewportHeight">viewportHeight</param>
		/// <param name="viewportWidth">viewportWidth</param>
		/// <param name="windowHeight">windowHeight</param>
		/// <param name="windowWidth">windowWidth</param>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Failure : Could not create the window.
		/// </exception>
		public override void CreateWindow(int viewportRow, int viewportColumn, int viewportHeight, int viewportWidth, int windowHeight, int windowWidth)
		{
			lock(this)
			{
				int iWindowNumber = -1;
				try
				{
					CheckOpenClaimEnable();
					CheckCreateWindowParam(viewportRow, viewportColumn, viewportHeight, viewportWidth, windowHeight, windowWidth);
					// The number is chosen before validation of the device side, so the catch
					// block can remove a window half-created under that number.
					iWindowNumber = SearchCreateWindowNumber();
					
					// 共通データの取得
					CapWindowStruct objCapWindow = new CapWindowStruct();
					objCapWindow.SetStartRow(viewportRow);
					objCapWindow.SetStartColumn(viewportColumn);
					objCapWindow.SetViewportRows(viewportHeight);
					objCapWindow.SetViewportColumns(viewportWidth);
					objCapWindow.SetLogicalRows(windowHeight);
					objCapWindow.SetLogicalColumns(windowWidth);
					objCapWindow.SetCapBlinkAttribute(((LineDisplayProperties)m_objProperties).GetCapBlink());
					objCapWindow.SetCapReverseAttribute(((LineDisplayProperties)m_objProperties).GetCapReverse());
					objCapWindow.SetWindowNumber(iWindowNumber);
					objCapWindow.SetTransparent(m_bTransparent);
					
					// 上記以外のデータの取得
					ByteArray objByteArray = new ByteArray(new byte[]{});
					if(m_bNextCreateGraphic)
					{
						// A graphic window created after SetBitmap needs the pending bitmap
						// download sent first, in the same batch.
						if(m_bChangeImageRegistry)
						{
							objByteArray.Append(GetImageSettingCommand());
						}
					}
					objByteArray.Append(SubCreateWindow(objCapWindow));
					// Glyph definitions are added again after the window command, so custom glyphs
					// stay valid in the new window.
					objByteArray.Append(GetGlyphSettingCommand());
					byte[] abyOutputCommand = objByteArray.GetBytes();
					
					SendCommand(abyOutputCommand, 999);
					if(m_bNextCreateGraphic)
					{
						// グラフィックウィンドウに必要な情報をDisplayPortControlに設定
						m_objDisplayPortControl.SetGraphicWindowInfo(iWindowNumber, m_bTransparent);
						
						if(m_bChangeImageRegistry)
						{
							if(m_objBaseSetImage != null)
								m_objBaseSetImage.UpdateNumber();
							// The image registry is marked as sent only after the batch has gone
							// out.
							m_bChangeImageRegistry = false;
						}
					}
					ChangeWindowNumber(iWindowNumber);
					UpdateWindowNumber(iWindowNumber, true);
					SetMinimumWaitValue();
				}
				catch(PosControlException oPosControlException)
				{
					// On failure, a window object already stored under the chosen number is
					// removed, so the number can be reused.
					if(iWindowNumber != -1)
					{
						if(m_aobjBaseDisplayWindow[iWindowNumber] != null)
						{
							try
							{
								m_aobjBaseDisplayWindow[iWindowNumber].DeleteBaseDisplayWindow();
							}
							catch(DisplayWindowException){}
							m_aobjBaseDisplayWindow[iWindowNumber] = null;
						}
					}
					throw oPosControlException;
				}
				finally
				{
					// The graphic request applies to a single CreateWindow call only, whether that
					// call succeeds or fails.
					m_bNextCreateGraphic = false;
				}
			}
		}
		
		/// <summary>
		/// DestroyWindow
		/// </summary>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Failure : Could not create the window.
		/// ErrorCode.Illegal : This operation cannot be performed when the
		/// communication mode is character.
		/// </exception>
		public override void DestroyWindow()
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				
				int iWindowNumber = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
				
				// Window 0 cannot be destroyed.
				CheckBaseWindowNumber();
				BaseDisplayWindow objCurrentWindow = GetCurrentDisplayWindow();
				// The type is read before the window is torn down, because the object is discarded
				// below.
				int iWindowType = objCurrentWindow.GetCurrentWindowType();
				try
				{
					objCurrentWindow.DestroyWindow();
				}
				catch(DisplayWindowException oWindowException)
				{
					CreateExceptionProgramError("destroyWindow", oWindowException);
				}
				byte[] abyOutputCommand = objCurrentWindow.GetOutputCommand();
				try
				{
					SendCommand(abyOutputCommand, 999);
				}
				catch(PosControlException oPosControlException)
				{
					// If the destroy command fails to send, the window is kept and its display
					// thread is resumed. The window then still works.
					try
					{
						objCurrentWindow.SetDisplayThreadSuspend(false);
					}
					catch(DisplayWindowException){}
					throw oPosControlException;
				}
				
				try
				{
					objCurrentWindow.DeleteBaseDisplayWindow();
				}
				catch(DisplayWindowException){}
				m_aobjBaseDisplayWindow[iWindowNumber] = null;
				
				UpdateWindowNumber(iWindowNumber, false);
				// After a destroy, the base window 0 becomes current.
				iWindowNumber = 0;
				ChangeWindowNumber(iWindowNumber);
				// Destroying a graphic window clears the graphic-window info in the port control.
				// -1 means no window.
				if(iWindowType == 2)
				{
					m_objDisplayPortControl.SetGraphicWindowInfo(-1, false);
				}
				SetMinimumWaitValue();
			}
		}
		
		/// <summary>
		/// RefreshWindow
		/// </summary>
		/// <param name="window">window</param>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Failure : An error from the device.
		/// ErrorCode.Illegal : The specified window number is illegal.
		/// ErrorCode.Illegal : Marquee is in execution.
		/// ErrorCode.Illegal : The window does not exist.
		/// </exception>
		public override void RefreshWindow(int window)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				int iWindowMaximumCount = ((LineDisplayProperties)m_objProperties).GetDeviceWindows();
				if(window < 0 || window > iWindowMaximumCount)
					CreateExceptionBadParam(0, "window", null);
				
				BaseDisplayWindow objWindow = m_aobjBaseDisplayWindow[window];
				if(objWindow == null)
					CreateExceptionBadParam(0, "window", null);
				
				CheckMarquee(objWindow, false);
				try
				{
					// The display thread is suspended during refresh so the marquee or teletype
					// thread does not write in between. It is resumed in teletype mode only.
					objWindow.SetDisplayThreadSuspend(true);
				}
				catch(DisplayWindowException){}
				try
				{
					objWindow.RefreshWindow();
				}
				catch(DisplayWindowException oWindowException)
				{
					if(objWindow.IsTeletypeMode())
					{
						try
						{
							objWindow.SetDisplayThreadSuspend(false);
						}
						catch(DisplayWindowException){}
					}
					CreateExceptionProgramError("refreshWindow", oWindowException);
				}
				byte[] abyOutputCommand = objWindow.GetOutputCommand();
				try
				{
					SendCommand(abyOutputCommand, window);
				}
				catch(PosControlException oPosControlException)
				{
					throw oPosControlException;
				}
				finally
				{
					if(objWindow.IsTeletypeMode())
					{
						try
						{
							objWindow.SetDisplayThreadSuspend(false);
						}
						catch(DisplayWindowException){}
					}
				}
				ChangeWindowNumber(window);
				// The refreshed window moves to the end of the z-order table.
				UpdateWindowNumber(window, true);
			}
		}

		/// <summary>
		/// DefineGlyph
		/// </summary>
		/// <param name="glyphCode">glyphCode</param>
		/// <param name="glyph">glyph</param>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Illegal : Could not create font.
		/// </exception>
		public override void DefineGlyph(int glyphCode, byte[] glyph)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				
				// CapCustomGlyph ?
				if(!((LineDisplayProperties)m_objProperties).GetCapCustomGlyph())
				{
					CreateExceptionCapability(null);
				}
				
				// The check returns the glyph handler whose cell size matches the length of the
				// glyph byte array.
				DisplayGlyph objGlyph = CheckDefineGlyphParam(glyphCode, glyph);
				byte[] abyCommand = null;
				try
				{
					abyCommand = objGlyph.GetGlyphCommand(glyphCode, glyph);
				}
				catch(DisplayGlyphException oGlyphException)
				{
					throw new PosControlException(oGlyphException.GetMessage(), ErrorCode.Illegal, 3001, oGlyphException);
				}
				catch(IllegalParameterException oParamException)
				{
					CreateExceptionProgramError("defineGlyph", oParamException);
				}
				try
				{
					SendCommand(abyCommand, 999);
				}
				catch(PosControlException oPosControlException)
				{
					// If the send fails, the pending glyph is discarded, so the stored set stays
					// as it was on the device.
					objGlyph.ClearGlyphData();
					throw oPosControlException;
				}
				objGlyph.SaveGlyphData();
			}
		}
		
		/// <summary>
		/// ReadCharacterAtCursor
		/// </summary>
		/// <param name="charcter">charcter</param>
		/// <exception cref="PosControlException">
		/// The following exception will be thrown if an error is detected while the
		/// method is being processed.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// ErrorCode.Failure : An error from the device.
		/// </exception>
		protected override void ReadCharacterAtCursor(ref int charcter)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				int iReadBack = ((LineDisplayProperties)m_objProperties).GetCapReadBack();
				// Reading back a character requires CapReadBack to be non-zero.
				if(iReadBack == 0)
				{
					CreateExceptionCapability(null);
				}
				charcter = GetCurrentDisplayWindow().GetCursorCharacter();
			}
		}
		
		
		/// <summary>
		///  Display the bitmap image.
		/// </summary>
		/// <param name="fileName">The path of bitmap image file.</param>
		/// <param name="width">Device update width of the bitmap image or LPC_BM_DEVICE_UPDATE.</param>
		/// <param name="alignmentX">Alignment in window vertical direction.</param>
		/// <param name="alignmentY">Alignment in window horizontal direction.</param>
		/// <exception cref="PosControlException">
		///  The following exceptions are thrown in any of the cases listed below.<br/>
		///  ErrorCodeExtended.NoExist : The file specified in fileName does not exist in the system.<br/>
		///  ErrorCodeExtended.Failure : The file specified in fileName failed to meet its format requirements.<br/>
		///  ErrorCodeExtended.Illegal : Could not indicate the image at place specified in alignmentX because it exceeds the device's vertical limits.<br/>
		///  ErrorCodeExtended.Illegal : The image with specified width could not be displayed at the place specified by alignmentX because it exceeds the device's horizontal limits.<br/>
		///  ErrorCode.NoExist : The device is not open.<br/>
		///  ErrorCode.Illegal : The device has not been locked.<br/>
		///  ErrorCode.Failure : An error from the device.<br/>
		///  ErrorCode.Illegal : The bitmap is not supported by the device (e.g. a non-monochrome picture on the monochrome device or the device can't display the image because of its logical dimensions).<br/>
		/// </exception>
		protected override void DisplayBitmap(string fileName, Opos.PointOfService.DisplayBitmapWidth width, Opos.PointOfService.DisplayBitmapAlignment alignmentX, Opos.PointOfService.DisplayBitmapAlignment alignmentY)
		{
			lock(this)
			{
				SubDisplayBitmap(fileName, (int)width, (int)alignmentX, (int)alignmentY);
			}
		}
		
		/// <summary>
		///  ビットマップ画像を登録する
		/// </summary>
		/// <param name="bitmapNumber">BMP画像の登録番号 (1 to 100).</param>
		/// <param name="fileName">The path of bitmap image file.</param>
		/// <param name="width">Registered width of the bitmap image or LPC_BM_DEVICE_UPDATE.</param>
		/// <param name="alignmentX">Alignment of image to store in vertical direction.</param>
		/// <param name="alignmentY">Alignment of image to store in horizontal direction.</param>
		/// <exception cref="PosControlException">
		///  The following exceptions will be thrown if an error is detected while the method is being processed.<br/>
		///  ErrorCodeExtended.NoExist : The file specified in fileName does not exist in the system.<br/>
		///  ErrorCodeExtended.Failure : The file specified in fileName failed to meet its format requirements.<br/>
		///  ErrorCodeExtended.Illegal : An attempt was made to register an image at the place specified by alignX that exceeded the device's vertical limit.<br/>
		///  ErrorCodeExtended.Illegal : An attempt was made to register the image to which the width was specified at the place specified by alignX that exceeded the device's horizontal limit.<br/>
		///  ErrorCode.Failure : An error from the device.<br/>
		///  ErrorCode.Illegal : The bitmap is not supported by the device (e.g. the device can't register the image because of its logical dimensions).<br/>
		///  ErrorCode.NoExist : The device is not open.<br/>
		///  ErrorCode.Illegal : The device has not been locked.<br/>
		///  ErrorCode.Illegal : The DeviceEnabled property is false.<br/>
		///  ErrorCode.Illegal : The device does not have the specified functionality.<br/>
		/// </exception>
		/// <remarks>
		///  This method registers bitmap image for use in future by DisplayBitmap.
		/// </remarks>
		protected override void SetBitmap(int bitmapNumber, string fileName, Opos.PointOfService.DisplayBitmapWidth width, Opos.PointOfService.DisplayBitmapAlignment alignmentX, Opos.PointOfService.DisplayBitmapAlignment alignmentY)
		{
			lock(this)
			{
				SubSetBitmap(bitmapNumber, fileName, (int)width, (int)alignmentX, (int)alignmentY);
			}
		}
		
		#region DisplayStatusReport
		/// <summary>
		/// 電源状態変化
		/// </summary>
		/// <param name="objDisplayStatusEvent">DisplayStatusEvent</param>
		public virtual void DisplayStatusOccurred(DisplayStatusEvent objDisplayStatusEvent)
		{
			if(objDisplayStatusEvent == null)
				return;
			int iPowerState = objDisplayStatusEvent.GetPowerStatus();
			int iStatus = objDisplayStatusEvent.GetEventPowerStatus();
			// Events are dropped while power notification is off or the device is disabled. The
			// last power state is not updated in that case.
			if(base.PowerNotify != PowerNotification.Enabled || !base.DeviceEnabled)
				return;
			// Only changes in power state queue a StatusUpdateEvent, so repeated reports of the
			// same state are suppressed.
			if(m_iPreviousPowerState != iPowerState)
			{
				Console.WriteLine("Power: {0}", iPowerState);
				
				StatusUpdateEventArgs oEvent = new StatusUpdateEventArgs(iStatus);
				m_objProperties.SetPowerState(iPowerState);
				base.QueueEvent(oEvent);
			}
			m_iPreviousPowerState = iPowerState;
		}
		
        /// <summary>
        /// デバイスステートアップデート
        /// </summary>
		protected virtual void DeviceStatusUpdate()
		{
			// The handler is registered only once per enable, guarded by m_bStatusUpdateDone. A
			// second subscription would deliver every event twice.
			if(base.PowerNotify == PowerNotification.Enabled && !m_bStatusUpdateDone)
		    {
		        m_objDisplayPortControl.DisplayStatusEvent += new DisplayStatusEventHandler(DisplayStatusOccurred);
		        try
                {
                    m_objDisplayPortControl.HandleDisplayPortStatusEvent();
                }
                catch(DisplayIOException oException)
                {
		            m_objDisplayPortControl.DisplayStatusEvent -= new DisplayStatusEventHandler(DisplayStatusOccurred);
                    m_bStatusUpdateDone = false;
					CreateExceptionProgramError("enableDevice", oException);
                }
		    }
		    // The flag is set even when power notification is off. EnableDevice then skips
		    // registration until the device is disabled.
		    m_bStatusUpdateDone = true;
        }
            
		#endregion
            // コントロールオブジェクトで処理が異なる内部向けメソッド //
        /// <summary>
        /// DeviceEnableをtrueに設定したときに呼び出される
        /// </summary>
        internal virtual void EnableDevice()
        {
            // Per-window settings saved while disabled must be applied before the display threads
            // resume.
            RestoreDisableProperties();
            BaseDisplayWindow objWindow = null;
            {
                for(int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++)
                {
                    objWindow = m_aobjBaseDisplayWindow[iCounter];
                    if(objWindow != null)
                    {
                        // Only windows in marquee or teletype mode have a running thread to
                        // resume. DisableDevice suspended these threads.
                        if((objWindow.IsMarqueeMode() || objWindow.IsTeletypeMode()))
                        {
                            try
                            {
                                objWindow.SetDisplayThreadSuspend(false);
                            }
                            catch(DisplayWindowException){}
                        }
                    }
                }
            }
		    // base.DeviceEnabled must be true before status events are handled, because
		    // DisplayStatusOccurred drops events while disabled.
		    base.DeviceEnabled = true;
		    if(base.PowerNotify == PowerNotification.Enabled && !m_bStatusUpdateDone)
		    {
		        m_objDisplayPortControl.DisplayStatusEvent += new DisplayStatusEventHandler(DisplayStatusOccurred);
		        // The flag is set before HandleDisplayPortStatusEvent, which can raise events
		        // synchronously. It is cleared again if registration fails.
		        m_bStatusUpdateDone = true;
                try
                {
                    m_objDisplayPortControl.HandleDisplayPortStatusEvent();
                }
                catch(DisplayIOException oException)
                {
		            m_objDisplayPortControl.DisplayStatusEvent -= new DisplayStatusEventHandler(DisplayStatusOccurred);
                    m_bStatusUpdateDone = false;
					CreateExceptionProgramError("enableDevice", oException);
                }
		    }
		}
		
		/// <summary>
		/// プロパティ情報を戻す
		/// </summary>
		protected virtual void RestoreDisableProperties()
		{
			BaseDisplayWindow objWindow = null;
			int iMarqueeFormat = 0;
			int iMarqueeType = 0;
			int iICharWait = 0;
			int iOldICharWait = 0;
			int iAttribute = 0;
			byte[] abyOutputCommand = null;
			for(int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++)
			{
				objWindow = m_aobjBaseDisplayWindow[iCounter];
				if(objWindow != null)
				{
					iMarqueeFormat = m_aiDisableMarqueeFormat[iCounter];
					iMarqueeType = m_aiDisableMarqueeType[iCounter];
					iICharWait = m_aiDisableIChar[iCounter];
					iOldICharWait = objWindow.GetWindowProperties().GetInterCharacterWait();
					try
					{
						// Format is set before type, and both before the wait, in the same order
						// that a setter call sequence would use.
						objWindow.SetMarqueeFormat(iMarqueeFormat);
						objWindow.SetMarqueeType(iMarqueeType);
						objWindow.SetInterCharacterWait(iICharWait);
					}
					catch(Exception oException)
					{
						CreateExceptionProgramError("restoreDisableProperties", oException);
					}
					// As in the InterCharacterWait setter, a restored wait of 0 after a non-zero
					// wait flushes the window's buffer and ends teletype output.
					if(iICharWait == 0 && iOldICharWait != 0)
					{
						iAttribute = objWindow.GetAttribute();
						abyOutputCommand = objWindow.GetOutputCommand();
						try
						{
							SendCommand(abyOutputCommand, iCounter, iAttribute);
						}
						catch(PosControlException oPosException)
						{
							throw oPosException;
						}
						objWindow.ClearTeletypeData();
					}
				}
			}
		}
		
		/// <summary>
		/// DeviceEnableをfalseに設定したときに呼び出される
		/// </summary>
		protected virtual void DisableDevice()
		{
			
			string strValue = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			if(strValue == "false"){
			try
			{
				// Only the "false" path removes the response listener, and any error from that
				// removal is ignored.
				m_objDisplayPortControl.deleteResponseListener();
			}
			catch(IllegalParameterException){}
			}
			m_objDisplayPortControl.DisplayStatusEvent -= new DisplayStatusEventHandler(DisplayStatusOccurred);

			// 2000 is written as the power state on disable, through the PowerState cast.
			m_objProperties.SetPowerState(2000);
			
			// Marquee スレッドをサスペンドする
			BaseDisplayWindow objWindow = null;
			for(int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++)
			{
				objWindow = m_aobjBaseDisplayWindow[iCounter];
				if(objWindow != null)
				{
					try
					{
						objWindow.SetDisplayThreadSuspend(true);
					}
					catch(DisplayWindowException){}
				}
			}
			
			// A graphic request made with CreateWindow pending does not survive a disable.
			m_bNextCreateGraphic=false;
			
			// プロパティ情報の保存
			SaveDisableProperties();
			base.DeviceEnabled = false;
		}
		
		/// <summary>
		/// プロパティ情報を保存する
		/// </summary>
		protected virtual void SaveDisableProperties()
		{
			BaseDisplayWindow objWindow = null;
			int iWindowMarqueeFormat = 0;
			int iWindowMarqueeType = 0;
			int iWindowICharWait = 0;
			for(int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++)
			{
				objWindow = m_aobjBaseDisplayWindow[iCounter];
				if(objWindow != null)
				{
					iWindowMarqueeFormat = objWindow.GetWindowProperties().GetMarqueeFormat();
					iWindowMarqueeType = objWindow.GetWindowProperties().GetMarqueeType();
					iWindowICharWait = objWindow.GetWindowProperties().GetInterCharacterWait();
					m_aiDisableMarqueeFormat[iCounter] = iWindowMarqueeFormat;
					m_aiDisableMarqueeType[iCounter] = iWindowMarqueeType;
					m_aiDisableIChar[iCounter] = iWindowICharWait;
				}
			}
		}
		
		/// <summary>
		/// デバイスを開く
		/// </summary>
		/// <exception cref="PosControlException">
		/// Thrown if the following error occurs:
		/// ErrorCode.NoService : Entry information is missing from the XML file.
		/// </exception>
		protected virtual void SubOpenDevice()
		{
			// The order matters. Settings are read first, then the port control is created,
			// because InitializeDisplayService and InitializeProperties call into it. Windows are
			// created last because they need the properties, glyph and image handlers.
			ReadServiceSetting();
			m_objExceptionCreator = (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.BaseUPOSExceptionCreator)CreateInstance(m_strXMLExceptionCreatorClassName, m_strXMLExceptionCreatorAssemName);
			// 機種依存コマンドクラス作成
			m_objCommand = new DisplayServiceCommand();
			// ディスプレイポート管理クラス作成
			InitializeDisplayPortControl();
			InitializeDisplayService();
			InitializeProperties();
			m_objCapEscapeSequenceStruct = CreateCapEscapeStruct();
			// ステータス管理クラスの作成とプロパティクラスのセット
			InitializeCheckHealth();
			// Describtor
			InitializeDescriptor();
			// イメージ登録クラスの作成
			InitializeSetImage();
			// フォント登録クラスの作成
			InitializeDisplayGlyph();
			// サービス固有のオープン処理の実行
			SpecificDisplayOpen();
			// ウィンドウ
			InitializeDisplayWindow();
			try
			{
				//バージョンの設定
				string strServiceObjectVersion = m_objXMLDeviceInfo.GetValue("LineDisplayVersion", "ServiceObjectVersion");
				// The version string is split by position. Character 0 gives the major number,
				// characters 1 to 3 the minor, and the rest the build. Example: "1011002" gives
				// 1.11.2. A string shorter than 5 characters causes a program error.
				CommonProperties.ServiceObjectVersion = new Version(int.Parse(strServiceObjectVersion.Substring(0, 1)), int.Parse(strServiceObjectVersion.Substring(1, 3)), int.Parse(strServiceObjectVersion.Substring(4)));
				
				string strDeviceDescription = m_objEntry.GetStringValue("DeviceDesc");
				string strUpdateYear = m_objXMLDeviceInfo.GetValue("LineDisplayVersion", "UpdatedYear");
				CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription(strDeviceDescription, strUpdateYear);
			}
			catch(Exception oException)
			{
				CreateExceptionProgramError("SubOpenDevice", oException);
			}
			// USB ports show "USB" as the device path instead of a port name.
			if(m_iPortType == 2)
				DevicePath = "USB";
			else
				DevicePath = m_strPortName;
		}
		
		/// <summary>
		/// サービス固有のオープン処理
		/// </summary>
		protected virtual void SpecificDisplayOpen()
		{
		}
		
		/// <summary>
		/// サービスオブジェクト設定ファイル(XML)の読込み
		/// </summary>
		/// <exception cref="PosControlException">If an XML error occurs, the following
		/// exception is thrown.
		/// ErrorCode.NoService : The entry information is invalid.
		/// </exception>
		protected virtual void ReadServiceSetting()
		{
			try
			{
				m_strXMLDeviceSettingFileName = m_objEntry.GetStringValue("ConfigurationFile");
			}
			catch(Exception)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			#region 任意設定不問
				// Optional entries fall back to these defaults when they are missing or
				// unreadable. ConfigurationFile and PortType are required.
				m_bXMLSupportStatistics = false;
				m_iXMLConnectionType = 0;
				m_iXMLTwoByteChar = 0;
				m_iXMLCharacterMode = 0;
				m_bXMLGraphicLogicalArea = false;
			
				try
				{
					m_bXMLSupportStatistics = m_objEntry.GetBooleanValue("SupportStatistics");
				}
				catch(Exception){}
				try
				{
					m_iXMLConnectionType = m_objEntry.GetIntValue("ConnectionType");
				}
				catch(Exception){}
				try
				{
					m_iXMLTwoByteChar = m_objEntry.GetIntValue("TwoByteCharacter");
				}
				catch(Exception){}
				try
				{
					m_iXMLCharacterMode = m_objEntry.GetIntValue("CharacterMode");
				}
				catch(Exception){}
				try
				{
					m_bXMLGraphicLogicalArea = m_objEntry.GetBooleanValue("GraphicWindowLogicalArea");
				}
				catch(Exception){}
			#endregion
			
			
			try
			{
				m_iPortType = m_objEntry.GetIntValue("PortType");
			}
			catch(Exception)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			
			m_objXMLDeviceInfo = GetDeviceInfo(CommonProperties.DeviceName, m_strXMLDeviceSettingFileName);
			
			ReadDisplayInstanceName(m_objXMLDeviceInfo);

			ReadPrinterSetting();
		}
		
		/// <summary>
		/// インスタンス生成する情報を取得する
		/// </summary>
		/// <param name="objDeviceInfo">機種依存情報</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.NoExist : XML内に記述が無い場合
		/// </exception>
		protected virtual void ReadDisplayInstanceName(BaseXMLDeviceInfo objDeviceInfo)
		{
			m_objWindowClassName = new ClassNameStruct();
			string strValue = "";
			
			#region Read XML (Class)
			try
			{
				// XMLファイルから読み込む
				m_strXMLStatisticsClassName = objDeviceInfo.GetValue("Common", "Statistics");
				m_strXMLExceptionCreatorClassName = objDeviceInfo.GetValue("PrinterCommon", "UposException");
				m_strXMLBitmapRegistryClassName = objDeviceInfo.GetValue("DisplayImage", "SetImage");
				m_strXMLGlyphRegistryClassName = objDeviceInfo.GetValue("DisplayGlyph", "DisplayGlyph");
				m_strXMLTextWindowClassName = objDeviceInfo.GetValue("DisplayWindow", "TextWindow");
				m_strXMLGraphicWindowClassName = objDeviceInfo.GetValue("DisplayWindow", "GraphicWindow");
				m_strXMLPortClassName = objDeviceInfo.GetValue("DisplayIO", "DisplayPortControl");
				
				strValue = objDeviceInfo.GetValue("DisplayWindow", "AnalyzeTextData");
				m_objWindowClassName.SetAnalyzeTextData(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "TextDisplayData");
				m_objWindowClassName.SetTextDisplayData(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "TextMarquee");
				m_objWindowClassName.SetTextMarquee(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "TextTeletype");
				m_objWindowClassName.SetTextTeletype(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "GraphicDisplayData");
				m_objWindowClassName.SetGraphicDisplayData(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "GraphicMarquee");
				m_objWindowClassName.SetGraphicMarquee(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "GraphicTeletype");
				m_objWindowClassName.SetGraphicTeletype(strValue);
				strValue = objDeviceInfo.GetValue("DisplayImage", "DisplayImage");
				m_objWindowClassName.SetDisplayImage(strValue);
			}
			catch(XMLParserException oXmlParserException)
			{
				CreateExceptionProgramError("readDisplayInstanceName(Class)", oXmlParserException);
			}
			#endregion
			#region Read XML (Assem)
			try
			{
				// XMLファイルから読み込む
				m_strXMLStatisticsAssemName = objDeviceInfo.GetValue("Common", "StatisticsAssem");
				m_strXMLExceptionCreatorAssemName = objDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");
				m_strXMLBitmapRegistryAssemName = objDeviceInfo.GetValue("DisplayImage", "SetImageAssem");
				m_strXMLGlyphRegistryAssemName = objDeviceInfo.GetValue("DisplayGlyph", "DisplayGlyphAssem");
				m_strXMLTextWindowAssemName = objDeviceInfo.GetValue("DisplayWindow", "TextWindowAssem");
				m_strXMLGraphicWindowAssemName = objDeviceInfo.GetValue("DisplayWindow", "GraphicWindowAssem");
				m_strXMLPortAssemName = objDeviceInfo.GetValue("DisplayIO", "DisplayPortControlAssem");
				
				strValue = objDeviceInfo.GetValue("DisplayWindow", "AnalyzeTextDataAssem");
				m_objWindowClassName.SetAnalyzeTextDataAssem(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "TextDisplayDataAssem");
				m_objWindowClassName.SetTextDisplayDataAssem(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "TextMarqueeAssem");
				m_objWindowClassName.SetTextMarqueeAssem(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "TextTeletypeeAssem");
				m_objWindowClassName.SetTextTeletypeAssem(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "GraphicDisplayDataAssem");
				m_objWindowClassName.SetGraphicDisplayDataAssem(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "GraphicMarqueeAssem");
				m_objWindowClassName.SetGraphicMarqueeAssem(strValue);
				strValue = objDeviceInfo.GetValue("DisplayWindow", "GraphicTeletypeeAssem");
				m_objWindowClassName.SetGraphicTeletypeAssem(strValue);
				strValue = objDeviceInfo.GetValue("DisplayImage", "DisplayImageAssem");
				m_objWindowClassName.SetDisplayImageAssem(strValue);
			}
			catch(XMLParserException oXmlParserException)
			{
				CreateExceptionProgramError("readDisplayInstanceName(Assem)", oXmlParserException);
			}
			#endregion
		}
		
		/// <summary>
		/// プリンタの設定情報の読込み
		/// </summary>
		protected virtual void ReadPrinterSetting()
		{
			// Printer settings are read only for connection types other than 0 and 4, and only for
			// non-USB ports.
			if(m_iXMLConnectionType == 0 || m_iXMLConnectionType == 4 || m_iPortType == 2)
				return;
			try
			{
				m_strXMLPrinterName = m_objEntry.GetStringValue("PhysicalPrinterName");
			}
			catch(Exception){}
			
			
			// An empty or missing PhysicalPrinterName means no printer is linked. The printer
			// configuration file is then not required.
			if(m_strXMLPrinterName != null && m_strXMLPrinterName.Length != 0)
			{
				
				
				try
				{
					m_strXMLPrinterSettingFileName = m_objEntry.GetStringValue("PrinterConfigurationFile");
				}
				catch(Exception)
				{
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}
				// Both the initialization timeout and the thread interval default to 1000; the
				// memory switch defaults to 0.
				m_iXMLPrinterInitResponseTimeout = 1000;
				m_iXMLPrinterMemorySwitch = 0;
				m_iXMLPrinterInitThreadInterval = 1000;
				try
				{
					m_iXMLPrinterInitResponseTimeout = m_objEntry.GetIntValue("InitializeResponseTimeout");
				}
				catch(Exception){}
				try
				{
					m_iXMLPrinterInitThreadInterval = m_objEntry.GetIntValue("InitializeThreadTime");
				}
				catch(Exception){}
				try
				{
					m_iXMLPrinterMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
				}
				catch(Exception){}
				BaseXMLDeviceInfo objPrinterDeviceInfo = GetDeviceInfo(m_strXMLPrinterName, m_strXMLPrinterSettingFileName);
				ReadPrinterInstanceName(objPrinterDeviceInfo);
			}
		}
		
		/// <summary>
		/// インスタンス生成する情報を取得する
		/// </summary>
		/// <param name="objDeviceInfo">機種依存情報</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.NoExist : XMLに記載のない場合
		/// </exception>
		protected virtual void ReadPrinterInstanceName(BaseXMLDeviceInfo objDeviceInfo)
		{
			try
			{
				// XMLファイルから読み込む
				m_strXMLPrinterInitClassName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");
				m_strXMLPrinterAnalyzerClassName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");
				m_strXMLPrinterInitAssemName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");
				m_strXMLPrinterAnalyzerAssemName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");
			}
			catch(XMLParserException oXmlParserException)
			{
				CreateExceptionProgramError("readPrinterInstanceName", oXmlParserException);
			}
		}
		
		/// <summary>
		/// 機種依存情報を取得する
		/// </summary>
		/// <exception cref="PosControlException">
		/// 機種依存情報の読込みに失敗した場合
		/// ErrorCode.NoService : XML内に記述が無い場合
		/// </exception>
		protected virtual BaseXMLDeviceInfo GetDeviceInfo(string strDeviceName, string strParserFileName)
		{
			BaseXMLDeviceInfo objXMLDeviceInfo = null;
			try
			{
				// ExecuteParser is static, so it parses the file before a new parser instance
				// reads the device info. Any failure is reported as NoService.
				XMLParser.ExecuteParser(strParserFileName);
				XMLParser oXmlParser = new XMLParser();
				objXMLDeviceInfo = oXmlParser.GetDeviceInfo(strDeviceName);
			}
			catch (Exception oException)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, oException);
			}
			return objXMLDeviceInfo;
		}
		
		/// <summary>
		/// ディスプレイサービス初期化
		/// </summary>
		protected virtual void InitializeDisplayService()
		{
			m_iSupportFontCount = 1;
			// The base class limits text windows to 200 columns and 50 rows and supports a single
			// font. Subclasses can override these limits.
			m_iMaxCharacterColumns = 200;
			m_iMaxCharacterRows = 50;
			m_aiCharacterWidth = new int[m_iSupportFontCount];
			m_aiCharacterHeight = new int[m_iSupportFontCount];
			m_bSupportMultibyteCommand = false;
			m_objDisplayPortControl.SetSupportZOder(false);
		}
		
		/// <summary>
		/// プロパティの初期化
		/// </summary>
		protected virtual void InitializeProperties()
		{
			InitializePropertyValue();
			int iDeviceWindow = ((LineDisplayProperties)m_objProperties).GetDeviceWindows();
			// One slot more than DeviceWindows, because window 0 is the base window. Example:
			// DeviceWindows 4 gives 5 slots, numbered 0 to 4.
			m_iMaxWindowCount = iDeviceWindow + 1;
			InitializeTwoByte();
			InitializeCharacterMode();
			m_aiDisableMarqueeType = new int[m_iMaxWindowCount];
			m_aiDisableMarqueeFormat = new int[m_iMaxWindowCount];
			m_aiDisableIChar = new int[m_iMaxWindowCount];
		}
		
		/// <summary>
		/// プロパティの初期化
		/// </summary>
		protected virtual void InitializePropertyValue()
		{
			((LineDisplayProperties)m_objProperties).Reset();
			m_objProperties.SetCapStatisticsReporting(m_bXMLSupportStatistics);
			m_objProperties.SetCapUpdateStatistics(m_bXMLSupportStatistics);
			int iPowerReporting = m_objDisplayPortControl.GetCapPowerReporting();
			m_objProperties.SetCapPowerReporting(iPowerReporting);
		}
		
		/// <summary>
		/// CheckHealth の設定
		/// </summary>
		protected virtual void InitializeCheckHealth()
		{
			m_objServiceHelper.SetSupportCheckHealth(4);
			m_objServiceHelper.ConfigCheckHealthDialog("LineDisplay Service", "Click [Display] Button", true, "Display");
		}
		
		/// <summary>
		/// ディスプレイウィンドウ初期化
		/// </summary>
		protected virtual void InitializeDisplayWindow()
		{
			int iDeviceWindow = ((LineDisplayProperties)m_objProperties).GetDeviceWindows();
			m_aobjBaseDisplayWindow = new BaseDisplayWindow[m_iMaxWindowCount];
			m_aiWindowNumber = new int[m_iMaxWindowCount];
			for(int iCounter = 0; iCounter < m_aiWindowNumber.Length; iCounter++)
			{
				// -1 marks an empty slot in the z-order table. GetRefreshCommand stops at the
				// first -1.
				m_aiWindowNumber[iCounter] = -1;
			}
			// The base window is created without sending a command. Its output goes out in the
			// first initialization refresh.
			CreateBaseWindow();
			UpdateWindowNumber(0, true);
			ChangeWindowNumber(0);
			SetMinimumWaitValue();
		}
		
		/// <summary>
		/// ディスプレーポート情報 クラス作成
		/// </summary>
		protected virtual void InitializeDisplayPortControl()
		{
			DisplayPortStruct objDisplayPortStruct = CreateDisplayPortStruct();
			m_objDisplayPortControl = (DisplayPortControl)CreateInstance(m_strXMLPortClassName, m_strXMLPortAssemName);
			try
			{
				m_objDisplayPortControl.InitializeInstance(objDisplayPortStruct);
			}
			catch(DisplayIOException oIOException)
			{
				CreateException(oIOException);
			}
			catch(IllegalParameterException oParamException)
			{
				CreateExceptionProgramError("initializeDisplayPortControl", oParamException);
			}
		}
		
		/// <summary>
		/// フォント管理クラスを初期化する
		/// </summary>
		protected virtual void InitializeDisplayGlyph()
		{
			bool bGlyph = ((LineDisplayProperties)m_objProperties).GetCapCustomGlyph();
			// Without custom glyph support, m_aobjDisplayGlyph stays null and every glyph command
			// is empty.
			if(!bGlyph)
			{
				return;
			}
			DisplayGlyph objDisplayGlyph = null;
			
			m_aobjDisplayGlyph = new DisplayGlyph[m_iSupportFontCount];
			
			int[] aiGlyphWidthSize = GetGlyphWidthSize();
			int[] aiGlyphHeightSize = GetGlyphHeightSize();
			int[] aiMaxGlyphCount = GetMaxGlyphCount();
			for(int iCounter = 0; iCounter < m_iSupportFontCount; iCounter++)
			{
				objDisplayGlyph = (DisplayGlyph)CreateInstance(m_strXMLGlyphRegistryClassName, m_strXMLGlyphRegistryAssemName);
				objDisplayGlyph.InitializeInstance(aiGlyphWidthSize[iCounter], aiGlyphHeightSize[iCounter], aiMaxGlyphCount[iCounter]);
				m_aobjDisplayGlyph[iCounter] = objDisplayGlyph;
			}
		}
		
		/// <summary>
		/// イメージ管理クラスを初期化する
		/// </summary>
		protected virtual void InitializeSetImage()
		{
			bool bImage = ((LineDisplayProperties)m_objProperties).GetCapBitmap();
			if(!bImage)
			{
				return;
			}
			m_objBaseSetImage = (BaseSetImage)CreateInstance(m_strXMLBitmapRegistryClassName, m_strXMLBitmapRegistryAssemName);
			
			#region Version 1.2
			m_objBaseSetImage.InitInstance(m_objXMLDeviceInfo);
			#endregion
		}
		
		/// <summary>
		/// Descriptorの情報をクリアする
		/// </summary>
		protected virtual void InitializeDescriptor()
		{
			int iDeviceDescriptor = ((LineDisplayProperties)m_objProperties).GetDeviceDescriptors();
			bool bDeviceDescriptor = ((LineDisplayProperties)m_objProperties).GetCapDescriptors();
			if(!bDeviceDescriptor)
			{
				return;
			}
			m_aiDescriptors = new int[iDeviceDescriptor];
			for(int iCounter = 0; iCounter < m_aiDescriptors.Length; iCounter++)
			{
				m_aiDescriptors[iCounter] = 0;
			}
		}
		
		/// <summary>
		/// 2バイト文字処理初期化(サービスごとに記載すること)
		/// </summary>
		protected virtual void InitializeTwoByte()
		{
		}
		
		/// <summary>
		/// 文字モード処理初期化(サービスごとに記載すること)
		/// </summary>
		protected virtual void InitializeCharacterMode()
		{
		}
		
		///	<summary>
		///	DisplayPortStruct クラスを作成する
		///	</summary>
		///	<returns>
		///	DisplayPortStruct
		///	</returns>
		/// <exception cref="PosControlException">
		/// XML内のデータが無い場合に例外が発生します。
		/// ErrorCode.NoService	: XMLに記載の無いエントリ
		/// </exception>
		protected virtual DisplayPortStruct CreateDisplayPortStruct()
		{
			DisplayPortStruct objDisplayPortStruct = new DisplayPortStruct();
			PortInitStruct objPortInitStruct = null;
			try
			{
				objPortInitStruct = CommHelper.GetIoStruct(m_objEntry);
			}
			catch(Exception)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			objDisplayPortStruct.SetPortInitStruct(objPortInitStruct);
			int iPortType = objPortInitStruct.GetPortType();
			objDisplayPortStruct.SetPortType(iPortType);
			// The port type from the port struct overwrites the value read from the configuration
			// entry.
			m_iPortType = iPortType;
			m_strPortName = objPortInitStruct.GetPortName();
			int iFlowType = CommHelper.GetFlowType(objPortInitStruct);
			objDisplayPortStruct.SetFlowType(iFlowType);
			objDisplayPortStruct.SetConnectType(m_iXMLConnectionType);
			objDisplayPortStruct.SetSupportStatistics(m_bXMLSupportStatistics);
			if(m_strXMLPrinterName != null && m_strXMLPrinterName.Length != 0)
			{
				objDisplayPortStruct.SetPOSPrinterName(m_strXMLPrinterName);
				objDisplayPortStruct.SetPrinterMemorySwitch(m_iXMLPrinterMemorySwitch);
				objDisplayPortStruct.SetPrinterInitResponseTimeout(m_iXMLPrinterInitResponseTimeout);
				objDisplayPortStruct.SetPrinterInitThreadInterval(m_iXMLPrinterInitThreadInterval);
				objDisplayPortStruct.SetPrinterAnalyzerClassName(m_strXMLPrinterAnalyzerClassName);
				objDisplayPortStruct.SetPrinterAnalyzerAssemName(m_strXMLPrinterAnalyzerAssemName);
				objDisplayPortStruct.SetPrinterInitClassName(m_strXMLPrinterInitClassName);
				objDisplayPortStruct.SetPrinterInitAssemName(m_strXMLPrinterInitAssemName);
			}
			return objDisplayPortStruct;
		}
		
		/// <summary>
		/// 各フォントの文字幅を返す
		/// </summary>
		/// <returns>
		/// 各フォントの文字幅
		/// </returns>
		protected virtual int[] GetGlyphWidthSize()
		{
			int[] aiCharacterWidth = new int[m_iSupportFontCount];
			int iCharacterWidth = ((LineDisplayProperties)m_objProperties).GetGlyphWidth();
			aiCharacterWidth[0] = iCharacterWidth;
			return aiCharacterWidth;
		}
		
		/// <summary>
		/// 各フォントの文字高さを返す
		/// </summary>
		/// <returns>
		/// 各フォントの文字高さ
		/// </returns>
		protected virtual int[] GetGlyphHeightSize()
		{
			int[] aiCharacterHeight = new int[m_iSupportFontCount];
			int iCharacterHeight = ((LineDisplayProperties)m_objProperties).GetGlyphHeight();
			aiCharacterHeight[0] = iCharacterHeight;
			return aiCharacterHeight;
		}
		
		/// <summary>
		/// 各フォントの最大登録文字数を返す
		/// </summary>
		/// <returns>
		/// 各フォントの最大登録文字数
		/// </returns>
		protected virtual int[] GetMaxGlyphCount()
		{
			int[] aiMaxGlyph = new int[m_iSupportFontCount];
			// The base class allows 4 custom glyphs for its single font.
			aiMaxGlyph[0] = 4;
			return aiMaxGlyph;
		}
		
		/// <summary>
		/// デバイスを閉じる
		/// </summary>
		protected virtual void SubCloseDevice()
		{
			// ディスプレイウィンドウと物理的ディスプレイウィンドウの削除
			FinalizeDisplayWindow();
			// フォント管理クラスのインスタンス削除
			FinalizeDisplayGlyph();
			// ビットマップ管理クラスのインスタンス削除
			FinalizeSetImage();
			// Describtor
			FinalizeDescriptor();
			// ディスプレイポート管理クラス削除
			FinalizeDisplayPortControl();
			// サービス固有のクローズ処理の実行
			SpecificDisplayClose();
			// ディスプレイサービス後処理
			FinalizeDisplayService();
			m_objExceptionCreator = null;
			// base.Close is last, so subclasses can still reach open state in
			// SpecificDisplayClose.
			base.Close();
		}
		
		/// <summary>
		/// サービス固有のクローズ処理
		/// </summary>
		protected virtual void SpecificDisplayClose()
		{
		}
		
		/// <summary>
		/// ディスプレイサービスで保存しているインスタンスを削除する
		/// </summary>
		protected virtual void FinalizeDisplayService()
		{
			m_objXMLDeviceInfo = null;
			m_objCapEscapeSequenceStruct = null;
			m_objWindowClassName = null;
			m_aiCharacterWidth = null;
			m_aiCharacterHeight = null;
			m_aiDisableMarqueeType = null;
			m_aiDisableMarqueeFormat = null;
			m_aiDisableIChar = null;
			m_objCommand = null;
		}
		
		/// <summary>
		/// ディスプレークラスを解放する
		/// </summary>
		protected virtual void FinalizeDisplayPortControl()
		{
			if(m_objDisplayPortControl != null)
			{
				try
				{
					m_objDisplayPortControl.FinalizeInstance();
				}
				catch(DisplayIOException){}
				m_objDisplayPortControl = null;
			}
		}
		
		/// <summary>
		/// フォント管理クラスのインスタンスを削除する
		/// </summary>
		protected virtual void FinalizeDisplayGlyph()
		{
			if(m_aobjDisplayGlyph != null)
			{
				int iArrayLength = m_aobjDisplayGlyph.Length;
				DisplayGlyph objDisplayGlyph = null;
				for(int iCounter = 0; iCounter < iArrayLength; iCounter++)
				{
					objDisplayGlyph = m_aobjDisplayGlyph[iCounter];
					if(m_aobjDisplayGlyph[iCounter] != null)
					{
						objDisplayGlyph.DeleteInstance();
						m_aobjDisplayGlyph[iCounter] = null;
					}
				}
				m_aobjDisplayGlyph = null;
			}
		}
		/// <summary>
		/// イメージ管理クラスのインスタンスを削除する
		/// </summary>
		protected virtual void FinalizeSetImage()
		{
			if(m_objBaseSetImage != null)
			{
				m_objBaseSetImage.DestroyInstance();
				m_objBaseSetImage = null;
			}
		}
		
		/// <summary>
		/// Descriptor情報を削除する
		/// </summary>
		protected virtual void FinalizeDescriptor()
		{
			m_aiDescriptors = null;
		}
		
		/// <summary>
		/// ウィンドウクラスのインスタンスを削除する
		/// </summary>
		protected virtual void FinalizeDisplayWindow()
		{
			if(m_aobjBaseDisplayWindow != null)
			{
				BaseDisplayWindow objDisplayWindow = null;
				for(int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++)
				{
					objDisplayWindow = m_aobjBaseDisplayWindow[iCounter];
					if(objDisplayWindow != null)
					{
						try
						{
							objDisplayWindow.DestroyWindow();
							objDisplayWindow.DeleteBaseDisplayWindow();
						}
						catch(DisplayWindowException){}
						m_aobjBaseDisplayWindow[iCounter] = null;
					}
				}
				m_aobjBaseDisplayWindow = null;
			}
			m_aiWindowNumber = null;
		}
		
		/// <summary>
		/// デバイスの占有を獲得する
		/// </summary>
		/// <param name="iTimeout">TimeOut(ms)</param>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.NoExist : 物理的に接続がない場合
		/// ErrorCode.Failure : ポートオープンに失敗した場合
		/// ErrorCode.Failure : Portが他のアプリケーションでオープン中の場合
		/// ErrorCode.Failure : プリンタ初期化スレッド開始に失敗した場合
		/// </exception>
		protected virtual void SubClaimDevice(int iTimeout)
		{
			PortOpen();
			string strValue = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			
			if(strValue == "false"){
			// The initialization thread is started only when the port control has no printer
			// initializer. It is suspended immediately and resumed elsewhere.
			if(m_objDisplayPortControl.m_objPrinterInit == null ){
				
				m_InitThread = new DisplayIntializationThread();
				m_InitThread.SetSleepTime( m_lThreadSleepTime );
				
				m_InitThread.Start(this);
				m_InitThread.SuspendThread();
				
			}
			}
			// On the "true" path, initialization commands are sent synchronously during the claim.
			if(strValue == "true"){
			SendInitializeCommand();
			}
			
			// The statistics counter is created only after the port opens. InitializeStatistics
			// then records the claim errors counted so far.
			InitializeStatistics();
		}
		
		/// <summary>
		/// サービス固有の確保処理
		/// </summary>
		/// <param name="iTimeout">TimeOut(ms)</param>
		protected virtual void SpecificDisplayClaim(int iTimeout)
		{
		}
		
		/// <summary>
		/// ポートオープンする
		/// </summary>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.NoExist : 物理的に接続がない場合
		/// ErrorCode.Failure : ポートオープンに失敗した場合
		/// ErrorCode.Failure : Portが他のアプリケーションでオープン中の場合
		/// </exception>
		protected virtual void PortOpen()
		{
			try
			{
				m_objDisplayPortControl.OpenPort(m_objEntry);
			}
			catch(DisplayIOException oIOException)
			{
				// Each failed port open adds to the claim error count. The next successful claim
				// records the count as statistic 1012.
				m_iClaimErrorCount++;
				CreateException(oIOException);
			}
			catch(IllegalParameterException oParamException)
			{
				m_iClaimErrorCount++;
				CreateExceptionProgramError("portOpen", oParamException);
			}
		}
		
		/// <summary>
		/// 初期化コマンドを送信する
		/// </summary>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.NoExist : 物理的に接続がない場合
		/// ErrorCode.Failure : ポートオープンに失敗した場合
		/// ErrorCode.Failure : Portが他のアプリケーションでオープン中の場合
		/// </exception>
		internal virtual void SendInitializeCommand()
		{
			ByteArray objByteArray = new ByteArray(new byte[]{});
			// The batch order is reset, then glyphs and images, then windows and descriptors.
			// Windows depend on glyphs and images already being defined.
			objByteArray.Append(GetInitializeCommand());
			objByteArray.Append(GetSettingCommand());
			objByteArray.Append(GetRefreshCommand());
			try
			{
				int iAttribute = 0;
				// The attribute flags 256 and 131072 are combined for the initialization send.
				iAttribute |= 256;
				iAttribute |= 131072;
				m_objDisplayPortControl.OutputToDisplay(objByteArray.GetBytes(), 999, 0, iAttribute);
			}
			catch(DisplayIOException oIOException)
			{
				m_iClaimErrorCount++;
				CreateException(oIOException);
			}
			catch(IllegalParameterException oParamException)
			{
				CreateExceptionProgramError("sendInitializeCommand", oParamException);
			}
			if(m_objBaseSetImage != null)
				m_objBaseSetImage.UpdateNumber();
		}
		
		/// <summary>
		/// 統計カウンタ開始
		/// </summary>
		internal virtual void InitializeStatistics()
		{
			bool bStatisticsReporting = m_objProperties.GetCapStatisticsReporting();
			bool bUpdateStatistics = m_objProperties.GetCapUpdateStatistics();
			// If statistics reporting is unsupported, claim errors keep accumulating and are not
			// reset.
			if(!bStatisticsReporting)
			{
				return;
			}
			m_objServiceHelper.SetCapability(bStatisticsReporting, bUpdateStatistics);
			m_objServiceHelper.CreateDataStruct(m_strXMLStatisticsClassName, m_strXMLStatisticsAssemName, "", "", m_iPortType, CommonProperties.DeviceName);
			m_objServiceHelper.CreateStatisticsInstance(null);
			m_objServiceHelper.CountData(1012, m_iClaimErrorCount);
			m_iClaimErrorCount = 0;
		}
		
		/// <summary>
		/// Initialize Command を返す
		/// </summary>
		/// <returns>
		/// Device Initialize Command
		/// </returns>
		protected virtual byte[] GetInitializeCommand()
		{
			return new byte[]{};
		}
		
		/// <summary>
		/// Setting Command を返す
		/// </summary>
		/// <returns>
		/// Setting Command
		/// </returns>
		protected virtual byte[] GetSettingCommand()
		{
			ByteArray objByteArray = new ByteArray(new byte[]{});
			objByteArray.Append(GetGlyphSettingCommand());
			objByteArray.Append(GetImageSettingCommand());
			return objByteArray.GetBytes();
		}
		
		/// <summary>
		/// Refresh Command を返す
		/// </summary>
		/// <returns>
		/// Refresh Command
		/// </returns>
		protected virtual byte[] GetRefreshCommand()
		{
			ByteArray objByteArray = new ByteArray(new byte[]{});
			if(m_aobjBaseDisplayWindow != null && m_aobjBaseDisplayWindow.Length != 0)
			{
				BaseDisplayWindow objDisplayWindow = null;
				byte[] abyOutputCommand = null;
				byte[] abyWindowCommand = null;
				int iWindowNumber = 0;
				for(int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++)
				{
					iWindowNumber = m_aiWindowNumber[iCounter];
					// The table is packed, so the first -1 ends the list. Windows are refreshed in
					// z-order.
					if(iWindowNumber == -1)
						break;
					objDisplayWindow = m_aobjBaseDisplayWindow[iWindowNumber];
					if(objDisplayWindow != null)
					{
						abyWindowCommand = objDisplayWindow.GetCreateWindowCommand();
						// A window whose create command is empty (the base window) gets no glyph
						// resend after it.
						if(abyWindowCommand.Length != 0)
						{
							objByteArray.Append(abyWindowCommand);
							objByteArray.Append(GetGlyphSettingCommand());
						}
						try
						{
							objDisplayWindow.RefreshWindow();
							abyOutputCommand = objDisplayWindow.GetOutputCommand();
							objByteArray.Append(abyOutputCommand);
						}
						catch(DisplayWindowException oWindowException)
						{
							CreateExceptionProgramError("getRefreshCommand", oWindowException);
						}
					}
				}
			}
			if(m_aiDescriptors != null && m_aiDescriptors.Length != 0)
			{
				ByteArray objDescriptorByteArray = new ByteArray(new byte[]{});
				int iAttribute = 0;
				for(int iDescriptorsCounter = 0; iDescriptorsCounter < m_aiDescriptors.Length; iDescriptorsCounter++)
				{
					// Descriptors that are off are not sent. A reset device shows them off
					// already.
					if(m_aiDescriptors[iDescriptorsCounter] != 0)
					{
						iAttribute = m_aiDescriptors[iDescriptorsCounter];
						objDescriptorByteArray.Append(m_objCommand.CreateDescriptorCommand(iDescriptorsCounter, iAttribute));
					}
				}
				objByteArray.Append(objDescriptorByteArray.GetBytes());
			}
			return objByteArray.GetBytes();
		}
		
		/// <summary>
		/// グリフ情報を取得する
		/// </summary>
		/// <returns>
		/// グリフ情報
		/// </returns>
		protected virtual byte[] GetGlyphSettingCommand()
		{
			ByteArray objGlyphCommand = new ByteArray(new byte[]{});
			if(m_aobjDisplayGlyph != null && m_aobjDisplayGlyph.Length != 0)
			{
				// The glyph-on command is sent once, before the glyph data of all fonts.
				objGlyphCommand.Append(m_objCommand.GetGlyphOnCommand());
				int iGlyphLength = m_aobjDisplayGlyph.Length;
				DisplayGlyph objDisplayGlyph = null;
				for(int iCounter = 0; iCounter < iGlyphLength; iCounter++)
				{
					objDisplayGlyph = m_aobjDisplayGlyph[iCounter];
					try
					{
						objGlyphCommand.Append(objDisplayGlyph.GetAllGlyphDataCommand());
					}
					catch(DisplayGlyphException oGlyphException)
					{
						CreateExceptionProgramError("getGlyphSettingCommand", oGlyphException);
					}
				}
			}
			return objGlyphCommand.GetBytes();
		}
		
		/// <summary>
		/// イメージ情報を取得する
		/// </summary>
		/// <returns>
		/// イメージ情報
		/// </returns>
		protected virtual byte[] GetImageSettingCommand()
		{
			byte[] abyBitmapCommand = new byte[]{};
			if(m_objBaseSetImage != null)
			{
				abyBitmapCommand = m_objBaseSetImage.GetDownloadCommand();
			}
			return abyBitmapCommand;
		}
		
		/// <summary>
		/// デバイス解放処理
		/// </summary>
		protected virtual void SubReleaseDevice()
		{
			SpecificDisplayRelease();
			DeleteStatistics();
			PortClose();
		}
		
		/// <summary>
		/// サービス固有の解放処理
		/// </summary>
		protected virtual void SpecificDisplayRelease()
		{
		}
		
		/// <summary>
		/// ポートクローズする
		/// </summary>
		protected virtual void PortClose()
		{
			try
			{
				m_objDisplayPortControl.ClosePort();
			}
			catch(DisplayIOException){}
		}
		
		/// <summary>
		/// 統計クラスのデリート
		/// </summary>
		protected virtual void DeleteStatistics()
		{
			m_objServiceHelper.SaveStatisticsData(true);
			m_objServiceHelper.DeleteStatisticsInstance();
		}
		
		/// <summary>
		/// Direct I/Oアプリケーションからのデータ送信処理
		/// </summary>
		/// <param name="objObject">Data</param>
		/// <exception cref="PosControlException">以下のエラーが発生する。
		/// ErrorCode.NoExist : 装置に接続されていない
		/// ErrorCode.Timeout : オペレーションタイムアウト
		/// ErrorCode.Failure : I/Oエラー
		/// </exception>
		protected virtual void DoDirectIOOutput(object objObject)
		{
			if(objObject == null || !(objObject is byte[]))
				CreateExceptionBadParam(3, "obj", null);
			byte[] abyCommand = (byte[])objObject;
			try
			{
				int iAttribute = 0;
				// Flag 65536 marks the send as DirectIO output.
				iAttribute |= 65536;
				m_objDisplayPortControl.OutputToDisplay(abyCommand, 999, 0, iAttribute);
			}
			catch(DisplayIOException oIOException)
			{
				CreateException(oIOException);
			}
			catch(IllegalParameterException oParamException)
			{
				CreateExceptionProgramError("doDirectIOOutput", oParamException);
			}
		}
		
		/// <summary>
		/// CheckHealth Interactiveチェック
		/// </summary>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.Busy : immediate modeでないwindowが存在する場合
		/// </exception>
		public virtual void CheckExtendInteractive()
		{
			BaseDisplayWindow objDisplayWindow = null;
			for(int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++)
			{
				objDisplayWindow = m_aobjBaseDisplayWindow[iCounter];
				if(objDisplayWindow != null)
				{
					// An interactive health check writes text to the display, so it is refused
					// while any window runs a marquee or teletype thread.
					if(objDisplayWindow.IsMarqueeMode() || objDisplayWindow.IsTeletypeMode())
					{
						throw new PosControlException("All the windows are not in the immediate mode.", ErrorCode.Busy);
					}
				}
			}
		}
		
		/// <summary>
		/// CharacterSetのチェック
		/// </summary>
		/// <param name="iCharacterSet">CharacterSet</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Illegal : iCharacterSetの値が不正な場合
		/// </exception>
		protected virtual void CheckCharacterSetParam(int iCharacterSet)
		{
			int[] aiCharSetList = ((LineDisplayProperties)m_objProperties).GetCharacterSetList();
			bool bChackFlag = false;
			int iChackValue = 0;
			for(int iCounter = 0; iCounter < aiCharSetList.Length; iCounter++)
			{
				iChackValue = aiCharSetList[iCounter];
				if(iCharacterSet == iChackValue)
				{
					bChackFlag = true;
					break;
				}
			}
			if(!bChackFlag)
			{
				CreateExceptionBadParam(0, "characterSet", null);
			}
		}
		
		/// <summary>
		/// CursorTypeのチェック
		/// </summary>
		/// <param name="iCursorType">CursorType</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Illegal : iCursorTypeの値が不正な場合
		/// </exception>
		protected virtual void CheckCursorTypeParam(int iCursorType)
		{
			int iCapCursorType = ((LineDisplayProperties)m_objProperties).GetCapCursorType();
			if(iCapCursorType == 0)
			{
				CreateExceptionCapability(null);
			}
			int iCharCursorType = iCursorType;
			// Bit 64 is a modifier on top of a base cursor type. It needs its own capability bit
			// and also bit 1 in the capabilities. With bit 64 removed, the remaining value must
			// not be 0.
			if((iCursorType & 64) != 0)
			{
				if((iCapCursorType & 64) == 0)
				{
					CreateExceptionCapability(null);
				}
				else
				{
					if((iCapCursorType & 1) == 0)
					{
						CreateExceptionCapability(null);
					}
					iCharCursorType &= ~64;
					if(iCharCursorType == 0)
					{
						CreateExceptionBadParam(0, "cursorType", null);
					}
				}
			}
			else
			{
				// Without bit 64, a device whose capability has bit 1 set rejects every cursor
				// type.
				if((iCapCursorType & 1) != 0)
				{
					CreateExceptionCapability(null);
				}
			}
			// After bit 64 is removed, exactly one base type bit (2, 4, 8, 16 or 32) or 0 may
			// remain. Combinations such as 6 are rejected as bad parameters.
			switch(iCharCursorType)
			{
				case 2:
					if((iCapCursorType & 2) == 0)
					{
						CreateExceptionCapability(null);
					}
					break;
				case 4:
					if((iCapCursorType & 4) == 0)
					{
						CreateExceptionCapability(null);
					}
					break;
				case 16:
					if((iCapCursorType & 16) == 0)
					{
						CreateExceptionCapability(null);
					}
					break;
				case 8:
					if((iCapCursorType & 8) == 0)
					{
						CreateExceptionCapability(null);
					}
					break;
				case 32:
					if((iCapCursorType & 32) == 0)
					{
						CreateExceptionCapability(null);
					}
					break;
				case 0:
					break;
				default:
					CreateExceptionBadParam(0, "cursorType", null);
					break;
			}
		}
		
		/// <summary>
		/// MarqueeFormatのチェック
		/// </summary>
		/// <param name="iMarqueeFormat">MarqueeFormat</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。<br/>
		/// ErrorCode.Illegal : iMarqueeFormatの値が不正な場合<br/>
		/// ErrorCode.Illegal : Marqueeタイプが不正の場合
		/// </exception>
		protected virtual void CheckMarqueeFormatParam(int iMarqueeFormat)
		{
			BaseDisplayWindow objWindow = GetCurrentDisplayWindow();
			switch(iMarqueeFormat)
			{
				case 1:
					CheckMarqueeDirection(3, objWindow);
					break;
				case 0:
					CheckMarqueeDirection(3, objWindow);
					break;
				default:
					CreateExceptionBadParam(0, "marqueeFormat", null);
					break;
			}
		}
		
		/// <summary>
		/// MarqueeTypeのチェック
		/// </summary>
		/// <param name="iMarqueeType">MarqueeType</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Illegal : iMarqueeTypeの値が不正な場合
		/// </exception>
		protected virtual void CheckMarqueeTypeParam(int iMarqueeType)
		{
			BaseDisplayWindow objWindow = GetCurrentDisplayWindow();
			switch(iMarqueeType)
			{
				// Types 3 and 4 need horizontal scrolling room, types 1 and 2 vertical room, and
				// type 5 room in either direction.
				case 4:
					CheckMarqueeDirection(1, objWindow);
					break;
				case 3:
					CheckMarqueeDirection(1, objWindow);
					break;
				case 1:
					CheckMarqueeDirection(2, objWindow);
					break;
				case 2:
					CheckMarqueeDirection(2, objWindow);
					break;
				case 5:
					CheckMarqueeDirection(3, objWindow);
					break;
				case 0:
					break;
				default:
					CreateExceptionBadParam(0, "marqueeType", null);
					break;
			}
		}
		
		/// <summary>
		/// CreateWindowのチェック
		/// </summary>
		/// <param name="iViewportRow">cgrRow</param>
		/// <param name="iViewportColumn">cgrColumn</param>
		/// <param name="iViewportHeight">height</param>
		/// <param name="iViewportWidth">width</param>
		/// <param name="iWindowHeight">cgHeight</param>
		/// <param name="iWindowWidth">cgWidth</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Illegal : 指定した範囲が不正な場合
		/// </exception>
		protected virtual void CheckCreateWindowParam(int iViewportRow, int iViewportColumn,
		                                              int iViewportHeight, int iViewportWidth,
		                                              int iWindowHeight, int iWindowWidth)
		{
			int iDeviceRow = 0;
			int iDeviceColumn = 0;
			int iCreateMaxRow = 0;
			int iCreateMaxColumn = 0;
			// Graphic windows are measured in dots (MaximumX/Y) and text windows in characters
			// (DeviceRows/Columns).
			if(m_bNextCreateGraphic)
			{
				iDeviceRow = ((LineDisplayProperties)m_objProperties).GetMaximumY();
				iDeviceColumn = ((LineDisplayProperties)m_objProperties).GetMaximumX();
				iCreateMaxRow = m_iMaxGraphicRows;
				iCreateMaxColumn = m_iMaxGraphicColumns;
			}
			else
			{
				iDeviceRow = ((LineDisplayProperties)m_objProperties).GetDeviceRows();
				iDeviceColumn = ((LineDisplayProperties)m_objProperties).GetDeviceColumns();
				iCreateMaxRow = m_iMaxCharacterRows;
				iCreateMaxColumn = m_iMaxCharacterColumns;
			}
			if(iViewportRow < 0 || iViewportRow > (iDeviceRow - 1))
				CreateExceptionBadParam(1, "viewportRow", null);
			if(iViewportColumn < 0 || iViewportColumn > (iDeviceColumn - 1))
				CreateExceptionBadParam(2, "viewportColumn", null);
			// The viewport must fit on the device. Example: DeviceRows 2, row 1, height 2 gives 3
			// > 2 and is rejected.
			if(iViewportHeight <= 0 || (iViewportHeight + iViewportRow) > iDeviceRow)
				CreateExceptionBadParam(3, "viewportHeight", null);
			if(iViewportWidth <= 0 || (iViewportWidth + iViewportColumn) > iDeviceColumn)
				CreateExceptionBadParam(4, "viewportWidth", null);
			// The logical window must be at least as large as the viewport and no larger than the
			// service limits.
			if(iWindowHeight < iViewportHeight || iWindowHeight > iCreateMaxRow)
				CreateExceptionBadParam(5, "windowHeight", null);
			if(iWindowWidth< iViewportWidth || iWindowWidth > iCreateMaxColumn)
				CreateExceptionBadParam(6, "windowWidth", null);
			// Unless GraphicWindowLogicalArea is set, a graphic window's logical size must equal
			// its viewport.
			if(m_bNextCreateGraphic && !m_bXMLGraphicLogicalArea)
			{
				if(iWindowHeight > iViewportHeight)
					CreateExceptionBadParam(5, "windowHeight", null);
				if(iWindowWidth > iViewportWidth)
					CreateExceptionBadParam(6, "windowWidth", null);
			}
			// A window may be larger than its viewport in one dimension only, so that it scrolls
			// along a single axis.
			if(iWindowHeight > iViewportHeight && iWindowWidth > iViewportWidth)
				CreateExceptionBadParam(5, "windowHeight", null);
		}

		/// <summary>
		/// DisplayTextAtのチェック
		/// </summary>
		/// <param name="iRow">rowsNumber</param>
		/// <param name="iColumn">columnsNumber</param>
		/// <param name="strData">displayedString</param>
		/// <param name="iAttribute">attribute</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Illegal : 各引数が不正な場合
		/// </exception>
		protected virtual void CheckDisplayTextAtParam(int iRow, int iColumn, string strData, int iAttribute)
		{
			if(iRow < 0 || iRow >= ((LineDisplayProperties)m_objProperties).GetRows())
				CreateExceptionBadParam(-1, "row", null);
			// The column may equal Columns, as in the CursorColumn setter.
			if(iColumn < 0 || iColumn > ((LineDisplayProperties)m_objProperties).GetColumns())
				CreateExceptionBadParam(-1, "column", null);
			if(strData == null)
				CreateExceptionBadParam(-1, "data", null);
			// Only attributes 0 to 3 are accepted.
			if((iAttribute != 0) &&
			   (iAttribute != 1) &&
			   (iAttribute != 2) &&
			   (iAttribute != 3))
				CreateExceptionBadParam(-1, "attribute", null);
		}
		/// <summary>
		/// DisplayBitmapのチェック
		/// </summary>
		/// <param name="strFileName">fileName</param>
		/// <param name="iWidth">width</param>
		/// <param name="iAlignmentX">alignmentX</param>
		/// <param name="iAlignmentY">alignmentY</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Illegal : 各引数が不正な場合
		/// ErrorCode.Illegal : ウィンドウが無い場合
		/// </exception>
		protected virtual void CheckDisplayBitmapParam(string strFileName, int iWidth, int iAlignmentX, int iAlignmentY
		                                               )
		{
			BaseDisplayWindow objWindow = GetCurrentDisplayWindow();
			int iMaxDeviceWidth = objWindow.GetCapWindowStruct().GetLogicalColumns();
			int iMaxDeviceHeight = objWindow.GetCapWindowStruct().GetLogicalRows();
			if(strFileName == null || strFileName.Equals(""))
				CreateExceptionBadParam(-1, "fileName", null);

			// -11 is the only accepted non-positive width. Any width must fit in the window's
			// logical columns.
			if((iWidth != -11 && iWidth <= 0) || iWidth > iMaxDeviceWidth)
				CreateExceptionBadParam(-1, "width", null);

			// -1, -2 and -3 are the only accepted negative alignments. Any position must lie
			// inside the window.
			if((iAlignmentX != -1 &&
			    iAlignmentX != -3 &&
			    iAlignmentX != -2 && iAlignmentX < 0) || iAlignmentX >= iMaxDeviceWidth)
				CreateExceptionBadParam(-1, "alignmentX", null);

			if((iAlignmentY != -1 &&
			    iAlignmentY != -3 &&
			    iAlignmentY != -2 && iAlignmentY < 0) || iAlignmentY >= iMaxDeviceHeight)
				CreateExceptionBadParam(-1, "alignmentY", null);

			// A width starting at an explicit position must end inside the window. Example: 100
			// columns, position 90 and width 20 gives 110 and is rejected.
			if(iAlignmentX >= 0 && iWidth >= 0 && iAlignmentX + iWidth > iMaxDeviceWidth)
				CreateExceptionBadParam(-1, "width", null);
		}
		
		/// <summary>
		/// SetBitmapのチェック
		/// </summary>
		/// <param name="iBitmapNumber">bitmapNumber</param>
		/// <param name="strFileName">fileName</param>
		/// <param name="iWidth">width</param>
		/// <param name="iAlignmentX">alignmentX</param>
		/// <param name="iAlignmentY">alignmentY</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Illegal : 各引数が不正な場合を設定します。
		/// </exception>
		protected virtual void CheckSetBitmapParam(int iBitmapNumber, string strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			// Bitmap numbers run from 1 to 100 inclusive.
			if(iBitmapNumber <= 0 || iBitmapNumber > 100)
				CreateExceptionBadParam(-1, "bitmapNumber", null);
			if(strFileName == null)
				CreateExceptionBadParam(-1, "fileName", null);
			// An empty file name skips the width and alignment checks. Only registering a real
			// file is validated.
			if(!strFileName.Equals(""))
			{
				// width
				if((iWidth != -11) && (iWidth <= 0))
					CreateExceptionBadParam(-1, "width", null);
				// alignmentX
				if((iAlignmentX != -1 &&
				    iAlignmentX != -3 &&
				    iAlignmentX != -2 && iAlignmentX < 0) || iAlignmentX >= m_iMaxGraphicColumns)
					CreateExceptionBadParam(-1, "alignmentX", null);
				// alignmentY
				if((iAlignmentY != -1 &&
				    iAlignmentY != -3 &&
				    iAlignmentY != -2 && iAlignmentY < 0) || iAlignmentY >= m_iMaxGraphicRows)
					CreateExceptionBadParam(-1, "alignmentY", null);

				// Here the limits come from the graphic maximums, not from a window, because
				// registration does not depend on which window is current.
				if(iAlignmentX >= 0 && iWidth >= 0 && iAlignmentX + iWidth > m_iMaxGraphicColumns)
					CreateExceptionBadParam(-1, "width", null);
			}
		}
		
		/// <summary>
		/// DefineGlyphのチェック
		/// </summary>
		/// <param name="iGlyphCode">glyphCode</param>
		/// <param name="abyGlyph">glyph</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Illegal : 各引数が不正な場合を設定します。
		/// </exception>
		protected virtual DisplayGlyph CheckDefineGlyphParam(int iGlyphCode, byte[] abyGlyph)
		{
			RangeOfCharacters[] aobjCustomGlyphList = ((LineDisplayProperties)m_objProperties).GetCustomGlyphList();
			int iListLength = aobjCustomGlyphList.Length;
			int iMinCharacter = 0;
			int iMaxCharacter = 0;
			bool bCharacterFlag = false;
			for(int iCounter = 0; iCounter < iListLength; iCounter++)
			{
				iMinCharacter = aobjCustomGlyphList[iCounter].From;
				iMaxCharacter = aobjCustomGlyphList[iCounter].To;
				if(iMinCharacter <= iGlyphCode && iGlyphCode <= iMaxCharacter)
				{
					bCharacterFlag = true;
					break;
				}
			}
			if(!bCharacterFlag)
				CreateExceptionBadParam(1, "glyphCode", null);
			if(abyGlyph == null)
				CreateExceptionBadParam(2, "glyph", null);
			DisplayGlyph[] aobjGlyph = null;
			// When a graphic window exists, every font's cell size is accepted. Otherwise only the
			// default font's size is accepted.
			if(CheckGraphicWindow() != -1)
			{
				aobjGlyph = m_aobjDisplayGlyph;
			}
			else
			{
				aobjGlyph = new DisplayGlyph[1];
				aobjGlyph[0] = m_aobjDisplayGlyph[m_iGlyphDefaultFont];
			}
			DisplayGlyph oCheckDisplayGlyph = null;
			bCharacterFlag = false;
			for(int iCounter = 0; iCounter < aobjGlyph.Length; iCounter++)
			{
				oCheckDisplayGlyph = aobjGlyph[iCounter];
				int iGlyphWidth = oCheckDisplayGlyph.GetGlyphWidth();
				int iGlyphHeight = oCheckDisplayGlyph.GetGlyphHeight();
				// Each glyph row is rounded up to whole bytes. Example: width 5 and height 7 gives
				// 1 byte per row, so 7 bytes in total.
				int iByte = (iGlyphWidth + 8 - 1) / 8;
				int iSetByte = iGlyphHeight * iByte;
				if(iSetByte == abyGlyph.Length)
				{
					bCharacterFlag = true;
					break;
				}
			}
			if(!bCharacterFlag)
				CreateExceptionBadParam(2, "glyph", null);
			return oCheckDisplayGlyph;
		}
		
		/// <summary>
		/// ScrollTextをチェック
		/// </summary>
		/// <param name="iDirection">direction</param>
		/// <param name="iUnits">units</param>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Illegal : 各引数が不正値
		/// </exception>
		protected virtual void CheckScrollTextParam(int iDirection, int iUnits)
		{
			switch(iDirection)
			{
				case 1:
					break;
				case 2:
					break;
				case 3:
					break;
				case 4:
					break;
				default:
					CreateExceptionBadParam(1, "direction", null);
					break;
			}
			if(iUnits <= 0)
				CreateExceptionBadParam(2, "units", null);
		}
		
		/// <summary>
		/// 文字間ウェイト、マーキー動作間ウェイトを設定する
		/// </summary>
		/// <exception cref="PosControlException">
		/// 下記の場合にエラーが発生します。
		/// ErrorCode.Failure : 値が範囲外の場合
		/// </exception>
		protected virtual void SetMinimumWaitValue()
		{
			int iMarqueeUnitWait = 0;
			int iICharWait = 0;
			for(int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++)
			{
				if(m_aobjBaseDisplayWindow[iCounter] != null)
				{
					// The base class returns 0 for both minimums. Subclasses override these to
					// enforce device limits.
					iMarqueeUnitWait = GetMinMarqueeWait(iCounter);
					iICharWait = GetMinInterCharacterWait(iCounter);
					try
					{
						m_aobjBaseDisplayWindow[iCounter].SetMinimumThreadWait(iMarqueeUnitWait, iICharWait);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("setMinimumWaitValue", oParamException);
					}
				}
			}
		}
		
		/// <summary>
		/// マーキー動作間ウェイトの最低値を取得する
		/// </summary>
		/// <param name="iWindowNumber">window番号</param>
		/// <returns>
		/// マーキー動作間ウェイトの最低値
		/// </returns>
		protected virtual int GetMinMarqueeWait(int iWindowNumber)
		{
			return 0;
		}
		
		/// <summary>
		/// 文字間ウェイトの最低値を取得する
		/// </summary>
		/// <param name="iWindowNumber">window番号</param>
		/// <returns>
		/// 文字間ウェイトの最低値
		/// </returns>
		protected virtual int GetMinInterCharacterWait(int iWindowNumber)
		{
			return 0;
		}
		
		/// <summary>
		/// OPOS オブジェクト内部で使用する "基本ディスプレイウィンドウ" を作成する。
		/// </summary>
		/// <returns>
		/// CreateWindow コマンドのバイナリ列
		/// </returns>
		protected virtual byte[] CreateBaseWindow()
		{
			int iDeviceRow = ((LineDisplayProperties)m_objProperties).GetDeviceRows();
			int iDeviceColumn = ((LineDisplayProperties)m_objProperties).GetDeviceColumns();
			CapWindowStruct objCapWindow = new CapWindowStruct();
			objCapWindow.SetStartRow(0);
			objCapWindow.SetStartColumn(0);
			objCapWindow.SetViewportRows(iDeviceRow);
			objCapWindow.SetViewportColumns(iDeviceColumn);
			objCapWindow.SetLogicalRows(iDeviceRow);
			objCapWindow.SetLogicalColumns(iDeviceColumn);
			objCapWindow.SetCapBlinkAttribute(((LineDisplayProperties)m_objProperties).GetCapBlink());
			objCapWindow.SetCapReverseAttribute(((LineDisplayProperties)m_objProperties).GetCapReverse());
			objCapWindow.SetWindowNumber(0);
			return SubCreateWindow(objCapWindow);
		}
		
		/// <summary>
		/// CreateWindow コマンドを作成する。
		/// </summary>
		/// <param name="objCapWindow">ウィンドウ情報構造体</param>
		/// <returns>
		/// CreateWindow コマンドのバイナリ列
		/// </returns>
		protected virtual byte[] SubCreateWindow(CapWindowStruct objCapWindow)
		{
			BaseDisplayWindow objNewWindow = null;
			string strClassName = "";
			string strAssemName = "";
			int iWindowNumber = objCapWindow.GetWindowNumber();
			if(m_bNextCreateGraphic)
			{
				strClassName = m_strXMLGraphicWindowClassName;
				strAssemName = m_strXMLGraphicWindowAssemName;
			}
			else
			{
				strClassName = m_strXMLTextWindowClassName;
				strAssemName = m_strXMLTextWindowAssemName;
			}
			try
			{
				objNewWindow = (BaseDisplayWindow)CreateInstance(strClassName, strAssemName);
			}
			catch(PosControlException oPosControlException)
			{
				// A failure to create the base window keeps its original exception, so Open
				// reports NoService. Other windows report a program error.
				if(iWindowNumber == 0)
					throw oPosControlException;
				CreateExceptionProgramError("subCreateWindow", oPosControlException);
			}
			CreateWindowSetting(objNewWindow);
			try
			{
				objNewWindow.CreateWindow(objCapWindow, m_objXMLDeviceInfo, m_objDisplayPortControl);
			}
			catch(Exception oException)
			{
				CreateExceptionProgramError("subCreateWindow", oException);
			}
			// The window is stored before its command is returned. CreateWindow's catch block can
			// then remove it if the send fails.
			m_aobjBaseDisplayWindow[iWindowNumber] = objNewWindow;
			byte[] abyOutputCommand = objNewWindow.GetOutputCommand();
			return abyOutputCommand;
		}

		/// <summary>
		/// ウィンドウ情報の各インスタンスを作成する。
		/// </summary>
		/// <param name="objNewWindow">新規作成したウィンドウ</param>
		protected virtual void CreateWindowSetting(BaseDisplayWindow objNewWindow)
		{
			CapEscapeSequenceStruct objEscape = null;
			try
			{
				objNewWindow.SetInstanceClassName(m_objWindowClassName);
			}
			catch(IllegalParameterException oParamException)
			{
				CreateExceptionProgramError("createWindowSetting", oParamException);
			}
			if(m_bNextCreateGraphic)
			{
				// Graphic windows get their own escape structure with bitmap, bold and a rate of
				// 8. Text windows share the one built at open.
				objEscape = CreateCapEscapeStruct();
				try
				{
					((BaseGraphicWindow)objNewWindow).SetMultibyteCharWidth(m_iMultibyteWidth);
				}
				catch(IllegalParameterException oParamException)
				{
					CreateExceptionProgramError("createWindowSetting", oParamException);
				}
				SetFontType(objNewWindow);
				SetLineSpacing(objNewWindow);
				if(m_objBaseSetImage != null)
				{
					try
					{
						((BaseGraphicWindow)objNewWindow).SetBaseSetImage(m_objBaseSetImage);
					}
					catch(IllegalParameterException oParamException)
					{
						CreateExceptionProgramError("createWindowSetting", oParamException);
					}
				}
			}
			else
			{
				objEscape = m_objCapEscapeSequenceStruct;
			}
			try
			{
				objNewWindow.SetCapEscapeSequence(objEscape);
			}
			catch(IllegalParameterException oParamException)
			{
				CreateExceptionProgramError("createWindowSetting", oParamException);
			}
			objNewWindow.SetSupportMultibyteCommand(m_bSupportMultibyteCommand);
		}
		
		/// <summary>
		/// エスケープシーケンス保持構造体を作成する。
		/// </summary>
		/// <returns>
		/// エスケープシーケンス保持構造体
		/// </returns>
		protected virtual CapEscapeSequenceStruct CreateCapEscapeStruct()
		{
			CapEscapeSequenceStruct objEscape = new CapEscapeSequenceStruct();
			if(m_bNextCreateGraphic)
			{
				objEscape.SetESCBitmap(true);
				objEscape.SetESCBlink(false);
				objEscape.SetESCBold(true);
				objEscape.SetESCHorizontalRate(8);
				objEscape.SetESCReverse(true);
				objEscape.SetESCVerticalRate(8);
			}
			else
			{
				objEscape.SetESCBitmap(false);
				objEscape.SetESCBlink(false);
				objEscape.SetESCBold(false);
				objEscape.SetESCHorizontalRate(0);
				objEscape.SetESCReverse(true);
				objEscape.SetESCVerticalRate(0);
			}
			return objEscape;
		}
		
		/// <summary>
		/// ウィンドウにフォントタイプを設定する
		/// </summary>
		/// <param name="objWindow">ウィンドウ</param>
		protected virtual void SetFontType(BaseDisplayWindow objWindow)
		{
			if(objWindow.GetCurrentWindowType() == 2)
			{
				int iFontType = 0;
				// Graphic font type 0 maps to font 1, and type 1 to font 2. The same index selects
				// the character size arrays.
				switch(m_iCurrentGraphicFontType)
				{
					case 0:
						iFontType = 1;
						break;
					case 1:
						iFontType = 2;
						break;
					default:
						CreateExceptionProgramError("setFontType", null);
						break;
				}
				try
				{
					objWindow.SetFontType(iFontType, m_aiCharacterWidth[m_iCurrentGraphicFontType], m_aiCharacterHeight[m_iCurrentGraphicFontType]);
				}
				catch(Exception oException)
				{
					CreateExceptionProgramError("setFontType", oException);
				}
			}
		}
		
		/// <summary>
		/// ウィンドウに行間を設定する
		/// </summary>
		/// <param name="objWindow">ウィンドウ</param>
		protected virtual void SetLineSpacing(BaseDisplayWindow objWindow)
		{
			if(objWindow.GetCurrentWindowType() == 2)
			{
				try
				{
					objWindow.SetLineSpacing(m_iLineSpacing);
				}
				catch(Exception oException)
				{
					CreateExceptionProgramError("setLineSpacing", oException);
				}
			}
		}
		/// <summary>
		/// テキスト文字列を表示する
		/// </summary>
		/// <param name="iRow">列</param>
		/// <param name="iColumn">行</param>
		/// <param name="strData">文字列</param>
		/// <param name="iAttribute">文字属性</param>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.NoExist : デバイスがオープンされていない場合
		/// ErrorCode.Illegal : デバイスが占有されていない場合
		/// ErrorCode.Illegal : DeviceEnabled プロパティが false の場合
		/// ErrorCode.Illegal : Marquee表示中
		/// ErrorCode.Illegal : 文字列が表示できる行数, 列数の範囲外
		/// ErrorCode.Illegal : 文字列に不正な文字が含まれている場合
		/// </exception>
		protected virtual void SubDisplayTextAt(int iRow, int iColumn, string strData, int iAttribute)
		{
			CheckOpenClaimEnable();
			CheckDisplayTextAtParam(iRow, iColumn, strData, iAttribute);
			BaseDisplayWindow objWindow = GetCurrentDisplayWindow();
			CheckMarquee(objWindow, false);
			int iCharacterSet = ((LineDisplayProperties)m_objProperties).GetCharacterSet();
			try
			{
				objWindow.DisplayTextAt(iRow, iColumn, strData, iAttribute, iCharacterSet);
			}
			catch(IllegalParameterException oParamException)
			{
				CreateExceptionProgramError("subDisplayTextAt", oParamException);
			}
			catch(DisplayWindowException oWindowException)
			{
				int iImageErrCode = oWindowException.GetErrorCode();
				string strMessage = oWindowException.GetMessage();
				int iResultCode = 0;
				int iResultCodeExtended = 0;
				// Window error codes 41 and 42 are reported as bad data. Other codes become
				// program errors that carry the window code as the extended code.
				switch(iImageErrCode)
				{
					case 42:
						CreateExceptionBadParam(-1, "data", oWindowException);
						break;
					case 41:
						CreateExceptionBadParam(-1, "data", oWindowException);
						break;
					default:
						iResultCode = -1;
						iResultCodeExtended = iImageErrCode;
						break;
				}
				throw new PosControlException(strMessage, (ErrorCode)iResultCode, iResultCodeExtended, oWindowException);
			}
			// Text written in marquee initialization mode (type 5) is only buffered. It goes out
			// when the type returns to 0.
			if(((LineDisplayProperties)m_objProperties).GetMarqueeType() != 5)
			{
				iAttribute = objWindow.GetAttribute();
				SendCommandAndSaveData(true, true, iAttribute);
			}
			// Statistic 5001 counts one display operation.
			m_objServiceHelper.CountData(5001, 1);
		}
		/// <summary>
		/// ビットマップを表示する
		/// </summary>
		/// <param name="strFileName">ファイル名</param>
		/// <param name="iWidth">横幅</param>
		/// <param name="iAlignmentX">水平位置</param>
		/// <param name="iAlignmentY">垂直位置</param>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.Illegal : イメージが横幅以内に収まらない場合
		/// ErrorCode.Illegal : DeviceEnabled プロパティが false の場合
		/// ErrorCode.Failure : イメージファイルに不整合がある場合
		/// ErrorCode.NoExist : File not found
		/// ErrorCode.Illegal : 文字ウィンドウの場合
		/// ErrorCode.Illegal : Marquee表示中
		/// ErrorCode.Illegal : Teletype表示中
		/// </exception>
		protected virtual void SubDisplayBitmap(string strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			CheckOpenClaimEnable();
			bool bCapBitmap = ((LineDisplayProperties)m_objProperties).GetCapBitmap();
			if(!bCapBitmap)
			{
				CreateExceptionCapability(null);
			}
			BaseDisplayWindow objWindow = GetCurrentDisplayWindow();
			CapWindowStruct objWindowStruct = objWindow.GetCapWindowStruct();
			int iWindowType = objWindow.GetCurrentWindowType();
			// Window type 1 is a text window. Bitmaps need a graphic window.
			if(iWindowType == 1)
			{
				throw new PosControlException("This operation cannot be performed in the current window mode.", ErrorCode.Illegal, 1005);
			}
			CheckDisplayBitmapParam(strFileName, iWidth, iAlignmentX, iAlignmentY);
			CheckMarquee(objWindow, true);
			CheckTeletype(objWindow);
			try
			{
				objWindow.DisplayBitmap(strFileName, iWidth, iAlignmentX, iAlignmentY);
			}
			catch(IllegalParameterException oParamException)
			{
				CreateExceptionProgramError("displayBitmap", oParamException);
			}
			catch(DisplayWindowException oWindowException)
			{
				int iResultCode = 0;
				int iResultCodeExtended = 0;
				string strMessage = "";
				int iImageErrCode = oWindowException.GetErrorCode();
				switch(iImageErrCode)
				{
					// Code 52 carries a DisplayImageException that is mapped like the errors from
					// SetBitmap. Code 51 becomes an Illegal error.
					case 52:
						CreateException((DisplayImageException)oWindowException.GetThrowable());
						break;
					case 51:
						iResultCode = (int)ErrorCode.Illegal;
						strMessage = oWindowException.GetMessage();
						break;
					default:
						iResultCode = -1;
						iResultCodeExtended = iImageErrCode;
						strMessage = "displayBitmap";
						break;
				}
				throw new PosControlException(strMessage, (ErrorCode)iResultCode, iResultCodeExtended, oWindowException);
			}
			SendCommandAndSaveData(false, false, 0);
			m_objServiceHelper.CountData(5001, 1);
		}
		
		/// <summary>
		/// ビットマップを登録する
		/// </summary>
		/// <param name="iBitmapNumber">ビットマップ番号</param>
		/// <param name="strFileName">ファイル名</param>
		/// <param name="iWidth">横幅</param>
		/// <param name="iAlignmentX">位置（水平）</param>
		/// <param name="iAlignmentY">位置（垂直）</param>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.NoExist : File not found
		/// ErrorCode.Illegal : イメージが横幅以内に収まらない場合
		/// ErrorCode.Failure : イメージファイルに不整合がある場合
		/// ErrorCode.Illegal : 表示中のイメージ番号の場合
		/// ErrorCode.Illegal : DeviceEnabled プロパティが false の場合
		/// </exception>
		protected virtual void SubSetBitmap(int iBitmapNumber, string strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			CheckOpenClaimEnable();
			bool bCapBitmap = ((LineDisplayProperties)m_objProperties).GetCapBitmap();
			if(!bCapBitmap)
			{
				CreateExceptionCapability(null);
			}
			CheckSetBitmapParam(iBitmapNumber, strFileName, iWidth, iAlignmentX, iAlignmentY);
			int iWindowNumber = CheckGraphicWindow();
			// A bitmap that a graphic window is currently showing cannot be replaced.
			if(iWindowNumber != -1)
			{
				BaseDisplayWindow objWindow = m_aobjBaseDisplayWindow[iWindowNumber];
				try
				{
					if(((BaseGraphicWindow)objWindow).IsDisplayImage(iBitmapNumber))
						throw new PosControlException("The image that is registered to the specified number is currently being indicated.", ErrorCode.Illegal);
				}
				catch(IllegalParameterException oParamException)
				{
					CreateExceptionProgramError("setBitmap", oParamException);
				}
				CheckMarquee(objWindow, false);
			}
			try
			{
				// The image is registered in a work area. SaveWorkImage commits it, and
				// ClearWorkImage drops it after a failed send.
				m_objBaseSetImage.SetBitmap(iBitmapNumber, strFileName, iWidth, iAlignmentX, iAlignmentY);
				m_bChangeImageRegistry = true;
			}
			catch(DisplayImageException oImageException)
			{
				CreateException(oImageException);
			}
			catch(IllegalParameterException oParamException)
			{
				CreateExceptionProgramError("setBitmap", oParamException);
			}
			// The download is sent at once only when a graphic window exists and a file was given.
			// Otherwise it waits for the next CreateWindow of a graphic window.
			if(iWindowNumber != -1 && strFileName.Length != 0)
			{
				byte[] bCommand = m_objBaseSetImage.GetDownloadCommand();
				try
				{
					SendCommand(bCommand, 999);
				}
				catch(PosControlException oPosException)
				{
					m_objBaseSetImage.ClearWorkImage();
					throw oPosException;
				}
				m_objBaseSetImage.UpdateNumber();
			}
			m_objBaseSetImage.SaveWorkImage();
		}
		/// <summary>
		/// SendCommand
		/// </summary>
		/// <param name="abyOutputCommand">OutputCommand</param>
		/// <param name="iID">制御ID</param>
		/// <exception cref="PosControlException">
		/// Thrown if the following error occurs:
		/// ErrorCode.NoExist : Not connected to the device.
		/// ErrorCode.Timeout : Operation time-out.
		/// ErrorCode.Failure : I/O error.
		/// </exception>
		protected virtual void SendCommand(byte[] abyOutputCommand, int iID)
		{
			// A null command is skipped without an error.
			if(abyOutputCommand != null)
			{
				try
				{
					m_objDisplayPortControl.OutputToDisplay(abyOutputCommand, iID);
				}
				catch(DisplayIOException oIOException)
				{
					CreateException(oIOException);
				}
				catch(IllegalParameterException oParamException)
				{
					CreateExceptionProgramError("sendCommand", oParamException);
				}
			}
		}
		/// <summary>
		/// Send Command (with Attribute)
		/// </summary>
		/// <param name="abyOutputCommand">OutputCommand</param>
		/// <param name="iID">制御ID</param>
		/// <param name="iAttribute">コマンド送信属性</param>
		/// <exception cref="PosControlException">
		/// Thrown if the following error occurs:
		/// ErrorCode.NoExist : Not connected to the device.
		/// ErrorCode.Timeout : Operation time-out.
		/// ErrorCode.Failure : I/O error.
		/// </exception>
		protected virtual void SendCommand(byte[] abyOutputCommand, int iID, int iAttribute)
		{
			if(abyOutputCommand != null)
			{
				try
				{
					m_objDisplayPortControl.OutputToDisplay(abyOutputCommand, iID, iAttribute);
				}
				catch(DisplayIOException oIOException)
				{
					CreateException(oIOException);
				}
				catch(IllegalParameterException oParamException)
				{
					CreateExceptionProgramError("sendCommand", oParamException);
				}
			}
		}
		
		
		/// <summary>
		/// ウィンドウのバッファへの取り込みとウィンドウが作成されていればコマンド送信を行う。
		/// </summary>
		/// <param name="bCheckImmdiateMode">Marqueeタイプのチェックをするか</param>
		/// <param name="bUseAttribute">Attributeを使用するか</param>
		/// <param name="iAttribute">コマンド送信属性</param>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.Timeout : Operation time-out.
		/// ErrorCode.Failure : I/O error.
		/// </exception>
		protected virtual void SendCommandAndSaveData(bool bCheckImmdiateMode, bool bUseAttribute, int iAttribute)
		{
			BaseDisplayWindow objCurrentWindow = GetCurrentDisplayWindow();
			byte[] abyOutputCommand = objCurrentWindow.GetOutputCommand();
			int iID = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
			bool bSendFlag = true;
			if(bCheckImmdiateMode)
			{
				int iMarqueeType = objCurrentWindow.GetWindowProperties().GetMarqueeType();
				int iICharWait = objCurrentWindow.GetWindowProperties().GetInterCharacterWait();
				// Text in marquee or teletype mode is buffered only. The display thread outputs
				// it.
				if(iMarqueeType != 0 || iICharWait != 0)
					bSendFlag = false;
			}
			if(abyOutputCommand != null)
			{
				if(bSendFlag)
				{
					try
					{
						if(bUseAttribute)
						{
							m_objDisplayPortControl.OutputToDisplay(abyOutputCommand, iID, iAttribute);
						}
						else
						{
							m_objDisplayPortControl.OutputToDisplay(abyOutputCommand, iID);
						}
					}
					catch(DisplayIOException oIOException)
					{
						// After a failed send, the window's pending change is undone so it matches
						// the device. SaveData is not reached.
						objCurrentWindow.UndoData();
						CreateException(oIOException);
					}
					catch(IllegalParameterException oParamException)
					{
						objCurrentWindow.UndoData();
						CreateExceptionProgramError("sendCommandAndSaveData", oParamException);
					}
				}
			}
			objCurrentWindow.SaveData();
		}
		
		/// <summary>
		/// クラスをインスタンス化する(アセンブリ名を設定している場合はアセンブリから、他は型名から作成)
		/// </summary>
		/// <param name="strCreateClassName">クラス名</param>
		/// <param name="strCreateAssemName">アセンブリ名</param>
		/// <returns>
		/// インスタンス化したクラス
		/// </returns>
		protected virtual object CreateInstance(string strCreateClassName, string strCreateAssemName)
		{
			object objCreateInstance = null;
			if(strCreateAssemName != null && !strCreateAssemName.Equals(""))
			{
				System.Runtime.Remoting.ObjectHandle objHandle = null;
				try
				{
					// The assembly is first loaded by display name. If that fails, the value is
					// treated as a file path.
					objHandle = Activator.CreateInstance(strCreateAssemName, strCreateClassName);
				}
				catch
				{
					objHandle = Activator.CreateInstanceFrom(strCreateAssemName, strCreateClassName);
				}
				objCreateInstance = objHandle.Unwrap();
			}
			else
			{
				try
				{
					// Without an assembly name, the type is resolved by name and needs a public
					// parameterless constructor.
					Type objType = Type.GetType(strCreateClassName);
					ConstructorInfo objCI = objType.GetConstructor(Type.EmptyTypes);
					objCreateInstance = objCI.Invoke(null);
				}
				catch(Exception)
				{
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
				}
			}
			return objCreateInstance;
		}
		
		/// <summary>
		/// MarqueeTypeが指定した方向が可能か調べる
		/// </summary>
		/// <param name="iDirectionType">方向</param>
		/// <param name="objBaseDisplayWindow">現在のウィンドウ情報</param>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.Illegal : CapHMarquee, CapVMarqueeがfalseのまま
		/// ErrorCode.Illegal : ウィンドウとビューポートのサイズが同じ
		/// </exception>
		protected virtual void CheckMarqueeDirection(int iDirectionType, BaseDisplayWindow objBaseDisplayWindow)
		{
			bool bCapHMarquee = ((LineDisplayProperties)m_objProperties).GetCapHMarquee();
			bool bCapVMarquee = ((LineDisplayProperties)m_objProperties).GetCapVMarquee();
			CapWindowStruct objCapWindow = objBaseDisplayWindow.GetCapWindowStruct();
			int iWindowType = objBaseDisplayWindow.GetCurrentWindowType();
			int iLogicalColumns = objCapWindow.GetLogicalColumns();
			int iLogicalRows = objCapWindow.GetLogicalRows();
			int iViewportColumns = objCapWindow.GetViewportColumns();
			int iViewportRows = objCapWindow.GetViewportRows();
			switch(iDirectionType)
			{
				case 3:
					// Type 3 requires either capability and fails only when the window and
					// viewport are the same size in both dimensions.
					if(!bCapHMarquee && !bCapVMarquee)
					{
						CreateExceptionCapability(null);
					}
					if(CheckWindowSize(objCapWindow))
					{
						throw new PosControlException("The sizes of the window and the view port are the same.", ErrorCode.Illegal);
					}
					break;
				case 1:
					if(!bCapHMarquee)
					{
						CreateExceptionCapability(null);
					}
					if(iLogicalColumns == iViewportColumns)
					{
						throw new PosControlException("The sizes of the window and the view port are the same.", ErrorCode.Illegal);
					}
					break;
				case 2:
					// Vertical scrolling on a text window (type 1) requires CapVMarquee. Graphic
					// windows skip this capability check.
					if(iWindowType == 1 && !bCapVMarquee)
					{
						CreateExceptionCapability(null);
					}
					if(iLogicalRows == iViewportRows)
					{
						throw new PosControlException("The sizes of the window and the view port are the same.", ErrorCode.Illegal);
					}
					break;
				default:
					CreateExceptionProgramError("checkMarqueeDirection", null);
					break;
			}
		}
		
		/// <summary>
		/// Marquee中かどうかを調べる
		/// </summary>
		/// <param name="objCurrentWindow">現在のウィンドウ情報</param>
		/// <param name="bCheckInitMode">MarqueeTypeが初期化モードかをチェックするかどうか</param>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.Illegal : Marquee表示中、またはMarquee初期化モードの場合
		/// </exception>
		protected virtual void CheckMarquee(BaseDisplayWindow objCurrentWindow, bool bCheckInitMode)
		{
			if(objCurrentWindow.IsMarqueeMode())
			{
				throw new PosControlException("Marquee is in execution.", ErrorCode.Illegal, 1005);
			}
			if(bCheckInitMode)
			{
				int iMarqueeType = objCurrentWindow.GetWindowProperties().GetMarqueeType();
				if(iMarqueeType == 5)
					throw new PosControlException("Marquee initialization mode", ErrorCode.Illegal, 1005);
			}
		}

		/// <summary>
		/// Teletype 中かどうかを調べる
		/// </summary>
		/// <param name="objCurrentWindow">現在のウィンドウ情報</param>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.Illegal : Teletype表示中
		/// </exception>
		protected virtual void CheckTeletype(BaseDisplayWindow objCurrentWindow)
		{
			if(objCurrentWindow.IsTeletypeMode())
			{
				throw new PosControlException("Teletype mode", ErrorCode.Illegal, 1005);
			}
		}

		/// <summary>
		/// グラフィックウィンドウが存在するかを調べる
		/// </summary>
		/// <returns>ウィンドウ番号</returns>
		protected virtual int CheckGraphicWindow()
		{
			int iResult = -1;
			BaseDisplayWindow objWindow = null;
			for(int iCounter = 0; iCounter < m_iMaxWindowCount; iCounter++)
			{
				objWindow = m_aobjBaseDisplayWindow[iCounter];
				if(objWindow != null && objWindow.GetCurrentWindowType() == 2)
				{	// グラフィックウィンドウの場合
					iResult = iCounter;
					break;
				}
			}
			return iResult;
		}
		
		/// <summary>
		/// ウィンドウ番号が基本ディスプレイウィンドウでないかを調べる
		/// </summary>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.Illegal : ウィンドウ番号が基本ディスプレイウィンドウの場合
		/// </exception>
		protected virtual void CheckBaseWindowNumber()
		{
			int iWindowNumber = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
			if(iWindowNumber == 0)
			{	// Baseウィンドウの場合
				throw new PosControlException("This operation cannot be performed when the window number is \"0\".", ErrorCode.Illegal);
			}
		}
		
		/// <summary>
		/// ウィンドウ番号を更新する
		/// </summary>
		/// <param name="iWindowNumber">更新するウィンドウの番号</param>
		/// <param name="bAddWindowFlag">追加すればtrue</param>
		protected virtual void UpdateWindowNumber(int iWindowNumber, bool bAddWindowFlag)
		{
			// 並んでしまっている番号を横に詰める
			int iLength = m_aiWindowNumber.Length;
			// The number is removed and the entries after it shift left, so the table stays
			// packed. Example: [0,2,3,-1] with 2 removed gives [0,3,-1,-1].
			for(int iCounter = 0; iCounter < iLength; iCounter++)
			{
				if(m_aiWindowNumber[iCounter] == iWindowNumber)
				{
					m_aiWindowNumber[iCounter] = -1;
					for(int iNumberCounter = iCounter + 1; iNumberCounter < iLength; iNumberCounter++)
					{
						m_aiWindowNumber[iNumberCounter - 1] = m_aiWindowNumber[iNumberCounter];
					}
					m_aiWindowNumber[iLength - 1] = -1;
					break;
				}
			}
			// Adding puts the number at the first free slot. A refresh therefore moves a window to
			// the end of the order.
			if(bAddWindowFlag)
			{	// 新規の場合はテーブル内の最初の空き位置に番号をたす
				for(int iCounter = 0; iCounter < iLength; iCounter++)
				{
					if(m_aiWindowNumber[iCounter] == -1)
					{
						m_aiWindowNumber[iCounter] = iWindowNumber;
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// CreateWindowを実行する際の番号を探索する
		/// </summary>
		/// <returns>
		/// CreateWindowを実行する際の番号
		/// </returns>
		/// <exception cref="PosControlException">以下の場合にエラーが発生します。
		/// ErrorCode.Illegal : ウィンドウが作成できない場合
		/// </exception>
		protected virtual int SearchCreateWindowNumber()
		{
			int iWindowNumber = 0;
			int iDeviceWindow = ((LineDisplayProperties)m_objProperties).GetDeviceWindows();
			// The search starts at 1 because slot 0 is the base window. If every slot is used, the
			// loop ends at m_iMaxWindowCount, which is greater than DeviceWindows, and an error is
			// raised.
			for(iWindowNumber = 1; iWindowNumber < m_iMaxWindowCount; iWindowNumber++)
			{
				if(m_aobjBaseDisplayWindow[iWindowNumber] == null)
				{
					break;
				}
			}
			if(iDeviceWindow < iWindowNumber)
			{
				throw new PosControlException("Cannot create windows anymore.", ErrorCode.Illegal, 3002);
			}
			return iWindowNumber;
		}
		
		/// <summary>
		/// 現在のウィンドウ情報を保持したクラスを返す
		/// </summary>
		/// <returns>
		/// 現在のウィンドウ情報を保持したクラス
		/// </returns>
		protected virtual BaseDisplayWindow GetCurrentDisplayWindow()
		{
			int iWindowNumber = ((LineDisplayProperties)m_objProperties).GetCurrentWindow();
			return m_aobjBaseDisplayWindow[iWindowNumber];
		}
		
		/// <summary>
		/// ウィンドウ番号を切り替える
		/// </summary>
		/// <param name="iWindowNumber">切り替えウィンドウ番号</param>
		protected virtual void ChangeWindowNumber(int iWindowNumber)
		{
			BaseDisplayWindow objBaseWindow = null;
			int iDeviceWindow = ((LineDisplayProperties)m_objProperties).GetDeviceWindows();
			// Invalid or empty numbers are ignored without an error, leaving the current window
			// unchanged.
			if(iWindowNumber < 0 || iWindowNumber > iDeviceWindow)
			{
				return;
			}
			objBaseWindow = m_aobjBaseDisplayWindow[iWindowNumber];
			if(objBaseWindow == null)
			{
				return;
			}
			((LineDisplayProperties)m_objProperties).SetWindowProperties(objBaseWindow.GetWindowProperties());
			((LineDisplayProperties)m_objProperties).SetCurrentWindow(iWindowNumber);
		}
		
		/// <summary>
		/// ウィンドウのサイズチェック
		/// </summary>
		/// <param name="objCapWindow">objWindowInfo</param>
		protected virtual bool CheckWindowSize(CapWindowStruct objCapWindow)
		{
			int iLogicalColumns = objCapWindow.GetLogicalColumns();
			int iLogicalRows = objCapWindow.GetLogicalRows();
			int iViewportColumns = objCapWindow.GetViewportColumns();
			int iViewportRows = objCapWindow.GetViewportRows();
			bool bOk = false;
			if(iLogicalColumns == iViewportColumns && iLogicalRows == iViewportRows)
			{
				bOk = true;
			}
			return bOk;
		}
		
		/// <summary>
		/// 引数不正時のPosControlExceptionの生成
		/// </summary>
		/// <param name="iParam">メッセージを自動生成する為のフラグ<br/>
		/// 0の場合  : 引数が不正です<br/>
		/// 0以外の場合 : （第２引数で設定した文字列）引数が不正です。<br/>
		/// </param>
		/// <param name="strParamName">不正引数パラメータ名</param>
		/// <param name="objException">Name of the exception</param>
		protected virtual void CreateExceptionBadParam(int iParam, string strParamName, Exception objException)
		{
			string strMassage = "";
			// Any non-zero flag, including -1, names the parameter in the message.
			if(iParam == 0)
				strMassage = "Parameter is illegal.";
			else
				strMassage = "\"" + strParamName + "\" parameter is illegal.";
			CreateUPOSException(106, 1004, strMassage, objException);
		}

		/// <summary>
		/// Function is not supported. PosControlExceptionを生成する
		/// </summary>
		/// <param name="objException">Name of the exception</param>
		protected virtual void CreateExceptionCapability(Exception objException)
		{
			CreateUPOSException(106, 1003, "There is no function.", objException);
		}

		/// <summary>
		/// サービスオブジェクト内プログラムエラー時のPosControlExceptionを生成する。
		/// </summary>
		/// <param name="strFunctionName">プログラムエラーの発生したメソッド名</param>
		/// <param name="objException">Name of the exception</param>
		protected virtual void CreateExceptionProgramError(string strFunctionName, Exception objException)
		{
			CreateUPOSException(-1, strFunctionName, objException);
		}
		
		/// <summary>
		/// DisplayImageExceptionからPosControlExceptionの生成
		/// </summary>
		/// <param name="objImageException">DisplayImageException</param>
		protected virtual void CreateException(DisplayImageException objImageException)
		{
			int iImageErrCode = objImageException.GetErrorCode();
			int iResultCode = 0;
			int iResultCodeExtended = 0;
			string strMessage = objImageException.GetMessage();
			switch(iImageErrCode)
			{
				case 1:
					iResultCode = 109;
					break;
				case 3:
					iResultCode = 114;
					iResultCodeExtended = 202;
					break;
				case 2:
					iResultCode = 114;
					iResultCodeExtended = 201;
					break;
				case 4:
					iResultCode = 106;
					break;
				case 11:			
					CreateExceptionBadParam(-1, "width", objImageException);
					break;
				default:										// ProgramError
					iResultCode = -1;
					// The extended code becomes -1 as well, because it is copied after iResultCode
					// is set.
					iResultCodeExtended = iResultCode;
					break;
			}
			CreateUPOSException(iResultCode, iResultCodeExtended, strMessage, objImageException);
		}
		
		/// <summary>
		/// DisplayIOExceptionからPosControlExceptionの生成
		/// </summary>
		/// <param name="objIOException">DisplayIOException</param>
		protected virtual void CreateException(DisplayIOException objIOException)
		{
			int iResultCode = 0;
			int iResultCodeExtended = 0;
			string strMessage = objIOException.GetMessage();
			Exception objOrgException = objIOException.GetThrowable();
			int iErrorCode = objIOException.GetErrorCode();
			
			switch(iErrorCode)
			{
				case 100:
					// Code 100 rethrows the original PosControlException unchanged.
					throw (PosControlException)objOrgException;
				case 102:
					throw m_objExceptionCreator.CreatePosControlException((PrinterStateException)objOrgException, 7, false);
				case 101:
					throw m_objExceptionCreator.CreatePosControlException((CommControlException)objOrgException);
				case 3:
					iResultCode = 104;
					strMessage = "Could not create an instance.";
					break;
				case 7:
					iResultCode = 111;
					iResultCodeExtended = 1008;
					break;
				case 30:
					iResultCode = 107;
					break;
				case 31:
					iResultCode = 108;
					break;
				case 32:
					iResultCode = 108;
					break;
				default:
					iResultCode = -1;
					iResultCodeExtended = iErrorCode;
					break;
			}
			CreateUPOSException(iResultCode, iResultCodeExtended, strMessage, objIOException);
		}

		/// <summary>
		/// PosControlExceptionを生成する。
		/// </summary>
		/// <param name="iErrorCode">ResultCode</param>
		/// <exception cref="PosControlException">指定された値の例外情報が送出されます。</exception>
		protected virtual void CreateUPOSException(int iErrorCode)
		{
			CreateUPOSException(iErrorCode, 0, "" + iErrorCode, null);
		}

		/// <summary>
		/// PosControlExceptionを生成する。
		/// </summary>
		/// <param name="iErrorCode">ResultCode</param>
		/// <param name="iErrorCodeExtended">ResultCodeExtended</param>
		/// <exception cref="PosControlException">指定された値の例外情報が送出されます。</exception>
		protected virtual void CreateUPOSException(int iErrorCode, int iErrorCodeExtended)
		{
			CreateUPOSException(iErrorCode, iErrorCodeExtended, "" + iErrorCode + ", " + iErrorCodeExtended, null);
		}

		/// <summary>
		/// PosControlExceptionを生成する。
		/// </summary>
		/// <param name="iErrorCode">ResultCode</param>
		/// <param name="strMessage">リザルトコードの種類</param>
		/// <exception cref="PosControlException">指定された値の例外情報が送出されます。</exception>
		protected virtual void CreateUPOSException(int iErrorCode, string strMessage)
		{
			CreateUPOSException(iErrorCode, 0, strMessage, null);
		}

		/// <summary>
		/// PosControlExceptionを生成する。
		/// </summary>
		/// <param name="iErrorCode">ResultCode</param>
		/// <param name="iErrorCodeExtended">ResultCodeExtended</param>
		/// <param name="strMessage">リザルトコードの種類</param>
		/// <exception cref="PosControlException">指定された値の例外情報が送出されます。</exception>
		protected virtual void CreateUPOSException(int iErrorCode, int iErrorCodeExtended, string strMessage)
		{
			CreateUPOSException(iErrorCode, iErrorCodeExtended, strMessage, null);
		}
		
		/// <summary>
		/// PosControlExceptionを生成する。
		/// </summary>
		/// <param name="iErrorCode">ResultCode</param>
		/// <param name="strMessage">リザルトコードの種類</param>
		/// <param name="objOrgException">Name of the exception</param>
		/// <exception cref="PosControlException">指定された値の例外情報が送出されます。</exception>
		protected virtual void CreateUPOSException(int iErrorCode, string strMessage, Exception objOrgException)
		{
			// This overload does not pass objOrgException on, so the inner exception is dropped.
			CreateUPOSException(iErrorCode, 0, strMessage, null);
		}

		/// <summary>
		/// PosControlExceptionを生成する。
		/// </summary>
		/// <param name="iErrorCode">ResultCode</param>
		/// <param name="iErrorCodeExtended">ResultCodeExtended</param>
		/// <param name="strMessage">リザルトコードの種類</param>
		/// <param name="objOrgException">Name of the exception</param>
		/// <exception cref="PosControlException">指定された値の例外情報が送出されます。</exception>
		protected virtual void CreateUPOSException(int iErrorCode, int iErrorCodeExtended, string strMessage, Exception objOrgException)
		{
			PosControlException oPosException = null;
			if(objOrgException == null)
			{
				oPosException = new PosControlException(strMessage, (ErrorCode)iErrorCode, iErrorCodeExtended);
			}
			else
			{
				oPosException = new PosControlException(strMessage, (ErrorCode)iErrorCode, iErrorCodeExtended, objOrgException);
			}
			throw oPosException;
		}
		
		/// <summary>
		/// デバイスのStatusの状態をチェックする
		/// </summary>
        /// <param name="level">
        /// チェックのレベル
        /// </param>
        /// <exception cref="PosControlException">
        /// The following exceptions are thrown in any of the cases listed below.
        /// ErrorCode.NoExist : The device is not open.
        /// ErrorCode.Illegal : The device has not been locked.
        /// ErrorCode.Illegal : The DeviceEnabled property is false.
        /// </exception>
		public override string CheckHealth(HealthCheckLevel level)
		{
			lock(this)
			{
				CheckOpenClaimEnable();

				try
				{
					m_objServiceHelper.CheckHealth((int)level, this, null, null, this);
				}
				finally
				{
					// The text is stored only for interactive checks, even when the check throws.
					if (level == HealthCheckLevel.Interactive)
						m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
				}

				return m_objProperties.GetCheckHealthText();
            }
		}

		/// <summary>
		/// コールバック用　インターナル
		/// </summary>
		public virtual void DoCheckHealthInternal()
		{
		}
		
		/// <summary>
		/// コールバック用　エクスターナル
		/// </summary>
		public virtual void DoCheckHealthExternal()
		{
		}
		
		/// <summary>
		/// CheckHealthInteractiveダイアログ表示後処理
		/// </summary>
		public virtual void ActionCheckHealthInteractive(BaseCheckHealth dlg)
		{
			int iAttribute = 0;
			string strMsg = "Interactive HCheck!!\n" + "DeviceName=" + CommonProperties.DeviceName;
			
			// The interactive check writes to window row 0, column 0 with the normal attribute. It
			// goes through the full validation.
			SubDisplayTextAt(0, 0, strMsg, iAttribute);
		}
		
		#region 1.3以前から存在、1.4以降不要的メソッド
		
		/// <summary>
		/// 現在のカーソル位置に通常属性でテキストを表示します。
		/// </summary>
		/// <param name="data">data</param>
		public override void DisplayText(string data)
		{
			lock(this)
			{
				int iAttribute = 0;
				int iRow = ((LineDisplayProperties)m_objProperties).GetCursorRow();
				int iColumn = ((LineDisplayProperties)m_objProperties).GetCursorColumn();
				SubDisplayTextAt(iRow, iColumn, data, iAttribute);
			}
		}
		
		/// <summary>
		/// 指定した位置に通常属性でテキストを表示します。
		/// </summary>
		/// <param name="row">row</param>
		/// <param name="column">column</param>
		/// <param name="data">data</param>
		public override void DisplayTextAt(int row, int column, string data)
		{
			lock(this)
			{
				int iAttribute = 0;
				SubDisplayTextAt(row, column, data, iAttribute);
			}
		}
		
		/// <summary>
		/// CommonDevice DeviceStatisticsの追加処理
		/// </summary>
		/// <param name="statistics">The statistics</param>
		/// <exception cref="PosControlException">
		/// The following exceptions are thrown in any of the cases listed below.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// </exception>
		protected override void ResetStatistics(string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.ResetStatistics(statistics);
			}
		}
		
		/// <summary>
		/// CommonDevice DeviceStatisticsの追加処理
		/// </summary>
		/// <param name="statistics">The statistics</param>
		/// <exception cref="PosControlException">
		/// The following exceptions are thrown in any of the cases listed below.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// </exception>
		protected override void RetrieveStatistics(ref string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				statistics = m_objServiceHelper.RetrieveStatistics(statistics);
			}
		}
		
		/// <summary>
		/// CommonDevice DeviceStatisticsの追加処理
		/// </summary>
		/// <param name="statistics">The statistics</param>
		/// <exception cref="PosControlException">
		/// The following exceptions are thrown in any of the cases listed below.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// </exception>
		protected override void UpdateStatistics(string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateStatistics(statistics);
			}
		}

		/// <summary>
		/// ファームウェアを更新する
		/// </summary>
		/// <param name="strFirmwareFilePath">The path of the firmware file</param>
		/// <exception cref="PosControlException">
		/// The following exceptions are thrown in any of the cases listed below.
		/// ErrorCode.NoExist : The device is not open.
		/// ErrorCode.Illegal : The device has not been locked.
		/// ErrorCode.Illegal : The DeviceEnabled property is false.
		/// </exception>
		public override void UpdateFirmware(string strFirmwareFilePath)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
			}
		}
		
		/// <summary>
		/// CommonDevice CompareFirmwareVersionメソッドの追加処理
		/// </summary>
		/// <param name="strFirmwareFilePath">The path of the firmware file</param>
		/// <param name="result">COMP_FIRMWARE_NEWER , COMP_FIRMWARE_SAME or COMP_FIRMWARE_OLDER</param>
		protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
			}
		}
		#endregion
		
		#region 1.4で追加されたメソッド
		#region プロパティー
		public override bool CapStatisticsReporting
		{
			get
			{
				CheckOpen();
				return m_objProperties.GetCapStatisticsReporting();
			}
		}
		#endregion
		#region プロパティー
		public override bool CapUpdateStatistics
		{
			get
			{
				CheckOpen();
				return m_objProperties.GetCapUpdateStatistics();
			}
		}
		#endregion
		#region プロパティー
		public override Microsoft.PointOfService.PowerState PowerState
		{
			get
			{
				CheckOpen();
				return (Microsoft.PointOfService.PowerState)m_objProperties.GetPowerState();
			}
		}
		#endregion
		
		#region State Check
		/// <summary>
		/// open状態の確認
		/// </summary>
		protected virtual void CheckOpen()
		{
			// Opened の状態確認
			this.VerifyState(false, false);
		}
		/// <summary>
		/// open claim状態の確認
		/// </summary>
		protected virtual void CheckOpenClaim()
		{
			// Open,Claimd の状態確認
			this.VerifyState(true, false);
		}
		
		/// <summary>
		/// open claim enable状態の確認
		/// </summary>
		protected virtual void CheckOpenClaimEnable()
		{
			// Open,Claimd,Enabled の状態確認
			this.VerifyState(true, true);
		}
		#endregion
		
		/// <summary>
		/// 指定したプロパティの値を返す。
		/// </summary>
		/// <param name="strPropertyName">プロパティ名。</param>
		/// <returns>引数で指定されたプロパティの値。</returns>
		/// <remarks>基本的な動作は、UPOSを参照する。
		/// UPOSと異なる動作をするプロパティに関しては、各サービスオブジェクト個別に実装する。</remarks>
		public virtual string GetPropertyValue(string strPropertyName)
		{
			string strValue = "";

			switch (strPropertyName)
			{
				//-------------------------------------
				case "deviceCategory":
				    // deviceCategory and jposVersion come from the ServiceObject attribute. Other
				    // names go to the configuration.
				    strValue = this.GetServiceObjectAttribute().Type.ToString();
					break;
				//-------------------------------------
				case "jposVersion":
					int nMajor = this.GetServiceObjectAttribute().UposVersionMajor;

					strValue = nMajor.ToString();
					strValue += ".";
					strValue += this.GetServiceObjectAttribute().UposVersionMinor.ToString();

					break;
				//-------------------------------------
				default:
					strValue = this.GetConfigurationProperty(strPropertyName);
					break;
			}

			return strValue;
		}

		/// <summary>
		/// サービスオブジェクトに与えられた属性を取得する。
		/// </summary>
		/// <returns>サービスオブジェクトに与えられた属性。</returns>
		protected Microsoft.PointOfService.ServiceObjectAttribute GetServiceObjectAttribute()
		{
			System.Type oType = this.GetType();

			object[] aAttributes = oType.GetCustomAttributes(true);
			Microsoft.PointOfService.ServiceObjectAttribute oAttribute = null;

			// Only the first ServiceObjectAttribute is used. Null is returned when there is none.
			foreach(object oItem in aAttributes)
			{
				if (oItem is Microsoft.PointOfService.ServiceObjectAttribute)
				{
					oAttribute = (Microsoft.PointOfService.ServiceObjectAttribute)oItem;
					break;
				}
			}
			return oAttribute;
		}
		#endregion
		
		#region 1.5以降必要なプロパティ
		/// <summary>
		/// 画面の行列数の一覧 プロパティ
		/// </summary>
		protected virtual DisplayScreenMode[] CloneScreenModeList()
		{
			DisplayScreenMode[] aobjScreenModeList = ((LineDisplayProperties)m_objProperties).GetScreenModeList();
			int iLength = aobjScreenModeList.Length;
			DisplayScreenMode[] aobjResultScreenModeList = new DisplayScreenMode[iLength];
			int iRows = 0;
			int iColumns = 0;
			DisplayScreenMode objResultScreenMode = null;
			for(int iCounter = 0; iCounter < iLength; iCounter++)
			{
				iRows = aobjScreenModeList[iCounter].Rows;
				iColumns = aobjScreenModeList[iCounter].Columns;
				// New instances are returned, so callers cannot change the stored list.
				objResultScreenMode = new DisplayScreenMode(iRows, iColumns);
				aobjResultScreenModeList[iCounter] = objResultScreenMode;
			}
			return aobjResultScreenModeList;
		}
		
		/// <summary>
		/// カスタムグリフ情報のリスト プロパティ
		/// </summary>
		protected virtual RangeOfCharacters[] CloneCustomGlyphList()
		{
			RangeOfCharacters[] aobjCustomGlyphList = ((LineDisplayProperties)m_objProperties).GetCustomGlyphList();
			int iLength = aobjCustomGlyphList.Length;
			RangeOfCharacters[] aobjResultGlyphList = new RangeOfCharacters[iLength];
			char objFrom = '\u0000';
			char objTo = '\u0000';
			RangeOfCharacters objResultRangeOfCharacters = null;
			for(int iCounter = 0; iCounter < iLength; iCounter++)
			{
				objFrom = aobjCustomGlyphList[iCounter].From;
				objTo = aobjCustomGlyphList[iCounter].To;
				objResultRangeOfCharacters = new RangeOfCharacters(objFrom, objTo);
				aobjResultGlyphList[iCounter] = objResultRangeOfCharacters;
			}
			return aobjResultGlyphList;
		}
		#endregion
	}
}
