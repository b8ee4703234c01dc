/*
 * Holds everything prepared for one bitmap registration: setting and printing command bytes,
 * primary and custom colour planes in normal and rotated form, layout values, a checksum and the
 * command structs used to build commands. Reset returns every field to its default and also
 * initialises the object in the constructor, so a reset struct and a new one look the same. Clone
 * gives a deep copy that turns empty arrays into null. A few accessors normalise values as they
 * pass through.
 */
using System;
using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	public class SetBitmapStruct
	{
		private byte[] m_abySettingCommand;				// Setting command
		private byte[] m_abyPrintingCommand;			// Printing command
		private byte[][] m_abyPrimaryColorData;			// Image data (Primary color)
		private byte[][] m_abyCostomColorData;			// Image data (Costom1 color)
		private byte[][] m_abyPrimaryColorData90;		// 90 degrees rotation of image data (Primary color)
		private byte[][] m_abyCostomColorData90;		// 90 degrees rotation of image data (Costom1 color)
		private int m_iMaxPaperWidth;					// The maximum length
		/// <summary>
		/// -1 marks that no checksum has been computed; Reset restores it.
		/// </summary>
		private int m_iCheckSum = -1;					// Checksum;
		private bool m_bAdjustingWithDMA = false;		// Transport instructions for the ADJUST
		private int m_iAlignment = 0;					// Alignment
		private int m_iImageWidth = 0;					// Width of the image after processing
        protected int m_iImageHeight = 0;					// Height of the image after processing
		private string m_strFileName = "";              // File name		
		private ImageCommandStruct m_ImageCommandStruct = null;					// Struct for creating image command
		private ImageCommandStruct m_SidewayImageCommandStruct = null;			// Struct for creating image command (In 90 degrees rotation)
		private SidewayPrintImageStruct m_SidewayPrintImageStruct = null;		// Struct for sideway printing information

		/// <summary>
		/// Reset is virtual, so a subclass's override runs here, before the subclass constructor
		/// body.
		/// </summary>
		public SetBitmapStruct()
		{
			Reset();
		}
		/// <summary>
		/// Never returns null: a missing setting command is replaced by a stored empty array, so
		/// the field is no longer null after this call.
		/// </summary>
		public virtual byte[] GetSettingCommand()
		{
			if (m_abySettingCommand == null)
			{
				m_abySettingCommand = new byte[0];
			}
			return m_abySettingCommand;
		}
		public virtual void SetSettingCommand(byte[] abySettingCommand)
		{
			m_abySettingCommand = abySettingCommand;
		}
		/// <summary>
		/// Besides returning the printing command, this turns an empty setting command back into
		/// null. Merely reading the printing command can therefore change the setting command
		/// field.
		/// </summary>
		public virtual byte[] GetPrintingCommand()
		{
			if (m_abySettingCommand != null &&
				m_abySettingCommand.Length == 0)
			{
				m_abySettingCommand = null;
			}
			return m_abyPrintingCommand;
		}
		public virtual void SetPrintingCommand(byte[] abyPrintingCommand)
		{
			m_abyPrintingCommand = abyPrintingCommand;
		}
		public virtual byte[][] GetPrimaryColorData()
		{
			return m_abyPrimaryColorData;
		}
		public virtual void SetPrimaryColorData(byte[][] abyPrimaryColorData)
		{
			m_abyPrimaryColorData = abyPrimaryColorData;
		}
		public virtual byte[][] GetCustomColorData()
		{
			return m_abyCostomColorData;
		}
		public virtual void SetCustomColorData(byte[][] abyCostomColorData)
		{
			m_abyCostomColorData = abyCostomColorData;
		}
		public virtual byte[][] GetPrimaryColorData90()
		{
			return m_abyPrimaryColorData90;
		}
		public virtual void SetPrimaryColorData90(byte[][] abyPrimaryColorData)
		{
			m_abyPrimaryColorData90 = abyPrimaryColorData;
		}
		public virtual byte[][] GetCostomColorData90()
		{
			return m_abyCostomColorData90;
		}
		public virtual void SetCostomColorData90(byte[][] abyCostomColorData)
		{
			m_abyCostomColorData90 = abyCostomColorData;
		}
		public virtual int GetMaxPaperWidth()
		{
			return m_iMaxPaperWidth;
		}
		public virtual void SetMaxPaperWidth(int iMaxPaperWidth)
		{
			m_iMaxPaperWidth = iMaxPaperWidth;
		}
		public virtual bool GetAdjustingWithDMA()
		{
			return m_bAdjustingWithDMA;
		}
		public virtual void SetAdjustingWithDMA(bool bAdjustingWithDMA)
		{
			m_bAdjustingWithDMA = bAdjustingWithDMA;
		}
		public virtual int GetAlignment()
		{
			return m_iAlignment;
		}
		public virtual void SetAlignment(int iAlignment)
		{
			m_iAlignment = iAlignment;
		}
		public virtual int GetImageWidth()
		{
			return m_iImageWidth;
		}
		public virtual void SetImageWidth(int iImageWidth)
		{
			m_iImageWidth = iImageWidth;
		}
		public virtual int GetImageHeight()
		{
			return m_iImageHeight;
		}
		public virtual void SetImageHeight(int iImageHeight)
		{
			m_iImageHeight = iImageHeight;
		}
		public virtual int GetCheckSum()
		{
			return m_iCheckSum;
		}
		public virtual void SetCheckSum(int iCheckSum)
		{
			m_iCheckSum = iCheckSum;
		}
		public virtual ImageCommandStruct GetImageCommandStruct()
		{
			return m_ImageCommandStruct;
		}
		public virtual void SetImageCommandStruct(ImageCommandStruct imageCommandStruct)
		{
			m_ImageCommandStruct = imageCommandStruct;
		}
		public virtual ImageCommandStruct GetSidewayImageCommandStruct()
		{
			return m_SidewayImageCommandStruct;
		}
		public virtual void SetSidewayImageCommandStruct(ImageCommandStruct sidewayImageCommandStruct)
		{
			m_SidewayImageCommandStruct = sidewayImageCommandStruct;
		}
		public virtual SidewayPrintImageStruct GetSidewayPrintImageStruct()
		{
			return m_SidewayPrintImageStruct;
		}
		public virtual void SetSidewayPrintImageStruct(SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			m_SidewayPrintImageStruct = sidewayPrintImageStruct;
		}
		public virtual string GetFileName()
		{
			return m_strFileName;
		}
		/// <summary>
		/// Null is stored as an empty string, keeping the field non-null as Reset does.
		/// </summary>
		public virtual void SetFileName(string strFileName)
		{
			if(strFileName == null)
			{
				m_strFileName = "";
			} 
			else
			{
				m_strFileName = strFileName;
			}
		}
		/// <summary>
		/// Every field returns to its initial value, including checksum -1 and an empty file name.
		/// Subclasses extend this by overriding.
		/// </summary>
		public virtual void Reset()
		{
			m_abySettingCommand = null;
			m_abyPrintingCommand = null;
			m_abyPrimaryColorData = null;
			m_abyCostomColorData = null;
			m_abyPrimaryColorData90 = null;
			m_abyCostomColorData90 = null;
			m_iMaxPaperWidth = 0;
			m_bAdjustingWithDMA = false;
			m_iAlignment = 0;
			m_iImageWidth = 0;
			m_iImageHeight = 0;
			m_iCheckSum = -1;
			m_ImageCommandStruct = null;		
			m_SidewayImageCommandStruct = null;	
			m_SidewayPrintImageStruct = null;
			m_strFileName = "";
		}
		/// <summary>
		/// Copies each array and nested struct into new objects, so the copy shares no arrays with
		/// this one. Empty command and image arrays come back as null. The file name is not copied,
		/// so the copy keeps the empty name set by Reset. The result is always a plain
		/// SetBitmapStruct, so subclasses override this to keep their type.
		/// </summary>
		public virtual object Clone()
		{
			SetBitmapStruct objSetBitmapStruct = new SetBitmapStruct();
			objSetBitmapStruct.SetImageHeight(m_iImageHeight);
			objSetBitmapStruct.SetImageWidth(m_iImageWidth);
			objSetBitmapStruct.SetAdjustingWithDMA(m_bAdjustingWithDMA);
			objSetBitmapStruct.SetAlignment(m_iAlignment);
			objSetBitmapStruct.SetMaxPaperWidth(m_iMaxPaperWidth);
			objSetBitmapStruct.SetCheckSum(m_iCheckSum);
			if(m_abyPrintingCommand == null ||
				m_abyPrintingCommand.Length == 0)
			{
				objSetBitmapStruct.SetPrintingCommand(null);
			}
			else
			{
				byte[] abyTempByte = new byte[m_abyPrintingCommand.Length];
				Array.Copy(m_abyPrintingCommand, 0, abyTempByte, 0, m_abyPrintingCommand.Length);
				objSetBitmapStruct.SetPrintingCommand(abyTempByte);
			}
			if (m_abySettingCommand == null ||
				m_abySettingCommand.Length == 0)
			{
				objSetBitmapStruct.SetSettingCommand(null);
			}
			else
			{
				byte[] abyTempByte = new byte[m_abySettingCommand.Length];
				Array.Copy(m_abySettingCommand, 0, abyTempByte, 0, m_abySettingCommand.Length);
				objSetBitmapStruct.SetSettingCommand(abyTempByte);
			}
			if(m_abyPrimaryColorData == null ||
				m_abyPrimaryColorData.Length == 0)
			{
				objSetBitmapStruct.SetPrimaryColorData(null);
			}
			else
			{
				objSetBitmapStruct.SetPrimaryColorData(CreateByteArrayClone(m_abyPrimaryColorData));
			}
			if(m_abyCostomColorData == null ||
				m_abyCostomColorData.Length == 0)
			{
				objSetBitmapStruct.SetCustomColorData(null);
			}
			else
			{
				objSetBitmapStruct.SetCustomColorData(CreateByteArrayClone(m_abyCostomColorData));
			}
			if(m_abyPrimaryColorData90 == null ||
				m_abyPrimaryColorData90.Length == 0)
			{
				objSetBitmapStruct.SetPrimaryColorData90(null);
			}
			else
			{
				objSetBitmapStruct.SetPrimaryColorData90(CreateByteArrayClone(m_abyPrimaryColorData90));
			}
			if(m_abyCostomColorData90 == null ||
				m_abyCostomColorData90.Length == 0)
			{
				objSetBitmapStruct.SetCostomColorData90(null);
			}
			else
			{
				objSetBitmapStruct.SetCostomColorData90(CreateByteArrayClone(m_abyCostomColorData90));
			}

			if (m_ImageCommandStruct == null)
			{
				objSetBitmapStruct.SetImageCommandStruct(null);
			}
			else
			{
				objSetBitmapStruct.SetImageCommandStruct((ImageCommandStruct)m_ImageCommandStruct.Clone());
			}
			if (m_SidewayImageCommandStruct == null)
			{
				objSetBitmapStruct.SetSidewayImageCommandStruct(null);
			}
			else
			{
				objSetBitmapStruct.SetSidewayImageCommandStruct((ImageCommandStruct)m_SidewayImageCommandStruct.Clone());
			}
			if (m_SidewayPrintImageStruct == null)
			{
				objSetBitmapStruct.SetSidewayPrintImageStruct(null);
			}
			else
			{
				objSetBitmapStruct.SetSidewayPrintImageStruct((SidewayPrintImageStruct)m_SidewayPrintImageStruct.Clone());
			}

			return objSetBitmapStruct;
		}
		/// <summary>
		/// A null row would throw when its length is read. Within this code, callers pass only
		/// non-null, non-empty outer arrays.
		/// </summary>
		protected virtual byte[][] CreateByteArrayClone(byte[][] abyOrgData)
		{
			// Every row is sized from its own source row, so rows of any length are copied as they are.
			byte[][] abyCloneData = new byte[abyOrgData.Length][];
			for (int i = 0; i < abyOrgData.Length; i++)
			{
				abyCloneData[i] = new byte[abyOrgData[i].Length];
			}
			for (int i = 0; i < abyOrgData.Length; i++)
			{
				Array.Copy(abyOrgData[i], 0, abyCloneData[i], 0, abyOrgData[i].Length);
			}
			return abyCloneData;
		}
	}
}
