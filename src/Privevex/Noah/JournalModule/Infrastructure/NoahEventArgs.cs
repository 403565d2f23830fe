using System;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    /// <summary>
    /// Wraps the original sender and event arguments so they can travel through a single event
    /// type.
    /// </summary>
    public class NoahEventArgs : EventArgs
    {
        private EventArgs _arg;
        private object _sender;

        /// <summary>
        /// Can be used for custom events if it is necessary to add own values.
        /// </summary>
        public NoahEventArgs( object sender, EventArgs e ) 
        {
            _sender = sender;
            _arg = e;
        }

        public EventArgs Arg
        {
            get { return _arg; }
            set { _arg = value; }
        }

        /// <summary>
        /// The protected setter is the only way to change the sender after construction; GetSender
        /// exposes it read-only.
        /// </summary>
        protected Object Sender
        {
            get { return _sender; }
            set { _sender = value; }
        }

        /// <summary>
        /// Gets the sender of the event.
        /// </summary>
        public Object GetSender()
        {
            return _sender;
        }
    }

 }
