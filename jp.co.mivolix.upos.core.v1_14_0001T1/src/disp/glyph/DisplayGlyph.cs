// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/disp/glyph/DisplayGlyph.cs).
using System;
using System.IO;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.glyph
{
	/// <summary>
	/// ディスプレイウィンドウデバイスの文字を取り扱うためのクラスです。
	/// </summary>
	public class DisplayGlyph
	{

		/// <summary>
		/// 文字を保持します。
		/// </summary>
		protected GlyphRegistryInfo m_objGlyphRegistry = null;

		/// <summary>
		/// コードを保持します。
		/// </summary>
		protected int m_iCode = 0;

		/// <summary>
		/// ドットデータを保持します。
		/// </summary>
		protected byte[] m_abyData = null;

		/// <summary>
		/// 文字幅(ドット数を指定)を保持します。
		/// </summary>
		protected int m_iWidth = 0;

		/// <summary>
		/// 文字高さ(ドット数を指定)を保持します。
		/// </summary>
		protected int m_iHeight = 0;

		/// <summary>
		/// <see cref="DisplayGlyph"/>クラスの新しいインスタンスを初期化します。
		/// </summary>
		public DisplayGlyph()
		{
		}

		/// <summary>
		/// <see cref="DisplayGlyph"/>クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="iWidth">文字幅(ドット数を指定)</param>
		/// <param name="iHeight">文字高さ(ドット数を指定)</param>
		/// <param name="iMaxCode">最大の文字数</param>
		/// <returns>なし</returns>
		public virtual void InitializeInstance(int iWidth, int iHeight, int iMaxCode)
		{
			// All state changes run under a lock on this instance, so the dimensions and registry
			// are swapped as a unit.
			lock(this)
			{
				m_iWidth = iWidth;
				m_iHeight = iHeight;

				m_objGlyphRegistry = new GlyphRegistryInfo();
				// Reinitializing replaces the registry and does not call DeleteInstance on the
				// previous one.
				m_objGlyphRegistry.InitializeInstance(iMaxCode);
			}
		}

		/// <summary>
		/// <see cref="DisplayGlyph"/>クラスのインスタンスを削除します。
		/// </summary>
		/// <returns>なし</returns>
		public virtual void DeleteInstance()
		{
			lock(this)
			{
				// Safe to call twice; after this, the other operations throw code 1 until
				// reinitialized.
				if( m_objGlyphRegistry != null ) {
					m_objGlyphRegistry.DeleteInstance();
					m_objGlyphRegistry = null;
				}
			}
		}
		
		/// <summary>
		/// 文字の高さを取得します。
		/// </summary>
		/// <returns>文字の高さ</returns>
		public virtual int GetGlyphHeight()
		{
			return m_iHeight;
		}
		
		/// <summary>
		/// 文字の幅を取得します。
		/// </summary>
		/// <returns>文字の幅</returns>
		public virtual int GetGlyphWidth()
		{
			return m_iWidth;
		}
		
		/// <summary>
		/// 現在保持する文字Dataのコマンド配列を取得します。
		/// </summary>
		/// <returns>文字Dataのコマンド配列<br/>
		/// 未登録の場合は、空の配列</returns>
		/// <exception cref="DisplayGlyphException"></exception>
		public virtual byte[] GetAllGlyphDataCommand()
		{
			byte[] abyRet = null;

			lock(this) {
				// Throws if not initialized. Returns an empty array when nothing is registered.
				CheckInitialized();
				abyRet = CreateGlyphCommand();
			}

			return abyRet;
		}

		/// <summary>
		/// 指定された文字を登録し<see cref="byte"/>型の配列形式でコマンドデータを作成します。
		/// </summary>
		/// <param name="iCode">登録したい文字のコード</param>
		/// <param name="abyGlyph">文字のドットデータ</param>
		/// <returns>文字データのコマンド配列</returns>
		/// <exception cref="IllegalParameterException"></exception>
		/// <exception cref="DisplayGlyphException"></exception>
		public virtual byte[] GetGlyphCommand(int iCode, byte[] abyGlyph)
		{
			byte[] abyRet = null;
			
			lock(this) {
				CheckInitialized();
				if ( abyGlyph == null ) {
					throw new IllegalParameterException( 1004, "abyGlyph" );
				}
				CheckMaxGlyphCount( iCode );
				
				int iByteWidth = 0;
				int iBytes = 0;
				// Input rows are padded to whole bytes. A glyph 12 wide by 24 high must be exactly
				// 2 × 24 = 48 bytes.
				iByteWidth = (m_iWidth + 7) / 8;
				iBytes = m_iHeight * iByteWidth;
				if ( iBytes != abyGlyph.Length ) {
					throw new IllegalParameterException( 1004, "abyGlyph" );
				}
				byte[] abyData = ConvertGlyphData( abyGlyph, m_iWidth, m_iHeight );
				byte[] abyCommand = CreateGlyphCommand( iCode, abyData );
				
				// The glyph is only held as pending here. SaveGlyphData commits it to the registry
				// and ClearGlyphData discards it.
				m_iCode = iCode;
				m_abyData = abyData;

				abyRet = abyCommand;
			}

			return abyRet;
		}
		
		/// <summary>
		/// 文字データを登録します。
		/// </summary>
		public virtual void SaveGlyphData()
		{
			lock(this) {
				// Nothing is pending, for example after ClearGlyphData, so there is nothing to
				// save.
				if ( m_abyData == null ) {
					return;
				}
				try {
					// A registry failure is ignored and the pending glyph is dropped anyway.
					m_objGlyphRegistry.Add( m_iCode, m_abyData );
				} catch( DisplayGlyphException ) {
					//エラーを無視
				}
				ClearGlyphData();
			}
		}

		/// <summary>
		/// 文字データを消去します。
		/// </summary>
		public virtual void ClearGlyphData()
		{
			lock(this) {
				m_iCode = 0;
				m_abyData = null;
			}
		}

		/// <summary>
		/// 処理前判定
		/// </summary>
		/// <returns>なし</returns>
		/// <exception cref="DisplayGlyphException"></exception>
		protected virtual void CheckInitialized()
		{
			if ( m_objGlyphRegistry == null ) {
				throw new DisplayGlyphException( 1, "The instance is not initialized." );
			}
		}

		/// <summary>
		/// 文字データを縦方向のドット並びのデータに変換します。
		/// </summary>
		/// <param name="abyGlyph">文字のドットデータ</param>
		/// <param name="iWidth">文字幅</param>
		/// <param name="iHeight">文字高さ</param>
		/// <returns>変換後の文字データ(先頭は文字幅)</returns>
		protected virtual byte[] ConvertGlyphData(byte[] abyGlyph, int iWidth, int iHeight)
		{
			// Converts row-major data to column-major: each column becomes ceil(height/8) bytes
			// with the top dot in the high bit, and a leading width byte. 12×24 gives 1 + 12×3 =
			// 37 bytes.
			int iOrgByteWidth = ( iWidth + 7 ) / 8;
			int iOrgByteHeight = ( iHeight + 7 ) / 8;
			byte[] abyByteFormat = new byte[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
			byte[] abyRate = new byte[iWidth * iOrgByteHeight + 1];
			
			Array.Clear( abyRate, 0, abyRate.Length );
			
			abyRate[0] = (byte)(iWidth & 0x00ff);

			int iByteStartWidth = 0;
			// Partial bytes are read as right-aligned, so padding bits are skipped at the start of
			// each row and column.
			if ( ( iWidth % 8 ) != 0 ) {
				iByteStartWidth = 8 - ( iWidth % 8 );
			}
			int iByteStartHeight = 0;
			if ( ( iHeight % 8 ) != 0 ) {
				iByteStartHeight = 8 - ( iHeight % 8 );
			}
			int iOrigin = 0;
			int iCopyto = 0;
			int iDpiWidth = 0;
			int iDpiHeight = 0;

			for (int i = 0; i < iHeight; i++) {
				iOrigin = i * iOrgByteWidth;
				for (int j = 0; j < iWidth; j++) {
					iDpiWidth = ( j + iByteStartWidth );
					if ( ( abyGlyph[iOrigin + (iDpiWidth / 8)] & abyByteFormat[iDpiWidth & 0x7] ) != 0 ) {
						iCopyto = j * iOrgByteHeight;
						iDpiHeight = ( i + iByteStartHeight );
						// The +1 skips the leading width byte.
						abyRate[iCopyto + (iDpiHeight / 8) + 1] |= abyByteFormat[iDpiHeight & 0x7];
					}
				}
			}

			return abyRate;
		}

		/// <summary>
		/// 新たな文字の登録が可能かチェックします。
		/// </summary>
		/// <param name="iCode">登録したい文字のコード</param>
		/// <returns>なし</returns>
		/// <exception cref="DisplayGlyphException"></exception>
		protected virtual void CheckMaxGlyphCount(int iCode)
		{
			// Throws code 2 when the registry will not accept this code.
			if ( !m_objGlyphRegistry.CheckRegistrationCode( iCode ) ) {
				throw new DisplayGlyphException( 2, "Cannot register Glyphs any more." );
			}
		}

		/// <summary>
		/// 文字登録のコマンドを作成します。
		/// </summary>
		/// <param name="iCode">登録したい文字のコード</param>
		/// <param name="abyData">文字のドットデータ</param>
		/// <returns>文字登録のコマンドを<see cref="byte"/>型の配列で返します。</returns>
		protected virtual byte[] CreateGlyphCommand(int iCode, byte[] abyData)
		{
			// The command header carries the height in bytes, not dots.
			int iByteHeight = ( m_iHeight + 7 ) / 8;
			return CreateCommandBytes( iCode, iCode, iByteHeight, abyData );
		}

		/// <summary>
		/// 現在保持する文字Dataのコマンドを作成します。
		/// </summary>
		/// <returns>文字Dataのコマンド配列<br/>
		/// 未登録の場合は、空の配列</returns>
		protected virtual byte[] CreateGlyphCommand()
		{
			int[] aiCode = m_objGlyphRegistry.GetAllRegistryCode();
			int iGlyphCount = aiCode.Length;
			if ( iGlyphCount == 0 ) {
				return new byte[0];
			}

			MemoryStream msCommand = new MemoryStream();
			MemoryStream msTemp = new MemoryStream();

			int StartCode = -1;
			int iByteHeight = ( m_iHeight + 7 ) / 8;
			byte[] abyCommand = null;
			byte[] abyTemp = null;
			bool bWriteFlag = true;
			for (int i = 0 ; i < iGlyphCount ; i ++) {
				try {
					// A code whose data cannot be read is skipped and breaks no range by itself.
					abyTemp = m_objGlyphRegistry.GetGlyphData( aiCode[i] );
				} catch( IllegalParameterException ) {
					//無視する
					continue;
				}
				if ( StartCode == -1 ) {
					StartCode = aiCode[i];
				}
				try {
					msTemp.Write( abyTemp, 0, abyTemp.Length );
				} catch( IOException ) {
				}

				bWriteFlag = true;
				if ( ( i + 1 ) < iGlyphCount ) {
					// Consecutive codes are merged into one command with a start and end range; a
					// gap in the codes starts a new command.
					bWriteFlag = ( aiCode[i] + 1 ) != aiCode[i + 1];
				}
				if ( bWriteFlag ) {
					try {
						abyCommand = CreateCommandBytes( StartCode, aiCode[i], iByteHeight, msTemp.ToArray() );
						msCommand.Write( abyCommand, 0, abyCommand.Length );
					} catch( IOException ) {
					}
					abyCommand = null;
					msTemp = new MemoryStream();
					StartCode = -1;
				}
			}

			abyCommand = msCommand.ToArray();

			try {
				msCommand.Close();
				msTemp.Close();
			} catch (IOException) {
				//無視する
			}
			msCommand = null;
			msTemp = null;

			return abyCommand;
		}

		/// <summary>
		/// 文字登録用のコマンドを作成します。
		/// </summary>
		/// <param name="iStartCode">登録を始める文字</param>
		/// <param name="iEndCode">登録を終わる文字</param>
		/// <param name="iByteHeight">文字高さ</param>
		/// <param name="abyData">文字のドットデータ</param>
		/// <returns>文字登録のコマンドを<see cref="byte"/>型の配列で返します。</returns>
		protected virtual byte[] CreateCommandBytes(int iStartCode, int iEndCode, int iByteHeight, byte[] abyData)
		{
			MemoryStream msCommand = new MemoryStream();
			byte[] abyHeader = null;
			
			abyHeader = CreateCommandHeader( iStartCode, iEndCode, iByteHeight );
			try {
				msCommand.Write( abyHeader, 0, abyHeader.Length );
				msCommand.Write( abyData, 0, abyData.Length );
				abyHeader = msCommand.ToArray();
				msCommand.Close();
				msCommand = null;
			} catch (IOException) {
				// On a write failure the whole command becomes empty rather than partial.
				abyHeader = new byte[0];
			}

			return abyHeader;
		}
		
		/// <summary>
		/// 文字登録用のコマンドヘッダーを作成します。
		/// </summary>
		/// <param name="iStartCode">登録を始める文字</param>
		/// <param name="iEndCode">登録を終わる文字</param>
		/// <param name="iByteHeight">文字高さ</param>
		/// <returns>文字登録のコマンドを<see cref="byte"/>型の配列で返します。</returns>
		protected virtual byte[] CreateCommandHeader(int iStartCode, int iEndCode, int iByteHeight)
		{
			byte[] abyCommand = new byte[5];
			abyCommand[0] = 0x1b;
			abyCommand[1] = 0x26;
			// The height, start code and end code are each truncated to one byte, so codes above
			// 255 wrap around.
			abyCommand[2] = (byte)(iByteHeight & 0x00ff);
			abyCommand[3] = (byte)(iStartCode & 0x00ff);
			abyCommand[4] = (byte)(iEndCode & 0x00ff);
			return abyCommand;
		}
	}
}
