using System;
using jp.co.mivolix.upos.core.v1_12_0002.disp;
using jp.co.mivolix.upos.core.v1_12_0002.disp.image;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.io
{
	
	/// <summary> Power state change event.</summary>
	public class DisplayStatusEvent : System.EventArgs
	{
		/// <summary>
		/// Power status.
		/// </summary>
		protected int m_iPowerStatus;
		
		/// <summary>
		/// Power status event.
		/// </summary>
		protected int m_iEventPowerStatus;
		
		/// <summary> Builder</summary>
		/// <param name="iPowerStatus">Power status.</param>
		/// <param name="iEventPowerStatus">Power status event.</param>
		/// <param name="objSource">Event sender.</param>
		public DisplayStatusEvent(int iPowerStatus, int iEventPowerStatus, System.Object objSource)
		{
			// objSource is accepted but not stored, so the event carries no sender.
			this.m_iPowerStatus = iPowerStatus;
			this.m_iEventPowerStatus = iEventPowerStatus;
		}
		
		/// <summary> Returns the power state.</summary>
		/// <returns>POWER_STATUS_xxxx</returns>
		public virtual int GetPowerStatus()
		{
			return this.m_iPowerStatus;
		}
		
		/// <summary> Returns the event power state.</summary>
		/// <returns> Command power state.</returns>
		public virtual int GetEventPowerStatus()
		{
			return this.m_iEventPowerStatus;
		}
	}
}

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.image
{
	
	/// <summary>
	/// Class for analyzing the information specified by the SetBitmap.
	/// </summary>
	public class SetImage : CommonImage, BaseSetImage
	{
		/// <summary>
		/// Maximum buffer size for image registration.
		/// </summary>
		protected int m_iMaxBufferSize;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public SetImage()
		{
			// Default limit of 4096 bytes for the summed column data of all registered images;
			// SetMaxBufferSize changes it.
			m_iMaxBufferSize = 4096;
		}
		
		/// <summary>
		/// Sets the maximum buffer size for image registration.
		/// </summary>
		/// <param name="iSize">Buffer size.</param>
		public virtual void SetMaxBufferSize(int iSize)
		{
			lock (this)
			{
				m_iMaxBufferSize = iSize;
			}
		}
		
		/// <summary>
		/// Compiles a command to display the image.
		/// </summary>
		/// <param name="iImageNumber">Image number to display.</param>
		/// <param name="iX">Display start coordinate.</param>
		/// <param name="iY">Display start coordinate.</param>
		/// <param name="iWidth">Width to display.</param>
		/// <param name="iHeight">Height to display.</param>
		/// <returns>Command.</returns>
		public override byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight)
		{
			lock (this)
			{
				// Looks up by the caller's image number, then sends the device number assigned by
				// UpdateNumber.
				DownloadImageStruct objImage = (DownloadImageStruct) SearchImage(iImageNumber);
				
				if (objImage == null)
				{
					// Invalid argument(Image number)
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iImageNumber");
				}

				if (iX < 0)
				{
					// Invalid argument(X coordinate)
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iX");
				}

				if (iY < 0)
				{
					// Invalid argument(Y coordinate)
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iY");
				}

				// The +1 allows X + width to reach width+1, e.g. width 100 at X 1 passes, so the
				// origin is treated as 1-based.
				if (iWidth <= 0 || iX + iWidth > objImage.GetImageWidth() + 1)
				{
					// Invalid argument(Width)
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iWidth");
				}
                
				// Same 1-based bound as width, applied to the image height.
				if (iHeight <= 0 || iY + iHeight > objImage.GetImageHeight() + 1)
				{
					// Invalid argument(Height)
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iHeight");
				}

				int iDeviceImageNumber = objImage.GetDeviceNumber();
				return m_objCommand.CreateShowImageCommand(iDeviceImageNumber, iX, iY, iWidth, iHeight);
			}
		}
		
		/// <summary>
		/// Compiles the image registration command.
		/// </summary>
		/// <returns>Command data.</returns>
		public virtual byte[] GetDownloadCommand()
		{
			lock (this)
			{
				int iImageCount = 0;
				if (m_vImage != null)
				{
					iImageCount = m_vImage.Count;
				}
                
				// The work image is skipped in the loop and appended last, so a replaced number is
				// sent once and in last place.
				int iWorkImageNumber = 0;
				if (m_objWorkImage != null)
				{
					iWorkImageNumber = m_objWorkImage.GetImageNumber();
				}

				int iDownloadImageCount = 0;
				System.IO.MemoryStream objCommandStm = new System.IO.MemoryStream();
				RegistrationImageStruct objImage = null;
				// Once all, it returns the maximum.
				for (int i = 0; i < iImageCount; i++)
				{
					objImage = (RegistrationImageStruct) m_vImage[i];
					if (objImage.GetImageNumber() != iWorkImageNumber)
					{
						// Create download command from DownloadImageStruct and add it to the stream.
						CreateCommandDataAndAddStream(objImage, objCommandStm);
						iDownloadImageCount++;
					}
				}
                
				if (m_objWorkImage != null)
				{
					// Create download command from RegistrationImageStruc and add it to the stream.
					CreateCommandDataAndAddStream(m_objWorkImage, objCommandStm);
					iDownloadImageCount++;
				}
                
				byte[] abyCommand = new byte[]{};
				// Without images an empty array is returned instead of a command with a count of
				// zero.
				if (iDownloadImageCount != 0)
				{
					abyCommand = m_objCommand.CreateDownloadImageCommand(iDownloadImageCount, objCommandStm.ToArray());
				}
				try
				{
					objCommandStm.Close();
				}
				catch (System.IO.IOException)
				{
				}
				objCommandStm = null;
				
				return abyCommand;
			}
		}
		
		/// <summary>
		/// Update the device number.
		///<p>
		/// Once the current register number exit, and regress the maximum number.
		///</p>
		/// </summary>
		public virtual void UpdateNumber()
		{
			lock (this)
			{
				// Device numbers run from 1 in list order, skipping the work image, which gets the
				// next number; this matches the order GetDownloadCommand writes.
				int iNumber = 1;
				int iWorkImageNumber = 0;
				if (m_objWorkImage != null)
				{
					iWorkImageNumber = m_objWorkImage.GetImageNumber();
				}

				DownloadImageStruct objImage = null;
				if (m_vImage != null)
				{
					// Once all, it returns the maximum.
					int iImageCount = m_vImage.Count;
					for (int i = 0; i < iImageCount; i++)
					{
						objImage = (DownloadImageStruct) m_vImage[i];
						if (iWorkImageNumber != objImage.GetImageNumber())
						{
							objImage.SetDeviceNumber(iNumber);
							iNumber++;
						}
					}
				}

				if (m_objWorkImage != null)
				{
					((DownloadImageStruct)m_objWorkImage).SetDeviceNumber(iNumber);
				}
			}
		}
		
		/// <summary>
		/// It registers referring to designated information in the image registration area.
		/// </summary>
		/// <param name="iBitmapNumber">Registration number.</param>
		/// <param name="strFileName">File name.</param>
		/// <param name="iWidth">Width of the vertical stripe.</param>
		/// <param name="iAlignmentX">Alignment left and right.</param>
		/// <param name="iAlignmentY">Alignment top and bottom.</param>
		public virtual void  SetBitmap(int iBitmapNumber, System.String strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			lock (this)
			{
				// Accepts numbers 1 to 100 only.
				if (iBitmapNumber <= 0 || 100 < iBitmapNumber)
				{
					// Invalid argument
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iBitmapNumber");
				}
				if (strFileName == null)
				{
					// Invalid argument
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strFileName");
				}
				// An empty file name deletes that registration instead of loading one.
				if (strFileName.Equals(""))
				{
					DeleteBitmap(iBitmapNumber);
					return ;
				}
                
				// Creates object for registering image information.
				DownloadImageStruct objImage = null;
                
				// The new image becomes the work image only after the buffer check passes, so a
				// rejected image leaves the previous work image in place.
				objImage = (DownloadImageStruct) CreateRegistrationImage(strFileName, iWidth, iAlignmentX, iAlignmentY);
				objImage.SetImageNumber(iBitmapNumber);

				// Confirms the downloaded buffer size.
				CheckDownloadBuffer(objImage);

				// Stores the image information for work.
				m_objWorkImage = objImage;
			}
		}
		
		protected override RegistrationImageStruct CreateRegistrationInstance()
		{
			return new DownloadImageStruct();
		}
		
		/// <summary>
		/// Create command from DownloadImageStruct and add it to the stream.
		/// </summary>
		/// <param name="objImage">Image information to register.</param>
		/// <param name="objStream">Stream to store the registration information.</param>
		protected virtual void  CreateCommandDataAndAddStream(RegistrationImageStruct objImage, System.IO.MemoryStream objStream)
		{
			int iImageHeight = 0;
			int iImageWidth = 0;
			byte[] abyByteData = new byte[4];
			iImageWidth = objImage.GetImageWidth();
			iImageHeight = objImage.GetImageHeight();
			// Header is width then height, each as 16-bit little-endian, e.g. width 300 gives 0x2C
			// 0x01; values above 65535 are cut short.
			abyByteData[0] = (byte)(iImageWidth & 0xff);
			abyByteData[1] = (byte)((iImageWidth >> 8) & 0xff);
			abyByteData[2] = (byte)(iImageHeight & 0xff);
			abyByteData[3] = (byte)((iImageHeight >> 8) & 0xff);
			try
			{
				objStream.Write(abyByteData, 0, abyByteData.Length);
				byte[] abyColData = objImage.GetColumnImageData();
				objStream.Write(abyColData, 0, abyColData.Length);
			}
			catch (System.IO.IOException)
			{
				// Anything to do!!
			}
		}
		
		/// <summary>
		/// Confirms the downloaded buffer size.
		/// </summary>
		/// <param name="objNewImage">The new image to register.</param>
		protected virtual void  CheckDownloadBuffer(RegistrationImageStruct objNewImage)
		{
			int iBufferSize = 0;
			// Total image data size which has registered
			if (m_vImage != null)
			{
				// Image number of excluding the are registering.
                RegistrationImageStruct objImage = null;
				// Once all, it returns the maximum.
				int iImageCount = m_vImage.Count;
				for (int i = 0; i < iImageCount; i++)
				{
					objImage = (RegistrationImageStruct) m_vImage[i];
					// The existing entry with the same number is left out of the total because the
					// new image replaces it.
					if (objImage.GetImageNumber() != objNewImage.GetImageNumber())
					{
						iBufferSize = iBufferSize + objImage.GetColumnImageData().Length;
					}
				}
			}
			// Total image data size which register new.
			iBufferSize = iBufferSize + objNewImage.GetColumnImageData().Length;

			// Throws code 4 when the total exceeds the limit; equal to the limit is allowed.
			if (iBufferSize > m_iMaxBufferSize)
			{
				throw new DisplayImageException(4, "The registration area of the device became full.");
			}
		}
	}
}
