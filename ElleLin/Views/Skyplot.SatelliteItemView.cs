/*
 * Builds, in code, a view for one satellite whose labels bind to the inherited BindingContext. It
 * shows a title with the PRN, then four header-over-value columns for azimuth, elevation and two
 * SNR values. CreateSatelliteItemView lays out the grid and its implicit styles and calls
 * CreateValueColumn once per column. FindResource looks up a shared background colour in the
 * page's resources first, then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ElleLin.ViewModels;

namespace ElleLin.Views
{
    public partial class Skyplot : TabbedPage
    {
        private View CreateSatelliteItemView()
        {
            // This is null if the key is in neither dictionary, and the background setters below
            // then receive null.
            var lighterGrey = FindResource("lighter_grey");

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The third row is a fixed 10-unit gap below the values, which separates consecutive
            // items.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var resources = new ResourceDictionary();

            // These styles are added without a key, so they apply implicitly to every Label and
            // StackLayout inside the grid, including the title and the columns built by
            // CreateValueColumn.
            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });
            labelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            labelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            labelStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = lighterGrey });
            resources.Add(labelStyle);

            var stackStyle = new Style(typeof(StackLayout));
            stackStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(5d) });
            stackStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = lighterGrey });
            resources.Add(stackStyle);

            grid.Resources = resources;

            // The title's local values override the implicit style's font size and horizontal
            // alignment.
            var title = new Label
            {
                FontSize = 20d,
                HorizontalTextAlignment = TextAlignment.Start,
                Padding = new Thickness(5d)
            };
            Grid.SetRow(title, 0);
            Grid.SetColumn(title, 0);
            Grid.SetColumnSpan(title, 4);
            // For example, a PRN of 12 displays as "SV12".
            title.SetBinding(Label.TextProperty, new Binding("PRN", stringFormat: "SV{0}"));
            grid.Children.Add(title);

            grid.Children.Add(CreateValueColumn("azimuth_header", "Azimuth", 0));
            grid.Children.Add(CreateValueColumn("elevation_header", "Elevation", 1));
            grid.Children.Add(CreateValueColumn("l1snr_header", "SNR1", 2));
            grid.Children.Add(CreateValueColumn("l2snr_header", "SNR2", 3));

            return grid;
        }

        private static StackLayout CreateValueColumn(string headerKey, string path, int column)
        {
            var stack = new StackLayout();
            // Every value column sits in row 1, and the column index from 0 to 3 sets its
            // position.
            Grid.SetRow(stack, 1);
            Grid.SetColumn(stack, column);

            var header = new Label
            {
                Text = (string)new TranslateExtension { Text = headerKey }.ProvideValue(null)
            };
            stack.Children.Add(header);

            var value = new Label();
            // This binds by property name to the inherited binding context, with no string format.
            value.SetBinding(Label.TextProperty, new Binding(path));
            stack.Children.Add(value);

            return stack;
        }

        private object FindResource(string key)
        {
            // If both dictionaries hold the same key, the page's value wins over the
            // application's.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
