/*
 * Thin wrappers over MessageBox.Show that fix the caption, icon and buttons and turn the dialog
 * into a bool.
 */
using System.Windows.Forms;

namespace Services.PUBLIC
{
    public class MsgMethod
    {
        /// <summary>
        /// 显示 一般消息
        /// </summary>
        /// <param name="msg"></param>
        public static bool Show(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return true;
        }
        
        /// <summary>
        /// 弹出异常消息
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool Alert(string p)
        {
            MessageBox.Show(p, "警示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Alert always returns false and Show always returns true, so either call can be
            // returned directly as a check's result.
            return false;
        }

        public static bool Confirm(string msg)
        {
            DialogResult dd = MessageBox.Show(msg, "请确认", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // The box offers Yes, No and Cancel, but No, Cancel and closing the box all give
            // false.
            if (dd == DialogResult.Yes)
                return true;
            return false;
        }
    }
}
