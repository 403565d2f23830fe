// Stand-in for Prism 4: Microsoft.Practices.Prism.Commands.CompositeCommand, one command that runs
// every registered child command.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _commands = new List<ICommand>();

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Unlike Prism, which throws on a null command, on the composite itself and on a command
        /// registered twice, this stub adds any command, so a duplicate is run twice.
        /// </summary>
        public virtual void RegisterCommand(ICommand command)
        {
            lock (_commands)
                _commands.Add(command);
            command.CanExecuteChanged += OnChildCanExecuteChanged;
            OnChildCanExecuteChanged(this, EventArgs.Empty);
        }

        public virtual void UnregisterCommand(ICommand command)
        {
            bool removed;
            lock (_commands)
                removed = _commands.Remove(command);
            if (!removed)
                return;
            command.CanExecuteChanged -= OnChildCanExecuteChanged;
            OnChildCanExecuteChanged(this, EventArgs.Empty);
        }

        /// <summary>True when there is at least one child and every child can execute.</summary>
        public virtual bool CanExecute(object parameter)
        {
            ICommand[] children = Snapshot();
            if (children.Length == 0)
                return false;
            foreach (ICommand child in children)
            {
                if (!child.CanExecute(parameter))
                    return false;
            }
            return true;
        }

        /// <summary>Runs every registered child, in registration order.</summary>
        public virtual void Execute(object parameter)
        {
            foreach (ICommand child in Snapshot())
                child.Execute(parameter);
        }

        private ICommand[] Snapshot()
        {
            lock (_commands)
                return _commands.ToArray();
        }

        private void OnChildCanExecuteChanged(object sender, EventArgs e)
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
