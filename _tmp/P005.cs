// Temporary declarations of the part-005 types the other parts use, while part 005 is left out of the build (see JournalModule.csproj).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace Privevex.Noah.InternalComponents
{
    public enum PatientMemberName { None, Address1, Address2, PostalCode, City, BirthDate, SSNumber, Referral, Province, PatientCode1, PatientCode2, PatientCode4, Country, Prefecture, Address, GuardianName, KanaGuardianName, Note1, Note2, Note3, KanaName, Birthday, BloodType, StartVisitDate, TelNo, MobileNo, FaxNo, FamilyGroup }
    public enum ComponentName { JournalModule }
    public interface IManufacturerDataAccess
    {
        void SaveSignature(BitmapImage image, Privevex.Noah.NoahModel.RefreshData input, out Privevex.Noah.NoahModel.ExecResult result);
        bool GetSignature(int userId, PrintConfig config, out Privevex.Noah.NoahModel.RefreshData output, out Privevex.Noah.NoahModel.ExecResult result);
        byte[] GetData(string key); void PutData(string key, byte[] data); void DeleteData(string key);
    }
    public class PrintConfig : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public int ConfirmFirst { get; set; } public int NoCopies { get; set; } public double PixelSizeX { get; set; } public double MarginX { get; set; } public double MarginY { get; set; }
        public string XslSheetLayout { get; set; } public double PrintFontSize { get; set; } public int PrintPrivateSpecialty { get; set; } public bool PrintPrivateText { get; set; } public bool PrintWord { get; set; } public int CloseNoahAfterPrint { get; set; }
    }
    public class SearchTextBox : TextBox { public static readonly RoutedEvent SearchEvent = EventManager.RegisterRoutedEvent("Search", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox)); public event RoutedEventHandler Search { add { AddHandler(SearchEvent, value); } remove { RemoveHandler(SearchEvent, value); } } }
    public static class ContentElementHelper { public static object GetContentElementFromPoint(ListView listView, Point point) => null; }
    public static class CompanyLocaleManager { public static string GetString(string a, string k, int l) => null; }
    public class StatusBarControl : UserControl { public System.Windows.Input.ICommand MixedViewCommand { get; set; } public System.Windows.Input.ICommand DetailViewCommand { get; set; } public System.Windows.Input.ICommand HelpCommand { get; set; } public System.Windows.Input.ICommand SettingsCommand { get; set; } public System.Windows.Input.ICommand AboutModuleCommand { get; set; } }
    public class UserSignature { public UserSignature(IManufacturerDataAccess manufacturerDataAccess) { } public void PutData(BitmapImage Signature) { } public BitmapImage GetData() => null; public void DeleteData() { } }
    public class PrintConfigureControl : UserControl { }
    public class DatePickerControl : DatePicker { }
}
namespace Privevex.Noah.NoahModel
{
    public enum LockTransactionMode { LockManual } public enum DataAccessCheckKind { NoDataAccessCheck } public enum eMethodCallbackResult { OK, Cancel, Error }
    public class RefreshData { public LockTransactionMode TransactionMode { get; set; } public DataAccessCheckKind CheckKind { get; set; } public BitmapImage UserSignatureImage { get; set; } }
    public class ExecResult { public eMethodCallbackResult Result { get; set; } public string ErrorMessage { get; set; } public void Report() { } }
    public static class UserData { public static CurrentUser User { get; set; } = new CurrentUser(); } public class CurrentUser { public int UserId { get; set; } }
}
namespace Privevex.Noah.ExternalComponents
{
    public enum GenderEnum { Male, Female, Unknown, Empty }
    public class ViewModelBase : INotifyPropertyChanged { public event PropertyChangedEventHandler PropertyChanged; protected void OnPropertyChanged(string n) { } }
}
namespace Privevex.Noah
{
    public class RelayCommand : System.Windows.Input.ICommand
    {
        public RelayCommand(Action<object> e) { } public RelayCommand(Action e) { } public RelayCommand(Action e, Func<bool> c) { }
        public event EventHandler CanExecuteChanged; public bool CanExecute(object p) => true; public void Execute(object p) { }
    }
}
namespace Privevex.Noah.InternalComponents.Extentions
{
    public static class MessageBoxEx
    {
        public static MessageBoxResult Show(Window o, string m, MessageBoxButton b, MessageBoxImage i) => 0;
        public static MessageBoxResult Show(Window o, string m, string c, MessageBoxButton b, MessageBoxImage i) => 0;
        public static MessageBoxResult Show(Window o, string m, string c, MessageBoxButton b, MessageBoxImage i, int l) => 0;
        public static MessageBoxResult Show(Window o, string m, string c, MessageBoxButton b, MessageBoxImage i, int l, string t) => 0;
    }
    public static class IconExtensions { public static ImageSource ToImageSource(this System.Drawing.Icon icon) => null; }
    public static class StringExtensions { public static char ToChar(this string v) => v[0]; }
}
namespace Privevex.Noah.InternalComponents.Constants
{
    public enum ActionCodes { Text = 'T', Noah2 = 'N', Photo = 'F', Signature = 'S', ScreenShot = 'C', ScannedDocument = 'D', Image = 'I' }
    public static class Trees { public const string AlwaysPrivateFamily = "Private"; }
}
