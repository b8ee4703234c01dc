using System;
using System.IO;


namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.files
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
