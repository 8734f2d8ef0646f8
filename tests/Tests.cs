/*
 * xUnit tests that drive the forms, ClassEmployee, ToExcel and ClassReadRss against a separate
 * database folder for each test. Stored rows are checked with direct SQL, and exports through the
 * captured console text. Save sets a dialog's inputs by position and saves as its button does, and
 * Click presses a named button on the main form.
 */
extern alias app;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Windows.Forms;
using app::System.Data.OleDb;
using app::人事信息管理软件;
using Xunit;

/// <summary>
/// Each test runs on a new database made from data.sql; the Excel stand-in writes the workbooks it
/// shows to standard output, which is captured here.
/// </summary>
public class Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own folder.
    /// </summary>
    string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    StringWriter excel = new StringWriter();

    public Tests()
    {
        Directory.CreateDirectory(folder);
        // This must run before any form or class opens a connection.
        AppDomain.CurrentDomain.SetData("DataDirectory", folder);
        // Everything written to the console collects in excel for the assertions.
        Console.SetOut(excel);
    }

    static object Sql(string sql, params object[] values)
    {
        OleDbConnection conn = new OleDbConnection(ConfigurationManager.ConnectionStrings["人事信息管理软件.Properties.Settings.dataConnectionString"].ConnectionString);
        OleDbCommand command = new OleDbCommand();
        command.Connection = conn;
        command.CommandText = sql;
        foreach (object value in values)
        {
            command.Parameters.AddWithValue("@p", value);
        }
        conn.Open();
        try
        {
            OleDbDataReader reader = command.ExecuteReader();
            return reader.Read() ? reader[0] : null;
        }
        finally { conn.Close(); }
    }

    static void Employee(string id, string name, string 部门)
    {
        // Only columns 字段1, 字段2 and 字段4 are set; the list test shows them as 员工编号, 姓名 and 部门, and
        // 部门 holds an infosys id such as "4".
        Sql("insert into Lag_Employee(字段1, 字段2, 字段4) values(?, ?, ?)", id, name, 部门);
    }

    /// <summary>
    /// Fills the dialog's controls in field order (text, index of the choice, or date) and saves
    /// as its 保存 button does.
    /// </summary>
    static string Save(FormEmployee dialog, string id, params object[] values)
    {
        for (int k = 0; k < values.Length; k++)
        {
            // Values go in field order; later fields keep what the dialog loaded.
            object field = dialog.employee.fieldvalue[k];
            if (field is ComboBox)
                ((ComboBox)field).SelectedIndex = (int)values[k];
            else if (field is DateTimePicker)
                ((DateTimePicker)field).Value = (DateTime)values[k];
            else
                ((TextBox)field).Text = (string)values[k];
        }
        return id == "" ? dialog.employee.AddEmployee() : dialog.employee.EditEmployee(id);
    }

    static void Click(FormMain form, string button)
    {
        foreach (Control control in form.top.Controls)
        {
            // PerformClick acts only on a visible, enabled button, which is why the tests Show the
            // form first.
            if (control.Text == button)
                ((Button)control).PerformClick();
        }
    }

    [Fact]
    public void 员工列表用新字段名并显示引用的名称()
    {
        Employee("001", "张三", "4");
        DataTable list = (DataTable)new FormMain().grid.DataSource;
        string[] columns = { "员工编号", "姓名", "性别", "部门", "职务", "入职日期", "身份证号", "电话" };
        Assert.Equal(columns.Length, list.Columns.Count);
        for (int k = 0; k < columns.Length; k++)
        {
            Assert.Equal(columns[k], list.Columns[k].ColumnName);
        }
        // 性别 was not inserted, so it is DBNull, and 部门 id "4" is shown as its name 财务部.
        Assert.Equal(new object[] { "001", "张三", DBNull.Value, "财务部" }, new ArrayList(list.Rows[0].ItemArray).GetRange(0, 4).ToArray());
    }

    [Fact]
    public void 对话框新增的员工能载入修改()
    {
        // Values are id, name, combo indexes for 性别 and 部门, 职务 text and a date; index 2 of the 部门
        // list is id "4".
        Assert.Equal("保存成功！", Save(new FormEmployee(""), "", "001", "张三", 1, 2, "经理", new DateTime(2020, 5, 6)));
        FormEmployee edit = new FormEmployee("001");
        ArrayList fields = edit.employee.fieldvalue;
        Assert.Equal("张三", ((TextBox)fields[1]).Text);
        Assert.Equal("1", ((ComboBox)fields[2]).SelectedValue);
        Assert.Equal("4", ((ComboBox)fields[3]).SelectedValue);
        Assert.Equal(new DateTime(2020, 5, 6), ((DateTimePicker)fields[5]).Value);
        // Index 0 is the blank row of a required combo, so the save fails and the stored 部门
        // remains "4".
        Assert.Equal("部门不能为空！", Save(edit, "001", "001", "张三", 1, 0));
        Assert.Equal("4", new ClassEmployee().EditValue("001")[3]);
        Assert.Equal("保存成功！", Save(edit, "001", "001", "李四", 2, 3));
        ArrayList saved = new ClassEmployee().EditValue("001");
        // Index 3 of the 部门 list is id "5".
        Assert.Equal(new object[] { "001", "李四", "2", "5", "经理" }, saved.GetRange(0, 5).ToArray());
        //不必填的性别不选也能保存
        Assert.Equal("保存成功！", Save(new FormEmployee(""), "", "002", "王五", -1, 3));
    }

    [Fact]
    public void 新增时位数不够或必填引用为空都不保存()
    {
        // A name shorter than its 位数 is rejected before anything is stored, as the final assertion
        // shows.
        Assert.Equal("姓名请核对数据，位数不够", Save(new FormEmployee(""), "", "001", "张"));
        Assert.Equal("部门不能为空！", Save(new FormEmployee(""), "", "001", "张三", 1, 0));
        Assert.Empty(new ClassEmployee().EditValue("001"));
    }

    [Fact]
    public void 删除员工连同四个表中的资料()
    {
        // Each string is a table with its insert column; ids 001 and 002 go into every table.
        foreach (string table in new[] { "Lag_Employee(字段1)", "人事其它资料(employeeid)", "宿舍(员工编号)", "工作表现(员工编号)", "合同(员工编号)" })
        {
            Sql("insert into " + table + " values(?)", "001");
            Sql("insert into " + table + " values(?)", "002");
        }
        Assert.Equal("删除成功！", new ClassEmployee().DeleteEmployee("001"));
        // After the delete, only 002 remains in all five tables.
        Assert.Equal("002,002,002,002,002", Sql("select group_concat(字段1) from (select 字段1 from Lag_Employee union all select employeeid from 人事其它资料 union all select 员工编号 from 宿舍 union all select 员工编号 from 工作表现 union all select 员工编号 from 合同)"));
    }

    [Fact]
    public void 新闻取前四条的标题和链接读不到时为空()
    {
        string[,] news = new ClassReadRss().readxml();
        Assert.Equal("新版劳动合同范本发布", news[1, 0]);
        Assert.Equal("http://news.example/4.html", news[0, 3]);
        // Column 4 stays unset because only four items are read.
        Assert.Null(news[1, 4]);
        string here = Environment.CurrentDirectory;
        // Run from the empty test folder, readxml finds nothing and returns empty strings.
        Environment.CurrentDirectory = folder;
        try
        {
            news = new ClassReadRss().readxml();
        }
        finally { Environment.CurrentDirectory = here; }
        Assert.Equal(new[] { "", "", "", "" }, new[] { news[0, 0], news[1, 0], news[0, 3], news[1, 3] });
    }

    [Fact]
    public void 导出Excel写出表头和文本值()
    {
        Employee("001", "张三", "4");
        Assert.Equal("导出成功", new ToExcel().ToExceldo(new FormMain().grid));
        DataTable table = new DataTable();
        table.Columns.Add("编号");
        table.Rows.Add("007");
        Assert.Equal("导出成功", new ToExcel().ToExceldo(table));
        // Each workbook starts with its name line; row 1 holds the column names, and data values
        // get a leading apostrophe, so "007" keeps its zeros as text.
        Assert.Equal("工作簿1\nR1C1\t员工编号\nR1C2\t姓名\nR1C3\t性别\nR1C4\t部门\nR1C5\t职务\nR1C6\t入职日期\nR1C7\t身份证号\nR1C8\t电话\n"
            + "R2C1\t'001\nR2C2\t'张三\nR2C3\t'\nR2C4\t'财务部\nR2C5\t'\nR2C6\t'\nR2C7\t'\nR2C8\t'\n"
            + "工作簿1\nR1C1\t编号\nR2C1\t'007\n", excel.ToString());
    }

    [Fact]
    public void 员工档案从C4往下填选中员工的值()
    {
        Employee("001", "张三", "4");
        FormMain form = new FormMain();
        form.Show();
        Click(form, "员工档案");
        // The selected employee's values run down column 3 from row 4, one per row, without the
        // apostrophe.
        Assert.Equal("员工档案.xls\nR4C3\t001\nR5C3\t张三\nR6C3\t\nR7C3\t财务部\nR8C3\t\nR9C3\t\nR10C3\t\nR11C3\t\n", excel.ToString());
        // A template file that does not exist throws FileNotFoundException.
        Assert.Throws<FileNotFoundException>(() => new ToExcel().ToExcelMB(Path.Combine(folder, "员工档案.txt"), new ArrayList()));
    }

    [Fact]
    public void 花名册每人一行八个值最后是人数()
    {
        Employee("001", "张三", "4");
        Employee("002", "李四", "3");
        FormMain form = new FormMain();
        form.Show();
        Click(form, "花名册");
        string[] lines = excel.ToString().Split('\n');
        Assert.Equal(new[] { "花名册.xls", "R2C1\t'001", "R2C2\t'张三" }, new ArrayList(lines).GetRange(0, 3).ToArray());
        // People start at row 2 and fill columns 1 to 8, one row per person.
        Assert.Equal(new[] { "R2C8\t'", "R3C1\t'002", "R3C2\t'李四", "R3C4\t'人事部" }, new[] { lines[8], lines[9], lines[10], lines[12] });
        // The count line goes in column 1 of the row after the last person, here row 4.
        Assert.Equal(new[] { "R3C8\t'", "R4C1\t共2人", "" }, new ArrayList(lines).GetRange(16, 3).ToArray());
    }
}
