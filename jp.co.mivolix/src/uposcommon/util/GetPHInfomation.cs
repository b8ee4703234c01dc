/*
 * Static helpers that exchange device information with a port by passing PortHandlerIOStruct
 * requests to BasePortControl.IoControl. GetDeviceInformation sends a null-terminated name and
 * returns the struct with a 127-byte receive buffer. GetOfflineCommandExecuteEnable builds on it
 * to read one flag. SetDeviceInformation packs a string, integer or byte value by command ID
 * before sending it. Each call that talks to the port turns async mode off first and restores the
 * earlier mode in a finally block, and most failures are swallowed rather than thrown. Names and
 * values are encoded with the static m_CharacterCode, which the field initializers at the end of
 * the class fill.
 */
using System;
using System.Text;
/// <summary> GetPHInfomation 
/// {<p>このクラスは、UPOSサービスが接続するプリンタが汎用ポートハンドラを使用しているかどうか、
/// 汎用ポートハンドラとの通信を行うメソッドを含んでいる。<br>
/// - システムは、該当実装でオフラインコマンドを動作させることが可能かどうかチェックする。<br>
/// - システムは、指定された装置情報を取得する。<br>
/// - システムは、指定された装置情報を設定する。<br>
/// - システムは、使用OSが何かを取得する。<br>
/// - システムは、OSごとに異なるキャラクタコードを取得する。<br>
/// - システムは、OSごとに異なるキャラクタコードを使用する際のヌルコード文字を取得する。</p>
/// </summary>
namespace jp.co.mivolix.uposcommon.util
{
	public class GetPHInfomation
	{
		/// <summary> Constructor.</summary>
		public GetPHInfomation()
		{
			return;
		}
		
