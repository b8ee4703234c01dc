namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image {
	using System;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
	using jp.co.mivolix.uposcommon.util.XML;
	/// <summary>
	/// <p> Common display image handler class</p>
	/// </summary>
	public abstract class CommonImage {
		protected jp.co.mivolix.upos.core.v1_11_0002.pntr.image.BaseSetBitmap m_objImage;
		protected RegistrationImageStruct m_objWorkImage;
		protected System.Collections.ArrayList m_vImage;
		protected DisplayImageCommand m_objCommand;

		/// <summary>
		/// <p> Defined maximum width</p>
		/// </summary>
		protected int m_iMaxWidth = 1024;

		/// <summary>
		/// <p> Defined maximum height</p>
		/// </summary>
		protected int m_iMaxHeight = 64;

		public CommonImage() {
		}

		/// <summary>
		/// <p> Create command instance method</p>
		/// <p> This methods need to be overridden by all subclasses (printer type) that are derived from CommonImage class.</p>
		/// </summary>
		public virtual void InitInstance(BaseXMLDeviceInfo objDeviceInfo) {
			ImageControlFactory objFactory = null;
			m_objCommand = new DisplayImageCommand();

			objFactory = new ImageControlFactory();
			m_objImage = objFactory.CreateSetBitmap(objDeviceInfo);
		}

		/// <summary>
		/// <p> Destroy command instance method</p>
		/// <p> This methods need to be overridden by all subclasses (printer type) that are derived from CommonImage class.</p>
		/// </summary>
		public virtual void DestroyInstance() {
			DeleteAllBitmap();
			m_objImage = null;
			m_objCommand = null;
		}

		/// <summary>
		/// <p> Searching the image list</p>
		/// <p> If not found, return null</p>
		/// </summary>
		/// <param name="iImageNumber"> Image registration number</param>
		/// <returns> RegistrationImageStruct class</returns>
		public virtual RegistrationImageStruct SearchImage(int iImageNumber) {
			RegistrationImageStruct objImage;
			// Every list method locks this instance, so SaveWorkImage can call DeleteBitmap and
			// ClearWorkImage while holding the same lock.
			lock (this) {
				// The work image is checked before the saved list, so it hides a saved image with
				// the same number.
				if (m_objWorkImage != null && m_objWorkImage.GetImageNumber() == iImageNumber) {
					return m_objWorkImage;
				}

				if (m_vImage == null) {
					return null;
				}

				objImage = null;
				int iCountImage = m_vImage.Count;
				for (int iPosition = 0; iPosition < iCountImage; iPosition++) {
					objImage = (RegistrationImageStruct) m_vImage[iPosition];
					if (objImage.GetImageNumber() == iImageNumber) {
						break;
					} else {
						objImage = null;
					}
				}
				return objImage;
			}
		}

		/// <summary>
		/// <p> Deletes the image list</p>
		/// </summary>
		/// <param name="iImageNumber"> Image registration number</param>
		public virtual void DeleteBitmap(int iImageNumber) {
			RegistrationImageStruct objImage;
			lock (this) {
				if (m_vImage == null) {
					return;
				}

				objImage = null;
				int iCountImage = m_vImage.Count;
				// Only the first match is removed. SaveWorkImage always deletes before adding, so
				// numbers stay unique.
				for (int iPosition = 0; iPosition < iCountImage; iPosition++) {
					objImage = (RegistrationImageStruct) m_vImage[iPosition];
					if (objImage.GetImageNumber() == iImageNumber) {
						//Delete from the arroy list
						m_vImage.RemoveAt(iPosition);
						break;
					}
				}
			}
		}

		/// <summary>
		/// <p> Deletes all the image list</p>
		/// </summary>
		public virtual void DeleteAllBitmap() {
			lock (this) {
				if (m_vImage == null) {
					return;
				}

				m_vImage.RemoveRange(0, m_vImage.Count);
				// The list is set to null, and SaveWorkImage creates a new one on the next save.
				m_vImage = null;
			}
		}

		/// <summary>
		/// <p> Register temporary image information.</p>
		/// <p> If already registered the same image number, delete the registered image and register new image</p>
		/// </summary>
		public virtual void SaveWorkImage() {
			lock (this) {
				if (m_objWorkImage == null) {
					return;
				}

				if (m_vImage == null) {
					m_vImage = new System.Collections.ArrayList(10);
				}

				// An image with the same number is replaced rather than duplicated; the new one
				// goes to the end of the list.
				DeleteBitmap(m_objWorkImage.GetImageNumber());
				m_vImage.Add(m_objWorkImage);
				ClearWorkImage();
			}
		}

		/// <summary>
		/// <p> Delete the temporary image data</p>
		/// </summary>
		public virtual void ClearWorkImage() {
			lock (this) {
				m_objWorkImage = null;
			}
		}

		/// <summary>
		/// <p> Create RegistrationImageStruct class</p>
		/// </summary>
		/// <param name="strFileName"> Bitmap file path </param>
		/// <param name="iWidth"> Bitmap width</param>
		/// <param name="iAlignmentX"> Horizontal alignment position</param>
		/// <param name="iAlignmentY"> Vertical alignment position</param>
		/// <exception cref="jp.co.mivolix.upos.core.v1_11_0002.disp.image.DisplayImageException"> When failed to create RegistrationImageStruct class</exception>
		protected virtual RegistrationImageStruct CreateRegistrationImage(string strFileName, int iWidth, int iAlignmentX, int iAlignmentY) {

			RegistrationImageStruct objReturn = CreateRegistrationInstance();

			jp.co.mivolix.upos.core.v1_11_0002.pntr.image.ImageDataStruct objImageDataInfo = null;
			jp.co.mivolix.upos.core.v1_11_0002.pntr.image.ImageCommandStruct objSetBitmap = null;
			int iCheckWidth = iWidth;
			// A width of -11 is passed through; any other value must be positive.
			if (iCheckWidth == -11) {
				iCheckWidth = -11;

			} else if (iCheckWidth <= 0) {
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iWidth");
			}

			if (!CheckAlignmentX(iAlignmentX)) {
				//An illegal parameter is specified.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iAlignmentX");
			}

			if (!CheckAlignmentY(iAlignmentY)) {
				//An illegal parameter is specified.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iAlignmentY");
			}

			objImageDataInfo = new ImageDataStruct(m_iMaxWidth, m_iMaxHeight);
			objSetBitmap = new ImageCommandStruct();

			objSetBitmap.SetCommandType(1);

			byte[] binary = null;
			try {
				// The check, set and command steps all use slot 1, so each call overwrites the
				// image held in that slot.
				m_objImage.CheckImage(1, strFileName, iCheckWidth, -1, objImageDataInfo, objSetBitmap);

				m_objImage.SetSetBitmap(1, objSetBitmap);
				binary = m_objImage.GetPrintingCommand(1, 1);


			} catch (jp.co.mivolix.upos.core.v1_11_0002.pntr.image.PrinterImageException e) {
				// Printer error codes become display codes: 109 becomes 1, 106 with extended 1004
				// becomes 11, extended 207 becomes 3, extended 206 becomes 2, and anything else
				// becomes 0.
				if (e.GetErrorCode() == 109) {
					throw new DisplayImageException(1, e.GetMessage(), e);

				} else if (e.GetErrorCode() == 106
					&& e.GetErrorCodeExtended() == 1004) {
					throw new DisplayImageException(11, e.GetMessage(), e);

				} else if (e.GetErrorCodeExtended() == 207) {
					throw new DisplayImageException(3, e.GetMessage(), e);

				} else if (e.GetErrorCodeExtended() == 206) {
					throw new DisplayImageException(2, e.GetMessage(), e);

				} else {
					throw new DisplayImageException(0, e.GetMessage(), e);
				}
			} catch (jp.co.mivolix.uposcommon.IllegalParameterException e) {
				//Call the IllegalParameter
				throw e;

			}

			objReturn.SetAlignmentX(iAlignmentX);
			objReturn.SetAlignmentY(iAlignmentY);
			objReturn.SetColumnImageData(binary);
			objReturn.SetImageHeight(objImageDataInfo.GetImageHeight());
			objReturn.SetImageWidth(objImageDataInfo.GetImageWidth());

			return objReturn;
		}

		/// <summary>
		/// <p> Create RegistrationImageStruct class</p>
		/// </summary>
		/// <returns>The created RegistrationImageStruct class.</returns>
		protected virtual RegistrationImageStruct CreateRegistrationInstance() {
			return new RegistrationImageStruct();
		}

		/// <summary>
		/// <p> Verify horizontal alignment position</p>
		/// </summary>
		/// <param name="iAlignment"> Horizontal alignment position</param>
		/// <returns> <c>true</c> if the horizontal alignment position is valid; <c>false</c> if it's invalid.</returns>
		protected virtual bool CheckAlignmentX(int iAlignment) {
			bool isValid = true;
			// Negative values other than -1, -2 and -3 are rejected; any value of 0 or more
			// passes.
			if (iAlignment != -1
				&& iAlignment != -3
				&& iAlignment != -2
				//Useres are allowed to specify values within maximum character size.
				&& iAlignment < 0
			) {
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// <p> Verify vertical alignment position</p>
		/// </summary>
		/// <param name="iAlignment"> Vertical alignment position</param>
		/// <returns> <c>true</c> if the vertical alignment position is valid; <c>false</c> if it's invalid.</returns>
		protected virtual bool CheckAlignmentY(int iAlignment) {
			bool isValid = true;
			if (iAlignment != -1
				&& iAlignment != -3
				&& iAlignment != -2
				//Useres are allowed to specify values within maximum character size.
				&& iAlignment < 0
			) {
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// <p> Sends a command that controls logo image output</p>
		/// </summary>
		/// <param name="iImageNumber"> Image number</param>
		/// <param name="iX"> Horizontal width of the printing area</param>
		/// <param name="iY"> Vertical width of the printing area</param>
		/// <param name="iWidth"> Width (Horizontal)</param>
		/// <param name="iHeight"> Width (Vertical)</param>
		/// <returns> Command type</returns>
		public abstract byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight);
	}
}
