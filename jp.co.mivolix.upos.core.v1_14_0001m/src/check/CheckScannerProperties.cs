// Copied from jp.co.mivolix.upos.core.v1_11_0002/src/check/CheckScannerProperties.cs (a class this core's check scanner service uses and does not hold).
namespace jp.co.mivolix.upos.core.v1_14_0001m.check
{
	
	/// <summary>
	/// Holds the check scanner's own settings, and forwards the per-station image settings to one
	/// StationProperties object. Power reporting is read from and written to the shared
	/// common-properties object passed in at construction, not kept here.
	/// </summary>
	public class CheckScannerProperties:jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties
	{
		/// <summary> Property value that is member variables of the common processing </summary>
		protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;
		//--------------------------------------------------------------------------------
		//  Variable
		//--------------------------------------------------------------------------------
		/// <summary> Whether the function state of self-generating of FileID processing can be operated </summary>
		protected bool m_bCapAutoGenerateFileID;
		
		/// <summary> Whether the function state of self-generating of ImageTagData processing can be operated </summary>
		protected bool m_bCapAutoGenerateImageTagData;
		
		/// <summary> Whether the function state of specifying the processing range of image data can be operated </summary>
		protected bool m_bCapDefineCropArea;
		
		/// <summary> Whether the function state of ImageTagData processing can be operated </summary>
		protected bool m_bCapImageTagData;
		
		/// <summary> Whether the functional state of the MICRDevice processing can be operated </summary>
		protected bool m_bCapMICRDevice;
		
		/// <summary> Whether the function state of storing image files can be operated </summary>
		protected bool m_bCapStoreImageFiles;
		
		/// <summary> Number of the defined processing ranges of image data </summary>
		protected int m_iCropAreaCount;
		
		/// <summary> Height of the document </summary>
		protected int m_iDocumentHeight;
		
		/// <summary> Width of the document </summary>
		protected int m_iDocumentWidth;
		
		/// <summary> Index of the file </summary>
		protected int m_iFileIndex;
		
		/// <summary> Property for acquiring the value of the data of the scanned image </summary>
		protected byte[] m_abyImageData;
		
		/// <summary> Property to obtain the amount of free storage areas for generating an image data (Property for acquiring the value internally) </summary>
		protected int m_iImageMemoryStatus;
		
		/// <summary> Operating mode of the image data manipulation API (Property for acquiring the value internally) </summary>
		protected int m_iMapMode;
		
		/// <summary> Property for acquiring a value of a value of the maximum number of processing range of image data (Property for acquiring the value internally) </summary>
		protected int m_iRemainingImagesEstimate;
		
		/// <summary> Property value of the station </summary>
		protected StationProperties m_objStationProperties;
		
		/// <summary> ID of the file </summary>
		protected string m_strFileID = "";
		
		/// <summary> Tag data of the image </summary>
		protected string m_strImageTagData = "";
		
		/// <summary> Maximum number of the processing ranges of image data </summary>
		protected int m_iMaxCropAreas = 10;
		
		//--------------------------------------------------------------------------------
		//   Basic Method
		//--------------------------------------------------------------------------------
		//  Construction method
		//  Processing Description:  In Constructor.
		//--------------------------------------------------------------------------------
		//  Argument:  Common property values
		//--------------------------------------------------------------------------------
		/// <summary> The class constructor </summary>
		public CheckScannerProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties properties):base()
		{
			// Sets the two fields whose starting value is not the type default, so they match what
			// Reset restores.
			InitBlock();
			// Created before any accessor can run, because the station getters and setters below
			// call into this object without a null check.
			m_objStationProperties = new StationProperties();
			// Kept by reference, so power-reporting changes made here are seen by every other
			// holder of the same common-properties object.
			m_objProperties = properties;
		}
		
		/// <summary>
		/// Gives the non-default start values for the image memory status (1) and map mode (3).
		/// Reset repeats the same numbers, so change both places together.
		/// </summary>
		private void  InitBlock()
		{
			m_iImageMemoryStatus = 1;
			m_iMapMode = 3;
		}
		
