/*
 * Android entry point: it initialises Xamarin.Forms and the community toolkit, registers the
 * Android implementations of the shared service interfaces, asks for the storage permission, and
 * then starts the receiver manager and loads the Forms app.
 */
using Android.App;
using Android.OS;
using ElleLin.Models;
using ElleLin.Services;
using Xamarin.CommunityToolkit.Initializer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ElleLin
{
    [Activity(Label = "ElleLin", MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Forms.Init(this, savedInstanceState);
            new XCTInitCaller().CallInit();

            // The services are registered before anything fetches them, because the permission
            // alert below already gets IMessage through DependencyService.
            DependencyService.RegisterSingleton<IOsSpecific>(new OsSpecific(this));
            DependencyService.RegisterSingleton<IMessage>(new Message());
            DependencyService.RegisterSingleton<ILocalize>(new Localize());
            DependencyService.RegisterSingleton<IDataStore>(new DataStore());
            DependencyService.RegisterSingleton(new ReceiverManager());

            // The log is the first thing the app writes to the phone's storage.
            if (!await new PermissionsManager().GetPhoneDataPermissionAsync())
            {
                // The key is passed untranslated, since Message translates every toast text when
                // it shows it.
                DependencyService.Get<IMessage>().LongAlert("storage_permission");
            }

            DependencyService.Get<ReceiverManager>().Initialize(this);
            LoadApplication(new App());
        }
    }
}
