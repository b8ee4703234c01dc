/*
 * Holds USB-specific initialization settings on top of PortInitStruct: the output and input pipe
 * codes and how the port name is to be interpreted.
 */
namespace jp.co.mivolix.pos.comm.v3_0001
{
	
	public class UsbInitStruct:PortInitStruct
	{
		#region 属性
		/// <summary>
		/// Defaults are the TM pipes and device-type naming, used when the setters are never
		/// called.
		/// </summary>
		protected internal int m_iOutPipe = CommControlConst.USB_OUT_TM;
		protected internal int m_iInPipe = CommControlConst.USB_IN_TM;
		protected internal int m_iPortNameType = CommControlConst.USB_PORT_TYPE_DEVICE;
		#endregion
		
		/// <summary>
		/// 出力パイプのパスを取得する
		/// </summary>
		public virtual int GetOutPipe()
		{
			return m_iOutPipe;
		}
		
		/// <summary>
		/// 出力パイプのパスを設定する
		/// </summary>
		public virtual void SetOutPipe(int iOutPipe)
		{
			m_iOutPipe = iOutPipe;
			return ;
		}
		
		/// <summary>
		/// 入力パイプのパスを取得する
		/// </summary>
		public virtual int GetInPipe()
		{
			return m_iInPipe;
		}
		
		/// <summary>
		/// 入力パイプのパスを設定する
		/// </summary>
		public virtual void SetInPipe(int iInPipe)
		{
			m_iInPipe = iInPipe;
			return ;
		}
		
		/// <summary>
		/// ポーﾄ名のタイプを取得する
		/// </summary>
		public virtual int GetPortNameType()
		{
			return m_iPortNameType;
		}
		
		/// <summary>
		/// ポート名のタイプを設定する
		/// </summary>
		public virtual void SetPortNameType(int iPortNameType)
		{
			m_iPortNameType = iPortNameType;
			return ;
		}
		
		/// <summary>USBInitStructの比較</summary>
		/// <param name="objEquals">比較オブジェクト</param>
		/// <returns>true：一致　false：不一致</returns>
		public override bool Equals(object objEquals)
		{
			//比較クラスのチェック
			if (!(objEquals is UsbInitStruct))
			{
				return false;
			}
			else
			{
				UsbInitStruct Equals = (UsbInitStruct) objEquals;
				// All three USB fields must match before the inherited fields are compared.
				if (m_iOutPipe != Equals.m_iOutPipe || m_iInPipe != Equals.m_iInPipe || m_iPortNameType != Equals.m_iPortNameType)
				{
					return false;
				}
				// The same object is then passed to the base Equals, so settings inherited from
				// PortInitStruct must also match.
				return base.Equals(objEquals);
			}
		}
	}
}
