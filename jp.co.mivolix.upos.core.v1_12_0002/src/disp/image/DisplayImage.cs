/*
 * Keeps a set of numbered bitmaps for a display and turns a rectangle of one of them into a
 * display command. DisplayBitmap loads a file into the pending work image under the current
 * number, SaveWorkImage registers it through the base class and advances the counter, and
 * DeleteAllBitmap clears everything and resets numbering to 0x100. GetDisplayCommand validates the
 * rectangle, repacks its pixels in CreateCommandData and lets m_objCommand wrap them. Every public
 * operation locks on this instance.
 */
using System;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.image
{
	public class DisplayImage:CommonImage, BaseDisplayImage
	{
		/// <summary>
		/// Next number to hand out. It only advances when a work image is saved, so repeated
		/// DisplayBitmap calls without a save return the same number.
		/// </summary>
		protected int m_iImageNumber = 0x100;
		
		
		public DisplayImage():base()
		{
		}
		
		public override byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight)
		{
			lock (this)
			{
				// The image number is checked first, then the rectangle. Each failure throws code
				// 1004 naming the bad argument.
				RegistrationImageStruct regImage = null;
				byte[] commandData;
				byte[] returnData;

				//Get Image from registration images.
				regImage = SearchImage(iImageNumber);
				if (regImage == null)
				{
					throw new IllegalParameterException(1004, "iImageNumber");
				}
				if (iX < 0)
				{
					throw new IllegalParameterException(1004, "iX");
				}
				if (iY < 0)
				{
					throw new IllegalParameterException(1004, "iY");
				}
				// The rectangle must lie wholly inside the image. For a 64-pixel-wide image with
				// iX 60, iWidth may be at most 4.
				if (iWidth <= 0 || iX + iWidth > regImage.GetImageWidth())
				{
					throw new IllegalParameterException(1004, "iWidth");
				}
				if (iHeight <= 0 || iY + iHeight > regImage.GetImageHeight())
				{
					throw new IllegalParameterException(1004, "iHeight");
				}
				
				commandData = CreateCommandData(regImage, iX, iY, iWidth, iHeight);				
				returnData = m_objCommand.CreateDisplayImageCommand(iWidth, iHeight, commandData);
				return returnData;
			}
		}
		
		public virtual int DisplayBitmap(System.String strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			lock (this)
			{
				RegistrationImageStruct regImage;
				int iReturnValue;

				//Check for valid strFileName.
				if (strFileName == null)
				{
					throw new IllegalParameterException(1004, "strFileName");
				}
				if (strFileName.Equals(""))
				{
					throw new IllegalParameterException(1004, "strFileName");
				}
				
				//Create an Image
				regImage = null;
				regImage = CreateRegistrationImage(strFileName, iWidth, iAlignmentX, iAlignmentY);
				
				//Set Properties.
				regImage.SetImageNumber(m_iImageNumber);
				// Replaces any earlier work image that was not saved.
				m_objWorkImage = regImage;
				iReturnValue = m_iImageNumber;
				return iReturnValue;
			}
		}
		
		// Override SaveWorkImage
		public override void SaveWorkImage()
		{
			lock (this)
			{
				// The counter advances only when a work image was pending, so a save with nothing
				// pending does not skip a number.
				if (m_objWorkImage != null)
				{
					base.SaveWorkImage();
					//Increment m_iImageNumber
					m_iImageNumber += 1;
				}
			}
		}
		
		// Override DeleteAllBitmap
		public override void DeleteAllBitmap()
		{
			lock (this)
			{
				base.DeleteAllBitmap();
				//Reset m_iImageNumber.
				ResetImageNumber();
			}
		}
		
		//Reset ImageNumber.
		protected virtual void ResetImageNumber()
		{
			m_iImageNumber = 0x100;
		}
		
		// Create command data
		protected virtual byte[] CreateCommandData(RegistrationImageStruct objImage, int iX, int iY, int iWidth, int iHeight)
		{
		    // Source and output are both column-major with 8 pixels per byte and the top pixel in
		    // the most significant bit. Each column takes ceil(height/8) bytes.
		    int iBitSizeY;		// Bit size of specifing height
		    int iRowSizeA;		// Data size of imaging one column
		    byte[] objByteArray;	// Return value

		    int iIndex;
			int iDataIndex;
		    int iJ;

			//Set member variable
			iBitSizeY = (iHeight + 7) / 8;
			// The source stride uses the full image height. A 20-pixel-tall image gives (20+7)/8 =
			// 3 bytes per column, while a 10-pixel crop gives 2 output bytes per column.
			iRowSizeA = (objImage.GetImageHeight() + 7) / 8;
			byte[] objWorkByte = objImage.GetColumnImageData();
			
			//Create output data
			objByteArray = new byte[iBitSizeY * iWidth];
			
			//Set acquired data
			int iIndBase = 0x80;
			int iIndex1X = 0;
			int iIndex8Y = 0;
			for (iIndex = 0; iIndex < iWidth; iIndex++)
			{
				iIndex1X = (iIndex + iX) * iRowSizeA;
				iDataIndex = iIndex * iBitSizeY;
				for (iJ = 0; iJ < iHeight; iJ++)
				{
				iIndex8Y = (iJ + iY) / 8;
					// Tests the source pixel at row iJ+iY of column iIndex+iX. For example, iY 3
					// and iJ 6 read row 9, which is byte 1 with mask 0x80>>1 = 0x40, then set
					// output row 6, which is byte 0 with mask 0x80>>6 = 0x02.
					if ((objWorkByte[iIndex1X + iIndex8Y] & ((iIndBase >> (iJ + iY) % 8) & 0xFFF)) != 0)
					{
						iIndex8Y = iJ / 8;
						objByteArray[iDataIndex + iIndex8Y] |= (byte) ((iIndBase >> iJ % 8) & 0xFF);
					}
				}
			}
			
			//Return value
			return objByteArray;
		}
	}
}
