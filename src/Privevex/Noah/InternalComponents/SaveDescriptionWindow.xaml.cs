using System;
using System.Windows;
using System.Windows.Input;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Dialog for entering a description when saving a record.
    /// </summary>
    public partial class SaveDescriptionWindow : Window
    {
        #region Commands

        ICommand _okCommand;
        ICommand _cancelButtonCommand;
        ICommand _discardButtonCommand;

        /// <summary>
        /// The command is created on first access and then reused, so the binding and any other
        /// caller always get the same instance.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                    _okCommand = new RelayCommand(OnOkCommand);

                return _okCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelButtonCommand == null)
                    _cancelButtonCommand = new RelayCommand(OnCancelCommand);

                return _cancelButtonCommand;
            }
        }

        public ICommand DiscardCommand
        {
            get
            {
                if (_discardButtonCommand == null)
                    _discardButtonCommand = new RelayCommand(OnDiscardCommand);

                return _discardButtonCommand;
            }
        }
        #endregion

        #region Dependency Properties
        public static readonly DependencyProperty LanguageIDProperty = DependencyProperty.Register("LanguageID", typeof(int), typeof(SaveDescriptionWindow), new PropertyMetadata(0));
        /// <summary>
        /// Defaults to null. The Description getter returns null until the caller or the text box
        /// sets a value.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(SaveDescriptionWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty EvaluationDateProperty = DependencyProperty.Register("EvaluationDate", typeof(DateTime), typeof(SaveDescriptionWindow), new PropertyMetadata(default(DateTime)));
        public static readonly DependencyProperty CancelButtonTextProperty = DependencyProperty.Register("CancelButtonText", typeof(string), typeof(SaveDescriptionWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty DiscardButtonTextProperty = DependencyProperty.Register("DiscardButtonText", typeof(string), typeof(SaveDescriptionWindow), new PropertyMetadata(null));
        /// <summary>
        /// Only the discard command sets this to true. Callers tell discard apart from cancel by
        /// this flag, since ShowDialog returns false for both; OK returns true.
        /// </summary>
        public static readonly DependencyProperty DiscardButtonPressedProperty = DependencyProperty.Register("DiscardButtonPressed", typeof(bool), typeof(SaveDescriptionWindow), new PropertyMetadata(false));
        #endregion

        public SaveDescriptionWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets language id used for loading the messages.
        /// </summary>
        public int LanguageID
        {
            get { return (int)GetValue(LanguageIDProperty); }
            set { SetValue(LanguageIDProperty, value); }
        }

        /// <summary>
        /// Gets or sets description.
        /// </summary>
        public string Description
        {
            get
            {
                // Turns the stored value into text with ToString and passes null through
                // unchanged.
                object description = GetValue(DescriptionProperty);
                if (description == null) return null;
                return description.ToString();
            }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the evaluation date.
        /// </summary>
        public DateTime EvaluationDate
        {
            get { return (DateTime)GetValue(EvaluationDateProperty); }
            set { SetValue(EvaluationDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the cancel button text.
        /// </summary>
        public string CancelButtonText
        {
            get { return (string)GetValue(CancelButtonTextProperty); }
            set { SetValue(CancelButtonTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the discard button text.
        /// </summary>
        public string DiscardButtonText
        {
            get { return (string)GetValue(DiscardButtonTextProperty); }
            set { SetValue(DiscardButtonTextProperty, value); }
        }

        public bool DiscardButtonPressed
        {
            get { return (bool)GetValue(DiscardButtonPressedProperty); }
            set { SetValue(DiscardButtonPressedProperty, value); }
        }

        /// <summary>
        /// OK keeps the typed description. The text box updates Description on every keystroke, so
        /// it is already current here. Setting DialogResult closes the window and makes ShowDialog
        /// return true.
        /// </summary>
        void OnOkCommand(object obj)
        {
            EvaluationDate = DateTime.Now;
            DialogResult = true;
        }

        /// <summary>
        /// Cancel leaves the typed description in place; ShowDialog returns false, as it does when
        /// the window is closed without a choice.
        /// </summary>
        void OnCancelCommand(object obj)
        {
            EvaluationDate = DateTime.Now;
            Close();
        }

        void OnDiscardCommand(object obj)
        {
            // Set before the description is cleared, so a caller that checks this flag knows the
            // empty description came from discard.
            DiscardButtonPressed = true;
            // Set to an empty string, not null, so after a discard Description is empty rather
            // than null.
            Description = string.Empty;
            EvaluationDate = DateTime.Now;
            Close();
        }
    }
}
