using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using LorroTra;

namespace LorroTra
{
   /// <summary>
   /// gestione evento ChangedDocTypeEvent
   /// </summary>
   public delegate void ChangedDocTypeEventEventHandler(object sender, ChangedDocTypeEventEventArgs e);

   /// <summary>
   /// dati di definizione del modulo DocViewer
   /// </summary>
   [LicenseProvider(typeof(Protection.LicenseProvider))]
   public partial class DocViewerModuleDefinitionCtrl: System.Windows.Controls.UserControl
   {
      /// <summary>
      /// evento all'aggiornamento del path del documento
      /// </summary>
      public static RoutedEvent ChangedDocTypeEventEvent;

      /// <summary>
      /// costruttore statico
      /// </summary>
      static DocViewerModuleDefinitionCtrl()
      {
         // Runs once for the type, before the routed event below is registered.
         LicenseManager.Validate(typeof(DocViewerModuleDefinitionCtrl));

         // Registered once per type, because WPF allows only one registration per name and owner.
         // Bubble routing lets a parent panel handle the event from this control.
         ChangedDocTypeEventEvent = EventManager.RegisterRoutedEvent("ChangedDocTypeEvent", RoutingStrategy.Bubble, typeof(ChangedDocTypeEventEventHandler), typeof(DocViewerModuleDefinitionCtrl));
      }

      /// <summary>
      /// aggiunge e rimuove un gestore per l'evento ChangedDocTypeEvent
      /// </summary>
      public event ChangedDocTypeEventEventHandler ChangedDocTypeEvent
      {
         // The CLR event wraps the routed event, so handlers added here also see the event if it
         // bubbles up from a child element.
         add { AddHandler(DocViewerModuleDefinitionCtrl.ChangedDocTypeEventEvent, value); }
         remove { RemoveHandler(DocViewerModuleDefinitionCtrl.ChangedDocTypeEventEvent, value); }
      }

      /// <summary>
      /// espone il path del documento presente nel controllo
      /// </summary>
      public string DocumentText
      {
         get
         {
            // Reads the text straight from the editor, so it reflects edits that UpdateDefinition
            // has not yet copied into a definition.
            return btxtDocument.GetText();
         }
      }

      ///<summary> 
      /// costruttore
      ///</summary> 
      public DocViewerModuleDefinitionCtrl()
      {
         InitializeComponent();

         InitializeStrings();
      }

      /// <summary>
      /// inizializza local variables di controlli usando moduleDefinition passato come parametro
      /// </summary>
      /// <param name="moduleDefinition">Dati di definizione modulo per inizializzare le variabili di stato e di menu</param> 
      public void InitializeControl(ModuleDefinition moduleDefinition)
      {
         // With no definition, the editors keep their current contents.
         if (moduleDefinition == null) return;

         // The controls get a JSON clone, so edits stay off the definition until UpdateDefinition
         // copies them back.
         btxtDocument.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(moduleDefinition.DocViewer.FilePath);
         btxtTitle.TextDictionary = LorroTra.X.Json.Clone<TextDictionary>(moduleDefinition.DocViewer.Title);
         // The initial size is set by its enum value, not by its position in the list.
         cbInitSize.SelectedEnumValue = moduleDefinition.DocViewer.InitSize;
      }

      /// <summary>
      /// aggiorna ModuleDefinition in base allo stato dei controlli
      /// </summary>
      /// <param name="moduleDefinition">Dati di definizione modulo da aggiornare</param> 
      public void UpdateDefinition(ModuleDefinition moduleDefinition)
      {
         // With no definition, nothing is written back.
         if (moduleDefinition == null) return;

         // Cloned again on the way back, so the definition and the editors never share one
         // dictionary.
         moduleDefinition.DocViewer.FilePath = LorroTra.X.Json.Clone<TextDictionary>(btxtDocument.TextDictionary);
         moduleDefinition.DocViewer.Title = LorroTra.X.Json.Clone<TextDictionary>(btxtTitle.TextDictionary);
         moduleDefinition.DocViewer.InitSize = cbInitSize.SelectedEnumValue;
      }

      /// <summary>
      /// inizializza le stringhe dei controlli recuperando il testo corretto per la lingua in uso 
      /// </summary>
      public void InitializeStrings()
      {
         tbTitle.Text = App.ConfigText("g_doc");          
         tbDocTitle.Text = App.ConfigText("p_docviewer_title");
         tbDocument.Text = App.ConfigText("p_docviewer_file");
         tbInitSize.Text = App.ConfigText("p_docviewer_init_size");
      }

      /// <summary>
      /// Scatena l'evento ChangedDocTypeEvent
      /// </summary>
      /// <param name="fileExtension">estensione del documento</param>
      private void RaiseChangedDocTypeEvent(string fileExtension)
      {
         // The extension is handed on as passed; for "report.pdf" the caller passes "pdf", with no
         // dot.
         ChangedDocTypeEventEventArgs lArgs = new ChangedDocTypeEventEventArgs(fileExtension);
         // RaiseEvent needs RoutedEvent to be set, or it throws.
         lArgs.RoutedEvent = DocViewerModuleDefinitionCtrl.ChangedDocTypeEventEvent;         
         this.RaiseEvent(lArgs);
      }

      /// <summary>
      /// gestione evento all'aggiornamento del campo 'File name'
      /// </summary>
      /// <param name="sender">oggetto che ha lanciato evento</param>
      /// <param name="e">parametri dell'evento</param>
      private void btxtDocument_ModifyDataEvent(object sender, RoutedEventArgs e)
      {
         // Runs after each change to the document field.
         string lDocPath = btxtDocument.GetText();
         // Stays empty when the path is blank or cannot be parsed, so listeners still get the
         // event with "".
         string lFileExtension = "";

         if (!string.IsNullOrWhiteSpace(lDocPath))
         {
            // GetExtension throws on some invalid paths; the error is reported and the extension
            // falls back to "". Replace drops every dot, so "a.b.pdf" yields "pdf".
            try { lFileExtension = System.IO.Path.GetExtension(lDocPath).Replace(".", ""); }
            catch (Exception exc) { App.ReportException(exc); lFileExtension = ""; }
         }

         // Raised even when the extension is empty, so listeners can clear options that depend on
         // file type.
         RaiseChangedDocTypeEvent(lFileExtension);
      }

      /// <summary>
      /// Wired up in the XAML, so removing it means removing the handler attribute there too.
      /// </summary>
      private void cbInitSize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
      {
      }
   }
}
