/*
 * Covers printing from the journal: which entries the print command passes on, that an entry's
 * saved text comes back intact from its XML for printing, and how patient fields are looked up for
 * the printout. SaveEntry resets the action id before each save, so every call stores a new entry.
 */
using System.Collections.Generic;
using System.Linq;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Extentions;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.ViewModel;
using Xunit;

namespace JournalModule.Tests
{
    public class PrintTests : NoahTestsBase
    {
        private int SaveEntry(string text)
        {
            _service.SetActionId(0);
            _service.SetpublicBlob(text);
            _service.SetDescription("Visit");
            return _service.SaveAction();
        }

        [Fact]
        public void PrintCommandPassesTheSelectedEntryOrAllEntries()
        {
            int first = SaveEntry("First");
            int second = SaveEntry("Second");
            ActionListViewModel list = new ActionListViewModel(null, _service, _eventAggregator);
            // The list is built after both saves and SetInitialView loads them, so the print
            // command has entries to pass.
            list.SetInitialView();
            List<DoParam> published = new List<DoParam>();
            _eventAggregator.GetEvent<CommandDoPrint>().Subscribe(published.Add);

            // With no current record the print command passes every entry; once CurrentRecord
            // names first, it passes only that one.
            list.PrintCommand.Execute(null);
            list.CurrentRecord = new ModuleRunParameter { RecordID = first };
            list.PrintCommand.Execute(null);

            Assert.Equal(2, published.Count);
            Assert.Same(NoahAction.Print, published[0].Action);
            // The order of PassedData is not part of the check, so the ids are sorted before
            // comparing.
            Assert.Equal(new[] { first, second }, ((List<NoahAction>)published[0].PassedData).Select(a => a.Id).OrderBy(id => id));
            Assert.Equal(first, Assert.Single((List<NoahAction>)published[1].PassedData).Id);
        }

        [Fact]
        public void JournalTextPrintedIsTheSavedEntrysTextWithItsSegments()
        {
            // The text has characters that XML must escape and a non-ASCII symbol. With printWord
            // false and true alike, the JournalRtf element must give back exactly what was saved.
            string text = "Left ear: 30 dB <normal>♂Right ear: 45 dB & more";
            int id = SaveEntry(text);
            NoahAction entry = _service.GetActionsForPatient().Single(a => a.Id == id);

            foreach (bool printWord in new[] { false, true })
                Assert.Equal(text, ParseXmlHelper.AsWorkingElem("ActionElement", entry.PublicData, printWord).GetElementValue("JournalRtf"));
        }

        [Fact]
        public void PrintServiceMapsPrintableFieldsToThePatientAndOthersToEmpty()
        {
            NoahPatientModel patient = new NoahPatientModel { ProCode = "P-17", City = "Springfield", ConsultantStaffName = "Dr. Lund", Birthday = "14.03.1948", TelNo = "01632 960123" };

            Assert.Equal("P-17", NoahPrintService.GetPatientPropertyValueFromPatientObjectMemberName(PatientMemberName.PatientCode1, patient));
            Assert.Equal("Springfield", NoahPrintService.GetPatientPropertyValueFromPatientObjectMemberName(PatientMemberName.City, patient));
            // GuardianName is read from ConsultantStaffName, and PatientCode1 from ProCode.
            // Address1 gives an empty string rather than null.
            Assert.Equal("Dr. Lund", NoahPrintService.GetPatientPropertyValueFromPatientObjectMemberName(PatientMemberName.GuardianName, patient));
            Assert.Equal("14.03.1948", NoahPrintService.GetPatientPropertyValueFromPatientObjectMemberName(PatientMemberName.Birthday, patient));
            Assert.Equal("01632 960123", NoahPrintService.GetPatientPropertyValueFromPatientObjectMemberName(PatientMemberName.TelNo, patient));
            Assert.Equal(string.Empty, NoahPrintService.GetPatientPropertyValueFromPatientObjectMemberName(PatientMemberName.Address1, patient));
        }
    }
}
