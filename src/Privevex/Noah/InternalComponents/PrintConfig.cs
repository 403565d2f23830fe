using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Privevex.Noah.NoahModel;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// The page setup and print settings. Stored as XML by DataAccessHandler; the header image is
    /// stored as PNG bytes, the signature images are stored per user elsewhere.
    /// </summary>
    public class PrintConfig : INotifyPropertyChanged
    {
        private int _pageSetup;
        private BitmapImage _imageBitmapHeader;
        private BitmapImage _imageBitmapLeft2;
        private BitmapImage _imageBitmapRight2;

        public PrintConfig()
        {
            _pageSetup = 1;
            Parameters = new List<ParamStruct>();
            HeaderLinks = new List<LinkStruct>();
            ShowFirstPageImages = true;
            NoCopies = 1;
            PixelSizeX = 793.7;
            MarginX = 0.5;
            MarginY = 0.5;
            XslSheetLayout = "NOAH4_DATE,JournalRtf,NOAH4_ATTACHED_FILES";
            PrintFontSize = 10;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 1-based page setup, 1..3; other values are ignored.
        /// </summary>
        public int PageSetup
        {
            get { return _pageSetup; }
            set
            {
                if (value < 1 || value > 3 || value == _pageSetup)
                    return;
                _pageSetup = value;
                OnPropertyChanged("PageSetup");
            }
        }

        /// <summary>
        /// The text for a ResourcesInternalComponents key; the key itself when it has none.
        /// </summary>
        public string GetInternalString(string id)
        {
            return ResourcesInternalComponents.ResourceManager.GetString(id) ?? id;
        }

        public string PathHeaderFolder { get; set; }
        public string FileHeaderName { get; set; }

        [XmlIgnore]
        public BitmapImage ImageBitmapHeader
        {
            get { return _imageBitmapHeader; }
            set { _imageBitmapHeader = value; OnPropertyChanged("ImageBitmapHeader"); }
        }

        /// <summary>
        /// The header image as PNG bytes, so it is stored with the configuration.
        /// </summary>
        public byte[] ImageHeaderData
        {
            get { return ManufacturerData.ImageToBuffer(ImageBitmapHeader); }
            set { ImageBitmapHeader = ManufacturerData.ImageFromBuffer(value); }
        }

        [XmlIgnore]
        public BitmapImage ImageBitmapLeft2
        {
            get { return _imageBitmapLeft2; }
            set { _imageBitmapLeft2 = value; OnPropertyChanged("ImageBitmapLeft2"); }
        }

        [XmlIgnore]
        public BitmapImage ImageBitmapRight2
        {
            get { return _imageBitmapRight2; }
            set { _imageBitmapRight2 = value; OnPropertyChanged("ImageBitmapRight2"); }
        }

        public int Signature { get; set; }
        public List<ParamStruct> Parameters { get; set; }
        public List<LinkStruct> HeaderLinks { get; set; }
        public bool ShowFirstPageImages { get; set; }
        public int ConfirmFirst { get; set; }
        public int NoCopies { get; set; }
        /// <summary>
        /// Page width in 1/96 inch.
        /// </summary>
        public double PixelSizeX { get; set; }
        /// <summary>
        /// Margins in inches.
        /// </summary>
        public double MarginX { get; set; }
        public double MarginY { get; set; }
        /// <summary>
        /// Comma list of the printed column names.
        /// </summary>
        public string XslSheetLayout { get; set; }
        public double PrintFontSize { get; set; }
        public int PrintPrivateSpecialty { get; set; }
        public bool PrintPrivateText { get; set; }
        public bool PrintWord { get; set; }
        public int CloseNoahAfterPrint { get; set; }
    }
}
