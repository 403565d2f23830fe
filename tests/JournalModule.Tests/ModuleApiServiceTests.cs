using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Noah;
using PRIVEVEX.Privevex.Noah.BusinessJournal.Modules.Business;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.ViewModel;
using Xunit;

namespace JournalModule.Tests
{
    public class ModuleApiServiceTests : NoahTestsBase
    {
        private int AddToNoah(int patientId, short commandCode, short formatCode, string description, DateTime createDate = default(DateTime))
        {
            // Adds a PatientAction tagged with this module's id; a default createDate is passed on
            // unchanged.
            return _noah.AddAction(new PatientAction { PatientId = patientId, ModuleId = ModuleInfo.ModuleID, CommandCode = commandCode, FormatCode = formatCode, Description = description, CreateDate = createDate });
        }

        [Fact]
        public void LoadsTheCurrentPatientsJournalEntriesOnly()
        {
            int first = AddToNoah(1, ModuleInfo.JournalEntryCode, ModuleInfo.JournalEntryFormat, "First visit");
            AddToNoah(2, ModuleInfo.JournalEntryCode, ModuleInfo.JournalEntryFormat, "Other patient");
            AddToNoah(1, ModuleInfo.AttachedFileCode, ModuleInfo.AttachedFileFormat, "audiogram.pdf");
            int second = AddToNoah(1, ModuleInfo.JournalEntryCode, ModuleInfo.JournalEntryFormat, "Fitting");

            List<NoahAction> actions = _service.GetActionsForPatient().ToList();

            // Only patient 1's journal-entry actions come back, in the order added. The other
            // patient's entry and the attached-file action are left out.
            Assert.Equal(new[] { first, second }, actions.Select(a => a.Id));
            // Each is handed back as a NoahActionModel, not a plain NoahAction.
            Assert.All(actions, a => Assert.IsType<NoahActionModel>(a));
        }

        [Fact]
        public void SavedEntryIsReadBackAndDeletedEntryIsGone()
        {
            DateTime date = new DateTime(2024, 2, 3, 10, 0, 0);
            _service.SetpublicBlob("Hears well on the left.");
            _service.SetDescription("Check-up");
            _service.SetEvaluationTimeStamp(date);

            int id = _service.SaveAction();
            NoahAction read = _service.GetActionsForPatient().Single(a => a.Id == id);

            Assert.Equal("Check-up", read.Description);
            Assert.Equal(date, read.CreateDateTime);
            Assert.Equal(ModuleInfo.JournalEntryCode, read.CommandCode);
            Assert.Equal(ModuleInfo.JournalEntryFormat, read.FormatCode);
            Assert.Equal("Hears well on the left.", NoahEntityBytes.EntityDataToText(read.PublicData));

            Assert.True(_service.DeleteAction(read));
            Assert.DoesNotContain(_service.GetActionsForPatient(), a => a.Id == id);
        }

        [Fact]
        public void AttachedFileSavedToAnEntryIsListedForItOnly()
        {
            _service.SetDescription("Without files");
            NoahAction other = new NoahAction { Id = _service.SaveAction() };
            _service.SetActionId(0);
            _service.SetDescription("With a file");
            NoahAction entry = new NoahAction { Id = _service.SaveAction() };
            byte[] content = Encoding.UTF8.GetBytes("scan");

            // With an empty second list, the one file is stored for entry, the action saved last,
            // and not for other.
            _service.SetFileActions(new List<NoahAction> { new NoahAction { Description = "scan.txt", PublicData = content } }, new List<NoahAction>());

            NoahAction file = Assert.Single(_service.GetAttachedFileActionsForPatient(entry));
            Assert.Equal("scan.txt", file.Description);
            Assert.Equal(content, file.PublicData);
            Assert.Equal(ModuleInfo.AttachedFileCode, file.CommandCode);
            Assert.Empty(_service.GetAttachedFileActionsForPatient(other));
            // Attached files are kept apart from journal entries and do not show up in
            // GetActionsForPatient.
            Assert.DoesNotContain(_service.GetActionsForPatient(), a => a.Id == file.Id);

            // Once Noah closes the patient, no attached files are listed, even for entry.
            _noah.ClosePatient();
            Assert.Empty(_service.GetAttachedFileActionsForPatient(entry));
        }

        [Fact]
        public void PatientChangeFromNoahReachesAGetActionInfoSubscriberOnce()
        {
            List<DidParam> received = new List<DidParam>();
            // Each event from Noah makes the handler ask for DidChangePatient info, adding every
            // answer to received.
            _service.EventFromNoah += (s, e) => _service.GetActionInfo(new DoParam(this, NoahAction.DidChangePatient), received.Add);
            _service.Connect2Noah();
            Patient other = _noah.Patients[1];

            _noah.SelectPatient(other.Id);

            // Two answers arrive. The later one carries the newly selected patient under the key
            // Patient, with that patient's first name and birth date.
            Assert.Equal(2, received.Count);
            PatientBannerPatient patient = Assert.IsType<PatientBannerPatient>(received[1].WeakParam["Patient"]);
            Assert.Equal(other.FirstName, patient.FirstName);
            Assert.Equal(other.BirthDate, patient.Born);
        }

        [Fact]
        public void CloseActionClosesThePatientAndIsReportedWithoutOne()
        {
            _service.Connect2Noah();
            List<DidParam> received = new List<DidParam>();
            _service.GetActionInfo(new DoParam(this, NoahAction.DidChangePatient), received.Add);

            // CloseAction closes the patient in Noah, so the single answer received has no Patient
            // key.
            _service.FireActionEvent(NoahAction.CloseAction, new DoParam { Sender = this });

            Assert.Null(_noah.CurrentPatient);
            Assert.False(Assert.Single(received).WeakParam.ContainsKey("Patient"));
        }

        [Fact]
        public void EntryListShowsTheOpenPatientsEntriesNewestFirstAndReloadsOnPatientChange()
        {
            ActionListViewModel list = new ActionListViewModel(null, _service, _eventAggregator);
            // These are added older first yet listed newest first, so the list orders by create
            // date rather than keeping Noah's order.
            int older = AddToNoah(1, ModuleInfo.JournalEntryCode, ModuleInfo.JournalEntryFormat, "Older", new DateTime(2023, 1, 5));
            int newer = AddToNoah(1, ModuleInfo.JournalEntryCode, ModuleInfo.JournalEntryFormat, "Newer", new DateTime(2024, 6, 1));
            _service.Connect2Noah();

            Assert.Equal(new[] { newer, older }, list.Actions.Select(e => e.RecordID));

            // Patient 2 has none of these entries, so the list must empty on the change.
            _noah.SelectPatient(2);

            Assert.Empty(list.Actions);
        }
    }
}
