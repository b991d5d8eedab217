/*
 * Builds the view shown for each satellite group in a grouped list: a header row with a colored
 * marker, the group's Type and Count and an arrow toggle, over a second row listing the group's
 * own items. Every element binds to the group object, which supplies Color, Type, Count,
 * IsExpanded and ClickItemCommand and is also enumerated as the item source. Tapping or clicking
 * the toggle area runs ClickItemCommand, and IsExpanded drives both the arrow image and whether
 * the item list is shown.
 */
namespace ElleLin.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System;


    public partial class Skyplot : TabbedPage
    {
        /// <summary>
        /// The group template loader of Skyplot.cs: each group's view comes from CreateSatelliteGroupTemplate.
        /// </summary>
        private class SatelliteGroupTemplate
        {
            /// <summary>
            /// Not read by LoadDataTemplate.
            /// </summary>
            internal object[] parentValues;
            /// <summary>
            /// Must be set before LoadDataTemplate runs, or the call throws a
            /// NullReferenceException.
            /// </summary>
            internal Skyplot root;

            internal object LoadDataTemplate()
            {
                // Each call builds a new DataTemplate and runs its factory, so every group gets
                // its own fresh Grid.
                return root.CreateSatelliteGroupTemplate().CreateContent();
            }
        }

        private DataTemplate CreateSatelliteGroupTemplate()
        {
            // The factory runs once per CreateContent call, so no views are shared between groups.
            return new DataTemplate(() =>
            {
                var grid = new Grid { Margin = new Thickness(5) };
                // Row 0 holds the header and row 1 the items; column 0 takes the leftover width
                // and column 1 fits the arrow.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                // Added first so the header, arrow and toggle area in row 0 draw on top of it; the
                // dynamic resource makes its color follow later changes to col_gray_light.
                var background = new BoxView();
                background.SetDynamicResource(VisualElement.BackgroundColorProperty, "col_gray_light");
                Grid.SetRow(background, 0);
                Grid.SetColumn(background, 0);
                Grid.SetColumnSpan(background, 2);
                grid.Children.Add(background);

                var header = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(10),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(header, 0);
                Grid.SetColumn(header, 0);

                var marker = new Circle { Size = 20 };
                marker.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Color"));
                header.Children.Add(marker);

                var typeLabel = new Label();
                typeLabel.SetBinding(Label.TextProperty, new Binding("Type"));
                header.Children.Add(typeLabel);

                var countLabel = new Label();
                // A Count of 12 shows as "/ 12 SV".
                countLabel.SetBinding(Label.TextProperty, new Binding("Count", stringFormat: "/ {0} SV"));
                header.Children.Add(countLabel);

                grid.Children.Add(header);

                var arrow = new Image
                {
                    Source = "ic_arrow_down",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(arrow, 0);
                Grid.SetColumn(arrow, 1);
                // While IsExpanded matches the trigger value the arrow shows ic_arrow_up;
                // otherwise it falls back to ic_arrow_down.
                var expandedTrigger = new DataTrigger(typeof(Image))
                {
                    Binding = new Binding("IsExpanded"),
                    Value = "True"
                };
                expandedTrigger.Setters.Add(new Setter
                {
                    Property = Image.SourceProperty,
                    Value = ImageSource.FromFile("ic_arrow_up")
                });
                arrow.Triggers.Add(expandedTrigger);
                grid.Children.Add(arrow);

                // Shares the arrow's cell and is added after it, so it lies on top and gives a 60
                // by 40 hit area for the toggle.
                var toggleArea = new BoxView
                {
                    WidthRequest = 60,
                    HeightRequest = 40
                };
                Grid.SetRow(toggleArea, 0);
                Grid.SetColumn(toggleArea, 1);
                var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ClickItemCommand"));
                toggleArea.GestureRecognizers.Add(tap);
                // Handles primary-button clicks with the same command the tap recognizer uses.
                var click = new ClickGestureRecognizer
                {
                    Buttons = ButtonsMask.Primary,
                    NumberOfClicksRequired = 1
                };
                click.SetBinding(ClickGestureRecognizer.CommandProperty, new Binding("ClickItemCommand"));
                toggleArea.GestureRecognizers.Add(click);
                grid.Children.Add(toggleArea);

                var items = new StackLayout();
                Grid.SetRow(items, 1);
                Grid.SetColumn(items, 0);
                Grid.SetColumnSpan(items, 2);
                // Binds the group itself as the source, so each of its elements is rendered
                // through CreateSatelliteItemView.
                items.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("."));
                // When collapsed the list is hidden, so the Auto-height row 1 takes no space.
                items.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsExpanded"));
                BindableLayout.SetItemTemplate(items, new DataTemplate(CreateSatelliteItemView));
                grid.Children.Add(items);

                return grid;
            });
        }
    }
}
