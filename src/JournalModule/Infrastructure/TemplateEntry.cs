using System;

namespace JournalModule.Infrastructure
{
    /// <summary>
    /// One text template of the module configuration.
    /// </summary>
    public class TemplateEntry
    {
        public String FilterValues { get; set; }
        public String JournalText { get; set; }
    }
}
