/*
 * Shows an image taken from an embedded resource whose id is held in the SharedSource string.
 * Setting SharedSource runs OnPropertyChanged, which turns the id into an image source through
 * CreateSource. It then records in LoadingFailed whether that produced no source. A null id clears
 * the image and is not counted as a failure. The static DoesSharedSourceExist uses the same
 * assembly lookup as CreateSource, so callers can check for a resource before assigning it.
 */
using System.Reflection;
using Forms9Patch;
using Xamarin.Forms;

namespace AppToolsV3.Views.Controls
{
    public class SharedSourceImage : Forms9Patch.Image
    {
        /// <summary>
        /// One-way bindable property with a null default; its changes are handled in
        /// OnPropertyChanged below.
        /// </summary>
        public static readonly BindableProperty SharedSourceProperty = BindableProperty.Create(nameof(SharedSource),
                                                                                             typeof(string),
                                                                                             typeof(SharedSourceImage),
                                                                                             null,
                                                                                             BindingMode.OneWay);

        public string SharedSource
        {
            get { return (string)GetValue(SharedSourceProperty); }
            set { SetValue(SharedSourceProperty, value); }
        }

        /// <summary>
        /// True only after a non-null SharedSource produced no source, and reset to false when
        /// SharedSource is set to null.
        /// </summary>
        public bool LoadingFailed { get; private set; }

        public static bool DoesSharedSourceExist(string sharedSource)
        {
            return EmbeddedResourceExtensions.FindAssemblyForResource(sharedSource) != null;
        }

        public SharedSourceImage() : base()
        {
            FailAction = FailAction.None;
            Fill = Fill.Fill;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            // Changes to any other property only run the base handler.
            if(propertyName == SharedSourceProperty.PropertyName )
            {
                if (SharedSource == null)
                {
                    Source = null;
                    LoadingFailed = false;
                    return;
                }
                Source = CreateSource(SharedSource);
                // A null source marks the load as failed, for example when no assembly holds the
                // given id.
                LoadingFailed = Source == null;
            }
        }

        Xamarin.Forms.ImageSource CreateSource(string sharedSource)
        {
            if (sharedSource == null)
                return null;

            Assembly assembly = EmbeddedResourceExtensions.FindAssemblyForResource(sharedSource);
            if(assembly == null)
            {
                // A missing resource is reported by a toast only in debug mode; otherwise the only
                // sign is the null return.
                if(StaticValues.IsDebugMode)
                {
                    using (Toast.Create("Cannot find EmbeddedResource", "Cannot find EmbeddedResource with Id of [" + sharedSource + "]"))
                    {
                    }
                }
                return null;
            }
            // Loads from the assembly that the lookup found to contain the id.
            return Forms9Patch.ImageSource.FromResource(sharedSource, assembly);
        }
    }
}
