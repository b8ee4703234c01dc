namespace jp.co.mivolix.upos.core.v1_11_0002.pntr {
	using System;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
	/// <summary>
	/// <p>The image command creating class.</p>
	/// <p>Based on the specified data, it creates the command to print images.</p>
	/// </summary>
	/// <since> Common-V1.0.0</since>
	public class ImageCommandControl {

		/// <summary> The image command information array.</summary>
		/// <since> Common-V1.0.0</since>
		protected ImageCommandInfo[][] m_aobjImageCommandInfo = new ImageCommandInfo[3][] ;

		/// <summary> Station index</summary>
		/// <since> Common-V1.0.0</since>
		private int m_iStationIndex = -1;

		/// <summary> The array offset.</summary>
		/// <since> Common-V1.0.0</since>
		private int m_iArrayOffset = 0;

		/// <summary> The flag of independed station.</summary>
		/// <remarks> Use when the printer supports the independent station.</remarks>
		/// <since> Common-V1.0.0</since>
		internal bool m_bIndependedStation = false;

		/// <summary> The downlaoded bitmap flag.</summary>
		/// <since> Common-V1.0.0</since>
		internal int[] m_aiDownloadBitmapNo = { -1, -1, -1 };

		/// <summary>The memory size of downloaded bitmap.</summary>
		/// <since> Common-V1.0.0</since>
		internal int[] m_aiDownloadMemorySize = new int[3];

		/// <summary>The letter quality flag.</summary>
		/// <since> Common-V1.0.0</since>
		internal bool m_bLetterQuality = false;

		/// <summary>The setting bitmap flag.</summary>
		/// <since> Common-V1.0.0</since>
		internal bool m_bSetBitmap = false;

		/// <summary>
		/// <p>Stores the station specified by printer object's device property.</p>
		/// </summary>
		/// <param name="iStationIndex">Station Index.</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetStationIndex(int iStationIndex) {
			// Changing the station restarts the NextImageCommandStruct search from the first entry
			// of that station's list.
			m_iStationIndex = iStationIndex;
			m_iArrayOffset = 0;
		}

		/// <summary>
		/// <p> Sets the image command list.</p>
		/// <p> Only specify the enabled station for this method.</p>
		/// <p> Executes the SetStationIndex method previously.</p>
		/// </summary>
		/// <param name="aobjImageCommandInfo">The image command information array.</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetImageCommandInfo(ImageCommandInfo[] aobjImageCommandInfo) {
			// The station index starts at -1, so calling this before SetStationIndex throws
			// IndexOutOfRangeException.
			m_aobjImageCommandInfo[m_iStationIndex] = aobjImageCommandInfo;
		}

		/// <summary>
		/// <p>Stores the flag to indicate whether the printer support the independent station.</p>
		/// <p>Changes the processing of the download bitmap memory management.</p>
		/// </summary>
		/// <param name="bFlag">The independet station support flag.</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetIndependedStation(bool bFlag) {
			m_bIndependedStation = bFlag;
		}

		/// <summary>
		/// <p>Retrieves the downlaod bitmap number.</p>
		/// </summary>
		/// <returns>The downlaod bitmap number in specified station. </returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetDownloadBitmapNo() {
			//The bitmap is not downloaded.
			if (m_aiDownloadMemorySize[m_iStationIndex] == 0) {
				// A station with memory size 0 reports bitmap number 0 whatever number is stored
				// for it.
				return 0;
			}
			return m_aiDownloadBitmapNo[m_iStationIndex];
		}

		/// <summary>
		/// <p>Stores the downlaod bitmap number.</p>
		/// </summary>
		/// <param name="iBitmapNo">The downlaod bitmap number.
		///		When using the independent station flag, stores the flag to the specified station.
		///		When not using the independent station flag, stores the flag to all stations.
		/// </param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetDownloadBitmapNo(int iBitmapNo) {
			//When not using the independent station flag, storess the flag to all stations.
			if (!m_bIndependedStation) {
				// Without independent stations, every station is first reset to 0, or to -1 when
				// -1 is passed, and then only the current station gets iBitmapNo. For example,
				// passing 5 on station 1 gives {0, 5, 0}.
				int iBitmapFlag = 0;
				if (iBitmapNo == -1) {
					iBitmapFlag = -1;
				}
				for (int i = 0; i < m_aiDownloadBitmapNo.Length; i++) {
					m_aiDownloadBitmapNo[i] = iBitmapFlag;
				}
			}
			m_aiDownloadBitmapNo[m_iStationIndex] = iBitmapNo;
		}

		/// <summary>
		/// <p>Retrieves the downlaod bitmap memory size.</p>
		/// </summary>
		/// <returns>The downlaod bitmap memory size in specified station.</returns>
		/// <since> Common-V1.0.0</since>
		public virtual int GetDownloadMemorySize() {
			return m_aiDownloadMemorySize[m_iStationIndex];
		}

		/// <summary>
		/// <p>Stores the downlaod bitmap memory size.</p>
		/// </summary>
		/// <param name="iSize">The downlaod bitmap memory size.</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetDownloadMemorySize(int iSize) {
			m_aiDownloadMemorySize[m_iStationIndex] = iSize;
		}

		/// <summary>
		/// <p>Stores the letter quality flag.</p>
		/// </summary>
		/// <param name="bQuality">The letter quality flag.</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetLetterQuality(bool bQuality) {
			m_bLetterQuality = bQuality;
		}

		/// <summary>
		/// <p>Stores the setting bitmap flag.</p>
		/// </summary>
		/// <param name="bSetBitmap">The setting bitmap flag.</param>
		/// <since> Common-V1.0.0</since>
		public virtual void SetSetBitmap(bool bSetBitmap) {
			m_bSetBitmap = bSetBitmap;
		}

		/// <summary>
		/// <p>Retrieves the image command following the data in the image command list.</p>
		/// <p>The command set in DefineBitmap method is including in the print command but not included in the image command list.</p>
		/// <p>The direction determined by the RotateMode property can be retrieved.</p>
		///	<p>Wihen the unsupport printing image format, retrieves the null.</p>
		/// </summary>
		/// <param name="iRotateMode">Retation Mode.</param>
		/// <param name="iKeyCode">Key code.</param>
		/// <returns>Returns the image command following the image command list.
		/// 	Retrieves null at the last of the list.
		/// </returns>
		/// <since> Common-V1.0.0</since>
		internal virtual ImageCommandStruct NextImageCommandStruct(int iRotateMode, int iKeyCode) {
			//If the data is not registered, retrieves the null.
			ImageCommandInfo[] aobjWorkImageCommandArray = m_aobjImageCommandInfo[m_iStationIndex];
			// An empty result means either no list was set for this station or the search reached
			// the end of the list.
			if (aobjWorkImageCommandArray == null) {
				return null;
			}

			ImageCommandStruct objCommandStruct = null;
			int iCommandType = 0;
			bool bSideway = false;

			//Checks the sideway mode.
			if (iRotateMode == 257 || iRotateMode == 258) {
				bSideway = true;
			}

			//Searches the next image command.
			for (int i = m_iArrayOffset; i < aobjWorkImageCommandArray.Length; i++) {
				//Check whether the bitmap already set when the image data is not specified.
				//When the image data is specified, checks wheter the image data is targed.
				if (!m_bSetBitmap || (m_bSetBitmap == aobjWorkImageCommandArray[i].GetSetBitmap())) {
					//Check whether the image data is specified when the bitmap already set.
					//When the bitmap is not already set, check whether the bitmap is targed.
					if (m_bSetBitmap || (m_bSetBitmap != aobjWorkImageCommandArray[i].GetPrintBitmap())) {
						//Check the direction.
						if (bSideway && aobjWorkImageCommandArray[i].GetSideway() ||
							!bSideway && aobjWorkImageCommandArray[i].GetNormal()) {
							iCommandType = aobjWorkImageCommandArray[i].GetImageCommandStruct().GetCommandType();
							//Check whether the keycode is specified with the command when setting the keycode.
							if ((iCommandType & 288) != 288 || iKeyCode != -1) {
								//Check wheter the bimap downlaod contains in bitmap print command.
								if ((iCommandType & 256) != 256
									|| (m_aiDownloadBitmapNo[m_iStationIndex] != 0 && m_bSetBitmap)) {
									//Deep Clone
									objCommandStruct = (ImageCommandStruct)(aobjWorkImageCommandArray[i].GetImageCommandStruct().Clone());
									if (objCommandStruct != null) {
										objCommandStruct.SetNormal(aobjWorkImageCommandArray[i].GetNormal());
										// The page-mode flag on the copy is taken from the entry's
										// sideway flag.
										objCommandStruct.SetPageMode(aobjWorkImageCommandArray[i].GetSideway());
									}

									// The search resumes after this entry on the next call, so
									// repeated calls walk the list in order.
									m_iArrayOffset = i + 1;
									break;
								}
							}
						}
					}
				}
			}

			if (objCommandStruct == null) {
				return null;
			}

			// Letter quality prints at scale 1 by 1; otherwise the scale is 2 by 2.
			if (m_bLetterQuality) {
				objCommandStruct.SetHeightScale(1);
				objCommandStruct.SetWidthScale(1);
			} else {
				objCommandStruct.SetHeightScale(2);
				objCommandStruct.SetWidthScale(2);
			}

			// The switch uses the command type of the matched entry, read before cloning; types
			// not listed keep the function type stored in the clone.
			switch (iCommandType) {
				case 2:
				case 17:
				case 257:
					if (m_bLetterQuality) {
						objCommandStruct.SetFunctionType(0);
					} else {
						objCommandStruct.SetFunctionType(3);
					}
					break;

				case 289:
				case 290:
				case 801:
				case 802:
					objCommandStruct.SetKeyCode(iKeyCode);
					break;

				case 1:
					if (m_bLetterQuality) {
						objCommandStruct.SetFunctionType(33);
					} else {
						objCommandStruct.SetFunctionType(0);
					}
					break;
				default:
					break;
			}

			return objCommandStruct;
		}
	}
}
