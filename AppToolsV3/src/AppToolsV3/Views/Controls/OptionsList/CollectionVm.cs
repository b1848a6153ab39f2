/*
 * Holds a titled list of option item view models whose base List changes raise no events, so
 * callers must invoke NotifyPropertyChanged themselves after changing it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace AppToolsV3.Views.Controls.OptionsList
{
    public class CollectionVm : List<OptionsListControlVm.ListItemVm>, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public string Title { get; }
        public CollectionVm(string title, IEnumerable<OptionsListControlVm.ListItemVm> collection) : base(collection)
        {
            Title = title;
        }

        /// <summary>
        /// Without an argument the compiler passes the calling member's name, and nothing is raised
        /// when no handler is subscribed.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName=null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

    }
}
