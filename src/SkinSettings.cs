namespace LorroTra
{
    /// <summary>
    /// The skins the kiosk starts with (AppSkins reads them): the normal one, the contrast one and
    /// whether the contrast skin is used. A blank name means the compiled default (C.App).
    /// </summary>
    public class SkinSettings
    {
        public string DefaultSkin { get; set; }

        public string DefaultContrastSkin { get; set; }

        public bool UseContrastSkin { get; set; }
    }
}
