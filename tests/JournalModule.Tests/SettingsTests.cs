/*
 * Tests that the settings template manager reorders, deactivates and deletes journal templates,
 * and stores them through ModuleAPIService. xUnit builds a new class instance for each test, so
 * every test starts from the same three seeded templates in a fresh service. OpenManager builds a
 * new view model over that shared service and aggregator, so a second manager reads back whatever
 * the first one stored.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Noah;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.ViewModel;
using Unity;
using Xunit;

namespace JournalModule.Tests
{
    /// <summary>
    /// The template manager of the settings window against the Noah stand-in. The archive and
    /// print pages cannot run here: their view models name WPF types (ModuleConfiguration's
    /// WindowState, Visibility).
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// The same aggregator goes to the service and to every manager, so a page-switch event
        /// published by a test reaches the open manager.
        /// </summary>
        private readonly EventAggregator _eventAggregator = new EventAggregator();
        private readonly ModuleAPIService _service;

        public SettingsTests()
        {
            _service = new ModuleAPIService(_eventAggregator, new UnityContainer(), new NoahHost());
            // Stored out of order, with the gaps Add leaves (steps of 10).
            _service.SaveJournalTemplates(new List<JournalTemplate>
            {
                new JournalTemplate { CategoryId = 1, Description = "History", SortOrder = 30, Active = true },
                new JournalTemplate { CategoryId = 2, Description = "Test", SortOrder = 10, Active = true },
                new JournalTemplate { CategoryId = 3, Description = "Fitting", SortOrder = 20, Active = true }
            });
        }

        private TemplateManagerViewModel OpenManager()
        {
            return new TemplateManagerViewModel(_service, _eventAggregator);
        }

        /// <summary>
        /// Reduces the list to descriptions so the displayed order can be compared as one array.
        /// </summary>
        private static string[] Order(TemplateManagerViewModel manager)
        {
            return manager.Templates.Select(t => t.Description).ToArray();
        }

        [Fact]
        public void UpDownAndActiveAreStoredByOkAndReadBackInSortOrder()
        {
            TemplateManagerViewModel manager = OpenManager();
            // The stored values 10, 20 and 30 put Test, Fitting and History in that order, not the
            // order they were saved in.
            Assert.Equal(new[] { "Test", "Fitting", "History" }, Order(manager));

            manager.SelectedTemplate = manager.Templates.Single(t => t.Description == "History");
            manager.UpCommand.Execute(null);
            manager.UpCommand.Execute(null);
            // History moves from index 2 to 1, then to 0; the third Up at the top leaves it in
            // place.
            manager.UpCommand.Execute(null);
            Assert.Equal(new[] { "History", "Test", "Fitting" }, Order(manager));

            manager.SelectedTemplate = manager.Templates.Single(t => t.Description == "Test");
            manager.DownCommand.Execute(null);
            // Test goes from index 1 to 2. ActiveCommand then clears its Active flag, and the
            // selection stays on Test.
            manager.ActiveCommand.Execute(null);
            Assert.Equal(new[] { "History", "Fitting", "Test" }, Order(manager));
            Assert.Equal("Test", manager.SelectedTemplate.Description);

            Assert.True(manager.OkCommand.CanExecute(null));
            manager.OkCommand.Execute(null);

            TemplateManagerViewModel reloaded = OpenManager();
            Assert.Equal(new[] { "History", "Fitting", "Test" }, Order(reloaded));
            // After the save each template has its own SortOrder, so the read-back order is not
            // left to ties.
            Assert.Equal(3, reloaded.Templates.Select(t => t.SortOrder).Distinct().Count());
            Assert.False(reloaded.Templates.Single(t => t.Description == "Test").Active);
            // A freshly loaded manager has nothing pending, so Ok starts disabled.
            Assert.False(reloaded.OkCommand.CanExecute(null));
        }

        [Fact]
        public void DeleteRemovesTheStoredTemplateAndKeepsTheOrderOfTheOthers()
        {
            TemplateManagerViewModel manager = OpenManager();
            manager.SelectedTemplate = manager.Templates.Single(t => t.Description == "Fitting");

            manager.DeleteCommand.Execute(null);

            // Fitting sat at index 1, so the selection moves to History, which follows it in the
            // list.
            Assert.Equal("History", manager.SelectedTemplate.Description);
            Assert.Equal(new[] { "Test", "History" }, Order(manager));
            // A new manager shows the deletion without Ok being run, so Delete stores at once.
            Assert.Equal(new[] { "Test", "History" }, Order(OpenManager()));
        }

        [Fact]
        public void SwitchingPagesDropsWhatWasNotStored()
        {
            TemplateManagerViewModel manager = OpenManager();
            manager.SelectedTemplate = manager.Templates.Single(t => t.Description == "History");
            manager.UpCommand.Execute(null);

            // The manager drops the unstored move of History and goes back to the stored order,
            // with nothing pending.
            _eventAggregator.GetEvent<PrepareSwitchSettingsType>().Publish(new PrepareParam { Sender = this });

            Assert.Equal(new[] { "Test", "Fitting", "History" }, Order(manager));
            Assert.False(manager.IsDirty);
        }
    }
}
