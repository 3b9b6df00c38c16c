using System;
using System.Drawing;
using System.Windows.Forms;

namespace PosClient
{
    partial class FrmLotteryGod
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_sumit = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.lab_sjh = new System.Windows.Forms.TextBox();
            this.lab_sj = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_CJH = new System.Windows.Forms.TextBox();
            this.lab_cj = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(79, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 19);
            this.label2.TabIndex = 6;
            this.label2.Text = "Renvitor 活动";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_sumit);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.lab_sjh);
            this.groupBox2.Controls.Add(this.lab_sj);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txt_CJH);
            this.groupBox2.Controls.Add(this.lab_cj);
            this.groupBox2.Location = new System.Drawing.Point(0, 182);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(349, 164);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "电子券获取信息：";
            // 
            // btn_sumit
            // 
            this.btn_sumit.Location = new System.Drawing.Point(255, 49);
            this.btn_sumit.Name = "btn_sumit";
            this.btn_sumit.Size = new System.Drawing.Size(75, 23);
            this.btn_sumit.TabIndex = 11;
            this.btn_sumit.Text = "点击获取";
            this.btn_sumit.UseVisualStyleBackColor = true;
            this.btn_sumit.Click += new System.EventHandler(this.btn_sumit_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(241, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "*";
            // 
            // lab_sjh
            // 
            this.lab_sjh.Location = new System.Drawing.Point(107, 51);
            this.lab_sjh.Name = "lab_sjh";
            this.lab_sjh.Size = new System.Drawing.Size(128, 21);
            this.lab_sjh.TabIndex = 9;
            // 
            // lab_sj
            // 
            this.lab_sj.AutoSize = true;
            this.lab_sj.Location = new System.Drawing.Point(48, 56);
            this.lab_sj.Name = "lab_sj";
            this.lab_sj.Size = new System.Drawing.Size(59, 12);
            this.lab_sj.TabIndex = 8;
            this.lab_sj.Text = "手机号码:";
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Font = new System.Drawing.Font("宋体", 11F);
            this.textBox1.ForeColor = System.Drawing.Color.Red;
            this.textBox1.Location = new System.Drawing.Point(15, 109);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(318, 42);
            this.textBox1.TabIndex = 7;
            this.textBox1.Text = "*尊敬的同事，请在做完每一笔销售单后，请及时上传销售数据，谢谢合作。";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(64, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "*请记住电子卷激活码";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(316, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "*";
            // 
            // txt_CJH
            // 
            this.txt_CJH.Enabled = false;
            this.txt_CJH.Location = new System.Drawing.Point(107, 83);
            this.txt_CJH.Name = "txt_CJH";
            this.txt_CJH.Size = new System.Drawing.Size(205, 21);
            this.txt_CJH.TabIndex = 4;
            this.txt_CJH.Text = "请记住电子券激活码";
            // 
            // lab_cj
            // 
            this.lab_cj.AutoSize = true;
            this.lab_cj.Location = new System.Drawing.Point(26, 86);
            this.lab_cj.Name = "lab_cj";
            this.lab_cj.Size = new System.Drawing.Size(89, 12);
            this.lab_cj.TabIndex = 3;
            this.lab_cj.Text = "电子卷激活码：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox2);
            this.groupBox1.Location = new System.Drawing.Point(0, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(349, 149);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "提示：";
            // 
            // textBox2
            // 
            this.textBox2.Enabled = false;
            this.textBox2.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox2.ForeColor = System.Drawing.Color.Black;
            this.textBox2.Location = new System.Drawing.Point(7, 16);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(336, 126);
            this.textBox2.TabIndex = 0;
            this.textBox2.Text = "尊敬的顧客: 即日至2018年07月02日, 消费满1000元送258元电子代金券,满1888送588元电子代金券，用於下一筆內外衣消費（七折以上商品）， (当日本店有效)";
            // 
            // FrmLotteryGod
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 358);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLotteryGod";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "2018年店庆活动";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label2;
        private GroupBox groupBox2;
        private TextBox textBox1;
        private Label label3;
        private Label label1;
        private TextBox txt_CJH;
        private Label lab_cj;
        private GroupBox groupBox1;
        private TextBox textBox2;
        private Label lab_sj;
        private Button btn_sumit;
        private Label label4;
        private TextBox lab_sjh;
    }
}
