/*
 * Shows VIP gift orders from a DataSet in linked order and detail grids, and stores them on
 * request. The data constructor names the first two tables, links them on ch_id and binds both
 * grids. The update button asks for confirmation, passes the third table to Cargo, then adds each
 * order row with its detail lines. UpdateOrder reads the DataSet back from gridOrder, so it needs
 * the data constructor to have bound one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Melrorel.Pos.Data.Model;
using Chill.Framework.DataGrid;

namespace PosClient
{
	/// <summary>
	/// VIP礼物的下载
	/// </summary>
	public class FrmvipOrder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.DataGrid gridOrder;
		private System.Windows.Forms.DataGrid gridDetail;
		private System.Windows.Forms.Button btnUpdate;
		private System.ComponentModel.Container components = null;
		private DialogResult result;
		private string action;

		#region "constructor"
		/// <summary>
		/// Constructor
		/// </summary>
		public FrmvipOrder()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}



		/// <summary>
		/// A null ds skips all setup, leaving both grids unbound. Otherwise ds needs at least two
		/// tables here and three for UpdateOrder.
		/// </summary>
		public FrmvipOrder(DataSet ds,string type)
		{
			InitializeComponent();

			if (ds != null)
			{
				action = type;
				SetDsRelation(ds);
				DataBind(ds);
			}

		}

		#endregion

		#region "Functions"
		/// <summary>
		/// Fixed table names let DataBind and the relation find the tables whatever the loader
		/// called them. With createConstraints false, duplicate ch_id values raise no constraint
		/// error.
		/// </summary>
		private void SetDsRelation(DataSet ds)
		{
			ds.Tables[0].TableName = "Table";
			ds.Tables[1].TableName = "Table1";

			// The check stops a second pass over the same DataSet from adding a duplicate relation
			// name. The title changes only when the relation is added.
			if (!ds.Relations.Contains("dsRelation"))
			{
				this.Text = "VIP礼物入库";
				DataRelation relation = new DataRelation("dsRelation", ds.Tables["Table"].Columns["ch_id"], ds.Tables["Table1"].Columns["ch_id"], false);
				ds.Relations.Add(relation);
			}

		}


		private void DataBind(DataSet ds)
		{
			gridOrder.DataSource = ds;
			gridOrder.DataMember = "Table";
			InitInfoGridStyle objInitStyle = new InitInfoGridStyle();
			objInitStyle.SetDataGridStyle(gridOrder);

			// Binding through the relation path makes the detail grid show only the lines of the
			// order selected in the upper grid. Mono's relation binding needs an order row to
			// follow, so with none the detail grid stays unbound.
			if (ds.Tables["Table"].Rows.Count > 0)
			{
				gridDetail.DataSource = ds;
				gridDetail.DataMember = "Table.dsRelation";
				InitInfoGridStyle detailStyle = new InitInfoGridStyle();
				detailStyle.SetDataGridStyle(gridDetail);
			}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnUpdate = new System.Windows.Forms.Button();
			this.lblMsg = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.gridOrder = new System.Windows.Forms.DataGrid();
			this.gridDetail = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.gridOrder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDetail)).BeginInit();
			this.SuspendLayout();
			// 
			// btnUpdate
			// 
			this.btnUpdate.Location = new System.Drawing.Point(504, 8);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(120, 21);
			this.btnUpdate.TabIndex = 6;
			this.btnUpdate.Text = "数据更新(&U)";
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// lblMsg
			// 
			this.lblMsg.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
			this.lblMsg.Location = new System.Drawing.Point(128, 8);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(134, 22);
			this.lblMsg.TabIndex = 14;
			this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Location = new System.Drawing.Point(32, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(120, 22);
			this.lblTitle.TabIndex = 13;
			this.lblTitle.Text = "VIP礼品下载:";
			// 
			// gridOrder
			// 
			this.gridOrder.DataMember = "";
			this.gridOrder.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.gridOrder.Location = new System.Drawing.Point(0, 40);
			this.gridOrder.Name = "gridOrder";
			this.gridOrder.Size = new System.Drawing.Size(660, 178);
			this.gridOrder.TabIndex = 15;
			// 
			// gridDetail
			// 
			this.gridDetail.DataMember = "";
			this.gridDetail.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.gridDetail.Location = new System.Drawing.Point(0, 232);
			this.gridDetail.Name = "gridDetail";
			this.gridDetail.Size = new System.Drawing.Size(660, 260);
			this.gridDetail.TabIndex = 16;
			// 
			// FrmvipOrder
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(659, 502);
			this.Controls.Add(this.gridDetail);
			this.Controls.Add(this.gridOrder);
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.btnUpdate);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmvipOrder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FrmOrder";
			((System.ComponentModel.ISupportInitialize)(this.gridOrder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDetail)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region "Functions"
		private void UpdateOrder()
		{

			// Only OK continues. Cancel leaves everything unchanged.
			result = System.Windows.Forms.MessageBox.Show("如果进行信息更新,请按点击确认!", "信息更新", System.Windows.Forms.MessageBoxButtons.OKCancel);
			
			if(result == DialogResult.OK)
			{
				int detailResult=0;
				DataSet ds = gridOrder.DataSource as DataSet;
				Order order = new Order();
				OrderDetail orderDetail = new OrderDetail();
				Cargo cargo = new Cargo();

				// The third table is sent to Cargo before any order is added.
				cargo.Add(ds.Tables[2],lblMsg);

				// Blocks the UI thread for 1500 ms before the order loop.
				System.Threading.Thread.Sleep(1500);


				try
				{



					// An exception ends the loop at the failing row. Rows already added stay
					// added, and a message box shows the error.
					foreach(DataRow row in ds.Tables[0].Rows)
					{
						order.Add(row,CommonHelper.UserName); 
						// Each call passes the order's ch_id text and the whole detail table. Each
						// pass overwrites detailResult.
						detailResult = orderDetail.Add(row["ch_id"].ToString(),ds.Tables[1],lblMsg);


					}

				}
				catch(Exception ex)
				{
					detailResult++;
					MessageBox.Show(ex.Message);
				}

			}


		}
		#endregion

		#region "Events"

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			UpdateOrder();
		}
		#endregion

	}
}
