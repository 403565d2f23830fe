/*
 * Builds a printable header for one journal entry. ParseJournalText joins Subject, Date and an
 * attachment count into one block of text, puts it in a FlowDocument and shows that in a new
 * RichTextBox exposed as RichText. Callers set Subject, Date, Attachments and optionally
 * PublicData first, then call ParseJournalText and read RichText.
 */
using System.Windows.Documents;
using Privevex.Noah.JournalModule.Infrastructure;
using System.Windows.Threading;
using System.Windows.Controls;
 
namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    public class NoahPrintJournalActionsViewModel : Privevex.Noah.JournalModule.Infrastructure.ViewModelBase
    {
        #region Properties

        private Dispatcher _dispatcher;
      
        private string _Subject;
        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        private string _Date;
        public string Date
        {
            get { return _Date; }
            set { _Date = value; }
        }

        private string _Attachements;
        public string Attachments
        {
            get { return _Attachements; }
            set { _Attachements = value; }
        }

        /// <summary>
        /// Public property for Rich text control
        /// </summary>
        private RichTextBox _richText;

        public RichTextBox RichText
        {
            get { return _richText; }
            set { _richText = value; }
        }

        private byte[] _data;
        public byte[] PublicData
        {
            get { return _data; }
            set { _data = value; }
        }



        #endregion

        public NoahPrintJournalActionsViewModel()
        {
        }

        #region ParseLogic

        /// <summary>
        /// Method is used to parse the Journal view control to print, 
        /// mapping the Rich Text Control in the Print Dlg 
        /// </summary>
        public void ParseJournalText()
        {
            // A new box is made on each call, so any box assigned through RichText beforehand is
            // dropped.
            _richText = new RichTextBox();
           
            // The Run only gathers text; its Text string alone is later added to the paragraph.
            Run run = new Run();
            run.Text += Subject;

            // The loop runs for i = 3, 6, ..., 30, ten times, so ten spaces sit between the
            // subject and the date.
            for (int i = 3; i <= 30; i += 3)
            {
                run.Text += " ";
            }
            run.Text += Date + "\n";

            run.Text += "".PadLeft(98, ' ');
            // A count such as "3" gives "3" plus the plural label, "1" gives the singular label,
            // and "0" or an empty string gives the no-attachment text alone.
            if ((Attachments != "0") && (Attachments != "1") && (Attachments != ""))
                run.Text += Attachments + " " + GlobalValues.GlobalAttachments + "\n\n";
            else if (Attachments == "1")
                run.Text += Attachments + " " + GlobalValues.GlobalAttachment + "\n\n";
            else
                run.Text += GlobalValues.GlobalNoAttachment + "\n\n";

            FlowDocument myFlowDoc = new FlowDocument();

            Paragraph p = new Paragraph();
            p.Inlines.Add(run.Text);
            myFlowDoc.Blocks.Add(p);
            // With PublicData present the document's DataContext is set to it; either way the box
            // ends up with a black foreground.
            if (PublicData != null)
            {
                myFlowDoc.DataContext = _data;
                RichText.Foreground = System.Windows.Media.Brushes.Black;
            }
            else
            {
                _richText = new RichTextBox();
                _richText.Foreground = System.Windows.Media.Brushes.Black;

            }
            _richText.Document = myFlowDoc;
        }
        #endregion
    }
}
