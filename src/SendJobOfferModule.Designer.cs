namespace LorroTra {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Win32;
    using System.CodeDom.Compiler;


    public partial class SendJobOfferModule : Module, System.Windows.Markup.IComponentConnector {
        #region Controls

        public override ToolButtonCtrl MuteButton {
            get {
                return btnMute;
            }
        }

        #endregion

        public SendJobOfferModule() {
            InitializeComponent();
        }

        public SendJobOfferModule(ModuleMode mode) : this() {
            Mode = mode;
        }

        public override void UpdateLanguage() {
            base.UpdateLanguage();
            rbFormaWlasnosciPrywatna.Content = App.AppText("51160");
            rbFormaWlasnosciPubliczna.Content = App.AppText("51190");
            chbFormaKontaktuOsob.Content = App.AppText("51310");
            chbFormaKontaktuTel.Content = App.AppText("51330");
            chbFormaKontaktuFax.Content = App.AppText("51340");
            chbFormaKontaktuMail.Content = App.AppText("51350");
            rbZakwaterowanieTak.Content = App.AppText("51428");
            rbZakwaterowanieNie.Content = App.AppText("51429");
            rbRodzajUmowyDziel.Content = App.AppText("51433");
            rbRodzajUmowyNieok.Content = App.AppText("51437");
            rbRodzajUmowyProb.Content = App.AppText("51438");
            rbRodzajUmowyTymcz.Content = App.AppText("51439");
            rbRodzajUmowyZlec.Content = App.AppText("51434");
            rbZmianowoscJedna.Content = App.AppText("51445");
            rbZmianowoscDwie.Content = App.AppText("51447");
            rbZmianowoscTrzy.Content = App.AppText("51448");
            rbZmianowoscInna.Content = App.AppText("51444");
            rbWynagrodzenieMies.Content = App.AppText("51432");
            rbWynagrodzenieGodz.Content = App.AppText("51431");
            rbWynagrodzenieInne.Content = App.AppText("51457");
            chbWymaganiaWyksz.Content = App.AppText("51459");
            chbWymaganiaUpraw.Content = App.AppText("51470");
            chbWymaganiaUmie.Content = App.AppText("51472");
            chbWymaganiaDosw.Content = App.AppText("51474");
            chbWymaganiaJezykBiegle.Content = App.AppText("51476");
            chbWymaganiaJezykSlabo.Content = App.AppText("51478");
            chbOswiadczenie1.Content = App.AppText("51480");
            chbOswiadczenie2.Content = App.AppText("51481");
            chbOswiadczenie3.Content = App.AppText("51482");
            rbFormaOferty1.Content = App.AppText("51485");
            rbFormaOferty2.Content = App.AppText("51486");
            btnSend.Caption = App.AppText("51490");
        }

        public override bool CreateModule(ModuleDefinition moduleDefinition, ModuleSettings moduleSettings, bool canGoBack) {
            if (!base.CreateModule(moduleDefinition, moduleSettings, canGoBack)) {
                return false;
            }
            if (Mode != ModuleMode.Design && !CanGoBack) {
                btnExit.Visibility = Visibility.Collapsed;
            }
            if (!App.VirtualKeyboardEnabled) {
                pnlButtons.Children.Remove(btnKeyboard);
            } else if (Mode != ModuleMode.Design) {
                if (btnKeyboard.Visibility == Visibility.Visible && !App.Settings.Keyboard.Enabled) {
                    btnKeyboard.Visibility = Visibility.Collapsed;
                }
            }
            if (Mode != ModuleMode.Design) {
                if (!App.Settings.Languages.CanShowLanguageButton) {
                    btnLanguage.Visibility = Visibility.Collapsed;
                }
                if (!App.Skins.CanUseContrastSkin) {
                    btnEye.Visibility = Visibility.Collapsed;
                }
            }
            if (Mode == ModuleMode.Design) {
                UpdateLanguage();
            }
            return true;
        }

        public override void InitModule() {
            base.InitModule();
            UpdateLanguage();
        }

        public override void DestroyModule() {
            base.DestroyModule();
        }

        public override void DesignerSelectUserControl(IControl control) {
            base.DesignerSelectUserControl(control);
            _SelectedControl = control;
        }

        
        #line 404 "..\..\Modulos\SendJobOfferModule.xaml"
        private void button_Click(object sender, RoutedEventArgs e) {
            if (Mode == ModuleMode.Design) {
                if (sender is IControl) {
                    if (sender == _SelectedControl) {
                        RaiseDesignModeControlClick(sender as Control, true);
                    } else {
                        _SelectedControl = sender as IControl;
                        RaiseDesignModeControlClick(sender as Control, false);
                    }
                }
            } else {
                if (sender == btnConfig) {
                    ExecuteConfig();
                } else if (sender == btnExit) {
                    ExecuteExit();
                } else if (sender == btnLanguage) {
                    ExecuteLanguage();
                } else if (sender == btnKeyboard) {
                    ShowOrHideKeyboard();
                } else if (sender == btnEye) {
                    SetContrastOrNoContrastSkin();
                } else if (sender is MenuButtonCtrl) {
                    RaiseAppAction((sender as MenuButtonCtrl).UserSettings.Action);
                }
            }
        }

        
        #line 424 "..\..\Modulos\SendJobOfferModule.xaml"
        private void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (Mode == ModuleMode.Design) {
                _SelectedControl = sender as IControl;
                RaiseDesignModeControlClick(sender as FrameworkElement, false);
            }
        }

        
        #line 429 "..\..\Modulos\SendJobOfferModule.xaml"
        private void txt_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            e.Handled = true;
            InitKeyboardFromEditBox();
            (sender as Control).Focus();
        }

        
        #line 433 "..\..\Modulos\SendJobOfferModule.xaml"
        private void ButtonCtrl_Click(object sender, RoutedEventArgs e) {
            if (Mode == ModuleMode.Design) {
                return;
            }
            string title = App.Title;
            string message = App.AppText("51140");
            if (X.String.IsEmpty(txtNazwaPracodawcy.Text) ||
                X.String.IsEmpty(txtAdresPracodawcyKodPocztowy.Text) ||
                X.String.IsEmpty(txtAdresPracodawcyMiejscowosc.Text) ||
                X.String.IsEmpty(txtAdresPracodawcyUlica.Text) ||
                X.String.IsEmpty(txtNumerNIP.Text) ||
                X.String.IsEmpty(txtRegon.Text) ||
                X.String.IsEmpty(txtLiczbaZatrudnionych.Text) ||
                X.String.IsEmpty(txtOsobaReprezentujaca.Text) ||
                X.String.IsEmpty(txtNazwaStanowiska.Text) ||
                X.String.IsEmpty(txtWymiarCzasuPracy.Text) ||
                X.String.IsEmpty(txtLiczbaWolnych.Text) ||
                X.String.IsEmpty(txtDataRozpPracy.Text) ||
                chbOswiadczenie1.IsChecked != true ||
                chbOswiadczenie2.IsChecked != true) {
                    MessageBoxWindow.Show(message, title, true, App.MainWindow);
                    return;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<!DOCTYPE html>");
            sb.Append("<html>");
            sb.Append("<head>");
            sb.AppendFormat("<meta http-equiv=\"Content-Type\" content=\"text/html; charset={0}\"/>", App.AppText("8084"));
            sb.Append("</head>");
            sb.Append("<body>");
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51210"), WebUtility.HtmlEncode(txtNazwaPracodawcy.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51220"), "");
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51230"), WebUtility.HtmlEncode(txtAdresPracodawcyMiejscowosc.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51231"), WebUtility.HtmlEncode(txtAdresPracodawcyKodPocztowy.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51232"), WebUtility.HtmlEncode(txtAdresPracodawcyUlica.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51233"), WebUtility.HtmlEncode(txtAdresPracodawcyGmina.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51240"), WebUtility.HtmlEncode(txtNumerNIP.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51250"), WebUtility.HtmlEncode(txtRegon.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51260"), WebUtility.HtmlEncode(txtPodstRodzDzial.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51270"), WebUtility.HtmlEncode(txtLiczbaZatrudnionych.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51280"), (rbFormaWlasnosciPrywatna.IsChecked==true) ? App.AppText("51160") : App.AppText("51190"));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51290"), WebUtility.HtmlEncode(txtOsobaReprezentujaca.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51300"), "");
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51310"), (chbFormaKontaktuOsob.IsChecked==true) ? App.AppText("51315") : App.AppText("51320"));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51330"), WebUtility.HtmlEncode(txtFormaKontaktuTel.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51340"), WebUtility.HtmlEncode(txtFormaKontaktuFax.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51350"), WebUtility.HtmlEncode(txtFormaKontaktuMail.Text));
            sb.Append("<br/>");
            sb.AppendFormat("<h3>{0}</h3>", App.AppText("51360"));
            sb.Append("<br/>");
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51370"), WebUtility.HtmlEncode(txtNazwaZawodu.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51380"), WebUtility.HtmlEncode(txtNazwaStanowiska.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51390"), WebUtility.HtmlEncode(txtWymiarCzasuPracy.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51400"), WebUtility.HtmlEncode(txtLiczbaWolnych.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51410"), WebUtility.HtmlEncode(txtLiczbaWolnychNipel.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51420"), WebUtility.HtmlEncode(txtMiejsceWykonywania.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51430"), (rbZakwaterowanieTak.IsChecked == true) ? App.AppText("51315") : App.AppText("51320"));

            string temp = "";
            if (rbRodzajUmowyNieok.IsChecked == true) {
                temp = App.AppText("51437");
            } else if (rbRodzajUmowyDziel.IsChecked == true) {
                temp = App.AppText("51433");
            } else if (rbRodzajUmowyProb.IsChecked == true) {
                temp = App.AppText("51438");
            } else if (rbRodzajUmowyTymcz.IsChecked == true) {
                temp = App.AppText("51439");
            } else if (rbRodzajUmowyZlec.IsChecked == true) {
                temp = App.AppText("51434");
            }
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51435"), temp);

            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51436"), String.Format("{0} {1} {2} {3}", App.AppText("51449"), WebUtility.HtmlEncode(txtOkrUmPracOd.Text), App.AppText("51450"), WebUtility.HtmlEncode(txtOkrUmPracDo.Text)));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51455"), WebUtility.HtmlEncode(txtDataRozpPracy.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51456"), "");
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51440"), WebUtility.HtmlEncode(txtGodzinyPracyOd.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51441"), WebUtility.HtmlEncode(txtGodzinyPracyDo.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51442"), WebUtility.HtmlEncode(txtGodzinyPracyLub.Text));

            temp = "";
            if (rbZmianowoscJedna.IsChecked == true) {
                temp = App.AppText("51445");
            } else if (rbZmianowoscDwie.IsChecked == true) {
                temp = App.AppText("51447");
            } else if (rbZmianowoscTrzy.IsChecked == true) {
                temp = App.AppText("51448");
            } else if (rbZmianowoscInna.IsChecked == true) {
                temp = WebUtility.HtmlEncode(txtZmianowoscInna.Text);
            }
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51446"), temp);
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51451"), "");
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51432"), WebUtility.HtmlEncode(txtWynagrodzenieMies.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51431"), WebUtility.HtmlEncode(txtWynagrodzenieGodz.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51457"), WebUtility.HtmlEncode(txtWynagrodzenieInne.Text));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51458"), "");
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51459"), (chbWymaganiaWyksz.IsChecked == true) ? WebUtility.HtmlEncode(txtWymaganiaWyksz.Text) : App.AppText("51320"));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51470"), (chbWymaganiaUpraw.IsChecked == true) ? WebUtility.HtmlEncode(txtWymaganiaUpraw.Text) : App.AppText("51320"));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51472"), (chbWymaganiaUmie.IsChecked == true) ? WebUtility.HtmlEncode(txtWymaganiaUmie.Text) : App.AppText("51320"));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51474"), (chbWymaganiaDosw.IsChecked == true) ? WebUtility.HtmlEncode(txtWymaganiaDosw.Text) : App.AppText("51320"));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51476"), (chbWymaganiaJezykBiegle.IsChecked == true) ? WebUtility.HtmlEncode(txtWymaganiaJezykBiegle.Text) : App.AppText("51320"));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51478"), (chbWymaganiaJezykSlabo.IsChecked == true) ? WebUtility.HtmlEncode(txtWymaganiaJezykSlabo.Text) : App.AppText("51320"));
            sb.AppendFormat("<p><b>{0}</b> {1}</p>", App.AppText("51463"), WebUtility.HtmlEncode(txtOgolnyZakres.Text));
            sb.Append("<br/>");
            sb.AppendFormat("<h3>{0}</h3>", App.AppText("51479"));
            sb.Append("<br/>");

            sb.AppendFormat("<p>{0}</p>", App.AppText("51480"));
            sb.AppendFormat("<p>{0}</p>", App.AppText("51481"));
            if (chbOswiadczenie3.IsChecked == true) {
                sb.AppendFormat("<p>{0}</p>", App.AppText("51482"));
            }
            if (rbFormaOferty1.IsChecked == true) {
                sb.AppendFormat("<p>{0}</p>", App.AppText("51485"));
            } else {
                sb.AppendFormat("<p>{0}</p>", App.AppText("51486"));
            }
            sb.Append("<br/>");
            sb.Append("</body>");
            sb.Append("</html>");

            SendMailWaitWindow.SendHtmlMail(this.ModuleDefinition.SendJobOffer.Smtp,
                this.ModuleDefinition.SendJobOffer.Email,
                "Oferta Pracy z Infostanowiska(KOT)",
                this.ModuleDefinition.SendJobOffer.Smtp.Address,
                String.Format(App.AppText("1542"), txtNazwaPracodawcy.Text),
                sb.ToString(),
                App.MainWindow);
        }
        
        #line default
        #line hidden
    }
}
