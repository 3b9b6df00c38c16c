/*
 * Employee model used to load staff records. Add copies each row of an imported table into one
 * reused Employee and passes it to the SQL Server data access class, while GetList forwards
 * straight to that class. As in the other models, each constructor call replaces the static dal
 * that every instance shares.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类Employee 。(员工)
    /// </summary>
    public class Employee
    {
        public Employee()
        {
            dal = new Melrorel.Pos.Data.SQLServerDAL.Employee();
        }
        #region Model
        private static IEmployee dal;
        private int _id;
        private string _username;
        private string _cnname;
        private string _password;
        private string _depart;
        private string _shp_no;
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string UserName
        {
            set { _username = value; }
            get { return _username; }
        }
        public string CnName
        {
            set { _cnname = value; }
            get { return _cnname; }
        }
        public string PassWord
        {
            set { _password = value; }
            get { return _password; }
        }
        public string Depart
        {
            set { _depart = value; }
            get { return _depart; }
        }
        public string shp_no
        {
            set { _shp_no = value; }
            get { return _shp_no; }
        }
        #endregion Model

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList()
        {
            // Returns the DataSet exactly as the data access layer produces it, with no filtering
            // here.
            return dal.GetList();
        }
        /// <summary>
        /// 载入员工：列 emp_no, emp_cname, emp_pwd, emp_dept, shp_name
        /// </summary>
        public void Add(DataTable dt, Label lbl)
        {
            // A single instance is refilled for every row, so all five fields must be assigned on
            // each pass to avoid carrying values over from the previous row.
            Employee model = new Employee();
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                model.UserName = dr["emp_no"].ToString();
                model.CnName = dr["emp_cname"].ToString();
                model.PassWord = dr["emp_pwd"].ToString();
                model.Depart = dr["emp_dept"].ToString();
                // The source column shp_name feeds the shp_no property.
                model.shp_no = dr["shp_name"].ToString();
                dal.Add(model);
                i++;
                // Shows rows done over the total, for example "2 / 5  条", and is updated after
                // each row is stored.
                lbl.Text = i.ToString() + " / " + dt.Rows.Count.ToString() + "  条";
            }
        }
    }
}
