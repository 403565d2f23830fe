using System.Linq;
using System.Text;
using System.Windows;
using JournalModule.Modules.View.Windows;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.ViewModel;

namespace Privevex.Noah.JournalModule.Modules.View
{
    /// <summary>
    /// Adds or edits a journal template: its category (one of TemplateManagerDialog.Templates),
    /// description and text; the text is written in the template editor window.
    /// </summary>
    public partial class TemplateEditDialog : Window
    {
        public TemplateEditDialog()
        {
            InitializeComponent();
            TemplateManagerDialog = new TemplateManagerDialog();
            DataContext = TemplateManagerDialog;
        }

        public TemplateManagerDialog TemplateManagerDialog { get; private set; }

        /// <summary>
        /// The formatted text as the template editor saved it.
        /// </summary>
        private byte[] _journalTextRtf;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            JournalTemplate template = TemplateManagerDialog.Template;
            if (template == null)
                return;

            cmbCategory.SelectedItem = TemplateManagerDialog.Templates.FirstOrDefault(x => x.CategoryId == template.CategoryId);
            tbDescription.Text = template.Description;
            tbText.Text = template.JournalText == null ? string.Empty : Encoding.Unicode.GetString(template.JournalText);
            _journalTextRtf = template.JournalTextRTF;
        }

        /// <summary>
        /// Opens the template editor on the description and text shown; what it saves
        /// (DoAddOrUpdateJournalTemplate) is shown here and kept by OK.
        /// </summary>
        private void EditText_Click(object sender, RoutedEventArgs e)
        {
            JournalTemplate template = new JournalTemplate { Description = tbDescription.Text, JournalText = Encoding.Unicode.GetBytes(tbText.Text), JournalTextRTF = _journalTextRtf };
            IEventAggregator eventAggregator = ServiceLocator.GetService<IEventAggregator>();
            SubscriptionToken token = eventAggregator.GetEvent<DoAddOrUpdateJournalTemplate>().Subscribe(p =>
            {
                tbDescription.Text = p.Value.Description;
                tbText.Text = Encoding.Unicode.GetString(p.Value.JournalText);
                _journalTextRtf = p.Value.JournalTextRTF;
            }, ThreadOption.PublisherThread, true, p => p.Value == template);

            TemplateEditorWindow window = new TemplateEditorWindow { Owner = this };
            new TemplateEditorWindowViewModel(window, ServiceLocator.GetService<IModuleAPIService>(), eventAggregator, template);
            window.ShowDialog();
            eventAggregator.GetEvent<DoAddOrUpdateJournalTemplate>().Unsubscribe(token);
        }

        /// <summary>
        /// Without a chosen category the dialog stays open.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            JournalTemplate category = cmbCategory.SelectedItem as JournalTemplate;
            if (category == null)
                return;

            JournalTemplate template = TemplateManagerDialog.Template ?? new JournalTemplate();
            template.CategoryId = category.CategoryId;
            template.CategoryName = category.CategoryName;
            template.Description = tbDescription.Text;
            template.JournalText = Encoding.Unicode.GetBytes(tbText.Text);
            template.JournalTextRTF = _journalTextRtf;
            TemplateManagerDialog.Template = template;
            DialogResult = true;
        }
    }
}
