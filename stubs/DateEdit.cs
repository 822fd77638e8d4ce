// Stand-in for DevExpress's DateEdit control (not to be had here): only the DateTime and Text that
// DateTimeMethod reads. Setting DateTime shows that date in Text; an edit never set has empty Text
// and DateTime.MinValue.
using System;

namespace DevExpress.XtraEditors
{
    public class DateEdit
    {
        private DateTime _dateTime = DateTime.MinValue;
        private string _text = "";

        public DateTime DateTime
        {
            get { return _dateTime; }
            set
            {
                _dateTime = value;
                _text = value.ToShortDateString();
            }
        }

        public string Text
        {
            get { return _text; }
        }
    }
}
