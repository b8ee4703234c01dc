/*
 * Wraps the stored teletype output between create-text-window and delete-text-window commands
 * built from the window capability struct, and returns the whole sequence as one byte array.
 */
using System.IO;

namespace jp.co.mivolix.upos.d30.disp.win
{
	/// <summary>
	/// TextTeletypeｴﾝﾃｨﾃｨｸﾗｽです。
	/// </summary>

	public class TextTeletype:jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.TextTeletype
	{

	/// <summary>
	/// DateTimeﾜｲﾌﾟﾓｰﾄﾞ出力時に、テキストウィンドウの作成・変更・破棄に必要なｺﾏﾝﾄﾞを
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
				}
				catch (IOException ob)
				{
				}
				// The array is taken after the try, so if a write throws IOException, the bytes
				// written before it are still returned.
				abyTempOrgCommand = objStream.ToArray();

				try
				{
					// Close has its own try so that a close failure cannot lose the array already
					// copied.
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
