using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using Privevex.Noah.JournalModule.Infrastructure;
using Noah.Utilities.Internal;
using log4net.Config;


namespace Privevex.Noah.JournalModule
{
    /// <summary>
    /// <para>Description: 公共/类（Shell），对应的Xaml为：Shell.xaml.</para>
    /// </summary>
    public partial class Shell : Window, IShellView
    {
        private NoahJournalEvent _NoahJournalEvents;


        /// <summary>
        /// Explicit add/remove accessors keep the handler list in _NoahJournalEvents, which
        /// OnNoahJournalViewEvent invokes directly.
        /// </summary>
        public event NoahJournalEvent NoahJournalViewEvent
        {
            add
            {
                NoahJournalEvent eventOld = this._NoahJournalEvents;
                NoahJournalEvent eventNew;
                // Lock-free update: combine against a snapshot, then publish it only if the field
                // still holds that snapshot; if another thread changed it first, retry from the
                // value it returned. Adding or removing a null handler leaves the list unchanged.
                do
                {
                    eventNew = (NoahJournalEvent)Delegate.Combine(eventOld, value);
                    eventOld = System.Threading.Interlocked.CompareExchange(ref this._NoahJournalEvents, eventNew, eventOld);
                } while (eventOld != eventNew);
            }
            remove
            {
                NoahJournalEvent eventOld = this._NoahJournalEvents;
                NoahJournalEvent eventNew;
                do
                {
                    // Delegate.Remove drops the last matching occurrence only, so a handler added
                    // twice must be removed twice.
                    eventNew = (NoahJournalEvent)Delegate.Remove(eventOld, value);
                    eventOld = System.Threading.Interlocked.CompareExchange(ref this._NoahJournalEvents, eventNew, eventOld);
                } while (eventOld != eventNew);
            }
        }

        /// <summary>
        /// 功能：构造函数.
        /// </summary>
        public Shell()
        {
            // The exception handler is registered after the XAML tree is built.
            this.InitializeComponent();

            // 异常处理
            this.AddHandler(BasicExceptionEvent.ExceptionEvent, new EventHandler<EventArgs>(this.ControlsErrorHandler));
        }

        private void CanFindCommandExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 功能：ViewModel.
        /// </summary>
        public IViewModel ViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// 功能：触发当前视图事件.
        /// </summary>
        /// <param name="e">该事件的参数.</param>
        protected virtual void OnNoahJournalViewEvent(bool isClosing, EventArgs e = null)
        {
            // A null field means no subscribers, and raising then does nothing. The check and the
            // call read the field separately, so a concurrent last removal between them can leave
            // the call on null.
            if (this._NoahJournalEvents != null)
            {
                this._NoahJournalEvents(isClosing, this, e);
            }
        }

        /// <summary>
        /// 功能：窗口关闭.
        /// </summary>
        /// <param name="sender">事件参数.</param>
        private void shellWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// 功能：处理控件的异常.
        /// </summary>
        /// <param name="sender">事件触发对象.</param>
        /// <param name="eventArgs">事件传递的参数.</param>
        private void ControlsErrorHandler(object sender, EventArgs eventArgs)
        {
        }
    }
}
