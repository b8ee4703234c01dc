// comm v4_0001's copy of the comm v3_0001 (054) UsbIOStruct, which derives from the v3_0001 CommonIOStruct and so does not fit the v4_0001 one.
namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// USB TMコマンドポートのIOコントロールで使用するデータを格納する構造体です。
	/// </summary>
	/// <remarks>
	/// <para>
	/// USB TMコマンドポートのIOコントロールで使用するデータを格納する構造体です。
	/// </para>
	/// </remarks>
	public class UsbIOStruct : CommonIOStruct
	{
		//送信するデータ
		protected internal object 
			m_objOutData = null;
		//受信格納するデータ
		protected internal object 
			m_objInData = null;

		/// <summary>
		/// UsbIOStructクラスの新しいインスタンスを初期化します。 
		/// </summary>
		/// <remarks>
		/// 送信および受信するデータは<see cref="SetOutData"/>および<see cref="SetInData"/>で設定してください。
		/// </remarks>
		public UsbIOStruct():base()
		{
		}

		/// <summary>
		/// 送信するデータを取得します。 
		/// </summary>
		/// <returns>
		/// 送信するデータ。
		/// </returns>
		public virtual object GetOutData()
		{
			return m_objOutData;
		}

		/// <summary>
		/// 送信データを設定します。 
		/// </summary>
		/// <param name="objOut">
		/// 送信データ。
		/// </param>
		public virtual void SetOutData(object objOut)
		{
			m_objOutData = objOut;
			return;
		}

		/// <summary>
		/// 受信したデータを取得します。 
		/// </summary>
		/// <returns>
		/// 受信したデータ。
		/// </returns>
		public virtual object GetInData()
		{
			return m_objInData;
		}

		/// <summary>
		/// 受信データを設定します。
		/// </summary>
		/// <param name="objOut">
		/// 受信したデータ。
		/// </param>
		public virtual void SetInData(object objOut)
		{
			m_objInData = objOut;
			return;
		}
	}
}
