using System;
using AppToolsV3.Commanding;
using AppToolsV3.Logging;
using Xamarin.Forms;
using AppToolsV3.Views.Extensions;

namespace AppToolsV3.Views.Controls
{
    public class CloseButtonVm : ViewModelBase
    {
        private static readonly Logger _logger = new Logger("D:\\a\\1\\s\\AppToolsV3\\Src\\AppToolsV3\\Views\\Controls\\CloseButtonVm.cs");

        private readonly CloseButton _control;
        /// <summary>
        /// The control supplies PageCount, IsAnimated and the page to navigate from.
        /// </summary>
        public CloseButtonVm(CloseButton control)
        {
            _control = control;
        }

        /// <summary>
        /// A new command is built on every read of the property, so each binding holds its own
        /// instance.
        /// </summary>
        public OccupyingCommand CloseCommand =>
            new OccupyingCommand(async () =>
            {
                Page parentPage = _control.GetParentPage();
                // A control not yet placed on a page does nothing.
                if (parentPage is null)
                    return;

                try
                {
                    if (_control.PageCount == -1)
                    {
                        // a PageCount of -1 pops every page down to the root page.
                        await parentPage.Navigation.PopToRootAsync(_control.IsAnimated).ConfigureAwait(false);
                        return;
                    }

                    // Example: PageCount 3 on stack [A,B,C,D] removes C then B, leaving [A,D], and
                    // the pop leaves [A]. Each removal takes the page just below the top, so the
                    // current page stays on top for the animated pop. Values of 0 and 1, and
                    // negatives other than -1, pop only the current page.
                    if(_control.PageCount > 1)
                    {
                        // A PageCount, n, greater than 1 removes the n-1 pages below the current page, so n pages are popped in total
                        for (int n = 1; n < _control.PageCount; ++n)
                            parentPage.Navigation.RemovePage(parentPage.Navigation.NavigationStack[parentPage.Navigation.NavigationStack.Count-2]);
                    }

                    // Pop the current page while animating the visual transition
                    await parentPage.Navigation.PopAsync(_control.IsAnimated).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    // Navigation failures, such as removing more pages than the stack holds, are
                    // logged and not rethrown.
                    _logger.Error(e);
                }
            });
    }
}
