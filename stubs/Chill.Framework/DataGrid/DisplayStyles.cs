// Stand-in for the maker's Chill.Framework library, written from its callers in this repository.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WinGrid = System.Windows.Forms.DataGrid;

namespace Chill.Framework.DataGrid
{
    /// <summary>Plain table style for a DataGrid, and access to the view a grid shows.</summary>
    public class DisplayStyles
    {
        public DisplayStyles() { }

        /// <summary>The DataView the grid shows (DataTable, DataView, DataSet+DataMember or BindingSource source); null when unbound.</summary>
        public static DataView CurrentView(WinGrid grid)
        {
            if (grid == null || grid.DataSource == null) return null;
            BindingContext context = grid.BindingContext ?? new BindingContext();
            CurrencyManager manager = context[grid.DataSource, grid.DataMember ?? string.Empty] as CurrencyManager;
            if (manager == null) return null;
            IList list = manager.List;
            BindingSource source = list as BindingSource;
            if (source != null) list = source.List;
            DataView view = list as DataView;
            if (view != null) return view;
            DataTable table = list as DataTable;
            return table != null ? table.DefaultView : null;
        }

        /// <summary>Replaces the grid's style for the bound table: a column per data column, its caption as header, width from content, alternating rows.</summary>
        public virtual void SetDataGridStyle(WinGrid grid)
        {
            DataView view = CurrentView(grid);
            if (view == null || string.IsNullOrEmpty(view.Table.TableName)) return;
            DataTable table = view.Table;
            if (grid.TableStyles.Contains(table.TableName))
                grid.TableStyles.Remove(grid.TableStyles[table.TableName]);

            DataGridTableStyle style = new DataGridTableStyle();
            style.MappingName = table.TableName;
            style.AlternatingBackColor = Color.AliceBlue;
            style.HeaderForeColor = SystemColors.ControlText;
            foreach (DataColumn column in table.Columns)
            {
                DataGridColumnStyle col = column.DataType == typeof(bool) ? (DataGridColumnStyle)new DataGridBoolColumn() : new DataGridTextBoxColumn();
                col.MappingName = column.ColumnName;
                col.HeaderText = column.Caption;
                col.ReadOnly = column.ReadOnly;
                col.NullText = string.Empty;
                col.Width = MeasureWidth(table, column);
                if (IsNumeric(column.DataType)) col.Alignment = HorizontalAlignment.Right;
                style.GridColumnStyles.Add(col);
            }
            grid.TableStyles.Add(style);
        }

        private static int MeasureWidth(DataTable table, DataColumn column)
        {
            int chars = DisplayLength(column.Caption);
            for (int i = 0; i < table.Rows.Count && i < 100; i++)
                if (table.Rows[i].RowState != DataRowState.Deleted)
                    chars = Math.Max(chars, DisplayLength(Convert.ToString(table.Rows[i][column])));
            return Math.Max(50, Math.Min(250, chars * 7 + 16));
        }

        // Counts CJK and other wide characters twice, as they take about two Latin widths.
        private static int DisplayLength(string text)
        {
            int length = 0;
            foreach (char c in text ?? string.Empty) length += c >= '\u2E80' ? 2 : 1;
            return length;
        }

        private static bool IsNumeric(Type type)
        {
            return type == typeof(decimal) || type == typeof(double) || type == typeof(float) || type == typeof(int)
                || type == typeof(long) || type == typeof(short) || type == typeof(byte);
        }
    }

    /// <summary>Style of the report grids: as DisplayStyles, with every column read-only.</summary>
    public class RptInfoGridStyle : DisplayStyles
    {
        public override void SetDataGridStyle(WinGrid grid)
        {
            base.SetDataGridStyle(grid);
            DataView view = CurrentView(grid);
            if (view == null || !grid.TableStyles.Contains(view.Table.TableName)) return;
            DataGridTableStyle style = grid.TableStyles[view.Table.TableName];
            style.ReadOnly = true;
            foreach (DataGridColumnStyle col in style.GridColumnStyles) col.ReadOnly = true;
        }
    }
}
