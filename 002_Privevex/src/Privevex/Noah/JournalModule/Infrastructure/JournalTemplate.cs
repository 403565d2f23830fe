using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using log4net;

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

        private bool _active;
        private int _sortOrder;
        private string _description;
        private byte[] _publicData;



        private Guid _id;
        public Guid Id
        {
            get { return _id; }
            private set { _id = value; }
        }

        private DateTime _lastModified;
        public DateTime LastModified
        {
            get { return _lastModified; }
            private set { _lastModified = value; }
        }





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
            JournalTemplate journalTemplate = (JournalTemplate)serializer.Deserialize(sr);
            return journalTemplate;
        }

    }
}
