namespace PosClient
{
    partial class FrmFingerAttend
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFingerAttend));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txt_Name = new System.Windows.Forms.TextBox();
            this.btn_CheckInfo = new System.Windows.Forms.Button();
            this.btn_Print = new System.Windows.Forms.Button();
            this.btn_Serach = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chb_Time = new System.Windows.Forms.CheckBox();
            this.dt_EndTime = new System.Windows.Forms.DateTimePicker();
            this.dt_StartTime = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.com_Depment = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lst_AttedInfo = new System.Windows.Forms.ListView();
            this.姓名 = new System.Windows.Forms.ColumnHeader();
            this.店铺名称 = new System.Windows.Forms.ColumnHeader();
            this.日期 = new System.Windows.Forms.ColumnHeader();
            this.对应时段 = new System.Windows.Forms.ColumnHeader();
            this.上班时间 = new System.Windows.Forms.ColumnHeader();
            this.下班时间 = new System.Windows.Forms.ColumnHeader();
            this.签到时间 = new System.Windows.Forms.ColumnHeader();
            this.签退时间 = new System.Windows.Forms.ColumnHeader();
            this.迟到时间 = new System.Windows.Forms.ColumnHeader();
            this.早退时间 = new System.Windows.Forms.ColumnHeader();
            this.有效时间 = new System.Windows.Forms.ColumnHeader();
            this.应到 = new System.Windows.Forms.ColumnHeader();
            this.实到 = new System.Windows.Forms.ColumnHeader();
            this.是否矿工 = new System.Windows.Forms.ColumnHeader();
            this.加班上班时间 = new System.Windows.Forms.ColumnHeader();
            this.加班下班时间 = new System.Windows.Forms.ColumnHeader();
            this.加班签到 = new System.Windows.Forms.ColumnHeader();
            this.加班签退 = new System.Windows.Forms.ColumnHeader();
            this.加班时间 = new System.Windows.Forms.ColumnHeader();
            this.加班原因 = new System.Windows.Forms.ColumnHeader();
            this.备注 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(18, 20);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txt_Name);
            this.groupBox1.Controls.Add(this.btn_CheckInfo);
            this.groupBox1.Controls.Add(this.btn_Print);
            this.groupBox1.Controls.Add(this.btn_Serach);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.com_Depment);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(-2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(892, 92);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询条件：";
            // 
            // txt_Name
            // 
            this.txt_Name.Location = new System.Drawing.Point(45, 54);
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new System.Drawing.Size(162, 21);
            this.txt_Name.TabIndex = 110;
            // 
            // btn_CheckInfo
            // 
            this.btn_CheckInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_CheckInfo.Location = new System.Drawing.Point(759, 31);
            this.btn_CheckInfo.Name = "btn_CheckInfo";
            this.btn_CheckInfo.Size = new System.Drawing.Size(81, 36);
            this.btn_CheckInfo.TabIndex = 109;
            this.btn_CheckInfo.Text = "登记指纹(&R)";
            this.btn_CheckInfo.UseVisualStyleBackColor = true;
            this.btn_CheckInfo.Click += new System.EventHandler(this.btn_CheckInfo_Click);
            // 
            // btn_Print
            // 
            this.btn_Print.Enabled = false;
            this.btn_Print.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Print.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Print.Location = new System.Drawing.Point(555, 31);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(93, 36);
            this.btn_Print.TabIndex = 108;
            this.btn_Print.Tag = "40304";
            this.btn_Print.Text = "打印(&P) ";
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Visible = false;
            // 
            // btn_Serach
            // 
            this.btn_Serach.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Serach.Location = new System.Drawing.Point(442, 31);
            this.btn_Serach.Name = "btn_Serach";
            this.btn_Serach.Size = new System.Drawing.Size(93, 36);
            this.btn_Serach.TabIndex = 107;
            this.btn_Serach.Tag = "";
            this.btn_Serach.Text = "查询(&S) ";
            this.btn_Serach.UseVisualStyleBackColor = true;
            this.btn_Serach.Click += new System.EventHandler(this.btn_Serach_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chb_Time);
            this.groupBox2.Controls.Add(this.dt_EndTime);
            this.groupBox2.Controls.Add(this.dt_StartTime);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(213, 11);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(188, 74);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "起止时间";
            // 
            // chb_Time
            // 
            this.chb_Time.AutoSize = true;
            this.chb_Time.Location = new System.Drawing.Point(14, 21);
            this.chb_Time.Name = "chb_Time";
            this.chb_Time.Size = new System.Drawing.Size(15, 14);
            this.chb_Time.TabIndex = 4;
            this.chb_Time.UseVisualStyleBackColor = true;
            this.chb_Time.CheckedChanged += new System.EventHandler(this.chb_Time_CheckedChanged);
            // 
            // dt_EndTime
            // 
            this.dt_EndTime.Enabled = false;
            this.dt_EndTime.Location = new System.Drawing.Point(56, 40);
            this.dt_EndTime.Name = "dt_EndTime";
            this.dt_EndTime.Size = new System.Drawing.Size(128, 21);
            this.dt_EndTime.TabIndex = 3;
            // 
            // dt_StartTime
            // 
            this.dt_StartTime.Enabled = false;
            this.dt_StartTime.Location = new System.Drawing.Point(56, 17);
            this.dt_StartTime.Name = "dt_StartTime";
            this.dt_StartTime.Size = new System.Drawing.Size(128, 21);
            this.dt_StartTime.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(34, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "止";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(35, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "起";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "员工";
            // 
            // com_Depment
            // 
            this.com_Depment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.com_Depment.FormattingEnabled = true;
            this.com_Depment.Items.AddRange(new object[] {
            "--全部--",
            "IT部",
            "客服部",
            "总公司"});
            this.com_Depment.Location = new System.Drawing.Point(45, 26);
            this.com_Depment.Name = "com_Depment";
            this.com_Depment.Size = new System.Drawing.Size(162, 20);
            this.com_Depment.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "门店";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lst_AttedInfo);
            this.groupBox3.Location = new System.Drawing.Point(-2, 95);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(892, 474);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "考勤信息：";
            // 
            // lst_AttedInfo
            // 
            this.lst_AttedInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lst_AttedInfo.BackColor = System.Drawing.SystemColors.Window;
            this.lst_AttedInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.姓名,
            this.店铺名称,
            this.日期,
            this.对应时段,
            this.上班时间,
            this.下班时间,
            this.签到时间,
            this.签退时间,
            this.迟到时间,
            this.早退时间,
            this.有效时间,
            this.应到,
            this.实到,
            this.是否矿工,
            this.加班上班时间,
            this.加班下班时间,
            this.加班签到,
            this.加班签退,
            this.加班时间,
            this.加班原因,
            this.备注});
            this.lst_AttedInfo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lst_AttedInfo.FullRowSelect = true;
            this.lst_AttedInfo.GridLines = true;
            this.lst_AttedInfo.Location = new System.Drawing.Point(4, 14);
            this.lst_AttedInfo.MultiSelect = false;
            this.lst_AttedInfo.Name = "lst_AttedInfo";
            this.lst_AttedInfo.Size = new System.Drawing.Size(882, 453);
            this.lst_AttedInfo.SmallImageList = this.imageList1;
            this.lst_AttedInfo.TabIndex = 1;
            this.lst_AttedInfo.UseCompatibleStateImageBehavior = false;
            this.lst_AttedInfo.View = System.Windows.Forms.View.Details;
            this.lst_AttedInfo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lst_AttedInfo_MouseDoubleClick);
            // 
            // 姓名
            // 
            this.姓名.Text = "姓名";
            this.姓名.Width = 80;
            // 
            // 店铺名称
            // 
            this.店铺名称.Text = "店铺名称";
            this.店铺名称.Width = 160;
            // 
            // 日期
            // 
            this.日期.Text = "日期";
            this.日期.Width = 87;
            // 
            // 对应时段
            // 
            this.对应时段.Text = "对应时段";
            this.对应时段.Width = 62;
            // 
            // 上班时间
            // 
            this.上班时间.Text = "上班时间";
            this.上班时间.Width = 80;
            // 
            // 下班时间
            // 
            this.下班时间.Text = "下班时间";
            this.下班时间.Width = 80;
            // 
            // 签到时间
            // 
            this.签到时间.Text = "签到时间";
            this.签到时间.Width = 100;
            // 
            // 签退时间
            // 
            this.签退时间.Text = "签退时间";
            this.签退时间.Width = 100;
            // 
            // 迟到时间
            // 
            this.迟到时间.Text = "迟到时间";
            this.迟到时间.Width = 80;
            // 
            // 早退时间
            // 
            this.早退时间.Text = "早退时间";
            this.早退时间.Width = 80;
            // 
            // 有效时间
            // 
            this.有效时间.Text = "有效时间";
            this.有效时间.Width = 80;
            // 
            // 应到
            // 
            this.应到.Text = "应到";
            // 
            // 实到
            // 
            this.实到.Text = "实到";
            // 
            // 是否矿工
            // 
            this.是否矿工.Text = "是否矿工";
            this.是否矿工.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.是否矿工.Width = 70;
            // 
            // 加班上班时间
            // 
            this.加班上班时间.Text = "加班上班时间";
            this.加班上班时间.Width = 90;
            // 
            // 加班下班时间
            // 
            this.加班下班时间.Text = "加班下班时间";
            this.加班下班时间.Width = 90;
            // 
            // 加班签到
            // 
            this.加班签到.Text = "加班签到";
            this.加班签到.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // 加班签退
            // 
            this.加班签退.Text = "加班签退";
            this.加班签退.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // 加班时间
            // 
            this.加班时间.Text = "加班时间";
            this.加班时间.Width = 100;
            // 
            // 加班原因
            // 
            this.加班原因.Text = "加班原因";
            this.加班原因.Width = 180;
            // 
            // 备注
            // 
            this.备注.Text = "备注";
            this.备注.Width = 120;
            // 
            // FrmFingerAttend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(888, 562);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmFingerAttend";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "考勤统计";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txt_Name;
        private System.Windows.Forms.Button btn_CheckInfo;
        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.Button btn_Serach;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chb_Time;
        private System.Windows.Forms.DateTimePicker dt_EndTime;
        private System.Windows.Forms.DateTimePicker dt_StartTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox com_Depment;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListView lst_AttedInfo;
        private System.Windows.Forms.ColumnHeader 姓名;
        private System.Windows.Forms.ColumnHeader 店铺名称;
        private System.Windows.Forms.ColumnHeader 日期;
        private System.Windows.Forms.ColumnHeader 对应时段;
        private System.Windows.Forms.ColumnHeader 上班时间;
        private System.Windows.Forms.ColumnHeader 下班时间;
        private System.Windows.Forms.ColumnHeader 签到时间;
        private System.Windows.Forms.ColumnHeader 签退时间;
        private System.Windows.Forms.ColumnHeader 应到;
        private System.Windows.Forms.ColumnHeader 实到;
        private System.Windows.Forms.ColumnHeader 迟到时间;
        private System.Windows.Forms.ColumnHeader 早退时间;
        private System.Windows.Forms.ColumnHeader 是否矿工;
        private System.Windows.Forms.ColumnHeader 加班时间;
        private System.Windows.Forms.ColumnHeader 加班签到;
        private System.Windows.Forms.ColumnHeader 加班签退;
        private System.Windows.Forms.ColumnHeader 加班原因;
        private System.Windows.Forms.ColumnHeader 加班上班时间;
        private System.Windows.Forms.ColumnHeader 加班下班时间;
        private System.Windows.Forms.ColumnHeader 备注;
        private System.Windows.Forms.ColumnHeader 有效时间;
    }
}
