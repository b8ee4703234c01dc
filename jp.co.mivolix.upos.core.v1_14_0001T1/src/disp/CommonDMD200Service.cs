/*
 * Variant of the CommonDMD100Service setup that turns on 20 descriptors and returns no
 * initialization bytes.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	public class CommonDMD200Service : CommonDMD100Service
	{
		#region プロパティ初期化
		/// <summary>
		/// Propertyデフォルト値設定
		/// </summary>
		protected override void InitializePropertyValue()
		{
			base.InitializePropertyValue();
			
			((LineDisplayProperties)m_objProperties).SetCapDescriptors(true);
			((LineDisplayProperties)m_objProperties).SetDeviceDescriptors(20);
		}
		#endregion
		#region コマンド定義

		/// <summary>
		/// 各モデルで必要初期化コマンドのみを返す。
		/// </summary>
		/// <returns>初期化コマンド</returns>
		protected override byte[] GetInitializeCommand()
		{
			
			// Does not call the base, so neither the common sequence nor the cursor-off bytes from
			// CommonDMD100Service are included.
			return new byte[0];
		}
		#endregion
	}
}
