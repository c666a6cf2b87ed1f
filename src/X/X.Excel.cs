using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SQLite;


namespace LorroTra.X
{
   /// <summary>
   /// Provides tools that help working with Excel files
   /// </summary>
   public static class Excel
   {
      #region Public methods
      /// <summary>
      /// Returns Excel file pages (excerpt from Mircosoft help example "GetOleDbSchemaTable Method")
      /// </summary>
      public static string[] GetExcelSheetNames(string excelFile)
      {
         OleDbConnection objConn = null;
         System.Data.DataTable dt = null;

         try
         {
            // Connection String. 
            string connectionString = $"{KioskLocalized.LanMethods_ExcelProvider}{excelFile}{KioskLocalized.LanMethods_ExcelProviderSuffix}";

            // Create connection object by using the preceding connection string.
            objConn = new OleDbConnection(connectionString);

            // Open connection with the database.
            objConn.Open();

            // Get the data table containg the schema.
            dt = objConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

            // A null schema table gives null, the same result as a failure.
            if (dt == null)
            {
               return null;
            }

            // Add the sheet name to the string array.
            string[] excelSheets = new string[dt.Rows.Count];
            int i = 0;
            foreach (DataRow row in dt.Rows)
            {
               // The column holding the sheet name is also taken from localized resources.
               excelSheets[i] = row[KioskLocalized.ExcelTableNamesColumn].ToString();
               i++;
            }

            return excelSheets;
         }
         catch
         {
            // Any failure, such as a missing file or provider, returns null instead of throwing.
            return null;
         }
         finally
         {
            // Clean up.
            if (objConn != null)
            {
               // Runs after either return, so the connection is closed on success and on failure
               // alike.
               objConn.Close();
               objConn.Dispose();
            }
            if (dt != null)
            {
               dt.Dispose();
            }
         }
      }

      #endregion
   }
}
