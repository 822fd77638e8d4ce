using System;
using Services.PUBLIC;

namespace Example
{
    /// <summary>
    /// Calls a few of the library's jobs on its own input (or the text given as its first argument)
    /// and prints the results; the input is kept as LastInput in Example.exe.config.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string input = args.Length > 0 ? args[0] : "軟體開發與資料庫";
            Console.WriteLine("input:        " + input);
            Console.WriteLine("simplified:   " + PublicMethod.TraditionalToSimplified(input));
            Console.WriteLine("full width:   " + StringMethod.ToSBC("A1 b2"));
            Console.WriteLine("password MD5: " + PublicMethod.Encrypt(input));
            string aes = PublicMethod.AesEncrypt(input, "example-key-1234");
            Console.WriteLine("AES:          " + aes + " -> " + PublicMethod.AesDecrypt(aes, "example-key-1234"));
            Console.WriteLine("SQL IN:       " + DBMethod.getSql_In(new object[] { input, "O'Neil" }));
            DateTime day = new DateTime(2026, 12, 16);
            Console.WriteLine("Monday:       " + DateTimeMethod.GetShortStr(DateTimeMethod.GetMonday(day)));
            Console.WriteLine("next month:   " + DateTimeMethod.GetNextMonthFirst("2026-12"));
            Console.WriteLine("JSON:         " + JSonMethod.Serialize(new ReturnValuesClass(input, true)));
            Console.WriteLine("code style:   " + StringMethod.GetNewStyle("12340087912003", "####.####.####.##", ".", out string error));
            PublicMethod.SetValue("LastInput", input);
            Console.WriteLine("saved LastInput to " + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        }
    }
}
