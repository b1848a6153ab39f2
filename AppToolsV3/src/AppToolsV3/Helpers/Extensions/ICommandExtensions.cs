/*
 * Executes an ICommand only when CanExecute returns true for the same parameter.
 */
using System.Windows.Input;

namespace AppToolsV3.Helpers.Extensions
{
    public static class ICommandExtensions
    {
        public static void CheckAndExecute(this ICommand command, object parameter = null)
        {
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        }
    }
}
