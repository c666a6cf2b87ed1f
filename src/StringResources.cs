namespace LorroTra
{
    /// <summary>
    /// Keys of the configuration texts (App.ConfigText); each key is the name of its field.
    /// </summary>
    public static class StringResources
    {
        public const string CmdAdd = "CmdAdd";
        public const string CmdCancel = "CmdCancel";
        public const string CmdOK = "CmdOK";
        public const string CmdRemove = "CmdRemove";
        public const string ConfigIdReadMailColumnEnabled = "ConfigIdReadMailColumnEnabled";
        public const string ConfigIdReadMailColumnName = "ConfigIdReadMailColumnName";
        public const string ConfigIdReadMailColumnSsl = "ConfigIdReadMailColumnSsl";
        public const string ConfigIdReadMailEnablePopUp = "ConfigIdReadMailEnablePopUp";
        public const string ConfigIdReadMailListHeader = "ConfigIdReadMailListHeader";
        public const string ConfigIdReadMailPOP3ServerSelectable = "ConfigIdReadMailPOP3ServerSelectable";
        public const string ConfigIdReadMailTitle = "ConfigIdReadMailTitle";
        public const string ConfigTextConfirmSelectionDelete = "ConfigTextConfirmSelectionDelete";
        public const string ConfigTextConfirmSelectionDeleteAll = "ConfigTextConfirmSelectionDeleteAll";
        public const string ConfigTextSelectionIsRequired = "ConfigTextSelectionIsRequired";
        public const string CustomerCategoryCity = "CustomerCategoryCity";
        public const string CustomerCategoryContactPerson = "CustomerCategoryContactPerson";
        public const string CustomerCategoryCountry = "CustomerCategoryCountry";
        public const string CustomerCategoryStreet = "CustomerCategoryStreet";
        public const string GenericName = "GenericName";
        public const string GenericPort = "GenericPort";
        public const string GenericServer = "GenericServer";
        public const string LinearGradientCtrl_AddElement = "LinearGradientCtrl_AddElement";
        public const string LinearGradientCtrl_DeleteElement = "LinearGradientCtrl_DeleteElement";
        public const string LinearGradientCtrl_EndPoint = "LinearGradientCtrl_EndPoint";
        public const string LinearGradientCtrl_StartPoint = "LinearGradientCtrl_StartPoint";
        public const string WebConfigKioskDialogTitle = "WebConfigKioskDialogTitle";
        public const string WebConfigTextSerialNumber = "WebConfigTextSerialNumber";
        public const string ModuleBackgroundDialog_BackgroundType = "ModuleBackgroundDialog_BackgroundType";
        public const string ModuleBackgroundDialog_Cancel = "ModuleBackgroundDialog_Cancel";
        public const string ModuleBackgroundDialog_Clear = "ModuleBackgroundDialog_Clear";
        public const string ModuleBackgroundDialog_Color = "ModuleBackgroundDialog_Color";
        public const string ModuleBackgroundDialog_FilePath = "ModuleBackgroundDialog_FilePath";
        public const string ModuleBackgroundDialog_HideKeyboard = "ModuleBackgroundDialog_HideKeyboard";
        public const string ModuleBackgroundDialog_LinearGradient = "ModuleBackgroundDialog_LinearGradient";
        public const string ModuleBackgroundDialog_Ok = "ModuleBackgroundDialog_Ok";
        public const string ModuleBackgroundDialog_ShowKeyboard = "ModuleBackgroundDialog_ShowKeyboard";
        public const string ModuleBackgroundDialog_Title = "ModuleBackgroundDialog_Title";
        public const string lBrowseTextTooltip = "lBrowseTextTooltip";
        public const string lClearTextTooltip = "lClearTextTooltip";
        public const string lEditTextTitle = "lEditTextTitle";
        public const string lEditTextTooltip = "lEditTextTooltip";
        public const string lLangTextTooltip = "lLangTextTooltip";
        public const string lTranslationsTextDictionaryTitle = "lTranslationsTextDictionaryTitle";
        public const string Btn_ChangeSettings = "Btn_ChangeSettings";
        public const string Config_KeyboardGeneral_ActivateOnKeyboardInput = "Config_KeyboardGeneral_ActivateOnKeyboardInput";
        public const string Config_KeyboardGeneral_AutoLayout = "Config_KeyboardGeneral_AutoLayout";
        public const string Config_KeyboardGeneral_AutoRelease = "Config_KeyboardGeneral_AutoRelease";
        public const string Config_KeyboardGeneral_Autohide = "Config_KeyboardGeneral_Autohide";
        public const string Config_KeyboardGeneral_AutohideControlHeader = "Config_KeyboardGeneral_AutohideControlHeader";
        public const string Config_KeyboardGeneral_ContextMenu = "Config_KeyboardGeneral_ContextMenu";
        public const string Config_KeyboardGeneral_EnableKeyboard = "Config_KeyboardGeneral_EnableKeyboard";
        public const string Config_KeyboardGeneral_InactivityTime = "Config_KeyboardGeneral_InactivityTime";
        public const string Config_KeyboardGeneral_InactivityTimeUnit = "Config_KeyboardGeneral_InactivityTimeUnit";
        public const string Config_KeyboardGeneral_LayoutHeader = "Config_KeyboardGeneral_LayoutHeader";
        public const string Config_KeyboardGeneral_SelectLayout = "Config_KeyboardGeneral_SelectLayout";
        public const string Config_KeyboardGeneral_ShowSystemTrayIcon = "Config_KeyboardGeneral_ShowSystemTrayIcon";
        public const string Config_KeyboardGeneral_Title = "Config_KeyboardGeneral_Title";
        public const string ImportUserFilesCB = "ImportUserFilesCB";
        public const string ImportWindow = "ImportWindow";
        public const string ImportWindowSelectSource = "ImportWindowSelectSource";
        public const string ImportWindowSource1 = "ImportWindowSource1";
        public const string ImportWindowSource2 = "ImportWindowSource2";
        public const string ImportWindowSource3 = "ImportWindowSource3";
        public const string ImportWindowSourceFile = "ImportWindowSourceFile";
        public const string ImportWindowSourceInd = "ImportWindowSourceInd";
        public const string TextCancel = "TextCancel";
        public const string TextOK = "TextOK";
    }
}
