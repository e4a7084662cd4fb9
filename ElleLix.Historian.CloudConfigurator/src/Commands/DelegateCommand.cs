using System;
using System.Windows.Input;

namespace ElleLix.Historian.CloudConfigurator.Commands
{
    /// <summary>
    /// A command which aims to abstract control over whether the command can currently be executed.
    /// If canExecuteMethod returns false, buttons etc... bound to this command will become disabled.
    /// </summary>
    /// <typeparam name="T">The type of the parameter given to the command.</typeparam>
    public class DelegateCommand<T> : ICommand
    {
        /// <summary>
        /// Either delegate may be null, but not both. A null execute delegate makes Execute do
        /// nothing, and a null can-execute delegate makes CanExecute always return true.
        /// </summary>
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand{T}" /> class.
        /// </summary>
        /// <param name="executeMethod">The execute method.</param>
        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand{T}" /> class.
        /// </summary>
        /// <param name="executeMethod">The execute method.</param>
        /// <param name="canExecuteMethod">The can execute method.</param>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            // Only the case where both delegates are null is rejected.
            if (executeMethod == null && canExecuteMethod == null)
            {
                throw new ArgumentNullException("executeMethod", "Both the executeMethod and canExecuteMethod delegates cannot be null.");
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// True if this command can be executed; otherwise, false.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // The parameter is cast to T without a check. A value of another type throws
            // InvalidCastException, and null throws NullReferenceException when T is a
            // non-nullable value type.
            return this.CanExecute((T)parameter);
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            this.Execute((T)parameter);
        }

        private bool CanExecute(T parameter)
        {
            if (canExecuteMethod != null)
            {
                return canExecuteMethod(parameter);
            }

            return true;
        }

        private void Execute(T parameter)
        {
            if (executeMethod != null)
            {
                executeMethod(parameter);
            }
        }
    }
}
