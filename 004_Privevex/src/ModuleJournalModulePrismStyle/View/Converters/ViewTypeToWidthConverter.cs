using System;
using System.Windows;

namespace ModuleJournalModulePrismStyle.View.Converters
{
    /// <summary>
    /// Converter to determine what width to set on the journal window.
    /// </summary>
    public class ViewTypeToWidthConverter
    {
    }
}
