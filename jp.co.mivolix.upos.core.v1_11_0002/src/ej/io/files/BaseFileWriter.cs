/*
 * File writer contract for writing string lines or raw bytes, with Flush and Close.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.files
{	
	//------------------------------------------
	// Class declaration file writer
	//------------------------------------------
	public interface BaseFileWriter
	{
		void Writelines(string[] stringsToWrite);
		void WriteBytes(byte[] bytesToWrite);
		void Flush();
		void Close();
	}
}
