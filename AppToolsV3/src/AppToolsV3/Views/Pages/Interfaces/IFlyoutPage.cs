/*
 * A page that holds a set of FlyoutControl instances, which can be added, removed and enumerated.
 */
using System.Collections.Generic;
using AppToolsV3.Views.Controls;

namespace AppToolsV3.Views.Pages.Interfaces
{
    public interface IFlyoutPage
    {
        void AddFlyout(FlyoutControl flyout);
        void RemoveFlyout(FlyoutControl flyout);
        IEnumerable<FlyoutControl> GetFlyouts();
    }
}
