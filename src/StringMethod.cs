/*
 * String helpers for splitting and joining on separators, left and right substrings, and empty
 * checks that also treat DBNull as empty. They also cover currency text normalisation,
 * half-width/full-width conversion, and a pair of methods that strip a separator from a digit
 * string and reinsert it following a pattern. GetNewStyle calls GetCleanStyle to measure the
 * pattern, so both use the same separator text.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Services.PUBLIC
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public class StringMethod
    {
        public static readonly string B08PcNo = "海空运供应商费用";

        /// <summary>
        /// 取“-”之前或之后
        /// </summary>
        public static string ParseDelemeter(object words, bool frontDlm)
        {
            if (null == words) return "";//如果为空、返回空
            string[] porInfo;
            string str = words.ToString();
            if (string.IsNullOrEmpty(str)) return "";//如果为空、返回空
            // A string without "-" comes back unchanged; otherwise the first or last piece is
            // taken. E.g. "A-B-C" gives "A" with frontDlm true and "C" with false, and "A-" gives
            // "" for the back piece.
            if (!str.Contains("-")) return str;//不包含则原样返回
            porInfo = str.Split('-');
            if (frontDlm) return porInfo[0];
            return porInfo[porInfo.Length - 1];
        }
        /// <summary>
        /// 取字符串的右几位
        /// </summary>
        /// <param name="s"></param>
        /// <param name="L"></param>
        public static string Right(string s, int L)
        {
            if (string.IsNullOrEmpty(s)) return s;
            // An L at or above the length returns s whole, e.g. Right("abcdef", 2) is "ef" and
            // Right("ab", 5) is "ab".
            if (s.Length < L) return s;//如果字符串长度小于L、则返回原字符串
            return s.Substring(s.Length - L, L);
        }
        /// <summary>
        /// 取字符串的左几位
        /// </summary>
        /// <param name="s"></param>
        /// <param name="L"></param>
        public static string Left(string s, int L)
        {
            if (string.IsNullOrEmpty(s)) return s;
            if (s.Length < L) return s;//如果字符串长度小于L、则返回原字符串
            return s.Substring(0, L);
        }

        public static string GetDate()
        {
            return System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// 判断对象是否Empty和null
        /// </summary>
        public static bool IsNullOrEmpty(object obj)
        {
            if (null == obj) return true;
            // A database null (DBNull) counts as empty, just like null or a value whose ToString
            // is "".
            if (obj.Equals(DBNull.Value)) return true;
            return string.IsNullOrEmpty(obj.ToString());
        }

        /// <summary>
        /// 判断对象是否Empty和null
        /// </summary>
        public static bool IsNotNullAndEmpty(object obj)
        {
            return !StringMethod.IsNullOrEmpty(obj);
        }

        /// <summary>
        /// 将带相应分隔符的字符串转换为List元素，去除分隔符
        /// </summary>
        /// <param name="str"></param>
        /// <param name="speater">分隔符, 若分隔符为换行符\n请传递原义字符条】</param>
        /// <param name="toLower">是否转成小写</param>
        /// <returns>返回List字符串</returns>
        public static List<string> GetStrArray(string str, char speater, bool toLower)
        {
            List<string> strlist = new List<string>();

            // Empty pieces from adjacent or edge separators are dropped, e.g. "A,,b," with ',' and
            // toLower true gives ["a","b"]; str must not be null.
            string[] strarray = str.Split(speater);

            foreach (string s in strarray)
            {
                if (!string.IsNullOrEmpty(s) && s != speater.ToString())//防止为空，添加
                {
                    string snew = s;
                    if (toLower) snew = s.ToLower();
                    strlist.Add(snew);
                }
            }
            return strlist;
        }

        /// <summary>
        /// 将带相应分隔符的字符串转换为数组元素
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] GetStrArray(string str)
        {
            // Unlike the overload above, this keeps empty pieces and does not lower-case them.
            return str.Split(','); //从‘，’这里将字符串分隔成多个字符串
        }

        /// <summary>
        /// 将list数组转化成可识别字符串
        /// </summary>
        /// <param name="list"></param>
        /// <param name="speater">分隔符，回车请传递原义字符\n</param>
        /// <returns></returns>
        public static string GetArrayStr(List<string> list, string speater)
        {
            StringBuilder tempstr = new StringBuilder();
            // The separator goes between items only, so ["a","b","c"] with ";" gives "a;b;c" and
            // an empty list gives "". list must not be null.
            for (int i = 0; i < list.Count; i++)
            {
                if (i == list.Count - 1)  //如果为最后1列则不需要加“,”
                {
                    tempstr.Append(list[i]);
                }
                else
                {
                    tempstr.Append(list[i]);
                    tempstr.Append(speater);
                }
            }
            return tempstr.ToString();
        }

        /// <summary>
        /// 将币种处理为合同中保存格式.返回ID-Name格式的币种
        /// </summary>
        public static string DisposeCurrency(string currcy)
        {
            if (string.IsNullOrEmpty(currcy)) return currcy;
            // Matches when the input is any part of the full code-name text, tested in this order.
            // So "USD" or "美元" both give "USD-美元", and the first string that contains the input
            // wins. Unmatched input is returned as it is.
            if ("HKD-港币".Contains(currcy)) return "HKD-港币";
            if ("RMB-人民币".Contains(currcy)) return "RMB-人民币";
            if ("USD-美元".Contains(currcy)) return "USD-美元";
            return currcy;
        }

        /// <summary>
        /// 将字符串末尾分隔符去掉
        /// </summary>
        public static string DelLastComma(string str)
        {
            return DelLastChar(str, ",");
        }
        /// <summary>
        /// 去掉字符串中 最后一个分隔符
        /// </summary>
        public static string DelLastChar(string str, string strchar)
        {
            int index = str.LastIndexOf(strchar);
            // Everything from the last occurrence onward is dropped, not just the separator:
            // "1,2,3," gives "1,2,3", but "1,2" gives "1". With no occurrence, str is returned
            // unchanged.
            return index < 0 ? str : str.Substring(0, index);
        }

        /// <summary>
        /// 转换为全角字符
        /// </summary>
        public static string ToSBC(string input)
        {
            //半角转全角：
            char[] c = input.ToCharArray();
            // Each character below 127 except the space gains 65248 (0xFEE0), moving it into the
            // full-width block, e.g. 'A' (65) becomes 65313 (U+FF21). The space becomes 12288, the
            // ideographic space U+3000, and characters at or above 127 stay.
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 32) //半角空格
                {
                    c[i] = (char)12288;
                    continue;
                }
                //字符（除空格）根据关系转化
                if (c[i] < 127) c[i] = (char)(c[i] + 65248);
            }
            return new string(c);
        }

        /// <summary>
        /// 转换为半角字符
        /// </summary>
        public static string ToDBC(string input)
        {
            //全角转半角的代码如下：
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)//全角空格
                {
                    c[i] = (char)32;
                    continue;
                }
                // Only U+FF01 to U+FF5E are shifted back by 65248, e.g. 65313 becomes 'A'; every
                // other character is kept.
                if (c[i] > 65280 && c[i] < 65375) c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }


        public static List<string> GetSubStringList(string o_str, char sepeater)
        {
            List<string> strlist = new List<string>();

            string[] strarray = o_str.Split(sepeater);

            // Uses the same splitting rule as GetStrArray but without lower-casing, so "x;;y" with
            // ';' gives ["x","y"].
            foreach (string s in strarray)

                //如果是空则表示存在两个相连的sepeater
                if (!string.IsNullOrEmpty(s) && s != sepeater.ToString()) strlist.Add(s);
            return strlist;

        }

        #region 指定格式数字串的隔开代码
        /// <summary>
        /// 从准备好的格式字符串中取出没有隔开符的字符串类型的值，如"->"
        /// “1234.0087.9120.03”-->“1234008791200”
        /// </summary>
        /// <param name="StrList">具有切割符的字符串</param>
        /// <param name="SplitString">切割子符串</param>
        /// <returns>没有切割符的字符串</returns>
        public static string GetCleanStyle(string StrList, string SplitString)
        {
            string OutString = "";
            //从页面传过来的数据格式：-------- 需要判断字符串是否为null 
            //因为在这个方法里不能直接执行Trim()，所以用此方法先行判断读出字符串
            if (StrList == null)
            {
                // Null gives "" because GetNewStyle takes the Length of this result without a null
                // check.
                OutString = "";
            }
            else
            {
                // Every occurrence is removed, e.g. "12.34.56" with "." gives "123456".
                string NewString = "";
                //将隔开字符串删除掉，替换为空串
                NewString = StrList.Replace(SplitString, "");
                //赋于输出，这里本来这一句可以不要，但是为了可扩展，这里可以修改一个值，输入字符串
                OutString = NewString;
            }

            return OutString;
        }
        /// <summary>
        /// 将没有隔开符的数字串按新格式赋予隔开符
        /// </summary>
        /// <param name="StrList">需要切割的字符串</param>
        /// <param name="NewStyle">切割格式，如“####.####.####.##”</param>
        /// <param name="SplitString">用什么切割，如“.”</param>
        /// <param name="Error">错误</param>
        /// <returns>返回切割好的新字符串</returns>
        public static string GetNewStyle(string StrList, string NewStyle, string SplitString, out string Error)
        {
            string OutString = "";
            if (StrList == null)
            {
                OutString = "";
                Error = "请输入需要划分格式的字符串";
            }
            else
            {
                int StrLength = StrList.Length;
                // The pattern is measured without its separators, so "##.##.##" counts 6 and only
                // a 6-character input passes.
                int StyleLength = GetCleanStyle(NewStyle, SplitString).Length;

                if (StrLength != StyleLength)
                {
                    OutString = "";
                    Error = "样式格式的长度与输入的字符长度不符，请重新输入";
                }
                else
                {
                    //找出所有分割符出现的位置
                    string NumColSearch = "";

                    for (int i = 0; i < NewStyle.Length; i++)
                    {
                        // Only a one-character SplitString can match here, since each pattern
                        // character is compared on its own. For "##.##.##" the positions collect
                        // as ",2,5".
                        if (NewStyle.Substring(i, 1) == SplitString)
                        {
                            NumColSearch += "," + i;
                        }
                    }

                    //去除第一个逗号
                    if (NumColSearch != "")
                    {
                        NumColSearch = NumColSearch.Substring(1);
                    }
                    //对每一个有切割符的地方添加切割符
                    string[] Positions = NumColSearch.Split(',');
                    foreach (string Position in Positions)
                    {
                        // A pattern with no separator yields one empty position, which is skipped
                        // here, so the input is returned unchanged.
                        if (string.IsNullOrEmpty(Position)) continue;
                        // Positions are ascending indexes in the finished layout, so inserting
                        // left to right lands each separator in place: "123456" becomes "12.3456",
                        // then "12.34.56".
                        StrList = StrList.Insert(int.Parse(Position), SplitString);//插入相应的符号
                    }
                    OutString = StrList;
                    // Error is "" on success; both failure branches return "" along with a
                    // message.
                    Error = "";
                }
            }
            return OutString;
        }
        #endregion
        
    }
}
