using System.Collections.Generic;
using Privevex.Noah.JournalModule.Business;
using JournalModule.Infrastructure;
using Microsoft.Practices.Prism.Events;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public class CommandDoSave : CompositePresentationEvent<DoParam> { }
    public class CommandDoAdd : CompositePresentationEvent<DoParam> { }
    public class CommandDoPrint : CompositePresentationEvent<DoParam> { }
    public class CommandDoShowSettings : CompositePresentationEvent<DoShowSettingsParam> { }
    public class CommandDoShowHelp : CompositePresentationEvent<DoParam> { }

    // The AppViewModel uses this event to determine whether to enable commands or not
    public class CanSetAction : CompositePresentationEvent<CanSetActionParam> { 
    }

    // The AppViewModel uses these events when setting a new NoahAction
    public class DoSetAction : CompositePresentationEvent<DoParam<NoahAction>> { }
    public class DidSetAction : CompositePresentationEvent<DidParam<NoahAction>> { }

    // The AppViewModel uses these events when switch to most recent action
    public class DoSetActionByID : CompositePresentationEvent<DoParam<int>> { }

    public class DoSetActionToMostRecent : CompositePresentationEvent<DoParam>  { }

    // The AppViewModel uses this event when setting a new NoahAction and the previous one is dirty
    public class DoShowUnsavedDataMessageBox : CompositePresentationEvent<DoMessageBoxParam> { }

    // When changing NoahAction, the AppViewModel will fire off a prepare save event so that the
    //    views can flush their data to a NoahAction
    public class PrepareSaveAction : CompositePresentationEvent<PrepareParam> { }

    /// <summary>
    /// The int comes back through GetParam.Value, which holds the default passed by the sender
    /// unless a subscriber sets it.
    /// </summary>
    public class DoSaveAction : CompositePresentationEvent<GetParam<int>> { }
    public class DidSaveAction : CompositePresentationEvent<DidParam> { }

    public class DoPrint : CompositePresentationEvent<DoParam> { }

    public class PrepareCreateNewAction : CompositePresentationEvent<PrepareParam> { }

    // The AppViewModel uses these events when creation a new NoahAction
    public class DoCreateNewAction : CompositePresentationEvent<DoParam> { }
    public class DidCreateNewAction : CompositePresentationEvent<DidParam> { }

    // When changing the patient, let it be know that things may need to be changed
    //    but also let anyone (say the PatientInfoViewModel) use it to determine if it should
    //    do something.
    public class DoSetActionIsDirty : CompositePresentationEvent<DoParam<bool>> { }
    public class DidSetActionIsDirty : CompositePresentationEvent<DidParam> { }

    // When choosing another patient, these events are used
    public class DoChangePatient : CompositePresentationEvent<DoParam> { }
    public class DidChangePatient : CompositePresentationEvent<DidParam> { }

    public class DidUpdatePatient : CompositePresentationEvent<DidParam> { }

    public class DoUpdateActionList : CompositePresentationEvent<DoParam> { }

    // When the Subject is changed
    //    allow for a DoParam
    public class DoUpdateSubject : CompositePresentationEvent<GetParam<string>> { }

    // To attach and detach files
    public class CanAttachFiles : CompositePresentationEvent<CanParam> { }
    public class CanDetachFiles : CompositePresentationEvent<CanParam> { }

    // Show or hide archived actions
    public class DoShowArchivedActions : CompositePresentationEvent<DoParam<bool>> {
    }

    // Add text to the Blob
    public class DoSetTextInBlob : CompositePresentationEvent<DoParam> { }

    // Sets up the other module retrievers in the APIServiceHelper
    public class DoSetModuleAPIService : CompositePresentationEvent<IModuleAPIService> { }

    public class DoShowSettingsDialog : CompositePresentationEvent<DoParam> { }

    public class DoSetCustomMessageService : CompositePresentationEvent<IViewDialog> { }

    public class DoShowAboutBox : CompositePresentationEvent<DoParam> { }
    public class DoShowHelp : CompositePresentationEvent<DoParam> { }

    public class DoSetViewLayout : CompositePresentationEvent<DoParam<ViewLayoutEnum>> { }

    /// <summary>
    /// A subscriber places the dirty NoahAction in Value. If no subscriber sets it, Value keeps
    /// whatever default the sender passed.
    /// </summary>
    public class GetDirtyAction : CompositePresentationEvent<GetParam<NoahAction>> { }

    public class DoSetIsSaving : CompositePresentationEvent<DoParam<bool>> { }
    public class DoSetDoSetIsFocusChangeAllowed : CompositePresentationEvent<DoParam<bool>> { }

    // Called when the form is closed
    public class DidClose : CompositePresentationEvent<DidParam> { }

    /// <summary>
    /// These are used for the configuration settings
    /// </summary>
    public class DoSetModuleConfiguration : CompositePresentationEvent<DoParam<ModuleConfiguration>> { }
    /// <summary>
    /// FillParam is used here to let subscribers fill in a ModuleConfiguration.
    /// </summary>
    public class FillModuleConfiguration : CompositePresentationEvent<FillParam<ModuleConfiguration>> { }

    public class DoCloseSettingsWindow : CompositePresentationEvent<DoParam> { }

    // Prepares SettingsMainWindow to switch from one settings type to another
    public class PrepareSwitchSettingsType : CompositePresentationEvent<PrepareParam> { }

    // The SettingsMainViewModel uses this event when setting a new Settings Type and the previous one is dirty
    public class DoShowUnsavedSettingsMessageBox : CompositePresentationEvent<DoMessageBoxParam> { }

    // Unsubscribe Settings...
    public class DoUnsubscribeSettingsEvents : CompositePresentationEvent<DoParam> { }

    // ValidateWindowLocation
    public class DoValidateWindowLocation : CompositePresentationEvent<DoParam> { }

    /// <summary>
    /// These are used when inserting journal template content.
    /// </summary>
    public class CanInsertJournalTemplateContent : CompositePresentationEvent<CanParam> { }
    public class DoInsertJournalTemplateContent : CompositePresentationEvent<DoParam<JournalTemplate>> { }

    public class DoAddOrUpdateJournalTemplate : CompositePresentationEvent<DoParam<JournalTemplate>> { }
    public class DoDeleteJournalTemplate : CompositePresentationEvent<DoParam<JournalTemplate>> { }

    /// <summary>
    /// This notification uses DoParam rather than DidParam, so its subscribers can mark it handled
    /// or failed.
    /// </summary>
    public class DidAddUpdateOrDeleteJournalTemplate : CompositePresentationEvent<DoParam> { }



    /// <summary>
    /// Veto flag for a query event: it starts true, and any subscriber can call Cant() to turn it
    /// false. Nothing sets it back to true, so one veto from any subscriber decides the result.
    /// </summary>
    public class CanParam
    {
        // If true, it can be done, whatever it is: if the event processors return CanParam() and leave it unchanted, it can be done
        //    but if the event processor modifies it to CanParam.Cant() then this event processor says it can't be done
        public bool Can { get; private set; }

        public object Sender { get; set; }

        public CanParam()
        {
            Can = true;
        }

        public void Cant()
        {
            Can = false;
        }
    }

    public class CanParam<T> : CanParam
    {
        // Value
        public T Value { get; private set; }
        /// <summary>
        /// The base constructor runs first, so a CanParam carrying a value also starts out allowed
        /// until a subscriber calls Cant().
        /// </summary>
        public CanParam(T value) : base()
        {
            Value = value;
        }
    }

    public class DoParam
    {
        public enum OriginEnum
        {
            Module, NoahEvent
        }

        // Whether it's been handled or not
        public bool Handled { get; private set; }

        // Whether it's handled successfully or not
        public bool Success { get; private set; }

        /// <summary>
        /// A new DoParam is unhandled but successful, so a request that no subscriber touches reads
        /// as not handled yet not failed. Senders should check Handled before they rely on Success.
        /// </summary>
        public DoParam()
        {
            Handled = false;
            Success = true;
        }

        /// <summary>
        /// A request about one kind of action (such as NoahAction.CloseAction), raised by sender.
        /// </summary>
        public DoParam(object sender, NoahAction action) : this()
        {
            Sender = sender;
            Action = action;
        }

        public object Sender { get; set; }
        public NoahAction Action { get; private set; }
        public IDictionary<string, object> WeakParam { get; } = new Dictionary<string, object>();
        public object PassedData { get; set; }
        public OriginEnum Origin { get; set; }
        public bool RasterTabKeyDirection { get; set; }

        // Marks that it's handled
        public void MarkAsHandled()
        {
            Handled = true;
        }

        /// <summary>
        /// Success is never set back to true, so one failing subscriber marks the whole request
        /// failed even if others succeed.
        /// </summary>
        public void Fail()
        {
            Success = false;
        }
    }

    /// <summary>
    /// Value can only be set through the constructor, so subscribers read the argument but cannot
    /// replace it. For a result that comes back to the sender, use GetParam instead.
    /// </summary>
    public class DoParam<T> : DoParam
    {
        // Value
        public T Value { get; private set; }

        public DoParam(T value) : base()
        {
            Value = value;
        }
    }

    /// <summary>
    /// PrepareParam inherits Handled, Success and Fail from DoParam, so a prepare subscriber can
    /// report a failure back to the sender.
    /// </summary>
    public class PrepareParam : DoParam
    {
        public bool Preparing { get; set; }
    }

    /// <summary>
    /// DidParam carries only what its publisher sets and nothing for subscribers to change. A Did
    /// event is a notification only, so nobody can veto it or report back through it.
    /// </summary>
    public class DidParam
    {
        public DidParam() : base() { }

        public object Sender { get; set; }
        public IDictionary<string, object> WeakParam { get; } = new Dictionary<string, object>();
        public bool DidPrint { get; set; }
    }

    public class DidParam<T> : DidParam
    {
        // Value
        public T Value { get; private set; } // Always the same whether it's the old value or new one
        /// <summary>
        /// The same Value is passed to every subscriber, and it has no private setter that a
        /// subscriber could use to change it.
        /// </summary>
        public DidParam(T value) : base()
        {
            Value = value;
        }
    }

    // The GetParam objects are used to get certain values, such as a save request number
    // that would rather be passed back and forth by value rather than reference.
    public class GetParam<T> : DoParam
    {
        // Value
        public T Value { get; set; }
        /// <summary>
        /// Value is publicly settable, unlike the other parameter types, so a subscriber writes its
        /// answer here. If no subscriber sets it, the sender reads back the default it passed in.
        /// </summary>
        public GetParam(T defaultValue) : base()
        {
            Value = defaultValue;
        }
    }
}
