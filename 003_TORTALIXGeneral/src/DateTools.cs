/*
 * Static helpers for dates and time spans. They write fixed dd/MM/yyyy HH:mm:ss text that
 * FromStandardString reads back, build culture-based display strings, and parse stored or typed
 * input. Each N-suffixed variant maps a null value (or, when parsing, blank text) to an empty
 * string or null, and otherwise calls its non-null form. Calendar helpers number weeks by US rules
 * and find week, month and year starts. Business-day arithmetic steps one day at a time past
 * weekends and a holiday dictionary. PurgeOldDates sorts dates into kept and deleted by day, week,
 * month and year tiers, and the ETA methods extrapolate remaining time from elapsed time per item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TORTALIX.General
{
  // Additional DateTime specific functions.
  // Avoid relying on the CultureInfo.CurrentCulture.DateTimeFormat setting since this can be changed.
  public static class DateTools
  {
    /// <summary>
    /// Truncated to whole seconds, so the value matches what it becomes after a round trip through
    /// ToStandardString and FromStandardString.
    /// </summary>
    public static DateTime Now { get { return StripMilliseconds(DateTime.Now); } }
    /// <summary>
    /// Rebuilt from year to second, so all sub-second ticks are lost. Because no Kind is passed to
    /// the constructor, the result's Kind is Unspecified.
    /// </summary>
    public static DateTime StripMilliseconds(DateTime TheDateTime) { return new DateTime(TheDateTime.Year, TheDateTime.Month, TheDateTime.Day, TheDateTime.Hour, TheDateTime.Minute, TheDateTime.Second); }

    // Returns the number of ticks since the last whole second. Eg there are 3000000 ticks per 0.3 seconds.
    public static long TicksPastTheSecond(DateTime TheDateTime) { return TheDateTime.Ticks % (TimeSpan.TicksPerSecond); }

    public static string ToStandardString(this DateTime TheDateTime) // 23/01/2009 12:42:01
    {
      // The backslash-escaped separators print a literal '/' and ':' whatever the current
      // culture's date and time separators are.
      var output = TheDateTime.ToString(@"dd\/MM\/yyyy");
      // The time is left out only when TimeOfDay is exactly zero. A value at 00:00:00.5 still
      // prints " 00:00:00", because sub-seconds aren't shown.
      if (TheDateTime.TimeOfDay != TimeSpan.Zero) output = output + " " + TheDateTime.ToString(@"HH\:mm\:ss");
      return output;
    }

    public static string ToStandardStringN(DateTime? TheDateTime) { if (TheDateTime.HasValue == false) return string.Empty; else return ToStandardString(TheDateTime.Value); }

    public static string ToStandardExactString(DateTime TheDateTime) // 23/01/2009 12:42:01:0000003
    {
      var output = TheDateTime.ToString(@"dd\/MM\/yyyy");
      if (TheDateTime.TimeOfDay != TimeSpan.Zero)
      {
        // The fraction is added only when there are ticks past the second, so whole-second values
        // look the same as ToStandardString output. The colon before FFFFFFF is unescaped, so it
        // becomes the culture's time separator. FFFFFFF drops trailing zeros: 3 ticks prints
        // "0000003", 3000000 ticks prints "3".
        if (TicksPastTheSecond(TheDateTime) > 0)
          output = output + " " + TheDateTime.ToString(@"HH\:mm\:ss:FFFFFFF");
        else
          output = output + " " + TheDateTime.ToString(@"HH\:mm\:ss");
      }
      return output;
    }

    public static string ToStandardExactStringN(DateTime? TheDateTime) { if (TheDateTime.HasValue == false) return string.Empty; else return ToStandardExactString(TheDateTime.Value); }

    /// <summary>
    /// Uses the current culture's short date and time patterns, so the output changes with machine
    /// settings. FromStandardString is not meant to read it back.
    /// </summary>
    public static string ToString(DateTime TheDateTime)
    {
      var output = TheDateTime.ToShortDateString();
      if (TheDateTime.TimeOfDay != TimeSpan.Zero) output = output + " " + TheDateTime.ToShortTimeString();
      return output;
    }

    public static string ToStringN(DateTime? TheDateTime) { if (TheDateTime.HasValue == false) return string.Empty; else return ToString(TheDateTime.Value); }

    // ONLY use this string when you need to compare the string, eg for change management.
    public static string ToExactString(DateTime TheDateTime)
    {
      var output = TheDateTime.ToShortDateString();
      if (TheDateTime.TimeOfDay != TimeSpan.Zero)
        output = output + " " + TheDateTime.ToString(@"HH:mm:ss:FFFFFFF").Trim(':');
      return output;
    }

    public static string ToExactStringN(DateTime? TheDateTime) { if (TheDateTime.HasValue == false) return string.Empty; else return ToExactString(TheDateTime.Value); }

    /// <summary>
    /// Only the Hours component (0 to 23) is printed and days are dropped. A span of 1 day 2 hours
    /// prints "2:00:00".
    /// </summary>
    public static string TimeToStandardString(TimeSpan TheTimeSpan) { return TheTimeSpan.Hours.ToString() + ":" + TheTimeSpan.Minutes.ToString("d2") + ":" + TheTimeSpan.Seconds.ToString("d2"); }

    public static string TimeSpanDispStr(TimeSpan TheTimeSpan, bool IncludeSeconds = false)
    {
      // A negative span is made positive for formatting, and the sign is put back as a leading "-"
      // at the end.
      bool Negative = TheTimeSpan.Ticks < 0;
      if (Negative) TheTimeSpan = new TimeSpan(-TheTimeSpan.Ticks);
      var Formatted = string.Empty;
      // A span of a day or more is shown as days to one decimal, with zeros and the point trimmed.
      // 36 hours gives "1.5 days"; 48 hours gives "2.0", then "2.", then "2 days". Shorter spans
      // print as h:mm, for example "5:07".
      if (TheTimeSpan.Days > 0) Formatted = TheTimeSpan.TotalDays.ToString("n1").Trim('0').Trim('.') + " days";
      else
      {
        Formatted = TheTimeSpan.Hours.ToString() + ":" + TheTimeSpan.Minutes.ToString("d2");
        if (IncludeSeconds == true) Formatted = Formatted + ":" + TheTimeSpan.Seconds.ToString("d2");
      }
      if (Negative) Formatted = "-" + Formatted;
      return Formatted;
    }

    // Total hours, minutes, seconds and milliseconds, eg 27:15:35:122
    public static string TimeSpanDetailedDispStr(TimeSpan TheTimeSpan)
    {
      // The sign is dropped. Hours come from TotalHours, so days are folded in: 1 day 3:15:35.122
      // gives "27:15:35:122". Milliseconds are not zero-padded, so 5 ms prints ":5".
      if (TheTimeSpan.Ticks < 0) TheTimeSpan = new TimeSpan(-TheTimeSpan.Ticks);
      return Math.Floor(TheTimeSpan.TotalHours).ToString("n0") + ":" + TheTimeSpan.Minutes.ToString("d2") + ":" + TheTimeSpan.Seconds.ToString("d2") + ":" + TheTimeSpan.Milliseconds.ToString();
    }

    public static string TimeSpanDispStrN(TimeSpan? TheTimeSpan, bool IncludeSeconds = false) { if (TheTimeSpan.HasValue == false) return string.Empty; else return TimeSpanDispStr(TheTimeSpan.Value, IncludeSeconds); }

    public static DateTime FromStandardString(this string DateTimeString) // from 23/01/2009 12:42:01
    {
      var ErrorText = "Invalid standard date string";
      // Reads ToStandardString and ToStandardExactString output. Text before the first space is
      // day/month/year and the next piece is the time. A null string fails here, before the try;
      // use FromStandardStringN for that case.
      var DateParts = DateTimeString.Trim().Split(' ');
      if (DateParts.Length == 0) throw new Exception(ErrorText);
      try
      {
        var DateBits = DateParts[0].Split('/');
        // Missing pieces, non-numbers or an invalid date (for example 31/02/2009) throw inside the
        // try. The catch turns any of these into the generic ErrorText exception.
        DateTime Result = new DateTime(Convert.ToInt16(DateBits[2]), Convert.ToInt16(DateBits[1]), Convert.ToInt16(DateBits[0]));
        if (DateParts.Length > 1)
        {
          // Splitting on both ':' and the culture time separator accepts the fraction separator
          // written by ToStandardExactString. Two pieces are read as h:mm, three or more as
          // h:mm:ss, and a single piece fails on index 1.
          var TimeBits = DateParts[1].Split(new[] { ":", CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator }, StringSplitOptions.None);
          if (TimeBits.Length == 2) Result = Result + new TimeSpan(Convert.ToInt16(TimeBits[0]), Convert.ToInt16(TimeBits[1]), 0);
          else Result = Result + new TimeSpan(Convert.ToInt16(TimeBits[0]), Convert.ToInt16(TimeBits[1]), Convert.ToInt16(TimeBits[2]));
          // The fourth piece is the FFFFFFF fraction with trailing zeros dropped. The width of 7
          // passed to StrTools.LeftJustify matches those seven digits before the text is added as
          // ticks.
          if (TimeBits.Length > 3) Result = Result.AddTicks(int.Parse(StrTools.LeftJustify(TimeBits[3], 7, '0')));
        }
        return Result;
      }
      catch { throw new Exception(ErrorText); }
    }

    public static DateTime? FromStandardStringN(string DateTimeString)
    {
      // Null, empty or whitespace-only text gives null. Any other text that fails to parse still
      // throws from FromStandardString.
      if ((DateTimeString == null) || (DateTimeString.Trim() == string.Empty)) return null;
      else return FromStandardString(DateTimeString);
    }

    public static TimeSpan TimeFromStandardString(string TimeString) // from 12:42:01
    {
      // If the string is prepended with a minus, treat it as negative   
      var ErrorText = "Invalid standard time string";
      if (TimeString == string.Empty) throw new Exception(ErrorText);
      // The minus sign is removed before splitting and applied at the end, so "-1:30:00" gives
      // minus 1 hour 30 minutes.
      bool IsNegTimeSpan = TimeString.StartsWith("-");
      if (IsNegTimeSpan) TimeString = TimeString.Substring(1, TimeString.Length - 1);
      var TimeParts = TimeString.Trim().Split(':');
      if (TimeParts.Length == 0) throw new Exception(ErrorText);
      try
      {
        // All three parts are required, so "12:42" throws. Values are not range-checked against a
        // clock: "25:00:00" becomes 1 day 1 hour.
        var TheTimeSpan = new TimeSpan(Convert.ToInt16(TimeParts[0]), Convert.ToInt16(TimeParts[1]), Convert.ToInt16(TimeParts[2]));
        if (IsNegTimeSpan) TheTimeSpan = TimeSpan.Zero - TheTimeSpan;
        return TheTimeSpan;
      }
      catch { throw new Exception(ErrorText); }
    }

    public static int WeekOfYear(DateTime TheDate, bool FullWeeks = false) // Fullweeks doesn't count the first week of the year, unless the year starts on a sunday.
    {
      // Always uses en-US rules, whatever the current culture: the week containing 1 January is
      // week 1 and weeks start on Sunday.
      CultureInfo USCulture = new CultureInfo("en-US");
      Calendar TheCalendar = USCulture.Calendar;
      CalendarWeekRule TheWeekRule = USCulture.DateTimeFormat.CalendarWeekRule;
      DayOfWeek TheFirstDay = USCulture.DateTimeFormat.FirstDayOfWeek;
      var TheWeek = TheCalendar.GetWeekOfYear(TheDate, TheWeekRule, TheFirstDay);
      // With FullWeeks, the partial first week becomes week 0 unless 1 January is a Sunday. A date
      // in the first partial week then returns 0.
      if (FullWeeks == true) { if (new DateTime(TheDate.Year, 1, 1).DayOfWeek != DayOfWeek.Sunday) TheWeek--; }
      return TheWeek;
    }

    /// <summary>
    /// DayOfWeek counts from Sunday as 0, so this steps back to Sunday and keeps the time of day.
    /// Wednesday 14:00 becomes the previous Sunday 14:00. StartOfMonth and StartOfYear return
    /// midnight instead.
    /// </summary>
    public static DateTime StartOfWeek(DateTime TheDate) { return TheDate.AddDays(0 - (int)TheDate.DayOfWeek); }

    public static DateTime StartOfMonth(DateTime TheDate) { return new DateTime(TheDate.Year, TheDate.Month, 1); }

    public static DateTime StartOfYear(DateTime TheDate) { return new DateTime(TheDate.Year, 1, 1); }

    // Treat Sunday as the first day of the week
    public static string[] DayNames
    {
      get
      {
        // The array is always ordered from Sunday, whatever day the culture starts its week on.
        // ParseUserInput relies on its index matching DayOfWeek.
        return CultureInfo.CurrentCulture.DateTimeFormat.DayNames;  // From Sun to Sat, eg Sunday, Monday, Tuesday, 
      }
    }

    public static string[] MonthNames
    {
      get
      {
        return CultureInfo.CurrentCulture.DateTimeFormat.MonthNames;  // from January to December, followed by a 13th element that is an empty string
      }
    }

    // Ugly function, used for as a date range, dates are inclusive and both are optional
    public static bool IsBetween(DateTime TheDateTime, DateTime? StartDateTime, DateTime? EndDateTime)
    {
      // Both bounds are inclusive and compared as full DateTimes, so an EndDateTime at midnight
      // excludes later times on that same day. A null bound leaves that side open.
      if ((StartDateTime == null) && (EndDateTime == null)) return true;
      if ((EndDateTime == null)) return TheDateTime >= StartDateTime;
      else if ((StartDateTime == null)) return TheDateTime <= EndDateTime;
      if (TheDateTime >= StartDateTime) return TheDateTime <= EndDateTime;
      return false;
    }

    // null = no limit
    public static DateTime? Min(DateTime? Date1, DateTime? Date2) { if (Date1 == null) return Date2; if (Date2 == null) return Date1; if (Date1 < Date2) return Date1; return Date2; }
    /// <summary>
    /// As in Min, a null argument is ignored, so the result is null only when both inputs are null.
    /// </summary>
    public static DateTime? Max(DateTime? Date1, DateTime? Date2) { if (Date1 == null) return Date2; if (Date2 == null) return Date1; if (Date1 > Date2) return Date1; return Date2; }

    public static DateTime AddTimePeriod(DateTime TheDateTime, TimePeriodType PeriodType, int NumberOfPeriods)
    {
      // Week adds 7 days per period. Month and Year use AddMonths and AddYears, which clamp to the
      // month's last day, so 31 January plus one month lands on 28 or 29 February. Any other enum
      // value throws.
      switch (PeriodType)
      {
        case TimePeriodType.Second: return TheDateTime.AddSeconds(NumberOfPeriods);
        case TimePeriodType.Minute: return TheDateTime.AddMinutes(NumberOfPeriods);
        case TimePeriodType.Hour: return TheDateTime.AddHours(NumberOfPeriods);
        case TimePeriodType.Day: return TheDateTime.AddDays(NumberOfPeriods);
        case TimePeriodType.Week: return TheDateTime.AddDays(NumberOfPeriods * 7);
        case TimePeriodType.Month: return TheDateTime.AddMonths(NumberOfPeriods);
        case TimePeriodType.Year: return TheDateTime.AddYears(NumberOfPeriods);
      }
      throw new Exception("Unknown TimePeriodType");
    }

    /// <summary>
    /// Integer division maps months 1–3 to 1, 4–6 to 2 and 10–12 to 4. There is no range check, so
    /// 0 gives 0.
    /// </summary>
    public static int MonthToQuarter(int Month) { return (Month + 2) / 3; }

    public static DateTime? ParseUserInput(string Text)
    {
      // The checks run in order and the first match wins. Text is matched as a prefix, so "t"
      // gives today rather than tomorrow, Tuesday or Thursday, "tom" gives tomorrow, and "y" gives
      // yesterday.
      if (string.IsNullOrEmpty(Text)) return null;
      if ("today".StartsWith(Text.ToLower())) return DateTime.Today;
      if ("yesterday".StartsWith(Text.ToLower())) return DateTime.Today.AddDays(-1);
      if ("tomorrow".StartsWith(Text.ToLower())) return DateTime.Today.AddDays(1);
      var DayIndex = 0;
      // A day-name prefix gives that weekday within the current Sunday-started week, which may be
      // in the past or future. "s" matches Sunday before Saturday.
      foreach (var Day in DateTools.DayNames)
      {
        if (Day.ToLower().StartsWith(Text.ToLower()))
        {
          return DateTools.StartOfWeek(DateTime.Today).AddDays(DayIndex);
        }
        DayIndex++;
      }
      DateTime TheResult;
      if (DateTime.TryParse(Text, out TheResult)) return TheResult;
      {
        var TheShortDate = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        // Parses with the culture's short date pattern, but separators and names come from the
        // invariant culture.
        if (DateTime.TryParseExact(Text, TheShortDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out TheResult)) return TheResult;
      }
      if (CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern[0] == 'd') // try assume day first format
      {
        {
          try
          {
            // A bare day number is read as the most recent such day. If today is the 10th, "5"
            // gives the 5th of this month and "25" gives the 25th of last month. DayIndex is
            // reused here as the parse target.
            if (int.TryParse(Text, out DayIndex))
            {
              if (DayIndex <= DateTime.Today.Day)
              {
                // The year is missing from this text, so DateTime.TryParse fills in the current
                // year.
                if (DateTime.TryParse(Text + "/" + DateTime.Today.Month.ToString(), out TheResult)) return TheResult;
              }
              else if (DayIndex < 32) // Try last month
              {
                // Subtracting today's day number lands on the last day of the previous month,
                // whose Month and Year are used.
                var PrevMonth = DateTime.Today.Subtract(new TimeSpan(DateTime.Today.Day, 0, 0, 0));
                // The year is written out because the previous month may be December of last year.
                // A day that month lacks, such as 31 in a 30-day month, fails and falls through to
                // null.
                if (DateTime.TryParse(Text + "/" + PrevMonth.Month.ToString() + "/" + PrevMonth.Year.ToString(), out TheResult)) return TheResult;
              }
            }
          }
          catch { }
        }
      }
      return null;
    }

    public static int DayOccurrence(DateTime StartDate, DateTime EndDate, DayOfWeek Day)
    {
      // Only the date parts count and both ends are included. For example, a Monday through the
      // following Sunday is 7 days, starting at day number 1, with the target given as its
      // DayOfWeek number.
      ObjectTools.SwapSoOrdered(ref StartDate, ref EndDate);
      return MathTools.NoOfElementsInRepeatedCycle(7, (int)StartDate.DayOfWeek, (EndDate.Date - StartDate.Date).Days + 1, (int)Day);
    }

    public static int WeekendDays(DateTime StartDate, DateTime EndDate) { return DayOccurrence(StartDate, EndDate, DayOfWeek.Sunday) + DayOccurrence(StartDate, EndDate, DayOfWeek.Saturday); }

    public static int WeekDays(DateTime StartDate, DateTime EndDate) { return DayOccurrence(StartDate, EndDate, DayOfWeek.Monday) + DayOccurrence(StartDate, EndDate, DayOfWeek.Tuesday) + DayOccurrence(StartDate, EndDate, DayOfWeek.Wednesday) + DayOccurrence(StartDate, EndDate, DayOfWeek.Thursday) + DayOccurrence(StartDate, EndDate, DayOfWeek.Friday); }

    // Move {X} business days forwards or backwards from a {StartDate} and given Holidays disctionary containing dates, where a true for Date = Holiday.
    public static DateTime AddBusinessDays(DateTime StartDate, int DaysToAdd, Dictionary<DateTime, bool> Holidays)
    {
      // The start is first moved onto a business day in the direction of travel, even when
      // DaysToAdd is 0. Each step then moves one day and skips past non-business days. Friday +1
      // goes to Saturday and lands on Monday; Saturday +1 first becomes Monday, then Tuesday.
      var GoForwards = DaysToAdd >= 0;
      var Result = MoveToBusinessDay(StartDate, GoForwards, Holidays);
      DaysToAdd = Math.Abs(DaysToAdd);
      for (int i = 0; i < DaysToAdd; i++)
      {
        if (GoForwards) Result = Result.AddDays(1); else Result = Result.AddDays(-1);
        Result = MoveToBusinessDay(Result, GoForwards, Holidays);
      }
      return Result;
    }

    /// <summary>
    /// With no holidays, only Saturdays and Sundays are skipped.
    /// </summary>
    public static DateTime AddBusinessDays(DateTime StartDate, int DaysToAdd) { return AddBusinessDays(StartDate, DaysToAdd, null); }

    public static bool IsBusinessDay(DateTime TheDate, Dictionary<DateTime, bool> Holidays)
    {
      if (TheDate.DayOfWeek == DayOfWeek.Saturday) return false;
      if (TheDate.DayOfWeek == DayOfWeek.Sunday) return false;
      // Only the presence of a key matters, whatever its bool value. Keys are looked up with
      // TheDate.Date, so they must hold midnight values to match.
      if (Holidays != null) { if (Holidays.ContainsKey(TheDate.Date)) return false; }
      return true;
    }

    public static bool IsBusinessDay(DateTime TheDate) { return IsBusinessDay(TheDate, null); }

    // Move the date forwards to the start of a business day or backwards to the end of a business day.
    public static DateTime MoveToBusinessDay(DateTime TheDate, bool Forwards, Dictionary<DateTime, bool> Holidays)
    {
      int Direction;
      if (Forwards) Direction = 1;
      else Direction = -1;
      while (IsBusinessDay(TheDate, Holidays) == false) TheDate = TheDate.AddDays(Direction);
      return TheDate;
    }

    // Given a set of existing dates, this will clear out date, which are too old.
    // Defaults to keeping everything from the last {KeepDays} days, then the last {KeepWeeks} weeks, then the last {KeepMonths} months, then the last {KeepYears} years.
    public static DateTime[] PurgeOldDates(DateTime[] Dates, List<DateTime> KeptDates, int KeepDays, int KeepWeeks = 0, int KeepMonths = 0, int KeepYears = 0, DateTime? TodaysDate = null)
    {
      var DatesList = new List<DateTime>(Dates);
      // Sorted newest first, so the single date kept per week, month or year is the newest one in
      // that period.
      DatesList.Sort();
      DatesList.Reverse();
      var Deleted = new List<DateTime>();
      DateTime Today;
      if (TodaysDate.HasValue == false) Today = DateTime.Today; else Today = TodaysDate.Value;
      // These hold the periods of the last kept date. Every keep updates all three, so a date
      // sharing a period with a kept, newer date is not kept again by that tier.
      int LastWeek = -1, LastMonth = -1, LastYear = -1;
      foreach (DateTime TheDateTime in DatesList)
      {
        DateTime TheDate = TheDateTime.Date;  // Normally we have a single entry for each day, if someone has multiples, we want to preserve them
        // Whole days from Today back to the date's midnight. Future dates give a negative value
        // and fall into the first tier, so they are kept.
        int Until = (Today - TheDate).Days;
        int Week = DateTools.WeekOfYear(TheDate);
        int TheMonth = (TheDate.Year * 100) + TheDate.Month;
        int TheYear = TheDate.Year;
        // Several entries on one day are all kept within KeepDays. Beyond it, the second entry
        // matches the markers set by the first and is deleted.
        if (Until <= KeepDays) // We're keeping everything from the last KeepDays days
        {
          LastWeek = Week;
          LastMonth = TheMonth;
          LastYear = TheYear;
          KeptDates.Add(TheDateTime);
        }
        else if ((KeepWeeks > 0) && (Until / 7 <= KeepWeeks) && (Week != LastWeek)) // We're keeping every day for the last {KeepWeeks} weeks, and the first item from each week
        {
          LastWeek = Week;
          LastMonth = TheMonth;
          LastYear = TheYear;
          KeptDates.Add(TheDateTime);
        }
        else
        {
          // Months are counted by calendar, not by elapsed days. With today in March and a date in
          // November of the previous year, 3 - 11 + 12 = 4.
          var YearDiff = Today.Year - TheYear;
          if ((KeepMonths > 0) && (Today.Month - TheDate.Month + (YearDiff * 12) <= KeepMonths) && (TheMonth != LastMonth)) // We're keeping every day for the last {KeepMonths} months, and the first item from each month
          {
            LastWeek = Week;
            LastMonth = TheMonth;
            LastYear = TheYear;
            KeptDates.Add(TheDateTime);
          }
          else if ((KeepYears > 0) && (YearDiff <= KeepYears) && (TheYear != LastYear)) // We're keeping the first item from each year for the last {KeepYears} years
          {
            LastWeek = Week;
            LastMonth = TheMonth;
            LastYear = TheYear;
            KeptDates.Add(TheDateTime);
          }
          else Deleted.Add(TheDateTime);
        }
      }
      // Kept dates are added to the caller's KeptDates, newest first, without clearing it first.
      // Only the deleted ones are returned.
      return Deleted.ToArray();
    }

    public static DateTime[] PurgeOldDates(DateTime[] Dates, int KeepDays, int KeepWeeks = 0, int KeepMonths = 0, int KeepYears = 0, DateTime? TodaysDate = null)
    {
      var KeptDates = new List<DateTime>();
      // The kept list is made here and then discarded, so callers get only the deleted dates.
      return PurgeOldDates(Dates, KeptDates, KeepDays, KeepWeeks, KeepMonths, KeepYears, TodaysDate);
    }

    public static TimeSpan ETA(DateTime Started, long TotalItems, long ItemsSoFar)
    {
      double SecondsPerItem;
      var TimeTaken = DateTime.Now - Started;
      // Linear extrapolation from elapsed time. 100 items in 50 s gives 0.5 s per item, so 300
      // items left gives 150 s. TimeTaken is reused later to hold the returned estimate.
      SecondsPerItem = TimeTaken.TotalSeconds / ItemsSoFar;
      try
      {
        var Remaining = TimeSpan.FromSeconds((TotalItems - ItemsSoFar) * SecondsPerItem);
        // Estimates above 365 days are capped at 365 days.
        if (Remaining.TotalDays > 365) TimeTaken = new TimeSpan(365, 0, 0, 0);
        else TimeTaken = Remaining;
      }
      catch (Exception ex)
      {
        // An exception whose message mentions overflow, such as one from a huge or infinite
        // estimate, becomes the same 365-day cap. Any other exception is rethrown.
        if (ex.Message.ToLower().Contains("overflow"))
        {
          TimeTaken = new TimeSpan(365, 0, 0, 0);
        }
        else throw;
      }
      return TimeTaken;
    }

    public static string ETAEndTime(DateTime Started, long TotalItems, long ItemsSoFar)
    {
      var Remaining = ETA(Started, TotalItems, ItemsSoFar);
      var EndTime = DateTime.Now + Remaining;
      var TimeTaken = DateTime.Now - Started;
      var output = new StringBuilder();
      output.Append(TimeSpanDispStr(Remaining, true) + " at ");
      // Gives "remaining at end elapsed", such as "0:02:30 at 14:32:10 elapsed 0:00:50". A date is
      // added to the end time only when it falls on another day. The elapsed part uses
      // TimeToStandardString, so whole days are dropped.
      if (EndTime.Date == DateTime.Now.Date) output.Append(TimeToStandardString(EndTime.TimeOfDay));
      else output.Append(ToString(EndTime));
      output.Append(" elapsed ");
      output.Append(TimeToStandardString(TimeTaken));
      return output.ToString();
    }

    public static string ProgressAndETA(DateTime Started, long TotalItems, long ItemsSoFar)
    {
      var Progress = MathTools.PercentageOf(TotalItems, ItemsSoFar);
      // ETA text is added only when MathTools.PercentageOf returns more than zero; otherwise only
      // the counts and percentage are shown.
      if (Progress > 0) return ItemsSoFar.ToString() + " of " + TotalItems.ToString() + " " + Progress.ToString() + "% ETA " + ETAEndTime(Started, TotalItems, ItemsSoFar);
      else return ItemsSoFar.ToString() + " of " + TotalItems.ToString() + " " + Progress.ToString() + "%";
    }
  }
}
