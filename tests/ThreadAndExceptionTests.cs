/*
 * Tests ThreadMethod.ThreadStart and the custom exception types. The first fact shows that threads
 * come back as background threads, start only when the flag is true, and pass a func's result or
 * thrown exception to the callback on the worker thread. The second checks MyException's message
 * and its log text.
 */
using System;
using System.Threading;
using Services.PUBLIC;
using Xunit;

public class ThreadAndExceptionTests
{
    [Fact]
    public void WorkRunsOnABackgroundThreadWithACallback()
    {
        int ran = 0;
        Thread idle = ThreadMethod.ThreadStart(() => ran++);
        Assert.True(idle.IsBackground);
        // ThreadState is a flags value, so masking isolates the Unstarted bit.
        Assert.Equal(ThreadState.Unstarted, idle.ThreadState & ThreadState.Unstarted);
        idle.Start();
        idle.Join();
        Assert.Equal(1, ran);

        // With true the thread is already started, so Join waits for it and ran goes from 1 to 2.
        ThreadMethod.ThreadStart(() => ran++, true).Join();
        Assert.Equal(2, ran);

        object result = null;
        int callbackThread = 0;
        Thread th = ThreadMethod.ThreadStart(() => 6 * 7, r => { result = r; callbackThread = Thread.CurrentThread.ManagedThreadId; }, true);
        th.Join();
        Assert.Equal(42, result);
        // The callback ran on the worker thread, not the test thread.
        Assert.Equal(th.ManagedThreadId, callbackThread);

        // A failing func hands its exception to the callback and the process lives on.
        ThreadMethod.ThreadStart(() => { throw new InvalidOperationException("lost"); }, r => result = r, true).Join();
        Assert.Equal("lost", ((InvalidOperationException)result).Message);
    }

    [Fact]
    public void ErrorCarriesItsTextForTheLog()
    {
        MyException caught = null;
        try { throw new MyException("保存失败"); }
        catch (MyException ex) { caught = ex; }
        Assert.Equal("保存失败", caught.ErrMessage);
        string text = MyException.GetExceptText(caught);
        Assert.Contains("-----[异常信息：]-----\n保存失败", text);
        // The exception was thrown in this method, so its name appears in the text.
        Assert.Contains("ErrorCarriesItsTextForTheLog", text);
        Assert.Equal("", MyException.GetExceptText(null));
        Assert.Equal("no catch", new NoCatchException("no catch").Message);
    }
}
