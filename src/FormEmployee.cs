/*
 * Builds an employee entry dialog from the active custom fields. For each field it adds a label
 * and an input: a drop-down when the field references an infosys category, a date picker for 日期
 * fields, and a text box otherwise, each prefilled from employee.EditValue(id). Every input is
 * appended to employee.fieldvalue, and the field's 位数 to employee.fieldnull, in the same order.
 * AddEmployee or EditEmployee then read these lists when 保存 is clicked. The dialog returns OK only
 * when saving reports success.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace 人事信息管理软件
{
    /// <summary>
    /// 新增（id为空）或修改员工的对话框，每个生效的自定字段一个标签和一个控件。
    /// </summary>
    class FormEmployee : Form
    {
        /// <summary>
        /// The inputs live on this object, so its lists fill as the rows are built and the save
        /// handler reads them back; it is internal so the inputs can be reached from outside the
        /// form.
        /// </summary>
        internal ClassEmployee employee = new ClassEmployee();

        public FormEmployee(string id)
        {
            this.Text = id == "" ? "新增员工" : "修改员工";
            this.AutoScroll = true;
            ArrayList values = employee.EditValue(id);
            OleDbConnection conn = new OleDbConnection(ConfigurationManager.ConnectionStrings["人事信息管理软件.Properties.Settings.dataConnectionString"].ConnectionString);
            OleDbCommand myCommand = new OleDbCommand();
            myCommand.Connection = conn;
            myCommand.CommandText = "select 字段类型, 位数 from 自定义字段 where 生效=1";
            try
            {
                conn.Open();
                OleDbDataReader objReader = myCommand.ExecuteReader();
                // k counts the reader's rows and also indexes fieldnewname and fieldsjyy, so those
                // lists must hold the active fields in the same order as this query; each row sits
                // 30 pixels lower, e.g. k=2 puts the label at y 75.
                for (int k = 0; objReader.Read(); k++)
                {
                    Label label = new Label();
                    label.Text = employee.fieldnewname[k].ToString();
                    label.Location = new Point(12, 15 + k * 30);
                    this.Controls.Add(label);
                    // For a new employee values is empty, so every field starts as "".
                    string value = k < values.Count ? values[k].ToString() : "";
                    Control field;
                    // A non-empty fieldsjyy entry names an infosys category, which makes the field
                    // a drop-down whatever its type.
                    if (employee.fieldsjyy[k].ToString().Length > 0)
                    {
                        //引用infosys中该类别的数据，第一行为空
                        DataTable dt = new DataTable();
                        dt.Columns.Add("id");
                        dt.Columns.Add("名称");
                        // The blank first row lets a field stay unchosen: index 0 carries the
                        // value "".
                        dt.Rows.Add("", "");
                        OleDbCommand myCommand1 = new OleDbCommand();
                        myCommand1.Connection = conn;
                        myCommand1.CommandText = "select id, 名称 from infosys where 类别=?";
                        myCommand1.Parameters.AddWithValue("@lb", employee.fieldsjyy[k].ToString());
                        OleDbDataReader objReader1 = myCommand1.ExecuteReader();
                        while (objReader1.Read())
                        {
                            dt.Rows.Add(objReader1[0].ToString(), objReader1[1].ToString());
                        }
                        ComboBox fc = new ComboBox();
                        fc.DropDownStyle = ComboBoxStyle.DropDownList;
                        this.Controls.Add(fc);
                        fc.DisplayMember = "名称";
                        fc.ValueMember = "id";
                        // SelectedValue is assigned only after DataSource, because before binding
                        // there is no list to match the stored id against.
                        fc.DataSource = dt;
                        fc.SelectedValue = value;
                        field = fc;
                    }
                    else if (objReader[0].ToString() == "日期")
                    {
                        DateTimePicker fd = new DateTimePicker();
                        DateTime date;
                        // A stored value that does not parse leaves the picker at its default, the
                        // current date and time.
                        if (DateTime.TryParse(value, out date))
                        {
                            fd.Value = date;
                        }
                        field = fd;
                    }
                    else
                    {
                        field = new TextBox();
                        field.Text = value;
                    }
                    field.Location = new Point(120, 12 + k * 30);
                    field.Width = 200;
                    this.Controls.Add(field);
                    employee.fieldvalue.Add(field);
                    // fieldnull gets this field's 位数 column, kept index-aligned with fieldvalue.
                    employee.fieldnull.Add(objReader[1].ToString());
                }
            }
            finally { conn.Close(); }
            Button save = new Button();
            save.Text = "保存";
            // One row below the last input actually built.
            save.Location = new Point(120, 12 + employee.fieldvalue.Count * 30);
            save.Click += (s, e) =>
            {
                string back = id == "" ? employee.AddEmployee() : employee.EditEmployee(id);
                MessageBox.Show(back);
                // Success is recognised only by this exact text; any other message, such as a
                // validation error, keeps the dialog open for correction.
                if (back == "保存成功！")
                {
                    this.DialogResult = DialogResult.OK;
                }
            };
            this.Controls.Add(save);
            // Height grows 30 per field, e.g. 8 fields give 340.
            this.Size = new Size(360, 100 + employee.fieldvalue.Count * 30);
        }
    }
}
