/*
 * Checks ViewMappings through IViewMappings: a view-model type registered with a window type
 * resolves to that window type, and an unregistered view-model type resolves to null.
 */
using Privevex.Noah.JournalModule.CustomMessageService;
using Xunit;

namespace JournalModule.Tests
{
    public class DialogTests
    {
        private class EntryViewModel { }

        private class OtherViewModel { }

        private class EntryWindow { }

        [Fact]
        public void ViewMappingsResolvesRegisteredWindowType()
        {
            IViewMappings mappings = new ViewMappings();
            mappings.Register(typeof(EntryViewModel), typeof(EntryWindow));

            Assert.Equal(typeof(EntryWindow), mappings.Resolve(typeof(EntryViewModel)));
            Assert.Null(mappings.Resolve(typeof(OtherViewModel)));
        }
    }
}
