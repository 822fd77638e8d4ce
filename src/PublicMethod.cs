/*
 * Static helpers for a Windows Forms client. They cover an MD5 password hash, AES-CBC string
 * encryption to and from Base64, editing the executable's appSettings file, setting the Windows
 * local clock, checking and disabling form controls found by field name, and text clean-up
 * including full-width to half-width and traditional/simplified Chinese conversion. The only
 * shared state is two static fields: the characters HasDangerCode rejects and the default key used
 * by the one-argument AES overloads. AesEncrypt and AesDecrypt derive key and IV the same way
 * through FormatAesKey, so text round-trips only when both sides use the same key.
 * CheckTextValidated uses HasDangerCode for its second rule. Errors in the AES and validation
 * methods come back as empty strings or false rather than exceptions.
 */
using Microsoft.International.Converters.TraditionalChineseToSimplifiedConverter;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Web.Configuration;
using System.Web.Security;
using System.Xml;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
namespace Services.PUBLIC
{
    public class PublicMethod
    {
        /// <summary>
        /// Characters that HasDangerCode looks for, the apostrophe and the backslash; adding one
        /// here also makes CheckTextValidated refuse it.
        /// </summary>
        private static char[] DangerCode = new char[] { '\'', '\\' };
        /// <summary>
        /// Default key for the one-argument AES overloads; FormatAesKey stretches or cuts it to 16
        /// characters, so encryption and decryption must share the same value.
        /// </summary>
        private static string AesKey = "AES_KEY_PLACEHOLDER";

        /// <summary>
        /// 密码加密
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string Encrypt(string input)
        {
             // One-way: the result is the MD5 digest as a 32-character upper-case hex string, so
             // it can only be compared with another hash, never turned back into the input.
             return FormsAuthentication.HashPasswordForStoringInConfigFile(input, FormsAuthPasswordFormat.MD5.ToString());        
        }

        /// <summary>
        /// Repeats the key until it has at least 16 characters, then keeps the first 16; "abc"
        /// becomes "abcabcabcabcabca", which is 16 UTF-8 bytes, a 128-bit key. Characters outside
        /// ASCII produce more than 16 bytes. An empty key skips the loop, so Substring throws, and
        /// the AES methods' catch turns that into an empty result.
        /// </summary>
        private static byte[] FormatAesKey(string key)
        {
            string _tempKey = key;
            while (_tempKey.Length < 16 && key.Length > 0)
            {
                _tempKey = _tempKey + key;
            }
            _tempKey = _tempKey.Substring(0, 16);
            return Encoding.UTF8.GetBytes(_tempKey);
        }

        public static string AesEncrypt(string value)
        {
            return AesEncrypt(value, AesKey);
        }

        public static string AesEncrypt(string value, string key)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                    return string.Empty;
                string _iv = string.Empty;
                byte[] _key = FormatAesKey(key);

