/*
 * Stores the creating factory so subclass components can ask it for shared objects such as the
 * codec.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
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
			m_objFactory = objFactory;
		}
	}
}
