// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/nv/CalendarManager.cs).
using System;
using System.Collections;
using System.Globalization;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.nv
{
	/// <summary>
	/// Java-style calendar fields over .NET calendars, as NVImage uses them: a calendar holds the time
	/// set by SetDateTime (the current time until one is set), and Get reads one field of it by the
	/// Java field number (0 era, 1 year, 2 month from 0, 5 day of month, 6 day of year, 11 hour,
	/// 12 minute, 13 second).
	/// </summary>
	public class CalendarManager
	{
		/// <summary>The shared instance.</summary>
		public static readonly CalendarManager manager = new CalendarManager();

		private readonly Hashtable m_objTimes = new Hashtable();

		/// <summary>Sets the time the calendar holds.</summary>
		public virtual void SetDateTime(Calendar objCalendar, DateTime objTime)
		{
			lock (m_objTimes)
			{
				m_objTimes[objCalendar] = objTime;
			}
		}

		/// <summary>Returns one field of the time the calendar holds.</summary>
		public virtual int Get(Calendar objCalendar, int iField)
		{
			DateTime objTime;
			lock (m_objTimes)
			{
				objTime = m_objTimes.ContainsKey(objCalendar) ? (DateTime)m_objTimes[objCalendar] : DateTime.Now;
			}
			switch (iField)
			{
				case 0:
					return objCalendar.GetEra(objTime);
				case 1:
					return objCalendar.GetYear(objTime);
				case 2:
					return objCalendar.GetMonth(objTime) - 1;
				case 5:
					return objCalendar.GetDayOfMonth(objTime);
				case 6:
					return objCalendar.GetDayOfYear(objTime);
				case 11:
					return objCalendar.GetHour(objTime);
				case 12:
					return objCalendar.GetMinute(objTime);
				case 13:
					return objCalendar.GetSecond(objTime);
				default:
					throw new ArgumentOutOfRangeException("iField");
			}
		}
	}
}
