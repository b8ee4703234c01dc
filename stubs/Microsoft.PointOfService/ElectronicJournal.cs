// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the ElectronicJournal device class with the members
// the project uses and overrides.
using System;
using System.Drawing;

namespace Microsoft.PointOfService
{
    public abstract class ElectronicJournal : PosCommon
    {
        protected ElectronicJournal()
        {
        }

        public abstract bool AsyncMode { get; set; }
        public abstract bool AutoDisable { get; set; }
        public abstract bool CapAddMarker { get; }
        public abstract bool CapErasableMedium { get; }
        public abstract bool CapInitializeMedium { get; }
        public abstract bool CapMediumIsAvailable { get; }
        public abstract bool CapPrintContent { get; }
        public abstract bool CapPrintContentFile { get; }
        public abstract bool CapRetrieveCurrentMarker { get; }
        public abstract bool CapRetrieveMarker { get; }
        public abstract bool CapRetrieveMarkerByDateTime { get; }
        public abstract bool CapRetrieveMarkersDateTime { get; }
        public abstract ElectronicJournalStations CapStation { get; }
        public abstract bool CapStorageEnabled { get; }
        public abstract bool CapSuspendPrintContent { get; }
        public abstract bool CapSuspendQueryContent { get; }
        public abstract bool CapWatermark { get; }
        public abstract int DataCount { get; }
        public abstract bool DataEventEnabled { get; set; }
        public abstract bool FlagWhenIdle { get; set; }
        public abstract decimal MediumFreeSpace { get; }
        public abstract string MediumId { get; }
        public abstract bool MediumIsAvailable { get; }
        public abstract decimal MediumSize { get; }
        public abstract int OutputId { get; }
        public abstract ElectronicJournalStations Station { get; set; }
        public abstract bool StorageEnabled { get; set; }
        public abstract bool Suspended { get; }
        public abstract bool Watermark { get; set; }
        public abstract void AddMarker(string marker);
        public abstract void CancelPrintContent();
        public abstract void CancelQueryContent();
        public abstract void ClearInput();
        public abstract void ClearOutput();
        public abstract void EraseMedium();
        public abstract void InitializeMedium(string mediumId);
        public abstract void PrintContent(string fromMarker, string toMarker);
        public abstract void PrintContentFile(string fileName);
        public abstract void QueryContent(string fileName, string fromMarker, string toMarker);
        public abstract void ResumePrintContent();
        public abstract void ResumeQueryContent();
        public abstract string RetrieveCurrentMarker(MarkerType markerType);
        public abstract string RetrieveMarker(MarkerType markerType, int sessionNumber, int documentNumber);
        public abstract string RetrieveMarkerByDateTime(MarkerType markerType, string dateTime, string markerNumber);
        public abstract string RetrieveMarkersDateTime(string marker);
        public abstract void SuspendPrintContent();
        public abstract void SuspendQueryContent();
        public abstract event DataEventHandler DataEvent;
        public abstract event DeviceErrorEventHandler ErrorEvent;
        public abstract event OutputCompleteEventHandler OutputCompleteEvent;
    }
}
