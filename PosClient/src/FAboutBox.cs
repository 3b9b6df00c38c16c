using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PosClient
{
    /// <summary>
    /// Melrorel.Pos Form About Box
    /// </summary>
    internal class FAboutBox : Form
    {
        private System.Windows.Forms.PictureBox picTitle;
        private System.Windows.Forms.Label lblLogo;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblDisclaimer;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Holds designer components; released in Dispose only when non-null.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FAboutBox()
        {
            // Must run first, because the attribute code below writes into labels this call
            // creates.
            InitializeComponent();


            //  Product
            object[] attributes = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
            // Each attribute is optional; when the entry assembly does not declare it, the
            // matching text is left unset.
            if (attributes != null && attributes.Length > 0)
            {
                // The caption becomes the product name after a fixed prefix.
                this.Text = "关于 " + ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
            }

            // Title
            attributes = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                this.lblTitle.Text = ((System.Reflection.AssemblyTitleAttribute)attributes[0]).Title;
            }

            // Version
            this.lblVersion.Text = "版本：" + System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();

            // Description
            attributes = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                this.lblDescription.Text = ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;
            }

            // Copyright
            attributes = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                this.lblDisclaimer.Text = ((System.Reflection.AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }

            // Trademark
            attributes = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTrademarkAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                this.lblDisclaimer.Text += Environment.NewLine + ((System.Reflection.AssemblyTrademarkAttribute)attributes[0]).Trademark;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer generated code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FAboutBox));
            this.picTitle = new System.Windows.Forms.PictureBox();
            this.lblLogo = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblDisclaimer = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // picTitle
            // 
            this.picTitle.BackColor = System.Drawing.SystemColors.Control;
            this.picTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.picTitle.Image = ((System.Drawing.Image)(resources.GetObject("picTitle.Image")));
            this.picTitle.Location = new System.Drawing.Point(0, 0);
            this.picTitle.Name = "picTitle";
            this.picTitle.Size = new System.Drawing.Size(410, 80);
            this.picTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picTitle.TabIndex = 1;
            this.picTitle.TabStop = false;
            // 
            // lblLogo
            // 
            this.lblLogo.Image = ((System.Drawing.Image)(resources.GetObject("lblLogo.Image")));
            this.lblLogo.Location = new System.Drawing.Point(16, 88);
            this.lblLogo.Name = "lblLogo";
            this.lblLogo.Size = new System.Drawing.Size(32, 32);
            this.lblLogo.TabIndex = 2;
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(104, 88);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(296, 32);
            this.lblTitle.TabIndex = 3;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(104, 128);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(296, 16);
            this.lblVersion.TabIndex = 4;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(104, 152);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(296, 48);
            this.lblDescription.TabIndex = 5;
            // 
            // lblDisclaimer
            // 
            this.lblDisclaimer.Location = new System.Drawing.Point(16, 224);
            this.lblDisclaimer.Name = "lblDisclaimer";
            this.lblDisclaimer.Size = new System.Drawing.Size(280, 72);
            this.lblDisclaimer.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(312, 224);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(88, 24);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "确 定(&O)";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FAboutBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(410, 303);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblDisclaimer);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblLogo);
            this.Controls.Add(this.picTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FAboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.AutoScale = false;

        }
        #endregion
        /// <summary>
        /// Reads and writes the small logo label's image directly, replacing the resource image set
        /// by the designer.
        /// </summary>
        public Image Logo
        {
            get
            {
                return this.lblLogo.Image;
            }
            set
            {
                this.lblLogo.Image = value;
            }
        }

        /// <summary>
        /// Same for the top banner, which is docked and stretched to fill its 410 by 80 area.
        /// </summary>
        public Image TitleImage
        {
            get
            {
                return this.picTitle.Image;
            }
            set
            {
                this.picTitle.Image = value;
            }
        }

        /// <summary>
        /// Overwrites the constructor's attribute-based texts with the arguments as given, without
        /// the prefixes the constructor adds, then shows the dialog modally; a null owner uses the
        /// parameterless ShowDialog.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, string productName, string title, string version, string description)
        {
            this.Text = productName;
            this.lblTitle.Text = title;
            this.lblVersion.Text = version;
            this.lblDescription.Text = description;

            if (owner == null)
            {
                return base.ShowDialog();
            }
            else
            {
                return base.ShowDialog(owner);
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
        }
    }
}
