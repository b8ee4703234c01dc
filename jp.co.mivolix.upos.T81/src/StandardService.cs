/*
 * Declares a cash drawer service object, version 1.11, through the POS for .NET ServiceObject
 * attribute. Everything else comes from the common cash drawer base. The constructor only sets
 * identity strings, and both device initialization hooks are left empty, so no configuration-file
 * or device-specific settings are added.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_11_0002.drw;

namespace jp.co.mivolix.upos.T81.drw
{
	/// <summary>
	/// 標準
	/// </summary>
	[ServiceObject(DeviceType.CashDrawer, "Standard(TM-T81_203)", "Standard CashDrawer", 1, 11)]
	public class StandardService : CommonCashDrawerService
	{
#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public StandardService()
		{
			// Identity values are set in the constructor so the base class has them from
			// construction on.
			CommonProperties.DeviceName = "Standard";
			CommonProperties.DeviceDescription = "Standard CashDrawer";
			CommonProperties.ServiceObjectDescription = "Standard CashDrawer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2011";
		}

#endregion

#region デバイス向け初期化処理

		/// <summary>
		/// デバイス向けに設定ファイルから初期化するメソッド
		/// </summary>
		protected override void InitializeDeviceConfig()
		{
		}

		/// <summary>
		/// デバイス依存プロパティを初期化するメソッド
		/// </summary>
		protected override void InitializeDeviceProperties()
		{
		}
#endregion
	}
}
