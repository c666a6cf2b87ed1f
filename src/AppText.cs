namespace LorroTra
{
    /// <summary>
    /// Keys of the application texts (App.AppText); each key is the name of its field.
    /// </summary>
    public static class AppText
    {
        public const string Applying = "Applying";
        public const string ContactEmployer = "ContactEmployer";
        public const string ContactPUP = "ContactPUP";
        public const string DateOfCommencement = "DateOfCommencement";
        public const string DateOfExpiration = "DateOfExpiration";
        public const string Education = "Education";
        public const string Email = "Email";
        public const string EmailSucesfullySent = "EmailSucesfullySent";
        public const string EmailSucesfullySentError = "EmailSucesfullySentError";
        public const string Employer = "Employer";
        public const string EmploymentDimension = "EmploymentDimension";
        public const string EmploymentType = "EmploymentType";
        public const string ExecutionDate = "ExecutionDate";
        public const string Exit = "Exit";
        public const string FaliedToSendMail = "FaliedToSendMail";
        public const string Fax = "Fax";
        public const string Homepage = "Homepage";
        public const string ID = "ID";
        public const string Info = "Info";
        public const string MailSentSuccessfully = "MailSentSuccessfully";
        public const string MailtoCompanyFooter = "MailtoCompanyFooter";
        public const string MailtoJobFormat = "MailtoJobFormat";
        public const string MailtoJobFormat1 = "MailtoJobFormat1";
        public const string MailtoJobOfferHead1 = "MailtoJobOfferHead1";
        public const string MailtoJobOfferHead2 = "MailtoJobOfferHead2";
        public const string MailtoJobOfferHead3 = "MailtoJobOfferHead3";
        public const string MailtoJobOfferHead4 = "MailtoJobOfferHead4";
        public const string MailtoJobOfferTitle = "MailtoJobOfferTitle";
        public const string MailtoJobPosted = "MailtoJobPosted";
        public const string ModulePostcards_MessageNotSent = "ModulePostcards_MessageNotSent";
        public const string ModulePostcards_MessageSent = "ModulePostcards_MessageSent";
        public const string ModulePostcards_WindowTitle = "ModulePostcards_WindowTitle";
        public const string OfferedPosition = "OfferedPosition";
        public const string OtherDemands = "OtherDemands";
        public const string Phone = "Phone";
        public const string PlaceOfWork = "PlaceOfWork";
        public const string PositionId = "PositionId";
        public const string Print = "Print";
        public const string PrintingFailed = "PrintingFailed";
        public const string PrintingFailedWithData = "PrintingFailedWithData";
        public const string Purpose = "Purpose";
        public const string RequiredDocuments = "RequiredDocuments";
        public const string Responsibilities = "Responsibilities";
        public const string Salary = "Salary";
        public const string SendByMail = "SendByMail";
        public const string Trade = "Trade";
    }
}
