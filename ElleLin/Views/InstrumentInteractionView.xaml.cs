/*
 * Code-behind for a reusable Xamarin.Forms view whose layout comes entirely from its compiled
 * XAML.
 */
using System.Runtime.CompilerServices;
using ElleLin.Models;
using Trimble.Ssi.Interfaces;
using ElleLin.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InstrumentInteractionView : ContentView
    {
        public InstrumentInteractionView()
        {
            // Builds the XAML-defined elements, so it must run before any named element is used.
            InitializeComponent();
        }
    }
}
