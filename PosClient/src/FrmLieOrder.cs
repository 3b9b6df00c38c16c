/*
 * Shows a read-only master/detail view of orders. The constructor lowercases the type to pick the
 * caption. DataBind then renames the first two tables of the passed DataSet and binds the first
 * one to the upper grid. When the No and SaleNo columns exist, it links them with a DataRelation
 * so the lower grid shows only the selected order's lines.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PosClient
{
	/// <summary>
	/// 挂单查看：上表为单据(ds 表0，Sales.GetList)，选中一张在下表显示其明细(ds 表1，按 No = SaleNo)。
	/// 只读；调用方不读回所选单据，关闭即可。
	/// </summary>
	public class FrmLieOrder : System.Windows.Forms.Form
	{
		private string action;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.DataGrid gridOrder;
		private System.Windows.Forms.DataGrid gridDetail;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmLieOrder(string type, DataSet ds)
		{
			InitializeComponent();
			// A null type becomes empty, so the title falls back to the plain order caption; the
			// comparison ignores case, e.g. "LieOver" gives the held-order title.
			action = type == null ? "" : type.ToLower();
			this.Text = action == "lieover" ? "挂单" : "单据";
			if (ds != null && ds.Tables.Count > 0)
				DataBind(ds);
		}

		private void DataBind(DataSet ds)
		{
			// The renames change the caller's DataSet; both DataMember strings and the relation
			// below depend on these exact names.
			ds.Tables[0].TableName = "Table";
			lblTitle.Text = this.Text + "列表(共 " + ds.Tables[0].Rows.Count + " 张)";
			gridOrder.DataSource = ds;
			gridOrder.DataMember = "Table";
			new InitInfoGridStyle().SetDataGridStyle(gridOrder);
			// With no second table or a missing key column there is nothing to relate, so the
			// detail grid is hidden instead of bound.
			if (ds.Tables.Count < 2 || !ds.Tables[0].Columns.Contains("No") || !ds.Tables[1].Columns.Contains("SaleNo"))
			{
				gridDetail.Visible = false;
				return;
			}
			ds.Tables[1].TableName = "Table1";
			// Binding the same DataSet a second time would otherwise add a relation with a name
			// already in the collection, which Relations.Add rejects.
			if (!ds.Relations.Contains("dsRelation"))
			{
				// 不建约束：没有单据的明细行不显示
				DataRelation relation = new DataRelation("dsRelation", ds.Tables["Table"].Columns["No"], ds.Tables["Table1"].Columns["SaleNo"], false);
				ds.Relations.Add(relation);
			}
			// 经关系绑定，明细表跟随所选单据
			gridDetail.DataSource = ds;
			gridDetail.DataMember = "Table.dsRelation";
			new InitInfoGridStyle().SetDataGridStyle(gridDetail);
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.gridOrder = new System.Windows.Forms.DataGrid();
			this.gridDetail = new System.Windows.Forms.DataGrid();
			this.btnClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridOrder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDetail)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(8, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(400, 20);
			this.lblTitle.Text = "挂单列表";
			// 
			// gridOrder
			// 
			this.gridOrder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridOrder.CaptionText = "单据";
			this.gridOrder.DataMember = "";
			this.gridOrder.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.gridOrder.Location = new System.Drawing.Point(8, 32);
			this.gridOrder.Name = "gridOrder";
			this.gridOrder.ReadOnly = true;
			this.gridOrder.Size = new System.Drawing.Size(684, 200);
			this.gridOrder.TabIndex = 0;
			// 
			// gridDetail
			// 
			this.gridDetail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridDetail.CaptionText = "明细";
			this.gridDetail.DataMember = "";
			this.gridDetail.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.gridDetail.Location = new System.Drawing.Point(8, 240);
			this.gridDetail.Name = "gridDetail";
			this.gridDetail.ReadOnly = true;
			this.gridDetail.Size = new System.Drawing.Size(684, 200);
			this.gridDetail.TabIndex = 1;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.Location = new System.Drawing.Point(612, 448);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 25);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "关闭(&C)";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// FrmLieOrder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(700, 481);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.gridDetail);
			this.Controls.Add(this.gridOrder);
			this.Controls.Add(this.lblTitle);
			this.Name = "FrmLieOrder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "挂单";
			((System.ComponentModel.ISupportInitialize)(this.gridOrder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDetail)).EndInit();
			this.ResumeLayout(false);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
