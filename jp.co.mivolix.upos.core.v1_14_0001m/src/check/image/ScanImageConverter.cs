/*
 * Runs a scanned image through optional trim, sharpness and contrast steps and a final
 * colour-format conversion, then keeps the result so its size, colour, resolution and encoded
 * bytes can be read back. Callers set the output format, colour and X/Y resolution, and may
 * replace each processing component by passing a config, which makes the factory build a new
 * component. Components not set that way are built lazily in ConvertImage from the default
 * configs. ConvertImage, or UpdateImageDataBytes for bytes that are already encoded, fills
 * m_objImageData and m_objConvertImageData; the getters return -1 or an empty array until one of
 * them has run, and Clean drops all state.
 */
using System.Drawing;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image {
	/// <summary> ScanImage Convertクラス
	/// 
	/// </summary>
	public class ScanImageConverter {
		
		/// <summary> 画像設定情報</summary>
		protected ImageConfigStruct m_objImageConfig;
		/// <summary> トリンジング設定情報</summary>
		protected TrimConfigStruct m_objTrimConfig;
		/// <summary> コントラスト設定情報</summary>
		protected ContrastConfigStruct m_objContrastConfig;
		/// <summary> シャープネス設定情報</summary>
		protected SharpnessConfigStruct m_objSharpnessConfig;
		/// <summary> 画像変換情報</summary>
		protected ImageComponentFactory m_objFactory;
		/// <summary> 画像データコーデック</summary>
		protected ImageCodec m_objCodec;
		/// <summary> シャープネス処理コンポーネント</summary>
		protected BaseSharpnessImage m_objSharpnessComponent;
		/// <summary> トリンジング処理コンポーネント</summary>
		protected BaseTrimImage m_objTrimComponent;
		/// <summary> コントラスト処理コンポーネント</summary>
		protected BaseContrastImage m_objContrastComponent;
		/// <summary> 画像色処理コンポーネント</summary>
		protected BaseConvertImage m_objConvertComponent;
		/// <summary> 画像変弾後データ格納先</summary>
		protected ImageDataStruct m_objConvertImageData;
		/// <summary> 画像形式</summary>
		protected int m_iFormat = 1;
		/// <summary> 画像変換色</summary>
		protected int m_iColor = 1;
		/// <summary> 画像データ格納先</summary>
		protected ImageData m_objImageData;

		/// <summary> コンストラクタ(ScanImageConverter)
		/// 
		/// コンストラクタ
		/// </summary>
		public ScanImageConverter()
		{
			// The factory is created first because the codec and every processing component come
			// from it. The default config objects made here are what the lazily built components
			// in ConvertImage receive when no Set*Config call has supplied one.
			m_objFactory = new ImageComponentFactory();
			m_objImageConfig = new ImageConfigStruct();
			m_objTrimConfig = new TrimConfigStruct();
			m_objSharpnessConfig = new SharpnessConfigStruct();
			m_objContrastConfig = new ContrastConfigStruct();
			m_objCodec = m_objFactory.CreateImageCodec();
			// m_objConvertImageData describes the output. Its resolution comes from
			// SetXResolution/SetYResolution, and its format, colour and size are written after
			// each load; the getters and GetImageData read it.
			m_objConvertImageData = new ImageDataStruct();
		}

		/// <summary> 初期化（アセンブリ／ＰＯＳ共通設定を反映）</summary>
		public virtual void  InitializeInstance()
		{
			// 反映させる設定は無し。
		}
		
		/// <summary>
		/// Nulls every reference, then resets and releases the factory. No method here creates the
		/// factory again, so this ends the instance's use.
		/// </summary>
		public virtual void  Clean()
		{
			m_objConvertImageData = null;
			m_objImageConfig = null;
			m_objTrimConfig = null;
			m_objSharpnessConfig = null;
			m_objContrastConfig = null;
			m_objCodec = null;
			m_objSharpnessComponent = null;
			m_objTrimComponent = null;
			m_objContrastComponent = null;
			m_objConvertComponent = null;
			m_objImageData = null;
			
			m_objFactory.Reset();
			m_objFactory = null;
		}
		
		/// <summary> 画像形式設定(SetFormat)
		/// 
		/// 画像形式を設定する。 
		/// </summary>
		/// <param name="iFormat">
		/// 　画像データの形式
		/// 　　　　PTR_TP_NORMAL（ 呼び分けなし）
		/// 　　　　PTR_TP_BITMAP（ ビットマップ）
		/// 　　　　PTR_TP_TP1_TONE（TP1 トーン）	
		/// </param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public virtual void  SetFormat(int iFormat)
		{
			
			lock (this)
			{
				// Only codes 1, 2 and 3 are accepted. Any other value throws before m_iFormat
				// changes, so a failed call keeps the previous format (default 1). A new value
				// reaches the output only when the next ConvertImage or UpdateImageDataBytes
				// copies it into m_objConvertImageData.
				switch (iFormat)
				{
					
					case 1: 
					case 2: 
					case 3: 
						break;
					
					default: 
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iFormat");
					
				}
				m_iFormat = iFormat;
			}
		}
		
		/// <summary> 画像色設定(SetColor)
		/// 
		/// 画像色を設定する。 
		/// </summary>
		/// <param name="iColor">
		/// 	画像データの色
		/// 		PTR_TP_MONO (モノクロ1)
		/// 		PTR_TP_GRAYSCALE (モノクロ2)
		/// </param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public virtual void  SetColor(int iColor)
		{
			lock (this)
			{
				// Only 1 or 2 is accepted. ConvertImage passes the stored code to the sharpness
				// and convert components, and both loaders record it as the output colour, so a
				// change applies only from the next load.
				switch (iColor)
				{
					
					case 1: 
					case 2: 
						break;
					
					default: 
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iColor");
					
				}
				m_iColor = iColor;
			}
		}
		
		/// <summary> X方向解像度設定(SetXResolution)
		/// 
		/// X方向の画像解像度を設定する。 
		/// </summary>
		/// <param name="iXResolution">　画像のX方向解像度。(DPI)</param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public virtual void  SetXResolution(int iXResolution)
		{
			lock (this)
			{
				// Zero and negative DPI are rejected. The value goes straight into
				// m_objConvertImageData: UpdateImageDataBytes copies it into the decoded image,
				// and GetImageData passes it to the encoder. For example, SetXResolution(200)
				// makes later encodes use 200 for X.
				if (iXResolution <= 0)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iXResolution");
				}
				m_objConvertImageData.SetXResolution(iXResolution);
			}
		}
		
		/// <summary> Y方向解像度設定(SetYResolution)
		/// 
		/// Y方向の画像解像度を設定する。 
		/// </summary>
		/// <param name="iYResolution">画像のY方向解像度。(DPI)</param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public virtual void  SetYResolution(int iYResolution)
		{
			lock (this)
			{
				// Same rule and use as the X resolution, applied to the Y axis.
				if (iYResolution <= 0)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iYResolution");
				}
				m_objConvertImageData.SetYResolution(iYResolution);
			}
		}
		
		/// <summary> 画像変換設定値を設定する。 
		/// 
		/// </summary>
		/// <param name="objConfig"></param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public virtual void  SetImageConfig(ImageConfigStruct objConfig)
		{
			lock (this)
			{
				if (objConfig == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}
				// Each call replaces the convert component with a new one from the factory, so the
				// lazy creation in ConvertImage applies only when this was never called.
				// m_objImageConfig holds the caller's object itself, and ConvertImage also reads
				// its trim, sharpness, contrast and quality values.
				m_objImageConfig = objConfig;
				// Imageコンポーネントを生成する。
				m_objConvertComponent = m_objFactory.CreateConvert(m_objImageConfig);
				m_objConvertComponent.SetImageConfig(m_objImageConfig);
			}
		}
		
		/// <summary> シャープネス設定値を設定する。 
		/// 
		/// </summary>
		/// <param name="objConfig"></param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public virtual void  SetSharpnessConfig(SharpnessConfigStruct objConfig)
		{
			lock (this)
			{
				if (objConfig == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}
				// A new sharpness component replaces the old one on every call. ConvertImage runs
				// it only when the image config's sharpness flag is set.
				m_objSharpnessConfig = objConfig;
				// Imageコンポーネントを生成する。
				m_objSharpnessComponent = m_objFactory.CreateSharpness(m_objSharpnessConfig);
				m_objSharpnessComponent.SetSharpnessConfig(m_objSharpnessConfig);
			}
		}
		
		/// <summary> トリンジング設定値を設定する。 
		/// 
		/// </summary>
		/// <param name="objConfig"></param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public virtual void  SetTrimConfig(TrimConfigStruct objConfig)
		{
			lock (this)
			{
				if (objConfig == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}
				// Builds a fresh trim component, which is used only when the image config's trim
				// flag is true.
				m_objTrimConfig = objConfig;
				// Imageコンポーネントを生成する。
				m_objTrimComponent = m_objFactory.CreateTrim(m_objTrimConfig);
				m_objTrimComponent.SetTrimConfig(m_objTrimConfig);
			}
		}
		
		/// <summary> コントラスト設定値を設定する。 
		/// 
		/// </summary>
		/// <param name="value"></param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public virtual void  SetContrastConfig(ContrastConfigStruct value)
		{
			lock (this)
			{
				if (value == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}
				// Replaces the contrast component. ConvertImage invokes it only when the image
				// config's contrast value is not 50.
				m_objContrastConfig = value;
				// Imageコンポーネントを生成する。
				m_objContrastComponent = m_objFactory.CreateContrast(m_objContrastConfig);
				m_objContrastComponent.SetContrastConfig(m_objContrastConfig);
			}
		}
		
		/// <summary> 指定した画像形式の画像データを各設定項目に調整する。
		/// 
		/// </summary>
		/// <param name="objImageData"></param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public virtual void  ConvertImage(ImageDataStruct objImageData)
		{
			
			lock (this)
			{
				if (objImageData == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}
				
				// 調整前画像データ
				ImageDataStruct objBeforeImgData = new ImageDataStruct();
				// A separate struct is filled from the input's fields and wrapped with the codec,
				// so the pipeline's ImageData starts from its own struct rather than the caller's.
				objBeforeImgData.SetColor(objImageData.GetColor());
				objBeforeImgData.SetFormat(objImageData.GetFormat());
				objBeforeImgData.SetHeight(objImageData.GetHeight());
				objBeforeImgData.SetWidth(objImageData.GetWidth());
				objBeforeImgData.SetXResolution(objImageData.GetXResolution());
				objBeforeImgData.SetYResolution(objImageData.GetYResolution());
				objBeforeImgData.SetData(objImageData.GetData());
				ImageData objProcessImgData = new ImageData(m_objCodec, objBeforeImgData);
				
				// トリミング
				if (m_objImageConfig.GetTrim())
				{
					// Trim runs first and acts on objProcessImgData itself, because ExecuteTrim's
					// result is not used. Each later step returns the ImageData that the next step
					// consumes.
					if (m_objTrimComponent == null)
					{
						// コンポーネントを生成していない場合、生成する。
						m_objTrimComponent = m_objFactory.CreateTrim(m_objTrimConfig);
						m_objTrimComponent.SetTrimConfig(m_objTrimConfig);
					}
					m_objTrimComponent.ExecuteTrim(objProcessImgData);
				}
				// シャープネス
				if (m_objImageConfig.GetSharpness())
				{
					if (m_objSharpnessComponent == null)
					{
						// コンポーネントを生成していない場合、生成する。
						m_objSharpnessComponent = m_objFactory.CreateSharpness(m_objSharpnessConfig);
						m_objSharpnessComponent.SetSharpnessConfig(m_objSharpnessConfig);
					}
					// The colour code from SetColor decides whether the sharpness component
					// produces mono or grayscale data.
					objProcessImgData = m_objSharpnessComponent.ExecuteShapness(objProcessImgData, m_iColor);
				}
				// コントラスト
				int iContrast = m_objImageConfig.GetContrast();
				// Contrast is skipped only when the configured value is exactly 50; any other
				// value is passed as is. For example, 70 calls ExecuteContrast with 70.
				if (iContrast != 50)
				{
					if (m_objContrastComponent == null)
					{
						// コンポーネントを生成していない場合、生成する。
						m_objContrastComponent = m_objFactory.CreateContrast(m_objContrastConfig);
						m_objContrastComponent.SetContrastConfig(m_objContrastConfig);
					}
					objProcessImgData = m_objContrastComponent.ExecuteContrast(objProcessImgData, iContrast);
				}
				// 画像形式
				if (m_objConvertComponent == null)
				{
					// コンポーネントを生成していない場合、生成する。
					m_objConvertComponent = m_objFactory.CreateConvert(m_objImageConfig);
					m_objConvertComponent.SetImageConfig(m_objImageConfig);
				}
				// Conversion always runs, unlike the three optional steps, and the configured
				// quality is then attached to its result.
				objProcessImgData = m_objConvertComponent.ExecuteConvert(objProcessImgData, m_iColor);
				objProcessImgData.SetCompressQuality(m_objImageConfig.GetQuality());
				
				// 変換データを保存する
				m_objConvertImageData.SetFormat(m_iFormat);
				// Format and colour recorded here come from SetFormat/SetColor. Width and height
				// come from the processed image, so a trim changes the reported size. The stored
				// resolution stays as SetXResolution/SetYResolution left it.
				m_objConvertImageData.SetColor(m_iColor);
				m_objConvertImageData.SetWidth(objProcessImgData.GetWidth());
				m_objConvertImageData.SetHeight(objProcessImgData.GetHeight());
				// Storing m_objImageData last marks a conversion as done, because the getters test
				// only this field.
				m_objImageData = objProcessImgData;
			}
		}
		
		/// <summary> 画像データを設定する。 
		/// 
		/// </summary>
		/// <param name="abyImageData">画像データ</param>
		/// <exception cref="UposException">
		/// 　　　ErrorCode.E_FAILURE		装置または内部のハードウェア、またはソフトウェアのいずれかの障害
		/// </exception>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException"> 
		/// 　　　ErrorCode.E_ILLEGAL		引数がサポートされていない値である
		/// </exception>
		public void  UpdateImageDataBytes(byte[] abyImageData)
		{
			
			lock (this)
			{
				// At least two bytes are required because the format is detected from the first
				// two.
				if (abyImageData == null || abyImageData.Length < 2)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "abyImageData");
				}
				
				// 画像データの先頭からファイル形式を取得する
				int iFormat = 0;
				// The detected code 1, 2 or 3 only selects the decoder. Unrecognised leading bytes
				// throw with code 1003 instead of 1004.
				if (abyImageData[0] == 0x42 && abyImageData[1] == 0x4D)
				{
					// バイトデータの先頭がBMの場合
					iFormat = 1;
				}
				else if ((abyImageData[0] == 0x4D && abyImageData[1] == 0x4D) || (abyImageData[0] == 0x49 && abyImageData[1] == 0x49))
				{
					// バイトデータの先頭がII（リトルスタート）/MM（ビッグスタート）の場合
					iFormat = 2;
				}
				else if (abyImageData[0] == 0xFF)
				{
					// バイトデータの先頭がJPEG形式（先頭コードは0xFFD8）
					iFormat = 3;
				}
				else
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1003, "abyImageData");
				}
				
				ImageDataStruct objImgData = new ImageDataStruct();
				objImgData.SetFormat(iFormat);
				objImgData.SetData(abyImageData);
				// The bytes are decoded once to learn the height, width and pixel format. The
				// Bitmap is then kept in the new ImageData alongside the struct.
				Bitmap objBitmap = m_objCodec.CreateImageDecoder(iFormat).Decode(objImgData);
				objImgData.SetHeight(objBitmap.Height);
				objImgData.SetWidth(objBitmap.Width);
				// Resolution is not taken from the file but from SetXResolution/SetYResolution, so
				// those must be called before this method for the values to apply.
				objImgData.SetXResolution(m_objConvertImageData.GetXResolution());
				objImgData.SetYResolution(m_objConvertImageData.GetYResolution());
				// Only a 1bpp indexed bitmap is recorded as colour 1; every other pixel format,
				// for example 8bpp or 24bpp, is recorded as 2.
				if (objBitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
				{
					objImgData.SetColor(1);
				}
				else
				{
					objImgData.SetColor(2);
				}
				
				// 変換データを保存する
				m_objConvertImageData.SetFormat(m_iFormat);
				// As in ConvertImage, the output format and colour come from the setters, not from
				// the detected file type. For example, loading JPEG bytes (detected 3) while
				// format 1 is set makes GetImageDataBytes use the encoder for 1.
				m_objConvertImageData.SetColor(m_iColor);
				m_objConvertImageData.SetWidth(objBitmap.Width);
				m_objConvertImageData.SetHeight(objBitmap.Height);
				m_objImageData = new ImageData(m_objCodec, objImgData, objBitmap);
			}
		}
		
		/// <summary> 変換後の画像データの幅を取得する。
		/// 
		/// </summary>
		/// <returns>変換後の画像データの幅。変換できていない場合は-1。</returns>
		public virtual int GetImageWidth()
		{
			// -1 means neither ConvertImage nor UpdateImageDataBytes has stored an image yet;
			// otherwise the width is read from m_objConvertImageData.
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objConvertImageData.GetWidth();
		}
		
		/// <summary> 変換後の画像データの高さを取得する。
		/// 
		/// </summary>
		/// <returns>変換後の画像データの高さ。変換できていない場合は-1。</returns>
		public virtual int GetImageHeight()
		{
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objConvertImageData.GetHeight();
		}
		
		/// <summary> 変換後の画像データの形式を取得する。
		/// 
		/// </summary>
		/// <returns>変換後の画像データの形式。変換できていない場合は-1。</returns>
		public virtual int GetImgeFormat()
		{
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objConvertImageData.GetFormat();
		}
		
		/// <summary> 変換後の画像データの色を取得する。
		/// 
		/// </summary>
		/// <returns>変換後の画像データの色。変換できていない場合は-1。</returns>
		public virtual int GetImageColor()
		{
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objConvertImageData.GetColor();
		}
		
		/// <summary> 変換後の画像データのX方向解像度を取得する。
		/// 
		/// </summary>
		/// <returns>変換後の画像データのX方向解像度。変換できていない場合は-1。</returns>
		public virtual int GetImageXResolution()
		{
			// Unlike width, height, format and colour, the resolutions are read from the stored
			// ImageData rather than from m_objConvertImageData.
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objImageData.GetXResolution();
		}
		
		/// <summary> 変換後の画像データのY方向解像度を取得する。
		/// 
		/// </summary>
		/// <returns>変換後の画像データのY方向解像度。変換できていない場合は-1。</returns>
		public virtual int GetImageYResolution()
		{
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objImageData.GetYResolution();
		}
		
		/// <summary> 全体の変換後の画像データを取得する。
		/// 
		/// </summary>
		/// <returns>変換後の画像データ。変換できていない場合は空のバイト配列。</returns>
		public virtual byte[] GetImageDataBytes()
		{
			// This null check must stay, because GetImageData dereferences m_objImageData without
			// testing it.
			if (m_objImageData == null)
			{
				return new byte[0];
			}
			
			// This whole-image overload passes Rectangle.Empty as the area.
			return GetImageData(Rectangle.Empty);
		}
		
		/// <summary> 指定された範囲内の変換後の画像データを取得する。
		/// 
		/// </summary>
		/// <param name="objImageArea">変換後の画像データを取得する矩形範囲。</param>
		/// <returns>変換後の画像データ。変換できていない場合は空のバイト配列。</returns>
		public virtual byte[] GetImageDataBytes(Rectangle objImageArea)
		{
			if (m_objImageData == null)
			{
				return new byte[0];
			}
			return GetImageData(objImageArea);
		}
		
		/// <summary> 変換後の画像データを取得し、指定した領域でトリミングする。
		/// 
		/// </summary>
		/// <param name="objImageArea">トリミング範囲</param>
		/// <returns>変換後の画像データ</returns>
		protected virtual byte[] GetImageData(Rectangle objImageArea)
		{
			// The encoder is chosen by the recorded output format, not by the format the image was
			// loaded in.
			BaseImageEncoder objImageEncoder = m_objImageData.GetImageCodec().CreateImageEncoder(m_objConvertImageData.GetFormat());
			
			// Trim
			m_objImageData.SetImageArea(objImageArea);
			
			// Encode
			ImageDataStruct objImageDataStruct = objImageEncoder.Encode(m_objImageData, m_objConvertImageData.GetXResolution(), m_objConvertImageData.GetYResolution());
			// The area set on the stored ImageData remains after this call, so each request sets
			// its own area before encoding. The encoded bytes come back inside the struct the
			// encoder returns.
			return objImageDataStruct.GetData();
		}
	}
}
