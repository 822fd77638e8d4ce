/*
 * Tests PublicMethod's hashing, AES with a default or given key, writing an appSettings value into
 * a program's .config (by running Example.exe under mono), and the record SetLocalTime writes of
 * the time it set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Services.PUBLIC;
using Xunit;

public class PublicMethodTests
{
    [Fact]
    public void PasswordIsHashed()
    {
        // The digest comes back as 32 uppercase hex digits.
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", PublicMethod.Encrypt("abc"));
    }

    [Fact]
    public void AesEncryptsAndDecryptsWithDefaultOrGivenKey()
    {
        string secret = PublicMethod.AesEncrypt("密码 text");
        Assert.NotEqual("密码 text", secret);
        Assert.Equal("密码 text", PublicMethod.AesDecrypt(secret));

        // A 19-character key acts like its first 16 characters, so that 16-character prefix
        // decrypts the text, while a different key does not give it back.
        string given = PublicMethod.AesEncrypt("密码 text", "0123456789abcdefXYZ");
        Assert.NotEqual(secret, given);
        Assert.Equal("密码 text", PublicMethod.AesDecrypt(given, "0123456789abcdef"));
        Assert.NotEqual("密码 text", PublicMethod.AesDecrypt(given, "fedcba9876543210"));

        // A key shorter than 16 characters is repeated to length.
        string shortKey = PublicMethod.AesEncrypt("x", "key");
        // Three characters repeated to 16 gives five whole copies plus a "k".
        Assert.Equal(PublicMethod.AesEncrypt("x", "keykeykeykeykeyk"), shortKey);
        Assert.Equal("x", PublicMethod.AesDecrypt(shortKey, "key"));

        // An empty text or key gives "" instead of throwing, and so does decrypting text that is
        // not Base64.
        Assert.Equal("", PublicMethod.AesEncrypt("", "key"));
        Assert.Equal("", PublicMethod.AesEncrypt("x", ""));
        Assert.Equal("", PublicMethod.AesDecrypt("not base64!"));
    }

    /// <summary>Runs the example program, which keeps its input as LastInput in its own .config.</summary>
    static string RunExample(string config, string input)
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example.exe");
        File.WriteAllText(exe + ".config", config);
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + input) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(start))
        {
            // Reading all output before WaitForExit keeps a full output pipe from blocking the
            // child while the test waits for it.
            Assert.Contains("saved LastInput", p.StandardOutput.ReadToEnd());
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(exe + ".config");
        return doc.SelectSingleNode("//appSettings").OuterXml;
    }

    [Fact]
    public void AppSettingIsWrittenIntoTheProgramsConfig()
    {
        // An existing key keeps its place and takes the new value, beside the untouched Other; a
        // missing key is added to an empty appSettings.
        Assert.Equal("<appSettings><add key=\"Other\" value=\"1\" /><add key=\"LastInput\" value=\"new\" /></appSettings>",
            RunExample("<configuration><appSettings><add key=\"Other\" value=\"1\" /><add key=\"LastInput\" value=\"old\" /></appSettings></configuration>", "new"));
        Assert.Equal("<appSettings><add key=\"LastInput\" value=\"added\" /></appSettings>",
            RunExample("<configuration><appSettings /></configuration>", "added"));
    }

    [Fact]
    public void LocalTimeIsSetWithEveryField()
    {
        string file = Path.Combine(Environment.CurrentDirectory, "SetLocalTime.txt");
        // Deleting the file first means an older file can't satisfy the check.
        File.Delete(file);
        PublicMethod.SetLocalTime(new DateTime(2027, 3, 4, 5, 6, 7, 89));
        // The last field is the day of week: 4 March 2027 is a Thursday, 4; the 89 milliseconds
        // show as .089.
        Assert.Equal("2027-03-04 05:06:07.089 4", File.ReadAllText(file).Trim());
        File.Delete(file);
    }
}
