// Stand-in for DevExpress's DateEdit control (not to be had here): only the DateTime and Text that
// DateTimeMethod reads. Setting DateTime shows that date in Text; an edit never set has empty Text
// and DateTime.MinValue.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class DateEdit : Control
    {
        private DateTime _dateTime = DateTime.MinValue;

        public DateTime DateTime
        {
            get { return _dateTime; }
            set
            {
                _dateTime = value;
                Text = value.ToShortDateString();
            }
        }
    }
}
