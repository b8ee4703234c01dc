// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/image/CommonComponent.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	//----
	//	イメージ処理クラスの共通クラス
	//----
	public abstract class CommonComponent
	{
		protected ImageComponentFactory m_objFactory;

		//----
		//	コンストラクタ
		//----
		public CommonComponent(ImageComponentFactory objFactory)
		{
			// Components keep the factory so they can reach shared parts such as the codec.
			m_objFactory = objFactory;
		}
	}
}
