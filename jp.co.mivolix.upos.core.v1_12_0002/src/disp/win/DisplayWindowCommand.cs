// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/win/DisplayWindowCommand.cs).
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	/// <summary>
	/// ディスプレイウィンドウデバイス用のコールコマンドを作成するクラスです。
	/// </summary>
	public class DisplayWindowCommand
	{
		// Constants its users name that were missing here (values: the literals other core versions use at the same places, else UPOS values).
		public const int WINDOW_ID_BASE = 0;

		/// <summary>
		/// ヘッダー(リバースONコマンド)。
		/// </summary>
		protected byte[] m_abyHeaderReverseDisplay = new byte[] { 0x1f, 0x72 };
		
		/// <summary>
		/// ヘッダー(文字列位置移動ESC/POSコマンド)。
		/// </summary>
		protected byte[] m_abyHeaderPositionMove = new byte[] { 0x1f, 0x24 };
		
		/// <summary>
		/// ヘッダー(グラフィック位置移動ESC/POSコマンド)。
		/// </summary>
		protected byte[] m_abyHeaderGraphicPositionMove = new byte[] { 0x1f, 0x28, 0x44, 0x04, 0x00, 0x06 };

		/// <summary>
		/// ヘッダー(ボールド文字)。
		/// </summary>
		protected byte[] m_abyHeaderBoldDisplay = new byte[] { 0x1f, 0x28, 0x47, 0x02, 0x00, 0x21 };

		/// <summary>
		/// ヘッダー(文字倍率拡大)。
		/// </summary>
		protected byte[] m_abyHeaderCharacterRate = new byte[] { 0x1f, 0x28, 0x47, 0x03, 0x00, 0x20 };

		/// <summary>
		/// ヘッダー(フォント)。
		/// </summary>
		protected byte[] m_abyHeaderFontChange = new byte[] { 0x1f, 0x28, 0x47, 0x02, 0x00, 0x40 };

		/// <summary>
		/// ヘッダー(コードセット)。
		/// </summary>
		protected byte[] m_abyHeaderCodeSet = new byte[] { 0x1b, 0x52 };

		/// <summary>
		/// ヘッダー(コードテーブル)。
		/// </summary>
		protected byte[] m_abyHeaderCodeTable = new byte[] { 0x1b, 0x74 };

		/// <summary>
		/// オーバーイメージモードON ESC/POSコマンド。
		/// </summary>
		protected byte[] m_abyOverWriteMode = new byte[] { 0x1f, 0x01 };

		/// <summary>
		/// ノーマルスクロール（自動スクロールOFF）ESC/POSコマンド。
		/// </summary>
		protected byte[] m_abyVerticalScrollMode = new byte[] { 0x1f, 0x02 };

		/// <summary>
		/// 上スクロールコマンド(LF)。
		/// </summary>
		protected byte[] m_abyScrollUp = new byte[] { 0x0a };

		/// <summary>
		/// 左方向移動コマンド(CR)。
		/// </summary>
		protected byte[] m_abyPositionMoveLeft = new byte[] { 0x0d };

		/// <summary>
		/// カーソルを最下行に移動するESC/POSコマンド(上スクロールコマンド対策)。
		/// </summary>
		protected byte[] m_abyPositionMoveBottom = new byte[] { 0x1f, 0x42 };

		/// <summary>
		/// ヘッダー(全消去コマンド)。
		/// </summary>
		protected byte[] m_abyAllClear = new byte[] { 0x0c };

		/// <summary>
		/// ヘッダー(テキストウィンドウ生成)。
		/// </summary>
		protected byte[] m_abyHeaderTextWindow = new byte[] { 0x1b, 0x57 };

		/// <summary>
		/// ヘッダー(グラフィックウィンドウ生成)。
		/// </summary>
		protected byte[] m_abyHeaderCreateGraphicWindow = new byte[] { 0x1f, 0x28, 0x44, 0x0d, 0x00, 0x01 };

		/// <summary>
		/// ヘッダー(グラフィックウィンドウ破棄)。
		/// </summary>
		protected byte[] m_abyHeaderDeleteGraphicWindow = new byte[] { 0x1f, 0x28, 0x44, 0x02, 0x00, 0x02 };

		/// <summary>
		/// ヘッダー(ラインスペース)。
		/// </summary>
		protected byte[] m_abyHeaderLineSpacing = new byte[] { 0x1f, 0x28, 0x48, 0x02, 0x00, 0x20 };

		/// <summary>
		/// ヘッダー(ウィンドウを指定する)。
		/// </summary>
		protected byte[] m_abyHeaderSelectWindow = new byte[] { 0x1f, 0x28, 0x44, 0x03, 0x00, 0x04 };

		/// <summary>
		/// ヘッダー(グラフィックデータ移動)。
		/// </summary>
		protected byte[] m_abyHeaderMoveGraphicData = new byte[] { 0x1f, 0x28, 0x48, 0x0d, 0x00, 0x21 };

		/// <summary>
		/// ヘッダー(漢字モードコマンド)。
		/// </summary>
		protected byte[] m_abyHeaderKanjiMode = new byte[] { 0x1f, 0x28, 0x47, 0x02, 0x00, 0x60 };

		/// <summary>
		/// ヘッダー(漢字系統コマンド)。
		/// </summary>
		protected byte[] m_abyHeaderKanjiSystem = new byte[] { 0x1f, 0x28, 0x47, 0x02, 0x00, 0x61 };

		/// <summary>
		/// ブリンクアトリビュートのコマンドを返します。
		/// </summary>
		/// <param name="bBlinkAttribute">
		/// ブリンクアトリビュート
		/// true　：ブリンク
		/// false：解除
		/// 指定可能な値：true/false
		/// </param>
		/// <returns>ブリンクアトリビュートのコマンド(空の配列)</returns>
		public virtual byte[] GetBlinkAttributeCommand( bool bBlinkAttribute )
		{
			// Blink has no device command here, so an empty array is returned and callers must
			// tolerate sending nothing.
			return new byte[0];
		}

		/// <summary>
		/// 反転アトリビュートのコマンドを返します。
		/// </summary>
		/// <param name="bReverseAttribute">
		/// 反転アトリビュート
		/// true　：反転
		/// false：解除
		/// 指定可能な値：true/false
		/// </param>
		/// <returns>反転アトリビュート</returns>
		public virtual byte[] GetReverseAttributeCommand( bool bReverseAttribute )
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderReverseDisplay );

			if ( bReverseAttribute ) {
				// The trailing byte is the on/off flag: 0x01 turns reverse on, 0x00 turns it off.
				objCommand.Append( 0x01 );
			} else {
				objCommand.Append( 0x00 );
			}

			return objCommand.GetBytes();
		}

		/// <summary>
		/// ボールドアトリビュートのコマンドを返します。
		/// </summary>
		/// <param name="bBoldAttribute">
		/// ボールドアトリビュート
		/// true　：ボールド
		/// false：解除
		/// 指定可能な値：true/false
		/// </param>
		/// <returns>ボールドアトリビュートのコマンド</returns>
		public virtual byte[] GetBoldAttributeCommand( bool bBoldAttribute )
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderBoldDisplay );
			if( bBoldAttribute ) {
				// The trailing byte is the on/off flag: 0x01 turns bold on, 0x00 turns it off.
				objCommand.Append( 0x01 );
			} else {
				objCommand.Append( 0x00 );
			}
			return objCommand.GetBytes();
		}

		/// <summary>
		/// キャラクタレートのコマンドを返します。
		/// </summary>
		/// <param name="iHolizontal">
		/// 横倍率
		/// 指定可能な値：0～3
		/// </param>
		/// <param name="iVertical">
		/// 縦倍率
		/// 指定可能な値：0～3
		/// </param>
		/// <returns>キャラクタレートのコマンド</returns>
		public virtual byte[] GetCharacterRateCommand( int iHolizontal, int iVertical )
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderCharacterRate );
			// Horizontal rate goes before vertical; swapping the two appends would stretch the
			// wrong axis.
			objCommand.Append( iHolizontal );
			objCommand.Append( iVertical );
			return objCommand.GetBytes();
		}

		/// <summary>
		/// フォント切換のコマンドを返します。
		/// </summary>
		/// <param name="iFontType">
		/// フォントタイプ
		/// 指定可能な値：1または2
		/// </param>
		/// <returns>フォント切換のコマンド</returns>
		public virtual byte[] GetChangeFontCommand( int iFontType )
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderFontChange );
			
			// Font 1 maps to 0x00 and font 2 to 0x01; any other value falls back to font 1 rather
			// than failing.
			switch( iFontType ) {
				case 1:
					objCommand.Append( 0x00 );
					break;
				case 2:
					objCommand.Append( 0x01 );
					break;
				default:
					objCommand.Append( 0x00 );
					break;
			}

			return objCommand.GetBytes();
		}
		
		/// <summary>
		/// 指定した位置へカーソルを移動するコマンドを作成します。
		/// </summary>
		/// <param name="iRowPosition">
		/// 行位置
		/// 範囲：0-65535
		/// </param>
		/// <param name="iColumnPosition">
		/// 列位置
		/// 範囲：0-65535
		/// </param>
		/// <returns>指定した位置へカーソルを移動するコマンド</returns>
		public virtual byte[] GetPositionCommand( int iRowPosition, int iColumnPosition )
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderPositionMove );
			// The device counts positions from 1, so zero-based input is shifted by one, and the
			// column is sent before the row. Row 0, column 4 becomes the bytes 5, 1.
			objCommand.Append( iColumnPosition + 1 );
			objCommand.Append( iRowPosition + 1 );
			return objCommand.GetBytes();
		}
		
		/// <summary>
		/// 指定した位置へカーソルを移動するコマンドを作成します。
		/// </summary>
		/// <param name="iRowPosition">
		/// 行位置
		/// 範囲：0-65535<br/>
		/// 変更無しの場合：-1
		/// </param>
		/// <param name="iColumnPosition">
		/// 列位置
		/// 範囲：0-65535<br/>
		/// 変更無しの場合：-1
		/// </param>
		/// <returns>指定した位置へカーソルを移動するコマンド</returns>
		/// <summary>
		/// Moves the cursor back to the base (first) character position of the window.
		/// </summary>
		public virtual byte[] GetBasePositionCommand()
		{
			return GetPositionCommand( 0, 0 );
		}

		public virtual byte[] GetGraphicPositionCommand( int iRowPosition, int iColumnPosition )
		{
			// Starts empty so that a -1 ("no change") on both axes yields an empty command.
			ByteArray objCommand = new ByteArray( new byte[0] );
			if ( iColumnPosition != -1 ) {
				// Each axis is a separate full command with its own header: selector 0x30 for the
				// column, 0x31 for the row.
				objCommand.Append( m_abyHeaderGraphicPositionMove );
				objCommand.Append( 0x30 );
				// Values are sent as 16-bit little-endian, low byte first. Column 300 becomes
				// 0x2C, 0x01.
				objCommand.Append( iColumnPosition & 0x00ff );
				objCommand.Append( ( iColumnPosition >> 8 ) & 0x00ff );
			}
			if ( iRowPosition != -1 ) {
				objCommand.Append( m_abyHeaderGraphicPositionMove );
				objCommand.Append( 0x31 );
				objCommand.Append( iRowPosition  & 0x00ff );
				objCommand.Append( ( iRowPosition >> 8 ) & 0x00ff );
			}

			return objCommand.GetBytes();
		}

		/// <summary>
		/// 指定量だけカーソルを移動するコマンドを作成します。
		/// </summary>
		/// <param name="iMoveHeight">
		/// 縦移動数
		/// 範囲：-32760～32760
		/// </param>
		/// <param name="iMoveWidth">
		/// 横移動数
		/// 範囲：-32760～32760
		/// </param>
		/// <returns>指定量だけカーソルを移動するコマンド</returns>
		public virtual byte[] GetGraphicPositionMoveCommand( int iMoveHeight, int iMoveWidth )
		{
			ByteArray objCommand = new ByteArray( new byte[0] );

			// A zero move is omitted, so a zero move on both axes returns an empty command.
			if ( iMoveWidth != 0 ) {
				objCommand.Append( m_abyHeaderGraphicPositionMove );
				// Selector 0x32 is the horizontal relative move and 0x33 the vertical one.
				objCommand.Append( 0x32 );
				// Negative moves are sent as 16-bit two's complement through the mask and shift. A
				// move of -2 becomes 0xFE, 0xFF.
				objCommand.Append( iMoveWidth  & 0x00ff );
				objCommand.Append( ( iMoveWidth >> 8 ) & 0x00ff );
			}
			if ( iMoveHeight != 0 ) {
				objCommand.Append( m_abyHeaderGraphicPositionMove );
				objCommand.Append( 0x33 );
				objCommand.Append( iMoveHeight  & 0x00ff );
				objCommand.Append( ( iMoveHeight >> 8 ) & 0x00ff );
			}

			return objCommand.GetBytes();
		}

		/// <summary>
		/// 全削除(clear screen)コマンド。<br/>
		/// </summary>
		/// <returns>全削除(clear screen)コマンド</returns>
		public virtual byte[] GetAllClearCommand()
		{
			// The shared field array itself is returned, so a caller that modifies it changes
			// every later clear command.
			return m_abyAllClear;
		}

        /// <summary>
        /// コードセットのコマンドを返します。
        /// </summary>
        /// <param name="iCharacterSet">キャラクタセット</param>
        /// <param name="bSupportMultibyteCommand">多バイト文字対応コマンドをサポートしているかを示すフラグ</param>
        /// <returns>コードセットのコマンド</returns>
        public virtual byte[] GetCharacterSetCommand(int iCharacterSet, bool bSupportMultibyteCommand)
        {
            // The public entry never selects the Euro variant; only subclasses can pass true
            // through the protected method.
            return this.CreateCharacterSetCommand(iCharacterSet, bSupportMultibyteCommand, false);
        }

		/// <summary>
		/// コードセットのコマンドを返します。
		/// </summary>
		/// <param name="iCharacterSet">キャラクタセット</param>
		/// <param name="bSupportMultibyteCommand">多バイト文字対応コマンドをサポートしているかを示すフラグ</param>
        /// <param name="bEuroCharacter">Europeキャラクタを使用するかを示すフラグ</param>
		/// <returns>コードテーブルのコマンド</returns>
		protected virtual byte[] CreateCharacterSetCommand(int iCharacterSet, bool bSupportMultibyteCommand, bool bEuroCharacter)
		{
			ByteArray objCommand = new ByteArray(new byte[0]);

            // When multibyte commands are supported, kanji mode and kanji system are reset to 0x30
            // first. Each code page can then opt back in below without an earlier setting leaking
            // through.
            if (bSupportMultibyteCommand == true)
            {
                objCommand.Append(this.m_abyHeaderKanjiMode);
                objCommand.Append(0x30);
                objCommand.Append(this.m_abyHeaderKanjiSystem);
                objCommand.Append(0x30);
            }
            // Each supported code page maps to a code table byte plus a code set byte. An unlisted
            // page adds nothing, so the result may hold only the kanji reset or be empty.
            switch (iCharacterSet) {
                case 254:
                    objCommand.Append(this.CreateCodeTableCommand(0xfe));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    break;
                case 255:
                    objCommand.Append(this.CreateCodeTableCommand(0xff));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    break;
                case 437:
                    objCommand.Append(this.CreateCodeTableCommand(0x00));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    break;
                case 850:
                    objCommand.Append(this.CreateCodeTableCommand(0x02));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
					break;
				case 852:
                    objCommand.Append(this.CreateCodeTableCommand(0x12));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    break;
                case 858:
                    objCommand.Append(this.CreateCodeTableCommand(0x13));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    break;
                case 860:
                    objCommand.Append(this.CreateCodeTableCommand(0x03));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    break;
                case 863:
                    objCommand.Append(this.CreateCodeTableCommand(0x04));
                    // Code page 863 takes code set 0x01 only when the Euro character is requested,
                    // and 0x00 otherwise.
                    if (bEuroCharacter == true)
                    {
                    	objCommand.Append(this.CreateCodeSetCommand(0x01));
                    }
                    else
                    {
                    	objCommand.Append(this.CreateCodeSetCommand(0x00));
                    }
                    break;
                case 865:
                    objCommand.Append(this.CreateCodeTableCommand(0x05));
                    // Code page 865 takes code set 0x09 only when the Euro character is requested,
                    // and 0x00 otherwise.
                    if (bEuroCharacter == true)
                    {
                    	objCommand.Append(this.CreateCodeSetCommand(0x09));
                    }
                    else
                    {
                    	objCommand.Append(this.CreateCodeSetCommand(0x00));
                    }
                    break;
                case 866:
                    objCommand.Append(this.CreateCodeTableCommand(0x11));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    break;
                case 932: ///< Win～日本
                    objCommand.Append(this.CreateCodeTableCommand(0x01));
                    // Code page 932 alone sets kanji system to 0x31, and does so only when
                    // multibyte commands are supported.
                    objCommand.Append(this.CreateCodeSetCommand(0x08));
                    if (bSupportMultibyteCommand == true)
                    {
                        objCommand.Append(this.m_abyHeaderKanjiSystem);
                        objCommand.Append(0x31);
                    }
                    break;
                case 936: ///< Win～中国語簡体
                    objCommand.Append(this.CreateCodeTableCommand(0x00));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    if (bSupportMultibyteCommand == true)
                    {
                        // The Chinese and Korean pages turn kanji mode on with 0x31 instead of
                        // changing the kanji system.
                        objCommand.Append(this.m_abyHeaderKanjiMode);
                        objCommand.Append(0x31);
                    }
                    break;
                case 949: ///< Win～韓国語
                    objCommand.Append(this.CreateCodeTableCommand(0x00));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    if (bSupportMultibyteCommand == true)
                    {
                        objCommand.Append(this.m_abyHeaderKanjiMode);
                        objCommand.Append(0x31);
                    }
                    break;
                case 950: ///< Win～中国語繁体
                    objCommand.Append(this.CreateCodeTableCommand(0x00));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    if (bSupportMultibyteCommand == true)
                    {
                        objCommand.Append(this.m_abyHeaderKanjiMode);
                        objCommand.Append(0x31);
                    }
                    break;
                case 999:
                    objCommand.Append(this.CreateCodeTableCommand(0x10));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    break;
                case 1252:
                    objCommand.Append(this.CreateCodeTableCommand(0x10));
                    objCommand.Append(this.CreateCodeSetCommand(0x00));
                    break;
                default:
                    break;
            }
			return objCommand.GetBytes();
		}

		/// <summary>
		/// コードテーブルのコマンドを返します。
		/// </summary>
		/// <param name="iCodeTable">コードテーブル</param>
		/// <returns>コードテーブルのコマンド</returns>
		protected virtual byte[] CreateCodeTableCommand( int iCodeTable )
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderCodeTable );
			// Only the low 8 bits of the table number are sent.
			objCommand.Append( (byte)iCodeTable );
			return objCommand.GetBytes();
		}

		/// <summary>
		/// コードセットのコマンドを返します。
		/// </summary>
		/// <param name="iCodeSet">コードセット</param>
		/// <returns>コードセットのコマンド</returns>
		protected virtual byte[] CreateCodeSetCommand( int iCodeSet )
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderCodeSet );
			// Only the low 8 bits of the code set are sent.
			objCommand.Append( (byte)iCodeSet );
			return objCommand.GetBytes();
		}

		/// <summary>
		/// 上スクロールコマンドを作成します。
		/// </summary>
		/// <param name="bInitialize">ウィンドウの初期化を行うかどうか</param>
		/// <returns>上スクロールコマンド</returns>
		public virtual byte[] GetScrollUpCommand( bool bInitialize )
		{
			ByteArray objCommand = new ByteArray( new byte[0] );

			//最下行へ移動
			if( bInitialize ) {
				//ウィンドウを初期化する
				objCommand.Append( m_abyPositionMoveBottom );
				// On initialize the cursor moves to the bottom line and vertical scroll mode is
				// set. The line feed that follows then scrolls the window rather than just moving
				// down a row.
				objCommand.Append( m_abyVerticalScrollMode );
			}
			objCommand.Append( m_abyScrollUp );
			// The carriage return after the line feed leaves the cursor at the left edge of the
			// new bottom line.
			objCommand.Append( m_abyPositionMoveLeft );

			return objCommand.GetBytes();
		}

		/// <summary>
		/// オーバーイメージモードコマンドを作成します。
		/// </summary>
		/// <returns>オーバーイメージモードコマンド</returns>
		public virtual byte[] GetOverWriteModeCommand()
		{
			// The shared field array itself is returned, so a caller must not modify it.
			return m_abyOverWriteMode;
		}

		/// <summary>
		/// 垂直スクロールモードコマンドを作成します。
		/// </summary>
		/// <returns>垂直スクロールモードコマンド</returns>
		public virtual byte[] GetVerticalScrollModeCommand()
		{
			return m_abyVerticalScrollMode;
		}


		/// <summary>
		/// テキストウィンドウ生成コマンドを返します。
		/// </summary>
		/// <param name="objCapWindowStruct">ウィンドウ構造体</param>
		/// <returns>テキストウィンドウ生成コマンド</returns>
		public virtual byte[] GetCreateTextWindowCommand(CapWindowStruct objCapWindowStruct)
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderTextWindow );

			// The two 0x01 bytes select window 1 and the define operation; the delete command
			// sends 0x00 instead.
			objCommand.Append( 0x01 );
			objCommand.Append( 0x01 );
			// Start is 1-based and end is inclusive. Start column 0 with 20 viewport columns gives
			// start 1 and end 20.
			objCommand.Append( objCapWindowStruct.GetStartColumn() + 1 );
			objCommand.Append( objCapWindowStruct.GetStartRow() + 1 );
			objCommand.Append( objCapWindowStruct.GetStartColumn() + objCapWindowStruct.GetViewportColumns() );
			objCommand.Append( objCapWindowStruct.GetStartRow() + objCapWindowStruct.GetViewportRows() );

			return objCommand.GetBytes();
		}
		
		/// <summary>
		/// グラフィックウィンドウ生成コマンドを返します。
		/// </summary>
		/// <param name="objCapWindowStruct">ウィンドウ構造体</param>
		/// <returns>グラフィックウィンドウ生成コマンド</returns>
		public virtual byte[] GetCreateGraphicWindowCommand( CapWindowStruct objCapWindowStruct )
		{
			// The default mode is 0x41, which draws a frame; transparency comes from the window
			// struct.
			return GetCreateGraphicWindowCommand( objCapWindowStruct, 0x41, objCapWindowStruct.GetTransparent());
		}

		/// <summary>
		/// グラフィックウィンドウ生成コマンドを返します。
		/// </summary>
		/// <param name="objCapWindowStruct">ウィンドウ構造体</param>
		/// <param name="iWindowMode">フレーム描写（枠の描写）["0x41"]、フレーム（枠）を描かない [“0x61”]</param>
		/// <param name="bTransparentMode">トランスパーレントモード(True：透過、False：不透過)</param>
		/// <returns>グラフィックウィンドウ生成コマンド</returns>
		public virtual byte[] GetCreateGraphicWindowCommand(CapWindowStruct objCapWindowStruct,int iWindowMode,bool bTransparentMode )
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderCreateGraphicWindow );
			objCommand.Append( objCapWindowStruct.GetWindowNumber() );
			objCommand.Append( iWindowMode );
			// Transparent maps to 0x00 and opaque to 0x01, the inverse of the bool.
			if ( bTransparentMode ) {
				objCommand.Append( 0x00 );
			} else {
				objCommand.Append( 0x01);
			}

			objCommand.Append( 0x02 );

			// Unlike the text window, graphic coordinates stay 0-based and are sent as 16-bit
			// little-endian, followed by width and height rather than end positions.
			objCommand.Append( objCapWindowStruct.GetStartColumn() & 0x00ff );
			objCommand.Append( (objCapWindowStruct.GetStartColumn() >> 8 ) & 0x00ff );

			objCommand.Append( objCapWindowStruct.GetStartRow() & 0x00ff );
			objCommand.Append( (objCapWindowStruct.GetStartRow() >> 8 ) & 0x00ff );

			int iWindowWidth = objCapWindowStruct.GetViewportColumns();
			objCommand.Append( iWindowWidth  & 0x00ff );
			objCommand.Append( ( iWindowWidth >> 8 ) & 0x00ff );
			int iWindowHeight = objCapWindowStruct.GetViewportRows();
			objCommand.Append( iWindowHeight  & 0x00ff );
			objCommand.Append( ( iWindowHeight >> 8 ) & 0x00ff );

			return objCommand.GetBytes();
		}

		/// <summary>
		/// テキストウィンドウ破棄コマンドを返します。
		/// </summary>
		/// <param name="objCapWindowStruct">ウィンドウ構造体</param>
		/// <returns>テキストウィンドウ破棄コマンド</returns>
		public virtual byte[] GetDeleteTextWindowCommand(CapWindowStruct objCapWindowStruct)
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderTextWindow );

			// Window 1 with a 0x00 operation undefines it; the struct argument is not used.
			objCommand.Append( 0x01 );
			objCommand.Append( 0x00 );

			return objCommand.GetBytes();
		}

		/// <summary>
		/// グラフィックウィンドウ破棄コマンドを返します。
		/// </summary>
		/// <param name="objCapWindowStruct">ウィンドウ構造体</param>
		/// <returns>グラフィックウィンドウ破棄コマンド</returns>
		public virtual byte[] GetDeleteGraphicWindowCommand(CapWindowStruct objCapWindowStruct)
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderDeleteGraphicWindow );

			objCommand.Append( objCapWindowStruct.GetWindowNumber() );

			return objCommand.GetBytes();
		}

		/// <summary>
		/// ラインスペースのコマンドを返します。
		/// </summary>
		/// <param name="iLineSpacing">行間値</param>
		/// <returns>ラインスペースのコマンド</returns>
		public virtual byte[] GetLineSpacingCommand( int iLineSpacing )
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderLineSpacing );
			// The line spacing value is appended as one byte with no range check.
			objCommand.Append( iLineSpacing );
			return objCommand.GetBytes();
		}

		/// <summary>
		/// グラフィックウィンドウエリアを移動コマンドを返します。
		/// </summary>
		/// <param name="iBaseRow">対象行(0ﾍﾞｰｽ)</param>
		/// <param name="iBaseColumn">対象列(0ﾍﾞｰｽ)</param>
		/// <param name="iMoveToRow">移動先行(0ﾍﾞｰｽ)</param>
		/// <param name="iMoveToColumn">移動先列(0ﾍﾞｰｽ)</param>
		/// <param name="iMoveHeight">移動行数</param>
		/// <param name="iMoveWidth">移動列数</param>
		/// <returns>グラフィックウィンドウエリアを移動コマンド</returns>
		public virtual byte[] GetMoveGraphicDataCommand(int iBaseRow, int iBaseColumn,int iMoveToRow,int iMoveToColumn,int iMoveHeight,int iMoveWidth)
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderMoveGraphicData );

			// Field order is source column, source row, width, height, then destination column and
			// row. It differs from the parameter order, so this sequence must not be rearranged to
			// match the signature.
			objCommand.Append( iBaseColumn  & 0x00ff );
			objCommand.Append( (iBaseColumn >> 8 ) & 0x00ff );
			objCommand.Append( iBaseRow  & 0x00ff );
			objCommand.Append( (iBaseRow >> 8 ) & 0x00ff );
			objCommand.Append( iMoveWidth  & 0x00ff );
			objCommand.Append( (iMoveWidth >> 8 ) & 0x00ff );
			objCommand.Append( iMoveHeight  & 0x00ff );
			objCommand.Append( (iMoveHeight >> 8 ) & 0x00ff );
			objCommand.Append( iMoveToColumn  & 0x00ff );
			objCommand.Append( (iMoveToColumn >> 8 ) & 0x00ff );
			objCommand.Append( iMoveToRow  & 0x00ff );
			objCommand.Append( (iMoveToRow >> 8 ) & 0x00ff );

			return objCommand.GetBytes();
		}

		// *********************************************************************
		// *						漢字文字コマンド							   *
		// ********************************************************************

		/// <summary>
		/// 漢字モードのコマンドを返します。
		/// </summary>
		/// <param name="iCharset">キャラクタセット</param>
		/// <returns>漢字モードのコマンド</returns>
		public virtual byte[] GetKanjiModeCommand(int iCharset)
		{
			ByteArray objCommand = new ByteArray( m_abyHeaderKanjiMode );
			// The Chinese and Korean pages enable kanji mode directly. Code page 932 instead turns
			// kanji mode off and sets kanji system to 0x31.
			switch( iCharset ) {
				case 936: ///< Win～中国語簡体
					objCommand.Append( 0x31 );
					return objCommand.GetBytes();
				case 949: ///< Win～韓国語
					objCommand.Append( 0x31 );
					return objCommand.GetBytes();
				case 950: ///< Win～中国語繁体
					objCommand.Append( 0x31 );
					return objCommand.GetBytes();
			}
			if ( iCharset == 932 ) {
				objCommand.Append( 0x30 );
				objCommand.Append( m_abyHeaderKanjiSystem );
				objCommand.Append( 0x31 );
			}
			// Any other character set returns only the header with no argument byte.
			return objCommand.GetBytes();
		}

	}
}
