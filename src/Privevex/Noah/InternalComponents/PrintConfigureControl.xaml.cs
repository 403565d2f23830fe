/*
 * A WPF editor for a print configuration object (Config) that the host supplies through dependency
 * properties, together with header, signature and patient-name settings loaded into a
 * PrintConfiguration. When the control loads, it subscribes to Config changes and builds the three
 * page-setup names, so that SelectedPageSetup and Config.PageSetup follow each other. Header and
 * signature images are picked through file dialogs and placed on Config, and a signature is also
 * stored through ManufacturerDataAccess. Edits and lost focus only set IsDirty and call
 * SaveCallback. The actual store happens when the host calls CloseControl, and only while IsDirty
 * is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Privevex.Noah.NoahModel;
using TextBox = System.Windows.Controls.TextBox;
using Button = System.Windows.Controls.Button;
using UserControl = System.Windows.Controls.UserControl;

namespace Privevex.Noah.InternalComponents
{
    public partial class PrintConfigureControl : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// The edited configuration. It has no default value, so it is null until the host sets it,
        /// and most handlers below read it without a null check.
        /// </summary>
        public static readonly DependencyProperty ConfigProperty = DependencyProperty.Register("Config",
                        typeof(PrintConfig), typeof(PrintConfigureControl));

        /// <summary>
        /// Passed to the PrintConfiguration constructor and used to render the patient-name format
        /// texts.
        /// </summary>
        public static readonly DependencyProperty LanguageIDProperty = DependencyProperty.Register("LanguageID",
                    typeof(int), typeof(PrintConfigureControl), new PropertyMetadata(0));

        /// <summary>
        /// Executed with this control as its parameter when ControlLoaded runs, which is how the
        /// host receives the control.
        /// </summary>
        public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register("CloseCommand",
                    typeof(ICommand), typeof(PrintConfigureControl));

        public static readonly DependencyProperty RegionIDProperty = DependencyProperty.Register("RegionID",
                    typeof(int), typeof(PrintConfigureControl), new PropertyMetadata(0));

        public static readonly DependencyProperty ManufacturerDataAccessProperty = DependencyProperty.Register("ManufacturerDataAccess",
                   typeof(IManufacturerDataAccess), typeof(PrintConfigureControl));

        public static readonly DependencyProperty ComponentNameProperty = DependencyProperty.Register("ComponentName",
                   typeof(ComponentName), typeof(PrintConfigureControl));

        public static readonly DependencyProperty MsgBoxCaptionProperty = DependencyProperty.Register("MsgBoxCaption",
                    typeof(string), typeof(PrintConfigureControl));
        public static readonly DependencyProperty SaveAsDefaultVisibilityProperty = DependencyProperty.Register("SaveAsDefaultVisibility",
                              typeof(Visibility), typeof(PrintConfigureControl));
        /// <summary>
        /// Invoked by Save on every edit commit and every lost focus, after IsDirty has been set.
        /// </summary>
        public static readonly DependencyProperty SaveCallbackProperty = DependencyProperty.Register("SaveCallback",
                       typeof(Action), typeof(PrintConfigureControl), new PropertyMetadata(null));

        /// <summary>
        /// Set by Save and LabelTextChanged, and cleared at the end of ControlLoaded. MySave sends
        /// the request only while it is true.
        /// </summary>
        public static readonly DependencyProperty IsDirtyProperty = DependencyProperty.Register("IsDirty",
                    typeof(bool), typeof(PrintConfigureControl), new PropertyMetadata(false));


        /// <summary>
        /// Raised through OnErrorHandler, both for signature save failures and after every dirty
        /// store in MySave.
        /// </summary>
        public event ControlsErrorEventHandler Error;

        public string GetText(string ResID)
        {
            return GetInternalString(ResID);
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PossiblePageSetups and SelectedPageSetup are plain properties, so bindings learn of
        /// their changes only through this event.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Localized page-setup names, where index i stands for Config.PageSetup value i + 1. The
        /// list is null until the Loaded handler runs.
        /// </summary>
        private List<string> _possiblePageSetups;
        private string _selectedPageSetup;

        public PrintConfig Config
        {
            get { return (PrintConfig)GetValue(ConfigProperty); }
            set { SetValue(ConfigProperty, value); }
        }

        public int LanguageID
        {
            get { return (int)GetValue(LanguageIDProperty); }
            set { SetValue(LanguageIDProperty, value); }
        }

        public ICommand CloseCommand
        {
            get { return (ICommand)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }

        public int RegionID
        {
            get { return (int)GetValue(RegionIDProperty); }
            set { SetValue(RegionIDProperty, value); }
        }
        public IManufacturerDataAccess ManufacturerDataAccess
        {
            get { return (IManufacturerDataAccess)GetValue(ManufacturerDataAccessProperty); }
            set { SetValue(ManufacturerDataAccessProperty, value); }
        }

        public ComponentName ComponentName
        {
            get { return (ComponentName)GetValue(ComponentNameProperty); }
            set { SetValue(ComponentNameProperty, value); }
        }
        public string MsgBoxCaption
        {
            get { return (string)GetValue(MsgBoxCaptionProperty); }
            set { SetValue(MsgBoxCaptionProperty, value); }
        }

        public Visibility SaveAsDefaultVisibility
        {
            get { return (Visibility)GetValue(SaveAsDefaultVisibilityProperty); }
            set { SetValue(SaveAsDefaultVisibilityProperty, value); }
        }
        public Action SaveCallback
        {
            get { return (Action)GetValue(SaveCallbackProperty); }
            set { SetValue(SaveCallbackProperty, value); }
        }

        public bool IsDirty
        {
            get { return (bool)GetValue(IsDirtyProperty); }
            set { SetValue(IsDirtyProperty, value); }
        }

        /// <summary>
        /// Stores the configuration through MySave. Nothing is sent if no edit has set IsDirty
        /// since loading.
        /// </summary>
        public void CloseControl()
        {
            MySave();
        }

        public PrintConfigureControl()
        {
            InitializeComponent();
            Loaded += PrintConfigureControl_Loaded;
            // LostFocus is a bubbling routed event, so focus leaving any element inside the
            // control calls Save, not only text boxes.
            AddHandler(TextBox.LostFocusEvent, new RoutedEventHandler(OnLostFocus));

        }

        void PrintConfigureControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is taken off before it is attached, so loading the control again adds no
            // second subscription to the same Config.
            Config.PropertyChanged -= ConfigOnPropertyChanged;
            Config.PropertyChanged += ConfigOnPropertyChanged;
            _possiblePageSetups = new List<string>
            {
                GetInternalString(ResourcesInternalComponents.PageSetup1),
                GetInternalString(ResourcesInternalComponents.PageSetup2),
                GetInternalString(ResourcesInternalComponents.PageSetup3)
            };
            OnPropertyChanged("PossiblePageSetups");
            // PageSetup is 1-based. For example, PageSetup 2 selects index 1, the PageSetup2 text.
            // A value outside 1 to 3 throws here.
            SelectedPageSetup = _possiblePageSetups[Config.PageSetup - 1];
        }

        /// <summary>
        /// Keeps the page-setup selection in step when Config.PageSetup is changed from outside
        /// this control, for example by a reset to defaults.
        /// </summary>
        private void ConfigOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "PageSetup")
                SelectedPageSetup = _possiblePageSetups[Config.PageSetup - 1];
        }

        /// <summary>
        /// Only the button named "logo" opens the header dialog; every other button opens the
        /// signature dialog.
        /// </summary>
        private void PictureClick(object sender, RoutedEventArgs e)
        {
            Button buttonClicked = (Button)sender;
            if (buttonClicked.Name == "logo")
                OpenHeaderImageDialog();
            else
                OpenSignatureDialog();
        }

        private void OpenHeaderImageDialog()
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Title = Config.GetInternalString(ResourcesInternalComponents.PrintOptionsHeader);
            // Four filter pairs, with FilterIndex 1 preselecting the JPEG entry.
            dlg.Filter = "JPeg File (*.jpg, *.jpeg)|*.jpg;*.jpeg|PNG File (*.png)|*.png|Bitmap Image File (*.bmp)|*.bmp|Gif File (*.gif)|*.gif";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            dlg.Multiselect = false;
            System.Windows.Forms.DialogResult result = dlg.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Uri fileURL = new Uri(dlg.FileName);
                // Folder and file name are kept separately on Config, next to the loaded bitmap.
                Config.PathHeaderFolder = Path.GetDirectoryName(dlg.FileName);
                Config.FileHeaderName = Path.GetFileName(dlg.FileName);

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = fileURL;
                // IgnoreImageCache makes WPF re-read the file even if the same URI was loaded
                // before. Freeze makes the bitmap immutable so it can be shared across threads.
                bitmap.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                bitmap.EndInit();
                bitmap.Freeze();

                Config.ImageBitmapHeader = bitmap;
            }
        }

        /// <summary>
        /// Stores the signature through the data access object, reports the result, and raises
        /// Error when the message builder asks for it. It then reloads the stored signature into
        /// Config.
        /// </summary>
        private void SaveUserSignature(BitmapImage image)
        {
            if (image == null)
                return;

            ExecResult methodResult = null;
            RefreshData input = new RefreshData();
            RefreshData output;
            input.TransactionMode = LockTransactionMode.LockManual;
            input.CheckKind = DataAccessCheckKind.NoDataAccessCheck;

            ManufacturerDataAccess.SaveSignature(image, input, out methodResult);
            // Report is called for every result, before the builder decides whether to raise
            // Error.
            methodResult.Report();

            MethodCallbackMsgBuilder builder = new MethodCallbackMsgBuilder(methodResult);
            builder.MsgBoxCaption = MsgBoxCaption;
            if (builder.HandleResult(methodResult.Result))
            {
                // OnErrorHandler passes the arguments on with an "as" cast, so handlers receive
                // null if the builder's EventArgs are not ControlsErrorEventArgs.
                OnErrorHandler(builder.EventArgs);
            }

            // On success, the reloaded signature is written to ImageBitmapRight2, whichever slot
            // OpenSignatureDialog filled.
            if (ManufacturerDataAccess.GetSignature(UserData.User.UserId, Config, out output, out methodResult))
            {
                Config.ImageBitmapRight2 = output.UserSignatureImage;
            }
        }

        private void OpenSignatureDialog()
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Title = Config.GetInternalString(ResourcesInternalComponents.PrintOptionsSignature);
            // Signatures can be chosen only as PNG files.
            dlg.Filter = "PNG File (*.png)|*.png";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            dlg.Multiselect = false;
            System.Windows.Forms.DialogResult result = dlg.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Uri fileURL = new Uri(dlg.FileName);

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = fileURL;
                bitmap.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                bitmap.EndInit();
                bitmap.Freeze();

                // A nonzero Signature setting shows the image in the right slot; zero shows it in
                // the left slot.
                if (Config.Signature != 0)
                    Config.ImageBitmapRight2 = bitmap;
                else
                    Config.ImageBitmapLeft2 = bitmap;
                // The image is shown on Config first and then stored, so it stays visible even if
                // storing fails.
                SaveUserSignature(bitmap);
            }
        }

        private void Signature_Click(object sender, RoutedEventArgs e)
        {
            // Without a data access object the signature could not be stored, so the dialog is not
            // opened. The Change menu item checks the same.
            if (ManufacturerDataAccess == null)
                return;

            OpenSignatureDialog();
        }

        /// <summary>
        /// Saves nothing itself. It marks the control dirty and lets the host react through
        /// SaveCallback, while the store happens later in MySave.
        /// </summary>
        public void Save()
        {
            IsDirty = true;
            {
                if (SaveCallback != null)
                {
                    SaveCallback();
                }
            }
        }
        /// <summary>
        /// Sends the configuration in a SavePrintConfigRequest, writes the header and selection
        /// fields back through PrintConfiguration, and pushes monthly defaults to the global store.
        /// </summary>
        private void MySave()
        {
            if (Config != null)
            {
                if (IsDirty)
                {
                    SavePrintConfigRequest input = new SavePrintConfigRequest();
                    SavePrintConfigResponse output = null;
                    input.TransactionMode = LockTransactionMode.LockManual;
                    input.CheckKind = DataAccessCheckKind.NoDataAccessCheck;
                    input.config = Config;
                    input.InitialValidatorsSet = true;
                    // The parameters travel only in input.Parameters. While the request is sent,
                    // the Config it references has Parameters set to null.
                    input.Parameters = this.Config.Parameters;
                    Config.Parameters = null;
                    UIFacade.SendRequest(input, out output, callbackMsgBuilder: new MethodCallbackMsgBuilder());
                    // Restored right after the send so that Config and the loop below see the
                    // parameters again. If SendRequest throws, Config.Parameters stays null.
                    Config.Parameters = input.Parameters;
                    // _printConfiguration exists only if ControlLoaded ran with a data access
                    // object.
                    if (_printConfiguration != null)
                        SavePrintConfiguration();
                    // Monthly-default parameters are copied into the global defaults. This runs
                    // after Parameters has been restored.
                    foreach (ParamStruct param in Config.Parameters)
                    {
                        if (param.MonthlyDefault == 1)
                            NoahGlobal.ParamMonthlyDefaults.SetDefaultParam(param.PMonthlyDefaultID, param.Value);
                    }
                    if (Error != null)
                    {
                        var arg = new ControlsErrorEventArgs()
                                        {
                                            AlteredDataSource = true,
                                            ErrorMessage = output.ErrorMessage
                                        };
                        OnErrorHandler(arg);
                    }
                }
            }
        }

        /// <summary>
        /// Blocks the edit commit when a Patient.Name header link uses either of the two listed
        /// values while either name-format box shows empty text. Otherwise it calls Save.
        /// </summary>
        private void OnOK(object sender, RoutedEventArgs e)
        {
            bool saveBlocked = false;
            foreach (LinkStruct header in Config.HeaderLinks)
            {
                if (header.ParamName == "Patient.Name" && (header.ParamValue == "_SCSSGG" ||
                 header.ParamValue == "_SCSSG") && (CmbPatientNameFormat1.Text == ""
                 || CmbPatientNameFormat2.Text == ""))
                {
                    saveBlocked = true;
                }
            }
            if (saveBlocked == false)
                Save();
        }

        private void OnResetToDefault(object sender, RoutedEventArgs e)
        {
            // The configuration is reset only if the user confirms the message box with OK.
            var callbackResult = MethodCallbackMsgBuilder.ShowMessageBox(GetInternalString(ResourcesInternalComponents.MsgDlgResetPrintConfigText),
                           GetInternalString(ResourcesInternalComponents.MsgDlgResetPrintConfigTitle));

            if (callbackResult.Status == eMethodCallbackResult.OK)
                DataAccessHandler.ResetToDefaultPrintConfig(Config);
        }
        private void OnErrorHandler(EventArgs eventargs)
        {
            if (Error != null)
                Error(this, eventargs as ControlsErrorEventArgs);

        }
        /// <summary>
        /// Label edits only mark the control dirty; unlike Save, they do not call SaveCallback.
        /// </summary>
        private void LabelTextChanged(object sender, TextChangedEventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Hands the control to its host's close command, through which the host stores it
        /// (CloseControl), and fills the editing fields from the stored print configuration of the
        /// control's region and component. Without a data access the fields stay empty.
        /// </summary>
        private void ControlLoaded(object sender, RoutedEventArgs e)
        {
            if (CloseCommand != null)
                CloseCommand.Execute(this);
            if (ManufacturerDataAccess == null)
                return;

            _printConfiguration = new PrintConfiguration(ManufacturerDataAccess, LanguageID, RegionID, ComponentName, false, false, true);
            PrintConfigurationData data = _printConfiguration.CnfData;
            m_Headline1.Text = data.HeadLine1;
            m_Headline2.Text = data.HeadLine2;
            LblPatientName.Text = data.PatientNameLabel;
            LblPatientName2.Text = data.PatientNameLabel2;
            // Both boxes share one list whose indexes match PatientNameFormat.Formats, so
            // SavePrintConfiguration can map SelectedIndex straight back. When FindIndex finds no
            // match it returns -1, which leaves the box with no selection.
            List<string> formats = PatientNameFormat.Formats.ConvertAll(f => f.ToString(LanguageID));
            CmbPatientNameFormat1.ItemsSource = formats;
            CmbPatientNameFormat1.SelectedIndex = PatientNameFormat.Formats.FindIndex(f => f.SameAs(data.PatientNameFormat));
            CmbPatientNameFormat2.ItemsSource = formats;
            CmbPatientNameFormat2.SelectedIndex = PatientNameFormat.Formats.FindIndex(f => f.SameAs(data.PatientNameFormat2));
            // The selection boxes offer None and every member used in the XML, in enum order.
            List<string> memberTexts = new List<string>();
            // The bound is inclusive, so list index equals the enum value. For example, a bound of
            // 5 gives six texts, for members 0 through 5, and SelectedIndex can be set to
            // (int)member.
            for (int i = 0; i <= PrintConfigurationXML.NoPatientMemberUsedInComboBoxSelect; i++)
                memberTexts.Add(PrintConfiguration.GetStringFromName((PatientMemberName)i));
            // Nine label and box pairs, so data.ComboBoxSelections must hold at least nine
            // entries.
            for (int i = 0; i < SelectionLabels.Length; i++)
            {
                SelectionLabels[i].Text = data.ComboBoxSelections[i].LabelText;
                SelectionBoxes[i].ItemsSource = memberTexts;
                SelectionBoxes[i].SelectedIndex = (int)data.ComboBoxSelections[i].PatientMember;
            }
            // Filling the text boxes is no edit.
            IsDirty = false;
        }

        /// <summary>
        /// Writes the editing fields back and stores the print configuration, as the default
        /// entry when "save as default" is checked.
        /// </summary>
        private void SavePrintConfiguration()
        {
            PrintConfigurationData data = _printConfiguration.CnfData;
            data.HeadLine1 = m_Headline1.Text;
            data.HeadLine2 = m_Headline2.Text;
            data.PatientNameLabel = LblPatientName.Text;
            data.PatientNameLabel2 = LblPatientName2.Text;
            // A negative SelectedIndex, meaning no selection, leaves the stored format unchanged.
            if (CmbPatientNameFormat1.SelectedIndex >= 0)
                data.PatientNameFormat = PatientNameFormat.Formats[CmbPatientNameFormat1.SelectedIndex];
            if (CmbPatientNameFormat2.SelectedIndex >= 0)
                data.PatientNameFormat2 = PatientNameFormat.Formats[CmbPatientNameFormat2.SelectedIndex];
            for (int i = 0; i < SelectionLabels.Length; i++)
            {
                // No selection (-1) is stored as member 0, the first list entry.
                PatientMemberName member = (PatientMemberName)Math.Max(0, SelectionBoxes[i].SelectedIndex);
                data.SelectedPatientMember[i] = member;
                data.ComboBoxSelections[i] = new PrintConfigurationComboBoxSelection(member, PrintConfiguration.GetStringFromName(member), SelectionLabels[i].Text);
            }
            // IsChecked is nullable, so only an explicit true saves the entry as the default.
            _printConfiguration.PutCnf(cbSaveAsDefault.IsChecked == true);
        }

        private PrintConfiguration _printConfiguration;
        /// <summary>
        /// Each access builds a new array. The order Lbl1 to Lbl9 lines up with Cmb1 to Cmb9 and
        /// with the ComboBoxSelections indexes.
        /// </summary>
        private TextBox[] SelectionLabels { get { return new[] { Lbl1, Lbl2, Lbl3, Lbl4, Lbl5, Lbl6, Lbl7, Lbl8, Lbl9 }; } }
        private System.Windows.Controls.ComboBox[] SelectionBoxes { get { return new[] { Cmb1, Cmb2, Cmb3, Cmb4, Cmb5, Cmb6, Cmb7, Cmb8, Cmb9 }; } }
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            Save();
        }
        /// <summary>
        /// Builds a new ResourceManager on every call and looks the identifier up in the current UI
        /// culture. ResourceManager.GetString returns null for an unknown identifier.
        /// </summary>
        private string GetInternalString(string resourceId)
        {
            var currentAssembly = Assembly.GetAssembly(typeof(PrintConfigureControl));
            var resourceManager = new System.Resources.ResourceManager("Privevex.Noah.InternalComponents.ResourcesInternalComponents", currentAssembly);
            return resourceManager.GetString(resourceId, CultureInfo.CurrentUICulture);
        }

        private bool ConfirmRemoveImage()
        {
            // The question depends on PageSetup: 1 and 2 have their own texts, and any other value
            // uses the third. Button2 makes Cancel the default button.
            System.Windows.Forms.DialogResult result = Noah.NWMessageBox.Show(MsgBoxCaption,
                GetInternalString(Config.PageSetup == 1 ? ResourcesInternalComponents.QueryRemovePFSHeaderImage : (Config.PageSetup == 2 ? ResourcesInternalComponents.QueryRemovePCLPHeaderImage : ResourcesInternalComponents.QueryRemovePCSPHeaderImage)),
                System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxDefaultButton.Button2);

            return (result == System.Windows.Forms.DialogResult.OK);
        }
        /// <summary>
        /// Clears both signature slots without asking for confirmation, and deletes the stored
        /// signature only if a data access object is present.
        /// </summary>
        private void RemoveSignatureClick(object sender, RoutedEventArgs e)
        {
            // must be available!
            if (Config.ImageBitmapRight2 == null && Config.ImageBitmapLeft2 == null)
                return;

            if (ManufacturerDataAccess != null)
                new UserSignature(ManufacturerDataAccess).DeleteData();
            Config.ImageBitmapRight2 = null;
            Config.ImageBitmapLeft2 = null;
        }
        private void ChangeSignatureClick(object sender, RoutedEventArgs e)
        {
            if (ManufacturerDataAccess == null)
                return;

            OpenSignatureDialog();
        }

        private void RemoveHeaderImageClick(object sender, RoutedEventArgs e)
        {
            // must be available!
            if (Config.ImageBitmapHeader == null)
                return;

            if (!ConfirmRemoveImage())
                return;

            Config.ImageBitmapHeader = null;
        }
        private void ChangeHeaderImageClick(object sender, RoutedEventArgs e)
        {
            OpenHeaderImageDialog();
        }
        public List<string> PossiblePageSetups
        {
            get { return _possiblePageSetups; }
        }

        public string SelectedPageSetup
        {
            get { return _selectedPageSetup; }
            // Config.PageSetup is written before the field. A value not in the list makes IndexOf
            // return -1, so PageSetup becomes 0.
            set { Config.PageSetup = _possiblePageSetups.IndexOf(value) + 1; _selectedPageSetup = value; OnPropertyChanged("SelectedPageSetup"); }
        }
        /// <summary>
        /// FirstPageVisibility and AdditionalPagesVisibility are always opposite. Neither raises a
        /// change notification in this control.
        /// </summary>
        public Visibility FirstPageVisibility
        {
            get
            {
                return Config.ShowFirstPageImages ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility AdditionalPagesVisibility
        {
            get
            {
                return Config.ShowFirstPageImages ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }
}
