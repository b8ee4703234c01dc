using System;
using System.Net;
using System.Net.Sockets;

namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// UDP/IP(User Datagram Protocol/Internet Protocol)通信用のユーザ定義クラス
	/// </summary>
	public class CustomUdpClient : UdpClient
	{
		/// <summary>
		/// 初期化
		/// </summary>
		public CustomUdpClient() : base() {}

		/// <summary>
		/// 指定するアドレスファミリを使用して UdpClient クラスの新しいインスタンスを初期化
		/// </summary>
		/// <param name="family">使用するアドレスファミリを示す AddressFamily 値</param>
		public CustomUdpClient(AddressFamily family) : base(family) {}

		/// <summary>
		/// 局所エンドポイントの指定した番号にバインドする UdpClient クラスの新しいインスタンスを初期化
		/// </summary>
		/// <param name="port">リモートホストへの接続に使用する / リモートホストから接続を受信するポート</param>
		public CustomUdpClient(int port) : base(port) {}

		/// <summary>
		/// 指定したローカルエンドポイントにバインドする UdpClient クラスの新しいインスタンスを初期化
		/// </summary>
		/// <param name="localEP">ネットワーク通信を確立するために UdpClient に関連付けるローカル エンドポイント</param>
		public CustomUdpClient(IPEndPoint localEP) : base(localEP) {}

		/// <summary>
		/// 指定されたポート番号に接続するための UdpClient クラスの新しいインスタンスを初期化
		/// </summary>
		/// <param name="port">ポート番号</param>
		/// <param name="family">使用するアドレスファミリを示す AddressFamily 値</param>
		public CustomUdpClient(int port,AddressFamily family) : base(port,family){}

		/// <summary>
		/// 指定したポート番号にある与えられたリモートホストに接続する UdpClient クラスの新しいインスタンスを初期化
		/// </summary>
		/// <param name="hostname">DNS で解決されるホストの名前</param>
		/// <param name="port">リモートホストに接続するポート番号</param>
		public CustomUdpClient(String hostname,int port) : base(hostname,port) {}


		/// <summary>
		/// 受信するデータが存在しない場合、呼び出し対象がブロックされる時間を指定する SocketOptionName.ReceiveTimeout オプションを設定する
		/// </summary>
		/// <param name="iTimeout">SocketOptionName.ReceiveTimeoutの設定</param>
		public void SetSoTimeout(int iTimeout)
		{
			// The timeout is in milliseconds; 0 or -1 blocks Receive indefinitely.
			Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, iTimeout);
		}

		/// <summary>
		/// Socket通信の取得メソッド
		/// </summary>
		/// <returns>Socket通信</returns>
		public Socket GetSocket()
		{
			return this.Client;
		}

		/// <summary>
		/// Socket通信の設定メソッド
		/// </summary>
		/// <param name="objClient">Socket通信</param>
		public void SetSocket(Socket objClient)
		{
			// Replacing the socket does not close the previous one; the caller owns it.
			this.Client = objClient;
		}
	}
}
