/*
 * Keeps the catalogue of WPF visual themes for the running application variant and switches the
 * active one by replacing the application's merged resource dictionaries. SetSkins fills a regular
 * list and a contrast list according to App.Type, then applies the skin named in settings. SetSkin
 * resolves a name through GetSkin, loads that skin's XAML dictionary and raises SkinChanged.
 * SetNextSkin and SetPrevSkin cycle through the regular list. SetContrastSkin and
 * SetNoContrastSkin switch into the configured contrast skin and back, sharing
 * _OldContrastSkinName to remember what to restore.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LorroTra
{
    // Заявка 430326973
    // ------------------------------------------------------------------------------------------------------

    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class AppSkins
    {
        /// <summary>
        /// Runs once, before the first use of the type. If LicenseManager.Validate throws a
        /// LicenseException, type initialization fails, and every later access to AppSkins throws a
        /// TypeInitializationException.
        /// </summary>
        static AppSkins()
        {
            LicenseManager.Validate(typeof(AppSkins));
        }
        // ------------------------------------------------------------------------------------------------------

        public event EventHandler SkinChanged;
        // ------------------------------------------------------------------------------------------------------
        string _OldContrastSkinName = "";
        // ------------------------------------------------------------------------------------------------------

        public List<AppSkin> Skins
        {
            // Created lazily on first access, so callers never get null. SetSkins only appends to
            // it, so a second SetSkins call would add a second copy of each entry.
            get
            {
                if (_Skins == null) 
                    _Skins = new List<AppSkin>();
                return _Skins;
            }
        }
        /// <summary>
        /// Holds only the regular skins that SetNextSkin, SetPrevSkin and SetNoContrastSkin walk;
        /// contrast skins live in _ContrastSkins.
        /// </summary>
        List<AppSkin> _Skins = null;
        // ------------------------------------------------------------------------------------------------------

        public AppSkin CurrentSkin { get { return _CurrentSkin; } }
        /// <summary>
        /// Set only by SetSkin, and set even when GetSkin returns null. In that case the previously
        /// loaded dictionary stays in place but CurrentSkin reports null.
        /// </summary>
        AppSkin _CurrentSkin = null;
        // ------------------------------------------------------------------------------------------------------

        public bool IsContrastSkin
        {
            get
            {
                // With no skin applied yet, the answer is false rather than an exception.
                if (_CurrentSkin == null) return false;
                // Compares the exact name with ContrastSkin, using ordinal, case-sensitive string
                // equality. If SetSkin(ContrastSkin, true) fell back to ContrastSkins[0] because
                // that name is not in the list, the current name differs and this returns false.
                return object.Equals(_CurrentSkin.Name, ContrastSkin);
            }
            
        }
        // ------------------------------------------------------------------------------------------------------

        public string ContrastSkin
        {
            get
            {
                // A null, empty or whitespace-only setting falls back to
                // C.App.DefaultContrastSkin, so callers always get the built-in name when settings
                // leave it blank.
                if (string.IsNullOrWhiteSpace(App.Settings.Skins.DefaultContrastSkin))
                    return C.App.DefaultContrastSkin;
                return App.Settings.Skins.DefaultContrastSkin; 
            }
        }
        // ------------------------------------------------------------------------------------------------------

        public List<AppSkin> ContrastSkins
        {
            get
            {
                // Created lazily, like Skins; it stays empty for WatchDog and ScreenSaver because
                // SetSkins returns before filling it.
                if (_ContrastSkins == null)
                    _ContrastSkins = new List<AppSkin>();
                return _ContrastSkins;
            }
        }
        List<AppSkin> _ContrastSkins;
        // ------------------------------------------------------------------------------------------------------

        public bool CanUseContrastSkin
        {
            get
            {
                // Both conditions must hold: the settings flag must be on and at least one
                // contrast skin must be registered. For WatchDog or ScreenSaver the list is empty,
                // so this is false even when the flag is set.
                if (!App.Settings.Skins.UseContrastSkin)
                    return false;

                if (ContrastSkins.Count <= 0)
                    return false;

                return true;
            }
        }
        // ------------------------------------------------------------------------------------------------------

        public void SetSkins()
        {
            //Заявка 430326973
            if (App.Type == AppType.WatchDog || App.Type == AppType.ScreenSaver)
                return;

            // Each branch registers its skins and then applies App.Settings.Skins.DefaultSkin as a
            // regular skin. An App.Type matched by none of the branches registers nothing and
            // applies nothing.
            if (App.Type == AppType.Basic)
            {
                // List order matters: GetSkin falls back to index 0 for unknown names, and
                // SetNextSkin and SetPrevSkin cycle in this order. Basic, Professional and
                // ZALTATRO get three regular and two contrast skins.
                Skins.Add(new AppSkin { Name = "Базовая тема",             XmalName = "/Skins/SkinDefault/Basic.xaml",     DescriptionDictionaryID = "Базовая тема для программы Компетентность", ImageName = "/Skins/SkinDefault/Images/SkinDefault.png" });
                Skins.Add(new AppSkin { Name = "Тема ребенка",             XmalName = "/Skins/SkinBlue/Basic.xaml",        DescriptionDictionaryID = "Веселая тема для ребенка",                  ImageName = "/Skins/SkinBlue/Images/SkinBlue.png" });
                Skins.Add(new AppSkin { Name = "MelvaVex.PRO",            XmalName = "/Skins/SkinCaldeLio/Basic.xaml",   DescriptionDictionaryID = "Тема для программы от MelvaVex.ру",        ImageName = "/Skins/SkinCaldeLio/Images/SkinCaldeLio.png" });


                // The Name here must match ContrastSkin for IsContrastSkin to report true once
                // this skin is active.
                ContrastSkins.Add(new AppSkin { Name = "Контрастная тема", XmalName = "/Skins/SkinContrast/Basic.xaml",    DescriptionDictionaryID = "Контрастная тема для программы Компетентность", ImageName = "/Skins/SkinContrast/Images/SkinContrast.png" });
                ContrastSkins.Add(new AppSkin { Name = "oxygen",           XmalName = "/Skins/Oxygen/Basic.xaml",          DescriptionDictionaryID = "Тема для помощи людям с ДЦП",                   ImageName = "/Skins/Oxygen/Images/Oxygen.png" });

                SetSkin(App.Settings.Skins.DefaultSkin, false);
            }

            else if (App.Type == AppType.Keyboard)
            {
                // Keyboard, Lite, Mail, Informer and Jobs share the same two regular skins and one
                // contrast skin.
                Skins.Add(new AppSkin { Name = "Базовая тема", XmalName = "/Skins/SkinDefault/Basic.xaml",  DescriptionDictionaryID = "Базовая тема для программы Компетентность", ImageName = "/Skins/SkinDefault/Images/SkinDefault.png" });
                Skins.Add(new AppSkin { Name = "Тема ребенка", XmalName = "/Skins/SkinBlue/Basic.xaml",     DescriptionDictionaryID = "Веселая тема для ребенка", ImageName = "/Skins/SkinBlue/Images/SkinBlue.png" });

                ContrastSkins.Add(new AppSkin { Name = "Контрастная тема", XmalName = "/Skins/SkinContrast/Basic.xaml", DescriptionDictionaryID = "Контрастная тема для программы Компетентность", ImageName = "/Skins/SkinContrast/Images/SkinContrast.png" });

                SetSkin(App.Settings.Skins.DefaultSkin, false);
            }

            else if (App.Type == AppType.Lite)
            {
                Skins.Add(new AppSkin { Name = "Базовая тема", XmalName = "/Skins/SkinDefault/Basic.xaml",  DescriptionDictionaryID = "Базовая тема для программы Компетентность", ImageName = "/Skins/SkinDefault/Images/SkinDefault.png" });
                Skins.Add(new AppSkin { Name = "Тема ребенка", XmalName = "/Skins/SkinBlue/Basic.xaml",     DescriptionDictionaryID = "Веселая тема для ребенка", ImageName = "/Skins/SkinBlue/Images/SkinBlue.png" });

                ContrastSkins.Add(new AppSkin { Name = "Контрастная тема", XmalName = "/Skins/SkinContrast/Basic.xaml", DescriptionDictionaryID = "Контрастная тема для программы Компетентность", ImageName = "/Skins/SkinContrast/Images/SkinContrast.png" });

                SetSkin(App.Settings.Skins.DefaultSkin, false);
            }

            else if (App.Type == AppType.Mail)
            {
                Skins.Add(new AppSkin { Name = "Базовая тема", XmalName = "/Skins/SkinDefault/Basic.xaml", DescriptionDictionaryID = "Базовая тема для программы Компетентность", ImageName = "/Skins/SkinDefault/Images/SkinDefault.png" });
                Skins.Add(new AppSkin { Name = "Тема ребенка", XmalName = "/Skins/SkinBlue/Basic.xaml", DescriptionDictionaryID = "Веселая тема для ребенка", ImageName = "/Skins/SkinBlue/Images/SkinBlue.png" });

                ContrastSkins.Add(new AppSkin { Name = "Контрастная тема", XmalName = "/Skins/SkinContrast/Basic.xaml", DescriptionDictionaryID = "Контрастная тема для программы Компетентность", ImageName = "/Skins/SkinContrast/Images/SkinContrast.png" });

                SetSkin(App.Settings.Skins.DefaultSkin, false);
            }

            else if (App.Type == AppType.Informer)
            {
                Skins.Add(new AppSkin { Name = "Базовая тема", XmalName = "/Skins/SkinDefault/Basic.xaml", DescriptionDictionaryID = "Базовая тема для программы Компетентность", ImageName = "/Skins/SkinDefault/Images/SkinDefault.png" });
                Skins.Add(new AppSkin { Name = "Тема ребенка", XmalName = "/Skins/SkinBlue/Basic.xaml", DescriptionDictionaryID = "Веселая тема для ребенка", ImageName = "/Skins/SkinBlue/Images/SkinBlue.png" });

                ContrastSkins.Add(new AppSkin { Name = "Контрастная тема", XmalName = "/Skins/SkinContrast/Basic.xaml", DescriptionDictionaryID = "Контрастная тема для программы Компетентность", ImageName = "/Skins/SkinContrast/Images/SkinContrast.png" });

                SetSkin(App.Settings.Skins.DefaultSkin, false);
            }
            else if (App.Type == AppType.Jobs)
            {
                Skins.Add(new AppSkin { Name = "Базовая тема", XmalName = "/Skins/SkinDefault/Basic.xaml", DescriptionDictionaryID = "Базовая тема для программы Компетентность", ImageName = "/Skins/SkinDefault/Images/SkinDefault.png" });
                Skins.Add(new AppSkin { Name = "Тема ребенка", XmalName = "/Skins/SkinBlue/Basic.xaml", DescriptionDictionaryID = "Веселая тема для ребенка", ImageName = "/Skins/SkinBlue/Images/SkinBlue.png" });

                ContrastSkins.Add(new AppSkin { Name = "Контрастная тема", XmalName = "/Skins/SkinContrast/Basic.xaml", DescriptionDictionaryID = "Контрастная тема для программы Компетентность", ImageName = "/Skins/SkinContrast/Images/SkinContrast.png" });

                SetSkin(App.Settings.Skins.DefaultSkin, false);
            }

            else if (App.Type == AppType.Professional)
            {
                Skins.Add(new AppSkin { Name = "Базовая тема", XmalName = "/Skins/SkinDefault/Basic.xaml", DescriptionDictionaryID = "Базовая тема для программы Компетентность", ImageName = "/Skins/SkinDefault/Images/SkinDefault.png" });
                Skins.Add(new AppSkin { Name = "Тема ребенка", XmalName = "/Skins/SkinBlue/Basic.xaml", DescriptionDictionaryID = "Веселая тема для ребенка", ImageName = "/Skins/SkinBlue/Images/SkinBlue.png" });
                Skins.Add(new AppSkin { Name = "MelvaVex.PRO", XmalName = "/Skins/SkinCaldeLio/Basic.xaml", DescriptionDictionaryID = "Тема для программы от MelvaVex.ру", ImageName = "/Skins/SkinCaldeLio/Images/SkinCaldeLio.png" });


                ContrastSkins.Add(new AppSkin { Name = "Контрастная тема", XmalName = "/Skins/SkinContrast/Basic.xaml", DescriptionDictionaryID = "Контрастная тема для программы Компетентность", ImageName = "/Skins/SkinContrast/Images/SkinContrast.png" });
                ContrastSkins.Add(new AppSkin { Name = "oxygen", XmalName = "/Skins/Oxygen/Basic.xaml", DescriptionDictionaryID = "Тема для помощи людям с ДЦП", ImageName = "/Skins/Oxygen/Images/Oxygen.png" });

                SetSkin(App.Settings.Skins.DefaultSkin, false);
            }

            else if (App.Type == AppType.ZALTATRO)
            {
                Skins.Add(new AppSkin { Name = "Базовая тема",   XmalName = "/Skins/SkinDefault/Basic.xaml",    DescriptionDictionaryID = "Базовая тема для программы Компетентность", ImageName = "/Skins/SkinDefault/Images/SkinDefault.png" });
                Skins.Add(new AppSkin { Name = "Тема ребенка",   XmalName = "/Skins/SkinBlue/Basic.xaml",       DescriptionDictionaryID = "Веселая тема для ребенка",                  ImageName = "/Skins/SkinBlue/Images/SkinBlue.png" });
                Skins.Add(new AppSkin { Name = "MelvaVex.PRO",  XmalName = "/Skins/SkinCaldeLio/Basic.xaml",  DescriptionDictionaryID = "Тема для программы от MelvaVex.ру",        ImageName = "/Skins/SkinCaldeLio/Images/SkinCaldeLio.png" });


                ContrastSkins.Add(new AppSkin { Name = "Контрастная тема",    XmalName = "/Skins/SkinContrast/Basic.xaml",    DescriptionDictionaryID = "Контрастная тема для программы Компетентность", ImageName = "/Skins/SkinContrast/Images/SkinContrast.png" });
                ContrastSkins.Add(new AppSkin { Name = "oxygen",              XmalName = "/Skins/Oxygen/Basic.xaml",          DescriptionDictionaryID = "Тема для помощи людям с ДЦП",                   ImageName = "/Skins/Oxygen/Images/Oxygen.png" });

                SetSkin(App.Settings.Skins.DefaultSkin, false);
            }
        }
        // ------------------------------------------------------------------------------------------------------

        public void SetSkin(string skinName, bool contrast)
        {
            // GetSkin returns null only when the chosen list is empty. In that case nothing is
            // loaded and SkinChanged is not raised.
            _CurrentSkin = GetSkin(skinName, contrast);
            if (_CurrentSkin == null)
                return;                

            Collection<ResourceDictionary> md = Application.Current.Resources.MergedDictionaries;

            // Formatting with "{0}" leaves the path unchanged. The relative Uri is resolved as a
            // resource of the application assembly by Application.LoadComponent.
            Uri _resourceLocater_ = new Uri( string.Format("{0}",_CurrentSkin.XmalName) , UriKind.Relative);
            ResourceDictionary dict = Application.LoadComponent(_resourceLocater_) as ResourceDictionary;

            // The new dictionary goes in at index 0 before the old ones are trimmed, so the
            // collection never becomes empty between the two steps.
            md.Insert(0, dict);
            // Removes everything after index 0. This includes the dictionary from SetInitSkin or
            // from an earlier SetSkin, so exactly one merged dictionary remains.
            while (md.Count > 1)
            {
                md.RemoveAt(1);
            }

            // Handlers receive a null sender and null event args, so they must read CurrentSkin or
            // IsContrastSkin to learn what changed.
            if (SkinChanged != null) SkinChanged(null, null);
        }
        // ------------------------------------------------------------------------------------------------------

        public void SetInitSkin()
        {
            //Заявка 430326973
            if (App.Type == AppType.WatchDog)
                return;
            
            // This dictionary is used on its own, ahead of any skin from the lists. ScreenSaver
            // still loads it; only WatchDog skips it.
            string _InitSkinName = "/Mini/MiniSkin.xaml";
            
            Collection<ResourceDictionary> md = Application.Current.Resources.MergedDictionaries;
            // Clearing first means the init dictionary fully replaces any skin already applied
            // instead of being merged with it.
            if (md.Count > 0) md.Clear();

            Uri _resourceLocater_ = new Uri(_InitSkinName, UriKind.Relative);
            ResourceDictionary dict = Application.LoadComponent(_resourceLocater_) as ResourceDictionary;
            md.Add(dict);
        }
        // ------------------------------------------------------------------------------------------------------

        public void SetNextSkin()
        {
            // IndexOf gives -1 when the current skin is a contrast skin or null. For example, -1
            // becomes 0 here, so the first regular skin is chosen.
            int index = Skins.IndexOf(_CurrentSkin);
            index++;

            // Wraps around: with three skins, moving from index 2 gives 3, which resets to 0. The
            // negative check below cannot trigger after an increment from -1 or above.
            if (index >= Skins.Count) index = 0;
            if (index < 0) index = Skins.Count - 1;

            SetSkin(Skins[index].Name, false);
        }
        // ------------------------------------------------------------------------------------------------------

        public void SetPrevSkin()
        {
            // With a contrast skin current, -1 becomes -2, and the check below wraps it to the
            // last regular skin.
            int index = Skins.IndexOf(_CurrentSkin);
            index--;

            if (index >= Skins.Count) index = 0;
            // Wraps backwards: from index 0, the value -1 becomes Skins.Count - 1. For example,
            // with three skins that is 2.
            if (index < 0) index = Skins.Count - 1;

            SetSkin(Skins[index].Name, false);
        }

        // ------------------------------------------------------------------------------------------------------

        public AppSkin GetSkin(string skinName, bool contrast)
        {
            string _skinName = skinName;
            AppSkin _skin = null;

            // The contrast flag only selects which list is searched. A name registered in the
            // other list is not found and falls back to that list's first entry.
            List<AppSkin> _skins = contrast ? ContrastSkins : Skins;

            if (_skins == null)
                return null;

            if (_skins.Count == 0)
                return null; ;

            // A blank name is replaced by C.App.DefaultContrastSkin or C.App.DefaultSkin according
            // to the flag, before the search.
            if (LorroTra.X.String.IsEmpty(_skinName))
                _skinName = contrast ? C.App.DefaultContrastSkin : C.App.DefaultSkin;

            foreach (AppSkin s in _skins)
            {
                // Uses exact, case-sensitive name equality, and the first match wins, so
                // duplicates appended by a repeated SetSkins are never reached.
                if (object.Equals(s.Name, _skinName))
                {
                    _skin = s;
                    break;
                }
            }
            // Unknown names never fail. For example, GetSkin("missing", false) after SetSkins
            // returns Skins[0], the first skin registered for that application type.
            if (_skin == null)
                _skin = _skins[0];

            return _skin;
        }
        // ------------------------------------------------------------------------------------------------------

        public void SetContrastSkin()
        {
            // Remembers the skin that was active before switching, so SetNoContrastSkin can return
            // to it. When no skin is current, the earlier remembered name is kept.
            if (_CurrentSkin != null)
                _OldContrastSkinName = _CurrentSkin.Name;
            
            // If the contrast skin is already active, there is no regular skin to return to, so
            // the memory is cleared. SetNoContrastSkin will then pick from the list instead.
            if (object.Equals(_OldContrastSkinName, ContrastSkin))
                _OldContrastSkinName = "";

            // Searches ContrastSkins, so a ContrastSkin name absent from that list resolves to
            // ContrastSkins[0].
            SetSkin(ContrastSkin, true);
        }
        // ------------------------------------------------------------------------------------------------------

        public void SetNoContrastSkin()
        {
            // Restores the remembered skin only when it is non-empty and differs from the contrast
            // name. SetSkin then resolves it against Skins, falling back to Skins[0] if the name
            // is no longer registered.
            if (!LorroTra.X.String.IsEmpty(_OldContrastSkinName) && !object.Equals(_OldContrastSkinName, ContrastSkin))
            {
                SetSkin(_OldContrastSkinName, false);
                return;
            }

            // Without a usable memory, the first regular skin whose name differs from ContrastSkin
            // is applied. If every entry matched, or the list is empty, nothing changes.
            foreach (AppSkin skin in Skins)
            {
                if (!object.Equals(skin.Name, ContrastSkin))
                {
                    SetSkin(skin.Name, false);
                    break;
                }
            }
        }
        // ------------------------------------------------------------------------------------------------------
    }
}
