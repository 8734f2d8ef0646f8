/*
 * Main window: a top strip of four news links and the operation buttons, above a read-only,
 * full-row-select employee grid. Fill reloads the grid and runs at start, after the edit dialog
 * returns OK, and after a delete. Buttons that act on the current row are registered with selected
 * set to true, so they do nothing while the grid has no current row. The export buttons pass grid
 * cells as text lists to ToExcel, together with template files from the 模板 folder beside the
 * executable.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace 人事信息管理软件
{
    /// <summary>
    /// 主窗口：四条新闻、员工列表和各项操作的按钮。
    /// </summary>
    class FormMain : Form
    {
        internal DataGridView grid = new DataGridView();
        internal FlowLayoutPanel top = new FlowLayoutPanel();

        public FormMain()
        {
            this.Text = "人事信息管理软件";
            this.Size = new System.Drawing.Size(900, 600);
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            top.Dock = DockStyle.Top;
            top.AutoSize = true;
            // Docking handles the last-added control first, so top claims the upper edge and the
            // grid fills what remains.
            this.Controls.Add(grid);
            this.Controls.Add(top);
            //新闻：第1行是标题，第0行是链接
            string[,] rss = new ClassReadRss().readxml();
            // Assumes readxml returns at least four columns in each row.
            for (int k = 0; k < 4; k++)
            {
                LinkLabel news = new LinkLabel();
                news.Text = rss[1, k];
                news.Tag = rss[0, k];
                news.AutoSize = true;
                // news is declared inside the loop, so each handler opens its own link; a link
                // that cannot be opened only shows the error.
                news.LinkClicked += (s, e) =>
                {
                    try { Process.Start(news.Tag.ToString()); }
                    catch (Exception ee) { MessageBox.Show(ee.Message); }
                };
                top.Controls.Add(news);
                // Each link gets its own line, and the buttons flow after them.
                top.SetFlowBreak(news, true);
            }
            AddButton("新增", false, () => Edit(""));
            // Cell 0 of the row holds the employee id used for editing and deleting.
            AddButton("修改", true, () => Edit(grid.CurrentRow.Cells[0].Value.ToString()));
            AddButton("删除", true, () =>
            {
                MessageBox.Show(new ClassEmployee().DeleteEmployee(grid.CurrentRow.Cells[0].Value.ToString()));
                // The list is reloaded whatever message the delete returned.
                Fill();
            });
            AddButton("导出Excel", false, () => MessageBox.Show(new ToExcel().ToExceldo(grid)));
            AddButton("员工档案", true, () => new ToExcel().ToExcelMB(Template("员工档案"), Values(grid.CurrentRow)));
            AddButton("花名册", false, () =>
            {
                ArrayList all = new ArrayList();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    all.AddRange(Values(row));
                }
                // All rows' values are flattened in row order, followed by a count line, e.g.
                // "共2人" for two rows.
                new ToExcel().ToExcelMBemployee(Template("花名册"), all, "共" + grid.Rows.Count + "人");
            });
            Fill();
        }

        /// <summary>
        /// selected：按钮要用选中的员工，列表为空时不做。
        /// </summary>
        void AddButton(string text, bool selected, Action click)
        {
            Button button = new Button();
            button.Text = text;
            button.Click += (s, e) =>
            {
                // Buttons with selected false always run; the others need a current row, which is
                // null when the grid is empty.
                if (!selected || grid.CurrentRow != null)
                {
                    click();
                }
            };
            top.Controls.Add(button);
        }

        void Edit(string id)
        {
            if (new FormEmployee(id).ShowDialog(this) == DialogResult.OK)
            {
                Fill();
            }
        }

        //员工列表
        void Fill()
        {
            DataSet ds = new DataSet();
            OleDbConnection conn = new OleDbConnection(ConfigurationManager.ConnectionStrings["人事信息管理软件.Properties.Settings.dataConnectionString"].ConnectionString);
            // The adapter opens and closes the connection itself, and a new DataSet gives the grid
            // a fresh table each time.
            new OleDbDataAdapter(ClassStrSelect.StrSelect(), conn).Fill(ds, "employee");
            grid.DataSource = ds.Tables["employee"];
        }

        static string Template(string name)
        {
            // E.g. Template("花名册") gives BaseDirectory\模板\花名册.txt.
            return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "模板"), name + ".txt");
        }

        //列表中显示的一行值
        static ArrayList Values(DataGridViewRow row)
        {
            ArrayList values = new ArrayList();
            foreach (DataGridViewCell cell in row.Cells)
            {
                // Convert.ToString turns null and DBNull cells into "".
                values.Add(Convert.ToString(cell.Value));
            }
            return values;
        }
    }
}
