/*
 * Code-behind for a survey screen that sizes a grid to the page width, forwards resume and stop
 * taps to its view model, and opens a skyplot page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElleLin.ViewModels;
using ElleLin.Views;
using Trimble.Ssi.Interfaces;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyPage : ContentPage
    {
        private readonly SurveyViewModel _surveyViewModel;

        public SurveyPage()
        {
            InitializeComponent();
            // Read after InitializeComponent, because any binding context the XAML markup assigns
            // exists only once the markup is loaded.
            _surveyViewModel = BindingContext as SurveyViewModel;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            int padding = 40;
            // Half the width minus padding, e.g. width 400 gives (400 − 40) / 2 = 180.
            CircleGrid.HeightRequest = (width - padding) / 2;
        }

        void OnSatUtlitiesButtonTapped(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before navigation finishes.
            Navigation.PushAsync(new Skyplot());
        }

        void OnResumeSurvey(object sender, EventArgs e)
        {
            _surveyViewModel.ResumeSurvey();
        }

        void OnStopSurvey(object sender, EventArgs e)
        {
            _surveyViewModel.StopSurvey();
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
    }
}
