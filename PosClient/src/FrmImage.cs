/*
 * Attaches an invoice image to one sales order and stores the raw file bytes in the database. On
 * load, any image already stored for saleNo is read back and previewed. Browse checks that the
 * chosen file decodes as an image before showing it. Upload calls SaveImage, which checks the file
 * again, writes the bytes through AttendClass.UpdateImage, then reads them back and compares
 * lengths to confirm the save. Every preview goes through ToImage, which copies decoded images,
 * and through SetImage, which disposes the image it replaces.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PosClient
{
    /// <summary>
    /// 上传发票：为销售单选择发票图片、预览，并保存到 Sales.Images。
    /// 由 FrmSalesOrderDetail 的“上传发票”按钮以模式对话框打开。
    /// </summary>
    public class FrmImage : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblSaleNo;
        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private PictureBox picImage;
        private Label lblInfo;
        private Button btnUpload;
        private Button btnClose;
        private OpenFileDialog openFileDialog1;
        /// <summary>销售单号</summary>
        private string saleNo;

        public FrmImage(string saleNo)
        {
            InitializeComponent();
            // A null sale number becomes an empty string for both the label and the database
            // calls.
            this.saleNo = saleNo ?? "";
            this.lblSaleNo.Text = "销售单号：" + this.saleNo;
        }

        protected override void Dispose(bool disposing)
        {
            // The last image shown is disposed here, because SetImage only disposes images it
            // replaces.
            if (disposing && picImage.Image != null) picImage.Image.Dispose();
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblSaleNo = new System.Windows.Forms.Label();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.SuspendLayout();
            // lblSaleNo
            this.lblSaleNo.Location = new System.Drawing.Point(12, 12);
            this.lblSaleNo.Size = new System.Drawing.Size(420, 20);
            this.lblSaleNo.Text = "销售单号：";
            // lblFile
            this.lblFile.Location = new System.Drawing.Point(12, 41);
            this.lblFile.Size = new System.Drawing.Size(70, 20);
            this.lblFile.Text = "发票图片：";
            // txtFile
            this.txtFile.Location = new System.Drawing.Point(85, 38);
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(265, 21);
            // btnBrowse
            this.btnBrowse.Location = new System.Drawing.Point(357, 37);
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.Text = "选择(&O)...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // picImage
            this.picImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picImage.Location = new System.Drawing.Point(12, 68);
            this.picImage.Size = new System.Drawing.Size(420, 300);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // lblInfo
            this.lblInfo.ForeColor = System.Drawing.Color.Blue;
            this.lblInfo.Location = new System.Drawing.Point(12, 376);
            this.lblInfo.Size = new System.Drawing.Size(250, 20);
            // btnUpload
            this.btnUpload.Location = new System.Drawing.Point(276, 373);
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.Text = "上传(&U)";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // btnClose
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(357, 373);
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // openFileDialog1
            this.openFileDialog1.Filter = "图片文件(*.jpg;*.jpeg;*.png;*.bmp;*.gif)|*.jpg;*.jpeg;*.png;*.bmp;*.gif|所有文件(*.*)|*.*";
            this.openFileDialog1.Title = "选择发票图片";
            // FrmImage
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(444, 406);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblSaleNo, this.lblFile, this.txtFile,
                this.btnBrowse, this.picImage, this.lblInfo, this.btnUpload, this.btnClose });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmImage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "上传发票";
            this.Load += new System.EventHandler(this.FrmImage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void FrmImage_Load(object sender, EventArgs e)
        {
            // 已上传过的发票先显示出来；读库失败时只提示，不打断选择
            try
            {
                Image img = ToImage(ReadSavedImage());
                if (img != null) { SetImage(img); lblInfo.Text = "已有上传的发票图片"; }
            }
            catch (Exception ex) { lblInfo.Text = "读取发票失败：" + ex.Message; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) != DialogResult.OK) return;
            byte[] data = File.ReadAllBytes(openFileDialog1.FileName);
            Image img = ToImage(data);
            if (img == null) { MessageBox.Show("所选文件不是有效的图片!", "上传发票"); return; }
            txtFile.Text = openFileDialog1.FileName;
            SetImage(img);
            lblInfo.Text = "预览：" + Path.GetFileName(openFileDialog1.FileName);
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            string msg;
            // txtFile is filled only after a successful browse, so an empty box means no valid
            // file was picked.
            if (txtFile.Text.Trim().Length == 0) msg = "请先选择发票图片!";
            else
            {
                // When SaveImage returns false it has already written the reason into lblInfo, so
                // the message repeats that reason.
                try { msg = SaveImage(txtFile.Text) ? "发票上传成功!" : "发票上传失败：" + lblInfo.Text; }
                catch (Exception ex) { msg = "发票上传失败：" + ex.Message; }
            }
            MessageBox.Show(msg, "上传发票");
        }

        private void btnClose_Click(object sender, EventArgs e) { this.Close(); }

        /// <summary>
        /// 把图片文件存入本销售单的 Sales.Images，再读回显示。
        /// 文件不存在、不是图片或销售单不存在时返回 false；数据库错误抛出异常。
        /// </summary>
        public bool SaveImage(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            { lblInfo.Text = "文件不存在"; return false; }
            byte[] data = File.ReadAllBytes(fileName);
            Image img = ToImage(data);
            if (img == null) { lblInfo.Text = "不是有效的图片"; return false; }
            // The image is decoded only to validate it. The original bytes are stored as they are,
            // not re-encoded.
            img.Dispose();
            AttendClass.UpdateImage(data, saleNo);
            byte[] saved = ReadSavedImage();
            // The stored bytes are read back to confirm the write. If nothing comes back, or the
            // length differs, the save is reported as failed, for example when no sale row matches
            // saleNo.
            if (saved == null || saved.Length != data.Length)
            { lblInfo.Text = "未找到销售单 " + saleNo; return false; }
            SetImage(ToImage(saved));
            lblInfo.Text = "已上传 " + saved.Length + " 字节";
            return true;
        }

        private byte[] ReadSavedImage()
        {
            DataTable dt = AttendClass.GetImageDate(saleNo);
            // A missing row or a NULL column gives null. A non-binary value also gives null
            // through the as cast.
            if (dt.Rows.Count < 1 || dt.Rows[0]["Images"] == DBNull.Value) return null;
            return dt.Rows[0]["Images"] as byte[];
        }

        /// <summary>字节转图片（复制一份，不占用流）；不是图片返回 null</summary>
        private static Image ToImage(byte[] data)
        {
            if (data == null || data.Length == 0) return null;
            try
            {
                // An image from FromStream needs its stream to stay open, so it is copied into a
                // new Bitmap and both the stream and the source can be disposed. Any decode error
                // returns null.
                using (MemoryStream ms = new MemoryStream(data))
                using (Image src = Image.FromStream(ms)) return new Bitmap(src);
            }
            catch (Exception) { return null; }
        }

        private void SetImage(Image img)
        {
            Image old = picImage.Image;
            picImage.Image = img;
            // The old image is disposed only after the replacement is assigned, so the picture box
            // never holds a disposed image.
            if (old != null) old.Dispose();
        }
    }
}
