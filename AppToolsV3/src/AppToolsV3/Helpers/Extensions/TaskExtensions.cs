using System;
using System.Threading.Tasks;

namespace AppToolsV3.Helpers.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Register an continuation action that runs after this task,
		/// regardless of whether the task ends in Faulted, Canceled, or RanToCompletion state.
        /// </summary>
        public static Task ContinueWith(this Task task, Action continuationAction)
            => task.ContinueWith(_ => continuationAction());
    }
}
