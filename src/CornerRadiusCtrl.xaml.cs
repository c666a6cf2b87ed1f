/*
 * Lets the user edit a CornerRadius through four corner spinners and shows the result as text on a
 * button. The Value dependency property and the spinners mirror each other: setting Value pushes
 * its corners into the spinners, while spinner edits rebuild Value and raise the bubbling
 * CornerRadiusChanged event. The eventsEnabled flag is cleared around programmatic multi-spinner
 * writes, so those writes neither rebuild Value piecemeal nor raise the event.
 */
namespace LorroTra {
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;


/// <summary>
/// Kontrolka wyboru zaokrgleń narożników
/// </summary>
[LicenseProvider(typeof(Protection.LicenseProvider))]
public partial class CornerRadiusCtrl : UserControl {
   /// <summary>
   /// <para>Zdarzenia wywoływane po zmianie wartości zaokrąglenia.</para>
   /// <para>Doprowadza do bąbelkowania informacji.</para>
   /// </summary>
   public event RoutedEventHandler CornerRadiusChanged {
      add    { this.AddHandler   (CornerRadiusChangedEvent, value); }
      remove { this.RemoveHandler(CornerRadiusChangedEvent, value); }
   }
   /// <summary>
   /// Wartość zaokrąglenia narożników
   /// </summary>
   public CornerRadius Value {
      get { return (CornerRadius)GetValue(ValueProperty); }
      set { SetValue(ValueProperty, value); }
   }

   /// <summary>
   /// False only while code writes several spinners in a row; the spinner change handlers skip
   /// their work while it is false.
   /// </summary>
   private bool eventsEnabled;

   
   public static readonly RoutedEvent   CornerRadiusChangedEvent;
   public static readonly DependencyProperty ValueProperty;

   
   /// <summary>
   /// License validation runs before the registrations, so a failed check throws from the type
   /// initializer before anything is registered.
   /// </summary>
   static CornerRadiusCtrl() {
      LicenseManager.Validate(typeof(CornerRadiusCtrl));
      
      CornerRadiusChangedEvent = EventManager.RegisterRoutedEvent("CornerRadiusChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CornerRadiusCtrl));
      
      // Defaults to a zero radius; every change, from code, binding or the spinners, goes through
      // OnValueChanged.
      ValueProperty = DependencyProperty.Register("Value", typeof(CornerRadius), typeof(CornerRadiusCtrl),
                                                  new FrameworkPropertyMetadata(new CornerRadius(0), FrameworkPropertyMetadataOptions.AffectsArrange,
                                                                                new PropertyChangedCallback(OnValueChanged)));
   }


   public CornerRadiusCtrl() {
      // Set before InitializeComponent, so any spinner change raised while the XAML loads already
      // reaches UpdateCornerRadius, whose null checks cover spinners not yet assigned.
      eventsEnabled = true;
      InitializeComponent();
      InitializeStrings();
   }
   
   
   private void handleCornerRadiusChanged() {
      RoutedEventArgs nevent = new RoutedEventArgs(CornerRadiusChangedEvent, this);
      this.RaiseEvent(nevent);
   }

   private static void OnValueChanged(DependencyObject owner, DependencyPropertyChangedEventArgs e) {
      CornerRadiusCtrl ctrl = (CornerRadiusCtrl)owner;
      
      ctrl.UpdateValue();
   }
   
   /// <summary>
   /// Copies Value into the spinners without raising CornerRadiusChanged, then redisplays. The int
   /// cast drops fractions: a TopLeft of 2.7 shows as 2, and UpdateCornerRadius then writes 2 back
   /// into Value.
   /// </summary>
   private void UpdateValue() {
      eventsEnabled = false;
      
      numTopLeft    .Value = (int)Value.TopLeft;
      numTopRight   .Value = (int)Value.TopRight;
      numBottomLeft .Value = (int)Value.BottomLeft;
      numBottomRight.Value = (int)Value.BottomRight;
      
      eventsEnabled = true;
      
      UpdateCornerRadius();
   }

   /// <summary>
   /// Aktualizacja wartości zaokrąglenia
   /// </summary>
   private void UpdateCornerRadius() {
      try {
         // Value.Value throws when a spinner holds no number; the catch below reports that instead
         // of letting it escape.
         if (numTopLeft!=null && numTopRight!=null && numBottomRight!=null && numBottomLeft!=null)
            Value = new CornerRadius(numTopLeft    .Value.Value,
                                     numTopRight   .Value.Value,
                                     numBottomRight.Value.Value,
                                     numBottomLeft .Value.Value);
         // Corners are listed clockwise from top left, the order the CornerRadius constructor
         // takes, e.g. 5, 5, 0, 0 for rounded top corners only.
         button.Content = String.Format("{0}, {1}, {2}, {3}", Value.TopLeft, Value.TopRight, Value.BottomRight, Value.BottomLeft);
      } catch (Exception e) {
         App.ReportException(e);
      }
   }

   
   public void InitializeStrings() {
      tbTopLeft    .Text = App.ConfigText("TopLeft");
      tbTopRight   .Text = App.ConfigText("TopRight");
      tbBottomLeft .Text = App.ConfigText("BottomLeft");
      tbBottomRight.Text = App.ConfigText("BottomRight");
      llcClear     .Text = App.ConfigText("Clear");
   }
   
   
   /// <summary>
   /// Zeroes the spinners with events off; Value and the button text are not touched here.
   /// </summary>
   protected override void OnInitialized(System.EventArgs e) {
      base.OnInitialized(e);
      
      eventsEnabled = false;
      
      numTopLeft    .Value = 0;
      numTopRight   .Value = 0;
      numBottomLeft .Value = 0;
      numBottomRight.Value = 0;
      
      eventsEnabled = true;
   }
   
   
   private void eventNumCornerChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
      if (eventsEnabled) {
         UpdateCornerRadius();
         handleCornerRadiusChanged();
      }
   }

   /// <summary>
   /// Resets all four corners with events off, then rebuilds Value and raises CornerRadiusChanged
   /// once instead of once per spinner.
   /// </summary>
   private void hlClear_RequestNavigate(object sender, RoutedEventArgs e) {
      eventsEnabled = false;
      
      numBottomLeft .Value = 0;
      numBottomRight.Value = 0;
      numTopLeft    .Value = 0;
      numTopRight   .Value = 0;
      
      eventsEnabled = true;
      
      UpdateCornerRadius();
      handleCornerRadiusChanged();
   }

   /// <summary>
   /// Holding Ctrl copies the top-left value to the other three corners, e.g. 8 on every corner.
   /// eventsEnabled stays true during the copy, so any change handlers on those spinners run as
   /// usual.
   /// </summary>
   private void eventNumTopLeftChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
      if (LorroTra.X.Keyboard.IsCtrlKeyDown) {
         numBottomLeft .Value = numTopLeft.Value;
         numBottomRight.Value = numTopLeft.Value;
         numTopRight   .Value = numTopLeft.Value;
      }

      if (eventsEnabled) {
         UpdateCornerRadius();
         handleCornerRadiusChanged();
      }
   }
}
}
