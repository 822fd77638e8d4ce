/*
 * Runs library calls that touch Windows Forms: ListMethod's control and list helpers, MsgMethod's
 * message boxes, PublicMethod's text field checks by field name, and ReturnValuesClass showing its
 * result. Each modal box is answered by Answer, whose timer clicks a named button once the box
 * appears, so the call returns without anyone at the screen. EntryForm offers fields of different
 * access, and one field that is not a control, for lookup by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Services.PUBLIC;
using Xunit;

/// <summary>Calls that open a window or a message box; they need a display (xvfb-run).</summary>
public class FormsTests
{
    public class Field : ICloneable
    {
        public string Name;
        public object Clone() { return new Field { Name = Name }; }
    }

    public class EntryForm : Form
    {
        /// <summary>
        /// txtName is private and txtCode public, so the lookups below show that a field is found
        /// whatever its access; note is not a control, so checking it fails.
        /// </summary>
        private TextBox txtName = new TextBox();
        public TextBox txtCode = new TextBox();
        internal string note = "not a control";

        public EntryForm()
        {
            Controls.Add(txtName);
            Controls.Add(txtCode);
        }

        public TextBox NameBox { get { return txtName; } }
    }

    /// <summary>Clicks the given button of the box that the call opens, and returns what the call returned and the box's caption.</summary>
    static Tuple<bool, string> Answer(string button, Func<bool> call)
    {
        string caption = null;
        // A Forms timer fires through the message loop, and the modal box runs its own loop while
        // call() blocks, so the tick handler runs during the call; every 50 ms it searches the
        // open forms for a button with the wanted text.
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms)
                {
                    Button b = box.Controls.OfType<Button>().FirstOrDefault(x => x.Text == button);
                    if (b == null) continue;
                    // Stopping before the click keeps a later tick from pressing a button in
                    // another box.
                    timer.Stop();
                    caption = box.Text;
                    b.PerformClick();
                    return;
                }
            };
            timer.Start();
            bool result = call();
            // caption stays null if no box with that button opened before the call returned.
            Assert.NotNull(caption);
            return Tuple.Create(result, caption);
        }
    }

    [Fact]
    public void ListHelpersForControlsEmptinessAndCloning()
    {
        using (EntryForm form = new EntryForm())
        {
            // The controls come back in the order they were added.
            Assert.Equal(new Control[] { form.NameBox, form.txtCode }, ListMethod.getList(form.Controls));
        }
        Assert.True(ListMethod.isEmpty(null));
        Assert.True(ListMethod.isEmpty(new List<string>()));
        // Only null or zero items count as empty; a list holding one empty string does not.
        Assert.False(ListMethod.isEmpty(new List<string> { "" }));

        List<Field> source = new List<Field> { new Field { Name = "a" } };
        List<Field> target = new List<Field> { new Field(), new Field() };
        // The target's two items are replaced by one clone of the source item, a new instance with
        // the same Name.
        source.CloneList(target);
        Assert.Equal("a", target.Single().Name);
        Assert.NotSame(source[0], target[0]);
        ((List<Field>)null).CloneList(target);
        // A null source clears the target.
        Assert.Empty(target);
    }

    [Fact]
    public void MessageBoxesNoticeWarnConfirm()
    {
        // Show returns true with caption 提示 and Alert returns false with 警示; Confirm's result
        // follows the button pressed.
        Assert.Equal(Tuple.Create(true, "提示"), Answer("OK", () => MsgMethod.Show("saved")));
        Assert.Equal(Tuple.Create(false, "警示"), Answer("OK", () => MsgMethod.Alert("careful")));
        Assert.Equal(Tuple.Create(true, "请确认"), Answer("Yes", () => MsgMethod.Confirm("go on?")));
        Assert.False(Answer("No", () => MsgMethod.Confirm("go on?")).Item1);
    }

    [Fact]
    public void TextFieldIsCheckedByNameAndDisabled()
    {
        using (EntryForm form = new EntryForm())
        using (ErrorProvider ep = new ErrorProvider())
        {
            // Empty text fails and puts an error on the box; text with a quote fails with a
            // different message; text that passes clears the error to "".
            Assert.False(PublicMethod.CheckTextValidated(form, "txtName", ep));
            Assert.Equal("不允许为空!", ep.GetError(form.NameBox));
            form.NameBox.Text = "O'Neil";
            Assert.False(PublicMethod.CheckTextValidated(form, "txtName", ep));
            Assert.Equal("不能含有非法字符(\"'\")!", ep.GetError(form.NameBox));
            form.NameBox.Text = " Neil ";
            Assert.True(PublicMethod.CheckTextValidated(form, "txtName", ep));
            Assert.Equal("", ep.GetError(form.NameBox));

            // The ErrorProvider may be null; a backslash is rejected with the same message as a
            // quote.
            Assert.False(PublicMethod.CheckTextValidated(form, "txtCode", null));
            form.txtCode.Text = @"a\b";
            Assert.False(PublicMethod.CheckTextValidated(form, "txtCode", ep));
            Assert.Equal("不能含有非法字符(\"'\")!", ep.GetError(form.txtCode));
            form.txtCode.Text = "A1";
            Assert.True(PublicMethod.CheckTextValidated(form, "txtCode", null));
            // A name with no matching field, or a field that is not a control, gives false.
            Assert.False(PublicMethod.CheckTextValidated(form, "missing", ep));
            Assert.False(PublicMethod.CheckTextValidated(form, "note", ep));

            Assert.True(PublicMethod.HasDangerCode("a'b"));
            Assert.False(PublicMethod.HasDangerCode("ab"));

            // SetText disables the named control.
            PublicMethod.SetText(form, "txtName");
            Assert.False(form.NameBox.Enabled);
        }
    }

    [Fact]
    public void ResultIsShownToTheUser()
    {
        // A successful result shows 提示 and returns true, a failed one shows 错误 and returns false;
        // the static ShowMessage given null shows the error box.
        ReturnValuesClass done = new ReturnValuesClass("saved", true) { DisType = 2 };
        Assert.Equal(Tuple.Create(true, "提示"), Answer("OK", done.Show));
        Assert.Equal(Tuple.Create(false, "错误"), Answer("OK", new ReturnValuesClass("bad", false).Show));
        Assert.Equal(Tuple.Create(true, "提示"), Answer("OK", done.ShowMessage));
        Assert.Equal(Tuple.Create(false, "错误"), Answer("OK", () => ReturnValuesClass.ShowMessage(new ReturnValuesClass("bad", false))));
        Assert.Equal(Tuple.Create(false, "错误"), Answer("OK", () => ReturnValuesClass.ShowMessage(null)));

        int ran = 0;
        // The callback runs only after a successful result, so ran ends at 1.
        Answer("OK", () => { done.ShowMessage(() => ran++); return true; });
        Answer("OK", () => { new ReturnValuesClass("bad", false).ShowMessage(() => ran++); return true; });
        Assert.Equal(1, ran);
    }
}
