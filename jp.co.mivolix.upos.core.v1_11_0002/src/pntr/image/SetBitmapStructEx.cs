// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/image/SetBitmapStructEx.cs: SetBitmapEx names it and core v1_11_0002 holds no copy of it.
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	/// <summary>
	/// Adds the speed command that is sent before a united barcode image. Clone and Reset both
	/// cover the extra field.
	/// </summary>
	public class SetBitmapStructEx : SetBitmapStruct
	{
		protected byte[] m_abyUniteDataSpeedCommand;


		public SetBitmapStructEx():base()
		{
		}

		public byte[] GetUniteDataSpeedCommand()
		{
			return m_abyUniteDataSpeedCommand;
		}
		public void SetUniteDataSpeedCommand(byte[] abyUniteDataSpeedCommand)
		{
			m_abyUniteDataSpeedCommand = abyUniteDataSpeedCommand;
		}


		/// <summary>
		/// Copies every base field itself and does not call base.Clone. Any field added to
		/// SetBitmapStruct must be added here as well.
		/// </summary>
		public override object Clone()
		{
			SetBitmapStructEx objSetBitmapStruct = new SetBitmapStructEx();

			objSetBitmapStruct.SetImageHeight(this.GetImageHeight());
			objSetBitmapStruct.SetImageWidth(this.GetImageWidth());
			objSetBitmapStruct.SetAdjustingWithDMA(this.GetAdjustingWithDMA());
			objSetBitmapStruct.SetAlignment(this.GetAlignment());
			objSetBitmapStruct.SetMaxPaperWidth(this.GetMaxPaperWidth());
			objSetBitmapStruct.SetCheckSum(this.GetCheckSum());

			// The speed command is cloned only when it is present. Otherwise the copy keeps the
			// null it got from its constructor.
			if (m_abyUniteDataSpeedCommand != null)
			{
				objSetBitmapStruct.SetUniteDataSpeedCommand((byte[])m_abyUniteDataSpeedCommand.Clone());
			}

			// GetPrintingCommand can turn an empty setting command back into null as a side
			// effect. The setting command is therefore read only after this point.
			if (this.GetPrintingCommand() == null ||
				this.GetPrintingCommand().Length == 0)
			{
				objSetBitmapStruct.SetPrintingCommand(null);
			}
			else
			{
				byte[] abyTempByte = new byte[this.GetPrintingCommand().Length];
				Array.Copy(this.GetPrintingCommand(), 0, abyTempByte, 0, this.GetPrintingCommand().Length);
				objSetBitmapStruct.SetPrintingCommand(abyTempByte);
			}

			// GetSettingCommand replaces a null command with an empty array, so the array read
			// here is never null; a missing command comes out as length 0 and is stored as null.
			byte[] abySetting = new byte[this.GetSettingCommand().Length];
			abySetting = this.GetSettingCommand();

			if (abySetting == null ||
				abySetting.Length == 0)
			{
				objSetBitmapStruct.SetSettingCommand(null);
			}
			else
			{
				byte[] abyTempByte = new byte[abySetting.Length];
				Array.Copy(abySetting, 0, abyTempByte, 0, abySetting.Length);
				objSetBitmapStruct.SetSettingCommand(abyTempByte);
			}

			byte[][] test = null;

			test = this.GetPrimaryColorData();
			if (test == null ||
				test.Length == 0)
			{
				objSetBitmapStruct.SetPrimaryColorData(null);
			}
			else
			{
				objSetBitmapStruct.SetPrimaryColorData(CreateByteArrayClone(test));
			}

			test = this.GetCustomColorData();
			if (test == null ||
				test.Length == 0)
			{
				objSetBitmapStruct.SetCustomColorData(null);
			}
			else
			{
				objSetBitmapStruct.SetCustomColorData(CreateByteArrayClone(test));
			}

			test = this.GetPrimaryColorData90();
			if (test == null ||
				test.Length == 0)
			{
				objSetBitmapStruct.SetPrimaryColorData90(null);
			}
			else
			{
				objSetBitmapStruct.SetPrimaryColorData90(CreateByteArrayClone(test));
			}
			test = this.GetCostomColorData90();
			if (test == null ||
				test.Length == 0)
			{
				objSetBitmapStruct.SetCostomColorData90(null);
			}
			else
			{
				objSetBitmapStruct.SetCostomColorData90(CreateByteArrayClone(test));
			}


			ImageCommandStruct struct_ImageCommand = null;

			
			struct_ImageCommand = this.GetImageCommandStruct();
			if (struct_ImageCommand == null)
			{
				objSetBitmapStruct.SetImageCommandStruct(null);
			}
			else
			{
				objSetBitmapStruct.SetImageCommandStruct((ImageCommandStruct)struct_ImageCommand.Clone());
			}

			
			struct_ImageCommand = this.GetSidewayImageCommandStruct();
			if (struct_ImageCommand == null)
			{
				objSetBitmapStruct.SetSidewayImageCommandStruct(null);
			}
			else
			{
				objSetBitmapStruct.SetSidewayImageCommandStruct((ImageCommandStruct)struct_ImageCommand.Clone());
			}

			SidewayPrintImageStruct SidewayPrint = this.GetSidewayPrintImageStruct();
			if (SidewayPrint == null)
			{
				objSetBitmapStruct.SetSidewayPrintImageStruct(null);
			}
			else
			{
				objSetBitmapStruct.SetSidewayPrintImageStruct((SidewayPrintImageStruct)SidewayPrint.Clone());
			}

			return objSetBitmapStruct;
		}

		/// <summary>
		/// Also clears the speed command. Without this, a reused temporary struct would apply a
		/// stale prefix to the next registration.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			m_abyUniteDataSpeedCommand = null;
		}

	}
}
