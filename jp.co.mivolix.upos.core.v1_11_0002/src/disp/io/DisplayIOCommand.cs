using jp.co.mivolix.uposcommon.core.v1_14_0001.util;//ByteArray

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io
{
	/// <summary>
	/// 表示器 I/F用Command
	/// </summary>
	/// <version> 1.0 </version>
	public class DisplayIOCommand
	{
		// ************************************************************************
		// 
		// 概要   : デバイス選択コマンド
		// 引数   : なし
		// 戻り値 : なし
		// 
		// ------------------------------------------------------------------------
		protected byte[] m_abySelectDevice = new byte[]{ 0x1B, 0x3D, 0x02 };
		
		// ************************************************************************
		// 
		// 概要   : Initializeコマンド
		// 引数   : なし
		// 戻り値 : なし
		// 
		// ------------------------------------------------------------------------
		protected byte[] m_abyInitialize = new byte[]{ 0x1B, 0x40 };
		
		// ************************************************************************
		// 
		// 概要   : ブリンク属性照会コマンド(ヘッダー部のみ)
		// 引数   : なし
		// 戻り値 : なし
		// 
		// ------------------------------------------------------------------------
		protected byte[] m_abyHeaderBlinkDisplay = new byte[]{ 0x1F, 0x45 };
		
		// ************************************************************************
		// 
		// 概要   : 輝度設定コマンド(ヘッダーのみ)
		// 引数   : なし
		// 戻り値 : なし
		// 
		// ------------------------------------------------------------------------
		protected byte[] m_abyHeaderBrightness = new byte[]{ 0x1F, 0x58 };
		
		// ************************************************************************
		// 
		// 概要   : 輝度設定コマンド(OFF設定のみ)
		// 引数   : なし
		// 戻り値 : なし
		// 
		// ------------------------------------------------------------------------
		protected byte[] m_abyBrightnessOff = new byte[]{ 0x1F, 0x45, 0xFF };
		
		// ************************************************************************
		// 
		// 概要   : ウィンドウ選択コマンド(ヘッダー部のみ)
		// 引数   : なし
		// 戻り値 : なし
		// 
		// ------------------------------------------------------------------------
		protected byte[] m_abyHeaderSelectWindow = new byte[]{ 0x1F, 0x28, 0x44, 0x03, 0x00, 0x04};
		
		// ************************************************************************
		// 
		// 概要   : デバイス選択コマンドを取得する
		// 引数   : なし
		// 
		// 戻り値 : byte[]                   [NOTNULL]
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual byte[] GetSelectDeviceCommand()
		{
			// The shared field array itself is returned, so a caller that writes into it changes
			// the command for every later call on this instance.
			return m_abySelectDevice;
		}
		
		// ************************************************************************
		// 
		// 概要   : Initializeコマンドを取得する
		// 引数   : なし
		// 
		// 戻り値 : byte[]                   [NOTNULL]
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual byte[] GetInitializeCommand()
		{
			return m_abyInitialize;
		}
		
		// ************************************************************************
		// 
		// 概要   : ブリンク属性コマンドを取得する
		// 引数   : bBlinkAttribute - ブリンク属性
		//          iBlinkRate - ブリンクレート
		// 
		// 戻り値 : byte[]                   [NOTNULL]
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual byte[] GetBlinkAttributeCommand(bool bBlinkAttribute, int iBlinkRate)
		{
			// Starts from the blink header bytes and appends one rate byte.
			ByteArray byAry = new ByteArray(m_abyHeaderBlinkDisplay);
			
			if (bBlinkAttribute)
			{
				// The cast keeps only the low 8 bits of the rate; 300 becomes 44.
				byAry.Append((byte) iBlinkRate);
			}
			else
			{
				// A rate byte of zero is sent when blinking is off.
				byAry.Append(0);
			}
			
			return (byAry.GetBytes());
		}
		
		// ************************************************************************
		// 
		// 概要   : リバース属性コマンドを取得する
		// 引数   : bReverseAttribute - リバース属性
		// 
		// 戻り値 : byte[]                   [NOTNULL]
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual byte[] GetReverseAttributeCommand(bool bReverseAttribute)
		{
			// Returns an empty command, so callers must accept a zero-length result.
			return (new byte[0]);
		}
		
		// ************************************************************************
		// 
		// 概要   : 輝度設定コマンドを取得する
		// 引数   : iDeviceBrightness - 輝度
		// 
		// 戻り値 : byte[]                   [NOTNULL]
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual byte[] GetDeviceBrightnessCommand(int iDeviceBrightness)
		{
			ByteArray byAry;
			byAry = new ByteArray(new byte[0]);
			
			// Zero brightness sends the fixed three-byte off sequence instead of the header
			// followed by a level.
			if (iDeviceBrightness == 0)
			{
				byAry.Append(m_abyBrightnessOff);
			}
			else
			{
				byAry.Append(m_abyHeaderBrightness);
				// The level is appended after the two header bytes.
				byAry.Append(iDeviceBrightness);
			}
			
			return byAry.GetBytes();
		}
		
		// ************************************************************************
		// 
		// 概要   : ウィンドウ選択を取得する
		// 引数   : iWindowNumber - ウィンドウ番号
		//          bForeground - 前面表示
		// 
		// 戻り値 : byte[]                   [NOTNULL]
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual byte[] GetSelectWindowCommand(int iWindowNumber, bool bForeground)
		{
			ByteArray byAry = new ByteArray(m_abyHeaderSelectWindow);
			
			// The window number is appended right after the six header bytes, before the
			// foreground flag.
			byAry.Append(iWindowNumber);
			if (bForeground)
			{
				// Foreground is sent as the ASCII digit '1' and background as '0', not as binary 1
				// and 0.
				byAry.Append(0x31);
			}
			else
			{
				byAry.Append(0x30);
			}
			
			return (byAry.GetBytes());
		}
	}
}
