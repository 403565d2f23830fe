using System.Collections.Generic;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.View
{
    /// <summary>
    /// What the template dialog works on: the categories offered and the template edited.
    /// </summary>
    public class TemplateManagerDialog
    {
        public List<JournalTemplate> Templates { get; set; }
        public JournalTemplate Template { get; set; }
        public bool IsNew { get; set; }
    }
}
