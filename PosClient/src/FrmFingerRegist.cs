/*
 * Lets an operator pick an employee from WorkAttendInfo and enroll a fingerprint template for them
 * through a fingerprint ActiveX control. The constructor starts the reader engine and enables
 * enrolling only if it connected. Load fills the list, and Tag holds the user name used as the
 * key. BeginEnroll stores the target in enrollUserName and enrollCnName. OnFeatureInfo counts
 * accepted presses while a target is set, and OnEnroll clears the target, then on success saves
 * the template through SaveFinger and marks the list row. Cancel clears the target, and closing
 * the form ends the engine.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace PosClient
{
    /// <summary>
    /// 登记指纹：FrmFingerAttend 的“登记指纹”打开。从考勤信息表 WorkAttendInfo 选一名员工，
    /// 在指纹仪上按同一手指 EnrollCount（3）次，登记所得的模板串存为该员工的 FingerTemp，
    /// FrmFinger / FrmFinger1 打卡时即与之比对。
    /// </summary>
    public class FrmFingerRegist : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private AxZKFPEngXControl.AxZKFPEngX axZKFPEngX1;
        private GroupBox groupBox1;
        private ListView lst_Employee;
        private ColumnHeader col_CnName;
        private ColumnHeader col_UserName;
        private ColumnHeader col_ShopName;
        private ColumnHeader col_Finger;
        private GroupBox groupBox2;
        private Label lab_Info;
        private Label lab_State;
        private Button btn_Enroll;
        private Button btn_Cancel;
        private Button btn_Close;

        /// <summary>
        /// This is set once from InitEngine and gates the enroll button. It is checked again on
        /// click and cleared when the form closes.
        /// </summary>
        bool isConnected;
        /// <summary>
        /// A non-null value means an enrollment is in progress. Both control events ignore input
        /// while it is null.
        /// </summary>
        string enrollUserName;  //正在登记的员工（用户名）
        string enrollCnName;
        /// <summary>
        /// This is used only for the on-screen counter. Rejected presses do not advance it.
        /// </summary>
        int pressCount;         //本次登记已按手指次数

        public FrmFingerRegist()
        {
            InitializeComponent();
            // The first sensor is selected before InitEngine, which connects to it.
            this.axZKFPEngX1.SensorIndex = 0;
            // InitEngine 返回 0 即已连接
            if (this.axZKFPEngX1.InitEngine() == 0)
            {
                this.isConnected = true;
                this.lab_State.Text = "指纹仪已连接...";
            }
            else
            {
                this.isConnected = false;
                this.lab_State.Text = "指纹仪未连接...";
            }
            this.btn_Enroll.Enabled = this.isConnected;
        }

        #region Windows 窗体设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lst_Employee = new System.Windows.Forms.ListView();
            this.col_CnName = new System.Windows.Forms.ColumnHeader();
            this.col_UserName = new System.Windows.Forms.ColumnHeader();
            this.col_ShopName = new System.Windows.Forms.ColumnHeader();
            this.col_Finger = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lab_State = new System.Windows.Forms.Label();
            this.lab_Info = new System.Windows.Forms.Label();
            this.btn_Enroll = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.axZKFPEngX1 = new AxZKFPEngXControl.AxZKFPEngX();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axZKFPEngX1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lst_Employee);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBox1.Location = new System.Drawing.Point(6, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(354, 380);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "员工列表：";
            // 
            // lst_Employee
            // 
            this.lst_Employee.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_CnName,
            this.col_UserName,
            this.col_ShopName,
            this.col_Finger});
            this.lst_Employee.FullRowSelect = true;
            this.lst_Employee.GridLines = true;
            this.lst_Employee.HideSelection = false;
            this.lst_Employee.Location = new System.Drawing.Point(6, 18);
            this.lst_Employee.MultiSelect = false;
            this.lst_Employee.Name = "lst_Employee";
            this.lst_Employee.Size = new System.Drawing.Size(342, 354);
            this.lst_Employee.TabIndex = 0;
            this.lst_Employee.UseCompatibleStateImageBehavior = false;
            this.lst_Employee.View = System.Windows.Forms.View.Details;
            // 
            // col_CnName
            // 
            this.col_CnName.Text = "姓名";
            this.col_CnName.Width = 80;
            // 
            // col_UserName
            // 
            this.col_UserName.Text = "用户名";
            this.col_UserName.Width = 80;
            // 
            // col_ShopName
            // 
            this.col_ShopName.Text = "门店";
            this.col_ShopName.Width = 110;
            // 
            // col_Finger
            // 
            this.col_Finger.Text = "指纹";
            this.col_Finger.Width = 60;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lab_State);
            this.groupBox2.Controls.Add(this.lab_Info);
            this.groupBox2.Controls.Add(this.btn_Enroll);
            this.groupBox2.Controls.Add(this.btn_Cancel);
            this.groupBox2.Controls.Add(this.btn_Close);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBox2.Location = new System.Drawing.Point(366, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(210, 380);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "指纹登记：";
            // 
            // lab_State
            // 
            this.lab_State.Location = new System.Drawing.Point(8, 20);
            this.lab_State.Name = "lab_State";
            this.lab_State.Size = new System.Drawing.Size(194, 18);
            this.lab_State.TabIndex = 0;
            this.lab_State.Text = "连接状态";
            // 
            // lab_Info
            // 
            this.lab_Info.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Info.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.lab_Info.ForeColor = System.Drawing.Color.Red;
            this.lab_Info.Location = new System.Drawing.Point(8, 44);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(194, 150);
            this.lab_Info.TabIndex = 1;
            this.lab_Info.Text = "请选择员工，再点“开始登记”。";
            // 
            // btn_Enroll
            // 
            this.btn_Enroll.Location = new System.Drawing.Point(8, 270);
            this.btn_Enroll.Name = "btn_Enroll";
            this.btn_Enroll.Size = new System.Drawing.Size(194, 28);
            this.btn_Enroll.TabIndex = 2;
            this.btn_Enroll.Text = "开始登记(&E)";
            this.btn_Enroll.UseVisualStyleBackColor = true;
            this.btn_Enroll.Click += new System.EventHandler(this.btn_Enroll_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(8, 306);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(194, 28);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "取消登记(&Q)";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Location = new System.Drawing.Point(8, 342);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(194, 28);
            this.btn_Close.TabIndex = 4;
            this.btn_Close.Text = "关闭(&C)";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // axZKFPEngX1
            // 
            this.axZKFPEngX1.Enabled = true;
            this.axZKFPEngX1.Location = new System.Drawing.Point(376, 210);
            this.axZKFPEngX1.Name = "axZKFPEngX1";
            this.axZKFPEngX1.Size = new System.Drawing.Size(24, 24);
            this.axZKFPEngX1.TabIndex = 2;
            this.axZKFPEngX1.OnFeatureInfo += new AxZKFPEngXControl.IZKFPEngXEvents_OnFeatureInfoEventHandler(this.axZKFPEngX1_OnFeatureInfo);
            this.axZKFPEngX1.OnEnroll += new AxZKFPEngXControl.IZKFPEngXEvents_OnEnrollEventHandler(this.axZKFPEngX1_OnEnroll);
            // 
            // FrmFingerRegist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(582, 390);
            this.Controls.Add(this.axZKFPEngX1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFingerRegist";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "登记指纹";
            this.Load += new System.EventHandler(this.FrmFingerRegist_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmFingerRegist_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axZKFPEngX1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region 数据
        /// <summary>
        /// 按员工表（Employee）补齐考勤信息表（AttendClass.GetEmployeeData），
        /// 再把考勤信息表的员工列在表中（Tag 为用户名）。返回所列的数据。
        /// </summary>
        public DataTable LoadEmployees()
        {
            // This runs before the select so the list shows whatever it writes to WorkAttendInfo.
            // Any result it returns is not used.
            new AttendClass().GetEmployeeData();
            DataTable dt = AttendClass.ExecuteDataTable("select ID,UserName,CnName,ShopName,FingerTemp from dbo.WorkAttendInfo order by ShopName,UserName");

            // Redrawing is suspended while the list is cleared and refilled, and resumed by
            // EndUpdate.
            lst_Employee.BeginUpdate();
            lst_Employee.Items.Clear();
            foreach (DataRow row in dt.Rows)
            {
                ListViewItem item = new ListViewItem(row["CnName"].ToString());
                item.SubItems.Add(row["UserName"].ToString());
                item.SubItems.Add(row["ShopName"].ToString());
                // A NULL or whitespace-only template shows 未登记, and anything else shows 已登记.
                // btn_Enroll_Click compares against this exact text to decide whether to ask
                // before re-enrolling.
                item.SubItems.Add(row["FingerTemp"] is DBNull || row["FingerTemp"].ToString().Trim().Length == 0 ? "未登记" : "已登记");
                // The user name in Tag is the key passed to BeginEnroll and matched in OnEnroll.
                // The item text is only the display name.
                item.Tag = row["UserName"].ToString();
                lst_Employee.Items.Add(item);
            }
            lst_Employee.EndUpdate();
            return dt;
        }

        /// <summary>
        /// 把指纹模板串存为员工的 FingerTemp（登记日期 RDate 为当前时间）。
        /// 返回是否有员工被更新。
        /// </summary>
        public bool SaveFinger(string userName, string template)
        {
            // A blank user name or template returns false without touching the database.
            if (userName == null || userName.Trim().Length == 0 || template == null || template.Trim().Length == 0)
            {
                return false;
            }
            SqlParameter pTemp = new SqlParameter("@FingerTemp", SqlDbType.NVarChar);
            pTemp.Value = template;
            SqlParameter pDate = new SqlParameter("@RDate", SqlDbType.DateTime);
            pDate.Value = DateTime.Now;
            SqlParameter pUser = new SqlParameter("@UserName", SqlDbType.NVarChar);
            pUser.Value = userName;
            // Every row with a matching UserName is updated. For example, no match gives 0 rows
            // and false, and one match gives true.
            int rows = AttendClass.ExecuteSql("update dbo.WorkAttendInfo set FingerTemp=@FingerTemp,RDate=@RDate where UserName=@UserName", pTemp, pDate, pUser);
            return rows > 0;
        }
        #endregion

        private void FrmFingerRegist_Load(object sender, EventArgs e)
        {
            // A load failure is shown in the info label, and the form stays open with an empty
            // list.
            try
            {
                LoadEmployees();
            }
            catch (Exception ex)
            {
                this.lab_Info.Text = "读取员工资料失败：" + ex.Message;
            }
        }

        private void btn_Enroll_Click(object sender, EventArgs e)
        {
            if (!isConnected)
            {
                MessageBox.Show("指纹仪未连接！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (lst_Employee.SelectedItems.Count == 0)
            {
                MessageBox.Show("请先选择要登记指纹的员工！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            ListViewItem item = lst_Employee.SelectedItems[0];
            // The prompt appears only for rows already marked registered. Any answer but Yes
            // leaves the existing template as it is.
            if (item.SubItems[3].Text == "已登记" &&
                MessageBox.Show(item.Text + " 已登记指纹，是否重新登记？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            BeginEnroll(item.Tag.ToString(), item.Text);
        }

        /// <summary>
        /// 开始为员工登记：此后在指纹仪上按同一手指 EnrollCount 次，OnEnroll 时保存。
        /// </summary>
        public void BeginEnroll(string userName, string cnName)
        {
            enrollUserName = userName;
            enrollCnName = cnName;
            // The counter is reset so the display starts again from 0 for each new enrollment.
            pressCount = 0;
            // Results arrive later through OnFeatureInfo and OnEnroll, not from this call.
            axZKFPEngX1.BeginEnroll();
            lab_Info.Text = "正在为 " + cnName + " 登记指纹：\r\n请在指纹仪上按同一手指 " + axZKFPEngX1.EnrollCount + " 次。";
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            axZKFPEngX1.CancelEnroll();
            // Clearing the target makes any feature or enroll events that arrive later do nothing.
            enrollUserName = null;
            lab_Info.Text = "已取消登记。";
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void axZKFPEngX1_OnFeatureInfo(object sender, AxZKFPEngXControl.IZKFPEngXEvents_OnFeatureInfoEvent e)
        {
            if (enrollUserName == null)
            {
                return;
            }
            // Only quality 0 counts as an accepted press. For example, presses with quality 0, 1,
            // 0 show 1/EnrollCount, then a re-press message, then 2/EnrollCount.
            if (e.aQuality == 0)
            {
                pressCount++;
                lab_Info.Text = "正在为 " + enrollCnName + " 登记指纹：\r\n已按 " + pressCount + "/" + axZKFPEngX1.EnrollCount + " 次。";
            }
            else
            {
                lab_Info.Text = "指纹质量不合格，请重按。";
            }
        }

        private void axZKFPEngX1_OnEnroll(object sender, AxZKFPEngXControl.IZKFPEngXEvents_OnEnrollEvent e)
        {
            // The target is copied and cleared first, so each BeginEnroll yields at most one save.
            // A failed enrollment needs the Enroll button again.
            string userName = enrollUserName;
            string cnName = enrollCnName;
            enrollUserName = null;
            if (userName == null)
            {
                return;
            }
            if (!e.actionResult)
            {
                lab_Info.Text = cnName + " 登记失败（手指不一致），请重新登记。";
                return;
            }
            string template = axZKFPEngX1.GetTemplateAsString();
            try
            {
                if (SaveFinger(userName, template))
                {
                    lab_Info.Text = cnName + " 指纹登记成功！";
                    // The list is updated in place instead of being reloaded, and every item with
                    // this user name is marked.
                    foreach (ListViewItem item in lst_Employee.Items)
                    {
                        if (item.Tag.ToString() == userName)
                        {
                            item.SubItems[3].Text = "已登记";
                        }
                    }
                }
                else
                {
                    // A false result here covers both a blank template and an update that matched
                    // no row.
                    lab_Info.Text = cnName + " 指纹保存失败：考勤信息表中没有该员工。";
                }
            }
            catch (Exception ex)
            {
                lab_Info.Text = cnName + " 指纹保存失败：" + ex.Message;
            }
        }

        private void FrmFingerRegist_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The engine is released when the form closes, and the connected flag is cleared with
            // it.
            axZKFPEngX1.EndEngine();
            isConnected = false;
        }
    }
}
