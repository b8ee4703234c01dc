/*
 * File reader contract that returns a requested number of lines or bytes, with Close.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.files
{	
	//------------------------------------------
	// Class declaration file reader
	//------------------------------------------
	public interface BaseFileReader
	{
		string[] Readlines(int numberofLinesToRead);
		byte[] ReadBytes(int numberofBytesToRead);
		void Close();
	}
}
