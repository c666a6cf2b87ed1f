using System.ComponentModel;
using System.Windows;

namespace LorroTra
{
   /// <summary>
   /// dati per evento ChangedDocTypeEvent
   /// </summary>
   [LicenseProvider(typeof(Protection.LicenseProvider))]
   public class ChangedDocTypeEventEventArgs: RoutedEventArgs
   {
      /// <summary>
      /// Holds the extension as the sender passes it, which may be empty.
      /// </summary>
      private string fileExtension;
      /// <summary>
      /// Estensione del documento modificato
      /// </summary>       
      public string FileExtension 
      {
         get { return fileExtension; }
         set { fileExtension = value; }
      }

      /// <summary>
      /// costruttore statico
      /// </summary>
      static ChangedDocTypeEventEventArgs()
      {
         // Licence check made once for the type, before the first event args object is created.
         LicenseManager.Validate(typeof(ChangedDocTypeEventEventArgs));
      }

      /// <summary>
      /// costruttore
      /// </summary>
      /// <param name="fileExtension">Estensione del documento modificato</param>
      public ChangedDocTypeEventEventArgs(string fileExtension)
      {
         // The empty default is overwritten straight away, so the property keeps whatever was
         // passed, null included.
         this.fileExtension = "";
         this.fileExtension = fileExtension;
      }
   }
}
