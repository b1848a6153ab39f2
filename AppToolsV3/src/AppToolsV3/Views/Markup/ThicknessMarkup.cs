using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppToolsV3.Views.Markup
{
    /// <summary>
    /// {ThicknessMarkup BaseThickness='0,50', Thickness=...}: the sum of both thicknesses, e.g. a
    /// padding plus the safe area.
    /// </summary>
    [AcceptEmptyServiceProvider]
    public class ThicknessMarkup : IMarkupExtension<Thickness>
    {
        public Thickness BaseThickness { get; set; }
        public Thickness Thickness { get; set; }

        public Thickness ProvideValue(IServiceProvider serviceProvider)
        {
            return new Thickness(BaseThickness.Left + Thickness.Left, BaseThickness.Top + Thickness.Top,
                                 BaseThickness.Right + Thickness.Right, BaseThickness.Bottom + Thickness.Bottom);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
