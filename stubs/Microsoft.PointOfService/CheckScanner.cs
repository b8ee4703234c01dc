// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the CheckScanner device class with the members
// the project uses and overrides.
using System;
using System.Drawing;

namespace Microsoft.PointOfService
{
    public abstract class CheckScanner : PosCommon
    {
        protected CheckScanner()
        {
        }

        public abstract bool AutoDisable { get; set; }
        public abstract bool CapAutoContrast { get; }
        public abstract bool CapAutoGenerateFileId { get; }
        public abstract bool CapAutoGenerateImageTagData { get; }
        public abstract bool CapAutoSize { get; }
        public abstract CheckColors CapColor { get; }
        public abstract bool CapConcurrentMicr { get; }
        public abstract bool CapContrast { get; }
        public abstract bool CapDefineCropArea { get; }
        public abstract CheckImageFormats CapImageFormat { get; }
        public abstract bool CapImageTagData { get; }
        public abstract bool CapMicrDevice { get; }
        public abstract bool CapStoreImageFiles { get; }
        public abstract bool CapValidationDevice { get; }
        public abstract CheckColors Color { get; set; }
        public abstract bool ConcurrentMicr { get; set; }
        public abstract int Contrast { get; set; }
        public abstract int CropAreaCount { get; }
        public abstract int DataCount { get; }
        public abstract bool DataEventEnabled { get; set; }
        public abstract int DocumentHeight { get; set; }
        public abstract int DocumentWidth { get; set; }
        public abstract string FileId { get; set; }
        public abstract int FileIndex { get; set; }
        public abstract Bitmap ImageData { get; }
        public abstract CheckImageFormats ImageFormat { get; set; }
        public abstract ImageMemoryStatus ImageMemoryStatus { get; }
        public abstract string ImageTagData { get; set; }
        public abstract MapMode MapMode { get; set; }
        public abstract int MaxCropAreas { get; }
        public abstract int Quality { get; set; }
        public abstract int[] QualityList { get; }
        public abstract int RemainingImagesEstimate { get; }
        public abstract void BeginInsertion(int timeout);
        public abstract void BeginRemoval(int timeout);
        public abstract void ClearImage(CheckImageClear by);
        public abstract void ClearInput();
        public abstract void ClearInputProperties();
        public abstract void DefineCropArea(int cropAreaId, int x, int y, int width, int height);
        public abstract void EndInsertion();
        public abstract void EndRemoval();
        public abstract void RetrieveImage(int cropAreaId);
        public abstract void RetrieveMemory(CheckImageLocate by);
        public abstract void StoreImage(int cropAreaId);
        public abstract event DataEventHandler DataEvent;
        public abstract event DeviceErrorEventHandler ErrorEvent;
    }
}
