namespace LorroTra
{
    /// <summary>
    /// Fixed texts of the kiosk side: the LAN updates folder, the record of a LAN message and the
    /// Excel connection.
    /// </summary>
    public static class KioskLocalized
    {
        /// <summary>
        /// The extension of the temporary file a zip is written to before it takes its name; the
        /// LAN watcher leaves such files alone.
        /// </summary>
        public const string Kiosk_LanUpdateFileExtension = ".tmp";

        /// <summary>
        /// Records a LAN message and its result; the texts and the date are bound as parameters.
        /// </summary>
        public const string LanConfigClientSQLExecuteReaderText =
            "INSERT INTO [messages] (Date, MessageID, Command, AfterExecutionAction, IntParam, BoolParam, StringParam, Result, AppToken) values(@Date, @MessageID, {2}, {3}, {4}, {5}, @StringParam, {7}, @AppToken)";

        public const string LanMethods_ExcelProvider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
        public const string LanMethods_ExcelProviderSuffix = ";Extended Properties=Excel 8.0;";
        public const string ExcelTableNamesColumn = "TABLE_NAME";
    }
}
