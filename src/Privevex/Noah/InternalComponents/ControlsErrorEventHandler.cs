using System;

namespace Privevex.Noah.InternalComponents
{
    public delegate void ControlsErrorEventHandler(object sender, ControlsErrorEventArgs e);

    /// <summary>
    /// The error payload a control passes to its host.
    /// </summary>
    public class ControlsErrorEventArgs : EventArgs
    {
        public bool AlteredDataSource { get; set; }
        public string ErrorMessage { get; set; }
    }
}
