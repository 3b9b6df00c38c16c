// Stand-in for the maker's Chill.Framework library, written from its callers in this repository.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Chill.Framework.DataGrid
{
    /// <summary>
    /// Pages a DataTable into a DataGrid: the grid is bound to a new table with the source's
    /// name and columns holding one page of rows, so table styles keep mapping.
    /// </summary>
    public class DataGridPager : UserControl
    {
        private readonly Button btnFirst = NewButton("btnFirst", "首页", 0);
        private readonly Button btnPrevious = NewButton("btnPrevious", "上一页", 62);
        private readonly Button btnNext = NewButton("btnNext", "下一页", 124);
        private readonly Button btnLast = NewButton("btnLast", "末页", 186);
        private readonly Label lblInfo = new Label();
        private int pageSize = 20;
        private int pageIndex = 1;

        public DataGridPager()
        {
            lblInfo.Name = "lblInfo";
            lblInfo.Location = new Point(252, 8);
            lblInfo.Size = new Size(250, 20);
            lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            btnFirst.Click += delegate { ShowPage(1); };
            btnPrevious.Click += delegate { ShowPage(pageIndex - 1); };
            btnNext.Click += delegate { ShowPage(pageIndex + 1); };
            btnLast.Click += delegate { ShowPage(PageCount); };
            Controls.AddRange(new Control[] { btnFirst, btnPrevious, btnNext, btnLast, lblInfo });
            Size = new Size(512, 40);
            UpdateState();
        }

        /// <summary>The grid the pages are shown in.</summary>
        public System.Windows.Forms.DataGrid DataGridName { get; set; }

        /// <summary>The full table to page.</summary>
        public DataTable DataSource { get; set; }

        /// <summary>Rows per page (at least 1; default 20).</summary>
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = Math.Max(1, value); }
        }

        private int PageCount
        {
            get { return DataSource == null ? 0 : Math.Max(1, (DataSource.Rows.Count + pageSize - 1) / pageSize); }
        }

        /// <summary>Shows page 1 of DataSource in DataGridName.</summary>
        public void FillData()
        {
            ShowPage(1);
        }

        private void ShowPage(int page)
        {
            if (DataSource == null) { UpdateState(); return; }
            pageIndex = Math.Max(1, Math.Min(page, PageCount));
            DataTable pageTable = DataSource.Clone();
            int end = Math.Min(DataSource.Rows.Count, pageIndex * pageSize);
            for (int i = (pageIndex - 1) * pageSize; i < end; i++)
                pageTable.ImportRow(DataSource.Rows[i]);
            if (DataGridName != null) DataGridName.SetDataBinding(pageTable, string.Empty);
            UpdateState();
        }

        private void UpdateState()
        {
            int count = PageCount;
            int rows = DataSource == null ? 0 : DataSource.Rows.Count;
            lblInfo.Text = string.Format("第 {0} / {1} 页，共 {2} 行", count == 0 ? 0 : pageIndex, count, rows);
            btnFirst.Enabled = btnPrevious.Enabled = count > 0 && pageIndex > 1;
            btnNext.Enabled = btnLast.Enabled = count > 0 && pageIndex < count;
        }

        private static Button NewButton(string name, string text, int x)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Location = new Point(x, 6);
            button.Size = new Size(60, 24);
            return button;
        }
    }
}
