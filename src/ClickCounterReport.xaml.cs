/*
 * Shows a click counter report in a window. The user picks a date interval, a report type and, in
 * LAN or web mode, a kiosk. The preview button then fetches a DataSet and binds it to one of four
 * grids. App.ConfigMode picks one of three fetch paths: read locally through ClickCounterSettings,
 * send a message to a LAN kiosk and poll for its result file, or post to the web config service
 * and poll for its answer. Both polling loops pump UI events with App.DoEvents and watch the
 * abortRequest flag that the busy indicator's cancel button sets. Any change to the dates,
 * interval or report type hides earlier results, so no grid is left showing figures for other
 * settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.IO;

using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

using System.Data.SQLite;

using LorroTra.X;
using String = System.String;

namespace LorroTra
{ 
[LicenseProvider(typeof(Protection.LicenseProvider))]
public partial class ClickCounterReport : BaseWindow
{
  /// <summary>
  /// Validates the license once, before the first instance is built. LicenseManager.Validate throws
  /// when no valid license is granted, so the window cannot be created.
  /// </summary>
  static ClickCounterReport()
  {
    LicenseManager.Validate(typeof(ClickCounterReport));
  }

  public ClickCounterReport()
  {
    InitializeComponent();
  }
  /// <summary>
  /// Be prepared to call HideControls function once in startup procedure. So all subcontrols will have the same
  /// visibility at initialization.
  /// </summary>
  public void HideControls()
  {
    //All answer controls
    tbErrorMessage.Visibility      = Visibility.Collapsed;
    // Only result controls are hidden here. The input controls keep their state, so the user can
    // change settings and preview again.
    tbTotalLabel.Visibility        = Visibility.Collapsed;
    dgDays.Visibility              = Visibility.Collapsed;
    dgMonths.Visibility            = Visibility.Collapsed;
    dgWeekDays.Visibility          = Visibility.Collapsed;
    dgHours.Visibility             = Visibility.Collapsed;

  }

  /// <summary>
  /// Enables preview only when a kiosk is chosen in LAN or web mode, since local mode needs no
  /// kiosk. It then shows just the date pickers that the selected interval uses.
  /// </summary>
  void UpdateControls()
  {
    if (App.ConfigMode == ConfigMode.Lan)
    {
      btnPreview.IsEnabled = cbLanKiosks.SelectedItem != null;
    }
    else if (App.ConfigMode == ConfigMode.Web)
    {
      btnPreview.IsEnabled = cbWebKiosks.SelectedItem != null;
    }
    else
    {
      btnPreview.IsEnabled = true;
    }

    // With no interval selected, it returns early and leaves the date pickers as they were.
    if (cbDateInterval.SelectedValue == null) return;
    DateInterval interval = (DateInterval)cbDateInterval.SelectedEnumValue;
    
    // Day shows only the From date, and Days shows From, To and the separator between them.
    // Allways and Today hide all three.
    dtFrom.Visibility = (interval == DateInterval.Day || interval == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
    dtTo.Visibility = (interval == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
    tbSeparator.Visibility = (interval == DateInterval.Days) ? Visibility.Visible : Visibility.Collapsed;
  }

  /// <summary>
  /// Requests the report from one web kiosk. It posts a SendClickCounter message carrying the
  /// JSON-encoded parameters, then polls the service for a result under the same message ID. It
  /// returns null if sending fails or the user cancels, with resultCount left at 0.
  /// </summary>
  DataSet GetClickCountersDataSetWeb(DateInterval intervaleType, DateTime dateFrom, DateTime dateTo,
        ClickCounterReportType reportType, out int resultCount)
  {
    resultCount = 0;

    WebConfigMessage msg = new WebConfigMessage();
    msg.Command = WebConfigCommand.SendClickCounter;
    // A fresh GUID ties this request to its answer, because the poll below asks for the result by
    // this ID.
    msg.MessageID = Guid.NewGuid().ToString();
    msg.Date = DateTime.Now;
    // Preview is only enabled in web mode with a kiosk selected, so a value is present when this
    // runs from the preview button.
    msg.KiosksID.Add((int)cbWebKiosks.SelectedValue);

    ClickCounerParams param = new ClickCounerParams
    {
      Interval = intervaleType,
      DateFrom = dateFrom,
      DateTo = dateTo,
      ReportType = reportType,
    };
    msg.StringParam = Json.SerializeToString(param);    

    // A false return from SendMessage ends the request at once with null.
    if (WebConfigMethods.SendMessage(msg, this, true) == false)
    {
      return null;
    }
    App.DoEvents();

    // Clears any cancel left over from an earlier request, so it does not stop this one.
    abortRequest = false;

    // Polls with no delay between rounds. A missing or unsuccessful result starts the next round,
    // and so does a reported exception. Apart from a result, the only way out is the abort check
    // near the top of each round.
    while (true)
    {
      Boolean res = true;
      // Creates a new client each round and reads ServerUrl from the user settings each time.
      var webConfigWS = new WebConfigWS.WebConfigClient();
      webConfigWS.Url = App.UserSettings.WebConfig.ServerUrl;
      App.DoEvents();
      if (abortRequest)
      {
        abortRequest = false;
        break;
      }
      try
      {
        // Identifies the customer, user, machine and application to the service, plus the message
        // ID being asked about.
        WebConfigParam wcp = new WebConfigParam();
        wcp.CustomerID = App.UserSettings.WebConfig.CustomerID;
        wcp.Login = App.WebConfigLogin.WebConfigUser.Login;
        wcp.UserID = App.WebConfigLogin.WebConfigUser.UserID;
        wcp.Password = App.WebConfigLogin.WebConfigUser.Password;
        wcp.System_MAC = Sys.MAC;
        wcp.AppToken = App.Token;
        wcp.AppID = (int)App.Type;
        wcp.Message.MessageID = msg.MessageID;

        //Kolla status
        String xml = webConfigWS.GetWebConfigMessage(X.Json.SecureSerializeToString(wcp, WebConfigConst.WEB_PARAM_PASSWORD));
        // The request and the response are serialized with two different passwords from
        // WebConfigConst.
        WebConfigResult result = X.Json.SecureDeserializeFromString<WebConfigResult>(xml, WebConfigConst.WEB_RESULT_PASSWORD);
        if (result == null || result.Result == false)
        {
          continue;
        }

        // IntParam carries the total click count, and StringParam carries the report DataSet as
        // JSON.
        resultCount = result.WebConfigMessage.IntParam;

        return Json.DeserializeFromString<DataSet>(result.WebConfigMessage.StringParam);
      }
      catch (Exception err)
      {
        App.ReportException(err);
      }
    }
    return null;
  }

  /// <summary>
  /// Requests the report from a LAN kiosk. It sends a SendClickCounter message through
  /// LanConfigMethods, then waits for a file named after the message ID in the kiosk's outgoing
  /// updates folder. The count and the DataSet are read from that file.
  /// </summary>
  DataSet GetClickCountersDataSetLan(DateInterval intervaleType, DateTime dateFrom, DateTime dateTo,
        ClickCounterReportType reportType, out int resultCount)
  {
    resultCount = 0;
    LanMessage message = new LanMessage();
    message.Command = LanCommand.SendClickCounter;
    message.MessageId = Guid.NewGuid().ToString();
    message.Date = DateTime.Now;

    ClickCounerParams param = new ClickCounerParams
    {
      Interval = intervaleType,
      DateFrom = dateFrom,
      DateTo = dateTo,
      ReportType = reportType,
    };
    message.StringParam = Json.SerializeToString(param);   

    // Preview is only enabled in LAN mode with a kiosk selected, so this is set when the preview
    // button leads here.
    LanKiosk lanKiosk = cbLanKiosks.SelectedItem as LanKiosk;

    LanConfigMethods.SendFromLanConfigToKioskMessage(lanKiosk, message, null, null);

    App.DoEvents();

    abortRequest = false;

    String messageId = message.MessageId;

    // The result file path is the kiosk path, then the C.Folders.LanUpdatesOut folder, then the
    // message ID as the file name.
    String path = Path.Combine(lanKiosk.Path, C.Folders.LanUpdatesOut);
    path = Path.Combine(path, messageId);

    // Polls without delay and pumps UI events each round, so the cancel button still responds. A
    // cancel returns null.
    while (true)
    {
      App.DoEvents();

      if (abortRequest)
      {
        abortRequest = false;
        return null;
      }
      //Test if exists in kiosk Updates folder
      if (File.Exists(path))
      {
        // The zip is read outside the try, so only the count and the JSON decoding are caught. A
        // decoding failure is reported and yields null with a count of 0.
        LanResult res = LanConfigMethods.GetResultFromZip(path);
        try
        {
          resultCount = res.IntResult;
          return Json.DeserializeFromString<DataSet>(res.StringResult);
        }
        catch (Exception ee)
        {
          App.ReportException(ee);
          resultCount = 0;
          return null;
        }
      }
      // A cancel that arrives during the file check also ends the loop, and the method returns
      // null.
      if (abortRequest)
      {
        abortRequest = false;
        break;
      }

    }

    return null;
  }

  /// <summary>
  /// Load all texts
  /// </summary>
  public void InitializeStrings()
  {
      // Every text goes through App.ConfigText. App.Title fills the {0} of the title format.
      Title = String.Format(App.ConfigText("{0} - Length of Visit Report"), App.Title);
      btnPreview.Content = App.ConfigText("Preview");

      // All four grids give their count column the same header.
      dgcDaysCounterColumn.Header = App.ConfigText("Clicks");
      dgcMonthsCounterColumn.Header = App.ConfigText("Clicks");
      dgcWeekDaysCounterColumn.Header = App.ConfigText("Clicks");
      dgcHoursCounterColumn.Header = App.ConfigText("Clicks");

      dgcDaysDateColumn.Header = App.ConfigText("Date");
      dgcMonthsDateColumn.Header = App.ConfigText("Month");
      dgcWeekDaysDayColumn.Header = App.ConfigText("Day");
      dgcHoursHourColumn.Header = App.ConfigText("Hour");


      
      tbLengthOfTime.Text = App.ConfigText("Length of visit:");
      tbReportType.Text = App.ConfigText("Report per:");
      tbErrorMessage.Text = App.ConfigText("Error in creating report. The cause is probably an error in the report settings.");

      tbSelectKiosk.Text = App.ConfigText("Select kiosk:");
  }

  /// <summary>
  /// False while InitializeControls sets default values. During that time, selection changes only
  /// hide results and do not run UpdateControls.
  /// </summary>
  bool initControlsStarted = false;

  /// <summary>
  /// Load Values for comboboxes
  /// </summary>
  public void InitializeControls()
  {
      // Cleared first, so setting SelectedIndex below does not reach UpdateControls through
      // cbDateInterval_SelectionChanged.
      initControlsStarted = false;

      tbSeparator.Visibility = Visibility.Collapsed;

      dtFrom.Visibility = Visibility.Collapsed;
      // Both dates start at now. They are passed to every fetch, even when the interval keeps them
      // hidden.
      dtFrom.Value = DateTime.Now;
      
      dtTo.Visibility = Visibility.Collapsed;
      dtTo.Value = DateTime.Now;

      // Index 0 is the first item DateIntervalComboBox adds, which is Allways.
      cbDateInterval.SelectedIndex = 0;
      try
      {
      }
      catch (Exception e)
      {
          System.Windows.MessageBox.Show(e.Message);
      }

      // From here on, interval changes also update which date pickers are visible.
      initControlsStarted = true;
  }

  /// <summary>
  /// Handles the preview button. It clears old results, shows the busy indicator and fetches the
  /// DataSet for the current mode and settings. It then fills the grid that matches the report type
  /// and hides the indicator again.
  /// </summary>
  private void btnReview_Click(object sender, RoutedEventArgs e) 
  {
      HideControls();
      //Turn on window wait.
      busy_indicator.IsBusy = true;
      // Pumps events so the busy indicator is drawn before the fetch blocks this handler.
      App.DoEvents();

      // Defaults apply when a combo box has no selection: all dates and a total-only report.
      DateInterval intervalType = DateInterval.Allways;
      if (cbDateInterval.SelectedValue != null) intervalType = (DateInterval)cbDateInterval.SelectedEnumValue;

      ClickCounterReportType reportType = ClickCounterReportType.Total;
      if (cbReportType.SelectedValue != null) reportType = (ClickCounterReportType)cbReportType.SelectedEnumValue;
      
      int resultCount = 0;
      DataSet dataSet = null;

      switch (App.ConfigMode)
      {
        case ConfigMode.Lan:
          // .Value.Value reads each picker's nullable DateTime, which InitializeControls sets to
          // now.
          dataSet = GetClickCountersDataSetLan(intervalType, dtFrom.Value.Value, dtTo.Value.Value,
            reportType, out resultCount);
          break;
        case ConfigMode.Web:
          dataSet = GetClickCountersDataSetWeb(intervalType, dtFrom.Value.Value, dtTo.Value.Value,
            reportType, out resultCount);
          break;
        // Local mode reads the counters directly through ClickCounterSettings.
        default:
          dataSet = ClickCounterSettings.GetClickCountersDataSet(intervalType, dtFrom.Value.Value, dtTo.Value.Value,
            reportType, out resultCount);
          break;
      }

      // The total label is shown for every report type. For Total it is the whole result, because
      // no grid follows.
      tbTotalLabel.Text = String.Format(App.ConfigText("Total clicks:  {0}"), resultCount);
      tbTotalLabel.Visibility = Visibility.Visible;

      // The LAN and web fetches also return a count of 0 when cancelled or failed, so no grid is
      // shown in those cases either.
      if (resultCount == 0)
      {
        tbTotalLabel.Text += @"
No clicks!";
        busy_indicator.IsBusy = false;
        App.DoEvents();
        return;
      }
       
      // Days, Months and WeekDays all work the same way. Each reads the count from column 1 of the
      // first table, tracks the largest value and binds the table's view directly.
      if (reportType == ClickCounterReportType.Days)
      {
          try
          {
              // Example: counts of 3, 7 and 5 leave max at 7, which is stored in the grid's Tag.
              int max = 0;
              foreach (DataRow row in dataSet.Tables[0].Rows)
              {
                  int counter = Convert.ToInt32(row[1]);
                  if (counter > max) max = counter;
              }
              dgDays.Tag = max;
              dgDays.ItemsSource = dataSet.Tables[0].DefaultView;
              dgDays.Visibility = Visibility.Visible;
          }
          catch (Exception ee)
          {
              // Any failure here, such as a missing table or a cell that will not convert,
              // replaces the total with the error message.
              App.ReportException(ee);
              tbTotalLabel.Visibility = Visibility.Collapsed;
              tbErrorMessage.Visibility = Visibility.Visible;
          }
      }
      else if (reportType == ClickCounterReportType.Hours)
      {
          try
          {
              // Hours data comes as columns named 00 to 23. Each row is unfolded into 24
              // Hour/Counter items, so two rows would list every hour twice.
              List<HourClickCounter> list = new List<HourClickCounter>();

              foreach (DataRow row in dataSet.Tables[0].Rows)
              {
                  list.Add(new HourClickCounter { Hour = 0, Counter = Convert.ToInt32(row["00"]) });
                  list.Add(new HourClickCounter { Hour = 1, Counter = Convert.ToInt32(row["01"]) });
                  list.Add(new HourClickCounter { Hour = 2, Counter = Convert.ToInt32(row["02"]) });
                  list.Add(new HourClickCounter { Hour = 3, Counter = Convert.ToInt32(row["03"]) });
                  list.Add(new HourClickCounter { Hour = 4, Counter = Convert.ToInt32(row["04"]) });
                  list.Add(new HourClickCounter { Hour = 5, Counter = Convert.ToInt32(row["05"]) });
                  list.Add(new HourClickCounter { Hour = 6, Counter = Convert.ToInt32(row["06"]) });
                  list.Add(new HourClickCounter { Hour = 7, Counter = Convert.ToInt32(row["07"]) });
                  list.Add(new HourClickCounter { Hour = 8, Counter = Convert.ToInt32(row["08"]) });
                  list.Add(new HourClickCounter { Hour = 9, Counter = Convert.ToInt32(row["09"]) });
                  list.Add(new HourClickCounter { Hour = 10, Counter = Convert.ToInt32(row["10"]) });
                  list.Add(new HourClickCounter { Hour = 11, Counter = Convert.ToInt32(row["11"]) });
                  list.Add(new HourClickCounter { Hour = 12, Counter = Convert.ToInt32(row["12"]) });
                  list.Add(new HourClickCounter { Hour = 13, Counter = Convert.ToInt32(row["13"]) });
                  list.Add(new HourClickCounter { Hour = 14, Counter = Convert.ToInt32(row["14"]) });
                  list.Add(new HourClickCounter { Hour = 15, Counter = Convert.ToInt32(row["15"]) });
                  list.Add(new HourClickCounter { Hour = 16, Counter = Convert.ToInt32(row["16"]) });
                  list.Add(new HourClickCounter { Hour = 17, Counter = Convert.ToInt32(row["17"]) });
                  list.Add(new HourClickCounter { Hour = 18, Counter = Convert.ToInt32(row["18"]) });
                  list.Add(new HourClickCounter { Hour = 19, Counter = Convert.ToInt32(row["19"]) });
                  list.Add(new HourClickCounter { Hour = 20, Counter = Convert.ToInt32(row["20"]) });
                  list.Add(new HourClickCounter { Hour = 21, Counter = Convert.ToInt32(row["21"]) });
                  list.Add(new HourClickCounter { Hour = 22, Counter = Convert.ToInt32(row["22"]) });
                  list.Add(new HourClickCounter { Hour = 23, Counter = Convert.ToInt32(row["23"]) });
              }
              // Same maximum as the other reports, but taken over the unfolded items.
              int max = 0;
              foreach (HourClickCounter element in list)
              {
                int counter = element.Counter;
                if (counter > max) max = counter;
              }
              dgHours.Tag = max;
              // This grid binds to the list rather than the table, because it needs one row per
              // hour.
              dgHours.ItemsSource = list;
              dgHours.Visibility = Visibility.Visible;
          }
          catch (Exception ee)
          {
              App.ReportException(ee);
              tbTotalLabel.Visibility = Visibility.Collapsed;
              tbErrorMessage.Visibility = Visibility.Visible;
          }
      }
      else if (reportType == ClickCounterReportType.Months)
      {
          try
          {
              int max = 0;
              foreach (DataRow row in dataSet.Tables[0].Rows)
              {
                  int counter = Convert.ToInt32(row[1]);
                  if (counter > max) max = counter;
              }
              dgMonths.Tag = max;
              dgMonths.ItemsSource = dataSet.Tables[0].DefaultView;
              dgMonths.Visibility = Visibility.Visible;
          }
          catch (Exception ee)
          {
              App.ReportException(ee);
              tbTotalLabel.Visibility = Visibility.Collapsed;
              tbErrorMessage.Visibility = Visibility.Visible;
          }
      }
      else if (reportType == ClickCounterReportType.WeekDays)
      {
          try
          {
              int max = 0;
              foreach (DataRow row in dataSet.Tables[0].Rows)
              {
                  int counter = Convert.ToInt32(row[1]);
                  if (counter > max) max = counter;
              }
              dgWeekDays.Tag = max;
              dgWeekDays.ItemsSource = dataSet.Tables[0].DefaultView;
              dgWeekDays.Visibility = Visibility.Visible;
          }
          catch (Exception ee)
          {
              App.ReportException(ee);
              tbTotalLabel.Visibility = Visibility.Collapsed;
              tbErrorMessage.Visibility = Visibility.Visible;
          }
      }
      // Every report type reaches this point, including Total and the error paths, so the
      // indicator closes here unless the zero-count return came first.
      busy_indicator.IsBusy = false;
      App.DoEvents();
  }

  /// <summary>
  /// Any date change hides the results.
  /// </summary>
  private void dtFrom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
  {
    HideControls();
  }

  private void dtTo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
  {
    HideControls();
  }

  /// <summary>
  /// Date picker visibility is updated only after InitializeControls has finished.
  /// </summary>
  private void cbDateInterval_SelectionChanged(object sender, SelectionChangedEventArgs e) 
  {
    HideControls();
    if (initControlsStarted)
    {
      UpdateControls();
    }
  }

  /// <summary>
  /// A new report type also invalidates the grid on show.
  /// </summary>
  private void cbReportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
  {
    HideControls();
  }
  

  /// <summary>
  /// Run in first time Window is shown.
  /// </summary>
  private void BaseWindow_OnFirstTimeShow(object sender, RoutedEventArgs e)
  {
    // Texts and default values are set before the kiosk lists are filled. UpdateControls runs
    // last, once the mode's kiosk box has its items.
    InitializeStrings();
    InitializeControls();
    //Reisze Window
    this.ScaleAndCenterOverOwner(0.9, 0.9);

    // Local mode hides kiosk selection. LAN mode loads enabled kiosks from the kiosk file if that
    // file exists. Web mode fills its list through WebConfigMethods.
    if (App.ConfigMode == ConfigMode.Local)
    {
      tbSelectKiosk.Visibility = Visibility.Collapsed;
      cbLanKiosks.Visibility = Visibility.Collapsed;
      cbWebKiosks.Visibility = Visibility.Collapsed;
      
    }
    else if (App.ConfigMode == ConfigMode.Lan)
    {
      tbSelectKiosk.Visibility = Visibility.Visible;
      cbLanKiosks.Visibility = Visibility.Visible;
      cbWebKiosks.Visibility = Visibility.Collapsed;

      if (File.Exists(App.LanKiosksFilePath))
      {
        LanKioskCollection kioskList = Json.Deserialize<LanKioskCollection>(App.LanKiosksFilePath);

        // Disabled kiosks are left out. The query runs when the combo box enumerates it.
        var availableKiosks = from k in kioskList
                              where k.Enabled == true
                              select k;

        cbLanKiosks.ItemsSource = availableKiosks;
      }
    }

    if (App.ConfigMode == ConfigMode.Web)
    {
      tbSelectKiosk.Visibility = Visibility.Visible;
      cbLanKiosks.Visibility = Visibility.Collapsed;
      cbWebKiosks.Visibility = Visibility.Visible;

      WebConfigMethods.ReadKioskList(busy_indicator, cbWebKiosks);
    }
    // Sets the preview button to match whether a kiosk is selected yet.
    UpdateControls();
  }
  /// <summary>
  /// Picking a LAN kiosk re-evaluates whether preview is enabled.
  /// </summary>
  private void CbLanKiosks_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
  {
    UpdateControls();
  }

  /// <summary>
  /// The same check runs for the web kiosk list.
  /// </summary>
  private void cbWebKiosks_SelectionChanged(object sender, SelectionChangedEventArgs e)
  {
    UpdateControls();
  }
  /// <summary>
  /// Set by the busy indicator's cancel button and read by both polling loops, which clear it
  /// before polling and again when they act on it.
  /// </summary>
  Boolean abortRequest = false;
  private void btnCancel_Click(object sender, RoutedEventArgs e)
  {
    abortRequest = true;
  }
  private void BusyIndicator_Loaded(object sender, RoutedEventArgs e)
  {
    // Localizes the cancel button and the wait text inside the busy indicator. Each is found by
    // name and skipped if it is absent.
    var busyButton = X.UI.FindChild<Button>(busy_indicator, "Cancel");
    if (busyButton != null) busyButton.Content = App.ConfigText("Cancel");//Breakoff
    var busyMessage = X.UI.FindChild<TextBlock>(busy_indicator, "tbBusyPleaseWait");
    if (busyMessage != null) busyMessage.Text = App.ConfigText("Working, please wait...");
    
  }
}


/// <summary>
/// Report types. Days, Months, WeekDays and Hours each have their own grid, while Total shows only
/// the label.
/// </summary>
public enum ClickCounterReportType {Total, Days, Months, WeekDays, Hours}

[LicenseProvider(typeof(Protection.LicenseProvider))]
[System.ComponentModel.Category("General")]
public class ClickCounterReportTypeComboBox: StandardComboBox
{
    /// <summary>
    /// Items appear in the order they are added, with Total first.
    /// </summary>
    protected override void OnAddItems()
    {
        Add(App.ConfigText("Total"), ClickCounterReportType.Total);
        Add(App.ConfigText("Days"), ClickCounterReportType.Days); 
        Add(App.ConfigText("Months"), ClickCounterReportType.Months); 
        Add(App.ConfigText("Weekdays"), ClickCounterReportType.WeekDays); 
        Add(App.ConfigText("Hours"), ClickCounterReportType.Hours);
    }
}

[LicenseProvider(typeof(Protection.LicenseProvider))]
[System.ComponentModel.Category("General")]
public class DateIntervalComboBox : StandardComboBox
    {
        protected override void OnAddItems()
        {
            // Allways comes first, so it is the item that InitializeControls selects by index 0.
            Add(App.ConfigText("Always"), DateInterval.Allways);
            Add(App.ConfigText("Today"), DateInterval.Today);
            Add(App.ConfigText("Day"), DateInterval.Day);
            Add(App.ConfigText("Days"), DateInterval.Days);
        }
    }

}
