using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StartingSurveyPopup : PopupPage
	{
		public StartingSurveyPopup(string title, string message, bool progressBar = false)
		{
			InitializeComponent();
			// Together with the back button override, this keeps the popup open until code removes
			// it.
			CloseWhenBackgroundIsClicked = false;
			Title.Text = title;
			Message.Text = message;

			// Only one of the progress bar and the spinner is shown.
			PrgressBar.IsVisible = progressBar;
			Indicator.IsVisible = !progressBar;
		}

		public async void UpdateProgress( double progress )
		{
			// Progress is a percentage, so 50 becomes 0.5; the bar animates linearly to it over
			// 750 ms. Calls are not awaited by callers, so rapid updates can overlap.
			await PrgressBar.ProgressTo(progress/100, 750, Easing.Linear);
		}

		//This overrides the device back press. We just want to return true so we can catch the event on droid to process our popup close requirements.
		//Taken from the RgPopups FAQs: https://github.com/rotorgames/Rg.Plugins.Popup
		protected override bool OnBackButtonPressed()
		{
			return true;
		}
	}
}
