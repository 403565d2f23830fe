/*
 * Contract exposing one event, CloseSettingsView, raised with the plain EventHandler signature.
 */
using System;

namespace JournalModule.Modules.ViewModel
{
    public interface ICloseSettings
    {
        event EventHandler CloseSettingsView;
    }
}
