/*
 * Static helpers that parse, compare and format dates for the WinForms layer, including reading
 * the value of DevExpress DateEdit controls. The validity checks treat the year of
 * DateTime.MinValue or DateTime.MaxValue as "no date", and a failed TryParse leaves exactly that
 * year behind. Most formatting goes through the shared ShortFormat and LongFormat fields, which
 * LogMethod also reads to name its daily log file; GetDate and GetLongStr(DateTime) use their own
 * literal pattern instead. GetMonday relies on the private weekday numbering that puts Monday
 * first.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Services.PUBLIC
{
    /// <summary>
    /// 时间日期操作
    /// </summary>
    public class DateTimeMethod
    {
        /// <summary>
        /// 判断时间是否为空
        /// </summary>
        /// <param name="dt">时间</param>
        /// <returns></returns>
        public static bool IsEmpty(DateTime dt)
        {            
            // Only the year is compared, so any value in year 1 or year 9999 counts as empty, not
            // just the exact minimum or maximum.
            if (dt.Year == DateTime.MinValue.Year)
                return true;
            else if (dt.Year == DateTime.MaxValue.Year)  //判断另外一个时间
                return true;
            else return false;
        }

        /// <summary>
        /// 检查是否为日期
        /// </summary>
        /// <param name="o">字符转换日期</param>
        /// <returns></returns>
        public static bool IsDate(object o)
        {
            if (null == o)
                return false;
            DateTime dt = DateTime.MinValue;
            // The return value is ignored; a failed parse sets dt to default(DateTime), whose year
            // 1 makes the check below return false.
            DateTime.TryParse(o.ToString(), out dt);
            if (dt.Year == DateTime.MinValue.Year || dt.Year == DateTime.MaxValue.Year)
                return false;
            return true;
        }
        /// <summary>
        /// 不是时间
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static bool IsNotDate(object o)
        {
            return !IsDate(o);
        }

        /// <summary>
        /// 获取当前时间字符
        /// yyyy-MM-dd HH:mm:ss.fff
        /// </summary>
        /// <returns></returns>
        public static string GetDate()
        {
            string s = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            return s;
        }

        /// <summary>
        /// 是否相同
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        public static bool IsSameDate(object t1, object t2)
        {
            // Two nulls count as the same; a single null never matches anything.
            if (t1 == null && null == t2) return true;
            else if (null == t1) return false;
            else if (null == t2) return false;
            DateTime dt1 = DateTime.MinValue;
            DateTime dt2 = DateTime.MinValue;
            DateTime.TryParse(t1.ToString(), out dt1);
            DateTime.TryParse(t2.ToString(), out dt2);
            // Only the calendar day is compared and times are dropped; if both strings fail to
            // parse, both end up at year 1, day 1, and the MinValue guard makes the result false
            // rather than true.
            if (dt1.Date == dt2.Date && dt1.Date != DateTime.MinValue.Date)
                return true;
            else return false;
        }

        /// <summary>
        /// Public and mutable; changing ShortFormat also changes the log file names built by
        /// LogMethod.path.
        /// </summary>
        public static string ShortFormat = "yyyy-MM-dd";
        public static string LongFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Unlike GetShortStr(DateEdit), an empty editor text is not checked here, so the control's
        /// DateTime is formatted whatever it holds.
        /// </summary>
        public static string GetLongStr(DateEdit cont)
        {
            if (null == cont) return "";
            return cont.DateTime.ToString(LongFormat);
        }

        /// <summary>
        /// 获取
        /// yyyy-MM-dd
        /// </summary>
        /// <param name="cont"></param>
        /// <returns></returns>
        public static string GetShortStr(DateEdit cont)
        {
            // An editor with no text yields an empty string instead of a formatted DateTime.
            if (null == cont || string.IsNullOrEmpty(cont.Text)) return "";
            return cont.DateTime.ToString(ShortFormat);
        }

        /// <summary>
        /// 获取
        /// yyyy-MM-dd HH:mm:ss.fff
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string GetLongStr(DateTime dt)
        {
            // Uses a literal pattern, so edits to LongFormat do not reach this overload.
            return dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }


        /// <summary>
        /// 返回当前时间字符 yyyy-MM-dd
        /// </summary>
        /// <returns></returns>
        public static string GetShortStr()
        {
            return GetShortStr(DateTime.Now);
        }

        public static string GetShortStr(DateTime dt)
        {
            return dt.ToString(ShortFormat);
        }
        public static string GetShortStrNoDeli(DateTime dt)
        {
            // Same fields as ShortFormat but without separators, giving eight digits.
            return dt.ToString("yyyyMMdd");
        }


        /// <summary>
        /// 获取加几天后的字符
        /// yyyy-MM-dd
        /// </summary>
        /// <param name="cont"></param>
        /// <param name="addDay"></param>
        /// <returns></returns>
        public static string GetShortStr(DateEdit cont, double addDay)
        {
            if (null == cont) return "";
            // addDay may be fractional or negative; 1.5 moves the value forward 36 hours before
            // formatting, and only the resulting day shows.
            return cont.DateTime.AddDays(addDay).ToString(ShortFormat);
        }

        /// <summary>
        /// 获取加几天后的字符
        /// yyyy-MM-dd HH:mm:ss.fff
        /// </summary>
        /// <param name="cont"></param>
        /// <param name="addDay"></param>
        /// <returns></returns>
        public static string GetLongStr(DateEdit cont, double addDay)
        {
            if (null == cont) return "";
            return cont.DateTime.AddDays(addDay).ToString(LongFormat);
        }

        /// <summary>
        /// 获取下个月第一天
        /// </summary>
        /// <param name="yyMM"></param>
        /// <returns></returns>
        public static string GetNextMonthFirst(string yyMM)
        {
            // A seven-character year-month string gets "-01" appended so it parses as the first
            // day of that month. AddMonths(1) then gives the first day of the following month, and
            // December rolls over into January of the next year. A failed parse returns an empty
            // string.
            if (yyMM.Length == 7) yyMM += "-01";
            DateTime tm = DateTime.MinValue;
            if (DateTime.TryParse(yyMM, out tm))
            {
                return GetShortStr(tm.AddMonths(1));
            }
            return "";
        }

        /// <summary>
        /// 获取当月第一天
        /// </summary>
        /// <returns></returns>
        public static DateTime GetMonthFirst()
        {
            return GetMonthFirst(DateTime.Now);
        }
        /// <summary>
        /// 获取当月第一天
        /// </summary>
        /// <returns></returns>
        public static DateTime GetMonthFirst(DateTime tm)
        {
            // Drops the time of day as well, returning midnight on day 1.
            return new DateTime(tm.Year, tm.Month, 1);
        }

        /// <summary>
        /// 获取一周的星期一
        /// </summary>
        /// <returns></returns>
        public static DateTime GetMonday(DateTime tm)
        {
            // Subtracts (weekNo - 1) days, so a Wednesday (3) goes back 2 days and a Sunday (7)
            // back 6 days, landing on the Monday that starts a Monday-first week; the time of day
            // is kept.
            return tm.AddDays(1 - getWeekNo(tm));
        }
        /// <summary>
        /// 得到星期(1-7)
        /// </summary>
        /// <param name="tm"></param>
        /// <returns></returns>
        private static Int32 getWeekNo(DateTime tm)
        {
            // Maps DayOfWeek, where Sunday is 0, onto 1 for Monday through 7 for Sunday, so Sunday
            // ends the week.
            Int32 weekNo = 0;

            if (tm.DayOfWeek == DayOfWeek.Monday)
            {
                weekNo = 1;
            }
            else if (tm.DayOfWeek == DayOfWeek.Tuesday)
            {
                weekNo = 2;
            }
            else if (tm.DayOfWeek == DayOfWeek.Wednesday)
            {
                weekNo = 3;
            }
            else if (tm.DayOfWeek == DayOfWeek.Thursday)
            {
                weekNo = 4;
            }
            else if (tm.DayOfWeek == DayOfWeek.Friday)
            {
                weekNo = 5;
            }
            else if (tm.DayOfWeek == DayOfWeek.Saturday)
            {
                weekNo = 6;
            }
            else if (tm.DayOfWeek == DayOfWeek.Sunday)
            {
                weekNo = 7;
            }
            return weekNo;
        }
    }
}
