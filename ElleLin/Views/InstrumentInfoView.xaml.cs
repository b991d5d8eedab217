/*
 * Declares a Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
namespace ElleLin.Views {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class InstrumentInfoView : global::Xamarin.Forms.ContentView {
        
        public InstrumentInfoView() {
            // Builds the XAML-declared content, so named child elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
