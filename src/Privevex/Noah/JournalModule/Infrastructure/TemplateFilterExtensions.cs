using System.Collections.Generic;
using System.Linq;
using System.Text;
using JournalModule.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.JournalModule.Business;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public static class TemplateFilterExtensions
    {
        /// <summary>
        /// The configured templates whose comma-separated filter names the action's element type,
        /// or that have no filter.
        /// </summary>
        public static IEnumerable<JournalTemplate> GetListBasedOnFilter(this IEventAggregator eventAggregator, NoahAction action, ModuleConfiguration config)
        {
            return config.Templates
                .Where(x => string.IsNullOrEmpty(x.FilterValues) || x.FilterValues.Split(',').Contains(action.ElementType))
                .Select(x => new JournalTemplate(1) { FilterValues = x.FilterValues, JournalText = Encoding.Unicode.GetBytes(x.JournalText) });
        }
    }
}
