/*
 * Command types for binding. The generic command holds an action and an optional guard on a typed
 * parameter. The parameterless variants wrap their delegates so the parameter is ignored. The
 * async variants turn a task-returning function into an action that the base command runs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Library.Presentation
{
    /// <summary>
    /// A command over a typed action; the can-execute check is asked again on RaiseCanExecuteChanged.
    /// </summary>
    public class SimpleCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        /// <summary>
        /// Null means the command can always execute.
        /// </summary>
        private readonly Func<T, bool> canExecute;

        public SimpleCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(Cast(parameter));

        public void Execute(object parameter)
        {
            // The guard is checked again here, so a call that bypasses the control's enabled state
            // still does nothing when the guard refuses.
            if (CanExecute(parameter))
            {
                execute(Cast(parameter));
            }
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// A null parameter or one of another type becomes default(T), for example null when T is a
        /// reference type, and the guard and action receive that value instead of the call failing.
        /// </summary>
        private static T Cast(object parameter) => parameter is T value ? value : default;
    }

    public class SimpleCommand : SimpleCommand<object>
    {
        public SimpleCommand(Action execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute())
        {
        }
    }

    /// <summary>
    /// A command over a typed asynchronous action. Execute starts it and returns at once.
    /// </summary>
    public class SimpleAsyncCommand<T> : SimpleCommand<T>
    {
        /// <summary>
        /// The wrapping lambda is an async void action, so Execute returns at the first await and
        /// an exception raised after it goes to the synchronization context rather than to
        /// Execute's caller.
        /// </summary>
        public SimpleAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
            : base(async parameter => await execute(parameter), canExecute)
        {
        }
    }

    public class SimpleAsyncCommand : SimpleAsyncCommand<object>
    {
        public SimpleAsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute())
        {
        }
    }
}
