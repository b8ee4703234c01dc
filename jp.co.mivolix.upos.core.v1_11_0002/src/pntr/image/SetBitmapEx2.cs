namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image {
	/// <summary>
	/// <p>Implementation class of SetBitmap for USB Hub Printer.</p>
	/// </summary>
	/// <since> Common-V1.0.0</since>
	public class SetBitmapEx2 : SetBitmap {
		/// <summary>
		/// <p>Constructor</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public SetBitmapEx2() : base() {
		}

		/// <summary>
		/// <p>Retrieves the PageModeImageStruct class object of the defined specified directions from PrintBitmap.</p>
		/// <p>If no data is returned, returns null.</p>
		/// </summary>
		/// <param name="iRegistNum">A bitmap registration number to create print data</param>
		/// <param name="iDirection">Rotation Value</param>
		/// <param name="iAlignment">Alignment</param>
		/// <param name="iMaxWidth">Maximum width of page mode area</param>
		/// <returns>Returns PageModeImageStruct object created from the specified bitmap.</returns>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
		/// <p>When the method parameters exceed the specified range.</p>
		/// </exception>
		/// <since> Common-V1.0.0</since>
		public override PageModeImageStruct GetPageModeImageStruct(int iRegistNum, int iDirection, int iAlignment, int iMaxWidth) {
			// Registration numbers run from 1 to 20 and index m_SetBitmapStruct at iRegistNum - 1,
			// so 1 maps to slot 0 and 20 to slot 19.
			if (iRegistNum < 1 || iRegistNum > 20) {
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
			}
			// Directions 1 and 3 both print through the normal image with target 1; directions 2
			// and 4 ask for the sideway image with targets 258 and 257.
			int target = iDirection;
			bool retuenToSideway = false;
			switch (iDirection) {
				case 1:
					target = 1;
					retuenToSideway = false;
					break;

				// The target value is chosen here and is kept even if the sideway image is later
				// dropped for the normal one.
				case 4:
					target = 257;
					retuenToSideway = true;
					break;

				case 2:
					target = 258;
					retuenToSideway = true;
					break;

				case 3:
					target = 1;
					retuenToSideway = false;
					break;

				default:
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRotateMode");
			}

			SetBitmapStruct objSetBitmapInfo = m_SetBitmapStruct[iRegistNum - 1];
			ImageCommandStruct objImageCommand = null;
			// The sideway image is kept only if it exists and either has bit 256 set in its
			// command type or is flagged for page mode; otherwise the normal image is tried.
			if (retuenToSideway) {
				objImageCommand = objSetBitmapInfo.GetSidewayImageCommandStruct();
				if (objImageCommand == null) {
					retuenToSideway = false;
				} else {
					if ((objImageCommand.GetCommandType() & 256) != 256) {
						if (!objImageCommand.GetPageMode()) {
							retuenToSideway = false;
						}
					}
				}
			}
			if (!retuenToSideway) {
				objImageCommand = objSetBitmapInfo.GetImageCommandStruct();
				if (objImageCommand == null) {
					return null;
				}
				// A normal image with neither bit 256 nor page mode falls back to the sideway
				// image, which is accepted only when its height and width scales are equal and it
				// has bit 256 or page mode.
				if ((objImageCommand.GetCommandType() & 256) != 256) {
					if (!objImageCommand.GetPageMode()) {
						objImageCommand = objSetBitmapInfo.GetSidewayImageCommandStruct();
						if (objImageCommand == null) {
							return null;
						}
						if (objImageCommand.GetHeightScale() != objImageCommand.GetWidthScale()) {
							return null;
						} else {
							if ((objImageCommand.GetCommandType() & 256) != 256) {
								if (!objImageCommand.GetPageMode()) {
									return null;
								}
							}
						}
					}
				}
			}
			// Alignment and width are stored in fields because CreatePageModeImageStruct reads
			// them instead of taking them as arguments.
			m_iPageModeAlignment = iAlignment;
			m_iPageModeWidth = iMaxWidth;
			PageModeImageStruct objReturn = null;
			try {
				// The flag is reset in finally, so an exception from the create call never leaves
				// it set for later calls.
				m_bPageModeCommandCreate = true;
				objReturn = CreatePageModeImageStruct(objSetBitmapInfo, objImageCommand, target);
			} finally {
				m_bPageModeCommandCreate = false;
			}
			return objReturn;
		}
	}
}