                byte[] _text = Encoding.UTF8.GetBytes(value);
                using (RijndaelManaged _rijndaelKey = new RijndaelManaged())
                {
                    // With _iv left empty, the IV is the key bytes themselves; AesDecrypt makes
                    // the same choice, and the two must agree for ciphertext to decrypt.
                    _rijndaelKey.IV = !string.IsNullOrEmpty(_iv) ? Encoding.UTF8.GetBytes(_iv) : _key;
                    _rijndaelKey.Key = _key;
                    _rijndaelKey.Mode = CipherMode.CBC;
                    _rijndaelKey.Padding = PaddingMode.PKCS7;
                    ICryptoTransform _transform = _rijndaelKey.CreateEncryptor();
                    // PKCS7 always pads, so 5 bytes of text become one 16-byte block and exactly
                    // 16 bytes become two blocks; Base64 then gives 24 or 44 characters.
                    byte[] _encrypt = _transform.TransformFinalBlock(_text, 0, _text.Length);
                    return Convert.ToBase64String(_encrypt, 0, _encrypt.Length);

                }
            }
            catch (Exception)
            {
                // Any failure, such as a key of unusable length, returns an empty string, the same
                // result as empty input, so callers cannot tell the two apart.
                return string.Empty;
            }
        }

        public static string AesDecrypt(string value)
        {
            return AesDecrypt(value, AesKey);
        }
        public static string AesDecrypt(string value, string key)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                    return string.Empty;
                string _iv = string.Empty;
                byte[] _key = FormatAesKey(key);
                // Input that is not valid Base64 throws here; that, a wrong key or bad padding in
                // TransformFinalBlock all end in the catch below and yield an empty string.
                byte[] _encryptData = Convert.FromBase64String(value);

                using (RijndaelManaged _rijndaelKey = new RijndaelManaged())
                {
                    _rijndaelKey.IV = !string.IsNullOrEmpty(_iv) ? Encoding.UTF8.GetBytes(_iv) : _key;
                    _rijndaelKey.Key = _key;
                    _rijndaelKey.Mode = CipherMode.CBC;
                    _rijndaelKey.Padding = PaddingMode.PKCS7;
                    ICryptoTransform _transform = _rijndaelKey.CreateDecryptor();
                    byte[] _text = _transform.TransformFinalBlock(_encryptData, 0, _encryptData.Length);
                    return Encoding.UTF8.GetString(_text);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Writes one setting straight into the executable's .config file: an existing add element
        /// with that key gets the new value, otherwise a new add element is appended under
        /// appSettings, and the whole document is saved back.
        /// </summary>
        public static void SetValue(string AppKey, string AppValue)
        {
            //加载配置文件
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(Application.ExecutablePath + ".config");
            //找出名称为add的节点
            XmlNode xNode = xDoc.SelectSingleNode("//appSettings");
            //设置value属性值
            XmlElement xElem1 = (XmlElement)xNode.SelectSingleNode("//add[@key='" + AppKey + "']");
            // The XPath starts with //, so it matches the first add element with this key anywhere
            // in the file, not only under appSettings.
            if (xElem1 != null)
                xElem1.SetAttribute("value", AppValue);
            else
            {
                // If the file has no appSettings element, xNode is null and appending throws;
                // nothing in this method catches it.
                XmlElement xElem2 = xDoc.CreateElement("add");
                xElem2.SetAttribute("key", AppKey);
                xElem2.SetAttribute("value", AppValue);
                xNode.AppendChild(xElem2);
            }
            // Overwrites the file in place; nothing is saved if loading or the lookup threw
            // earlier.
            xDoc.Save(Application.ExecutablePath + ".config");

        }

        /// <summary>
        /// Field order and ushort sizes follow the Win32 SYSTEMTIME layout that the native call
        /// reads in sequence; reordering fields would set the wrong parts of the date.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        /// <summary>
        /// Native Win32 call whose bool result reports success; the public overload below discards
        /// it.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool SetLocalTime(ref SYSTEMTIME st);

      /// <summary>
      /// Copies each DateTime part into a SYSTEMTIME, with DayOfWeek cast so Sunday is 0, and sets
      /// the machine's local clock; the caller gets no indication whether the clock changed.
      /// </summary>
      public static void SetLocalTime(DateTime dateTime)
      {
          SYSTEMTIME st = new SYSTEMTIME();
          st.wYear = (ushort)dateTime.Year;
          st.wMonth = (ushort)dateTime.Month;
          st.wDayOfWeek = (ushort)dateTime.DayOfWeek;
          st.wDay = (ushort)dateTime.Day;
          st.wHour = (ushort)dateTime.Hour;
          st.wMinute = (ushort)dateTime.Minute;
          st.wSecond = (ushort)dateTime.Second;
          st.wMilliseconds = (ushort)dateTime.Millisecond;
          SetLocalTime(ref st);
      }

        /// <summary>
        /// 检查TextBox是否输入值
        /// </summary>
        /// <typeparam name="FT">窗体类型</typeparam>
        /// <param name="frm">窗体</param>
        /// <param name="controlname">控件ID</param>
        /// <returns>是否含有此值</returns>
      public static bool CheckTextValidated<FT>(FT frm, string controlname,ErrorProvider ep)
        {
            // Looks up the control by field name, first among non-public instance fields, then
            // among public ones; private fields declared in a base form type are not found.
            try
            {
                Type myType = frm.GetType();
                FieldInfo myField = myType.GetField(controlname, BindingFlags.NonPublic | BindingFlags.Instance);
                if (myField != null)
                {
                    // A field that is not a Control, or holds null, throws here; the catch below
                    // turns that into false.
                    Control myObject = (Control)myField.GetValue(frm);
                    string MycontrolText = myObject.Text.Trim();
                    // Rules apply in order: empty or whitespace-only text fails first, then text
                    // with any DangerCode character; each failure sets the ErrorProvider message
                    // when one was given and moves focus to the control.
                    if (MycontrolText == "")
                    {
                        if (ep != null)
                        {
                            ep.SetError(myObject, "不允许为空!");
                        }
                        myObject.Focus();
                        return false;
                    }
                    if (HasDangerCode(MycontrolText))
                    {
                        if (ep != null)
                        {
                            ep.SetError(myObject, "不能含有非法字符(\"'\")!");
                        }
                        myObject.Focus();
                        return false;
                    }
                    else
                    {
                        if (ep != null)
                        {
                            // An empty message clears any earlier error icon on this control.
                            ep.SetError(myObject, ""); 
                        }
                        return true;
                    }

                }
                // Second lookup with default binding, which finds public fields; the checks repeat
                // those above.
                myField = myType.GetField(controlname);
                if (myField != null)
                {
                    Control myObject = (Control)myField.GetValue(frm);
                    string MycontrolText = myObject.Text.Trim();
                    if (MycontrolText == "")
                    {
                        if (ep != null)
                        {
                            ep.SetError(myObject, "不允许为空!");
                        }
                        myObject.Focus();
                        return false;
                    }
                    if (HasDangerCode(MycontrolText))
                    {
                        if (ep != null)
                        {
                            ep.SetError(myObject, "不能含有非法字符(\"'\")!");
                        }
                        myObject.Focus();
                        return false;
                    }
                    else
                    {
                        if (ep != null)
                        {
                            ep.SetError(myObject, "");
                        }
                        return true;
                    }

                }
            }
            catch
            {
                return false;
            }

            // Reached only when no field with that name was found.
            return false;
        }

        /// <summary>
        /// Null input throws at IndexOf.
        /// </summary>
        public static bool HasDangerCode(string input)
        {
            for (int i = 0; i < DangerCode.Length; i++)
            {
                if (input.IndexOf(DangerCode[i]) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 转半角的函数(DBC case)
        /// </summary>
        /// <param name="input">输入</param>
        /// <returns>输出</returns>
        public static string ToDBC(string input)
        {
            // Maps full-width forms to ASCII: U+3000 (12288) becomes a space, and 65281..65374
            // shift down by 65248 to 33..126, so 'Ａ' (65313) becomes 'A' (65); other characters
            // stay as they are, and null input throws.
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }

        /// <summary>
        /// Returns "" for null or empty input; otherwise trims, cuts to max_length, drops double
        /// quotes, angle brackets and braces, and turns apostrophes into spaces, so "  &lt;a'b&gt;
        /// " with max_length 10 becomes "a b". Cutting comes before removal, so the result can be
        /// shorter than max_length; a negative max_length makes Substring throw.
        /// </summary>
        public static string InputText(string input_text, int max_length)
        {
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();

            if (input_text != null && input_text != string.Empty)
            {

                input_text = input_text.Trim();
                if (input_text.Length > max_length)
                    input_text = input_text.Substring(0, max_length);

                for (int i = 0; i < input_text.Length; i++)
                {
                    switch (input_text[i])
                    {
                        case '"':
                            retVal.Append("");
                            break;
                        case '<':
                            retVal.Append("");
                            break;
                        case '>':
                            retVal.Append("");
                            break;
                        case '{':
                            retVal.Append("");
                            break;
                        case '}':
                            retVal.Append("");
                            break;
                        default:
                            retVal.Append(input_text[i]);
                            break;
                    }
                }

                // Runs after the loop, so apostrophes become spaces instead of being dropped like
                // the characters above.
                retVal.Replace("'", " ");
            }

            return retVal.ToString();
        }

        //设置文本框
        public static void SetText<FT>(FT frm, string controlname)
        {
            // Only disables the control held in the named non-public instance field; a missing
            // field does nothing, and a field that is not a Control throws.
            Type myType = frm.GetType();
            FieldInfo myField = myType.GetField(controlname, BindingFlags.NonPublic | BindingFlags.Instance);
            if (myField != null)
            {
                Control myObject = (Control)myField.GetValue(frm);
                myObject.Enabled = false;
            }
        }
        /// <summary>
        /// 繁体转化为简体 
        /// </summary>
        /// <param name="traditional">繁体文本</param>
        /// <returns></returns>
        public static string TraditionalToSimplified(string traditional)
        {
            // Both conversions call the same converter and differ only in the direction flag.
            return ChineseConverter.Convert(traditional, ChineseConversionDirection.TraditionalToSimplified);
        }
        /// <summary> 
        /// 简体转化为繁体 
        /// </summary> 
        /// <param name="simplified">简体文本</param> 
        /// <returns></returns>
        public static string SimplifiedToTraditional(string simplified)
        {
            return ChineseConverter.Convert(simplified, ChineseConversionDirection.SimplifiedToTraditional);
        }


    }
}