		//--------------------------------------------------------------------
		//	Methods
		//--------------------------------------------------------------------
		#region method
		/// <summary> この装置がオフラインコマンド動作対応かのチェックを行う。
		/// <p>指定されたポートハンドラに対し、オフラインコマンド動作に対応しているかどうかをチェックする。<br>
		/// システムは、付随するポートが存在するかどうかチェックする。<br>
		/// ・ポートが存在しない場合には、IllegalParameterExceptionをThrowする。<br>
		/// ・ポートの初期化情報がポートハンドラ用でない場合には、falseを返す。<br>
		/// システムは、ポートハンドラにオフラインコマンド対応かチェックする。<br>
		/// ・オフラインコマンド対応の場合、ポートハンドラからオフラインコマンド強制動作するかどうかを取得する。</p>
		/// </summary>
		/// <param name="objPort"> 引数objPortには、各装置情報を取得したいポートハンドラが格納されている。</param>
		/// <returns> 戻り値には、動作対応判定の結果としてboolean型で
		/// ポートからコマンドを使用する機能の動作制御可能かを格納する。</returns>
		/// <exception cref="IllegalParameterException"> この例外は、objPortがnullの場合発生する。</exception>
		public static bool GetOfflineCommandExecuteEnable(jp.co.mivolix.pos.comm.BasePortControl objPort)
		{
			// システムは、付随するポートが存在するかどうかチェックする。
			if (objPort == null)
			{
				// A null port is the one case rejected with an exception here; failures inside the
				// try blocks below are swallowed.
				throw new IllegalParameterException(1004, "objPort");
			}
			System.Object tempObject;
			tempObject = objPort.GetPortInitStruct();
			// Any other init struct type ends the check with false before any I/O is done.
			if (!(tempObject is jp.co.mivolix.pos.comm.PortHandlerInitStruct))
			{
				return false;
			}
			
			jp.co.mivolix.pos.comm.PortHandlerIOStruct objIoWork;
			System.Text.StringBuilder strNullCode = new System.Text.StringBuilder("\0");

			System.String strNullCodeString = strNullCode.ToString();
			System.String strCharacterCode = null;
			// The character code is worked out from the OS environment variable on each call, not
			// taken from m_CharacterCode. When OS does not start with "Windows", strCharacterCode
			// stays null.
			if ((((System.Object) Environment.GetEnvironmentVariable("OS")) ?? "").ToString().StartsWith("Windows"))
			{
				// Windows系では UTF-16LE。
				strCharacterCode = "UTF-16LE";
			}
			// nullLength is the byte length of one encoded '\0' and is used to cut the terminator
			// off the reply; a single '\0' is two bytes under UTF-16. It stays 1 if the encoding
			// lookup or GetBytes throws.
			int nullLength = 1;
			try
			{
				nullLength = System.Text.Encoding.GetEncoding(strCharacterCode).GetBytes(strNullCodeString).Length;
			}
			catch (System.Exception)
			{
				{
					;
				}
			}

			// asyncmode defaults to true, so if reading the current mode fails, the finally block
			// below restores true.
			bool asyncmode = true;
			try
			{
				// オフラインコマンド対応かチェックする所を排他制御
				asyncmode = objPort.GetAsyncMode();
				objPort.SetAsyncMode(false);
			}
			catch (System.Exception)
			{
				{
					;
				}
			}
			bool ret = false;
			try
			{
				// ポートハンドラにオフラインコマンド対応かチェックする。
				objIoWork = GetDeviceInformation("TM.CustomValue.12", 1074200586, objPort);
				// オフラインコマンド対応の場合、ポートハンドラからオフラインコマンド強制動作するかどうかを取得する。
				// システムは、ポートハンドラからオフラインコマンド強制動作するかどうかを取得する。
				System.String strRet = "";
				try
				{
					// Decodes the received bytes and keeps GetRecvByte() minus nullLength
					// characters from the start, dropping the terminator. For example, RecvByte 4
					// and nullLength 2 keep two characters. Any exception here, such as a count
					// that is negative or past the decoded text, leaves strRet empty and so gives
					// false.
					strRet = new System.String(System.Text.Encoding.GetEncoding(strCharacterCode).GetString(objIoWork.GetRecvData()).ToCharArray(), 0, objIoWork.GetRecvByte() - nullLength);
				}
				catch (System.Exception)
				{
					{
						;
					}
				}
				// Only a first character whose code is exactly 1 counts as enabled; an empty
				// string or any other value returns false.
				if (strRet.Length >= 1 && strRet[0] == 1)
				{
					ret = true;
				}
			}
			finally
			{
				try
				{
					// Runs even when the request above throws, so the port always gets its earlier
					// async mode back.
					objPort.SetAsyncMode(asyncmode);	// オフラインコマンド対応かチェックする所を排他制御終り
				}
				catch (System.Exception)
				{
					{
						;
					}
				}
			}
			return ret;
		}
		
		
		/// <summary> 装置情報を取得する。
		/// <p>ポートハンドラから装置情報を取得する共通処理。<br>
		/// システムは、通信に使用するバッファを領域を確保し、初期化する。<br>
		/// システムは、さらに、引数で受け取った文字列に終端文字列を付加したbyte配列を作成し、
		/// それを送信時に使用するバッファにコピーする。<br>
		/// システムは、指定された動作IDを通信に使用するバッファにセットする。<br>
		/// システムは、通信結果のバッファを返す。
		/// </p>
		/// </summary>
		/// <param name="strSendData"> 引数strSendDataには、送信する文字列が格納されている。</param>
		/// <param name="iControl"> 引数iControlには、動作IDが格納されている。</param>
		/// <param name="objPort"> 引数objPortには、各装置情報を取得したいポートハンドラが格納されている。</param>
		/// <returns> 戻り値PortHandlerIOStruct型は通信結果のバッファである。</returns>
		public static jp.co.mivolix.pos.comm.PortHandlerIOStruct GetDeviceInformation(System.String strSendData, int iControl, jp.co.mivolix.pos.comm.BasePortControl objPort)
		{
			jp.co.mivolix.pos.comm.PortHandlerIOStruct objIo = new jp.co.mivolix.pos.comm.PortHandlerIOStruct();
			byte[] bySendData = null;
			try
			{
				// The terminator is appended before encoding, so its width follows the encoding,
				// for example two zero bytes under UTF-16.
				strSendData = strSendData + '\0' ; // strSendDataの終端に\0を加える
				bySendData = System.Text.Encoding.GetEncoding(m_CharacterCode).GetBytes(strSendData);
			}
			catch (System.Exception)
			{
				// Used when m_CharacterCode is null or not an encoding name the platform knows.
				bySendData = System.Text.Encoding.Default.GetBytes(strSendData);
			}
			// Fixed 127-byte receive buffer; RecvByte is reset to 0 before the request is made.
			byte[] byRecvData = new byte[127];											// 読み込み用のBufferの設定
			
			// CommonIOStruct
			objIo.SetCommandID(iControl);	// コマンドIDの設定
			objIo.SetSendData(bySendData, bySendData.Length);					// SendDataの設定
			objIo.SetRecvBuffer(byRecvData);										// RecvBufferの設定
			objIo.SetRecvByte(0);													// RecvByteの設定
			
			// With no port, the prepared but unsent struct is returned, still holding RecvByte 0,
			// instead of throwing.
			if (objPort == null)
			{
				return objIo;
			}

			// Unlike the calls after it, reading the mode is not guarded, so an exception from
			// GetAsyncMode reaches the caller.
			bool asyncmode = objPort.GetAsyncMode();
			try
			{
				objPort.SetAsyncMode(false);
			}
			catch (System.Exception)
			{
				{
					;
				}
			}
			try
			{
				objPort.IoControl(objIo);
			}
			catch (System.Exception)
			{
				// An IoControl failure is swallowed and the struct is returned in whatever state
				// the port left it; the finally block still restores async mode.
				return objIo;
			}
			finally
			{
				try
				{
					objPort.SetAsyncMode(asyncmode);
				}
				catch (System.Exception)
				{
					{
						;
					}
				}
			}
			return objIo;
		}
		
		
		/// <summary> 装置情報を設定する。
		/// <p>ポートハンドラに装置情報を設定する共通処理。<br>
		/// システムは、引数で受け取った文字列に終端文字列を付加したbyte配列を作成し、送信バッファにコピーする。<br>
		/// システムは、引数で受け取ったObject型の値を受信バッファにコピーする。<br>
		/// システムは、指定された動作IDをセットする。<br>
		/// システムは、引数で受け取ったポートハンドラに処理を委譲する。<br>
		/// システムは、引数で受け取ったポートの排他制御を解除する。
		/// </p></summary>
		/// <param name="objName"> 引数objNameには、装置情報の名前が格納されている。</param>
		/// <param name="objValue"> 引数objValueには、装置情報の値が格納されている。</param>
		/// <param name="iControl"> 引数iControlには、動作IDが格納されている。</param>
		/// <param name="objPort"> 引数objPortには、各装置情報を設定したいポートハンドラが格納されている。</param>
		/// <returns>なし</returns>
		public static void  SetDeviceInformation(System.String objName, System.Object objValue, int iControl, jp.co.mivolix.pos.comm.BasePortControl objPort)
		{
			byte[] bySendData = null;
			byte[] byRecvData = null;
			// objPort is used without a null check, so callers must pass a port.
			bool asyncmode = objPort.GetAsyncMode();
			jp.co.mivolix.pos.comm.PortHandlerIOStruct objIo = new jp.co.mivolix.pos.comm.PortHandlerIOStruct();
			try
			{
				objPort.SetAsyncMode(false);
			}
			catch (System.Exception)
			{
				{
					;
				}
			}
			try
			{
				// The name always gets a terminator, with the same fallback to the default
				// encoding as in GetDeviceInformation.
				bySendData = System.Text.Encoding.GetEncoding(m_CharacterCode).GetBytes(objName + '\0'); // strSendDataの終端に\0を加える
			}
			catch (System.Exception)
			{
				bySendData = System.Text.Encoding.Default.GetBytes(objName + '\0'); // strSendDataの終端に\0を加える
			}
			
			try
			{
				// The command ID decides how objValue is packed. The first three IDs put the value
				// in the struct's receive buffer, and the last one sends it as the send data.
				switch (iControl)
				{
					
					case 1611071503:
						if (objValue is System.String)
						{
							if (((System.String) objValue).Length == 0)
							{
								// An empty string or empty byte array ends the call without I/O,
								// and the finally block still restores async mode.
								return ;
							}
							// A terminator is appended only when missing, so "abc" and "abc\0"
							// produce the same bytes.
							if (!((System.String) objValue).EndsWith("\0"))
							{
								try
								{
									byRecvData = System.Text.Encoding.GetEncoding(m_CharacterCode).GetBytes((System.String) objValue + '\0');
								}
								catch (System.Exception)
								{
									byRecvData = System.Text.Encoding.Default.GetBytes((System.String) objValue + '\0');
								}
							}
							else
							{
								
								try
								{
									byRecvData = System.Text.Encoding.GetEncoding(m_CharacterCode).GetBytes((System.String) objValue);
								}
								catch (System.Exception)
								{
									byRecvData = System.Text.Encoding.Default.GetBytes((System.String) objValue);
								}
							}
						}
						else if (objValue is System.Byte[])
						{
							if (((System.Byte[]) objValue).Length == 0)
							{
								return ;
							}
							byRecvData = (System.Byte[]) objValue;
						}
						objIo.SetCommandID(iControl);
						objIo.SetSendData(bySendData, bySendData.Length);
						objIo.SetRecvBuffer(byRecvData);
						break;

					case 1611071502:
						if (objValue is System.Int32)
						{
							// Only the low 16 bits are written, low byte first, into a 4-byte
							// buffer. For example, 300 (0x12C) gives 0x2C, 0x01, 0, 0.
							int iStatusLength = (((System.Int32) objValue));
							byRecvData = new byte[sizeof(Int32)];
							byRecvData[0] = (byte) (iStatusLength);
							byRecvData[1] = (byte) (iStatusLength >> 8);
						}
						else if (objValue is System.Int64)
						{
							// The Int64 is cut to 32 bits and written low byte first into an
							// 8-byte buffer whose upper four bytes stay zero. For example, 70000
							// (0x11170) gives 0x70, 0x11, 0x01, 0x00 and then four zeros.
							int iStatusLength = (int)(((System.Int64) objValue));
							byRecvData = new byte[sizeof(Int64)];
							byRecvData[0] = (byte) (iStatusLength);
							byRecvData[1] = (byte) (iStatusLength >> 8);
							byRecvData[2] = (byte) (iStatusLength >> 16);
							byRecvData[3] = (byte) (iStatusLength >> 24);
						}
						else if (objValue is System.Byte[])
						{
							if (((System.Byte[]) objValue).Length == 0)
							{
								return ;
							}
							byRecvData = (System.Byte[]) objValue;
						}
						objIo.SetCommandID(iControl);
						objIo.SetSendData(bySendData, bySendData.Length);
						objIo.SetRecvBuffer(byRecvData);
						break;
					
					case 1611071501:
						if (objValue is System.Int32)
						{
							// Packed the same way as the previous case: the low 16 bits of an
							// Int32, or the low 32 bits of an Int64.
							int iIntervalTime = (((System.Int32) objValue));
							byRecvData = new byte[sizeof(Int32)];
							byRecvData[0] = (byte) (iIntervalTime);
							byRecvData[1] = (byte) (iIntervalTime >> 8);
						}
						else if (objValue is System.Int64)
						{
							int iIntervalTime = (int)(((System.Int64) objValue));
							byRecvData = new byte[sizeof(Int64)];
							byRecvData[0] = (byte) (iIntervalTime);
							byRecvData[1] = (byte) (iIntervalTime >> 8);
							byRecvData[2] = (byte) (iIntervalTime >> 16);
							byRecvData[3] = (byte) (iIntervalTime >> 24);
						}
						else if (objValue is System.Byte[])
						{
							if (((System.Byte[]) objValue).Length == 0)
							{
								return ;
							}
							byRecvData = (System.Byte[]) objValue;
						}
						objIo.SetCommandID(iControl);
						objIo.SetSendData(bySendData, bySendData.Length);
						objIo.SetRecvBuffer(byRecvData);
						break;
					
					case 1610874882:
						if (objValue is System.Byte[])
						{
							byRecvData = (System.Byte[]) objValue;
						}
						objIo.SetCommandID(iControl);
						// For this ID the byte array itself is the send data, the encoded name is
						// not sent, and no receive buffer is given.
						objIo.SetSendData(byRecvData, byRecvData.Length);
						objIo.SetRecvBuffer(null);
						break;
						
				}
				
				// Any exception from packing or I/O is caught below and the method just returns,
				// so the caller gets no sign of failure.
				objPort.IoControl(objIo);

				// The mode is restored here and again in finally; the finally block also covers
				// early returns and exceptions.
				objPort.SetAsyncMode(asyncmode);
			}
			catch (System.Exception)
			{
				return ;
			}
			finally
			{
				try
				{
					objPort.SetAsyncMode(asyncmode);
				}
				catch (System.Exception)
				{
					{
						;
					}
				}
			}
		}
		
