namespace LorroTra
{
    /// <summary>
    /// The keys of the licence values that BasicApp hands to App.Run and AppLicense reads. The
    /// protector's values go under the keys BasicApp writes them under; the extra licence
    /// information goes under its own names.
    /// </summary>
    public static class ReactorParams
    {
        public static readonly string Licensed = Protection.StringTable.Get(0);
        public static readonly string Evaluation_Lock_Enabled = Protection.StringTable.Get(28);
        public static readonly string Evaluation_Type = Protection.StringTable.Get(86);
        public static readonly string Evaluation_Time = Protection.StringTable.Get(128);
        public static readonly string Evaluation_Time_Current = Protection.StringTable.Get(170);
        public static readonly string Expiration_Date_Lock_Enable = Protection.StringTable.Get(228);
        public static readonly string Expiration_Date = Protection.StringTable.Get(294);
        public static readonly string Number_Of_Uses_Lock_Enable = Protection.StringTable.Get(336);
        public static readonly string Number_Of_Uses = Protection.StringTable.Get(400);
        public static readonly string Number_Of_Uses_Current = Protection.StringTable.Get(440);
        public static readonly string Number_Of_Instances_Lock_Enable = Protection.StringTable.Get(496);
        public static readonly string Number_Of_Instances = Protection.StringTable.Get(570);

        public const string AppGroup = "AppGroup";
        public const string Order = "Order";
        public const string WebMaxConnections = "WebMaxConnections";
        public const string ShareIt_Additional1 = "ShareIt_Additional1";
        public const string ShareIt_Additional2 = "ShareIt_Additional2";
        public const string ShareIt_City = "ShareIt_City";
        public const string ShareIt_Company = "ShareIt_Company";
        public const string ShareIt_Country = "ShareIt_Country";
        public const string ShareIt_Email = "ShareIt_Email";
        public const string ShareIt_Encoding = "ShareIt_Encoding";
        public const string ShareIt_ExpiryDate = "ShareIt_ExpiryDate";
        public const string ShareIt_Fax = "ShareIt_Fax";
        public const string ShareIt_FirstName = "ShareIt_FirstName";
        public const string ShareIt_Language = "ShareIt_Language";
        public const string ShareIt_LastName = "ShareIt_LastName";
        public const string ShareIt_Phone = "ShareIt_Phone";
        public const string ShareIt_ProductId = "ShareIt_ProductId";
        public const string ShareIt_PromotionCouponCode = "ShareIt_PromotionCouponCode";
        public const string ShareIt_PromotionName = "ShareIt_PromotionName";
        public const string ShareIt_PurchaseDate = "ShareIt_PurchaseDate";
        public const string ShareIt_PurchaseId = "ShareIt_PurchaseId";
        public const string ShareIt_Quantity = "ShareIt_Quantity";
        public const string ShareIt_RegName = "ShareIt_RegName";
        public const string ShareIt_Reseller = "ShareIt_Reseller";
        public const string ShareIt_RunningNo = "ShareIt_RunningNo";
        public const string ShareIt_StartDate = "ShareIt_StartDate";
        public const string ShareIt_State = "ShareIt_State";
        public const string ShareIt_Street = "ShareIt_Street";
        public const string ShareIt_SubscriptionDate = "ShareIt_SubscriptionDate";
        public const string ShareIt_Zip = "ShareIt_Zip";
    }
}
