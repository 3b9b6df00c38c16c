/*
 * Shows a small centred update window whose updater component gets its update address from the
 * application's config, and adds a start message to a list box when the window loads. When the
 * window closes, it looks in the parent of the startup folder and deletes, with all their
 * contents, any subfolders named dotnet, msde or sql in any letter case. Any error during that
 * cleanup is shown in a message box rather than thrown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.Samples.AppUpdater;

namespace PosClient
{
    public class FrmAutoUpdate : System.Windows.Forms.Form
    {
        private Microsoft.Samples.AppUpdater.AppUpdater appUpdater1;
        private System.Windows.Forms.ListBox lbxUpdaterMsg;
        private System.ComponentModel.IContainer components;

        public FrmAutoUpdate()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because appUpdater1 only exists from then
            // on and the designer sets its own UpdateUrl there. The config value replaces the
            // designer's value, and a missing updateUrl key gives null.
            this.appUpdater1.UpdateUrl =
                System.Configuration.ConfigurationSettings.AppSettings.Get("updateUrl");
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.appUpdater1 = new Microsoft.Samples.AppUpdater.AppUpdater(this.components);
            this.lbxUpdaterMsg = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.appUpdater1)).BeginInit();
            this.SuspendLayout();
            // 
            // appUpdater1
            // 
            this.appUpdater1.UpdateUrl = "http://203.0.113.10/webservice/update/";
            this.appUpdater1.AutoFileLoad = true;
            this.appUpdater1.ChangeDetectionMode = Microsoft.Samples.AppUpdater.ChangeDetectionModes.Size;
            this.appUpdater1.ShowDefaultUI = true;
            // 
            // lbxUpdaterMsg
            // 
            this.lbxUpdaterMsg.ItemHeight = 12;
            this.lbxUpdaterMsg.Location = new System.Drawing.Point(0, 24);
            this.lbxUpdaterMsg.Name = "lbxUpdaterMsg";
            this.lbxUpdaterMsg.Size = new System.Drawing.Size(288, 208);
            this.lbxUpdaterMsg.TabIndex = 0;
            // 
            // FrmAutoUpdate
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.lbxUpdaterMsg);
            this.MaximizeBox = false;
            this.Name = "FrmAutoUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自动更新";
            this.Load += new System.EventHandler(this.FrmAutoUpdate_Load);
            this.Closed += new System.EventHandler(this.FrmAutoUpdate_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.appUpdater1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void FrmAutoUpdate_Load(object sender, System.EventArgs e)
        {
            this.lbxUpdaterMsg.Items.Add("开始测试网络---更新");
        }

        private void FrmAutoUpdate_Closed(object sender, System.EventArgs e)
        {
            try
            {
                string path = System.Windows.Forms.Application.StartupPath;
                // This takes the parent of the startup folder, so a StartupPath of D:\Pos\Client
                // yields D:\Pos, and the folders checked are siblings of the client folder.
                path = Path.GetDirectoryName(path);
                DirectoryInfo di = new DirectoryInfo(path);
                DirectoryInfo[] diChildren = di.GetDirectories();
                foreach (DirectoryInfo child in diChildren)
                {
                    // Lower-casing makes the match ignore case, so a folder named MSDE is deleted
                    // too, while folders with any other name are left alone.
                    switch (child.Name.ToLower())
                    {
                        case "dotnet":
                        case "msde":
                        case "sql":
                            // The true argument deletes the folder with all its files and
                            // subfolders.
                            child.Delete(true);
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here stops the loop, so folders after the failing one stay in
                // place, and the full exception text is shown.
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
