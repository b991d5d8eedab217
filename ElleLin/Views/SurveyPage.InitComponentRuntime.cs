/*
 * Builds the page from its XAML at runtime, then fills three fields by looking up the named
 * elements in the page's name scope; the lookups depend on the load having run first.
 */
#pragma warning disable 1591

namespace ElleLin.Views {
    /// <summary>
    /// SurveyPage
    /// </summary>
    public partial class SurveyPage : global::Xamarin.Forms.ContentPage {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void __InitComponentRuntime() {
            // This must stay ahead of the lookups, because loading is what creates the elements
            // and registers their names.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::ElleLin.Views.SurveyPage));
            this.ContentView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentPage>(this, "ContentView");
            this.CircleGrid = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Grid>(this, "CircleGrid");
            // The string must match the element's name in the XAML exactly.
            this.AntennaHeightField = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::ElleLin.Views.NumericField>(this, "AntennaHeightField");
        }
    }
}
#pragma warning restore 1591
