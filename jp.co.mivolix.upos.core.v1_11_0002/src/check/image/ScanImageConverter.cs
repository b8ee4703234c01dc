/*
 * Turns a scanned image into a processed image that can be encoded on request. The result is kept
 * in two pieces of state: m_objImageData, the image itself, and m_objConvertImageData, which
 * records the target format, color mode, size and resolution. ConvertImage takes a raw image
 * struct through optional trimming, sharpening and contrast and then the mandatory conversion
 * step. UpdateImageDataBytes instead decodes an already encoded BMP, TIFF or JPEG byte array.
 * Format, color and resolution must be set before either call, because they are read at that time;
 * GetImageDataBytes then encodes m_objImageData in that format.
 */
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	/// <summary> スキャン取得画像の解析を管理するクラス</summary>
	public class ScanImageConverter
	{
		/// <summary> 画像取得設定の値を保持するオブジェクト</summary>
		protected ImageConfigStruct m_objImageConfig;

		/// <summary> 外部視点設定の値を保持するオブジェクト</summary>
		protected TrimConfigStruct m_objTrimConfig;

		/// <summary> コントラスト画像処理設定の値を保持するオブジェクト</summary>
		protected ContrastConfigStruct m_objContrastConfig;

		/// <summary> シャープネス画像処理設定の値を保持するオブジェクト</summary>
		protected SharpnessConfigStruct m_objSharpnessConfig;

		/// <summary> 生成オブジェクトを扱うクラス</summary>
		protected ImageComponentFactory m_objFactory;

		/// <summary> 圧縮・展開コンポーネントの生成オブジェクトを扱うクラス</summary>
		protected ImageCodec m_objCodec;

		/// <summary>シャープネス画像処理を行うオブジェクト</summary>
		protected BaseSharpnessImage m_objSharpnessComponent;

		/// <summary>外部視点処理を行うオブジェクト</summary>
		protected BaseTrimImage m_objTrimComponent;

		/// <summary>コントラスト画像処理を行うオブジェクト</summary>
		protected BaseContrastImage m_objContrastComponent;

		/// <summary>画像変換を行うオブジェクト</summary>
		protected BaseConvertImage m_objConvertComponent;

		/// <summary>変換後の画像情報のオブジェクト</summary>
		protected ImageDataStruct m_objConvertImageData;

		/// <summary>変換形式</summary>
		protected int m_iFormat;

		/// <summary>変換カラーモード</summary>
		protected int m_iColor;

		/// <summary> 展開元の画像情報</summary>
		protected ImageData m_objImageData;

		/// <summary>インスタンスの初期化を行います。</summary>
		public ScanImageConverter()
		{
			// Output defaults to BMP and mono, so a caller that never calls SetFormat or SetColor
			// still has a valid target.
			m_iFormat = ImageConst.IMAGE_FORMAT_BMP;
			m_iColor = ImageConst.IMAGE_COLOR_MONO;
			m_objFactory = new ImageComponentFactory();
			m_objImageConfig = new ImageConfigStruct();
			m_objTrimConfig = new TrimConfigStruct();
			m_objSharpnessConfig = new SharpnessConfigStruct();
			m_objContrastConfig = new ContrastConfigStruct();
			// One codec serves the whole instance: every ImageData built here receives it, and
			// GetImageData asks it for the encoder.
			m_objCodec = m_objFactory.CreateImageCodec();
			// Resolution set through SetXResolution and SetYResolution is kept here; the
			// conversion methods add format, color and size to it.
			m_objConvertImageData = new ImageDataStruct();
		}

		/// <summary>インスタンスの初期化を行います。</summary>
		public virtual void  InitializeInstance()
		{
			return ;
		}

		/// <summary>スキャン画像解析の後処理を行います。</summary>
		public virtual void  Clean()
		{
			// After this every field is null, so no other method of this instance can run
			// afterwards; it has to be the last call.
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

		/// <summary>変換形式を変更します。</summary>
		/// <param name="iFormat">変換の形式</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual void  SetFormat(int iFormat)
		{
			// Takes the same lock as ConvertImage and UpdateImageDataBytes, so the target cannot
			// change in the middle of a conversion.
			lock (this)
			{
				switch (iFormat)
				{
					// IMAGE_FORMAT_RAW is rejected. Only the three encodable formats can be a
					// target, and GetImageData later asks the codec for an encoder of this format.
					case ImageConst.IMAGE_FORMAT_BMP:  case ImageConst.IMAGE_FORMAT_TIFF:  case ImageConst.IMAGE_FORMAT_JPEG:
						m_iFormat = iFormat;
						break;

					default: 
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iFormat");
				}
			}
		}

		/// <summary>変換カラーモードを変更します。</summary>
		/// <param name="iColor">変換のカラーモード</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual void  SetColor(int iColor)
		{
			lock (this)
			{
				switch (iColor)
				{
					case ImageConst.IMAGE_COLOR_MONO:  case ImageConst.IMAGE_COLOR_GRAYSCALE:
						m_iColor = iColor;
						break;

					default: 
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iColor");
				}
			}
		}

		/// <summary>画像の水平方向の解像度を変更します。</summary>
		/// <param name="iXResolution">画像の水平方向の解像度</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual void  SetXResolution(int iXResolution)
		{
			lock (this)
			{
				/* パラメータチェック */
				if (iXResolution <= 0)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iXResolution");
				}

				// Only positive values pass. The value is later used by GetImageData for encoding
				// and is copied into images loaded by UpdateImageDataBytes, but not into those
				// built by ConvertImage.
				m_objConvertImageData.SetXResolution(iXResolution);
			}
		}

		/// <summary>画像の垂直方向の解像度を変更します。</summary>
		/// <param name="iYResolution">画像の垂直方向の解像度</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual void  SetYResolution(int iYResolution)
		{
			lock (this)
			{
				/* パラメータチェック */
				if (iYResolution <= 0)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iYResolution");
				}

				m_objConvertImageData.SetYResolution(iYResolution);
			}
		}

		/// <summary>画像取得設定の値を設定します。</summary>
		/// <param name="objConfig">画像取得設定の値</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual void  SetImageConfig(ImageConfigStruct objConfig)
		{
			lock (this)
			{
				/* パラメータチェック */
				if (objConfig == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}

				m_objImageConfig = objConfig;
				// Each call builds a new conversion component from the new config, so the next
				// ConvertImage uses it instead of whatever was created before.
				m_objConvertComponent = m_objFactory.CreateConvert(m_objImageConfig);
				m_objConvertComponent.SetImageConfig(m_objImageConfig);
			}
		}

		/// <summary>シャープネス画像処理設定の値を設定します。</summary>
		/// <param name="objConfig">シャープネス画像処理設定の値</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual void  SetSharpnessConfig(SharpnessConfigStruct objConfig)
		{
			lock (this)
			{
				/* パラメータチェック */
				if (objConfig == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}

				m_objSharpnessConfig = objConfig;
				// Same pattern as SetImageConfig: the sharpness component is replaced at once
				// rather than when the next conversion starts.
				m_objSharpnessComponent = m_objFactory.CreateSharpness(m_objSharpnessConfig);
				m_objSharpnessComponent.SetSharpnessConfig(m_objSharpnessConfig);
			}
		}

		/// <summary>外部視点設定の値を設定します。</summary>
		/// <param name="objConfig">外部視点設定の値</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual void  SetTrimConfig(TrimConfigStruct objConfig)
		{
			lock (this)
			{
				/* パラメータチェック */
				if (objConfig == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}

				m_objTrimConfig = objConfig;
				m_objTrimComponent = m_objFactory.CreateTrim(m_objTrimConfig);
				m_objTrimComponent.SetTrimConfig(m_objTrimConfig);
			}
		}

		/// <summary>コントラスト画像処理設定の値を設定します。</summary>
		/// <param name="value">コントラスト画像処理設定の値</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual void  SetContrastConfig(ContrastConfigStruct value)
		{
			lock (this)
			{
				/* パラメータチェック */
				if (value == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}

				m_objContrastConfig = value;
				m_objContrastComponent = m_objFactory.CreateContrast(m_objContrastConfig);
				m_objContrastComponent.SetContrastConfig(m_objContrastConfig);
			}
		}

		/// <summary>スキャン画像情報から指定形式の画像を生成します。</summary>
		/// <param name="objImageData">スキャン画像情報</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual void  ConvertImage(ImageDataStruct objImageData)
		{
			lock (this)
			{
				/* パラメータチェック */
				if (objImageData == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objConfig");
				}

                // The input's fields are moved one by one into a fresh struct, so ImageData wraps
                // that new struct and not the caller's object.
                ImageDataStruct objImageDataCopy = new ImageDataStruct();
                ImageData objConvertData = null;
                int iContrast = 0;
                
                //コピー作成
				objImageDataCopy.SetColor(objImageData.GetColor());
				objImageDataCopy.SetFormat(objImageData.GetFormat());
				objImageDataCopy.SetHeight(objImageData.GetHeight());
				objImageDataCopy.SetWidth(objImageData.GetWidth());
				objImageDataCopy.SetXResolution(objImageData.GetXResolution());
				objImageDataCopy.SetYResolution(objImageData.GetYResolution());
				objImageDataCopy.SetData(objImageData.GetData());
				objConvertData = new ImageData(m_objCodec, objImageDataCopy);
				
				// Each optional step runs only when the image config enables it. If the matching
				// Set...Config method was never called, the component is built here from the
				// config made in the constructor.
				if (m_objImageConfig.GetTrim() == true)
				{
					if (m_objTrimComponent == null)
					{
						m_objTrimComponent = m_objFactory.CreateTrim(m_objTrimConfig);
						m_objTrimComponent.SetTrimConfig(m_objTrimConfig);
					}
					// Unlike the steps below, objConvertData is not reassigned here, so trimming
					// reaches the next steps only through the object passed in.
					m_objTrimComponent.ExecuteTrim(objConvertData);
				}
				
				if (m_objImageConfig.GetSharpness() == true)
				{
					if (m_objSharpnessComponent == null)
					{
						m_objSharpnessComponent = m_objFactory.CreateSharpness(m_objSharpnessConfig);
						m_objSharpnessComponent.SetSharpnessConfig(m_objSharpnessConfig);
					}
					// Sharpening is given the target color mode, not the input's.
					objConvertData = m_objSharpnessComponent.ExecuteShapness(objConvertData, m_iColor);
				}
				
				iContrast = m_objImageConfig.GetContrast();
				// Contrast runs for any value other than 50. For example, 50 skips the step, while
				// 70 passes 70 to ExecuteContrast.
				if (iContrast != 50)
				{
					if (m_objContrastComponent == null)
					{
						m_objContrastComponent = m_objFactory.CreateContrast(m_objContrastConfig);
						m_objContrastComponent.SetContrastConfig(m_objContrastConfig);
					}
					objConvertData = m_objContrastComponent.ExecuteContrast(objConvertData, iContrast);
				}
				if (m_objConvertComponent == null)
				{
					m_objConvertComponent = m_objFactory.CreateConvert(m_objImageConfig);
					m_objConvertComponent.SetImageConfig(m_objImageConfig);
				}
				
				objConvertData = m_objConvertComponent.ExecuteConvert(objConvertData, m_iColor);
				objConvertData.SetCompressQuality(m_objImageConfig.GetQuality());
				
				// Format and color are the targets chosen by SetFormat and SetColor, and width and
				// height come from the processed image. The resolution set earlier is left as it
				// was.
				m_objConvertImageData.SetFormat(m_iFormat);
				m_objConvertImageData.SetColor(m_iColor);
				m_objConvertImageData.SetWidth(objConvertData.GetWidth());
				m_objConvertImageData.SetHeight(objConvertData.GetHeight());
				// Stored only after every step has succeeded, so a step that throws leaves the
				// previous image in place.
				m_objImageData = objConvertData;
			}
		}

		/// <summary>スキャン画像情報から指定形式の画像を生成します。</summary>
		/// <param name="abyImageData">スキャン画像情報</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public void  UpdateImageDataBytes(byte[] abyImageData)
		{
			lock (this)
			{
                int iFormat = 0;
                ImageDataStruct objCustomConvertData;
                BaseImageDecoder objImageDecoder;
                System.Drawing.Bitmap objBitmap;
				/* パラメータチェック */
				if (abyImageData == null || 2 > abyImageData.Length )
				{
					// Null or fewer than two bytes is rejected, because the format check below
					// reads the first two bytes.
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "abyImageData");
				}

				// The first bytes decide the decoder: one pair means BMP, either of two pairs
				// means TIFF, and a first byte of 0xFF alone means JPEG. The RAW value is only a
				// starting value, since any other signature throws with code 1003 instead of 1004.
				iFormat = ImageConst.IMAGE_FORMAT_RAW;
				if (abyImageData[0] == 0x42 && abyImageData[1] == 0x4D)
				{
					iFormat = ImageConst.IMAGE_FORMAT_BMP;
				}
				else if ((abyImageData[0] == 0x4D && abyImageData[1] == 0x4D) || (abyImageData[0] == 0x49 && abyImageData[1] == 0x49))
				{
					iFormat = ImageConst.IMAGE_FORMAT_TIFF;
				}
				else if (abyImageData[0] == 0xFF)
				{
					iFormat = ImageConst.IMAGE_FORMAT_JPEG;
				}
				else
				{
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(1003, "abyImageData");
				}

				objCustomConvertData = new ImageDataStruct();
				objCustomConvertData.SetFormat(iFormat);
				objCustomConvertData.SetData(abyImageData);
				// The decoder is chosen by the detected input format, not by m_iFormat, which only
				// governs encoding later.
				objImageDecoder = m_objCodec.CreateImageDecoder(iFormat);
				objBitmap = objImageDecoder.Decode(objCustomConvertData);
				
				objCustomConvertData.SetHeight(objBitmap.Height);
				objCustomConvertData.SetWidth(objBitmap.Width);
				// The file's own resolution is not used; the values from SetXResolution and
				// SetYResolution are recorded instead.
				objCustomConvertData.SetXResolution(m_objConvertImageData.GetXResolution());
				objCustomConvertData.SetYResolution(m_objConvertImageData.GetYResolution());
				// Only 1-bit indexed bitmaps count as mono; every other pixel format, color
				// formats included, is recorded as grayscale.
				if (objBitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
				{
					objCustomConvertData.SetColor(ImageConst.IMAGE_COLOR_MONO);
				}
				else
				{
					objCustomConvertData.SetColor(ImageConst.IMAGE_COLOR_GRAYSCALE);
				}
				
				// The result reports the target, not the input. For example, JPEG bytes with
				// SetFormat(IMAGE_FORMAT_BMP) make GetImgeFormat return BMP, and GetImageDataBytes
				// encodes BMP.
				m_objConvertImageData.SetFormat(m_iFormat);
				m_objConvertImageData.SetColor(m_iColor);
				m_objConvertImageData.SetWidth(objBitmap.Width);
				m_objConvertImageData.SetHeight(objBitmap.Height);
				// Unlike ConvertImage, the decoded bitmap is handed to ImageData along with the
				// struct, and no trim, sharpness, contrast or conversion step runs.
				m_objImageData = new ImageData(m_objCodec, objCustomConvertData, objBitmap);
			}
		}

		/// <summary>スキャン画像情報の画像幅を返します。</summary>
		/// <returns>スキャン画像情報の画像幅</returns>
		public virtual int GetImageWidth()
		{
			// -1 means no image has come yet from ConvertImage or UpdateImageDataBytes. Otherwise
			// the width comes from m_objConvertImageData.
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objConvertImageData.GetWidth();
		}

		/// <summary>スキャン画像情報の画像高さを返します。</summary>
		/// <returns>スキャン画像情報の画像高さ</returns>
		public virtual int GetImageHeight()
		{
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objConvertImageData.GetHeight();
		}

		/// <summary>スキャン画像情報の画像フォーマットを返します。</summary>
		/// <returns>スキャン画像情報の画像フォーマット</returns>
		public virtual int GetImgeFormat()
		{
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objConvertImageData.GetFormat();
		}

		/// <summary>スキャン画像情報の画像カラーモードを返します。</summary>
		/// <returns>スキャン画像情報の画像カラーモード</returns>
		public virtual int GetImageColor()
		{
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objConvertImageData.GetColor();
		}

		/// <summary>スキャン画像情報の画像解像度（水平方向）を返します。</summary>
		/// <returns>スキャン画像情報の画像解像度（水平方向）</returns>
		public virtual int GetImageXResolution()
		{
			if (m_objImageData == null)
			{
				return - 1;
			}
			// Resolution is read from the stored image, whereas width, height, format and color
			// come from m_objConvertImageData.
			return m_objImageData.GetXResolution();
		}

		/// <summary>スキャン画像情報の画像解像度（垂直方向）を返します。</summary>
		/// <returns>スキャン画像情報の画像解像度（垂直方向）</returns>
		public virtual int GetImageYResolution()
		{
			if (m_objImageData == null)
			{
				return - 1;
			}
			return m_objImageData.GetYResolution();
		}

		/// <summary>全体の画像データを返します。</summary>
		/// <returns>ImageData 指定された座標をもとにメンバ変数 m_objImageData.GetImageDataから切り出した画像データ。</returns>
		public virtual byte[] GetImageDataBytes()
		{
			if (m_objImageData == null)
			{
				// An empty array, not null, signals that no image has been loaded.
				return new byte[0];
			}
			return GetImageData(System.Drawing.Rectangle.Empty);
		}
		
		/// <summary>外部視点領域に基づく画像データを返します。</summary>
		/// <param name="objImageArea">外部視点領域</param>
		/// <returns>ImageData 指定された座標をもとにメンバ変数 m_objImageData.GetImageDataから切り出した画像データ。</returns>

		public virtual byte[] GetImageDataBytes(System.Drawing.Rectangle objImageArea)
		{
			if (m_objImageData == null)
			{
				return new byte[0];
			}
			return GetImageData(objImageArea);
		}

		/// <summary>スキャン画像情報から指定形式の画像を生成します。</summary>
		/// <param name="objImageArea">外部視点領域</param>
		/// <returns>変換画像</returns>
		protected virtual byte[] GetImageData(System.Drawing.Rectangle objImageArea)
		{
			ImageCodec objCodec = m_objImageData.GetImageCodec();
			BaseImageEncoder objEncoder = objCodec.CreateImageEncoder(m_objConvertImageData.GetFormat());
			// The area is set on the shared m_objImageData and stays set after this call returns,
			// until the next call sets another.
			m_objImageData.SetImageArea(objImageArea);
			// Encoding uses the resolution from m_objConvertImageData, that is, the values from
			// SetXResolution and SetYResolution.
			ImageDataStruct objConvert = objEncoder.Encode(m_objImageData, 
				m_objConvertImageData.GetXResolution(), m_objConvertImageData.GetYResolution());
			byte[] abyData = objConvert.GetData();
			objConvert = null;
			objEncoder = null;
			return abyData;
		}
	}
}
