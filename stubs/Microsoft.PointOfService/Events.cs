// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the event arguments and
// delegates the project's code uses.
using System;
using System.Threading;

namespace Microsoft.PointOfService
{
    public class PosEventArgs : EventArgs
    {
        private static int s_lastEventId;

        protected PosEventArgs()
        {
            EventId = Interlocked.Increment(ref s_lastEventId);
            TimeStamp = DateTime.Now;
        }

        // Numbers each event in the order it was created, so a service object can key its data by it.
        public int EventId { get; private set; }

        public DateTime TimeStamp { get; private set; }
    }

    public class DataEventArgs : PosEventArgs
    {
        public DataEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; private set; }

        // The MSR's event arguments (014 MSRDataEventArgs) set the status after construction.
        protected void SetStatus(int status)
        {
            Status = status;
        }
    }

    public class DeviceErrorEventArgs : PosEventArgs
    {
        public DeviceErrorEventArgs(ErrorCode errorCode, int errorCodeExtended, ErrorLocus errorLocus, ErrorResponse errorResponse)
        {
            ErrorCode = errorCode;
            ErrorCodeExtended = errorCodeExtended;
            ErrorLocus = errorLocus;
            ErrorResponse = errorResponse;
        }

        public ErrorCode ErrorCode { get; set; }

        public int ErrorCodeExtended { get; set; }

        public ErrorLocus ErrorLocus { get; set; }

        // The application's handler sets this to tell the service object how to go on.
        public ErrorResponse ErrorResponse { get; set; }
    }

    public class DirectIOEventArgs : PosEventArgs
    {
        public DirectIOEventArgs(int eventNumber, int data, object obj)
        {
            EventNumber = eventNumber;
            Data = data;
            Object = obj;
        }

        public int EventNumber { get; private set; }

        public int Data { get; set; }

        public object Object { get; set; }
    }

    public class OutputCompleteEventArgs : PosEventArgs
    {
        public OutputCompleteEventArgs(int outputId)
        {
            OutputId = outputId;
        }

        public int OutputId { get; private set; }
    }

    public class StatusUpdateEventArgs : PosEventArgs
    {
        public StatusUpdateEventArgs(int status)
        {
            Status = status;
        }

        public int Status { get; private set; }
    }

    public delegate void DataEventHandler(object sender, DataEventArgs e);

    public delegate void DeviceErrorEventHandler(object sender, DeviceErrorEventArgs e);

    public delegate void DirectIOEventHandler(object sender, DirectIOEventArgs e);

    public delegate void OutputCompleteEventHandler(object sender, OutputCompleteEventArgs e);

    public delegate void StatusUpdateEventHandler(object sender, StatusUpdateEventArgs e);
}
