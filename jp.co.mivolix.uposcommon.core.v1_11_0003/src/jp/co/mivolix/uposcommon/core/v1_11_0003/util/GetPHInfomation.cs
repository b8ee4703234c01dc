/*
 * Reads and writes named device values through a BasePortControl by packing a null-terminated name
 * and a value buffer into a PortHandlerIOStruct and passing it to IoControl. Each device call
 * first saves the port's async mode, turns it off, and restores the saved value in a finally
 * block, so the exchange runs synchronously. The static fields are set at type initialization in
 * declaration order: GetNullLength runs first, finds m_CharacterCode still null and sets it to
 * "UTF-16LE", and the later initializer keeps that value. If an encoding cannot be resolved,
 * Encoding.Default is used, and exceptions from IoControl are swallowed.
 */
namespace jp.co.mivolix.uposcommon.core.v1_11_0003.util {

	using System;
	using System.Text;
	using jp.co.mivolix.pos.comm.v3_0001;

	/// <summary>
	/// <para>9801:PHの情報を取得するための支援機能を提供する。</para>
	/// 
	/// <para>Since V1.0.0</para>
	/// </summary>
	public class GetPHInfomation {


		/// <summary>
		/// 文字列のNULL文字のデータ長
		/// </summary>
		protected static int m_iNulllength = GetNullLength();


		/// <summary>
		/// OS名
		/// </summary>
		protected static string m_OperatingSystem = GetOSName();


		/// <summary>
		/// 文字コード
		/// </summary>
		protected static string m_CharacterCode = GetCharacterCode();


		/// <summary>
		/// オフライン状態でのデバイスの動作状況を取得する。
		/// </summary>
		/// <param name="objPort">ポート制御インスタンス。</param>
		/// <returns>true : オフライン状態で動作 / false : オフライン状態で不動作</returns>
		public static bool GetOfflineCommandExecuteEnable(BasePortControl objPort) {

			// A null port throws here, whereas GetDeviceInformation returns an unsent struct for
			// null.
			if (objPort == null) {
				throw new IllegalParameterException(1004, "objPort");
			}

			// Only ports initialized with a PortHandlerInitStruct are queried; any other init
			// struct reports false without touching the device.
			if (objPort.GetPortInitStruct() is PortHandlerInitStruct == false) {
				return false;
			}

			// デバイス情報をおぼえておく領域
			PortHandlerIOStruct storedLocationDeviceInfo;

			/*
			 *  .Netのバグ対応
			 *  .Netの制約により、末尾が停止文字で終わる文字列を引数で指定すると
			 *  引数が譲与されてしまう。
			 * 
			 *  そのため、実存在のデータ(\0を除くデータ）で判定する
			 * 
			 */
			string strSampleData = (new StringBuilder("\0")).ToString();
			string charCode = null;
			string os = null;

			os = Environment.GetEnvironmentVariable("OS");
			// The charset comes from the OS variable, not from m_CharacterCode. Outside Windows,
			// charCode stays null, GetEncoding(null) throws, iNulllength stays 1, the decode below
			// fails, and the result is false.
			if (os != null && os.StartsWith("Windows")) {
				// Windows OSの場合
				charCode = "UTF-16LE";
			}

			int iNulllength = 1;
			try {
				iNulllength = Encoding.GetEncoding(charCode).GetBytes(strSampleData).Length;
			} catch (Exception) {
			}

			// デバイスから情報を入手する。。。前に非同期実行の設定を解除する
			bool async = true;
			try {
				// If GetAsyncMode throws, async stays true and the finally block puts the port
				// into async mode.
				async = objPort.GetAsyncMode();
				objPort.SetAsyncMode(false);
			} catch (Exception) {
			}

			// 非同期実行の設定を解除した状態で、
			// デバイスへ問い合わせ処理
			bool bStatus = false;
			try {
				storedLocationDeviceInfo = GetDeviceInformation("TM.CustomValue.12", (int)(CommonIOStruct.IOCONTROLID.QueryUInt32), objPort);
				string strData = "";

				try {
					// This local hides the static field, so decoding uses charCode.
					string m_CharacterCode = charCode;
					string szTemp = Encoding.GetEncoding(m_CharacterCode).GetString(storedLocationDeviceInfo.GetRecvData());
					// The count is RecvByte minus the terminator length, applied as characters of
					// the decoded string: with RecvByte 6 and iNulllength 2, the first 4
					// characters remain. A negative or oversized count throws, strData stays
					// empty, and the result is false.
					strData = new string(szTemp.ToCharArray(), 0, storedLocationDeviceInfo.GetRecvByte() - iNulllength);
				} catch (Exception) {
				}

				// Offline execution is reported only when the first decoded character has code 1.
				if ((strData.Length >= 1) && (strData[0] == 1)) {
					bStatus = true;
				}
			} finally {
				// 非同期設定情報を本来の状態へ戻す。
				try {
					objPort.SetAsyncMode(async);
				} catch (Exception) {
				}
			}
			return bStatus;
		}


