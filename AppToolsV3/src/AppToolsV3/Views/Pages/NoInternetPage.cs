/*
 * Backs a no-internet page with retry and close callbacks wrapped as commands, and a generic base
 * that keeps a page reference and a busy flag. Each disable flag is derived from whether its
 * callback is set.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using Forms9Patch;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Pages
{
    public class NoInternetPageVm : ViewModelBase
    {
        readonly NoInternetPage _page;

        public Func<Task> OnRetry { get; set; }
        public Action OnClose { get; set; }

        public string TitleLine1 { get; set; } = "KEINE INTERNET-\r\nVERBINDUNG";
        public string TitleLine2 { get; set; } = "";

        public string Text { get; set; }

        /// <summary>
        /// Recomputed on each read, so it reflects OnClose as currently assigned.
        /// </summary>
        public bool IsDisableCancel => OnClose == null;
        public bool IsDisableRetry => OnRetry == null;

        public NoInternetPageVm(NoInternetPage page)
        {
            _page = page;
        }

        /// <summary>
        /// The null-conditional call lets the command run even when no retry callback is set.
        /// </summary>
        public OccupyingCommand RetryCommand => new OccupyingCommand(() => OnRetry?.Invoke());
        public OccupyingCommand CloseCommand => new OccupyingCommand(() => { OnClose?.Invoke(); });
    }

    public class PageVmBase<TPage> : ViewModelBase where TPage : Xamarin.Forms.Page
    {
        public TPage Page { get; }

        public PageVmBase(TPage page)
        {
            Page = page;
        }

        bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }
    }
}
