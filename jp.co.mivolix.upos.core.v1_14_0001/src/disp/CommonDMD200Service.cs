/*
 * Reuses the whole CommonDMD100Service setup and adds descriptor support with 20 descriptors.
 * GetInitializeCommand returns an empty array, so neither the base start-up bytes nor the
 * cursor-off command are sent for this class or its subclasses.
 */
using jp.co.mivolix.upos.core.v1_14_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001.disp;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp;

namespace jp.co.mivolix.upos.core.v1_14_0001.disp
{
	public class CommonDMD200Service : CommonDMD100Service
	{
		#region 初期化処理
		/// <summary>
		/// プロパティの初期化を行います。
		/// </summary>
		protected override void InitializePropertyValue()
		{
			// DM-D100で初期化したプロパティの値にボタン情報を追加する
			base.InitializePropertyValue();

			((LineDisplayProperties)m_objProperties).SetCapDescriptors(true);
			((LineDisplayProperties)m_objProperties).SetDeviceDescriptors(20);
		}
		protected override byte[] GetInitializeCommand()
		{
			return new byte[0];
		}
		#endregion
	}
}
