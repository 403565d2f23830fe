using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    [Serializable]
    public class JournalTemplate
    {
        public JournalTemplate()
        {
            // Every new template gets a fresh Id; Clone and deserialization overwrite it
            // afterwards.
            Id = Guid.NewGuid();
        }

        public JournalTemplate(int moduleType) : this()
        {
            ModuleType = moduleType;
        }

        private bool _active;
        private int _sortOrder;
        private string _description;
        private byte[] _publicData;
        private DateTime _lastModified;

        private Guid _id;
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 1 for a template taken from the module configuration, 0 for one made from a note.
        /// </summary>
        public int ModuleType { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public bool Deleted { get; set; }

        /// <summary>
        /// The template text as UTF-16 bytes.
        /// </summary>
        public byte[] JournalText { get; set; }
        public byte[] JournalTextRTF { get; set; }

        /// <summary>
        /// The template text as a string.
        /// </summary>
        [XmlIgnore]
        public string JournalTextStr
        {
            get { return JournalText == null ? null : Encoding.Unicode.GetString(JournalText); }
            set { JournalText = value == null ? null : Encoding.Unicode.GetBytes(value); }
        }

        /// <summary>
        /// The library and name of the configured template this one was made from.
        /// </summary>
        public string Library { get; set; }
        public string Name { get; set; }
        public string FilterValues { get; set; }
        public string[] mailHeaderInfo { get; set; }

        /// <summary>
        /// The formatted document saved as XAML; it is not part of the blob.
        /// </summary>
        [XmlIgnore]
        public Stream Image { get; set; }

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                // Each public setter stamps LastModified with local time, including setters called
                // by XmlSerializer while reading.
                LastModified = DateTime.Now;
            }
        }

        public int SortOrder
        {
            get { return _sortOrder; }
            set
            {
                _sortOrder = value;
                LastModified = DateTime.Now;
            }
        }

        public String Description
        {
            get { return _description; }
            set
            {
                _description = value;
                LastModified = DateTime.Now;
            }
        }


        /// <summary>
        /// All public data is serialized in a byte array and stored in the database.
        /// </summary>
        public byte[] PublicData
        {
            get { return _publicData; }
            set
            {
                _publicData = value;
                LastModified = DateTime.Now;
            }
        }

        /// <summary>
        /// Declared after the stamping setters, so XmlSerializer reads it last and the stored value
        /// survives FromBlob.
        /// </summary>
        public DateTime LastModified
        {
            get { return _lastModified; }
            set { _lastModified = value; }
        }


        public JournalTemplate Clone()
        {
            // The initializer sets LastModified last, after the other setters have stamped it with
            // the current time, so the clone keeps the source's timestamp. The PublicData array is
            // shared, not copied.
            return new JournalTemplate()
            {
                PublicData = this.PublicData,
                Id = this.Id,
                Description = this.Description,
                Active = this.Active,
                SortOrder = this.SortOrder,
                LastModified = this.LastModified
            };
        }

        /// <summary>
        /// Copies every field of the given template into this one, so bindings to this object keep
        /// working.
        /// </summary>
        public void Assign(JournalTemplate template)
        {
            PublicData = template.PublicData;
            Id = template.Id;
            Description = template.Description;
            Active = template.Active;
            SortOrder = template.SortOrder;
            ModuleType = template.ModuleType;
            CategoryId = template.CategoryId;
            CategoryName = template.CategoryName;
            Deleted = template.Deleted;
            JournalText = template.JournalText;
            JournalTextRTF = template.JournalTextRTF;
            Library = template.Library;
            Name = template.Name;
            FilterValues = template.FilterValues;
            mailHeaderInfo = template.mailHeaderInfo;
            Image = template.Image;
            LastModified = template.LastModified;
        }

        /// Serialize all relevant data to a EntryBlob before the save to the database.
        public byte[] ToBlob()
        {
            // The XML is written to a UTF-16 string first and then encoded as UTF-8, so FromBlob
            // must decode with UTF-8 as well.
            StringWriter sw = new StringWriter();
            XmlSerializer serializer = new XmlSerializer(typeof(JournalTemplate));
            serializer.Serialize(sw, this);
            sw.Close();
            return Encoding.UTF8.GetBytes(sw.ToString());
        }

        /// Deserialize all relevant data from a blob. The blob is read from the database.
        public static JournalTemplate FromBlob(byte[] blob)
        {
            // Deserializing the entry
            StringReader sr = new StringReader(Encoding.UTF8.GetString(blob));
            XmlSerializer serializer = new XmlSerializer(typeof(JournalTemplate));
            // During deserialization the setters run and restamp LastModified, so the stored value
            // holds only if its element is read after the others.
            return (JournalTemplate)serializer.Deserialize(sr);
        }

    }
}
