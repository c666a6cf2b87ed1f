using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LorroTra 
{
   /// <summary>
   /// Message Bar control
   /// </summary>
   [LicenseProvider(typeof(Protection.LicenseProvider))]
   [TemplatePart(Name = "PART_Border", Type = typeof(Border))]
   [TemplatePart(Name = "PART_Icon", Type = typeof(Image))]
   [TemplatePart(Name = "PART_Message", Type = typeof(TextBlock))]
   [TemplatePart(Name = "PART_Title", Type = typeof(TextBlock))]
   [TemplatePart(Name = "PART_CloseButton", Type = typeof(Button))]
   public class MessageBarCtrl : Control  
   {
      private Border border;
      private TextBlock title;
      private TextBlock message;
      /// <summary>
      /// Created in the constructor, so UpdateTimer and StartTimer can use it before any template
      /// is applied.
      /// </summary>
      private Timer timer;
      private Button button;
      private Image icon;
      public static readonly RoutedEvent OnHideEventEvent;

      public static readonly DependencyProperty TimeoutProperty;

      public static readonly DependencyProperty IconSourceProperty;
      public event RoutedEventHandler OnHideEvent
      {
         add { this.AddHandler(OnHideEventEvent, value); }
         remove { this.RemoveHandler(OnHideEventEvent, value); }
      }
          
      public double Timeout
      {
         get { return (double)GetValue(TimeoutProperty); }
         set { SetValue(TimeoutProperty, value); }
      }

      /// <summary>
      /// Gets/sets the image source for the icon in the bar
      /// </summary>
      public ImageSource IconSource
      {
         get { return (ImageSource)GetValue(IconSourceProperty); }
         set { SetValue(IconSourceProperty, value); }
      }

      /// <summary>
      /// control constructor
      /// </summary>
      static MessageBarCtrl()
      {
         // Licence check made before the event and properties are registered.
         LicenseManager.Validate(typeof(MessageBarCtrl));

         OnHideEventEvent = EventManager.RegisterRoutedEvent("OnHideEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MessageBarCtrl));         
         // Timeout defaults to 0. Each change, including ones set before the template, goes
         // through OnTimeoutChanged into the timer's Interval.
         TimeoutProperty = DependencyProperty.Register("Timeout", typeof(double), typeof(MessageBarCtrl), new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.AffectsArrange, OnTimeoutChanged));
         IconSourceProperty = DependencyProperty.Register("IconSource", typeof(ImageSource), typeof(MessageBarCtrl), new UIPropertyMetadata(null));
         // Makes WPF look up the default style keyed by this type, which must supply the PART_
         // elements.
         DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageBarCtrl), new FrameworkPropertyMetadata(typeof(MessageBarCtrl)));
      }

      ///<summary> 
      /// metodo invocato all'apllicazione del template dello stile: inizializzo tutti i control box
      ///</summary> 
      public override void OnApplyTemplate()
      {
         base.OnApplyTemplate();

         // The bar does not take keyboard focus.
         this.Focusable = false;

         //Initialisation du Template
         border = this.GetTemplateChild("PART_Border") as Border;
         // Each part is optional: a missing or wrongly typed part becomes null, and the code that
         // uses it skips it.
         title = this.GetTemplateChild("PART_Title") as TextBlock;
         message = this.GetTemplateChild("PART_Message") as TextBlock;
         button = this.GetTemplateChild("PART_CloseButton") as Button;
         icon = this.GetTemplateChild("PART_Icon") as Image;

         // The icon is copied once, here; changing IconSource later does not update an icon
         // already shown.
         if (icon != null) icon.Source = IconSource;

         if (button != null)
         {
            // Runs on every template application, so applying the template again adds a second
            // Click handler to a reused button.
            button.Click += OnCloseClick;
         }

         if (timer != null)
         {
            // Only the Tick subscription is repeated when the template is applied again.
            timer.Enabled = true;
            timer.Tick += OnTimerTick;
         }
         // The bar starts hidden and appears only through ShowMessage.
         Visibility = Visibility.Collapsed;
         // Brings the interval up to date with the current Timeout.
         UpdateTimer();
      }

       /// <summary> 
       /// evento al click del pulsante chiudi
       /// </summary> 
       /// <param name="a">oggetto che a lanciato l'evento</param >
       /// <param name="e" >argomenti dell'evento</param>
      private void OnCloseClick(object a, RoutedEventArgs e)
      {
         Hide();  
      }

       /// <summary> 
      /// evento al termine del timeout del controllo
      /// </summary> 
      /// <param name="a">oggetto che a lanciato l'evento</param >
      /// <param name="e" >argomenti dell'evento</param>
      private void OnTimerTick(object a, EventArgs e)
      {
         Hide();
      }

      /// <summary> 
      /// metodo per mostrare il messaggio indicando il titolo e il testo
      /// </summary> 
      /// <param name="title">messaggio da visualizzare come 'titolo'</param >
      /// <param name="message">messaggio principale da visualizzare</param>
      public void ShowMessage(string title, string message)
      {
         // Title and message are dropped silently if the template has no matching part, but the
         // bar is still shown and timed.
         if (this.title != null)
            this.title.Text = title;

         if (this.message != null)
            this.message.Text = message;

         Visibility = Visibility.Visible;
         // Each call restarts the countdown, so a new message gets the full Timeout.
         StartTimer();
      }

      /// <summary> 
      /// metodo per nascondere il contenuto del messaggio
      /// </summary> 
      public void Hide()
      {
         // OnHideEvent is raised before the bar is collapsed and the timer stopped, whether the
         // bar was closed by the button or by the timer.
         OnClose();
         Visibility = Visibility.Collapsed;
         StopTimer();
      }

      /// <summary> 
      /// evento da lanciare al termine della chiusura della barra
      /// </summary> 
      private void OnClose()
      {
         // The bar itself is the source, and the event bubbles to its parents.
         RoutedEventArgs e = new RoutedEventArgs(OnHideEventEvent, this);
         this.RaiseEvent(e);
      }

      /// <summary> 
      /// aggiornare Timer con il valore in secondi del timeout
      /// </summary> 
      private void UpdateTimer()
      {
         // Timeout is passed through unchanged; its unit depends on Timer.Interval.
         timer.Interval = Timeout;
      }

      /// <summary> 
      /// avviare il timer
      /// </summary> 
      private void StartTimer()
      {
         timer.Interval = Timeout;
         timer.Start();
      }

      /// <summary> 
      /// fermare il timer
      /// </summary> 
      private void StopTimer()
      {
         timer.Stop();
      }

      /// <summary> 
      /// gestione evento quando cambia il valore del timeout
      /// </summary> 
      /// <param name="o">dipendency object</param >
      /// <param name="e" >argomenti dell'evento</param>
      private static void OnTimeoutChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
      {
         ((MessageBarCtrl)o).UpdateTimer();
      }

      ///<summary> 
      /// costruttore
      ///</summary> 
      public MessageBarCtrl()
      {
         // The parts stay null until OnApplyTemplate; only the timer exists from the start.
         this.border = null;
         this.title = null;
         this.message = null;
         this.timer = new Timer();
         this.button = null;
         this.icon = null;
      }
   }
}
