using System;
using System.Globalization;
using System.Windows.Data;
using Privevex.Noah.JournalModule.Infrastructure;

namespace ModuleJournalModulePrismStyle.View.Converters
{
    /// <summary>
    /// Converter to determine what width to set on the journal window's entry list: the width
    /// given as parameter in the mixed layout (list beside the entry), none in the detailed one
    /// (the entry alone).
    /// </summary>
    public class ViewTypeToWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (ViewLayoutEnum)value == ViewLayoutEnum.Detailed ? 0.0 : double.Parse((string)parameter, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
