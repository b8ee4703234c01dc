// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/ej/io/files/BaseFileReader.cs).
using System.IO;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.files
{
	/// <summary>
	/// The BaseFileReader provides a set of functions that consist of the transaction file readers.
	/// </summary>
	/// <remarks>
	/// BaseFileReader
	/// This is the interface of this class to be read by the file in EJ files.
	/// </remarks>
	public interface BaseFileReader
	{
		/// <summary>
		/// ReadLineToEnd() is implemented.
		/// </summary>
		string[] Readlines(int numberofLinesToRead);

		/// <summary>
		/// Read() is implemented.
		/// </summary>
		/// <exception cref="FileNotFoundException">Throws when the file is not found.</exception>
		/// <exception cref="FileLoadException">Throws when the permission is not granted to refer to the file.</exception>
		/// <exception cref=" IOException">Throws when an error occurred during read processing.</exception>
		byte[] ReadBytes(int numberofBytesToRead);

		/// <summary>
		/// Close() is implemented.
		/// </summary>
		/// <exception cref="FileNotFoundException">Throws when the file is not found.</exception>
		/// <exception cref="FileLoadException">Throws when the permission is not granted to refer to the file.</exception>
		void Close();
	}
}
