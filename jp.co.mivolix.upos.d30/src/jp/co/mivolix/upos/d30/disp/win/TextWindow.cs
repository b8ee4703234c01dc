/*
 * Produces text window output: the stored command bytes framed by a command that creates the text
 * window first and one that deletes it afterwards, both built from the window capability struct.
 */
using System;
using System.IO;

namespace jp.co.mivolix.upos.d30.disp.win
{
	/// <summary>
	/// TextWindowｴﾝﾃｨﾃｨｸﾗｽです。
	/// </summary>

	public class TextWindow:jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.TextWindow
	{
	/// <summary>
	/// ﾃｷｽﾄｳｨﾝﾄﾞｳ出力時に、テキストウィンドウの作成・変更・破棄に必要なｺﾏﾝﾄﾞを
	/// 前後に付けて返します。データが空の場合は、ｺﾏﾝﾄﾞも含めて空のデータを返します
	/// </summary>
	/// <returns>テキスト項目の作成・変更・破棄に必要なｺﾏﾝﾄﾞを付加したもの</returns>
	
		public override byte[] GetOutputCommand()
		{
			// Null or empty content returns an empty array without any create or delete commands,
			// so an empty window produces no output at all.
			if(m_abyOutputCommand == null || m_abyOutputCommand.Length == 0)
			{
				return new Byte[0];
			}

			MemoryStream objStream = new MemoryStream();

			DisplayWindowCommand objTempCommand = new DisplayWindowCommand();
			byte[] abyTempOrgCommand = new byte[0];
			byte[] abyTempCommand    = new byte[0];

			try
			{
				// テキストウィンドウの作成

				abyTempCommand = objTempCommand.GetCreateTextWindowCommand(m_objCapWindowStruct);
				objStream.Write(abyTempCommand, 0, abyTempCommand.Length);

				// ﾃｷｽﾄｳｨﾝﾄﾞｳ出力

				abyTempCommand = m_abyOutputCommand;
				objStream.Write(abyTempCommand, 0, abyTempCommand.Length);

				// テキストウィンドウの破棄

				abyTempCommand = objTempCommand.GetDeleteTextWindowCommand(m_objCapWindowStruct);
				objStream.Write(abyTempCommand, 0, abyTempCommand.Length);
			}
			catch(IOException ob)
			{
			}
			// Because the array is copied after the try, an IOException partway through returns
			// whatever was written before it.
			abyTempOrgCommand = objStream.ToArray();

			try
			{
				objStream.Close();
			}
			catch(IOException ob) 
			{
			}

			objStream = null;

			return abyTempOrgCommand;
		}
	}
}
