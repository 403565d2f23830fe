/*
 * Drives the journal window's view models the way the window would. It publishes set and save
 * events on the shared aggregator, then reads the results back from the service or the view
 * models. Save publishes the prepare, do and did save events in turn. It returns the id that a
 * DoSaveAction subscriber wrote into the GetParam. The tests cover filtering the entry list,
 * creating an entry with a subject and date, and storing and removing an attached file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using PRIVEVEX.Privevex.Noah.BusinessJournal.Modules.Business;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.ViewModel;
using Xunit;

namespace JournalModule.Tests
{
    /// <summary>
    /// The journal window's jobs as far as they run here: the view models with the module API
    /// service against the Noah stand-in, joined by the real event aggregator.
    /// </summary>
    public class JournalWindowTests : NoahTestsBase
    {
        private static string Text(NoahAction action)
        {
            // PublicData holds the entry as a blob; this decodes it back to the journal text.
            return NoahEntityBytes.EntityDataToText(action.PublicData);
        }

        /// <summary>
        /// What the save button sets off, the editor's part (its text and id) given straight to the
        /// service, since the editor needs WPF.
        /// </summary>
        private int Save(NoahAction entry, string text)
        {
            _service.SetActionId(entry.Id);
            _service.SetpublicBlob(text);
            _eventAggregator.GetEvent<PrepareSaveAction>().Publish(new PrepareParam());
            // Starts at 0, so a save that no subscriber answers returns 0.
            GetParam<int> save = new GetParam<int>(0);
            _eventAggregator.GetEvent<DoSaveAction>().Publish(save);
            _eventAggregator.GetEvent<DidSaveAction>().Publish(new DidParam());
            return save.Value;
        }

        [Fact]
        public void EntryListFiltersBySubjectAndText()
        {
            ActionListViewModel list = new ActionListViewModel(null, _service, _eventAggregator);
            _service.SetDescription("Fitting");
            _service.SetpublicBlob("Left ear fitted.");
            int fitting = _service.SaveAction();
            // Resets the action id so the next SaveAction makes a second entry; the test expects
            // two distinct ids.
            _service.SetActionId(0);
            _service.SetDescription("Check-up");
            _service.SetpublicBlob("Complains of tinnitus.");
            int checkUp = _service.SaveAction();
            // Connecting loads both saved entries into the list created above.
            _service.Connect2Noah();

            // Matching ignores case and looks at both text and subject. TINNITUS finds the
            // check-up's text. fitting finds the other entry's subject but not its text, which
            // says fitted.
            list.FilterText = "TINNITUS";
            Assert.Equal(new[] { checkUp }, list.Actions.Select(e => e.RecordID));

            list.FilterText = "fitting";
            Assert.Equal(new[] { fitting }, list.Actions.Select(e => e.RecordID));

            list.FilterText = "";
            Assert.Equal(2, list.Actions.Count);
        }

        [Fact]
        public void NewEntrySavedThroughTheSaveEventsIsListedWithItsSubjectDateAndText()
        {
            DateTime date = new DateTime(2024, 3, 4, 9, 30, 0);
            DatePickerSubjectViewModel dateSubject = new DatePickerSubjectViewModel(null, _service, _eventAggregator);
            ActionListViewModel list = new ActionListViewModel(null, _service, _eventAggregator);
            NoahAction entry = new NoahActionModel { ElementType = "T", CreateDateTime = date };
            // DoSetAction makes this unsaved entry the one the view models edit, so the subject
            // set next marks the list dirty.
            _eventAggregator.GetEvent<DoSetAction>().Publish(new DoParam<NoahAction>(entry));

            dateSubject.Subject = "Fitting";
            Assert.True(list.IsDirty);
            int id = Save(entry, "Left ear fitted.");

            LogEntry saved = Assert.Single(list.Actions);
            Assert.Equal(id, saved.RecordID);
            Assert.Equal("Fitting", saved.Action.Description);
            Assert.Equal(date, saved.Action.CreateDateTime);
            Assert.Equal("Left ear fitted.", Text(saved.Action));
        }

        [Fact]
        public void AttachedFileIsStoredWithTheEntrysSaveAndADeletedOneIsRemoved()
        {
            AttachedFilesViewModel files = new AttachedFilesViewModel(null, _service, _eventAggregator);
            _service.SetDescription("Audiogram");
            NoahAction entry = new NoahAction { Id = _service.SaveAction() };
            _eventAggregator.GetEvent<DoSetAction>().Publish(new DoParam<NoahAction>(entry));
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(path, "scan");

            files.Files.Add(new AttachedFile(path, files));
            Save(entry, "");

            NoahAction stored = Assert.Single(_service.GetAttachedFileActionsForPatient(entry));
            Assert.Equal(Path.GetFileName(path), stored.Description);
            Assert.Equal(Encoding.UTF8.GetBytes("scan"), stored.PublicData);
            Assert.Equal(ModuleInfo.AttachedFileCode, stored.CommandCode);
            Assert.Equal(ModuleInfo.AttachedFileFormat, stored.FormatCode);
            // The target path runs through the attached file as if it were a folder, so SaveAs
            // must fail with an IOException.
            Assert.ThrowsAny<IOException>(() => files.Files.Single().SaveAs(Path.Combine(path, "copy.txt")));

            // The entry is set again after the save, and then its one file is deleted; the next
            // save removes the stored file action.
            _eventAggregator.GetEvent<DoSetAction>().Publish(new DoParam<NoahAction>(entry));
            files.Files.Single().DeleteFileCommand.Execute(null);
            Assert.Empty(files.Files);
            Save(entry, "");

            Assert.Empty(_service.GetAttachedFileActionsForPatient(entry));
            File.Delete(path);
        }
    }
}
