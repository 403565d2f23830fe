using System.Windows.Controls;
using Privevex.Noah.ExternalComponents;
using System.Windows.Input;
using System.Windows;
using Privevex.Noah.InternalComponents;
using System.Windows.Controls.Primitives;
using log4net;
using System.Runtime.CompilerServices;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// A DatePicker that shows a watermark while it has no date.
    /// </summary>
    public class DatePickerControl : DatePicker
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DatePickerControl() { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate() { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void DateChanged(object sender, SelectionChangedEventArgs e) { }

        /// <summary>
        /// Runs on unload so handlers attached in OnApplyTemplate do not keep the control alive.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void CustomDatePickerUnloaded(object sender, RoutedEventArgs e) { }

        /// <summary>
        /// Called again whenever the date or the typed text changes, so the watermark matches the
        /// current value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void HandleWatermark() { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void OnKeyUp(KeyEventArgs e) { }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void dateTextBox_LostFocus(object sender, RoutedEventArgs e) { }
    }
}
