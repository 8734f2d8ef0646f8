/*
 * Exports data to Excel through COM automation. Two overloads copy a DataTable or a DataGridView
 * into a new workbook under a header row. Two more open an .xls template named after a given .txt
 * path and write a list into fixed cells. Each method starts its own Excel instance, makes it
 * visible on success so the user takes over the unsaved workbook, and quits it on failure. The
 * grid overloads return a status string, ToExcelMB rethrows errors, and ToExcelMBemployee shows
 * them in a message box.
 */
using System;
using System.Data;

namespace 人事信息管理软件
{
    class ToExcel
    {
        /// <summary>
        /// Row 1 holds the column names, and data rows follow in order, so a table with 3 rows
        /// fills sheet rows 2 to 4. If anything fails, the exception message is returned instead of
        /// the success text.
        /// </summary>
        public string ToExceldo(System.Data.DataTable dt)
        { //参数DataTable为要导出Excel的数据   
            Excel.Application xlApp = new Excel.Application();//调用Excel命名空间   
            string back;
            try
            {
                int rowIndex = 1;
                int colIndex = 0;
                xlApp.Application.Workbooks.Add(true);//新增工作表   


                foreach (DataColumn col in dt.Columns)
                {
                    colIndex = colIndex + 1;
                    xlApp.Cells[1, colIndex] = col.ColumnName;
                }
                foreach (DataRow row in dt.Rows)
                {
                    rowIndex = rowIndex + 1;
                    colIndex = 0;
                    foreach (DataColumn col in dt.Columns)
                    {
                        colIndex = colIndex + 1;
                        // The leading apostrophe makes Excel store the value as text, keeping
                        // things like leading zeros. The apostrophe itself is not shown in the
                        // cell.
                        xlApp.Cells[rowIndex, colIndex] = "'" + row[col.ColumnName].ToString();
                    }
                }

                // The workbook is left open and unsaved so the user can decide what to do with it.
                xlApp.Visible = true;
                back = "导出成功";
            }
            catch (Exception ee)
            {
                back = ee.Message;
                xlApp.Quit();
            }

            return back;

        }

        public string ToExceldo(System.Windows.Forms.DataGridView dgv)
        { //参数DataGridView为要导出Excel的数据   
            Excel.Application xlApp = new Excel.Application();//调用Excel命名空间   
            string back;
            try
            {
                int rowIndex = 1;
                int colIndex = 0;
                xlApp.Application.Workbooks.Add(true);//新增工作表   


                // Each column is cast to a text-box column, so a grid with any other column type
                // throws here and the method returns that error message.
                foreach (System.Windows.Forms.DataGridViewTextBoxColumn col in dgv.Columns)
                {
                    colIndex = colIndex + 1;
                    xlApp.Cells[1, colIndex] = col.Name;
                }
                foreach (System.Windows.Forms.DataGridViewRow row in dgv.Rows)
                {
                    rowIndex = rowIndex + 1;
                    colIndex = 0;
                    foreach (System.Windows.Forms.DataGridViewTextBoxColumn col in dgv.Columns)
                    {
                        colIndex = colIndex + 1;
                        // The cell is read by the column's position, which matches the header
                        // order written above.
                        xlApp.Cells[rowIndex, colIndex] = "'" + Convert.ToString(row.Cells[colIndex - 1].Value);
                    }
                }

                xlApp.Visible = true;
                back = "导出成功";
            }
            catch (Exception ee)
            {
                back = ee.Message;
                xlApp.Quit();
            }

            return back;

        }



        /// <summary>
        /// Each list item goes into column 3, starting at row 4, so item 0 lands in C4 and item 2
        /// in C6.
        /// </summary>
        public void ToExcelMB(string strfilename, System.Collections.ArrayList al_employee)
        {
            //读取档案数据模板内容文件
            Excel.Application app = null;
            Excel.Workbook wb = null;
            Excel.Worksheet ts = null;
            Excel.Sheets sheets;
            object oMissing = System.Reflection.Missing.Value;
            app = new Excel.Application();
            app.Visible = false;
            try
            {
                app.Workbooks.Open(strfilename.Replace(".txt", ".xls"), oMissing, oMissing, oMissing, oMissing, oMissing, oMissing,
    oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);
               
                wb = app.Workbooks[1];
                sheets = wb.Worksheets;
                ts = (Excel.Worksheet)sheets.get_Item(1);
                ts.Activate();
                for (int i = 0; i < al_employee.Count; i++)
                {
                    ts.Cells[i + 4, 3] = al_employee[i].ToString();
                }
                app.Visible = true;
            }
            catch (Exception)
            {
                app.Quit();
                // Excel is closed first, and then the original exception reaches the caller with
                // its stack trace intact.
                throw;
            }
        }
        public void ToExcelMBemployee(string strfilename, System.Collections.ArrayList al_employee,string jl)
        {
            //读取档案数据模板内容文件
            Excel.Application app = null;
            Excel.Workbook wb = null;
            Excel.Worksheet ts = null;
            Excel.Sheets sheets;
            object oMissing = System.Reflection.Missing.Value;
            app = new Excel.Application();
            app.Visible = false;
            try
            {
                app.Workbooks.Open(strfilename.Replace(".txt", ".xls"), oMissing, oMissing, oMissing, oMissing, oMissing, oMissing,
    oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing);

                wb = app.Workbooks[1];
                sheets = wb.Worksheets;
                ts = (Excel.Worksheet)sheets.get_Item(1);
                ts.Activate();
                for (int j = 1; j <= al_employee.Count; j++)
                {
                    // Item j-1 goes to row (j-1)/8+2, column (j-1)%8+1. For example, j=1 to 7 fill
                    // row 2, columns 1 to 7. j=8 uses the else branch for row 2, column 8. j=9
                    // starts row 3 at column 1.
                    if (j % 8 != 0)
                        ts.Cells[j / 8 + 2, j % 8] = "'" + al_employee[j - 1].ToString();
                    else
                        ts.Cells[j / 8 + 1, 8] = "'" + al_employee[j - 1].ToString();
                }
                // The closing line goes in column 1 of the row after the last filled row, e.g. 8
                // items put it in row 3, 9 in row 4, and an empty list in row 2.
                ts.Cells[(al_employee.Count + 7) / 8 + 2, 1] = jl;
                
                app.Visible = true;
            }
            catch (Exception ee)
            {
                // The error is shown to the user but not rethrown, so the caller gets no signal
                // that the export failed.
                System.Windows.Forms.MessageBox.Show(ee.Message);
                app.Quit();
            }
        }
    }
}
