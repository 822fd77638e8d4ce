/*
 * Carries an operation result, made up of a success flag, message text and a display type, as
 * received from service calls. Deserialize turns the shapes a service can hand back into one
 * instance: same-named classes from two other namespaces, this class itself, a raw XmlNode array,
 * or anything else. ShowMessage and Show then report the result in a MessageBox and return IsOK so
 * callers can branch on it.
 */
using System;
using System.Windows.Forms;

namespace Services.PUBLIC
{
    /// <summary>
    /// WebService 传递用参数
    /// </summary>
    [Serializable()]
    public class ReturnValuesClass
    {
        #region 字段

        /// <summary>
        /// A new instance counts as successful, with an empty message and display type 0, until
        /// these are set otherwise.
        /// </summary>
        private bool _IsOK = true;
        private string _Message = "";
        private short _DisType = 0;

        #endregion

        #region 属性

        public bool IsOK
        {
            get { return _IsOK; }
            set { _IsOK = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        
        /// <summary>
        /// 消息类型 1 新增 2 修改 3 复制/其他...
        /// </summary>
        public short DisType
        {
            get { return _DisType; }
            set { _DisType = value;}
        }        
        
        #endregion

        public ReturnValuesClass() {}

        public ReturnValuesClass(string msg)
        {
            _Message = msg;
        }

        public ReturnValuesClass(string msg, bool isOK)
        {
            _Message = msg;
            _IsOK = isOK;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="rtnValue"></param>
        /// <returns></returns>
        public static ReturnValuesClass Deserialize(object rtnValue)
        {
            ReturnValuesClass rvc = null;
            try
            {
                // These types are recognised only by substrings of their full type name. Their
                // three properties are then copied by reflection, since they are distinct types
                // that cannot be cast to this class.
                if (rtnValue.GetType().FullName.Contains("Services.UI.ServiceWeb.ReturnValuesClass") ||
                     rtnValue.GetType().FullName.Contains("Services.UI.IFS_WebServices.ReturnValuesClass"))
                {
                    Type ty = rtnValue.GetType();
                    rvc = new ReturnValuesClass();
                    rvc.DisType = (short)ty.GetProperty("DisType").GetValue(rtnValue, null);
                    rvc.IsOK = (bool)ty.GetProperty("IsOK").GetValue(rtnValue, null);
                    rvc.Message = (string)ty.GetProperty("Message").GetValue(rtnValue, null);
                }
                else if (rtnValue.GetType().FullName.Contains("Services.PUBLIC.ReturnValuesClass"))
                {
                    rvc = (Services.PUBLIC.ReturnValuesClass)rtnValue;
                }
                else if (rtnValue.GetType().FullName.Contains("System.Xml.XmlNode[]"))
                {
                    System.Xml.XmlNode[] rnode = (System.Xml.XmlNode[])rtnValue;
                    // Expects exactly four nodes in order: one whose text contains the type name,
                    // then IsOK, Message and DisType. Any other count leaves rvc null.
                    if (rnode[0].InnerText.Contains("ReturnValuesClass"))
                    {
                        if (rnode.Length == 4)
                        {
                            rvc = new ReturnValuesClass();
                            rvc._IsOK = bool.Parse(rnode[1].InnerText);
                            rvc._Message = rnode[2].InnerText;
                            rvc._DisType = short.Parse(rnode[3].InnerText);
                        }
                    }
                }
                else
                {
                    // Any other value becomes a successful result whose message is its ToString
                    // text.
                    rvc = new ReturnValuesClass(rtnValue.ToString());
                }
                return rvc;
            }
            catch(Exception ex)
            {
                // A null argument, a failed cast or an unparsable node value all end here, so
                // callers get null instead of an exception.
                return null;
            }
        }

        public void ShowMessage(Action action)
        {
            // The action runs only when the result is OK, after the user has dismissed the modal
            // message box.
            if (this.ShowMessage()) action();
        }

        public bool ShowMessage()
        {
            return ShowMessage(this);
        }

        public bool Show()
        {
            string tipMsg = "";
            // The prefix follows DisType: 1 add, 2 modify, 3 copy, and anything else a generic
            // operation. For example, DisType 2 with IsOK false shows a "修改失败" error box.
            switch (_DisType)
            {
                case (1): { tipMsg = "新增"; break; }
                case (2): { tipMsg = "修改"; break; }
                case (3): { tipMsg = "复制"; break; }
                default:  { tipMsg = "操作"; break; }
            }
            if (IsOK)
            {
                MessageBox.Show(tipMsg + "成功：\r\n" + Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);                
            }
            else
            {
                MessageBox.Show(tipMsg + "失败：\r\n" + Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return IsOK;
        }

        public static bool ShowMessage(Services.PUBLIC.ReturnValuesClass rvc)
        {
            // A null result shows an error box and counts as failure. Unlike Show, this path
            // always uses the generic prefix and ignores DisType.
            if (null == rvc)
            {
                MessageBox.Show("ReturnValuesClass为空。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }else
            if (rvc.IsOK)
            {
                MessageBox.Show("操作成功：\r\n" + rvc.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("操作失败：\r\n" + rvc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return rvc.IsOK;
        }
    }
}
