/*
 * Text display data that gives the inherited m_objDisplayWindowCommand a new DisplayWindowCommand
 * from this namespace when constructed, so the field holds a command object from the start.
 */
namespace jp.co.mivolix.upos.d30.disp.win
{
	/// <summary>
	/// TextDisplayDataｴﾝﾃｨﾃｨｸﾗｽです。
	/// </summary>
	/// <remarks>
	/// TextDisplayDataはｺﾝﾄﾛｰﾙに対してﾉｰﾄﾞﾚﾍﾞﾙのDisplayWindowCommandｸﾗｽを関連づけないので、
	/// TextDisplayDataの抽象ｸﾗｽから派生されて生成された各ﾌﾟﾛﾊﾟﾃｨｸﾗｽは自身の
	/// m_objDisplayWindowCommandにDisplayWindowCommandをｺﾝｽﾄﾗｸｼｮﾝで結び付ける必要があります
	/// </remarks>
	public class TextDisplayData:jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.TextDisplayData
	{
    	/// <summary>ﾒﾝﾊﾞﾏﾈｰｼﾞｬｰｸﾗｽにﾉｰﾄﾞﾚﾍﾞﾙ機能を関連付けます</summary>
		public TextDisplayData()
		{
			m_objDisplayWindowCommand = new DisplayWindowCommand();
		}
	}
}
