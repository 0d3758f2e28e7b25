/*
 * Drives TFrmSetContent through its text box and buttons in xUnit tests, checking marker
 * insertion, line breaks, paging through a host grid, the OK path and PageInfo.Validate. Each form
 * is wired through Create the same way the example's grid wires it. The form is then either shown
 * modelessly so its controls can be used directly, or run modally through ShowDialog, whose timers
 * fire the test's steps inside the modal loop. Controls are looked up by name, so renaming a
 * control in the dialog breaks these lookups.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using LinePrint.Data;
using Xunit;

namespace LinePrint.Tests
{
    public class TFrmSetContentTests
    {
        /// <summary>
        /// Sets the dialog up as the example does. A null grid is passed where a test never pages.
        /// </summary>
        private static TFrmSetContent Create(string content, DataGridView dgv)
        {
            TFrmSetContent frm = new TFrmSetContent();
            frm.CurPageInfo = new PageInfo();
            frm.CurPageInfo.Content = content;
            frm.dgv = dgv;
            return frm;
        }

        private static TextBox Text(Form frm)
        {
            return (TextBox)frm.Controls["txtContent"];
        }

        /// <summary>
        /// PerformClick raises Click only on a button that can be selected, so each test shows the
        /// form before clicking.
        /// </summary>
        private static void Click(Form frm, string name)
        {
            ((Button)frm.Controls[name]).PerformClick();
        }

        // Sends the key-up message to the text box as X would; KeyPreview hands it on to the dialog.
        private static void KeyUp(Control control, Keys key)
        {
            // Reading Handle creates the window handle if needed, and WndProc is protected, so it
            // is called through reflection.
            Message msg = Message.Create(control.Handle, 0x0101, (IntPtr)key, IntPtr.Zero);
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { msg });
        }

        // Runs the steps one after another inside the dialog's modal loop, then closes it. Each step
        // has its own timer, so that a step can run while an earlier one waits in a message box.
        private static DialogResult ShowDialog(TFrmSetContent frm, params Action[] steps)
        {
            List<Timer> timers = new List<Timer>();
            // The loop runs one past the steps so that the last timer closes the dialog. With two
            // steps the timers fire at 200, 400 and 600 ms.
            for (int i = 0; i <= steps.Length; i++)
            {
                Action step = i < steps.Length ? steps[i] : frm.Close;
                Timer timer = new Timer();
                timer.Interval = 200 * (i + 1);
                timer.Tick += delegate { timer.Stop(); step(); };
                timer.Start();
                timers.Add(timer);
            }
            DialogResult result = frm.ShowDialog();
            // Disposing stops timers that have not fired yet, such as the close timer when a step
            // has already closed the dialog.
            timers.ForEach(t => t.Dispose());
            return result;
        }

        [Fact]
        public void LoadShowsContentAndMarkerCaptions()
        {
            using (TFrmSetContent frm = Create("H_2O", null))
            {
                frm.Show();
                Assert.Equal("H_2O", Text(frm).Text);
                Assert.Equal("上标 ^", frm.Controls["btnMarkUp"].Text);
                Assert.Equal("下标 _", frm.Controls["btnMarkDown"].Text);
                Assert.Equal("序号 #", frm.Controls["btnSerialNum"].Text);
            }
        }

        [Fact]
        public void MarkerButtonsInsertAtCaretOrOverSelection()
        {
            using (TFrmSetContent frm = Create("M2", null))
            {
                frm.Show();
                TextBox txt = Text(frm);
                // With the caret at 1, "M2" becomes "M^2". Selecting "M" then replaces it, giving
                // "_^2", and a caret at 3 appends "#".
                txt.Select(1, 0);
                Click(frm, "btnMarkUp");
                Assert.Equal("M^2", txt.Text);
                txt.Select(0, 1);
                Click(frm, "btnMarkDown");
                Assert.Equal("_^2", txt.Text);
                txt.Select(3, 0);
                Click(frm, "btnSerialNum");
                Assert.Equal("_^2#", txt.Text);
            }
        }

        [Fact]
        public void EnterAppendsBreakWithCaretAtEnd()
        {
            using (TFrmSetContent frm = Create("AB\r\n", null))
            {
                frm.Show();
                TextBox txt = Text(frm);
                // The caret is placed at 0, yet the break lands after the existing text and the
                // caret moves to the new length, 6.
                txt.Select(0, 0);
                Click(frm, "btnEnter");
                Assert.Equal("AB\r\n\r\n", txt.Text);
                Assert.Equal(6, txt.SelectionStart);
            }
        }

        [Fact]
        public void PageKeysAndButtonsSaveTextAndStepRows()
        {
            using (Form host = new Form())
            {
                DataGridView dgv = new DataGridView();
                dgv.AllowUserToAddRows = false;
                dgv.Columns.Add("FNo", "序号");
                dgv.Columns.Add("FContent", "文本内容");
                dgv.Rows.Add(1, "a");
                dgv.Rows.Add(2, "b");
                dgv.Rows.Add(3, "c");
                host.Controls.Add(dgv);
                // The grid sits in a shown form so its rows can become current when the dialog
                // steps through them.
                host.Show();
                using (TFrmSetContent frm = Create("a", dgv))
                {
                    frm.Show();
                    TextBox txt = Text(frm);
                    txt.Text = "a1";
                    // Page Down saves the edit into the current row before it moves on and loads
                    // the next row's text.
                    KeyUp(txt, Keys.PageDown);
                    Assert.Equal("a1", dgv["FContent", 0].Value);
                    Assert.Equal(1, dgv.CurrentRow.Index);
                    Assert.Equal("b", txt.Text);
                    Click(frm, "btnNext");
                    // The second click happens at the last row and leaves the current row at index
                    // 2.
                    Click(frm, "btnNext");
                    Assert.Equal(2, dgv.CurrentRow.Index);
                    Assert.Equal("c", txt.Text);

                    txt.Text = "c1";
                    KeyUp(txt, Keys.PageUp);
                    Assert.Equal("c1", dgv["FContent", 2].Value);
                    Assert.Equal(1, dgv.CurrentRow.Index);
                    Click(frm, "btnPrev");
                    Click(frm, "btnPrev");
                    Assert.Equal(0, dgv.CurrentRow.Index);
                    // Row 0 shows "a1", the edit that the first Page Down saved.
                    Assert.Equal("a1", txt.Text);
                }
            }
        }

        [Fact]
        public void OkWritesContentAndClosesWhenValid()
        {
            using (TFrmSetContent frm = Create("", null))
            {
                DialogResult result = ShowDialog(frm, delegate
                {
                    Text(frm).Text = "H_2O";
                    Click(frm, "btnOK");
                });
                Assert.Equal(DialogResult.OK, result);
                // Content starts empty, so this value can only come from OK writing the text back.
                Assert.Equal("H_2O", frm.CurPageInfo.Content);
            }
        }

        [Fact]
        public void OkKeepsDialogOpenWhenInvalid()
        {
            bool stillOpen = false;
            using (TFrmSetContent frm = Create("A", null))
            {
                // The steps fire at 200, 400 and 600 ms: enter blank text and press OK, close the
                // newest open form, then record whether the dialog is still showing. The close at
                // 800 ms sets no DialogResult, so the result is Cancel.
                DialogResult result = ShowDialog(frm,
                    delegate
                    {
                        Text(frm).Text = " \r\n";
                        Click(frm, "btnOK");
                    },
                    delegate { Application.OpenForms[Application.OpenForms.Count - 1].Close(); },
                    delegate { stillOpen = frm.Visible; });
                Assert.True(stillOpen);
                Assert.Equal(DialogResult.Cancel, result);
                // Rejected text is not written back.
                Assert.Equal("A", frm.CurPageInfo.Content);
            }
        }

        [Fact]
        public void ValidateRules()
        {
            PageInfo page = new PageInfo();
            foreach (string valid in new[] { "H_2O", "M^2", "#", "^a\r\n_b" })
            {
                page.Content = valid;
                Assert.Equal("合理", page.Validate());
            }
            foreach (string empty in new[] { null, "", " \r\n " })
            {
                page.Content = empty;
                Assert.Equal("文本内容不能为空", page.Validate());
            }
            // Each case has a marker that is followed by nothing, by a line break or by another
            // marker.
            foreach (string unmarked in new[] { "M^", "H_\r\nO", "a^_b", "a^#" })
            {
                page.Content = unmarked;
                Assert.Contains("缺少", page.Validate());
            }
        }
    }
}
