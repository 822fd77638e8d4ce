/*
 * Exception types plus a formatter that turns any exception into a multi-line text report.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace Services.PUBLIC
{
    /// <summary>
    /// 自定义错误类
    /// </summary>
    public class MyException : Exception
    {
        /// <summary>
        /// Kept apart from the base Message, so setting ErrMessage later does not change what
        /// Message returns.
        /// </summary>
        private string _ErrMessage;

        public MyException(string ErrMessage)
            : base(ErrMessage)
        {
            _ErrMessage = ErrMessage;
        }

        public string ErrMessage
        {
            set
            {
                _ErrMessage = value;
            }
            get
            {
                return _ErrMessage;
            }
        }

        public static string GetExceptText(Exception ex)
        {
            // A null exception gives an empty string rather than a report.
            if (null == ex) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine();
            // Each section is a header line followed by its value; the report starts with a blank
            // line and then the current local time.
            sb.AppendLine("-----[当前时间：]-----" + DateTime.Now.ToString());
            sb.AppendLine("-----[当前版本：]-----");
            sb.AppendLine("-----[异常信息：]-----\n" + ex.Message);
            sb.AppendLine("-----[异常对象：]-----\n" + ex.Source);
            sb.AppendLine("-----[调用堆栈：]-----\n" + ex.StackTrace.Trim());
            sb.AppendLine("-----[触发方法：]-----\n" + ex.TargetSite);
            return sb.ToString();            
        }
    }

    public class NoCatchException : Exception
    {
        public NoCatchException(string message) : base(message) { }
    }
}
