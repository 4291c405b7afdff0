// Stand-in for the PancakeView control (not served by any registry here): a ContentView with the
// corner radius and border that the pages set, and the BorderMarkup extension that builds a Border.
using System;

namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public CornerRadius CornerRadius { get; set; }

        public Border Border { get; set; }
    }

    public class Border
    {
        public Color Color { get; set; }

        public int Thickness { get; set; }
    }

    public class BorderMarkup : Xaml.IMarkupExtension<Border>
    {
        public Color Color { get; set; }

        public int Thickness { get; set; }

        public Border ProvideValue(IServiceProvider serviceProvider) => new Border { Color = Color, Thickness = Thickness };

        object Xaml.IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
