/*
 * Tests LogMethod, whose static path and _isLocal decide where lines go: with _isLocal set, the
 * file is AppError.log in the set folder; otherwise it is a file named by today's date.
 * InLogFolder points the log at a fresh folder and puts the defaults back afterwards, because
 * every test in the assembly shares this state.
 */
using System;
using System.IO;
using System.Threading;
using Services.PUBLIC;
using Xunit;

public class LogMethodTests
{
    /// <summary>Runs the test with the log in a new folder of its own, local mode on.</summary>
    static void InLogFolder(Action<string> test)
    {
        string dir = Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The setter takes a folder ending in a separator; reading path returns that folder with
        // the file name appended.
        LogMethod.path = dir + Path.DirectorySeparatorChar;
        LogMethod._isLocal = true;
        try
        {
            test(dir);
        }
        finally
        {
            // An empty path with _isLocal off restores the default location that the next test
            // expects.
            LogMethod._isLocal = false;
            LogMethod.path = "";
        }
    }

    [Fact]
    public void LinesAreLoggedToAFileAndFlushed()
    {
        InLogFolder(dir =>
        {
            Assert.Equal(Path.Combine(dir, "AppError.log"), LogMethod.path);
            LogMethod.Log("first line");
            LogMethod.Log("ann", "1.0", "Asm", "Ns.Cls", "Save", new { Ok = true }, new object[] { 1, "x" });
            LogMethod.Flush();
            // The write runs on a background thread.
            string text = "";
            // Polls up to 50 times at 100 ms, about five seconds in all, until the flush marker
            // appears in the file.
            for (int i = 0; i < 50 && !text.Contains("--Flush--"); i++, Thread.Sleep(100))
                if (File.Exists(LogMethod.path)) text = File.ReadAllText(LogMethod.path);
            Assert.Contains("[Client]first line", text);
            // The long overload writes its fields as Name:value pairs joined by semicolons, and
            // writes the result and the parameters as JSON.
            Assert.Contains("UserName:ann;Edition:1.0;AssemblyName:Asm;ClassFullName:Ns.Cls;MethodName:Save", text);
            Assert.Contains("Result:{\"Ok\":true};", text);
            Assert.Contains("Parameters:[1,\"x\"]", text);
            LogMethod._isLocal = false;
            Assert.Equal(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".txt"), LogMethod.path);
        });
    }

    [Fact]
    public void DefaultLogIsADailyFileInBinLogsOrAppErrorLogInTheCurrentFolder()
    {
        string day = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Equal(AppDomain.CurrentDomain.BaseDirectory + @"bin\Logs\" + day + ".txt", LogMethod.path);
        LogMethod._isLocal = true;
        Assert.Equal(Path.Combine(Environment.CurrentDirectory, "AppError.log"), LogMethod.path);
        LogMethod._isLocal = false;
    }

    [Fact]
    public void OversizedLogIsDeleted()
    {
        InLogFolder(dir =>
        {
            // Exactly 4 MiB, 4,194,304 bytes, is kept; one byte more and the file is deleted.
            File.WriteAllBytes(LogMethod.path, new byte[4 * 1024 * 1024]);
            LogMethod.DeleteLogFile();
            Assert.True(File.Exists(LogMethod.path));
            File.WriteAllBytes(LogMethod.path, new byte[4 * 1024 * 1024 + 1]);
            LogMethod.DeleteLogFile();
            Assert.False(File.Exists(LogMethod.path));
        });
    }
}
