/*
 * Reads lines or raw bytes from one FileStream through a BinaryReader and a StreamReader that both
 * wrap it. Each read locks on the stream so concurrent reads do not interleave, and any read
 * failure is rethrown as EJException code 8. Close closes both readers, which also closes the
 * underlying stream.
 */
using System;
using System.IO;
using System.Text;
using jp.co.mivolix.upos.core.v1_12_0002;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.files
{
	public class FileReader : BaseFileReader
	{
		protected System.IO.FileStream m_filestream;
		protected System.Text.Encoding m_Encoding;
		protected System.IO.BinaryReader m_binaryReader;
		protected System.IO.StreamReader m_stringReader;
		public FileReader(System.IO.FileStream filestream, System.Text.Encoding encoding)
		{
			m_Encoding = encoding;
			m_filestream = filestream;
			m_binaryReader = new System.IO.BinaryReader(filestream);
			m_stringReader = new System.IO.StreamReader(filestream, encoding);
		}
		public virtual string[] Readlines(int numberofLinesToRead)
		{
			// A negative count makes this allocation throw OverflowException before the try block,
			// so no EJException is raised for it.
			string[] lines = new string[numberofLinesToRead];
			try
			{
				lock(m_filestream)
				{
					for (int l = 0; l < numberofLinesToRead; l++)
					{
						// After end of file ReadLine returns null, so the array keeps its full
						// length with null entries at the end.
						lines[l] = m_stringReader.ReadLine();
					}
				}
			}
			catch (System.Exception)
			{
				throw new EJException(8, "Error reading from a file");
			}
			return lines;
		}
		public virtual byte[] ReadBytes(int numberofBytesToRead)
		{
			byte[] content;
			try
			{
				lock(m_filestream)
					content = m_binaryReader.ReadBytes(numberofBytesToRead);
			}
			catch (System.Exception)
			{
				throw new EJException(8, "Error reading from a file");
			}
			return content;
		}
		public virtual void Close()
		{
			if (m_binaryReader != null)
			{
				m_binaryReader.Close();
			}
			if (m_stringReader != null)
			{
				m_stringReader.Close();
			}
		}
	}
}
