/*
 * A debugging page that hosts flyout controls as children of its main grid and opens two flyouts
 * from buttons. The flyouts receive the page itself, and through the IFlyoutPage members it adds,
 * removes and lists them. A static property exposes the most recently constructed instance.
 */
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Views.Controls.Info;
using BrameLor.Views.Controls.MeineOrte;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Pages.Debugging
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPage : ContentPage, IFlyoutPage
    {
        #region Konstruktoren

        /// <summary>
        /// Set on every construction, so it refers to the latest TestPage and stays null until one
        /// is created.
        /// </summary>
        public static TestPage MainPage { get; private set; }

        public TestPage()
        {
            InitializeComponent();
            MainPage = this;
        }

        #endregion Konstruktoren

        #region Methoden

        public void AddFlyout(FlyoutControl flyout)
        {
            GridMain.Children.Add(flyout);
        }

        public void RemoveFlyout(FlyoutControl flyout)
        {
            GridMain.Children.Remove(flyout);
        }


        private void Button_Clicked(object sender, EventArgs e)
        {
            new KeinInternetViewFlyout(this).OpenAndAwaitClose();
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            new MeineOrteFlyout(this).OpenAsync();
        }

        /// <summary>
        /// Filters the grid's children down to FlyoutControl instances, lazily, so the result
        /// reflects the grid at enumeration time.
        /// </summary>
        public IEnumerable<FlyoutControl> GetFlyouts() => GridMain.Children.OfType<FlyoutControl>();

        #endregion Methoden
    }
}
