
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// <para>表示プロパティクラスです。</para>
	/// <para>デバイスの状態や表示領域の状態を保持し、情報の参照・更新を行います。</para>
	/// </summary>
	/// <seealso cref="jp.co.mivolix.upos.core.v1_14_0001.CommonProperties"/>
	public class LineDisplayProperties : CommonProperties
	{
		/// <summary>
		/// <para>プロパティ情報。</para>
		/// </summary>
		protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;
		/// <summary>
		/// <para>表示領域プロパティ情報。</para>
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.DisplayWindowProperties m_objDisplayWindowProperties;


		/// <summary>
		/// <para>点滅属性フィールド。</para>
		/// </summary>
		private int m_iCapBlink;
		/// <summary>
		/// <para>ビットマップの表示サポートフィールド。</para>
		/// </summary>
		private bool m_bCapBitmap;
		/// <summary>
		/// <para>ハードウェアレートによる点滅属性フィールド。</para>
		/// </summary>
		private bool m_bCapBlinkRate;
		/// <summary>
		/// <para>表示の明るさをサポートフィールド。</para>
		/// </summary>
		private bool m_bCapBrightness;
		/// <summary>
		/// <para>文字セットの設定属性フィールド。</para>
		/// </summary>
		private int m_iCapCharacterSet = 998;
		/// <summary>
		/// <para>カーソルタイプのサポートフィールド。</para>
		/// </summary>
		private int m_iCapCursorType;
		/// <summary>
		/// <para>外字文字のサポートフィールド。</para>
		/// </summary>
		private bool m_bCapCustomGlyph;
		/// <summary>
		/// <para>ディスクリプタの表示サポートフィールド。</para>
		/// </summary>
		private bool m_bCapDescriptors;
		/// <summary>
		/// <para>水平マーキー表示属性フィールド。</para>
		/// </summary>
		private bool m_bCapHMarquee;
		/// <summary>
		/// <para>文字間の待ち時間属性フィールド。</para>
		/// </summary>
		private bool m_bCapICharWait;
		/// <summary>
		/// <para>文字セットマッピングのサポートフィールド。</para>
		/// </summary>
		private bool m_bCapMapCharacterSet;
		/// <summary>
		/// <para>読み戻し属性フィールド。</para>
		/// </summary>
		private int m_iCapReadBack;
		/// <summary>
		/// <para>反転表示属性フィールド。</para>
		/// </summary>
		private int m_iCapReverse;
		/// <summary>
		/// <para>画面モードの設定属性フィールド。</para>
		/// </summary>
		private bool m_bCapScreenMode;
		/// <summary>
		/// <para>垂直マーキー表示属性フィールド。</para>
		/// </summary>
		private bool m_bCapVMarquee;
		/// <summary>
		/// <para>点滅レートフィールド。</para>
		/// </summary>
		private int m_iBlinkRate;
		/// <summary>
		/// <para>文字セットフィールド。</para>
		/// </summary>
		private int m_iCharacterSet;
		/// <summary>
		/// <para>サポートする文字セットのリストフィールド。</para>
		/// </summary>
		private int[] m_aiCharacterSetList;
		/// <summary>
		/// <para>アクティブな表示領域番号フィールド。</para>
		/// </summary>
		private int m_iCurrentWindow;
		/// <summary>
		/// <para>外字文字のリストフィールド。</para>
		/// </summary>
		private Microsoft.PointOfService.RangeOfCharacters[] m_aobjCustomGlyphList;
		/// <summary>
		/// <para>表示の明るさフィールド。</para>
		/// </summary>
		private int m_iDeviceBrightness = 100;
		/// <summary>
		/// <para>カラム数フィールド。</para>
		/// </summary>
		private int m_iDeviceColumns;
		/// <summary>
		/// <para>ディスクリプタ個数フィールド。</para>
		/// </summary>
		private int m_iDeviceDescriptors;
		/// <summary>
		/// <para>表示領域の行数フィールド。</para>
		/// </summary>
		private int m_iDeviceRows;
		/// <summary>
		/// <para>表示領域の数フィールド。</para>
		/// </summary>
		private int m_iDeviceWindows;
		/// <summary>
		/// <para>外字文字の高さフィールド。</para>
		/// </summary>
		private int m_iGlyphHeight;
		/// <summary>
		/// <para>外字文字の幅フィールド。</para>
		/// </summary>
		private int m_iGlyphWidth;
		/// <summary>
		/// <para>文字セットマッピングフィールド。</para>
		/// </summary>
		private bool m_bMapCharacterSet;
		/// <summary>
		/// <para>外字文字指定の最大値(X座標 )フィールド。</para>
		/// </summary>
		private int m_iMaximumX;
		/// <summary>
		/// <para>外字文字指定の最大値(Y座標)フィールド。</para>
		/// </summary>
		private int m_iMaximumY;
		/// <summary>
		/// <para>画面モードフィールド。</para>
		/// </summary>
		private int m_iScreenMode;
		/// <summary>
		/// <para>サポートされている画面モードの記述子のリストフィールド。</para>
		/// </summary>
		private Microsoft.PointOfService.DisplayScreenMode[] m_aobjScreenModeList;

		/// <summary>
		/// <para>コンストラクタです。</para>
		/// <para>プロパティ情報を保持します。</para>
		/// </summary>
		/// <param name="objProperties">プロパティ情報。</param>
		public LineDisplayProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties objProperties)
		{
			// The power-reporting capability is kept in this object, not in a field here, so Reset
			// leaves that value as it is.
			this.m_objProperties = objProperties;
		}

		/// <summary>
		/// <para>コモンプロパティを初期化します。</para>
		/// </summary>
		public override void Reset()
		{
			// Base state is reset first. The display-specific fields below then go back to the
			// same defaults as their field initializers.
			base.Reset();

			this.m_iCapBlink = 0;
			this.m_bCapBitmap = false;
			this.m_bCapBlinkRate = false;
			this.m_bCapBrightness = false;
			// 998 matches the field initializer, so a reset object reports the same character-set
			// capability as a new one.
			this.m_iCapCharacterSet = 998;
			this.m_iCapCursorType = 0;
			this.m_bCapCustomGlyph = false;
			this.m_bCapDescriptors = false;
			this.m_bCapHMarquee = false;
			this.m_bCapICharWait = false;
			this.m_bCapMapCharacterSet = false;
			this.m_iCapReadBack = 0;
			this.m_iCapReverse = 0;
			this.m_bCapScreenMode = false;
			this.m_bCapVMarquee = false;

			this.m_iBlinkRate = 0;
			this.m_iCharacterSet = 0;
			this.m_aiCharacterSetList = null;
			this.m_iCurrentWindow = 0;
			this.m_aobjCustomGlyphList = null;
			// Brightness goes back to 100, as in the field initializer, not to 0 like the other
			// numeric fields.
			this.m_iDeviceBrightness = 100;
			this.m_iDeviceColumns = 0;
			this.m_iDeviceDescriptors = 0;
			this.m_iDeviceRows = 0;
			this.m_iDeviceWindows = 0;
			this.m_iGlyphHeight = 0;
			this.m_iGlyphWidth = 0;
			this.m_bMapCharacterSet = false;
			this.m_iMaximumX = 0;
			this.m_iMaximumY = 0;
			this.m_iScreenMode = 0;
			this.m_aobjScreenModeList = null;

			//ファームが非対応のため、DisplayWindowPropertiesがnullになっている
			this.m_objDisplayWindowProperties = null;
		}

		/// <summary>
		/// <para>表示領域プロパティクラスを登録します。</para>
		/// <para>表示領域プロパティクラスを保持し、情報取得に使用する。</para>
		/// </summary>
		/// <param name="objWindowProperties">表示領域プロパティ情報。</param>
		public virtual void SetWindowProperties(jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.DisplayWindowProperties objWindowProperties)
		{
			// A null argument is ignored, so a registered window can't be cleared here. Only Reset
			// sets it back to null.
			if (objWindowProperties != null)
			{
				this.m_objDisplayWindowProperties = objWindowProperties;
			}
		}

		/// <summary>
		/// <para>PowerReportingを返します。</para>
		/// </summary>
		/// <returns>PowerReporting</returns>
		public override int GetCapPowerReporting()
		{
			// The enum value is cast straight to int, and SetCapPowerReporting casts it back, so
			// both sides use the same numeric values.
			return (int)this.m_objProperties.CapPowerReporting;
		}
		/// <summary>
		/// <para>PowerReportingを設定します。</para>
		/// </summary>
		/// <param name="iCapPowerReporting">PowerReporting</param>
		public override void SetCapPowerReporting(int iCapPowerReporting)
		{
			this.m_objProperties.CapPowerReporting = (Microsoft.PointOfService.PowerReporting)iCapPowerReporting;
		}

		/// <summary>
		/// <para>点滅属性を取得します。</para>
		/// </summary>
		/// <returns>点滅属性</returns>
		public virtual int GetCapBlink()
		{
			return this.m_iCapBlink;
		}
		/// <summary>
		/// <para>点滅属性を設定します。</para>
		/// </summary>
		/// <param name="iCapBlink">点滅属性</param>
		public virtual void SetCapBlink(int iCapBlink)
		{
			this.m_iCapBlink = iCapBlink;
		}

		/// <summary>
		/// <para>ビットマップの表示サポートを取得します。</para>
		/// </summary>
		/// <returns>ビットマップの表示サポート</returns>
		public virtual bool GetCapBitmap()
		{
			return this.m_bCapBitmap;
		}
		/// <summary>
		/// <para>ビットマップの表示サポートを設定します。</para>
		/// </summary>
		/// <param name="bCapBitmap">ビットマップの表示サポート</param>
		public virtual void SetCapBitmap(bool bCapBitmap)
		{
			this.m_bCapBitmap = bCapBitmap;
		}

		/// <summary>
		/// <para>ハードウェアレートによる点滅属性を取得します。</para>
		/// </summary>
		/// <returns>ハードウェアレートによる点滅属性</returns>
		public virtual bool GetCapBlinkRate()
		{
			return this.m_bCapBlinkRate;
		}
		/// <summary>
		/// <para>ハードウェアレートによる点滅属性を設定します。</para>
		/// </summary>
		/// <param name="bCapBlinkRate">ハードウェアレートによる点滅属性</param>
		public virtual void SetCapBlinkRate(bool bCapBlinkRate)
		{
			this.m_bCapBlinkRate = bCapBlinkRate;
		}

		/// <summary>
		/// <para>表示の明るさをサポートを取得します。</para>
		/// </summary>
		/// <returns>表示の明るさをサポート</returns>
		public virtual bool GetCapBrightness()
		{
			return this.m_bCapBrightness;
		}
		/// <summary>
		/// <para>表示の明るさをサポートを設定します。</para>
		/// </summary>
		/// <param name="bCapBrightness">表示の明るさをサポート</param>
		public virtual void SetCapBrightness(bool bCapBrightness)
		{
			this.m_bCapBrightness = bCapBrightness;
		}

		/// <summary>
		/// <para>文字セットの設定属性を取得します。</para>
		/// </summary>
		/// <returns>文字セットの設定属性</returns>
		public virtual int GetCapCharacterSet()
		{
			return this.m_iCapCharacterSet;
		}
		/// <summary>
		/// <para>文字セットの設定属性を設定します。</para>
		/// </summary>
		/// <param name="iCapCharacterSet">文字セットの設定属性</param>
		public virtual void SetCapCharacterSet(int iCapCharacterSet)
		{
			this.m_iCapCharacterSet = iCapCharacterSet;
		}

		/// <summary>
		/// <para>カーソルタイプのサポートを取得します。</para>
		/// </summary>
		/// <returns>カーソルタイプのサポート</returns>
		public virtual int GetCapCursorType()
		{
			return this.m_iCapCursorType;
		}
		/// <summary>
		/// <para>カーソルタイプのサポートを設定します。</para>
		/// </summary>
		/// <param name="iCapCursorType">カーソルタイプのサポート</param>
		public virtual void SetCapCursorType(int iCapCursorType)
		{
			this.m_iCapCursorType = iCapCursorType;
		}

		/// <summary>
		/// <para>外字文字のサポートを取得します。</para>
		/// </summary>
		/// <returns>外字文字のサポート</returns>
		public virtual bool GetCapCustomGlyph()
		{
			return this.m_bCapCustomGlyph;
		}
		/// <summary>
		/// <para>外字文字のサポートを設定します。</para>
		/// </summary>
		/// <param name="bCapCustomGlyph">外字文字のサポート</param>
		public virtual void SetCapCustomGlyph(bool bCapCustomGlyph)
		{
			this.m_bCapCustomGlyph = bCapCustomGlyph;
		}

		/// <summary>
		/// <para>ディスクリプタの表示サポートを取得します。</para>
		/// </summary>
		/// <returns>ディスクリプタの表示サポート</returns>
		public virtual bool GetCapDescriptors()
		{
			return this.m_bCapDescriptors;
		}
		/// <summary>
		/// <para>ディスクリプタの表示サポートを設定します。</para>
		/// </summary>
		/// <param name="bCapDescriptors">ディスクリプタの表示サポート</param>
		public virtual void SetCapDescriptors(bool bCapDescriptors)
		{
			this.m_bCapDescriptors = bCapDescriptors;
		}

		/// <summary>
		/// <para>水平マーキー表示属性を取得します。</para>
		/// </summary>
		/// <returns>水平マーキー表示属性</returns>
		public virtual bool GetCapHMarquee()
		{
			return this.m_bCapHMarquee;
		}
		/// <summary>
		/// <para>水平マーキー表示属性を設定します。</para>
		/// </summary>
		/// <param name="bCapHMarquee">水平マーキー表示属性</param>
		public virtual void SetCapHMarquee(bool bCapHMarquee)
		{
			this.m_bCapHMarquee = bCapHMarquee;
		}

		/// <summary>
		/// <para>文字間の待ち時間属性を取得します。</para>
		/// </summary>
		/// <returns>文字間の待ち時間属性</returns>
		public virtual bool GetCapICharWait()
		{
			return this.m_bCapICharWait;
		}
		/// <summary>
		/// <para>文字間の待ち時間属性を設定します。</para>
		/// </summary>
		/// <param name="bCapICharWait">文字間の待ち時間属性</param>
		public virtual void SetCapICharWait(bool bCapICharWait)
		{
			this.m_bCapICharWait = bCapICharWait;
		}

		/// <summary>
		/// <para>文字セットマッピングのサポートを取得します。</para>
		/// </summary>
		/// <returns>文字セットマッピングのサポート</returns>
		public virtual bool GetCapMapCharacterSet()
		{
			return this.m_bCapMapCharacterSet;
		}
		/// <summary>
		/// <para>文字セットマッピングのサポートを設定します。</para>
		/// </summary>
		/// <param name="bCapMapCharacterSet">文字セットマッピングのサポート</param>
		public virtual void SetCapMapCharacterSet(bool bCapMapCharacterSet)
		{
			this.m_bCapMapCharacterSet = bCapMapCharacterSet;
		}

		/// <summary>
		/// <para>読み戻し属性を取得します。</para>
		/// </summary>
		/// <returns>読み戻し属性</returns>
		public virtual int GetCapReadBack()
		{
			return this.m_iCapReadBack;
		}
		/// <summary>
		/// <para>読み戻し属性を設定します。</para>
		/// </summary>
		/// <param name="iCapReadBack">読み戻し属性</param>
		public virtual void SetCapReadBack(int iCapReadBack)
		{
			this.m_iCapReadBack = iCapReadBack;
		}

		/// <summary>
		/// <para>反転表示属性を取得します。</para>
		/// </summary>
		/// <returns>反転表示属性</returns>
		public virtual int GetCapReverse()
		{
			return this.m_iCapReverse;
		}
		/// <summary>
		/// <para>反転表示属性を設定します。</para>
		/// </summary>
		/// <param name="iCapReverse">反転表示属性</param>
		public virtual void SetCapReverse(int iCapReverse)
		{
			this.m_iCapReverse = iCapReverse;
		}

		/// <summary>
		/// <para>画面モードの設定属性を取得します。</para>
		/// </summary>
		/// <returns>画面モードの設定属性</returns>
		public virtual bool GetCapScreenMode()
		{
			return this.m_bCapScreenMode;
		}
		/// <summary>
		/// <para>画面モードの設定属性を設定します。</para>
		/// </summary>
		/// <param name="bCapScreenMode">画面モードの設定属性</param>
		public virtual void SetCapScreenMode(bool bCapScreenMode)
		{
			this.m_bCapScreenMode = bCapScreenMode;
		}

		/// <summary>
		/// <para>垂直マーキー表示属性を取得します。</para>
		/// </summary>
		/// <returns>垂直マーキー表示属性</returns>
		public virtual bool GetCapVMarquee()
		{
			return this.m_bCapVMarquee;
		}
		/// <summary>
		/// <para>垂直マーキー表示属性を設定します。</para>
		/// </summary>
		/// <param name="bCapVMarquee">垂直マーキー表示属性</param>
		public virtual void SetCapVMarquee(bool bCapVMarquee)
		{
			this.m_bCapVMarquee = bCapVMarquee;
		}

		/// <summary>
		/// <para>点滅レートを取得します。</para>
		/// </summary>
		/// <returns>点滅レート</returns>
		public virtual int GetBlinkRate()
		{
			return this.m_iBlinkRate;
		}
		/// <summary>
		/// <para>点滅レートを設定します。</para>
		/// </summary>
		/// <param name="iBlinkRate">点滅レート</param>
		public virtual void SetBlinkRate(int iBlinkRate)
		{
			this.m_iBlinkRate = iBlinkRate;
		}

		/// <summary>
		/// <para>文字セットを取得します。</para>
		/// </summary>
		/// <returns>文字セット</returns>
		public virtual int GetCharacterSet()
		{
			return this.m_iCharacterSet;
		}
		/// <summary>
		/// <para>文字セットを設定します。</para>
		/// </summary>
		/// <param name="iCharacterSet">文字セット</param>
		public virtual void SetCharacterSet(int iCharacterSet)
		{
			this.m_iCharacterSet = iCharacterSet;
		}

		/// <summary>
		/// <para>サポートする文字セットのリストを取得します。</para>
		/// </summary>
		/// <returns>サポートする文字セットのリスト</returns>
		public virtual int[] GetCharacterSetList()
		{
			// The stored array is returned as it is. After Reset it is null, so callers must
			// handle null.
			return this.m_aiCharacterSetList;
		}
		/// <summary>
		/// <para>サポートする文字セットのリストを設定します。</para>
		/// </summary>
		/// <param name="aiCharacterSetList">サポートする文字セットのリスト</param>
		public virtual void SetCharacterSetList(int[] aiCharacterSetList)
		{
			this.m_aiCharacterSetList = aiCharacterSetList;
		}

		/// <summary>
		/// <para>アクティブな表示領域番号を取得します。</para>
		/// </summary>
		/// <returns>アクティブな表示領域番号</returns>
		public virtual int GetCurrentWindow()
		{
			return this.m_iCurrentWindow;
		}
		/// <summary>
		/// <para>アクティブな表示領域番号を設定します。</para>
		/// </summary>
		/// <param name="iCurrentWindow">アクティブな表示領域番号</param>
		public virtual void SetCurrentWindow(int iCurrentWindow)
		{
			this.m_iCurrentWindow = iCurrentWindow;
		}

		/// <summary>
		/// <para>外字文字のリストを取得します。</para>
		/// </summary>
		/// <returns>外字文字のリスト</returns>
		public virtual Microsoft.PointOfService.RangeOfCharacters[] GetCustomGlyphList()
		{
			// This is null after Reset until a list is set.
			return this.m_aobjCustomGlyphList;
		}
		/// <summary>
		/// <para>外字文字のリストを設定します。</para>
		/// </summary>
		/// <param name="aobjCustomGlyphList">外字文字のリスト</param>
		public virtual void SetCustomGlyphList(Microsoft.PointOfService.RangeOfCharacters[] aobjCustomGlyphList)
		{
			this.m_aobjCustomGlyphList = aobjCustomGlyphList;
		}

		/// <summary>
		/// <para>表示の明るさを取得します。</para>
		/// </summary>
		/// <returns>表示の明るさ</returns>
		public virtual int GetDeviceBrightness()
		{
			return this.m_iDeviceBrightness;
		}
		/// <summary>
		/// <para>表示の明るさを設定します。</para>
		/// </summary>
		/// <param name="iDeviceBrightness">表示の明るさ</param>
		public virtual void SetDeviceBrightness(int iDeviceBrightness)
		{
			this.m_iDeviceBrightness = iDeviceBrightness;
		}

		/// <summary>
		/// <para>カラム数を取得します。</para>
		/// </summary>
		/// <returns>カラム数</returns>
		public virtual int GetDeviceColumns()
		{
			return this.m_iDeviceColumns;
		}
		/// <summary>
		/// <para>カラム数を設定します。</para>
		/// </summary>
		/// <param name="iDeviceColumns">カラム数</param>
		public virtual void SetDeviceColumns(int iDeviceColumns)
		{
			this.m_iDeviceColumns = iDeviceColumns;
		}

		/// <summary>
		/// <para>ディスクリプタ個数を取得します。</para>
		/// </summary>
		/// <returns>ディスクリプタ個数</returns>
		public virtual int GetDeviceDescriptors()
		{
			return this.m_iDeviceDescriptors;
		}
		/// <summary>
		/// <para>ディスクリプタ個数を設定します。</para>
		/// </summary>
		/// <param name="iDeviceDescriptors">ディスクリプタ個数</param>
		public virtual void SetDeviceDescriptors(int iDeviceDescriptors)
		{
			this.m_iDeviceDescriptors = iDeviceDescriptors;
		}

		/// <summary>
		/// <para>表示領域の行数を取得します。</para>
		/// </summary>
		/// <returns>表示領域の行数</returns>
		public virtual int GetDeviceRows()
		{
			return this.m_iDeviceRows;
		}
		/// <summary>
		/// <para>表示領域の行数を設定します。</para>
		/// </summary>
		/// <param name="iDeviceRows">表示領域の行数</param>
		public virtual void SetDeviceRows(int iDeviceRows)
		{
			this.m_iDeviceRows = iDeviceRows;
		}

		/// <summary>
		/// <para>表示領域の数を取得します。</para>
		/// </summary>
		/// <returns>表示領域の数</returns>
		public virtual int GetDeviceWindows()
		{
			return this.m_iDeviceWindows;
		}
		/// <summary>
		/// <para>表示領域の数を設定します。</para>
		/// </summary>
		/// <param name="iDeviceWindows">表示領域の数</param>
		public virtual void SetDeviceWindows(int iDeviceWindows)
		{
			this.m_iDeviceWindows = iDeviceWindows;
		}

		/// <summary>
		/// <para>外字文字の高さを取得します。</para>
		/// </summary>
		/// <returns>外字文字の高さ</returns>
		public virtual int GetGlyphHeight()
		{
			return this.m_iGlyphHeight;
		}
		/// <summary>
		/// <para>外字文字の高さを設定します。</para>
		/// </summary>
		/// <param name="iGlyphHeight">外字文字の高さ</param>
		public virtual void SetGlyphHeight(int iGlyphHeight)
		{
			this.m_iGlyphHeight = iGlyphHeight;
		}

		/// <summary>
		/// <para>外字文字の幅を取得します。</para>
		/// </summary>
		/// <returns>外字文字の幅</returns>
		public virtual int GetGlyphWidth()
		{
			return this.m_iGlyphWidth;
		}
		/// <summary>
		/// <para>外字文字の幅を設定します。</para>
		/// </summary>
		/// <param name="iGlyphWidth">外字文字の幅</param>
		public virtual void SetGlyphWidth(int iGlyphWidth)
		{
			this.m_iGlyphWidth = iGlyphWidth;
		}

		/// <summary>
		/// <para>文字セットマッピングを取得します。</para>
		/// </summary>
		/// <returns>文字セットマッピング</returns>
		public virtual bool GetMapCharacterSet()
		{
			return this.m_bMapCharacterSet;
		}
		/// <summary>
		/// <para>文字セットマッピングを設定します。</para>
		/// </summary>
		/// <param name="bMapCharacterSet">文字セットマッピング</param>
		public virtual void SetMapCharacterSet(bool bMapCharacterSet)
		{
			this.m_bMapCharacterSet = bMapCharacterSet;
		}

		/// <summary>
		/// <para>外字指定の最大値(X座標)を取得します。</para>
		/// </summary>
		/// <returns>外字指定の最大値(X座標)</returns>
		public virtual int GetMaximumX()
		{
			return this.m_iMaximumX;
		}
		/// <summary>
		/// <para>外字指定の最大値(X座標)を設定します。</para>
		/// </summary>
		/// <param name="iMaximumX">外字指定の最大値(X座標)</param>
		public virtual void SetMaximumX(int iMaximumX)
		{
			this.m_iMaximumX = iMaximumX;
		}

		/// <summary>
		/// <para>外字指定の最大値(Y座標)を取得します。</para>
		/// </summary>
		/// <returns>外字指定の最大値(Y座標)</returns>
		public virtual int GetMaximumY()
		{
			return this.m_iMaximumY;
		}
		/// <summary>
		/// <para>外字指定の最大値(Y座標)を設定します。</para>
		/// </summary>
		/// <param name="iMaximumY">外字指定の最大値(Y座標)</param>
		public virtual void SetMaximumY(int iMaximumY)
		{
			this.m_iMaximumY = iMaximumY;
		}

		/// <summary>
		/// <para>画面モードを取得します。</para>
		/// </summary>
		/// <returns>画面モード</returns>
		public virtual int GetScreenMode()
		{
			return this.m_iScreenMode;
		}
		/// <summary>
		/// <para>画面モードを設定します。</para>
		/// </summary>
		/// <param name="iScreenMode">画面モード</param>
		public virtual void SetScreenMode(int iScreenMode)
		{
			this.m_iScreenMode = iScreenMode;
		}

		/// <summary>
		/// <para>サポートされている画面モードの記述子のリストを取得します。</para>
		/// </summary>
		/// <returns>サポートされている画面モードの記述子のリスト</returns>
		public virtual Microsoft.PointOfService.DisplayScreenMode[] GetScreenModeList()
		{
			// This is null after Reset until a list is set.
			return this.m_aobjScreenModeList;
		}
		/// <summary>
		/// <para>サポートされている画面モードの記述子のリストを設定します。</para>
		/// </summary>
		/// <param name="aobjScreenModeList">サポートされている画面モードの記述子のリスト</param>
		public virtual void SetScreenModeList(Microsoft.PointOfService.DisplayScreenMode[] aobjScreenModeList)
		{
			this.m_aobjScreenModeList = aobjScreenModeList;
		}


		/// <summary>
		/// <para>カラム数を取得します。</para>
		/// </summary>
		/// <returns>カラム数</returns>
		public virtual int GetColumns()
		{
			// Until window properties are registered, this and the other window getters below
			// return 0, or false for GetCursorUpdate.
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetColumns();
			}

			return iVal;
		}

		/// <summary>
		/// <para>カーソルのカラム位置を取得します。</para>
		/// </summary>
		/// <returns>カーソルのカラム位置</returns>
		public virtual int GetCursorColumn()
		{
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetCursorColumn();
			}

			return iVal;
		}

		/// <summary>
		/// <para>カーソルの行位置を取得します。</para>
		/// </summary>
		/// <returns>カーソルの行位置</returns>
		public virtual int GetCursorRow()
		{
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetCursorRow();
			}

			return iVal;
		}

		/// <summary>
		/// <para>カーソルタイプを取得します。</para>
		/// </summary>
		/// <returns>カーソルタイプ</returns>
		public virtual int GetCursorType()
		{
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetCursorType();
			}

			return iVal;
		}

		/// <summary>
		/// <para>カーソルの更新属性を取得します。</para>
		/// </summary>
		/// <returns>カーソルの更新属性</returns>
		public virtual bool GetCursorUpdate()
		{
			bool bVal = false;

			if (this.m_objDisplayWindowProperties != null)
			{
				bVal = m_objDisplayWindowProperties.GetCursorUpdate();
			}

			return bVal;
		}

		/// <summary>
		/// <para>文字間の待ち時間を取得します。</para>
		/// </summary>
		/// <returns>文字間の待ち時間</returns>
		public virtual int GetInterCharacterWait()
		{
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetInterCharacterWait();
			}

			return iVal;
		}

		/// <summary>
		/// <para>マーキーの状態を取得します。</para>
		/// </summary>
		/// <returns>マーキーの状態</returns>
		public virtual int GetMarqueeFormat()
		{
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetMarqueeFormat();
			}

			return iVal;
		}

		/// <summary>
		/// <para>マーキーの繰り返しの待ち時間を取得します。</para>
		/// </summary>
		/// <returns>マーキーの繰り返しの待ち時間</returns>
		public virtual int GetMarqueeRepeartWait()
		{
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetMarqueeRepeatWait();
			}

			return iVal;
		}

		/// <summary>
		/// <para>マーキーのタイプを取得します。</para>
		/// </summary>
		/// <returns>マーキーのタイプ</returns>
		public virtual int GetMarqueeType()
		{
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetMarqueeType();
			}

			return iVal;
		}

		/// <summary>
		/// <para>マーキー移動時の待ち時間を取得します。</para>
		/// </summary>
		/// <returns>マーキー移動時の待ち時間</returns>
		public virtual int GetMarqueeUnitWait()
		{
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetMarqueeUnitWait();
			}

			return iVal;
		}

		/// <summary>
		/// <para>行数を取得します。</para>
		/// </summary>
		/// <returns>行数</returns>
		public virtual int GetRows()
		{
			int iVal = 0;

			if (this.m_objDisplayWindowProperties != null)
			{
				iVal = m_objDisplayWindowProperties.GetRows();
			}

			return iVal;
		}
	}
}
