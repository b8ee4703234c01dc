using System;
using System.Net;
using System.Net.Sockets;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// System.Net.Sockts.UdpClient クラスを拡張したクラス
	/// </summary>
	public class CustomUdpClient : UdpClient
	{
		#region コンストラクタ メソッド

		/// <summary>
		/// UdpClient クラスの新しいインスタンスを初期化します。
		/// </summary>
		public CustomUdpClient() : base()
		{
		}

		/// <summary>
		/// 指定した System.Net.Sockets.AddressFamily 列挙型値を基に、
		/// UdpClient クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="family">
		/// <para>このインスタンスが使用する
		/// アドレス ファミリ
		/// を表す System.Net.Sockets.AddressFamily 値の
		/// いずれか。System.Net.Sockets.AddressFamily.InterNetwork と
		/// System.Net.Sockets.AddressFamily.InterNetworkV6 のいずれかです。</para></param>
		public CustomUdpClient(AddressFamily family)
			: base(family)
		{

		}

		/// <summary>
		/// 指定したポートを使用して、UdpClient クラスの
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="port">ローカル ポート番号。</param>
		public CustomUdpClient(int port)
			: base(port)
		{

		}

		/// <summary>
		/// 指定した IP アドレスとポート番号を使用して、
		/// UdpClient クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="localEP">
		/// ローカル ポート番号とネットワーク インターフェイス。
		/// </param>
		public CustomUdpClient(IPEndPoint localEP)
			: base(localEP)
		{

		}

		/// <summary>
		/// 指定したポートとアドレス ファミリを使用して、
		/// UdpClient クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="port">ローカル ポート番号。</param>
		/// <param name="family">
		/// このインスタンスが使用するアドレス ファミリを表す
		/// System.Net.Sockets.AddressFamily 値。
		/// </param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// port が 0 以下であるか、port が 65,535 より大きい場合にスローされます。
		/// </exception>
		/// <exception cref="System.Net.Sockets.SocketException">
		/// UdpClient ソケット、ポート、またはデータへのアクセスを試みてエラーが発生した場合にスローされます。
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// family が System.Net.Sockets.AddressFamily.InterNetwork でも
		/// System.Net.Sockets.AddressFamily.InterNetworkV6 でもない場合にスローされます。
		/// </exception>
		/// <exception cref="System.ObjectDisposedException">オブジェクトが破棄されている場合にスローされます。</exception>		
		public CustomUdpClient(int port, AddressFamily family)
			: base(port, family)
		{

		}

		/// <summary>
		/// 指定したリモート ホストおよびポートに接続を確立します。
		/// </summary>
		/// <param name="hostname">リモート ホストの DNS 名。</param>
		/// <param name="port">リモート ホスト上のポート番号。</param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// port が 0 以下であるか、port が 65,535 より大きい場合にスローされます。
		/// </exception>
		/// <exception cref="System.Net.Sockets.SocketException">
		/// UdpClient ソケット、ポート、またはデータへのアクセスを試みてエラーが発生した場合に、スローされます。
		/// SocketException の ErrorCode プロパティからエラーの原因を特定します。
		/// </exception>
		/// <exception cref="System.ObjectDisposedException">オブジェクトが破棄されている場合にスローされます。</exception>
		/// <remarks>
		/// <para>Connect メソッドは、指定したポートの指定したリモート ホストへの接続を確立します。
		/// 接続を確立すると、Connect メソッドが完了するまでブロックされます。
		/// UDP プロトコルではデータの配信が保証されないため、サーバーに メッセージを送信しても、
		/// Connect メソッドがリモート サーバーへの接続を正常に開始できた場合は例外はスローされません。</para>
		/// </remarks>
		public CustomUdpClient(string hostname, int port) : base( hostname,  port )
		{
		}

		#endregion // コンストラクタ メソッド

		/// <summary>
		/// Receive メソッドタイムアウトを設定します。
		/// </summary>
		/// <param name="iTimeout">設定タイムアウト値（ms単位）</param>
		public void SetSoTimeout( int iTimeout ){
            // The timeout is in milliseconds and applies to Receive on the socket; 0 means wait
            // forever.
            Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, iTimeout);
		}

		/// <summary>
		/// このインスタンスが使用しているソケットである System.Net.Sockets.Socket を返します。
		/// </summary>
		public Socket GetSocket(){
			// Exposes the protected UdpClient.Client so callers outside a subclass can set options
			// on the socket.
			return Client;

		}

		/// <summary>
		/// このインスタンスが使用しているソケットである Socket を指定します。
		/// </summary>
		/// <param name="objClient"></param>
		public void SetSocket(Socket objClient)
		{
			// Replaces the socket in use; the previous socket is not closed here.
			Client = objClient;
		}
	}
}
