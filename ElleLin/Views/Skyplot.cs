/*
 * Builds a three-tab satellite view entirely in code. Every tab binds to one shared view model.
 * The sky tab draws two nested circles with compass-degree labels. The groups tab fills a list
 * from a data template. The SNR tab hosts an OxyPlot chart. The sky and SNR tabs reuse one legend
 * grid, and every colour, style and string comes through the two lookup helpers.
 */
using ElleLin.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Skyplot : TabbedPage
	{
		/// <summary>
		/// Builds the three tabs in order: sky view, satellite groups, then SNR chart. The view
		/// model is set as binding context before the tabs are added, so their bindings resolve
		/// against it.
		/// </summary>
		private void InitializeComponent() {
			SkyDrawLayout = new AbsoluteLayout();
			this.SetBinding (Page.TitleProperty, new Binding ("Title"));
			this.Style = (Style)GetResource ("ContentPageStyle");
			this.SetValue (BindableObject.BindingContextProperty, new SkyPlotViewModel());

			// Sky view tab
			var skyTab = new ContentPage();
			skyTab.Title = Translate ("skyplot");
			var StackLayoutSky = new StackLayout();
			// Total SkyView Circle
			var satsky = new Circle();
			satsky.Size = 1;
			satsky.BackgroundColor = (Color)GetResource ("light_grey");
			SkyDrawLayout.Children.Add (satsky);
			// 80% Circle in total SkyView
			var skyinner = new Circle();
			skyinner.Size = 0.8;
			skyinner.BackgroundColor = (Color)GetResource ("pure_white");
			SkyDrawLayout.Children.Add (skyinner);
			var north = new Label();
			AbsoluteLayout.SetLayoutBounds (north, new Rectangle (.5, 0.025, -1, -1));
			AbsoluteLayout.SetLayoutFlags (north, AbsoluteLayoutFlags.PositionProportional);
			north.Text = "0°";
			SkyDrawLayout.Children.Add (north);
			var east = new Label();
			AbsoluteLayout.SetLayoutBounds (east, new Rectangle (.975, .5, -1, -1));
			AbsoluteLayout.SetLayoutFlags (east, AbsoluteLayoutFlags.PositionProportional);
			east.Text = "90°";
			SkyDrawLayout.Children.Add (east);
			var south = new Label();
			AbsoluteLayout.SetLayoutBounds (south, new Rectangle (.5, .975, -1, -1));
			AbsoluteLayout.SetLayoutFlags (south, AbsoluteLayoutFlags.PositionProportional);
			south.Text = "180°";
			SkyDrawLayout.Children.Add (south);
			var west = new Label();
			AbsoluteLayout.SetLayoutBounds (west, new Rectangle (.02, .5, -1, -1));
			AbsoluteLayout.SetLayoutFlags (west, AbsoluteLayoutFlags.PositionProportional);
			west.Text = "270°";
			SkyDrawLayout.Children.Add (west);
			// Absolute layout to draw the sky view
			StackLayoutSky.Children.Add (SkyDrawLayout);
			// Legend
			var SatelliteLegendGrid = CreateLegendGrid (new Thickness (40, 10, 40, 0));
			StackLayoutSky.Children.Add (SatelliteLegendGrid);
			skyTab.Content = StackLayoutSky;
			this.Children.Add (skyTab);

			// Satellite groups tab
			var groupsTab = new ContentPage();
			groupsTab.Title = Translate ("satellite_status");
			var satScroll = new ScrollView();
			var groupList = new StackLayout();
			groupList.SetBinding (BindableLayout.ItemsSourceProperty, new Binding ("SatelliteGroups"));
			var templateLoader = new SatelliteGroupTemplate();
			var groupTemplate = new DataTemplate (templateLoader.LoadDataTemplate);
			templateLoader.parentValues = new object[] {
				groupTemplate,
				groupList,
				satScroll,
				groupsTab,
				this,
			};
			templateLoader.root = this;
			BindableLayout.SetItemTemplate (groupList, groupTemplate);
			satScroll.Content = groupList;
			groupsTab.Content = satScroll;
			this.Children.Add (groupsTab);

			// Signal to noise tab
			var snrTab = new ContentPage();
			snrTab.Title = Translate ("satellite_snr");
			var GridSatData = new Grid();
			GridSatData.RowDefinitions.Add (new RowDefinition () { Height = GridLength.Auto });
			GridSatData.RowDefinitions.Add (new RowDefinition () { Height = GridLength.Star });
			GridSatData.RowDefinitions.Add (new RowDefinition () { Height = GridLength.Auto });
			var TitleDataSnrHeaderLabel = new Label();
			TitleDataSnrHeaderLabel.SetValue (Grid.RowProperty, 0);
			TitleDataSnrHeaderLabel.Text = Translate ("snr_header");
			TitleDataSnrHeaderLabel.Style = (Style)GetResource ("FrameTitle");
			GridSatData.Children.Add (TitleDataSnrHeaderLabel);
			// create plotview and bind it
			var plotView = new OxyPlot.Xamarin.Forms.PlotView();
			plotView.SetValue (Grid.RowProperty, 1);
			plotView.VerticalOptions = LayoutOptions.Fill;
			plotView.HorizontalOptions = LayoutOptions.Fill;
			plotView.SetBinding (OxyPlot.Xamarin.Forms.PlotView.ModelProperty, new Binding ("PlotModel"));
			plotView.IsEnabled = false;
			GridSatData.Children.Add (plotView);
			//  Grid Legend
			var SatelliteSnrLegendGrid = CreateLegendGrid (new Thickness (40, 10, 40, 10));
			SatelliteSnrLegendGrid.SetValue (Grid.RowProperty, 2);
			GridSatData.Children.Add (SatelliteSnrLegendGrid);
			snrTab.Content = GridSatData;
			this.Children.Add (snrTab);
		}

		/// <summary>
		/// Both the sky and SNR tabs call this, so the two colour keys always match. Only the
		/// margin differs between them.
		/// </summary>
		private static Grid CreateLegendGrid (Thickness margin)
		{
			// Each call below pairs a colour resource key with a constellation label, and items go
			// two per row into columns 0 and 1.
			var legendGrid = new Grid();
			legendGrid.Margin = margin;
			legendGrid.RowDefinitions.Add (new RowDefinition ());
			legendGrid.RowDefinitions.Add (new RowDefinition ());
			legendGrid.RowDefinitions.Add (new RowDefinition ());
			legendGrid.ColumnDefinitions.Add (new ColumnDefinition ());
			legendGrid.ColumnDefinitions.Add (new ColumnDefinition ());
			AddLegendItem (legendGrid, 0, 0, "sky_blue", "GPS");
			AddLegendItem (legendGrid, 0, 1, "pure_yellow", "GLONASS");
			AddLegendItem (legendGrid, 1, 0, "light_green", "GALILEO");
			AddLegendItem (legendGrid, 1, 1, "pure_red", "BEIDOU");
			AddLegendItem (legendGrid, 2, 0, "pure_orange", "QZSS");
			AddLegendItem (legendGrid, 2, 1, "light_turquoise", "SBAS");
			AddLegendItem (legendGrid, 3, 0, "light_purple", "IRNSS");
			AddLegendItem (legendGrid, 3, 1, "BoxViewGray", "Other");
			return legendGrid;
		}

		/// <summary>
		/// Adds one horizontal stack at the given grid cell: a 20-unit circle filled from the
		/// resource colour, then the text label.
		/// </summary>
		private static void AddLegendItem (Grid legendGrid, int row, int column, string colorKey, string text)
		{
			var legendItem = new StackLayout();
			legendItem.SetValue (Grid.RowProperty, row);
			legendItem.SetValue (Grid.ColumnProperty, column);
			// Horizontal orientation keeps each circle beside its label rather than above it.
			legendItem.SetValue (StackLayout.OrientationProperty, StackOrientation.Horizontal);
			var legendCircle = new Circle();
			legendCircle.Size = 20;
			legendCircle.BackgroundColor = (Color)GetResource (colorKey);
			legendItem.Children.Add (legendCircle);
			var legendLabel = new Label();
			legendLabel.Text = text;
			legendItem.Children.Add (legendLabel);
			legendGrid.Children.Add (legendItem);
		}

		/// <summary>
		/// Returns object, so callers must cast to the right type, Color or Style; a cast to the
		/// wrong type throws.
		/// </summary>
		private static object GetResource (string key)
		{
			// The resource dictionary indexer throws when a key is missing, so every colour and
			// style key used here must exist in the app resources.
			return Application.Current.Resources[key];
		}

		/// <summary>
		/// Calls the markup extension directly from code and casts its result to string, for the
		/// Title and Text properties.
		/// </summary>
		private static string Translate (string key)
		{
			// ProvideValue is called with a null service provider.
			return (string)new TranslateExtension () { Text = key }.ProvideValue (null);
		}
	}
}
