using System;
using AppToolsV3.Views;

namespace AppToolsV3.ViewModels
{
    /// <summary>
    /// View model that releases its subscriptions once, on the first Dispose.
    /// </summary>
    public abstract class DisposableViewModel : ViewModelBase, IDisposable
    {
        bool _isDisposed;

        public void Dispose()
        {
            if (_isDisposed)
                return;
            _isDisposed = true;
            DisposeInternal();
        }

        protected virtual void DisposeInternal()
        {
        }
    }
}
