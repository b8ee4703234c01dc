// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the exceptions, structures and
// small classes the project's code uses.
using System;

namespace Microsoft.PointOfService
{
    public class PosException : Exception
    {
        public PosException()
        {
        }

        public PosException(string message)
            : base(message)
        {
        }

        public PosException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class PosControlException : PosException
    {
        public PosControlException(string message, ErrorCode errorCode)
            : this(message, errorCode, 0, null)
        {
        }

        public PosControlException(string message, ErrorCode errorCode, int errorCodeExtended)
            : this(message, errorCode, errorCodeExtended, null)
        {
        }

        public PosControlException(string message, ErrorCode errorCode, Exception innerException)
            : this(message, errorCode, 0, innerException)
        {
        }

        public PosControlException(string message, ErrorCode errorCode, int errorCodeExtended, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
            ErrorCodeExtended = errorCodeExtended;
        }

        public ErrorCode ErrorCode { get; private set; }

        public int ErrorCodeExtended { get; private set; }
    }

    public struct DirectIOData
    {
        private readonly int m_data;
        private readonly object m_object;

        public DirectIOData(int data, object obj)
        {
            m_data = data;
            m_object = obj;
        }

        public int Data
        {
            get { return m_data; }
        }

        public object Object
        {
            get { return m_object; }
        }
    }

    public struct CashCount
    {
        private readonly CashCountType m_type;
        private readonly int m_nominalValue;
        private readonly int m_count;

        public CashCount(CashCountType type, int nominalValue, int count)
        {
            m_type = type;
            m_nominalValue = nominalValue;
            m_count = count;
        }

        public CashCountType Type
        {
            get { return m_type; }
        }

        public int NominalValue
        {
            get { return m_nominalValue; }
        }

        public int Count
        {
            get { return m_count; }
        }
    }

    public struct CashCounts
    {
        private readonly CashCount[] m_counts;
        private readonly bool m_discrepancy;

        public CashCounts(CashCount[] counts, bool discrepancy)
        {
            m_counts = counts;
            m_discrepancy = discrepancy;
        }

        public CashCount[] Counts
        {
            get { return m_counts; }
        }

        public bool Discrepancy
        {
            get { return m_discrepancy; }
        }
    }

    public struct EVRWResult
    {
        private readonly int m_data;
        private readonly object m_object;

        public EVRWResult(int data, object obj)
        {
            m_data = data;
            m_object = obj;
        }

        public int Data
        {
            get { return m_data; }
        }

        public object Object
        {
            get { return m_object; }
        }
    }

    public struct TotalsFileInfo
    {
        private readonly int m_handle;
        private readonly int m_size;

        public TotalsFileInfo(int handle, int size)
        {
            m_handle = handle;
            m_size = size;
        }

        public int Handle
        {
            get { return m_handle; }
        }

        public int Size
        {
            get { return m_size; }
        }
    }

    public class Statistic
    {
        public Statistic()
        {
        }

        public Statistic(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class DisplayScreenMode
    {
        public DisplayScreenMode(int rows, int columns)
        {
            Rows = rows;
            Columns = columns;
        }

        public int Rows { get; private set; }

        public int Columns { get; private set; }
    }

    public class RangeOfCharacters
    {
        public RangeOfCharacters(char from, char to)
        {
            From = from;
            To = to;
        }

        public char From { get; private set; }

        public char To { get; private set; }
    }
}
