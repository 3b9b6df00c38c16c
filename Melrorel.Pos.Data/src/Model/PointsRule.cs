/*
 * Loads points rules from an imported table. Each row is copied into one reused PointsRule and
 * stored through the SQL Server data access class, with a progress count shown on a label. Amount
 * and Points are both decimals, so fractional rates such as 0.5 points can be represented. The
 * static dal is swapped for a new data access object on every construction.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类PointsRule 。(积分规则：每消费 Amount 元得 Points 分)
    /// </summary>
    public class PointsRule
    {
        public PointsRule()
        {
            dal = new Melrorel.Pos.Data.SQLServerDAL.PointsRule();
        }
        #region Model
        private static IPointsRule dal;
        private int _id;
        private string _rulename;
        private decimal _amount;
        private decimal _points;
        private DateTime _begindate;
        private DateTime _enddate;
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string RuleName
        {
            set { _rulename = value; }
            get { return _rulename; }
        }
        public decimal Amount
        {
            set { _amount = value; }
            get { return _amount; }
        }
        public decimal Points
        {
            set { _points = value; }
            get { return _points; }
        }
        public DateTime BeginDate
        {
            set { _begindate = value; }
            get { return _begindate; }
        }
        public DateTime EndDate
        {
            set { _enddate = value; }
            get { return _enddate; }
        }
        #endregion Model

        /// <summary>
        /// 载入积分规则：列 rule_name, rule_amount, rule_points, rule_begindate, rule_enddate
        /// </summary>
        public void Add(DataTable dt, Label lbl)
        {
            // The single instance is refilled for each row, so every field is reassigned before
            // each dal.Add call.
            PointsRule model = new PointsRule();
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                model.RuleName = dr["rule_name"].ToString();
                // Amount and Points go through the same decimal conversion. The date columns are
                // parsed by Validator.ConvertDateTime, and its handling of blank cells decides
                // what BeginDate and EndDate receive.
                model.Amount = Validator.ConvertToDecimal(dr["rule_amount"].ToString());
                model.Points = Validator.ConvertToDecimal(dr["rule_points"].ToString());
                model.BeginDate = Validator.ConvertDateTime(dr["rule_begindate"].ToString());
                model.EndDate = Validator.ConvertDateTime(dr["rule_enddate"].ToString());
                dal.Add(model);
                i++;
                // Updated after each stored row, so a four-row table ends showing "4 / 4  条".
                lbl.Text = i.ToString() + " / " + dt.Rows.Count.ToString() + "  条";
            }
        }
    }
}