		/// <summary>
		/// ポート制御のインスタンスを経由して、デバイスへ情報取得を行う
		/// </summary>
		/// <param name="objPort">制御対象のポートのインスタンス</param>
		/// <param name="strSendData">デバイス上での取得対象情報</param>
		/// <param name="iControl">アクセス種類</param>
		/// <returns>
		/// 取得した情報（取得に失敗した場合はNULL : PortHandlerIOStruct.RecvData）
		/// </returns>
		public static PortHandlerIOStruct GetDeviceInformation(string strSendData, int iControl, BasePortControl objPort) {
			PortHandlerIOStruct storedLocationDeviceInfo = new PortHandlerIOStruct();

			byte[] baSend = null;
			try {
				strSendData += "\0";
				baSend = Encoding.GetEncoding(m_CharacterCode).GetBytes(strSendData);
			} catch (Exception) {
				baSend = Encoding.Default.GetBytes(strSendData);
			}

			byte[] baRecv = new byte[127];//カスタムバリュー全角8文字を取得できるように数値を設定
			storedLocationDeviceInfo.SetCommandID(iControl);
			storedLocationDeviceInfo.SetSendData(baSend, baSend.Length);
			storedLocationDeviceInfo.SetRecvBuffer(baRecv);
			// RecvByte starts at 0, so a caller that passes a null port gets back 0 bytes
			// received.
			storedLocationDeviceInfo.SetRecvByte(0);


			if (objPort == null) {
				return storedLocationDeviceInfo;
			}

			// デバイスから情報を入手する。。。前に非同期実行の設定を解除する
			bool async = objPort.GetAsyncMode();
			try {
				objPort.SetAsyncMode(false);
			} catch (Exception) {
			}

			// 非同期実行の設定を解除した状態で、
			// デバイスへ問い合わせ処理
			try {
				// IoControl exceptions are swallowed, so a caller can see failure only through the
				// returned struct's receive fields.
				objPort.IoControl(storedLocationDeviceInfo);
			} catch (Exception) {
			} finally {
				// 非同期設定情報を本来の状態へ戻す。
				try {
					objPort.SetAsyncMode(async);
				} catch (Exception) {
				}
			}

			return storedLocationDeviceInfo;
		}


