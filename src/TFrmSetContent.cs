/*
 * A modal dialog for editing the text of a page entry and of the rows in a caller-supplied grid.
 * On load, the text box is filled from CurPageInfo.Content. The side buttons insert ControlChar
 * markers at the caret. Prev and next, also reached by PageUp and PageDown, write the box back
 * into the grid's "FContent" cell and move to the neighbouring row. OK validates through
 * CurPageInfo before closing. Callers must assign CurPageInfo and dgv before showing the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LinePrint.Data;

namespace LinePrint
{
    public class TFrmSetContent : Form
    {
        /// <summary>
        /// Load reads this, and OK uses it for validation.
        /// </summary>
        public PageInfo CurPageInfo;
        /// <summary>
        /// Prev and next read and write its current row by the "FContent" column name.
        /// </summary>
        public DataGridView dgv;

        private Label label1;
        private TextBox txtContent;
        private Button btnClose;
        private Button btnOK;
        private Button btnMarkUp;
        private Button btnMarkDown;
        private Sunisoft.IrisSkin.SkinEngine skinEngine1;
        private Button btnSerialNum;
        private Button btnNext;
        private Button btnPrev;
        private Button btnEnter;
        private IContainer components = null;

        public TFrmSetContent()
        {
            InitializeComponent();
        }

        private void TFrmSetContent_Load(object sender, EventArgs e)
        {
            // The captions append the marker characters, so each button shows what it inserts.
            btnMarkUp.Text = "上标 " + ControlChar.MarkUp.ToString();
            btnMarkDown.Text = "下标 " + ControlChar.MarkDown.ToString();
            btnSerialNum.Text = "序号 " + ControlChar.SerialNum.ToString();

            txtContent.Text = CurPageInfo.Content;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The text is written to CurPageInfo for validation, and the old content is put back
            // when it fails. btnOK carries no DialogResult, so the dialog closes with OK only when
            // the content passes, and stays open otherwise.
            string content = CurPageInfo.Content;
            CurPageInfo.Content = txtContent.Text;
            string msg = CurPageInfo.Validate();
            // Validate reports success with exactly this string, and any other result is shown as
            // the message.
            if (msg != "合理")
            {
                CurPageInfo.Content = content;
                MessageBox.Show(msg);
            }
            else
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form sees these keys even while the
        /// text box has focus.
        /// </summary>
        private void TFrmSetContent_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.PageUp)
                btnPrev.PerformClick();
            if (e.KeyCode == Keys.PageDown)
                btnNext.PerformClick();
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            // On row 0 nothing happens, not even the write-back.
            if (dgv.CurrentCell.RowIndex > 0)
            {
                // Saves the current edit into the grid before moving, so it is kept; CurPageInfo
                // is not touched.
                dgv["FContent", dgv.CurrentRow.Index].Value = txtContent.Text;
                dgv.CurrentCell = dgv.Rows[dgv.CurrentRow.Index - 1].Cells[1];
                txtContent.Text = dgv["FContent", dgv.CurrentRow.Index].Value.ToString();
                txtContent.Focus();
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {            
            // With 3 rows, Count - 1 is 2, so on row 2 this is a no-op.
            if (dgv.CurrentCell.RowIndex < dgv.Rows.Count - 1)
            {
                dgv["FContent", dgv.CurrentRow.Index].Value = txtContent.Text;
                dgv.CurrentCell = dgv.Rows[dgv.CurrentRow.Index + 1].Cells[1];//选择当前行下一行的内容列
                txtContent.Text = dgv["FContent", dgv.CurrentRow.Index].Value.ToString();
                txtContent.Focus();
            }
        }

        private void btnMarkUp_Click(object sender, EventArgs e)
        {
            // Replaces the selection, or inserts at the caret when nothing is selected.
            txtContent.SelectedText = ControlChar.MarkUp.ToString();
            txtContent.Focus();
        }

        private void btnMarkDown_Click(object sender, EventArgs e)
        {
            txtContent.SelectedText = ControlChar.MarkDown.ToString();
            txtContent.Focus();
        }

        private void btnSerialNum_Click(object sender, EventArgs e)
        {
            txtContent.SelectedText = ControlChar.SerialNum.ToString();
            txtContent.Focus();
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // Appends at the end whatever the caret position; MaxLength limits typing only, not
            // this assignment.
            txtContent.Text = txtContent.Text + "\r\n";
            txtContent.Focus();
            // Places the caret just past the appended break, at the end of the text.
            txtContent.Select(txtContent.Text.Length, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnClose closes with Cancel, and btnOK has no DialogResult, so its handler decides.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TFrmSetContent));
            this.label1 = new Label();
            this.txtContent = new TextBox();
            this.btnClose = new Button();
            this.btnOK = new Button();
            this.btnMarkUp = new Button();
            this.btnMarkDown = new Button();
            this.skinEngine1 = new Sunisoft.IrisSkin.SkinEngine(this);
            this.btnSerialNum = new Button();
            this.btnNext = new Button();
            this.btnPrev = new Button();
            this.btnEnter = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(91, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(257, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "文本内容：（按PgDn键可进行下一行文本输入）";
            // 
            // txtContent
            // 
            this.txtContent.Location = new Point(91, 33);
            this.txtContent.MaxLength = 68;
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.Size = new Size(257, 76);
            this.txtContent.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(267, 125);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(81, 30);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "关 闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(163, 125);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(81, 30);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "确 定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnMarkUp
            // 
            this.btnMarkUp.ImageAlign = ContentAlignment.MiddleRight;
            this.btnMarkUp.Location = new Point(23, 31);
            this.btnMarkUp.Name = "btnMarkUp";
            this.btnMarkUp.Size = new Size(50, 23);
            this.btnMarkUp.TabIndex = 13;
            this.btnMarkUp.Text = "上标";
            this.btnMarkUp.TextAlign = ContentAlignment.MiddleLeft;
            this.btnMarkUp.UseVisualStyleBackColor = true;
            this.btnMarkUp.Click += new EventHandler(this.btnMarkUp_Click);
            // 
            // btnMarkDown
            // 
            this.btnMarkDown.ImageAlign = ContentAlignment.MiddleRight;
            this.btnMarkDown.Location = new Point(23, 59);
            this.btnMarkDown.Name = "btnMarkDown";
            this.btnMarkDown.Size = new Size(50, 23);
            this.btnMarkDown.TabIndex = 14;
            this.btnMarkDown.Text = "下标";
            this.btnMarkDown.TextAlign = ContentAlignment.MiddleLeft;
            this.btnMarkDown.UseVisualStyleBackColor = true;
            this.btnMarkDown.Click += new EventHandler(this.btnMarkDown_Click);
            // 
            // skinEngine1
            // 
            this.skinEngine1.SerialNumber = "";
            this.skinEngine1.SkinFile = null;
            this.skinEngine1.SkinStreamMain = (System.IO.Stream)resources.GetObject("skinEngine1.SkinStreamMain");
            // 
            // btnSerialNum
            // 
            this.btnSerialNum.ImageAlign = ContentAlignment.MiddleRight;
            this.btnSerialNum.Location = new Point(23, 125);
            this.btnSerialNum.Name = "btnSerialNum";
            this.btnSerialNum.Size = new Size(50, 23);
            this.btnSerialNum.TabIndex = 16;
            this.btnSerialNum.Text = "序号 ";
            this.btnSerialNum.TextAlign = ContentAlignment.MiddleLeft;
            this.btnSerialNum.UseVisualStyleBackColor = true;
            this.btnSerialNum.Click += new EventHandler(this.btnSerialNum_Click);
            // 
            // btnNext
            // 
            this.btnNext.ImageAlign = ContentAlignment.MiddleRight;
            this.btnNext.Location = new Point(364, 73);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(50, 34);
            this.btnNext.TabIndex = 18;
            this.btnNext.Text = "下一项\r\n(PgDn)";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.ImageAlign = ContentAlignment.MiddleRight;
            this.btnPrev.Location = new Point(364, 33);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(50, 34);
            this.btnPrev.TabIndex = 17;
            this.btnPrev.Text = "上一项\r\n(PgUp)";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new Point(23, 86);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new Size(50, 23);
            this.btnEnter.TabIndex = 19;
            this.btnEnter.Text = "多行";
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new EventHandler(this.btnEnter_Click);
            // 
            // TFrmSetContent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(439, 167);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnSerialNum);
            this.Controls.Add(this.btnMarkDown);
            this.Controls.Add(this.btnMarkUp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TFrmSetContent";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置文本内容";
            this.Load += new EventHandler(this.TFrmSetContent_Load);
            this.KeyUp += new KeyEventHandler(this.TFrmSetContent_KeyUp);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
