namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image
{
	/// <summary>
	/// Summary description for DisplayImageCommand.
	/// </summary>
	public class DisplayImageCommand
	{
		/// <summary> Command header of US_F_ </summary>
		protected byte[] m_abyUS_F_Header = new byte[] {31, 40, 70};
		
		/// <summary>
		/// The image display command is created. 
		/// </summary>
		/// <param name="iWidth">int 
		/// Width of image</param>
		/// <param name="iHeight">int 
		/// Height of image</param>
		/// <param name="abyData">byte[] 
		/// Print data</param>
		/// <returns>The image display command is created. 
		/// </returns>
		public virtual byte[] CreateDisplayImageCommand(int iWidth, int iHeight, byte[] abyData)
		{
			
			// Length field: two bytes, low byte first, then a function byte.
			byte[] abyNumberOfBytes = new byte[3];
			
			byte[] abyImageInformation = new byte[7];
			
			abyImageInformation[0] = 0x30;
			abyImageInformation[1] = 1;
			abyImageInformation[2] = 1;
			abyImageInformation[3] = (byte) (iWidth & 0xFF);
			// The width and height are sent as 16-bit values, low byte first. Values above 65535
			// are truncated.
			abyImageInformation[4] = (byte) ((iWidth >> 8 & 0xFF));
			abyImageInformation[5] = (byte) (iHeight & 0xFF);
			abyImageInformation[6] = (byte) ((iHeight >> 8 & 0xFF));
			
			//   : Command information (7 bytes) + Print data + 1 byte of margin
			
			int iLength = abyImageInformation.Length + abyData.Length + 1;
			abyNumberOfBytes[0] = (byte) ( (iLength & 0xFF));
			abyNumberOfBytes[1] = (byte) ((iLength >> 8 & 0xFF));
			abyNumberOfBytes[2] = 0x05;
			
			//The transmission data are stored
			System.IO.MemoryStream objStream = new System.IO.MemoryStream();
			
			//US F
			WriteStream(objStream, m_abyUS_F_Header);
			WriteStream(objStream, abyNumberOfBytes);
			//Command information
			WriteStream(objStream, abyImageInformation);
			//Print data
			WriteStream(objStream, abyData);
			
			//The transmission data are acquired
			byte[] abyCommand = DestroyStream(objStream);
			
			objStream = null;
			
			return abyCommand;
		}
		
		/// <summary>
		/// The image download command is created. 
		/// </summary>
		/// <param name="iDownloadCount">int 
		/// Number of download</param>
		/// <param name="abyDownloadData">byte[] 
		/// Image data</param>
		/// <returns>The image download command is created. 
		/// </returns>
		public virtual byte[] CreateDownloadImageCommand(int iDownloadCount, byte[] abyDownloadData)
		{
			
			byte[] abyNumberOfBytes = new byte[4];
			
			//Number of margins FG number of operations Variable bytes 
            //2 1 Variable bytes
			int iLength = abyDownloadData.Length + 2;
			abyNumberOfBytes[0] = (byte) (iLength & 0xFF);
			abyNumberOfBytes[1] = (byte) ((iLength >> 8 & 0xFF));
			
			abyNumberOfBytes[2] = 0x02;
			// Only the low byte of the count is sent, so 256 becomes 0.
			abyNumberOfBytes[3] = (byte) (iDownloadCount & 0xFF);
			
			//The transmission data are stored
			System.IO.MemoryStream objStream = new System.IO.MemoryStream();
			
			//US (F
			WriteStream(objStream, m_abyUS_F_Header);
			WriteStream(objStream, abyNumberOfBytes);
			//Print data
			WriteStream(objStream, abyDownloadData);
			
			//The transmission data are acquired
			byte[] abyCommand = DestroyStream(objStream);
			objStream = null;
			
			return abyCommand;
		}
		
		/// <summary>
		/// The image display command is created. 
		/// </summary>
		/// <param name="iNumber">int 
		/// Number of macro image</param>
		/// <param name="iStartX">int 
		/// Start column of printing</param>
		/// <param name="iStartY">int 
		/// Start row of printing</param>
		/// <param name="iWidth">int 
		/// Width of image</param>
		/// <param name="iHeight">int 
		/// Height of image</param>
		/// <returns>The image display command is created. 
		/// </returns>
		public virtual byte[] CreateShowImageCommand(int iNumber, int iStartX, int iStartY, int iWidth, int iHeight)
		{
			
			byte[] abyNumberOfBytes = new byte[14];
			
            //Number of margins FG number of operations
            // 2 1
			abyNumberOfBytes[0] = 12;
			abyNumberOfBytes[1] = 0;
			
			abyNumberOfBytes[2] = 0x03;
			abyNumberOfBytes[3] = (byte) (iNumber & 0xFF);
			//Binary image
			abyNumberOfBytes[4] = 1;
			//Normal
			abyNumberOfBytes[5] = 1;
			//Start of image drawing: Start column
			abyNumberOfBytes[6] = (byte) (iStartX & 0xFF);
			abyNumberOfBytes[7] = (byte) ((iStartX >> 8 & 0xFF));
			//Start of image drawing: Start row
			abyNumberOfBytes[8] = (byte) (iStartY & 0xFF);
			abyNumberOfBytes[9] = (byte) ((iStartY >> 8 & 0xFF));
			//Vertical and horizontal dot print size
			abyNumberOfBytes[10] = (byte) (iWidth & 0xFF);
			abyNumberOfBytes[11] = (byte) ((iWidth >> 8 & 0xFF));
			abyNumberOfBytes[12] = (byte) (iHeight & 0xFF);
			abyNumberOfBytes[13] = (byte) ((iHeight >> 8 & 0xFF));
			
			//The transmission data are stored
			System.IO.MemoryStream objStream = new System.IO.MemoryStream();
			
			//US (F
			WriteStream(objStream, m_abyUS_F_Header);
			WriteStream(objStream, abyNumberOfBytes);
			
			//The transmission data are acquired
			byte[] abyCommand = DestroyStream(objStream);
			
			objStream = null;
			
			return abyCommand;
		}
		
		/// <summary>
		/// Data are written in the stream. 
		/// </summary>
		/// <param name="objStream">MemoryStream 
		/// Stream to be written to</param>
		/// <param name="abyData">byte[] 
		/// Data to be written in the stream</param>
		protected virtual void  WriteStream(System.IO.MemoryStream objStream, byte[] abyData)
		{
			try
			{
				objStream.Write(abyData, 0, abyData.Length);
			}
			catch (System.IO.IOException)
			{
			}
		}
		
		/// <summary>
		/// The output data are acquired. The stream is closed. 
		/// </summary>
		/// <param name="objStream">MemoryStream 
		/// Stream</param>
		/// <returns>The output data are acquired. 
		/// </returns>
		protected virtual byte[] DestroyStream(System.IO.MemoryStream objStream)
		{
			// The bytes are taken before Close, because ToArray still works on a closed
			// MemoryStream but the stream is not reused.
			byte[] abyData = objStream.ToArray();
			
			try
			{
				objStream.Close();
			}
			catch (System.IO.IOException)
			{
			}
			return abyData;
		}
	}
}
