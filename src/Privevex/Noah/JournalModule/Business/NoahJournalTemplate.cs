using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Business
{
    /// <summary>
    /// Business rules that tie journal entries to text templates.
    /// </summary>
    public static class NoahJournalTemplate
    {
        private static byte[] _templateImage;

        /// <summary>
        /// The picture shown with templates that have none of their own.
        /// </summary>
        public static void SetTemplateImageFromBlob(byte[] blob)
        {
            _templateImage = blob;
        }

        /// <summary>
        /// The templates for an entry: the given one, or else the text the saved entry holds.
        /// With onlyActive an inactive template is left out.
        /// </summary>
        public static List<JournalTemplate> GetJournalTemplate(NoahAction action, int entityId, ModuleConfiguration config, JournalTemplate template, bool onlyActive)
        {
            List<JournalTemplate> templates = new List<JournalTemplate>();
            if (template != null)
            {
                JournalTemplate copy = new JournalTemplate(template.ModuleType);
                copy.Assign(template);
                templates.Add(copy);
            }
            else if (entityId != 0 && action.PublicData != null)
            {
                string text = NoahEntityBytes.EntityDataToText(action.PublicData);
                templates.Add(new JournalTemplate(0) { Description = action.Description, JournalText = Encoding.Unicode.GetBytes(text) });
            }
            return templates.Where(t => !onlyActive || t.Active).ToList();
        }

        /// <summary>
        /// Gives a template taken into an entry the shared picture when it has none.
        /// </summary>
        public static void AddNoahJournalTemplate(JournalTemplate template)
        {
            if (template.Image == null && _templateImage != null)
                template.Image = new MemoryStream(_templateImage);
        }

        /// <summary>
        /// The template as it is stored with an entry, naming the configured template it came from.
        /// </summary>
        public static JournalTemplate GetBusinessJournalTemplate(JournalTemplate template, ModuleConfiguration config, string library, string name)
        {
            JournalTemplate businessTemplate = new JournalTemplate(template.ModuleType);
            businessTemplate.Assign(template);
            businessTemplate.Library = library;
            businessTemplate.Name = name;
            return businessTemplate;
        }
    }
}
