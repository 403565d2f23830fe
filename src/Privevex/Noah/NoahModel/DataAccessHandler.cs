using Privevex.Noah.InternalComponents;

namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// Stores the print configuration as manufacturer data, with the versioned header of
    /// ManufacturerData, under one key.
    /// </summary>
    public static class DataAccessHandler
    {
        private const int PrintConfigVersion = 1;

        /// <summary>
        /// The store of the data layer; the start sets it.
        /// </summary>
        public static IManufacturerDataAccess ManufacturerDataAccess { get; set; }

        private static string PrintConfigKey
        {
            get { return Util.MakeManufacturerSetupKey(ManufacturerDataType.PrintConfig, ComponentName.JournalModule, null); }
        }

        /// <summary>
        /// The stored configuration, else a new one with the defaults.
        /// </summary>
        public static PrintConfig GetPrintConfig()
        {
            byte[] data = ManufacturerDataAccess != null ? ManufacturerDataAccess.GetData(PrintConfigKey) : null;
            if (data == null)
                return new PrintConfig();
            int version;
            byte[] md5;
            byte[] xml = ManufacturerData.GetDataFromByteArrayWithHeader("DataAccessHandler.GetPrintConfig", data, out version, out md5);
            return (PrintConfig)ManufacturerData.DecodeObjectXMLByteArray(xml, typeof(PrintConfig));
        }

        /// <summary>
        /// Stores config with the given parameters; config itself keeps its own Parameters.
        /// </summary>
        internal static void PutPrintConfig(PrintConfig config, System.Collections.Generic.List<ParamStruct> parameters)
        {
            var ownParameters = config.Parameters;
            config.Parameters = parameters;
            try
            {
                ManufacturerDataAccess.PutData(PrintConfigKey, ManufacturerData.MakeArrayWithHeader("DataAccessHandler.PutPrintConfig", PrintConfigVersion, config));
            }
            finally
            {
                config.Parameters = ownParameters;
            }
        }

        /// <summary>
        /// Copies the default settings into config; the signature images, stored per user, stay.
        /// </summary>
        public static void ResetToDefaultPrintConfig(PrintConfig config)
        {
            PrintConfig defaults = new PrintConfig();
            config.PageSetup = defaults.PageSetup;
            config.PathHeaderFolder = defaults.PathHeaderFolder;
            config.FileHeaderName = defaults.FileHeaderName;
            config.ImageBitmapHeader = defaults.ImageBitmapHeader;
            config.Signature = defaults.Signature;
            config.Parameters = defaults.Parameters;
            config.HeaderLinks = defaults.HeaderLinks;
            config.ShowFirstPageImages = defaults.ShowFirstPageImages;
            config.ConfirmFirst = defaults.ConfirmFirst;
            config.NoCopies = defaults.NoCopies;
            config.PixelSizeX = defaults.PixelSizeX;
            config.MarginX = defaults.MarginX;
            config.MarginY = defaults.MarginY;
            config.XslSheetLayout = defaults.XslSheetLayout;
            config.PrintFontSize = defaults.PrintFontSize;
            config.PrintPrivateSpecialty = defaults.PrintPrivateSpecialty;
            config.PrintPrivateText = defaults.PrintPrivateText;
            config.PrintWord = defaults.PrintWord;
            config.CloseNoahAfterPrint = defaults.CloseNoahAfterPrint;
        }
    }
}
