using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Windows;

namespace JournalModule.Infrastructure
{
    /// <summary>
    /// Window position, size, state and font are kept as XML; the nullable fields stay empty when
    /// no value was stored.
    /// </summary>
    public class ModuleConfiguration
    {
        /// <summary>
        /// Public default Constructor for XmlSerializer
        /// Don't remove!
        /// </summary>
        public ModuleConfiguration()
        {
        }

        private Nullable<double> _left;
        private Nullable<double> _top;
        private Nullable<double> _height;
        private Nullable<double> _width;
        private WindowState _windowState;
        private String _fontFamily;
        private Nullable<double> _fontSize;

        private Nullable<int> _version;
        public Nullable<int> Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public Nullable<double> Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public Nullable<double> Top
        {
            get { return _top; }
            set { _top = value; }
        }

        public Nullable<double> Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public Nullable<double> Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public WindowState WindowState
        {
            get { return _windowState; }
            set { _windowState = value; }
        }

        public String FontFamily
        {
            get { return _fontFamily; }
            set { _fontFamily = value; }
        }

        public Nullable<double> FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        /// <summary>
        /// Archive settings: whether archived versions of entries are listed, and whether entries
        /// from earlier days may be edited.
        /// </summary>
        public bool ShowArchived { get; set; }
        public bool EditOldActionsAllowed { get; set; }

        /// <summary>
        /// Text templates offered in the editor, with the filter that applies them: the active
        /// journal templates, which are stored on their own and not with the configuration.
        /// </summary>
        [XmlIgnore]
        public List<TemplateEntry> Templates { get; set; } = new List<TemplateEntry>();
        public bool FilterWhenRequired { get; set; }
        public bool DeleteFiltered { get; set; }
        public String FilterName { get; set; }
        public byte[] DefaultTemplate { get; set; }

        /// <summary>
        /// The folder picture shown with the templates; it is not stored.
        /// </summary>
        [XmlIgnore]
        public object FolderImageBlob { get; set; }

        public byte[] ToByteArray()
        {
            StringWriter sw = new StringWriter();
            XmlSerializer serializer = new XmlSerializer(typeof(ModuleConfiguration));
            serializer.Serialize(sw, this);
            sw.Close();
            return Encoding.UTF8.GetBytes(sw.ToString());
        }

        /// <summary>
        /// Expects UTF-8 XML as written by ToByteArray.
        /// </summary>
        public static ModuleConfiguration FromByteArray(byte[] ba)
        {
            StringReader sr = new StringReader(Encoding.UTF8.GetString(ba));
            XmlSerializer serializer = new XmlSerializer(typeof(ModuleConfiguration));
            ModuleConfiguration mc = (ModuleConfiguration)serializer.Deserialize(sr);
            // Only Left and Top are clamped; Height, Width and FontSize come back exactly as
            // stored.
            mc.CheckDimensions();
            return mc;
        }

        /// <summary>
        /// Negative coordinates are raised to 0, for example Left -120 becomes 0, while null values
        /// stay null.
        /// </summary>
        private void CheckDimensions()
        {
            if (Left.HasValue && Left.Value < 0)
                Left = 0;
            if (Top.HasValue && Top.Value < 0)
                Top = 0;
        }
    }
}
