/*
 * Lets the user write a message to a chosen receiver and save it, then tries to send the pending
 * messages on. On load, the receiver list is filled from the first table of MessagePermit.GetList
 * and shows RcvName. Saving builds a Message from the form, adds it, and uploads the messages
 * after CommonHelper.MsgLastUploadNo. It then clears the form. runwork starts a worker thread on
 * AddListItemMethod, and the State flag lets it do so only once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Melrorel.Pos.Data;
using Melrorel.Pos.Data.Model;

namespace PosClient
{
	/// <summary>
	/// FrmSendMsg 的摘要说明。
	/// </summary>
	public class FrmSendMsg : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtSendMsg;
        private Button btnSend;
        private Timer timer1;
        private ComboBox cboReceiver;
        private Label lblReceiver;
        private CheckBox chkNeedReturn;
        private Button btnDetail;
        private Button btnClose;
        /// <summary>
        /// Set to 1 by runwork; while it is 1, later runwork calls do not start another thread.
        /// </summary>
        private int State;
        public delegate void AddListItem();
        public AddListItem delegateAddListItem;
		public FrmSendMsg()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.txtSendMsg = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cboReceiver = new System.Windows.Forms.ComboBox();
            this.lblReceiver = new System.Windows.Forms.Label();
            this.chkNeedReturn = new System.Windows.Forms.CheckBox();
            this.btnDetail = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtSendMsg
            // 
            this.txtSendMsg.Location = new System.Drawing.Point(7, 37);
            this.txtSendMsg.Multiline = true;
            this.txtSendMsg.Name = "txtSendMsg";
            this.txtSendMsg.Size = new System.Drawing.Size(366, 290);
            this.txtSendMsg.TabIndex = 5;
            this.txtSendMsg.Text = "";
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(160, 342);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(62, 22);
            this.btnSend.TabIndex = 6;
            this.btnSend.Text = "保存 (&S)";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // cboReceiver
            // 
            this.cboReceiver.Location = new System.Drawing.Point(60, 7);
            this.cboReceiver.Name = "cboReceiver";
            this.cboReceiver.Size = new System.Drawing.Size(140, 21);
            this.cboReceiver.TabIndex = 13;
            // 
            // lblReceiver
            // 
            this.lblReceiver.Location = new System.Drawing.Point(7, 7);
            this.lblReceiver.Name = "lblReceiver";
            this.lblReceiver.Size = new System.Drawing.Size(53, 22);
            this.lblReceiver.TabIndex = 14;
            this.lblReceiver.Text = "接收者：";
            // 
            // chkNeedReturn
            // 
            this.chkNeedReturn.Location = new System.Drawing.Point(287, 7);
            this.chkNeedReturn.Name = "chkNeedReturn";
            this.chkNeedReturn.Size = new System.Drawing.Size(86, 23);
            this.chkNeedReturn.TabIndex = 15;
            this.chkNeedReturn.Text = "回信";
            // 
            // btnDetail
            // 
            this.btnDetail.Location = new System.Drawing.Point(313, 342);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new System.Drawing.Size(63, 22);
            this.btnDetail.TabIndex = 16;
            this.btnDetail.Text = "详细 (&D)";
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(7, 342);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(62, 22);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "关闭 (&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmSendMsg
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(379, 368);
            this.Controls.Add(this.btnDetail);
            this.Controls.Add(this.chkNeedReturn);
            this.Controls.Add(this.lblReceiver);
            this.Controls.Add(this.cboReceiver);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.txtSendMsg);
            this.MaximizeBox = false;
            this.Name = "FrmSendMsg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "留言簿";
            this.Load += new System.EventHandler(this.frmMessage_Load);
            this.ResumeLayout(false);

		}

		public void runwork()
		{
            lock (this)
            {
                // The sleep of 1000 ms runs inside the lock, so other callers of runwork wait at
                // least that second.
                if (State != 1)
                {
                    State = 1;
                    System.Threading.Thread MyThread = new System.Threading.Thread(new System.Threading.ThreadStart(AddListItemMethod));
                    MyThread.Start();
                    System.Threading.Thread.Sleep(1000);
                }
            }
		}

		private void frmMessage_Load(object sender, System.EventArgs e)
		{
			MessagePermit mp=new MessagePermit();
			System.Data.DataSet ds=mp.GetList();
			cboReceiver.DataSource=ds.Tables[0];
			cboReceiver.DisplayMember="RcvName";
		}

		// 用于子线程向列表控件中添加项目
		public void AddListItemMethod()
		{
		}

		private void timer1_Tick(object sender,EventArgs e)
		{
			
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnSend_Click(object sender, System.EventArgs e)
		{
			// Checks the combo's Text rather than its selection, so a typed name that is not in
			// the list also passes.
			if(Chill.Framework.Common.Validator.IsNullOrEmpty(cboReceiver.Text))
			{
				MessageBox.Show("没有选择接收者!");
				return;
			}
			try
			{
				Melrorel.Pos.Data.Model.Message message=new Melrorel.Pos.Data.Model.Message();
				message.msgDate=DateTime.Now;
				message.MsgRcv=cboReceiver.Text;
				message.MsgSend=CommonHelper.UserName;
				message.Type=1;
                message.Msg = txtSendMsg.Text;
				// Stores the checkbox as 1 when checked and 0 when not.
				message.IsCallBack=chkNeedReturn.Checked?1:0;
				message.Add();
				// Runs after Add, so the new message is among those looked up for upload.
				// UploadMessage swallows its own errors, so the failure box reports only errors
				// from building, adding or clearing.
				UploadMessage();
				ClearAll();// 清空界面
				MessageBox.Show("保存成功!");
			}
			catch
			{
				MessageBox.Show("保存失败!");
			}
		}

		/// <summary>
		/// 把还未上传的留言送到总部；总部连不上时留言仍已保存，随下一条一起上传。
		/// </summary>
		private void UploadMessage()
		{
			try
			{
				UploadData.UploadMessage(new Melrorel.Pos.Data.Model.Message().GetUploadList(CommonHelper.MsgLastUploadNo));
			}
			catch
			{
			}
		}

		// 清空界面
		private void ClearAll()
		{
			txtSendMsg.Text="";
			chkNeedReturn.Checked=false;
		}

		private void btnDetail_Click(object sender, System.EventArgs e)
		{
			// Opened without ShowDialog, so this form stays usable while it is open.
			Form mgMsg=new FrmManageMsg(1);
			mgMsg.Show();
		}
    }
}
