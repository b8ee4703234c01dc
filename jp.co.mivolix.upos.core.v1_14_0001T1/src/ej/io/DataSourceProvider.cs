// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/ej/io/DataSourceProvider.cs).
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io
{
	/// <summary>
	/// File read and status check interface
	/// </summary>
/// <remarks>
/// DataSourceProvider
/// Interface class for those classes to be reading files.
/// It is actually implemented by ReadDelegate class.
/// </remarks>
public interface DataSourceProvider
	{
		/// <summary>
		/// Reads data from transaction file with certain length and transfers the port.
		/// </summary>
		OutputDataStruct ReadDataSimple();

		/// <summary>
		/// Reads data from transaction file with certain length.
		/// Font command replacement, character code conversion processing are not applied.
		/// </summary>
		byte[] ReadDataAsIsSimple();

		/// <summary>
		/// Closes the transaction file read by ReadDataSimple.
		/// </summary>
		void CloseCurrentFile();

		/// <summary>
		/// Checks whether the file read by ReadDataSimple is the last one.
		/// </summary>
		bool IsEndofFile();

		/// <summary>
		/// Transaction File ID is acquired.
		/// </summary>
		long GetCurrentTransaction();

		/// <summary>
		/// Transaction File ID is set.
		/// </summary>
		void SetCurrentTransaction(long value);

		/// <summary>
		/// Acquires the dummy data size to be packaged into ReadData.
		/// </summary>
		/// <returns></returns>
		int GetDummyDataLength();

	}
}
