/*
 * Reads the active custom-field list from 自定义字段, loads one Lag_Employee row for those columns, and
 * turns form controls into parameterised insert and update statements; it also deletes an employee
 * from several tables. EditValue must run first, because it fills fieldname and fieldnewname.
 * AddEmployee and EditEmployee index those lists in step with fieldvalue and fieldnull, which this
 * class never fills itself. Each method opens its own OleDb connection from the configured
 * connection string and closes it in finally. Outcomes come back as message strings, not
 * exceptions.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
namespace 人事信息管理软件
{
    class ClassEmployee
    {
        /// <summary>
        /// Lag_Employee column names taken from 原字段名. EditValue appends to this list and never
        /// clears it.
        /// </summary>
        public ArrayList fieldname = new ArrayList();
        /// <summary>
        /// Input controls, in the same order as fieldname. The type name of each control selects
        /// TextBox, ComboBox or DateTimePicker handling.
        /// </summary>
        public ArrayList fieldvalue = new ArrayList();
        /// <summary>
        /// A number per field, read with int.Parse. Above zero, a TextBox needs at least that many
        /// characters and a ComboBox needs a selection past index 0.
        /// </summary>
        public ArrayList fieldnull = new ArrayList();
        /// <summary>
        /// Display names from 新字段名, used as the start of validation messages.
        /// </summary>
        public ArrayList fieldnewname = new ArrayList();
        /// <summary>
        /// 数据引用 values for each active field, in fieldname order.
        /// </summary>
        public ArrayList fieldsjyy = new ArrayList();
        /// <summary>
        /// Values read by EditValue, appended row after row across calls.
        /// </summary>
        ArrayList fieldeditvalue = new ArrayList();
        public ClassEmployee()
        {

        }
        //自定字段表
        public ArrayList EditValue(string i)
        {
            // Two connections are used: the first reads the field list and is closed before the
            // second reads the employee values.
            OleDbConnection conn = new OleDbConnection();
            OleDbConnection conn1 = new OleDbConnection();
            conn.ConnectionString = ConfigurationManager.ConnectionStrings["人事信息管理软件.Properties.Settings.dataConnectionString"].ConnectionString;
            conn1.ConnectionString = ConfigurationManager.ConnectionStrings["人事信息管理软件.Properties.Settings.dataConnectionString"].ConnectionString;
            OleDbDataReader objReader, objReader1;
            OleDbCommand myCommand = new OleDbCommand();
            OleDbCommand myCommand1 = new OleDbCommand();
            myCommand.Connection = conn;
            myCommand1.Connection = conn1;

            // Only rows with 生效 = 1 count as active fields. Their read order sets the column order
            // that every later method relies on.
            string strsql = "select * from 自定义字段 where 生效 =1";
            myCommand.CommandText = strsql;
            string fname = "";
            try
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                objReader = myCommand.ExecuteReader();
                while (objReader.Read())
                {
                    this.fieldname.Add(objReader["原字段名"].ToString());
                    this.fieldnewname.Add(objReader["新字段名"].ToString());
                    this.fieldsjyy.Add(objReader["数据引用"].ToString());
                }
                conn.Close();
            }
            finally { conn.Close(); }
            //取员工资料
            for (int k = 0; k < this.fieldname.Count; k++)
            {
                // For fields A and B this builds "A,B,", and the Substring below trims it to
                // "A,B".
                fname = fname + this.fieldname[k].ToString() + ",";

            }
            // With no active fields, fname is empty and Substring(0, -1) throws
            // ArgumentOutOfRangeException outside the try, so the exception reaches the caller.
            // 字段1 is matched with LIKE, so any wildcard characters in the id act as a pattern.
            myCommand1.CommandText = "select " + fname.Substring(0, fname.Length - 1) + " from Lag_Employee where 字段1 like ?";
            // OleDb binds ? placeholders by position, so the parameter name is only a label. A
            // null id is sent as an empty string.
            myCommand1.Parameters.AddWithValue("@id", i ?? "");
            try
            {
                if (conn1.State == ConnectionState.Closed)
                {
                    conn1.Open();
                }
                objReader1 = myCommand1.ExecuteReader();
                while (objReader1.Read())
                {
                    for (int k = 0; k < this.fieldname.Count; k++)
                    {
                        // Values are read by ordinal k, which lines up with fieldname because the
                        // SELECT lists columns in that order. If several rows match, their values
                        // follow one another in the list.
                        this.fieldeditvalue.Add(objReader1[k].ToString());
                    }
                }
                conn1.Close();
                return fieldeditvalue;
            }
            catch (Exception)
            {
                // A failed read returns whatever was collected so far, which may be a partial or
                // empty list, instead of throwing.
                return fieldeditvalue;
            }
            finally { conn1.Close(); }
        }
        /// <summary>
        /// Checks each control, then inserts one Lag_Employee row. Returns the first validation
        /// message, "保存成功！", or the database error text.
        /// </summary>
        public string AddEmployee()
        {
            //加语句进数据库中
            OleDbConnection conn = new OleDbConnection();
            conn.ConnectionString = ConfigurationManager.ConnectionStrings["人事信息管理软件.Properties.Settings.dataConnectionString"].ConnectionString;
            OleDbCommand myCommand = new OleDbCommand();
            myCommand.Connection = conn;
            string fname = "";
            string ffvalue = "";
            for (int i = 0; i < this.fieldname.Count; i++)
            {
                // The test is IndexOf > 0 on the full type name; "System.Windows.Forms.TextBox"
                // contains "TextBox" at a positive index.
                if (this.fieldvalue[i].GetType().ToString().IndexOf("TextBox", 0) > 0)
                {
                    TextBox ft = (TextBox)this.fieldvalue[i]; //取出字段
                    // With fieldnull "6" and text "12345" (5 characters), this returns the
                    // message; a value of "0" skips the check. A non-numeric fieldnull makes
                    // int.Parse throw FormatException, which is not caught here.
                    if (int.Parse(this.fieldnull[i].ToString()) > 0 && ft.Text.Length < int.Parse(this.fieldnull[i].ToString()))
                    {
                        return this.fieldnewname[i] + "请核对数据，位数不够";
                    }
                    ffvalue = ffvalue + "?,";
                    // Parameters are added in the same loop order as their placeholders, which
                    // positional ? binding requires.
                    myCommand.Parameters.AddWithValue("@p" + i, ft.Text);
                }
                if (this.fieldvalue[i].GetType().ToString().IndexOf("ComboBox", 0) > 0)
                {
                    ComboBox fc = (ComboBox)this.fieldvalue[i]; //取出字段
                    // Index 0, as well as -1, counts as empty, so the first list item stands for
                    // nothing chosen.
                    if (int.Parse(this.fieldnull[i].ToString()) > 0 && fc.SelectedIndex <= 0)
                    {
                        return this.fieldnewname[i].ToString() + "不能为空！";
                    }
                    ffvalue = ffvalue + "?,";
                    // Convert.ToString turns a null SelectedValue into an empty string.
                    myCommand.Parameters.AddWithValue("@p" + i, Convert.ToString(fc.SelectedValue));
                }
                if (this.fieldvalue[i].GetType().ToString().IndexOf("DateTime", 0) > 0)
                {
                    DateTimePicker fc = (DateTimePicker)fieldvalue[i];
                    ffvalue = ffvalue + "?,";
                    // Only the date part is kept, sent as a string in the current culture's
                    // format.
                    myCommand.Parameters.AddWithValue("@p" + i, fc.Value.Date.ToString());
                }
                fname = fname + this.fieldname[i] + ",";

            }
            //插入语句
            fname = fname.Substring(0, fname.Length - 1);
            ffvalue = ffvalue.Substring(0, ffvalue.Length - 1);
            // Column names are joined into the SQL text; only the values go through parameters.
            myCommand.CommandText = "insert into Lag_Employee( " + fname + ") values(" + ffvalue + ") ";
            try
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                myCommand.ExecuteNonQuery();
                return "保存成功！";
            }
            catch (Exception err)
            {
                // Database errors come back as the exception message, so callers must compare
                // against "保存成功！" to detect success.
                return err.Message;
            }
            finally { conn.Close(); }
        }
        /// <summary>
        /// Runs the same checks as AddEmployee, then updates every Lag_Employee row whose 字段1
        /// matches id.
        /// </summary>
        public string EditEmployee(string id)
        {
            //加语句进数据库中
            OleDbConnection conn = new OleDbConnection();
            conn.ConnectionString = ConfigurationManager.ConnectionStrings["人事信息管理软件.Properties.Settings.dataConnectionString"].ConnectionString;
            OleDbCommand myCommand = new OleDbCommand();
            myCommand.Connection = conn;
            string ffvalue = "";
            for (int i = 0; i < this.fieldname.Count; i++)
            {
                if (this.fieldvalue[i].GetType().ToString().IndexOf("TextBox", 0) > 0)
                {
                    TextBox ft = (TextBox)this.fieldvalue[i]; //取出字段
                    if (int.Parse(this.fieldnull[i].ToString()) > 0 && ft.Text.Length < int.Parse(this.fieldnull[i].ToString()))
                    {
                        return this.fieldnewname[i].ToString() + "请核对数据，位数不够";
                    }
                    // For fields A and B this builds "A=?,B=?,", trimmed below to "A=?,B=?".
                    ffvalue = ffvalue + fieldname[i] + "=?" + ",";
                    myCommand.Parameters.AddWithValue("@p" + i, ft.Text);
                }
                if (this.fieldvalue[i].GetType().ToString().IndexOf("ComboBox", 0) > 0)
                {
                    ComboBox fc = (ComboBox)this.fieldvalue[i]; //取出字段
                    if (int.Parse(this.fieldnull[i].ToString()) > 0 && fc.SelectedIndex <= 0)
                    {
                        return this.fieldnewname[i].ToString() + "不能为空！";
                    }
                    ffvalue = ffvalue + fieldname[i] + "=?" + ",";
                    myCommand.Parameters.AddWithValue("@p" + i, Convert.ToString(fc.SelectedValue));
                }
                if (this.fieldvalue[i].GetType().ToString().IndexOf("DateTime", 0) > 0)
                {
                    DateTimePicker fc = (DateTimePicker)this.fieldvalue[i];
                    ffvalue = ffvalue + fieldname[i] + "=?" + ",";
                    myCommand.Parameters.AddWithValue("@p" + i, fc.Value.Date.ToString());
                }
            }
            ffvalue = ffvalue.Substring(0, ffvalue.Length - 1);
            myCommand.CommandText = "update  Lag_Employee set  " + ffvalue + "  where 字段1 like ?";
            // The id parameter is added last because its ? comes after every SET placeholder.
            myCommand.Parameters.AddWithValue("@id", id ?? "");
            try
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                myCommand.ExecuteNonQuery();

                return "保存成功！";
            }
            catch (Exception err)
            {
                return err.Message;
            }
            finally { conn.Close(); }

        }
        /// <summary>
        /// Deletes the employee from Lag_Employee and four related tables on one connection, one
        /// command after another, with no transaction. If one command fails, the later ones do not
        /// run and the earlier deletes remain.
        /// </summary>
        public string DeleteEmployee(string id)
        {
            OleDbConnection conn = new OleDbConnection();
            conn.ConnectionString = ConfigurationManager.ConnectionStrings["人事信息管理软件.Properties.Settings.dataConnectionString"].ConnectionString;
            OleDbCommand myCommand = new OleDbCommand();
            OleDbCommand myCommand1 = new OleDbCommand();
            OleDbCommand myCommand2 = new OleDbCommand();
            OleDbCommand myCommand3 = new OleDbCommand();
            OleDbCommand myCommand4 = new OleDbCommand();
            myCommand.Connection = conn;
            myCommand.CommandText = "delete * FROM Lag_Employee where 字段1 like ?";
            myCommand.Parameters.AddWithValue("@id", id ?? "");
            myCommand1.Connection = conn;
            // The related tables use different key columns: employeeid here and 员工编号 in the
            // others.
            myCommand1.CommandText = "delete * FROM 人事其它资料 where employeeid like ?";
            myCommand1.Parameters.AddWithValue("@id", id ?? "");
            myCommand2.Connection = conn;
            myCommand2.CommandText = "delete * FROM 宿舍 where 员工编号 like ?";
            myCommand2.Parameters.AddWithValue("@id", id ?? "");
            myCommand3.Connection = conn;
            myCommand3.CommandText = "delete * FROM 工作表现 where 员工编号 like ?";
            myCommand3.Parameters.AddWithValue("@id", id ?? "");
            myCommand4.Connection = conn;
            myCommand4.CommandText = "delete * FROM 合同 where 员工编号 like ?";
            myCommand4.Parameters.AddWithValue("@id", id ?? "");
            try
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                myCommand.ExecuteNonQuery();
                myCommand1.ExecuteNonQuery();
                myCommand2.ExecuteNonQuery();
                myCommand3.ExecuteNonQuery();
                myCommand4.ExecuteNonQuery();
                return "删除成功！";
            }
            catch (Exception err)
            {
                return err.Message;
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
