/*
 * Runs a window that lists each command-line argument as a numbered page in a read-only grid, and
 * prints every row's content to the console when the window closes. Double-clicking a row hands
 * that row's text and the grid itself to TFrmSetContent, and on OK the edited text goes back into
 * the grid.
 */
using System;
using System.Windows.Forms;
using LinePrint;
using LinePrint.Data;

namespace LinePrintExample
{
    /// <summary>
    /// Plays the caller's part: a grid of pages, one a command-line argument; double-clicking a row
    /// opens TFrmSetContent. When the window closes, every row's content is printed.
    /// </summary>
    public class TFrmPages : Form
    {
        private DataGridView dgvPages = new DataGridView();

        public TFrmPages(string[] contents)
        {
            this.dgvPages.Dock = DockStyle.Fill;
            this.dgvPages.AllowUserToAddRows = false;
            this.dgvPages.ReadOnly = true;
            this.dgvPages.Columns.Add("FNo", "序号");
            this.dgvPages.Columns.Add("FContent", "文本内容");
            for (int i = 0; i < contents.Length; i++)
                this.dgvPages.Rows.Add(i + 1, contents[i]);
            this.dgvPages.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvPages_CellDoubleClick);
            this.Controls.Add(this.dgvPages);
            this.Text = "页面";
            this.FormClosed += delegate
            {
                foreach (DataGridViewRow row in this.dgvPages.Rows)
                    Console.WriteLine(row.Cells["FContent"].Value);
            };
        }

        private void dgvPages_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicks on the column header report row index -1 and are ignored.
            if (e.RowIndex < 0)
                return;
            TFrmSetContent frm = new TFrmSetContent();
            frm.CurPageInfo = new PageInfo();
            frm.CurPageInfo.Content = this.dgvPages["FContent", e.RowIndex].Value.ToString();
            // The dialog gets the grid so that it can save text into rows and move the current row
            // itself.
            frm.dgv = this.dgvPages;
            // On OK the text goes to the row that is current when the dialog closes. This can
            // differ from the clicked row once the dialog has stepped through pages.
            if (frm.ShowDialog(this) == DialogResult.OK)
                this.dgvPages["FContent", this.dgvPages.CurrentRow.Index].Value = frm.CurPageInfo.Content;
        }

        [STAThread]
        private static void Main(string[] args)
        {
            Application.Run(new TFrmPages(args));
        }
    }
}
