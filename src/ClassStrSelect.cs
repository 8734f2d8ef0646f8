/*
 * Builds an SQL SELECT over Lag_Employee from the rows of 自定义字段 whose 生效 is 1, read through the
 * configured OleDb connection. A row with an empty 数据引用 selects 原字段名 under the alias 新字段名. Any
 * other row left-joins infosys under the alias 新字段名 and selects its 名称 column.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Configuration;

namespace 人事信息管理软件
{
    static class ClassStrSelect
    {
        /// <summary>
        /// 返回查询数据的SQL语句
        /// </summary>
        /// <returns></returns>
        public static string StrSelect()
        {
            string strsql = "select 原字段名,新字段名,数据引用,字段类型  from 自定义字段 where 生效=1 ";
            string strfields="";
            string strtable = "Lag_Employee";
            OleDbConnection cnn1 = new OleDbConnection(ConfigurationManager.ConnectionStrings["人事信息管理软件.Properties.Settings.dataConnectionString"].ConnectionString);
            OleDbDataAdapter arc1 = new OleDbDataAdapter(strsql, cnn1);
            DataSet ds1 = new DataSet();
            try
            {
                arc1.Fill(ds1, "zdy");
            }
            catch (Exception ex)
            {
                // On failure the caller gets the error text plus this query as an exception, not as SQL.
                throw new Exception(ex.Message + strsql, ex);
            }
            finally
            {
                cnn1.Close();
                arc1.Dispose();
            }
            // Each reference row wraps the table expression built so far, so rows A then B give
            // ((Lag_Employee left join … A …) left join … B …).
            for (int  i=0;  i<=ds1.Tables["zdy"].Rows.Count-1; i++)
            {
                if (ds1.Tables["zdy"].Rows[i]["数据引用"].ToString().Length <= 0)
                {
                    strfields = strfields +ds1.Tables["zdy"].Rows[i]["原字段名"].ToString()+" as "+ ds1.Tables["zdy"].Rows[i]["新字段名"].ToString() + ",";
                }
                else
                {
                    strfields = strfields + ds1.Tables["zdy"].Rows[i]["新字段名"].ToString() + ".名称  as " + ds1.Tables["zdy"].Rows[i]["新字段名"].ToString() + ", ";
                    strtable = "(" + strtable + " left join infosys as " + ds1.Tables["zdy"].Rows[i]["新字段名"].ToString() + " on Lag_Employee." + ds1.Tables["zdy"].Rows[i]["原字段名"].ToString() + " like " + ds1.Tables["zdy"].Rows[i]["新字段名"].ToString() + ".id  )";
                }
            }
            ds1.Dispose();
            // Trim drops the space after a trailing ", " so Substring always cuts the final comma;
            // with no matching rows strfields is empty and Substring throws
            // ArgumentOutOfRangeException.
            strfields = strfields.Trim();
            return "select " + strfields.Substring(0, strfields.Length-1) + " from " + strtable;
        }
    }
}
