/*
 * Data source contract: it reads records as OutputDataStruct or raw bytes, closes the current
 * file, detects end of file, tracks a current transaction number and reports the dummy data
 * length.
 */
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io
{
	//------------------------------------------
	// Class declaration data source  provider
	//------------------------------------------
	public interface DataSourceProvider
	{
		OutputDataStruct ReadDataSimple();
		byte[] ReadDataAsIsSimple();
		void CloseCurrentFile();
		bool IsEndofFile();
		long GetCurrentTransaction();
		void SetCurrentTransaction(long value);
		int GetDummyDataLength();
	}
}
