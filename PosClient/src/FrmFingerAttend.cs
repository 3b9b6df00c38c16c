/*
 * Shows attendance records in a list view, filtered by shop, employee name and an optional date
 * range. The constructor binds the shop combo to the distinct shop names in the attendance table,
 * with an all-shops entry prepended, selects that entry and then runs one search. The search
 * clears the list and turns each filter into a string, or null when unused. It passes them to
 * AttendClass.SelectAttInfo and adds one colour-coded row per returned record, keeping the record
 * in the row's Tag. A separate button opens the fingerprint registration dialog modally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using AxZKFPEngXControl;
using ZKFPEngXControl;
using Melrorel.Pos.Data;
using Chill;
using System.Data.SqlClient;

namespace PosClient
{
    public partial class FrmFingerAttend : Form
    {
        public FrmFingerAttend()
        {
            InitializeComponent();
            this.Dock = System.Windows.Forms.DockStyle.Fill;

            // Binding must come before the search below, because the search reads
            // com_Depment.SelectedValue, which depends on DataSource and ValueMember being set.
            BandComboxInfo();
            // Index 0 is the "--全部--" row that BandComboxInfo inserts at the top, so the first
            // search has no shop filter.
            com_Depment.SelectedIndex = 0;
            // The handler never reads its sender or args, so passing nulls is enough to load the
            // list on open.
            btn_Serach_Click(null, null);
        }
        #region 工具栏
        private void btn_Serach_Click(object sender, EventArgs e)
        {
            lst_AttedInfo.Items.Clear();

            // Each filter stays null, meaning "no filter", unless the user supplied a value for
            // it.
            string StaTime = null;
            string EndTime = null;
            string Shr_name = null;
            string ShopName = null;

            if (chb_Time.Checked == true)
            {
                // Only the date part is kept in yyyy-MM-dd form, so the time of day picked in
                // either control has no effect.
                StaTime = DateTime.Parse(dt_StartTime.Value.ToString()).ToString("yyyy-MM-dd");
                EndTime = DateTime.Parse(dt_EndTime.Value.ToString()).ToString("yyyy-MM-dd");
            }
            if (txt_Name.Text.Trim().Length != 0)
            {
                Shr_name = txt_Name.Text.Trim();
            }
            // The all-shops sentinel maps to a null ShopName, so the comparison has to match the
            // inserted text exactly.
            if (com_Depment.SelectedValue.ToString().Trim() != "--全部--")
            {
                ShopName = com_Depment.SelectedValue.ToString().Trim();
            }

            List<AttendClass> Attlist = AttendClass.SelectAttInfo(ShopName,Shr_name,StaTime,EndTime);

            foreach (AttendClass item in Attlist)
            {
                // The first column holds the user name. The 19 added sub-items fill columns 1 to
                // 19, and the 备注 column is left empty.
                ListViewItem member = new ListViewItem(item.UserName, 0);
                member.SubItems.Add(item.ShopName); //门店[1]
                member.SubItems.Add(item.Date);     //日期[2]
                member.SubItems.Add(item.Shift);    //上班时段[3]
                member.SubItems.Add(item.ToWorkTime);    //上班时间[4]
                member.SubItems.Add(item.OffWorkTime);   //下班时间[5]
                member.SubItems.Add(item.AttendTime);    //签到时间[6]
                member.SubItems.Add(item.SignOffTime);   //签退时间[7]
                member.SubItems.Add(item.ChiDao);          //迟到时间[8]
                member.SubItems.Add(item.ZaoTui);          //早退时间[9]
                member.SubItems.Add(item.EffTime);          //有效[10]
                member.SubItems.Add(item.YinDao);    //应到[11]
                member.SubItems.Add(item.ShiDao);    //实到[12]
                member.SubItems.Add(item.IsMiner);    //是否矿工[13]
                member.SubItems.Add(item.OverJaBan);    //加班上班时间[14]
                member.SubItems.Add(item.OverXiaBan);    //加班下班时间[15]
                member.SubItems.Add(item.JaBanQD);    //加班签到[16]
                member.SubItems.Add(item.JaBanQT);    //加班签退[17]
                member.SubItems.Add(item.OverTime);    //加班[18]
                member.SubItems.Add(item.OverTimeReson);    //加班原因[19]

                member.Tag = item;
                // Without this, the row's own style overrides every sub-item, and none of the
                // per-cell colours below would show.
                member.UseItemStyleForSubItems = false;
                member.SubItems[0].ForeColor = Color.Black;
                member.SubItems[1].ForeColor = Color.Blue;
                member.SubItems[2].BackColor = Color.Yellow;
                member.SubItems[3].BackColor = Color.Yellow;
                member.SubItems[4].BackColor = Color.Yellow;
                member.SubItems[5].BackColor = Color.Yellow;
                // These cells are coloured whenever the value is non-null, so an empty string is
                // still highlighted.
                if (item.EffTime != null)
                {
                    member.SubItems[10].BackColor = Color.SaddleBrown;     //有效
                }
                if (item.ZaoTui != null)
                {
                    member.SubItems[9].BackColor = Color.LawnGreen;     //早退
                }
                if (item.ChiDao != null)
                {
                    member.SubItems[8].BackColor = Color.LawnGreen;     //迟到
                }
                if (item.ShiDao == "√")
                {
                    member.SubItems[12].BackColor = Color.LimeGreen;    //实到
                }
                if (item.IsMiner != null)
                {
                    member.SubItems[13].BackColor = Color.Crimson;    //是否矿工
                }
                // Unlike the null checks, these use the trimmed length, so OverJaBan and
                // OverXiaBan must be non-null, and whitespace-only values stay uncoloured.
                if (item.OverJaBan.Trim().Length != 0)
                {
                    member.SubItems[14].BackColor = Color.Green;    //加班上班
                }
                if (item.OverXiaBan.Trim().Length != 0)
                {
                    member.SubItems[15].BackColor = Color.Green;    //加班下班
                }
                if (item.OverTime != null)
                {
                    member.SubItems[18].BackColor = Color.PaleGoldenrod;    //加班
                }

                lst_AttedInfo.Items.Add(member);

            }
        }

        private void btn_CheckInfo_Click(object sender, EventArgs e)
        {
            FrmFingerRegist frm = new FrmFingerRegist();
            frm.ShowDialog();
        }
        private void chb_Time_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox both enables the pickers and decides whether the search sends any
            // dates.
            dt_StartTime.Enabled = chb_Time.Checked;
            dt_EndTime.Enabled = chb_Time.Checked;
        }

        private void SetChangeItemColor()
        {

        }

        #endregion 工具栏
        #region 绑定数据
        public void BandComboxInfo()
        {
            String sqlstr = "select distinct ShopName from dbo.WorkAttendInfo";

            DataTable Comdt = AttendClass.ExecuteDataTable(sqlstr);

            DataRow topRow = Comdt.NewRow();
            topRow["ShopName"] = "--全部--";
            // The sentinel row goes in at position 0 so that SelectedIndex 0 in the constructor
            // picks it.
            Comdt.Rows.InsertAt(topRow, 0);

            this.com_Depment.DataSource = Comdt;
            this.com_Depment.ValueMember = "ShopName";
            this.com_Depment.DisplayMember = "ShopName";
        }
        #endregion  绑定数据

        private void btn_Print_Click(object sender, EventArgs e)
        {

        }

        private void lst_AttedInfo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // MultiSelect is off, so at most one row is selected. Tag holds the AttendClass stored
            // by the search, so the text comes from that object's ToString.
            string UserID = lst_AttedInfo.SelectedItems[0].Tag.ToString();
        }

    }
}
