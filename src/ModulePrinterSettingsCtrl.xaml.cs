using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LorroTra
{
   ///<summary> 
   //  Proprietà stampante modulo
   //</summary> 
   
   [LicenseProvider(typeof(Protection.LicenseProvider))]
   public partial class ModulePrinterSettingsCtrl: System.Windows.Controls.UserControl
   {
      ///<summary> 
      /// costruttore statico
      ///</summary> 
      static ModulePrinterSettingsCtrl()
      {
         // Runs once per type, before any instance is built, so a licence check that fails here
         // stops every instance of this control from being created.
         LicenseManager.Validate(typeof(ModulePrinterSettingsCtrl));
      }

      ///<summary> 
      /// costruttore
      ///</summary> 
      public ModulePrinterSettingsCtrl()
      {
         InitializeComponent();

         // Needs the named elements that InitializeComponent creates, so it must stay after that
         // call.
         InitializeStrings();
      }

      ///<summary> 
      /// inizializza li dati in base a ModuleDefinition passata come parametro
      ///</summary> 
      ///<param name="moduleDefinition">Dati di definizione modulo per inizializzare le variabili di stato e di menu</param> 
      public void InitializeControl(ModuleDefinition moduleDefinition)
      {
         // With no definition, the controls keep whatever they already show.
         if (moduleDefinition == null) return;

         // Every value is read from moduleDefinition.Printer, so a definition whose Printer is
         // null fails on the first read.
         this.chbEnabled.IsChecked = moduleDefinition.Printer.Enabled;
         // SelectedValue is matched against the items in cbPrinters; if no item matches, nothing
         // ends up selected.
         this.cbPrinters.SelectedValue = moduleDefinition.Printer.Printer;
         this.cbTextPrintingFonts.Value = moduleDefinition.Printer.TextPrintingFontName;
         // The stored size is widened to double because DoubleUpDown works in double.
         this.numTextPrintingFontSize.Value = (double)moduleDefinition.Printer.TextPrintingFontSize; 
         this.chbAutorotate.IsChecked = moduleDefinition.Printer.Autorotate;
         this.chbFitToPage.IsChecked = moduleDefinition.Printer.FitToPage;
      }

      ///<summary> 
      /// aggiorna ModuleDefinition in base allo stato dei controlli
      ///</summary> 
      ///<param name="moduleDefinition">Dati di definizione modulo da aggiornare</param> 
      public void UpdateDefinition(ModuleDefinition moduleDefinition)
      {
         // With no definition, nothing is written back.
         if (moduleDefinition == null) return;

         // IsChecked is nullable; .Value throws if a check box was left in the indeterminate
         // state.
         moduleDefinition.Printer.Enabled = this.chbEnabled.IsChecked.Value;
         // Stores null when no printer is selected.
         moduleDefinition.Printer.Printer = (string)this.cbPrinters.SelectedValue;
         moduleDefinition.Printer.TextPrintingFontName = this.cbTextPrintingFonts.Value;
         // The size is narrowed back to float; when the up-down box is empty (null) the stored
         // size is kept.
         if (this.numTextPrintingFontSize.Value.HasValue)
            moduleDefinition.Printer.TextPrintingFontSize = (float)this.numTextPrintingFontSize.Value.Value;
         moduleDefinition.Printer.Autorotate = this.chbAutorotate.IsChecked.Value; 
         moduleDefinition.Printer.FitToPage = this.chbFitToPage.IsChecked.Value; 
      }

      ///<summary> 
      /// inizializza le stringhe dei controlli recuperando il testo corretto per la lingua in uso 
      ///</summary> 
      public void InitializeStrings()
      {
         // The labels are looked up by key in the current language, so calling this again after a
         // language change relabels the panel.
         tbTitle.Text = App.ConfigText("g_printer"); 
         tbPrinter.Text = App.ConfigText("p_printer"); 
         chbEnabled.Content = App.ConfigText("p_printer_enabled"); 
         tbTextPrintingHeader.Text = App.ConfigText("p_printer_text");  
         tbTextPrintingFontName.Text = App.ConfigText("p_printer_text_font_name");
         tbTextPrintingFontSize.Text = App.ConfigText("p_printer_text_font_size");
         chbAutorotate.Content = App.ConfigText("p_printer_autorotate");  
         chbFitToPage.Content = App.ConfigText("p_printer_fit_to_page");
      }

      ///<summary> 
      /// aggiorna il controllo in base al parametro che definisce il tipo di file utilizzato per stampare
      ///</summary> 
      ///<param name="fileExtension">Estensione usata per stampare</param> 
      public void UpdateControl(string fileExtension)
      {
         // A null or blank extension hides every option that depends on file type, leaving only
         // on/off and the printer choice.
         if (string.IsNullOrWhiteSpace(fileExtension))
         {
            tbTextPrintingHeader.Visibility = System.Windows.Visibility.Collapsed;
            gridTextPrinting.Visibility = System.Windows.Visibility.Collapsed;
            chbAutorotate.Visibility = System.Windows.Visibility.Collapsed;
            chbFitToPage.Visibility = System.Windows.Visibility.Collapsed;
         }
         else
         {
            // The extension is trimmed and lower-cased so that ".TXT " compares equal to ".txt";
            // the leading dot is part of the comparison.
            string lFileExtension = fileExtension.Trim().ToLower();

            // Font name and size only apply to text files, so they show only for ".txt".
            tbTextPrintingHeader.Visibility = lFileExtension == ".txt" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            gridTextPrinting.Visibility = lFileExtension == ".txt" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            // ".jpg", ".jpeg" and ".png" are accepted directly; any other extension is left to
            // Imaging.IsImageFileExtension.
            bool lImageFile = (lFileExtension == ".jpg" || lFileExtension == ".jpeg" || lFileExtension == ".png") ? true : LorroTra.X.Imaging.IsImageFileExtension(lFileExtension) ;
            // Rotate and fit are image-only options, shown and hidden together.
            chbAutorotate.Visibility = lImageFile ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            chbFitToPage.Visibility = lImageFile ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
         }
      }
   }
}
