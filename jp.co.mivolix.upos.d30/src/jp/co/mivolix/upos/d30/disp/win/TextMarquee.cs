/*
 * Builds the byte output for a marquee by placing the stored command bytes between a create-window
 * command and a delete-window command, both generated from the window capability struct.
 */
using System.IO;

namespace jp.co.mivolix.upos.d30.disp.win
{
	public class TextMarquee : jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.TextMarquee
	{
	/// <summary>
	/// DateTimeマーキー出力時に、テキストウィンドウの作成・変更・破棄に必要なｺﾏﾝﾄﾞを
	/// 前後に付けて返します
	/// </summary>
	/// <returns>テキスト項目の作成・変更・破棄に必要なｺﾏﾝﾄﾞを付加したもの</returns>
	 
		public override byte[] GetOutputCommand()
		{
			// Calls on the same instance are serialized by locking on it.
			lock (this)
			{
				MemoryStream objStream = new MemoryStream();

				DisplayWindowCommand objTempCommand = new DisplayWindowCommand();
				byte[] abyTempOrgCommand = new byte[0];
				byte[] abyTempCommand = new byte[0];

				try
				{
					// テキストウィンドウの作成

					abyTempCommand = objTempCommand.GetCreateTextWindowCommand(m_objCapWindowStruct);
					objStream.Write(abyTempCommand, 0, abyTempCommand.Length);

					// DateTimeﾏｰｷｰ

					abyTempCommand = m_abyOutputCommand;
					objStream.Write(abyTempCommand, 0, abyTempCommand.Length);

					// テキストウィンドウの破棄

					abyTempCommand = objTempCommand.GetDeleteTextWindowCommand(m_objCapWindowStruct);
					objStream.Write(abyTempCommand, 0, abyTempCommand.Length);

					// The array is taken inside the try, so an IOException on any write yields an
					// empty result rather than a partial one.
					abyTempOrgCommand = objStream.ToArray();

					objStream.Close();
				}
				catch (IOException ob)
				{
				}

				objStream = null;

				return abyTempOrgCommand;
			}
		}

	}
}
