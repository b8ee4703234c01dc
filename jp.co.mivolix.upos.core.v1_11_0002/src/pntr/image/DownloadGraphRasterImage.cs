/*
 * Builds raster image commands that store an image in the printer under a two-byte key and then
 * print it by that key. GetImageCommand checks the color planes and command settings, then writes
 * a header whose length field and field offsets depend on the function type. It appends the
 * primary plane and any custom plane, and records the matching 11-byte print command in
 * m_abyPrintingCommand. GetPrintingCommand() returns that recorded command, while
 * GetPrintingCommand(ImageCommandStruct) builds the same command from settings alone.
 * GetCheckFreeSizeCommand returns a fixed query chosen by command type.
 */
using System;
using System.IO;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.init;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	/// <summary>
	/// Title			: DownloadGraphRasterImage
	/// </summary>
	public class DownloadGraphRasterImage : RasterImage , BaseNVDownloadImageCommand10
	{
		/// <summary>
		/// Null until a GetImageCommand call gets past writing the image data; each such call
		/// replaces it with the print command for that download.
		/// </summary>
		private byte[] m_abyPrintingCommand;

		/// <summary>
		/// NVイメージ印刷コマンドを取得する。
		/// </summary>
		/// <returns>NVイメージ印刷コマンド</returns>
		public virtual byte[] GetPrintingCommand()
		{
			return m_abyPrintingCommand;
		}

		/// <summary>
		/// 画像印刷コマンドを取得する。
		/// </summary>
		/// <param name="abyPrimaryColor">Primary色イメージデータ</param>
		/// <param name="abyCustomColor">Custom色イメージデータ</param>
		/// <param name="commandStruct">イメージコマンド定数情報</param>
		/// <param name="sidewayPrintImageStruct">サイドプリント時に取得する情報を撮影するクラス</param>
		/// <returns>プリンタに送られるバイト配列</returns>
		public override byte[] GetImageCommand(byte[][] abyPrimaryColor , byte[][] abyCustomColor , 
											   ImageCommandStruct commandStruct , 
											   SidewayPrintImageStruct sidewayPrintImageStruct)
		{
            // The length of row 0 is later taken as the byte width of every row.
            if (null == abyPrimaryColor || abyPrimaryColor.Length == 0 || 
                abyPrimaryColor[0].Length == 0)
            {
                //Primary色データが存在しない場合
                return null;
            }
            if (null != abyCustomColor)
            {	//abyCustomColorがあった場合
                // A custom plane must match the primary one in row count and in row 0 length,
                // because one header length field sizes both planes.
                if (abyCustomColor.Length  != abyPrimaryColor.Length ||
                    abyCustomColor[0].Length  != abyPrimaryColor[0].Length)
                {
                    //Custom色データが存在しない場合
                    return null;
                }
            }
            if (null == commandStruct)
            {
                // イメージコマンド構造体情報がnullの場合
                return null;
            }

            // 公開のゲットイメージコマンドを実施するために必要な変数を定義する
            int iSetNum = 0;
            int iFuncType = commandStruct.GetFunctionType();
            // Bit 0x100 of the function type selects the shorter header, whose length field is two
            // bytes instead of four. iSetNum then becomes 2, and every header offset below shifts
            // down by 2.
            if ((iFuncType & 0x00000100) != 0)
            {
                iSetNum = 2;
            }


            MemoryStream bs = new MemoryStream();
            byte[] def = new byte[] { 0x1d, 0x38, 0x4c, 0x00, 0x00, 0x00, 0x00, 
                0x30, 0x00, 0x30, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00 };
            // The short header is 15 bytes and the long one 17, a difference equal to the iSetNum
            // shift.
            if (iSetNum == 2) {
                def = new byte[] { 0x1d, 0x28, 0x4c, 0x00, 0x00, 0x30, 0x00, 0x30, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00 };
            } else {
                def = new byte[] { 0x1d, 0x38, 0x4c, 0x00, 0x00, 0x00, 0x00, 0x30, 0x00, 0x30, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00 };
            }
            byte[] prt = new byte[] { 0x1d, 0x28, 0x4c, 0x06, 0x00, 0x30, 0x00, 0x00, 0x00, 0x00, 0x00 } ;

            // width comes from the settings and goes into the header, while widthlen is the byte
            // length of row 0 and only sizes the data; the code does not compare the two.
            int width = commandStruct.GetImageWidth();
            int widthlen = abyPrimaryColor[0].Length;
            int len = abyPrimaryColor.Length;
            int ax = commandStruct.GetWidthScale();
            int ay = commandStruct.GetHeightScale();
            int cmd = commandStruct.GetCommandType();

            // Only command types 290 and 802 are accepted. They become 83 and 67 in the header,
            // and the print command later uses those values plus 2.
            switch (cmd)
            {
                case 290:
                    cmd = 83;
                    break;
                case 802:
                    cmd = 67;
                    break;
                
                default:
                    //OPOSで未サポート。
                    return null;
            }

            // 幅が有効値を超えていた場合
            if (width > 65535)
            {
                // Width and row count are each written as two bytes, low byte first, so any value
                // above 65535 is rejected.
                return null;
            }
            // イメージの要素数が有効値を超えていた場合
            if (len > 65535)
            {
                return null;
            }
            // ハッショナル個数が有効値を超えていた場合
            if (ax < 1 || ax > 16)
            {
                // Each scale factor fills one byte of the print command and must lie in 1 to 16.
                return null;
            }
            // バーチカル個数が有効値を超えていた場合
            if (ay < 1 || ay > 16)
            {
                return null;
            }

            int keycode = commandStruct.GetKeyCode();
            // The key is split in base 95 and offset by 32. Key 200 gives 200 / 95 = 2, so 34, and
            // 200 % 95 = 10, so 42. Both bytes stay within 32 to 126 for keys up to 9024.
            int keycd1 = keycode/95+32;
            int keycd2 = keycode%95+32;

            // The length counts each plane's data plus one marker byte, plus the 10 header bytes
            // after the length field. For 48-byte rows and 100 rows that is 4800 + 1 + 10 = 4811,
            // and a custom plane adds 4801 more for 9612.
            int buflen =  widthlen * len + 1 + 10;
            if (null != abyCustomColor) {
                buflen += widthlen * len + 1 ;
                //2色イメージ印刷の場合は、colorも変える
                def[12 - iSetNum] = 2 ;	//カラーデータ取得
            }
            if (iSetNum == 2) {
                // In the short form only 16 bits of length fit, so image data above 65535 bytes is
                // not representable and yields null.
                if (buflen > 65535)
                {
                    return null;
                }
                // Low byte first: 4811 is 0x12CB, written as 0xCB then 0x12.
                def[3] = (byte)(buflen & 0xff) ;						// bufferlen
                def[4] = (byte)((buflen & 0xff00) >> 8) ;
            } else {
                // The long form adds two more length bytes, so this branch needs no size limit.
                def[3] = (byte)(buflen & 0xff) ;						// bufferlen
                def[4] = (byte)((buflen & 0xff00) >> 8) ;
                def[5] = (byte)((buflen & 0xff0000) >> 16) ;
                def[6] = (byte)((buflen & 0xff000000) >> 24 ) ;
            }
            // Offsets are written for the long form; subtracting iSetNum puts each field in the
            // right place in the short form as well.
            def[8 - iSetNum] = (byte)cmd ;
            def[10 - iSetNum] = (byte)keycd1 ;
            def[11 - iSetNum] = (byte)keycd2 ;
            def[13 - iSetNum] = (byte)(width & 0xff) ;
            def[14 - iSetNum] = (byte)((width & 0xff00) >> 8) ;
            def[15 - iSetNum] = (byte)(len & 0xff) ;
            def[16 - iSetNum] = (byte)((len & 0xff00) >> 8) ;

            //ダウンロード処理
            try
            {
                byte[] bHead = def;
                // The primary plane's marker byte and data come right after the header; the data
                // is produced by the inherited GetData over rows 0 to len.
                bs.Write(bHead, 0, bHead.Length);
                bs.WriteByte(49);
                byte[] temp = this.GetData(abyPrimaryColor, 0, len);
                bs.Write(temp, 0, temp.Length);

                if (null != abyCustomColor)
                {
                    bs.WriteByte(50);
                    byte[] temp2 = this.GetData(abyCustomColor, 0, len);
                    bs.Write(temp2, 0, temp2.Length);
                }
            }
            catch (Exception)
            {
                // Any failure while producing plane data returns null and leaves
                // m_abyPrintingCommand as it was.
                return null;
            }

            // The print command reuses this download's key bytes and scales, so it recalls exactly
            // the image just stored.
            prt[6] = (byte)(cmd+2) ;
            prt[7] = (byte)keycd1 ;
            prt[8] = (byte)keycd2 ;
            prt[9] = (byte)ax  ;
            prt[10] = (byte)ay ;
            m_abyPrintingCommand = new byte[11];
            Array.Copy(prt, 0, m_abyPrintingCommand, 0, 11);
            // When given, the sideways struct receives the printed size in dots. Width 48 at scale
            // 2 gives 96, and 100 rows at scale 3 give 300, which also becomes the line feed.
            if (null != sidewayPrintImageStruct)
            {
                sidewayPrintImageStruct.SetCommandType(commandStruct.GetCommandType());
                sidewayPrintImageStruct.SetDotWidth(width * ax);
                sidewayPrintImageStruct.SetDotHeight(len * ay);
                sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
            }

            return bs.ToArray();
        }

		//-----------------------------------------------------------------------//
		// 機　能　説　明　：　NVイメージ印刷コマンドを取得するメソッド	    //
		//-----------------------------------------------------------------------//
		// 説　　　　　明　：　イメージコマンド定数情報により、コマンドを取得	//
		//-----------------------------------------------------------------------//
		// 引　数　説　明　：　ImageCommandStruct imageCommandStruct		    //
		//					    イメージコマンド定数情報				    //
		//						【I:有効範囲(nullでない)】				    //
		//-----------------------------------------------------------------------//
		// 戻　り　値　説　明　：　NVイメージ印刷コマンド						//
		//-----------------------------------------------------------------------//
		public virtual byte[] GetPrintingCommand(ImageCommandStruct imageCommandStruct)
		{
				//GS, (, L, 6, 0, m=48, save, keyh, keyl, x, y			
			byte[] _abyPrintingCommand = new byte[]
			{0x1D, 0x28, 0x4C, 0x06, 0x00, 0x30, 0x00, 0x00, 0x00, 0x00, 0x00};
		
			//ハショナル個数
			int iWidthScale = imageCommandStruct.GetWidthScale();
			// バーティカル個数
			int iHeightScale = imageCommandStruct.GetHeightScale();
			// The argument must be non-null, since nothing here checks it. This overload leaves
			// m_abyPrintingCommand untouched and returns a new array on each call.
			int iCommandType = imageCommandStruct.GetCommandType();
			
			// It uses the same mapping and range checks as GetImageCommand, so for identical
			// settings both produce the same 11 bytes.
			switch(iCommandType)
			{
				case 290:
					iCommandType = 83;
					break;
				case 802:
					iCommandType = 67;
					break;
				default:
					 //OPOSで未サポート
					return null;
			}

			// 数値範囲エラーチェック．
			// ハッショナル個数が有効値を超えていた場合
			if( iWidthScale < 1 || iWidthScale > 16 ){
				return null;
			}
			// バーチカル個数が有効値を超えていた場合
			if( iHeightScale < 1 || iHeightScale > 16 ){
				return null;
			}
							
			// NVイメージKeyコード
			int iKeyCode = imageCommandStruct.GetKeyCode();
			int iKeyCode0 = iKeyCode / 95 + 32;
			int iKeyCode1 = iKeyCode % 95 + 32;
			
			_abyPrintingCommand[ 6] = (byte)( iCommandType + 2 );
			_abyPrintingCommand[ 7] = (byte)iKeyCode0;
			_abyPrintingCommand[ 8] = (byte)iKeyCode1;
			_abyPrintingCommand[ 9] = (byte)iWidthScale;
			_abyPrintingCommand[ 10] = (byte)iHeightScale;
			
			return _abyPrintingCommand;
		}

		//-----------------------------------------------------------------------//
		// 機　能　説　明　：　NVイメージ空き容量確認コマンドを取得するメソッド	//
		//-----------------------------------------------------------------------//
		// 説　　　　　明　：　指定コマンドタイプにより、コマンドを取得		//
		//-----------------------------------------------------------------------//
		// 引　数　説　明　：　int iCommandType							    //
		//					コマンドタイプ							    //
		//-----------------------------------------------------------------------//
		// 戻　り　値　説　明　：　NVイメージ空き容量確認コマンド				//
		//-----------------------------------------------------------------------//
		public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
		{
			byte[] _abyCheckFreeSizeCommand = null;
			// Each accepted command type gets its own fixed 7-byte query, differing only in the
			// last byte; any other type yields null.
			switch(iCommandType)
			{
				// GS, ( ,L , 2, 0, m=48, fn=52
				case 290:
					_abyCheckFreeSizeCommand = new byte[]
					{0x1d,0x28,0x4c,0x02,0x00,0x30,0x34};
					break;
				// GS, ( ,L , 2, 0, m=48, fn=51
				case 802:
					_abyCheckFreeSizeCommand = new byte[]
					{0x1d,0x28,0x4c,0x02,0x00,0x30,0x33};
					break;
				default:
					return null;
			}

			return _abyCheckFreeSizeCommand;
		}
	}
}