		/// <summary>
		/// ポート制御のインスタンスを経由して、デバイスへ値設定を行う。
		/// </summary>
		/// <param name="objName">デバイス上での設定対象情報</param>
		/// <param name="objValue">デバイス上での設定値</param>
		/// <param name="iControl">アクセス種類</param>
		/// <param name="objPort">デバイス上へのアクセスに使用するポート</param>
		public static void SetDeviceInformation(string objName, object objValue, int iControl, BasePortControl objPort) {
			byte[] baSend = null;
			byte[] baRecv = null;
			//フレーム受信イベントはオフにする
			bool async = objPort.GetAsyncMode();
			PortHandlerIOStruct struIO = new PortHandlerIOStruct();

			// デバイスから情報を入手する。。。前に非同期実行の設定を解除する
			try {
				objPort.SetAsyncMode(false);
			} catch (Exception) {
			}

			try {
				baSend = Encoding.GetEncoding(m_CharacterCode).GetBytes(objName + "\0");
			} catch (Exception) {
				baSend = Encoding.Default.GetBytes(objName + "\0");
			}

			// 非同期実行の設定を解除した状態で、
			// デバイスへ問い合わせ処理
			try {
				// The name goes in the send data and the value in the receive buffer, except for
				// UpdateBinary. An unmatched control ID, or a value type that a case does not
				// handle, leaves struIO or baRecv unset, but IoControl is still called.
				switch (iControl) {
					case (int)CommonIOStruct.IOCONTROLID.UpdateString:
						if (objValue is string) {
							if (((string)objValue).Length == 0) {
								// Returning here skips IoControl, but the finally block still
								// restores async mode.
								return;
							}
							// "\0" is appended only when it is missing, so "AB" and "AB\0" send
							// the same bytes.
							if (!((string)objValue).EndsWith("\0")) {
								try {
									baRecv = Encoding.GetEncoding(m_CharacterCode).GetBytes((string)objValue + "\0");
								} catch (Exception) {
									baRecv = Encoding.Default.GetBytes((string)objValue + "\0");
								}
							} else {
								try {
									baRecv = Encoding.GetEncoding(m_CharacterCode).GetBytes((string)objValue);
								} catch (Exception) {
									baRecv = Encoding.Default.GetBytes((string)objValue);
								}
							}
						} else if (objValue is byte[]) {
							if (((byte[])objValue).Length == 0) {
								return;
							}
							baRecv = (byte[])objValue;
						}

						struIO.SetCommandID(iControl);
						struIO.SetSendData(baSend, baSend.Length);
						struIO.SetRecvBuffer(baRecv);
						break;

					case (int)CommonIOStruct.IOCONTROLID.UpdateUInt16:
						{
							if (objValue is int) {
								int iValue = (int)objValue;
								// Little-endian, low 16 bits only: 0x1234 becomes 34 12 00 00.
								baRecv = new byte[4];
								baRecv[0] = (byte)iValue;
								baRecv[1] = (byte)(iValue >> 8);
							} else if (objValue is long) {
								// A long is cut to its low 32 bits and written little-endian into
								// the first 4 of 8 bytes.
								int iValue = (int)(long)objValue;
								baRecv = new byte[8];
								baRecv[0] = (byte)iValue;
								baRecv[1] = (byte)(iValue >> 8);
								baRecv[2] = (byte)(iValue >> 16);
								baRecv[3] = (byte)(iValue >> 24);
							} else if (objValue is byte[]) {
								if (((byte[])objValue).Length == 0) {
									return;
								}
								baRecv = (byte[])objValue;
							}
							struIO.SetCommandID(iControl);
							struIO.SetSendData(baSend, baSend.Length);
							struIO.SetRecvBuffer(baRecv);
						}
						break;

					case (int)CommonIOStruct.IOCONTROLID.UpdateUInt32:
						{
							if (objValue is int) {
								int iValue = (int)objValue;

								baRecv = new byte[4];
								// Little-endian: 0x12345678 becomes 78 56 34 12.
								baRecv[0] = (byte)iValue;
								baRecv[1] = (byte)(iValue >> 8);
								baRecv[2] = (byte)(iValue >> 16);
								baRecv[3] = (byte)(iValue >> 24);
							} else if (objValue is long) {
								int iValue = (int)(long)objValue;

								baRecv = new byte[8];
								baRecv[0] = (byte)iValue;
								baRecv[1] = (byte)(iValue >> 8);
								baRecv[2] = (byte)(iValue >> 16);
								baRecv[3] = (byte)(iValue >> 24);
							} else if (objValue is byte[]) {
								if (((byte[])objValue).Length == 0) {
									return;
								}
								baRecv = (byte[])objValue;
							}

							struIO.SetCommandID(iControl);
							struIO.SetSendData(baSend, baSend.Length);
							struIO.SetRecvBuffer(baRecv);
						}
						break;

					case (int)CommonIOStruct.IOCONTROLID.UpdateBinary:
						if (objValue is byte[]) {
							// Here the value itself is the send data and the name is not sent. A
							// value that is not byte[] leaves baRecv null, the Length access
							// throws, and the catch ends the call without IoControl.
							baRecv = (byte[])objValue;
						}

						struIO.SetCommandID(iControl);
						struIO.SetSendData(baRecv, baRecv.Length);
						struIO.SetRecvBuffer(null);
						break;
				}

				objPort.IoControl(struIO);

				// The finally block sets async mode again, which also covers early returns and
				// exceptions that skip this line.
				objPort.SetAsyncMode(async);
			} catch (Exception) {
			} finally {
				// 非同期設定情報を本来の状態へ戻す。
				try {
					objPort.SetAsyncMode(async);
				} catch (Exception) {
				}
			}

			return;
		}


		/// <summary>
		/// OS名を取得する。
		/// (プロパティに保存されている場合は、プロパティに純粋していた値を返す。)
		/// </summary>
		/// <returns>OS名</returns>
		protected static string GetOSName() {
			// During type initialization the field is still null, so the OS environment variable
			// is read.
			if (m_OperatingSystem == null) {
				return Environment.GetEnvironmentVariable("OS");
			}
			return m_OperatingSystem;
		}


		/// <summary>
		/// 文字コードを取得する
		/// (プロパティに保存されている場合は、プロパティに純粋していた値を返す。)
		/// </summary>
		/// <returns>文字コード名</returns>
		protected static string GetCharacterCode() {

			// GetNullLength calls this while the field is still null, so the default below becomes
			// the stored value.
			if (m_CharacterCode != null) {
				return m_CharacterCode;
			}

			// デフォ値を変えさせたら、上記と合わせること・・・・！
			return "UTF-16LE";
		}

		/// <summary>
		/// 文字コードでのNULL文字のデータ長を取得する。
		/// </summary>
		/// <returns>NULLコード分の文字数</returns>
		protected static int GetNullLength() {

			// 0 means "not computed", and during type initialization the field is still 0.
			if (m_iNulllength != 0) {
				return m_iNulllength;
			}

			if (m_CharacterCode == null) {
				m_CharacterCode = GetCharacterCode();
			}


			int iNulllength = 0;

			/*
			 *  .Netのバグ対応
			 *  .Netの制約により、末尾が停止文字で終わる文字列を引数で指定すると
			 *  引数が譲与されてしまう。
			 * 
			 *  そのため、実存在のデータ(\0を除くデータ）で判定する
			 * 
			 */
			string strSampleData = "\0";
			try {
				// If the charset name cannot be resolved, the length stays 0.
				iNulllength = Encoding.GetEncoding(m_CharacterCode).GetBytes(strSampleData).Length;
			} catch (Exception) {
			}

			return iNulllength;
		}
	}

}