		/// <summary> Method to move the variables to their default values </summary>
		public override void  Reset()
		{
			// The base class is reset first, then this class's own fields are returned to their
			// start values.
			base.Reset();
			// Data events are turned off as part of the reset, so a caller must enable them again
			// after it.
			SetDataEventEnabled(false);
			m_bCapAutoGenerateFileID = false;
			m_bCapAutoGenerateImageTagData = false;
			m_bCapDefineCropArea = false;
			m_bCapMICRDevice = false;
			m_bCapImageTagData = false;
			m_bCapStoreImageFiles = false;
			m_iCropAreaCount = 0;
			m_iDocumentHeight = 0;
			m_iDocumentWidth = 0;
			m_strFileID = "";
			m_iFileIndex = 0;
			// After a reset no image is held, so GetImageData returns null until SetImageData is
			// called.
			m_abyImageData = null;
			// Must stay equal to the value set in InitBlock so a fresh object and a reset object
			// look the same.
			m_iImageMemoryStatus = 1;
			m_strImageTagData = "";
			m_iMapMode = 3;
			// Restores the field initializer's limit of 10 crop areas.
			m_iMaxCropAreas = 10;
			m_iRemainingImagesEstimate = 0;
			// The station object is reset in place, not replaced, so a StationProperties passed in
			// earlier through SetStationProperties keeps being used.
			m_objStationProperties.Reset();
		}
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// The property value
		/// 0：Power reporting not supported<br>
		/// 1：Power reporting supported（Normal Reporting）<br>
		/// 2：Power reporting supported（ Advanced Reporting）
		/// </returns>
		public override int GetCapPowerReporting()
		{
			// Casts the library's PowerReporting enum to int. The documented values are 0 (none),
			// 1 (standard) and 2 (advanced).
			return (int) m_objProperties.CapPowerReporting;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="iCapPowerReporting">
		/// Value to be set<br>
		/// 0：Power reporting not supported<br>
		/// 1：Power reporting supported（Normal Reporting）<br>
		/// 2：Power reporting supported（ Advanced Reporting）
		/// </param>
		/// <returns> None </returns>
		public override void  SetCapPowerReporting(int iCapPowerReporting)
		{
			// The int is cast straight to the enum without a range check, so a value outside 0 to
			// 2 is stored as it is.
			m_objProperties.CapPowerReporting = (Microsoft.PointOfService.PowerReporting) iCapPowerReporting;
		}
		
		
		/// <summary> Method to obtain the value of the property value </summary>
		/// <returns> 
		/// Property value to be acquired
		/// </returns>
		public virtual StationProperties GetStationProperties()
		{
			return m_objStationProperties;
		}
		
		/// <summary> Method for setting the value of the property value to be acquired (null is ignored) </summary>
		/// <param name="objProperties">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None 
		/// </returns>
		public virtual void  SetStationProperties(StationProperties objProperties)
		{
			// A null argument leaves the current station object in place. This keeps the
			// forwarding accessors from getting a null target.
			if (objProperties == null)
			{
				return ;
			}
			m_objStationProperties = objProperties;
		}
		
		
		/// <summary> Method to acquire the value for function state of the property value </summary>
		/// <returns> 
		/// The property value 
		/// </returns>
		public virtual bool GetCapAutoSize()
		{
			// This and the station accessors below only forward to the current station object and
			// keep no copy here. A later SetStationProperties call changes what they return.
			return m_objStationProperties.GetCapAutoSize();
		}
		
		/// <summary> Method to set the value for function state of the property value </summary>
		/// <param name="bAutoSize">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None
		/// </returns>
		public virtual void  SetCapAutoSize(bool bAutoSize)
		{
			m_objStationProperties.SetCapAutoSize(bAutoSize);
		}
		
		/// <summary> Method to acquire the value for function state of the property value </summary>
		/// <returns> 
		/// The property value
		/// </returns>
		public virtual int GetCapColor()
		{
			return m_objStationProperties.GetCapColor();
		}
		
		/// <summary> Method to set the value for function state of the property value </summary>
		/// <param name="iCapColor">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None
		/// </returns>
		public virtual void  SetCapColor(int iCapColor)
		{
			m_objStationProperties.SetCapColor(iCapColor);
		}
		
		/// <summary> Method to acquire the value for function state of the property value </summary>
		/// <returns> 
		/// The property value
		/// </returns>
		public virtual bool GetCapConcurrentMICR()
		{
			return m_objStationProperties.GetCapConcurrentMICR();
		}
		
		/// <summary> Method to set the value for function state of the property value </summary>
		/// <param name="bCapConcurrentMICR">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None
		/// </returns>
		public virtual void  SetCapConcurrentMICR(bool bCapConcurrentMICR)
		{
			m_objStationProperties.SetCapConcurrentMICR(bCapConcurrentMICR);
		}
		
		/// <summary> Method to acquire the value for function state of the property value </summary>
		/// <returns> 
		/// The property value 
		/// </returns>
		public virtual int GetCapImageFormat()
		{
			return m_objStationProperties.GetCapImageFormat();
		}
		
		/// <summary> Method to set the value for function state of the property value </summary>
		/// <param name="iCapImageFormat">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None
		/// </returns>
		public virtual void  SetCapImageFormat(int iCapImageFormat)
		{
			m_objStationProperties.SetCapImageFormat(iCapImageFormat);
		}
		
		/// <summary> Method to acquire the value for function state of the property value </summary>
		/// <returns> 
		/// The property value 
		/// </returns>
		public virtual bool GetCapValidationDevice()
		{
			return m_objStationProperties.GetCapValidationDevice();
		}
		
		/// <summary> Method to set the value for function state of the property value </summary>
		/// <param name="bCapValidationDevice">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None
		/// </returns>
		public virtual void  SetCapValidationDevice(bool bCapValidationDevice)
		{
			m_objStationProperties.SetCapValidationDevice(bCapValidationDevice);
		}
		
		/// <summary> Method to acquire the value of the property value </summary>
		/// <returns> 
		/// The property value 
		/// </returns>
		public virtual int GetColor()
		{
			return m_objStationProperties.GetColor();
		}
		
		/// <summary> Method for setting the value of the property value </summary>
		/// <param name="iColor">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None 
		/// </returns>
		public virtual void  SetColor(int iColor)
		{
			m_objStationProperties.SetColor(iColor);
		}
		
		/// <summary> Method to acquire the value of the property value </summary>
		/// <returns> 
		/// The property value 
		/// </returns>
		public virtual bool GetConcurrentMICR()
		{
			return m_objStationProperties.GetConcurrentMICR();
		}
		
		/// <summary> Method for setting the value of the property value </summary>
		/// <param name="bConcurrentMICR">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None 
		/// </returns>
		public virtual void  SetConcurrentMICR(bool bConcurrentMICR)
		{
			m_objStationProperties.SetConcurrentMICR(bConcurrentMICR);
		}
		
		/// <summary> Method to acquire the value of the property value </summary>
		/// <returns> 
		/// The property value
		/// </returns>
		public virtual int GetImageFormat()
		{
			return m_objStationProperties.GetImageFormat();
		}
		
		/// <summary> Method for setting the value of the property value </summary>
		/// <param name="iImageFormat">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None 
		/// </returns>
		public virtual void  SetImageFormat(int iImageFormat)
		{
			m_objStationProperties.SetImageFormat(iImageFormat);
		}
		
		/// <summary> Method to acquire the value of the property value </summary>
		/// <returns> 
		/// The property value
		/// </returns>
		public virtual int GetQuality()
		{
			return m_objStationProperties.GetQuality();
		}
		
		/// <summary> Method for setting the value of the property value </summary>
		/// <param name="iQuality">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None 
		/// </returns>
		public virtual void  SetQuality(int iQuality)
		{
			m_objStationProperties.SetQuality(iQuality);
		}
		
		/// <summary> Method to acquire the value of the property value </summary>
		/// <returns> 
		/// The property value
		/// </returns>
		public virtual int[] GetQualityList()
		{
			// Returns whatever array the station object returns, so a caller can see later changes
			// made through that array.
			return m_objStationProperties.GetQualityList();
		}
		
		/// <summary> Method for setting the value of the property value </summary>
		/// <param name="aiQualityList">
		/// Value to be set
		/// </param>
		/// <returns> 
		/// None 
		/// </returns>
		public virtual void  SetQualityList(int[] aiQualityList)
		{
			// The array is handed on as it is, and nothing is copied at this level.
			m_objStationProperties.SetQualityList(aiQualityList);
		}
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual bool GetCapAutoGenerateFileID()
		{
			return m_bCapAutoGenerateFileID;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="bCapAutoGenerateFileID">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetCapAutoGenerateFileID(bool bCapAutoGenerateFileID)
		{
			m_bCapAutoGenerateFileID = bCapAutoGenerateFileID;
		}
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual bool GetCapAutoGenerateImageTagData()
		{
			return m_bCapAutoGenerateImageTagData;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="bCapAutoGenerateImageTagData">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetCapAutoGenerateImageTagData(bool bCapAutoGenerateImageTagData)
		{
			m_bCapAutoGenerateImageTagData = bCapAutoGenerateImageTagData;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual bool GetCapDefineCropArea()
		{
			return m_bCapDefineCropArea;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="bCapDefineCropArea">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetCapDefineCropArea(bool bCapDefineCropArea)
		{
			m_bCapDefineCropArea = bCapDefineCropArea;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual bool GetCapImageTagData()
		{
			return m_bCapImageTagData;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="bCapImageTagData">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetCapImageTagData(bool bCapImageTagData)
		{
			m_bCapImageTagData = bCapImageTagData;
		}
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual bool GetCapMICRDevice()
		{
			return m_bCapMICRDevice;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="bCapMICRDevice">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetCapMICRDevice(bool bCapMICRDevice)
		{
			m_bCapMICRDevice = bCapMICRDevice;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual bool GetCapStoreImageFiles()
		{
			return m_bCapStoreImageFiles;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="bCapStoreImageFiles">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetCapStoreImageFiles(bool bCapStoreImageFiles)
		{
			m_bCapStoreImageFiles = bCapStoreImageFiles;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual int GetCropAreaCount()
		{
			return m_iCropAreaCount;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="iCropAreaCount">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetCropAreaCount(int iCropAreaCount)
		{
			m_iCropAreaCount = iCropAreaCount;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual int GetDocumentHeight()
		{
			return m_iDocumentHeight;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="iDocumentHeight">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetDocumentHeight(int iDocumentHeight)
		{
			m_iDocumentHeight = iDocumentHeight;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual int GetDocumentWidth()
		{
			return m_iDocumentWidth;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="iDocumentWidth">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetDocumentWidth(int iDocumentWidth)
		{
			m_iDocumentWidth = iDocumentWidth;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// The property value
		/// </returns>
		public virtual string GetFileID()
		{
			return m_strFileID;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="strFileID">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetFileID(string strFileID)
		{
			m_strFileID = strFileID;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual int GetFileIndex()
		{
			return m_iFileIndex;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="iFileIndex">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetFileIndex(int iFileIndex)
		{
			m_iFileIndex = iFileIndex;
		}
		
		
		/// <summary> Method to acquire the image data </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual byte[] GetImageData()
		{
			// Returns the stored array itself, so changes made to it by a caller change the held
			// image.
			return m_abyImageData;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="abyImageData">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetImageData(byte[] abyImageData)
		{
			// Keeps the caller's array by reference. A null argument clears the image in the same
			// way Reset does.
			m_abyImageData = abyImageData;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual int GetImageMemoryStatus()
		{
			return m_iImageMemoryStatus;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="iImageMemoryStatus">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetImageMemoryStatus(int iImageMemoryStatus)
		{
			m_iImageMemoryStatus = iImageMemoryStatus;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual string GetImageTagData()
		{
			return m_strImageTagData;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="strImageTagData">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetImageTagData(string strImageTagData)
		{
			m_strImageTagData = strImageTagData;
		}
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual int GetMapMode()
		{
			return m_iMapMode;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="iMapMode">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetMapMode(int iMapMode)
		{
			m_iMapMode = iMapMode;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual int GetMaxCropAreas()
		{
			return m_iMaxCropAreas;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="iMaxCropAreas">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetMaxCropAreas(int iMaxCropAreas)
		{
			// The value is stored without checking it against GetCropAreaCount.
			m_iMaxCropAreas = iMaxCropAreas;
		}
		
		
		/// <summary> Method to acquire the property Value </summary>
		/// <returns> 
		/// Property value
		/// </returns>
		public virtual int GetRemainingImagesEstimate()
		{
			return m_iRemainingImagesEstimate;
		}
		
		/// <summary> Method to set the property value </summary>
		/// <param name="iRemainingImagesEstimate">
		/// Value to be set
		/// </param>
		/// <returns> None </returns>
		public virtual void  SetRemainingImagesEstimate(int iRemainingImagesEstimate)
		{
			m_iRemainingImagesEstimate = iRemainingImagesEstimate;
		}
		
		
		/// <summary>
		/// The contrast accessors forward to the station object in the same way, but they are not
		/// virtual, so a subclass cannot override them.
		/// </summary>
		public void SetCapAutoContrast(bool bCapAutoContrast)
		{
			m_objStationProperties.SetCapAutoContrast(bCapAutoContrast);
		}
		
		public bool GetCapAutoContrast()
		{
			return m_objStationProperties.GetCapAutoContrast();
		}
		
		public void SetCapContrast(bool bCapContrast)
		{
			m_objStationProperties.SetCapContrast(bCapContrast);
		}
		
		public bool GetCapContrast()
		{
			return m_objStationProperties.GetCapContrast();
		}
		
		public void SetContrast(int iContrast)
		{
			m_objStationProperties.SetContrast(iContrast);
		}
		
		public int GetContrast()
		{
			return m_objStationProperties.GetContrast();
		}
	}
}
