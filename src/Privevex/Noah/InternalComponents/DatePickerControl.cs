/*
 * Extends the WPF DatePicker so that, while no date is selected and its text box is empty, the
 * template's watermark shows the short date pattern of the control's Language culture. The
 * watermark is refreshed after the template is applied, when the date changes, on every key
 * release and when the text box loses focus. The text box is taken from the template, and its
 * LostFocus handler is moved whenever the template is reapplied or removed when the control
 * unloads.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Privevex.Noah.InternalComponents
{
    public class DatePickerControl : DatePicker
    {
        public DatePickerControl()
        {
            Unloaded += CustomDatePickerUnloaded;
            SelectedDateChanged += DateChanged;
        }

        /// <summary>
        /// The text box of the template; the watermark is shown in it.
        /// </summary>
        private DatePickerTextBox _dateTextBox;

        public override void OnApplyTemplate()
        {
            // Detach from the previous template's text box first; otherwise a replaced text box
            // would keep calling into this control.
            if (_dateTextBox != null)
                _dateTextBox.LostFocus -= dateTextBox_LostFocus;
            base.OnApplyTemplate();
            _dateTextBox = GetTemplateChild("PART_TextBox") as DatePickerTextBox;
            if (_dateTextBox != null)
            {
                _dateTextBox.LostFocus += dateTextBox_LostFocus;
                // Applying the text box's own template now makes PART_Watermark findable in
                // HandleWatermark before the box is first rendered.
                _dateTextBox.ApplyTemplate();
            }
            HandleWatermark();
        }

        private void DateChanged(object sender, SelectionChangedEventArgs e)
        {
            HandleWatermark();
        }

        private void CustomDatePickerUnloaded(object sender, RoutedEventArgs e)
        {
            if (_dateTextBox != null)
                _dateTextBox.LostFocus -= dateTextBox_LostFocus;
        }

        public void HandleWatermark()
        {
            // The watermark shows the date format to type while there is no date.
            ContentControl watermark = _dateTextBox != null ? _dateTextBox.Template.FindName("PART_Watermark", _dateTextBox) as ContentControl : null;
            if (watermark == null)
                return;
            // Text is checked as well as SelectedDate, so a partly typed entry that is not yet
            // parsed hides the watermark.
            watermark.Content = SelectedDate == null && string.IsNullOrEmpty(_dateTextBox.Text)
                ? Language.GetSpecificCulture().DateTimeFormat.ShortDatePattern
                : null;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            HandleWatermark();
        }
        
        private void dateTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            HandleWatermark();
        }
    }
}
