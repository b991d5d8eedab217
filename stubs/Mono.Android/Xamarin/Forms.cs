// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init, FormsAppCompatActivity, EntryRenderer and a
// pixel-less platform (main-thread dispatcher, timers, alerts, appearing/disappearing, renderers, back).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Forms
    {
        static bool _hooked;

        public static void Init(Context activity, Bundle bundle)
        {
            Host.EnsureMainThread();
            Device.PlatformServices = new HostPlatformServices();
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            if (!_hooked)
                Host.AfterWork += Platform.Sync;
            _hooked = true;
        }
    }

    public static class ContextExtensions
    {
        public static Activity GetActivity(this Context context) => context as Activity ?? Host.CurrentActivity;
    }

    public class FormsAppCompatActivity : Activity
    {
        /// <summary>Starts the app: start, main page shown and appearing.</summary>
        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            application.SendStart();
            Platform.Sync();
        }

        public override void OnBackPressed() => Platform.BackPressed();
    }

    /// <summary>
    /// Carries no OldElement or NewElement here, unlike Xamarin.Forms, where renderers read both.
    /// </summary>
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
    }

    public interface IVisualElementRenderer
    {
        void SetElement(VisualElement element);
    }

    public class FormsEditText : global::Android.Views.View
    {
        public FormsEditText(Context context) : base(context)
        {
        }

        public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e) => false;
    }

    public class EntryRenderer : IVisualElementRenderer
    {
        public EntryRenderer(Context context)
        {
            Context = context;
        }

        protected Context Context { get; }

        public Entry Element { get; private set; }

        public FormsEditText Control { get; private set; }

        protected virtual FormsEditText CreateNativeControl() => new FormsEditText(Context);

        /// <summary>Called once: the platform makes a renderer per entry.</summary>
        public void SetElement(VisualElement element)
        {
            Element = (Entry)element;
            Control = CreateNativeControl();
            Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<Entry>());
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    /// <summary>The pixel-less platform: keeps pages' appearing state, renderers and focus in step.</summary>
    public static class Platform
    {
        static readonly ConditionalWeakTable<VisualElement, object> Attached = new ConditionalWeakTable<VisualElement, object>();
        static readonly PropertyInfo IsPlatformEnabled =
            typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        static List<Page> _visible = new List<Page>();

        /// <summary>The renderer created for an element (null: none registered).</summary>
        public static IVisualElementRenderer GetRenderer(VisualElement element) =>
            Attached.TryGetValue(element, out var r) ? r as IVisualElementRenderer : null;

        /// <summary>
        /// Called once per element shown: marks it live, creates its registered renderer (SetElement) and
        /// answers its focus requests.
        /// </summary>
        public static void Attach(VisualElement element)
        {
            if (Attached.TryGetValue(element, out _))
                return;
            object renderer = null;
            var type = Registrar.Registered.GetHandlerTypeForObject(element);
            if (type != null && typeof(IVisualElementRenderer).IsAssignableFrom(type))
                renderer = Activator.CreateInstance(type, Host.CurrentActivity);
            Attached.Add(element, renderer ?? new object());
            IsPlatformEnabled.SetValue(element, true);
            (renderer as IVisualElementRenderer)?.SetElement(element);
            if (element is Entry entry)
            {
                entry.FocusChangeRequested += (s, e) =>
                {
                    SetFocus(entry, e.Focus);
                    e.Result = true;
                };
            }
        }

        /// <summary>Gives an entry focus (keyboard up) or takes it away (keyboard down).</summary>
        public static void SetFocus(Entry entry, bool focus)
        {
            if (focus)
            {
                if (Host.FocusedEntry != null && Host.FocusedEntry != entry)
                    SetFocus(Host.FocusedEntry, false);
                Host.FocusedEntry = entry;
                Host.KeyboardUp = true;
            }
            else if (Host.FocusedEntry == entry)
            {
                Host.FocusedEntry = null;
                Host.KeyboardUp = false;
            }
            entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focus);
        }

        /// <summary>The pages on screen: the main page chain (flyout included), then the popups.</summary>
        public static List<Page> VisiblePages()
        {
            var list = new List<Page>();
            var page = Application.Current?.MainPage;
            while (page != null)
            {
                list.Add(page);
                if (page is NavigationPage nav)
                    page = Top(nav);
                else if (page is FlyoutPage flyout)
                {
                    if (flyout.Flyout != null)
                        list.Add(flyout.Flyout);
                    page = flyout.Detail;
                }
                else if (page is MultiPage<Page> multi)
                    page = multi.CurrentPage;
                else
                    page = null;
            }
            list.AddRange(Host.Popups);
            return list;
        }

        /// <summary>The page a navigation page shows: the top of its stack (as Android's renderer pushes them all).</summary>
        public static Page Top(NavigationPage nav) => nav.Navigation.NavigationStack.LastOrDefault() ?? nav.CurrentPage;

        /// <summary>Sends appearing to pages that came on screen and disappearing to those that left.</summary>
        public static void Sync()
        {
            if (Application.Current == null)
                return;
            var now = VisiblePages();
            foreach (var gone in _visible.Where(p => !now.Contains(p)).Reverse().ToList())
                gone.SendDisappearing();
            foreach (var page in now)
            {
                Attach(page);
                if (!_visible.Contains(page))
                    page.SendAppearing();
            }
            _visible = now;
        }

        /// <summary>Forgets the pages of an earlier app (the host restarts).</summary>
        public static void Reset() => _visible = new List<Page>();

        /// <summary>Back (the host keeps it from open dialogs): popup, open flyout, then the pages' own back handling.</summary>
        public static void BackPressed()
        {
            if (Host.Popups.Count > 0)
            {
                var popup = Host.Popups[Host.Popups.Count - 1];
                if (!popup.SendBackButtonPressed())
                {
                    Host.Popups.Remove(popup);
                    Sync();
                }
                else
                {
                    // a popup that stays open leaves the press to the page under it (its own
                    // OnBackButtonPressed only, e.g. to cancel the work the popup shows)
                    VisiblePages().LastOrDefault(p => !(p is NavigationPage || p is FlyoutPage || Host.Popups.Contains(p)))?.SendBackButtonPressed();
                }
                return;
            }
            var flyout = VisiblePages().OfType<FlyoutPage>().FirstOrDefault(f => f.IsPresented);
            if (flyout != null)
            {
                flyout.IsPresented = false;
                return;
            }
            Application.Current?.MainPage?.SendBackButtonPressed();
        }
    }

    class HostPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Host.IsMainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here; Android's platform services follow the system's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Host.Post(action);

        public Ticker CreateTicker() => new HostTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// No download here: the task completes with a null stream, where Android's platform
        /// services fetch the URI.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(null);

        /// <summary>
        /// Throws here, where Android's platform services return the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on the host");

        /// <summary>
        /// Only adds a host notice; Android starts an activity to view the URI.
        /// </summary>
        public void OpenUriAction(Uri uri) => Host.AddNotice("open: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            int generation = Host.Generation;
            Timer timer = null;
            // A tick after a host restart (Host.Generation changed) disposes the timer without
            // calling back, which Xamarin.Forms does not do; otherwise it repeats while the
            // callback returns true, as there.
            timer = new Timer(_ => Host.Post(() =>
            {
                if (generation == Host.Generation && callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Host.AddNotice("app closed");

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(double.IsInfinity(widthConstraint) ? 360 : widthConstraint, 200), 40));
    }

    /// <summary>Animation clock: signals every 16 ms on the main thread while animations run.</summary>
    class HostTicker : Ticker
    {
        Timer _timer;

        protected override void EnableTimer()
        {
            _timer?.Dispose();
            _timer = new Timer(_ => Host.Post(() => SendSignals()), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed screen metrics here; Android's device info reads the display.
        /// </summary>
        public override Size PixelScreenSize => new Size(720, 1280);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 2.0;
    }

    class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}

namespace Xamarin.Forms
{
    /// <summary>[assembly: ExportRenderer(typeof(View), typeof(Renderer))]: the platform creates that renderer for the view.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}
