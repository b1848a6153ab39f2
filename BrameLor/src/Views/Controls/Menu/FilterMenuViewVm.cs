/*
 * Backs a filter menu that turns five weather measurements on or off and switches between a
 * five-column and an all-columns layout. The toggles and the column mode read and write static
 * fields of WetStaticValues, so all instances share the state and it outlasts the menu. Turning a
 * toggle off goes through DoIfAllowed, which keeps at least one measurement active. Each column
 * command fades the view's two icons and stores the mode, and the constructor runs the one that
 * matches the stored mode.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using AppToolsV3.Commanding;
using AppToolsV3.Views;
using BrameLor.Models.Enums;
 using Xamarin.Forms;

namespace BrameLor.Views.Controls.Menu
{
    public class FilterMenuViewVm : ViewModelBase
    {
        /// <summary>
        /// Fade duration in milliseconds, shared by both column commands.
        /// </summary>
        private const int _columnsAnimationTime = 300;
        private readonly FilterMenuView _view;
        private readonly Action _onClose;

        /// <summary>
        /// Turning this on always succeeds, but turning it off is checked by DoIfAllowed, the same
        /// as for the four toggles below.
        /// </summary>
        public bool IsNiederschlagActive
        {
            get => WetStaticValues.IsNiederschlagActive;
            set => DoIfAllowed(value, () => { WetStaticValues.IsNiederschlagActive = value; });
        }
        
        public bool IsTemperaturActive
        {
            get => WetStaticValues.IsTemperaturActive;
            set => DoIfAllowed(value, () => { WetStaticValues.IsTemperaturActive = value; });
        }
        
        public bool IsWindActive
        {
            get => WetStaticValues.IsWindActive;
            set => DoIfAllowed(value, () => { WetStaticValues.IsWindActive = value; });
        }
     
        public bool IsLuftfeuchteActive
        {
            get => WetStaticValues.IsLuftfeuchteActive;
            set => DoIfAllowed(value, () => { WetStaticValues.IsLuftfeuchteActive = value; });
        }
        
        public bool IsLuftdruckActive
        {
            get => WetStaticValues.IsLuftdruckActive;
            set => DoIfAllowed(value, () => { WetStaticValues.IsLuftdruckActive = value; });
        }
        
        /// <summary>
        /// Unlike the toggles, the mode is written without any check.
        /// </summary>
        public SpaltenMode SpaltenMode
        {
            get => WetStaticValues.SpaltenMode;
            set => WetStaticValues.SpaltenMode = value;
            
        }

        /// <summary>
        /// Number of measurements that are on, read from WetStaticValues.
        /// </summary>
        private int _countActive => new[] { IsNiederschlagActive, IsTemperaturActive, IsWindActive, IsLuftfeuchteActive, IsLuftdruckActive }.Count(x => x);
        public FilterMenuViewVm(FilterMenuView view, Action onClose)
        {
            _view = view;
            // Runs the matching command so the icon opacities show the stored mode when the menu
            // opens; _view must already be assigned because both commands use it.
            if (SpaltenMode == SpaltenMode.FuenfSpalten)
            {
                Scroll5SpaltenCommand.Execute();
            }
            else
            {
                AlleSpaltenSichtbarCommand.Execute();
            }
            _onClose = onClose;
        }

        /// <summary>
        /// CallerMemberName fills in the calling setter's property name. For example, with only
        /// wind active, setting IsWindActive to false counts one active measurement, notifies
        /// IsWindActive so the bound control reads true again, and skips the action.
        /// </summary>
        private void DoIfAllowed(bool enable, System.Action action, [CallerMemberName] string propertyName = null)
        {
            if (enable == false)
            {
                // With one measurement left, a disable request only raises the notification,
                // leaving the stored value unchanged.
                if (_countActive == 1)
                {
                    Notify(propertyName);
                    return;
                }
            }
            action.Invoke();
        }
        public OccupyingCommand Scroll5SpaltenCommand
        {
            // A new command is built each time this property is read.
            get { return new OccupyingCommand(() =>
            {
                _view.Icon5Spalten.FadeTo(1, _columnsAnimationTime, Easing.CubicOut);
                _view.IconAlleSpalten.FadeTo(0.4, _columnsAnimationTime, Easing.CubicOut);
                SpaltenMode = SpaltenMode.FuenfSpalten;
            }); }
        }

        public OccupyingCommand AlleSpaltenSichtbarCommand
        {
            get { return new OccupyingCommand(() =>
            {
                _view.Icon5Spalten.FadeTo(0.4, _columnsAnimationTime, Easing.CubicOut);
                _view.IconAlleSpalten.FadeTo(1, _columnsAnimationTime, Easing.CubicOut);
                SpaltenMode = SpaltenMode.AlleSpalten;
            }); }
        }
       
        public OccupyingCommand CloseCommand
        {
            // Wraps the close callback given to the constructor.
            get { return new OccupyingCommand(_onClose); }
        }
    }
}
