/*
 * Extension methods that read typed values from the selected row of a DataGrid whose items are
 * DataRowView, by column name or by column index. The read methods never throw. A blank name, a
 * negative index, no selection or a failed conversion all give the caller's default value;
 * GetDateTime gives DateTime.MinValue instead. Sort sets a single sort column, and
 * AutoResizeColumnWidths makes every column fit its current content again.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Controls;

namespace LorroTra
{
    public static class DataGridExtensions
    {
        /// <summary>
        /// The name is trimmed before lookup, so " Id " and "Id" find the same column.
        /// </summary>
        public static int GetInt(this DataGrid data_grid, string col_name, int default_value = 0)
        {
            if (string.IsNullOrWhiteSpace(col_name)) return default_value;
            if (data_grid.SelectedItem == null) return default_value;
            // If the selected item is not a DataRowView, row is null and the indexer below throws,
            // which the catch turns into the default value.
            var row = data_grid.SelectedItem as DataRowView;
            try
            {
                // An unknown column, a DBNull value or text such as "abc" throws and yields
                // default_value; the text "12" converts to 12.
                return Convert.ToInt32(row[col_name.Trim()]);
            }
            catch { return default_value; }
        }

        public static int GetInt(this DataGrid data_grid, int col_index, int default_value = 0)
        {
            if (col_index < 0) return default_value;
            if (data_grid.SelectedItem == null) return default_value;
            var row = data_grid.SelectedItem as DataRowView;
            try
            {
                return Convert.ToInt32(row[col_index]);
            }
            catch { return default_value; }
        }

        public static string GetString(this DataGrid data_grid, string col_name, string default_value = "")
        {
            if (string.IsNullOrWhiteSpace(col_name)) return default_value;
            if (data_grid.SelectedItem == null) return default_value;
            var row = data_grid.SelectedItem as DataRowView;
            try
            {
                // Convert.ToString turns DBNull into an empty string rather than throwing, so a
                // null cell gives "" and not default_value.
                return Convert.ToString(row[col_name.Trim()]);
            }
            catch { return default_value; }
        }

        public static string GetString(this DataGrid data_grid, int col_index, string default_value = "")
        {
            if (col_index < 0) return default_value;
            if (data_grid.SelectedItem == null) return default_value;
            var row = data_grid.SelectedItem as DataRowView;
            try
            {
                return Convert.ToString(row[col_index]);
            }
            catch { return default_value; }
        }

        public static bool GetBool(this DataGrid data_grid, string col_name, bool default_value = false)
        {
            if (string.IsNullOrWhiteSpace(col_name)) return default_value;
            if (data_grid.SelectedItem == null) return default_value;
            var row = data_grid.SelectedItem as DataRowView;
            try
            {
                // Works for a bool cell, for numbers (0 gives false, any other number gives true)
                // and for the text "True" or "False"; other text falls back to default_value.
                return Convert.ToBoolean(row[col_name.Trim()]);
            }
            catch { return default_value; }
        }

        public static bool GetBool(this DataGrid data_grid, int col_index, bool default_value = false)
        {
            if (col_index < 0) return default_value;
            if (data_grid.SelectedItem == null) return default_value;
            var row = data_grid.SelectedItem as DataRowView;
            try
            {
                return Convert.ToBoolean(row[col_index]);
            }
            catch { return default_value; }
        }

        /// <summary>
        /// There is no default parameter here: every failure returns DateTime.MinValue.
        /// </summary>
        public static DateTime GetDateTime(this DataGrid data_grid, string col_name)
        {
            if (string.IsNullOrWhiteSpace(col_name)) return DateTime.MinValue;
            if (data_grid.SelectedItem == null) return DateTime.MinValue;
            var row = data_grid.SelectedItem as DataRowView;
            try
            {
                return Convert.ToDateTime(row[col_name.Trim()]);
            }
            catch { return DateTime.MinValue; }
        }

        public static DateTime GetDateTime(this DataGrid data_grid, int col_index, bool default_value = false)
        {
            if (col_index < 0) return DateTime.MinValue;
            if (data_grid.SelectedItem == null) return DateTime.MinValue;
            var row = data_grid.SelectedItem as DataRowView;
            try
            {
                return Convert.ToDateTime(row[col_index]);
            }
            catch { return DateTime.MinValue; }
        }

        /// <summary>
        /// columnIndex is not range-checked, so an index outside Columns throws from the indexer.
        /// </summary>
        public static void Sort(this DataGrid dataGrid, int columnIndex = 0, ListSortDirection sortDirection = ListSortDirection.Ascending)
        {
            // The sort uses the column's SortMemberPath, so a column with no path set sorts on an
            // empty property name.
            var column = dataGrid.Columns[columnIndex];

            // Clear current sort descriptions
            dataGrid.Items.SortDescriptions.Clear();

            // Add the new sort description
            dataGrid.Items.SortDescriptions.Add(new SortDescription(column.SortMemberPath, sortDirection));

            // Apply sort
            foreach (var col in dataGrid.Columns){col.SortDirection = null;}

            column.SortDirection = sortDirection;

            // Refresh items to display sort
            dataGrid.Items.Refresh();
        }

        /// <summary>
        /// Auto columns grow with their content but do not shrink back on their own, so each column
        /// is first collapsed to zero and then set to Auto, which makes it measure its current
        /// content again.
        /// </summary>
        public static void AutoResizeColumnWidths(this DataGrid dataGrid)
        {
            foreach (var col in dataGrid.Columns)
            {
                col.Width = 0;
            }

            // A layout pass is forced here so the zero widths take effect before the switch to
            // Auto; without it the two settings would be applied together.
            dataGrid.UpdateLayout();

            foreach (var col in dataGrid.Columns)
            {
                col.Width = new DataGridLength(1.0, DataGridLengthUnitType.Auto);
            }
            dataGrid.UpdateLayout();
        }

    }
}