		/// <summary> 使用するOSがWindowsもしくはWindows以外かをチェックする。
		/// <p>システムは、使用OSが何かを取得し、戻り値にする。<br></p>
		/// </summary>
		/// <returns>返却値として、使用OSの名前を返却する。</returns>
		protected static System.String GetOSName()
		{
			// このメソッドがシステム一回の起動中、複数回使用されると仮定し、
			// 処理の簡略化と高速化を求めるため、一度取得した値をstaticな変数に格納しておく。
			// staticな変数が変更されていない場合は、そのまま値を返す。
			if (m_OperatingSystem == null)
			{
				// When m_OperatingSystem is unset, as during its own field initializer, the OS
				// environment variable is read directly, which may give null if the variable is
				// absent.
				return Environment.GetEnvironmentVariable("OS");
			}
			return m_OperatingSystem;
		}
		
		/// <summary> 使用するキャラクタコードを取得する。
		/// <p>システムは、一度取得したキャラクタコードがあればそれを返し、なければUTF-16LEを返す。<br></p>
		/// </summary>
		/// <returns>キャラクタコードを返却する</returns>
		protected static System.String GetCharacterCode()
		{
			// このメソッドがシステム一回の起動中、複数回使用されると仮定し、
			// 処理の簡略化と高速化を求めるため、一度取得した値をstaticな変数に格納しておく。
			if (m_CharacterCode != null)
			{
				// staticな変数が変更されていない場合は、そのまま値を返す。
				return m_CharacterCode;
			}
			// Fallback used while no character code is stored. The m_CharacterCode initializer
			// runs while that field is still null, so it receives this value.
			return "UTF-16LE";
		}
		/// <summary> ヌルコードを取得する。
		/// <p>システムは、キャラクタコードから、それを元にした'\0'の配列の長さを取得する。
		/// 取得に失敗した場合は'\0'の配列の長さは初期値0を返す。</p>
		/// </summary>
		/// <returns>ヌルコードの長さを返却する</returns>
		protected static int GetNullLength()
		{
			// このメソッドがシステム一回の起動中、複数回使用されると仮定し、
			// 処理の簡略化と高速化を求めるため、一度取得した値をstaticな変数に格納しておく。
			if (m_iNulllength != 0)
			{
				// staticな変数が変更されていない場合は、そのまま値を返す。
				return m_iNulllength;
			}
			if (m_CharacterCode == null)
			{
				m_CharacterCode = GetCharacterCode();
			}
			int retlength = 0;
			System.String strNullCode = System.Convert.ToString('\0');
			try
			{
				// Counts the bytes of one '\0' in the current encoding. The result is stored by
				// the m_iNulllength initializer, not here, and a failed lookup returns 0.
				retlength = System.Text.Encoding.GetEncoding(m_CharacterCode).GetBytes(strNullCode).Length;
			}
			catch (System.Exception)
			{
				{
					;
				}
			}
			return retlength;
		}
		#endregion
		
		
		//--------------------------------------------------------------------
		//	Variables
		//--------------------------------------------------------------------
		#region variables
		// GetOSNameメソッド使用後のOS名はstaticな変数に格納し、以降の処理を高速に行う。
		protected static System.String m_OperatingSystem = GetOSName();
		// GetCharacterCodeメソッド使用後のキャラクタコードはstaticな変数に格納し、以降の処理を高速に行う。
		protected static System.String m_CharacterCode = GetCharacterCode();
		/// <summary>
		/// Static initializers run in declaration order: m_OperatingSystem from the environment,
		/// then m_CharacterCode, then this length from m_CharacterCode. Putting this line above
		/// m_CharacterCode would make GetNullLength fill m_CharacterCode itself.
		/// </summary>
		protected static int m_iNulllength = GetNullLength();
		#endregion
	}
}
