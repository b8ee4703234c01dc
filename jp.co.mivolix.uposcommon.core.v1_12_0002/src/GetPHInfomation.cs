/*
 * Builds device-information requests, sends them through a port's IoControl with asynchronous mode
 * switched off, and restores the caller's async mode afterwards, even when a call fails.
 * GetOfflineCommandExecuteEnable is built on GetDeviceInformation: it sends a fixed identifier and
 * reads back a string reply. SetDeviceInformation packs a name and a typed value into the IO
 * struct. The three static fields are filled once at type initialization, in declaration order, so
 * the character code is already set when the null length is computed. Many encoding and port
 * failures are caught and ignored rather than reported.
 */
using System;
using System.Text;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.uposcommon.core.v1_12_0002.util
{
	//-----------------------------------------------------------
	// Hanging up device specific information acquisition class
	//-----------------------------------------------------------
	public class GetPHInfomation {
		#region variables

		/// <summary>
		/// OS name
		/// </summary>
		protected static string m_OperatingSystem = GetOSName();

		/// <summary>
		/// Character code type
		/// </summary>
		protected static string m_CharacterCode = GetCharacterCode();

		/// <summary>
		/// length of a Null
		/// </summary>
		protected static int m_iNulllength = GetNullLength();

		#endregion

		#region public method

		/// <summary>
		/// Get an offline command Run Available flag
		/// </summary>
		/// <param name="objPort">PortControl object</param>
		/// <returns>Enable/Disable flag of an offline command Run availability Yes:TRUE No:FALSE</returns>
		public static bool GetOfflineCommandExecuteEnable(BasePortControl objPort) {
			if (objPort == null) {
				throw new IllegalParameterException(
					1004,
					"objPort");
			}
			//上げ置き対応の場合のみ
			if (!(objPort.GetPortInitStruct() is PortHandlerInitStruct)) {
				// Ports whose init struct is not a PortHandlerInitStruct report false without any
				// device query.
				return false;
			}

			PortHandlerIOStruct ioStruct;

			//ヌル文字にかかる領域を作る
			String strTmp = new StringBuilder().Append('\0').ToString();

			String strCharacterCode = null;
			String strOperatingSystem = null;
			// The encoding is picked from the OS environment variable, not from m_CharacterCode.
			// When OS does not start with "Windows", strCharacterCode stays null, GetEncoding
			// throws below, and iNullLen keeps its default of 1.
			strOperatingSystem = Environment.GetEnvironmentVariable("OS");
			if (strOperatingSystem != null && strOperatingSystem.StartsWith("Windows")) {
				//Windows
				strCharacterCode = "UTF-16LE";
			}
			int iNullLen = 1;
			try
			{
				iNullLen = Encoding.GetEncoding(strCharacterCode).GetBytes(strTmp).Length;
			}
			catch (Exception)
			{
			}
			// This default of true is what gets restored at the end if reading the current async
			// mode throws.
			bool m_AsyncMode = true;

			try {
			    m_AsyncMode = objPort.GetAsyncMode();
			    objPort.SetAsyncMode(false);
			} catch (Exception) {
			}

			// Stays false unless the first reply character is code point 1, not the digit '1'.
			bool bResult = false;

			try
			{
					// GetDeviceInformation also switches async off and restores it. It returns the
					// struct even when IoControl failed.
					ioStruct = GetPHInfomation.GetDeviceInformation(
						"TM.CustomValue.12",
						0x4007000A,
						objPort);

					string strRetVal = "";

					try
					{
						//戻り値は文字列が返ってくる。
						string tmp = Encoding.GetEncoding(strCharacterCode).GetString(ioStruct.GetRecvData());
						// The received byte count minus the null length is used as the character
						// count. For example, RecvByte 4 with iNullLen 2 keeps two characters. Any
						// exception here, including one from a null encoding name, leaves
						// strRetVal empty and the result false.
						strRetVal = new string(tmp.ToCharArray(), 0, ioStruct.GetRecvByte() - iNullLen);
					}
					catch (Exception)
					{
					}

					//TM.CustomValue.12の戻りは1場合のみ、オフラインコマンド実行可能になります。
					if (strRetVal.Length >= 1 && strRetVal[0] == 1) {
						//オフラインコマンド実行可能
						bResult = true;
					}

			}
			finally
			{
				try
				{
					// Runs in finally, so the caller's async mode comes back even when the query
					// throws.
					objPort.SetAsyncMode(m_AsyncMode);
				}
				catch (Exception)
				{
				}
			}

			return bResult;
		}

		/// <summary>
		/// Get device specific information
		/// </summary>
		/// <param name="strSendData">Transmission character Mainly, specifies the identification information. (such as TM.Info.PaperNingsho)</param>
		/// <param name="iControl">DeviceControl arguments</param>
		/// <param name="objPort">PortControl object</param>
		public static PortHandlerIOStruct GetDeviceInformation(string strSendData, int iControl,
			BasePortControl objPort) {
			PortHandlerIOStruct ioStruct = new PortHandlerIOStruct();
			byte[] byteSendData = null;

			try {
				//抑止するAPIを記述する時にAPI終端に”\0”を付加する
				strSendData = strSendData + "\0";
				// A trailing null terminates the identifier. If the encoding name cannot be
				// resolved, Encoding.Default is used instead, and the byte layout then depends on
				// the system's default encoding.
				byteSendData = Encoding.GetEncoding(m_CharacterCode).GetBytes(strSendData);
			}
			catch (Exception)
			{
				byteSendData = Encoding.Default.GetBytes(strSendData);
			}

			// Replies go into a fixed 127-byte buffer, and RecvByte starts at 0 before the call.
			byte[] byteRecvData = new byte[127];
			ioStruct.SetCommandID(iControl);
			ioStruct.SetSendData(byteSendData, byteSendData.Length);
			ioStruct.SetRecvBuffer(byteRecvData);
			ioStruct.SetRecvByte(0);

			// With no port, the prepared struct is returned unsent.
			if (objPort == null) {
				return ioStruct;
			}
			// This read is outside any try, so an exception here reaches the caller before any
			// mode change.
			bool m_AsyncMode = objPort.GetAsyncMode();
			try {
				objPort.SetAsyncMode(false);
			} catch (Exception) {
				//ログ出力は行わない
			}
			try {
				try {
					// Any IoControl exception is swallowed, so the caller sees only the struct's
					// state afterwards.
					objPort.IoControl(ioStruct);
				} catch (Exception) {
				}
			} finally {
				try {
					objPort.SetAsyncMode(m_AsyncMode);
				} catch (Exception) {
					//ログ出力は行わない
				}
			}
			return ioStruct;
		}

		/// <summary>
		/// Setting of device specific information
		/// </summary>
		/// <param name="objName">Character or control strings</param>
		/// <param name="objValue">character string</param>
		/// <param name="iControl">DeviceControl arguments</param>
		/// <param name="objPort">PortControl object</param>
		public static void SetDeviceInformation(string objName, object objValue, int iControl, BasePortControl objPort) {
			byte[] byteSendData = null;
			byte[] byteRecvData = null;
			// objPort is not null-checked, and GetAsyncMode runs before any try, so a null port or
			// a failing read throws to the caller.
			bool bAsync = objPort.GetAsyncMode();
			PortHandlerIOStruct ioStruct = new PortHandlerIOStruct();

			//非同期を抑止する
			try {
				objPort.SetAsyncMode(false);
			} catch (Exception) {
			}

			try {
				//送信データセット
				try {
					// The name is null-terminated and sent as send data. For the first three cases
					// below, the value to set travels in the receive-buffer slot.
					byteSendData = Encoding.GetEncoding(m_CharacterCode).GetBytes(objName + '\0');
				} catch (Exception) {
					byteSendData = Encoding.Default.GetBytes(objName + '\0');
				}
				try {
					switch (iControl) {
						case 0x6007000F:
							// String values end with exactly one null: a value already ending in
							// "\0" is encoded as is; otherwise "\0" is appended.
							if (objValue is string) {
								//空データの場合は、実施しない
								if (((string) objValue).Length == 0) {
									// The finally block still runs on this return, so async mode
									// is restored without anything being sent.
									return;
								}
								if (((string) objValue).EndsWith("\0")) {
									try {
										byteRecvData = Encoding.GetEncoding(m_CharacterCode).GetBytes((string) objValue);
									} catch (Exception) {
										byteRecvData = Encoding.Default.GetBytes((string) objValue);
									}
								} else {
									try {
										byteRecvData = Encoding.GetEncoding(m_CharacterCode).GetBytes((string) objValue + '\0');
									} catch (Exception) {
										byteRecvData = Encoding.Default.GetBytes((string) objValue + '\0');
									}
								}
							} else if (objValue is byte[]) {
								//空データの場合は、実施しない
								if (((byte[]) objValue).Length == 0) {
									return;
								}
								byteRecvData = (byte[]) objValue;
							}
							ioStruct.SetCommandID(iControl);
							ioStruct.SetSendData(byteSendData, byteSendData.Length);
							ioStruct.SetRecvBuffer(byteRecvData);
							break;
						case 0x6007000E:
							if (objValue is int) {
								// Ints fill a 4-byte little-endian buffer, but only the low two
								// bytes are written. For example, 0x00012345 gives 45 23 00 00.
								int iInput = (int) objValue;
								byteRecvData = new byte[4];
								byteRecvData[0] = (byte) (iInput);
								byteRecvData[1] = (byte) (iInput >> 8);
							} else if (objValue is long) {
								// Longs are truncated to int. The low four bytes then go
								// little-endian into an 8-byte buffer whose upper four bytes stay
								// zero.
								int iInput = (int) (long) objValue;
								byteRecvData = new byte[8];
								byteRecvData[0] = (byte) (iInput);
								byteRecvData[1] = (byte) (iInput >> 8);
								byteRecvData[2] = (byte) (iInput >> 16);
								byteRecvData[3] = (byte) (iInput >> 24);
							} else if (objValue is byte[]) {
								//空データの場合は、実施しない
								if (((byte[]) objValue).Length == 0) {
									return;
								}
								//回線オブジェクトを返す変換で使用
								byteRecvData = (byte[]) objValue;
							}
							ioStruct.SetCommandID(iControl);
							ioStruct.SetSendData(byteSendData, byteSendData.Length);
							ioStruct.SetRecvBuffer(byteRecvData);
							break;
						case 0x6007000D:
							if (objValue is int) {
								int iInput = (int) objValue;
								byteRecvData = new byte[4];
								byteRecvData[0] = (byte) (iInput);
								byteRecvData[1] = (byte) (iInput >> 8);
							} else if (objValue is long) {
								int iInput = (int) (long) objValue;
								byteRecvData = new byte[8];
								byteRecvData[0] = (byte) (iInput);
								byteRecvData[1] = (byte) (iInput >> 8);
								byteRecvData[2] = (byte) (iInput >> 16);
								byteRecvData[3] = (byte) (iInput >> 24);
							} else if (objValue is byte[]) {
								//空データの場合は、実施しない
								if (((byte[]) objValue).Length == 0) {
									return;
								}
								//回線オブジェクトを返す変換で使用
								byteRecvData = (byte[]) objValue;
							}
							ioStruct.SetCommandID(iControl);
							ioStruct.SetSendData(byteSendData, byteSendData.Length);
							ioStruct.SetRecvBuffer(byteRecvData);
							break;
						case 0x60040002:
							// Here the byte array itself is the send data, and no receive buffer
							// is set. Any other value type leaves byteRecvData null, so the Length
							// access throws and the catch skips IoControl.
							if (objValue is byte[]) {
								byteRecvData = (byte[]) objValue;
							}
							ioStruct.SetCommandID(iControl);
							ioStruct.SetSendData(byteRecvData, byteRecvData.Length);
							ioStruct.SetRecvBuffer(null);
							break;
						// For unlisted command IDs, IoControl still runs with a struct that had
						// none of its setters called.
						default:
							break;
					}
					objPort.IoControl(ioStruct);
					objPort.SetAsyncMode(bAsync);
				} catch (Exception) {
				}
			} finally {
				try {
					objPort.SetAsyncMode(bAsync);
				} catch (Exception) {
				}
			}
		}

		#endregion

		#region クラス内部メソッド

		/// <summary>
		/// Get the OS name
		/// </summary>
		/// <returns>OS Name</returns>
		protected static String GetOSName() {
			// During type initialization the field is still null, so the value comes from the OS
			// environment variable.
			if (m_OperatingSystem == null) {
				return Environment.GetEnvironmentVariable("OS");
			} else {
				return m_OperatingSystem;
			}
		}

		/// <summary>
		/// Get character code system
		/// </summary>
		/// <returns>Character code system</returns>
		protected static String GetCharacterCode() {
			if (m_CharacterCode != null) {
				return m_CharacterCode;
			}
			return "UTF-16LE";
		}

		/// <summary>
		/// Get Null code of character code for the OS length
		/// </summary>
		/// <returns>Null code of character code for the OS length</returns>
		protected static int GetNullLength() {
			// A non-zero cached length is reused. Zero means the length was not yet computed or
			// the encoding failed, so it is computed again.
			if (m_iNulllength != 0) {
				return m_iNulllength;
			}
			if (m_CharacterCode == null) {
				m_CharacterCode = GetCharacterCode();
			}
			int iRet = 0;
			string strNull = "\0";
			try
			{
				// This is the byte length of one encoded null character. If the encoding lookup or
				// the encoding throws, 0 is returned.
				iRet = Encoding.GetEncoding(m_CharacterCode).GetBytes(strNull).Length;
			}
			catch (Exception)
			{
			}
			return iRet;
		}

		#endregion
	}
}
