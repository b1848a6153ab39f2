using System;
using System.Threading.Tasks;
using AppToolsV3.Logging;

namespace BrameLor.Sync.Helpers.Extensions
{
    public static class TaskExtensions
    {
        private static readonly Logger _logger = new Logger();

        /// <summary>
        /// Lets the task run without waiting for it; a fault is logged instead of being lost.
        /// </summary>
        public static async void FireAndForget(this Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
    }
}
