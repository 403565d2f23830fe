/*
 * Exercises the module's infrastructure pieces one at a time. It covers a journal template's round
 * trip through its blob form and a viewable collection passing on item changes. It also covers
 * confirm and answer parameters carried through events of a real EventAggregator, subscription
 * filtering and unsubscribing, and the static locale resource lookup.
 */
using System;
using System.ComponentModel;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Xunit;

namespace JournalModule.Tests
{
    public class InfrastructureTests
    {
        private class ConfirmEvent : CompositePresentationEvent<ConfirmParam> { }

        [Fact]
        public void JournalTemplateSurvivesBlob()
        {
            JournalTemplate template = new JournalTemplate { Description = "Visit", SortOrder = 20, Active = true, PublicData = new byte[] { 1, 2, 3 } };
            template.LastModified = new DateTime(2020, 5, 6, 7, 8, 9);

            // The template is written with ToBlob and read back with FromBlob, and every field set
            // above must survive the round trip, along with the generated Id.
            JournalTemplate read = JournalTemplate.FromBlob(template.ToBlob());

            Assert.Equal(template.Id, read.Id);
            Assert.Equal(template.LastModified, read.LastModified);
            Assert.Equal("Visit", read.Description);
            Assert.Equal(20, read.SortOrder);
            Assert.True(read.Active);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.PublicData);
        }

        private class Item : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public void Change() { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name")); }
        }

        [Fact]
        public void ViewableCollectionPassesItemChangesOnUntilCleared()
        {
            ViewableCollection<Item> collection = new ViewableCollection<Item>();
            Item item = new Item();
            collection.Add(item);
            int changes = 0;
            // The handler is attached after Add, so only later events count. The first Change is
            // passed on as one collection change and Clear raises a second. The Change after Clear
            // is not passed on, which gives 2.
            collection.CollectionChanged += (s, e) => changes++;

            item.Change();
            collection.Clear();
            item.Change();

            Assert.Equal(2, changes);
        }

        [Fact]
        public void ConfirmParamKeepsOneRefusal()
        {
            EventAggregator eventAggregator = new EventAggregator();
            // Subscribers run in subscription order, so Fail comes before MarkAsHandled. Confirmed
            // staying false shows that a later MarkAsHandled does not undo an earlier refusal.
            eventAggregator.GetEvent<ConfirmEvent>().Subscribe(p => p.Fail());
            eventAggregator.GetEvent<ConfirmEvent>().Subscribe(p => p.MarkAsHandled());
            ConfirmParam param = new ConfirmParam();

            eventAggregator.GetEvent<ConfirmEvent>().Publish(param);

            Assert.False(param.Confirmed);
        }

        [Fact]
        public void GetParamBringsAnswerBackOrKeepsDefault()
        {
            EventAggregator eventAggregator = new EventAggregator();
            GetParam<int> unanswered = new GetParam<int>(-1);
            // This is published before anyone subscribes, so nothing answers and Value keeps the
            // -1 given to the constructor. The answered param gets 42 because delivery finishes
            // before Publish returns.
            eventAggregator.GetEvent<DoSaveAction>().Publish(unanswered);
            eventAggregator.GetEvent<DoSaveAction>().Subscribe(p => p.Value = 42);
            GetParam<int> answered = new GetParam<int>(-1);

            eventAggregator.GetEvent<DoSaveAction>().Publish(answered);

            Assert.Equal(-1, unanswered.Value);
            Assert.Equal(42, answered.Value);
        }

        [Fact]
        public void FilteredOrUnsubscribedSubscriberGetsNothing()
        {
            EventAggregator eventAggregator = new EventAggregator();
            int filtered = 0, unsubscribed = 0;
            // The filter passes only payloads with a non-null Value, so the null payload published
            // below never reaches this action. The second subscription is removed by its token
            // before publishing.
            eventAggregator.GetEvent<DoSetAction>().Subscribe(p => filtered++, ThreadOption.PublisherThread, true, p => p.Value != null);
            SubscriptionToken token = eventAggregator.GetEvent<DoSetAction>().Subscribe(p => unsubscribed++);
            eventAggregator.GetEvent<DoSetAction>().Unsubscribe(token);

            eventAggregator.GetEvent<DoSetAction>().Publish(new DoParam<NoahAction>(null));

            Assert.Equal(0, filtered);
            Assert.Equal(0, unsubscribed);
        }

        [Fact]
        public void LookedUpKeyGivesItsEnglishTextAndUnknownKeyItself()
        {
            // 1033 is the US English locale id. A known key gives its text, and an unknown key
            // comes back unchanged.
            LocaleResourceWrapper.Initialize(typeof(LocaleResourceWrapper).Assembly);

            Assert.Equal("Save", LocaleResourceWrapper.GetResource("MODULE_WINDOW_BUTTON_SAVE", 1033));
            Assert.Equal("NoSuchKey", LocaleResourceWrapper.GetResource("NoSuchKey", 1033));
        }
    }
}
