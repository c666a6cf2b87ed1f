namespace LorroTra
{
	/// <summary>
	/// Text keys of the web browser report (App.ConfigText looks each up by its own name).
	/// </summary>
	public static class ConfigName
	{
		public const string CR20_Title = "CR20_Title";
		public const string GLOBAL_NAME_01 = "GLOBAL_NAME_01";
		public const string GLOBAL_NAME_02 = "GLOBAL_NAME_02";
		public const string WBR01 = "WBR01";
		public const string WBR02 = "WBR02";
		public const string WBR03 = "WBR03";
		public const string WBR04 = "WBR04";
		public const string WBR10 = "WBR10";
		public const string WBR11 = "WBR11";
		public const string WBR20 = "WBR20";
		public const string WBR21 = "WBR21";
		public const string WBR22 = "WBR22";
		public const string WBR23 = "WBR23";
	}
}
