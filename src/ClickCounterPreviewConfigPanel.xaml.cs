/*
 * Builds a preview of click counts stored in the application's SQLite database, filtered by a
 * chosen date interval and broken down by a chosen report type. The preview button first reads the
 * total for the interval. Only when that total is nonzero does it query one breakdown table, bind
 * the rows to the matching grid and store the largest count in that grid's Tag. Changing either
 * date picker or either combo box hides the results, so a new preview has to be requested. The
 * inherited CanRaiseModifySettingsEvent flag is switched off while InitializeControls resets the
 * combo box, so that reset leaves the date pickers' visibility alone.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using System.Windows.Input;

namespace LorroTra
{
    public partial class ClickCounterPreviewConfigPanel : ConfigPanel
    {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ClickCounterPreviewConfigPanel()
        {
            // Creates the XAML-declared controls that every other method here reads or changes, so
            // it has to run before any of them.
            InitializeComponent();
        }

		/// <summary>
		/// Uses Hidden rather than Collapsed, so the hidden controls keep their layout space.
		/// Called at the start of each preview and on every input change, so results from earlier
		/// selections are not left on screen.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void HideControls()
        {
            tbErrorMessage.Visibility = Visibility.Hidden;
            tbTotalLabel.Visibility = Visibility.Hidden;
            dgDays.Visibility = Visibility.Hidden;
            dgMonths.Visibility = Visibility.Hidden;
            dgWeekDays.Visibility = Visibility.Hidden;
            dgHours.Visibility = Visibility.Hidden;
        }

		/// <summary>
		/// Makes no change when nothing is selected. Day shows only the from picker. Days shows
		/// from, separator and to. Any other interval collapses all three.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeDateIntervalFromsTo()
        {
            if (cbDateInterval.SelectedValue == null)
				return;

			DateInterval selectedEnumValue = (DateInterval)cbDateInterval.SelectedEnumValue;
            dtFrom.Visibility = (selectedEnumValue == DateInterval.Day ||
                selectedEnumValue == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
            dtTo.Visibility = selectedEnumValue == DateInterval.Days ?
                Visibility.Visible : Visibility.Collapsed;
            tbSeparator.Visibility = selectedEnumValue == DateInterval.Days ?
                Visibility.Visible : Visibility.Collapsed;
        }

		/// <summary>
		/// Runs the base string setup first, then fills titles and grid headers from
		/// App.ConfigText. The same click-count header key is used for the counter column of all
		/// four grids.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitializeStrings()
        {
            base.InitializeStrings();

			tbTitle.Text = App.ConfigText("ClickCounterPreviewConfigPanel_Title");
            btnPreview.Content = App.ConfigText("ClickCounterPreviewConfigPanel_Preview");
            tbLengthOfTime.Text = App.ConfigText("ClickCounterPreviewConfigPanel_LengthOfTime");
            tbReportType.Text = App.ConfigText("ClickCounterPreviewConfigPanel_ReportType");
            tbErrorMessage.Text = App.ConfigText("ClickCounterPreviewConfigPanel_ErrorMessage");
            dgcDaysCounterColumn.Header = App.ConfigText("ClickCounterPreviewConfigPanel_Result_ClickCountColumn");
            dgcDaysDateColumn.Header = App.ConfigText("ClickCounterPreviewConfigPanel_Result_DateColumn");
            dgcMonthsCounterColumn.Header = App.ConfigText("ClickCounterPreviewConfigPanel_Result_ClickCountColumn");
            dgcMonthsDateColumn.Header = App.ConfigText("ClickCounterPreviewConfigPanel_Result_MonthColumn");
            dgcWeekDaysDayColumn.Header = App.ConfigText("ClickCounterPreviewConfigPanel_Result_WeekDayColumn");
            dgcWeekDaysCounterColumn.Header = App.ConfigText("ClickCounterPreviewConfigPanel_Result_ClickCountColumn");
            dgcHoursHourColumn.Header = App.ConfigText("ClickCounterPreviewConfigPanel_Result_HourColumn");
            dgcHoursCounterColumn.Header = App.ConfigText("ClickCounterPreviewConfigPanel_Result_ClickCountColumn");
        }

		/// <summary>
		/// Both pickers start collapsed and set to the current time, so choosing Day or Days later
		/// opens on today.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitializeControls()
        {
            base.InitializeControls();

            // With the flag off, selecting index 0 below still raises
            // cbDateInterval_SelectionChanged, which hides the results but skips
            // InitializeDateIntervalFromsTo.
            CanRaiseModifySettingsEvent = false;

            tbSeparator.Visibility = Visibility.Collapsed;
            dtFrom.Visibility = Visibility.Collapsed;
            dtFrom.Value = DateTime.Now;
            dtTo.Visibility = Visibility.Collapsed;
            dtTo.Value = DateTime.Now;

            cbDateInterval.SelectedIndex = 0;

            // Restored so that later selections made by the user update the picker visibility.
            CanRaiseModifySettingsEvent = true;
        }

        private static void AddDateParameters(SQLiteCommand command, string fromParameter, string toParameter)
        {
            if (fromParameter != null)
                command.Parameters.AddWithValue("@from", fromParameter);
            if (toParameter != null)
                command.Parameters.AddWithValue("@to", toParameter);
        }

		/// <summary>
		/// Flow: read the interval and report type, build a where fragment with its parameter
		/// values, query ClickCounterTotal, then query at most one breakdown table. Each query
		/// opens its own connection from App.AppDBConnectionString.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnPreview_Click(object sender, RoutedEventArgs e)
        {
            HideControls();
            Cursor = Cursors.Wait;

            // Used when no interval is selected. It matches none of the branches below, so the
            // where fragment stays empty and no parameters are bound.
            DateInterval dateInterval = DateInterval.Allways;
            if (cbDateInterval.SelectedValue != null)
                dateInterval =
					(DateInterval)cbDateInterval.SelectedEnumValue;

            string dateIntervalString = "";
            string fromParameter = null;
            string toParameter = null;
            if (dateInterval == DateInterval.Today)
            {
                // The yyyy-MM-dd format is zero-padded year, month and day. Texts in this form
                // sort in the same order as the dates they hold.
                fromParameter = DateTime.Now.ToString("yyyy-MM-dd");
                dateIntervalString = "(when = @from)";
            }
            else if (dateInterval == DateInterval.Day)
            {
                // Requires dtFrom to hold a value, since reading Value of an empty nullable
                // DateTime throws. This read happens before any try block.
                DateTime value = dtFrom.Value.Value;
                fromParameter = value.ToString("yyyy-MM-dd");
                dateIntervalString = "(when = @from)";
            }
            else if (dateInterval == DateInterval.Days)
            {
                DateTime from = dtFrom.Value.Value;
                DateTime to = dtTo.Value.Value;
                fromParameter = from.ToString("yyyy-MM-dd");
                toParameter = to.ToString("yyyy-MM-dd");
                // Both ends are inclusive, so a range whose from and to are the same day behaves
                // like Day. If from is later than to, no row can satisfy both conditions.
                dateIntervalString = "(when >= @from AND when <= @to)";
            }

            // Total is the default and matches none of the breakdown branches below, so only the
            // total line is shown.
            ClickCounterReportType reportType = ClickCounterReportType.Total;
            if (cbReportType.SelectedValue != null)
                reportType =
                    (ClickCounterReportType)cbReportType.SelectedEnumValue;

            String query = "";
            SQLiteConnection sqlConnection;
            SQLiteCommand command;

            //total
            try
            {
                // The where fragment built above is appended as text, while the date values travel
                // separately as @from and @to parameters.
                query = "SELECT counter FROM ClickCounterTotal WHERE " + dateIntervalString;

                sqlConnection = new SQLiteConnection(App.AppDBConnectionString);
                sqlConnection.Open();
                command = new SQLiteCommand();
                command.CommandText = query;
                command.Connection = sqlConnection;
                AddDateParameters(command, fromParameter, toParameter);
                // ExecuteScalar returns the first column of the first row, or null when no row
                // matches. Convert.ToInt32 turns that null into 0, so an interval with no row
                // lands in the "no data" case below.
                int total = Convert.ToInt32(command.ExecuteScalar());
                sqlConnection.Close();

                // The localized text is a format string whose placeholder receives the total.
                tbTotalLabel.Text = String.Format(App.ConfigText("ClickCounterPreviewConfigPanel_Total"), total);
                tbTotalLabel.Visibility = Visibility.Visible;
                // A zero total skips every breakdown query. The cursor is reset here because this
                // return bypasses the reset at the end of the method.
                if (total == 0)
                {
                    tbTotalLabel.Text += " - no data";
                    Cursor = Cursors.Arrow;
                    return;
                }
            }
            catch (Exception ex)
            {
				// A failed total query shows the error text in place of the total and returns
				// before any breakdown is attempted.
				App.ReportException(ex);
                tbTotalLabel.Visibility = Visibility.Hidden;
                tbErrorMessage.Visibility = Visibility.Visible;
                Cursor = Cursors.Arrow;
                return;
            }
            //days
            if (reportType == ClickCounterReportType.Days)
            {
                try
                {
                    // Selects when and counter in that order, so the loop below reads the count at
                    // index 1.
                    query = "SELECT when, counter FROM ClickCounterDays WHERE " + dateIntervalString;

                    sqlConnection = new SQLiteConnection(App.AppDBConnectionString);
                    sqlConnection.Open();
                    command = new SQLiteCommand();
                    command.Connection = sqlConnection;

                    DataSet ds = new DataSet();
                    // The adapter builds its own select command from the query text, so the
                    // parameters are bound to da.SelectCommand.
                    SQLiteDataAdapter da = new SQLiteDataAdapter(query, sqlConnection);
                    AddDateParameters(da.SelectCommand, fromParameter, toParameter);
                    da.Fill(ds);

                    // Scans for the largest count. Counters 3, 9 and 4 give a Tag of 9, and an
                    // empty result gives 0.
                    int max = 0;
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        int i = Convert.ToInt32(r[1]);
                        if (i > max)
                            max = i;
                    }
                    dgDays.Tag = max;

                    dgDays.ItemsSource = ds.Tables[0].DefaultView;
                    sqlConnection.Close();
                    // The grid becomes visible only after binding succeeds. If an exception
                    // occurs, it stays hidden from HideControls.
                    dgDays.Visibility = Visibility.Visible;
                }
                catch (Exception ex)
                {
					// A breakdown failure also hides the total, even though the total loaded, so
					// only the error text remains.
					App.ReportException(ex);
                    tbTotalLabel.Visibility = Visibility.Hidden;
                    tbErrorMessage.Visibility = Visibility.Visible;
                }
            }
            //hours
            else if (reportType == ClickCounterReportType.Hours)
            {
                try
                {
                    // The hour table holds one column per hour, read below by name as c0 to c23,
                    // so SELECT * is enough.
                    query = "SELECT * FROM ClickCounterHours WHERE " + dateIntervalString;

                    sqlConnection = new SQLiteConnection(App.AppDBConnectionString);
                    sqlConnection.Open();
                    command = new SQLiteCommand();
                    command.Connection = sqlConnection;
                    command.CommandText = query;
                    AddDateParameters(command, fromParameter, toParameter);

                    List<HourClickCounter> hourClickCounters = new List<HourClickCounter>();
                    SQLiteDataReader sqlReader = command.ExecuteReader();
                    // Only the first returned row is read. With no row the list stays empty, the
                    // grid binds to nothing, and the maximum stays 0.
                    if (sqlReader.Read())
                    {
                        // Each column cN becomes an entry for hour N, giving 24 entries in hour
                        // order, 0 to 23.
                        hourClickCounters.Add(new HourClickCounter() { Hour = 0, Counter = Convert.ToInt32(sqlReader["c0"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 1, Counter = Convert.ToInt32(sqlReader["c1"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 2, Counter = Convert.ToInt32(sqlReader["c2"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 3, Counter = Convert.ToInt32(sqlReader["c3"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 4, Counter = Convert.ToInt32(sqlReader["c4"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 5, Counter = Convert.ToInt32(sqlReader["c5"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 6, Counter = Convert.ToInt32(sqlReader["c6"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 7, Counter = Convert.ToInt32(sqlReader["c7"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 8, Counter = Convert.ToInt32(sqlReader["c8"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 9, Counter = Convert.ToInt32(sqlReader["c9"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 10, Counter = Convert.ToInt32(sqlReader["c10"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 11, Counter = Convert.ToInt32(sqlReader["c11"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 12, Counter = Convert.ToInt32(sqlReader["c12"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 13, Counter = Convert.ToInt32(sqlReader["c13"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 14, Counter = Convert.ToInt32(sqlReader["c14"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 15, Counter = Convert.ToInt32(sqlReader["c15"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 16, Counter = Convert.ToInt32(sqlReader["c16"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 17, Counter = Convert.ToInt32(sqlReader["c17"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 18, Counter = Convert.ToInt32(sqlReader["c18"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 19, Counter = Convert.ToInt32(sqlReader["c19"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 20, Counter = Convert.ToInt32(sqlReader["c20"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 21, Counter = Convert.ToInt32(sqlReader["c21"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 22, Counter = Convert.ToInt32(sqlReader["c22"]) });
                        hourClickCounters.Add(new HourClickCounter() { Hour = 23, Counter = Convert.ToInt32(sqlReader["c23"]) });
                    }

                    // Same maximum scan as for days, but over the typed list, so a reading of 12
                    // clicks at hour 9 and fewer elsewhere gives a Tag of 12.
                    int max = 0;
                    foreach (HourClickCounter hcc in hourClickCounters)
                    {
                        int i = hcc.Counter;
                        if (i > max)
                            max = i;
                    }
                    dgHours.Tag = max;

                    // Binds the list of HourClickCounter objects directly, while the other three
                    // report types bind a DataView.
                    dgHours.ItemsSource = hourClickCounters;
                    sqlConnection.Close();

                    dgHours.Visibility = Visibility.Visible;
                }
                catch (Exception ex)
                {
					App.ReportException(ex);
                    tbTotalLabel.Visibility = Visibility.Hidden;
                    tbErrorMessage.Visibility = Visibility.Visible;
                }
            }
            //months
            else if (reportType == ClickCounterReportType.Months)
            {
                try
                {
                    // Same shape as the days branch: when and counter, with the count at index 1
                    // feeding the maximum and the grid.
                    query = "SELECT when, counter FROM ClickCounterMonths WHERE " + dateIntervalString;

                    sqlConnection = new SQLiteConnection(App.AppDBConnectionString);
                    sqlConnection.Open();
                    command = new SQLiteCommand();
                    command.Connection = sqlConnection;

                    DataSet ds = new DataSet();
                    SQLiteDataAdapter da = new SQLiteDataAdapter(query, sqlConnection);
                    AddDateParameters(da.SelectCommand, fromParameter, toParameter);
                    da.Fill(ds);

                    int max = 0;
                    // A month row's count is read from index 1, matching the column order of the
                    // select above.
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        int i = Convert.ToInt32(r[1]);
                        if (i > max)
                            max = i;
                    }
                    dgMonths.Tag = max;

                    dgMonths.ItemsSource = ds.Tables[0].DefaultView;
                    sqlConnection.Close();

                    dgMonths.Visibility = Visibility.Visible;
                }
                catch (Exception ex)
                {
					App.ReportException(ex);
                    tbTotalLabel.Visibility = Visibility.Hidden;
                    tbErrorMessage.Visibility = Visibility.Visible;
                }
            }
            //weekdays
            else if (reportType == ClickCounterReportType.WeekDays)
            {
                try
                {
                    // Selects weekday and counter, so the count is again at index 1.
                    query = "SELECT weekday, counter FROM ClickCounterWeekDays WHERE " + dateIntervalString;

                    sqlConnection = new SQLiteConnection(App.AppDBConnectionString);
                    sqlConnection.Open();
                    command = new SQLiteCommand();
                    command.Connection = sqlConnection;

                    DataSet ds = new DataSet();
                    SQLiteDataAdapter da = new SQLiteDataAdapter(query, sqlConnection);
                    AddDateParameters(da.SelectCommand, fromParameter, toParameter);
                    da.Fill(ds);

                    int max = 0;
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        int i = Convert.ToInt32(r[1]);
                        if (i > max)
                            max = i;
                    }
                    dgWeekDays.Tag = max;

                    // The weekday rows are shown in the order the table returns them, since the
                    // query sets no ordering.
                    dgWeekDays.ItemsSource = ds.Tables[0].DefaultView;
                    sqlConnection.Close();
                    
                    
                    dgWeekDays.Visibility = Visibility.Visible;
                }
                catch (Exception ex)
                {
					App.ReportException(ex);
                    tbTotalLabel.Visibility = Visibility.Hidden;
                    tbErrorMessage.Visibility = Visibility.Visible;
                }
            }

            // Reached after any breakdown branch, including one whose error was caught. The early
            // returns above reset the cursor themselves.
            Cursor = Cursors.Arrow;
        }
		
        private void dtFrom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A new from date makes any shown result stale, so all result controls are hidden
            // until the next preview.
            HideControls();
        }

        private void dtTo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Same reason as for dtFrom: results for the old end date are hidden.
            HideControls();
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void cbDateInterval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Results are always hidden, but picker visibility is updated only when the flag
            // allows it. During InitializeControls the flag is off, so the pickers stay collapsed.
            HideControls();
			if (CanRaiseModifySettingsEvent)
			{
				InitializeDateIntervalFromsTo();
			}
        }

        private void cbReportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shown results belong to the previous report type, so they are hidden until the next
            // preview.
            HideControls();
        }
    }
}
