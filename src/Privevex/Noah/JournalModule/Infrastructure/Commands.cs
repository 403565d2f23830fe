/*
 * Parameter objects that travel with commands and events. FillParam adds a typed value to DoParam.
 * ConfirmParam starts unhandled and confirmed; any receiver may mark it handled or fail it, and
 * ConfirmParam<T> fails it when a compared value differs. The other classes carry the message box
 * outcome, the action whose change is asked for with its dirty-state flag, and the settings tab to
 * open.
 */
using Privevex.Noah.JournalModule.Business;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public class FillParam<T> : DoParam
    {
        public T Value { get; set; }

        public FillParam(T value)
        {
            Value = value;
        }
    }

    public class ConfirmParam
    {
        public bool Handled { get; private set; }
        public bool Confirmed { get; private set; }

        public ConfirmParam()
        {
            Handled = false;
            // Confirmed starts true, so a confirmation that no receiver fails counts as confirmed;
            // Fail only lowers it and nothing raises it again.
            Confirmed = true;
        }

        public void MarkAsHandled()
        {
            Handled = true;
        }

        public void Fail()
        {
            Confirmed = false;
        }
    }

    public class ConfirmParam<T> : ConfirmParam
    {
        private T _value;

        public ConfirmParam(T value)
        {
            _value = value;
        }

        public void Compare(T value)
        {
            // Static object.Equals: two nulls match, and otherwise the given value's Equals
            // decides, so one mismatch is enough to fail the whole confirmation.
            if (!Equals(value, _value))
                Fail();
        }
    }

    public class DoMessageBoxParam : DoParam
    {
        public enum Descriptor
        {
            CloseSettingsWindow, CancelSettingChanges, SaveSettingChanges, SaveTemplateChanges
        }

        public System.Windows.MessageBoxResult MessageBoxResult;
        public bool Cancel { get; set; }
        public object Data { get; set; }
        public Descriptor DoDescription { get; set; }
        public bool OKCancel { get; set; }
    }

    public class CanSetActionParam : CanParam
    {
        public NoahAction NoahAction;

        public bool IsDirtyIsHandled { get; private set; }

        public CanSetActionParam(NoahAction noahAction)
        {
            NoahAction = noahAction;
        }

        public void MarkIsDirtyAsHandled()
        {
            IsDirtyIsHandled = true;
        }
    }

    public class DoShowSettingsParam : DoParam
    {
        public enum Tab
        {
            Archive, Print, Template
        }

        private Tab _startupTab;

        public Tab StartupTab
        {
            get { return _startupTab; }
            set { _startupTab = value; }
        }
    }



}
