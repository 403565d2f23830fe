using System.Linq;
using System.Text;
using System.Windows;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.View
{
    /// <summary>
    /// Adds or edits a journal template: its category (one of TemplateManagerDialog.Templates),
    /// description and text.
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

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            JournalTemplate template = TemplateManagerDialog.Template;
            if (template == null)
                return;

            cmbCategory.SelectedItem = TemplateManagerDialog.Templates.FirstOrDefault(x => x.CategoryId == template.CategoryId);
            tbDescription.Text = template.Description;
            tbText.Text = template.JournalText == null ? string.Empty : Encoding.Unicode.GetString(template.JournalText);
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
            TemplateManagerDialog.Template = template;
            DialogResult = true;
        }
    }
}
