// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/ej/io/files/BaseFileWriter.cs).
using System;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.files
{
	/// <summary>
	/// The BaseFileWriter provides a set of functions that consist of the transaction file writers.
	/// </summary>
	/// <remarks>
	/// BaseFileWriter
	/// This is the interface of this class to write by the file in System Driver's file.
	/// </remarks>
	public interface BaseFileWriter
	{
		/// <summary>
		/// WriteLine() is implemented.
		/// </summary>
		/// <exception cref="ObjectDisposedException">Throws when the specified file is closed.</exception>
		/// <exception cref="IOCtrlException">Throws when an non specified error occurred writing to file.</exception>
		/// <exception cref="IOException">Throws when an error occurred writing to file.</exception>
		void Writelines (string[] stringsToWrite);
	
		/// <summary>
		/// WriteBytes() is implemented.
		/// </summary>
		/// <exception cref="ObjectDisposedException">Throws when the specified file is closed.</exception>
		/// <exception cref="IOCtrlException">Throws when an non specified error occurred writing to file.</exception>
		/// <exception cref="IOException">Throws when an error occurred writing to file.</exception>
		void WriteBytes(byte[] bytesToWrite);

		/// <summary>
		/// Flush() is implemented.
		/// </summary>
		/// <exception cref="ObjectDisposedException">Throws when the specified file is closed.</exception>
		/// <exception cref="IOCtrlException">Throws when an non specified error occurred writing to file.</exception>
		/// <exception cref="IOException">Throws when an error occurred writing to file.</exception>
		void Flush ();

		/// <summary>
		/// So that the instance can be released.
		/// </summary>
		/// <exception cref="ObjectDisposedException">Throws when the specified file is closed.</exception>
		/// <exception cref="IOCtrlException">Throws when an non specified error occurred writing to file.</exception>
		/// <exception cref="IOException">Throws when significant inconvenience to subsequent processes can occur.</exception>
		void Close();
		
	}
}
