// Stand-in for the Android host: starts the launcher activity and plays the phone for a person or a test
// (screen as text; tap, hold, type, back, menu).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Droid = Android.App.Host;

namespace AndroidHost
{
    public sealed class Host : IDisposable
    {
        static Dictionary<string, string> _original;
        readonly List<string> _notices = new List<string>();
        readonly Dictionary<CollectionView, Dictionary<object, View>> _itemViews = new Dictionary<CollectionView, Dictionary<object, View>>();
        bool _disposed;

        Host()
        {
        }

        /// <summary>Sets the settings (env overrides, else the process's, else defaults under ./elleLin-run), starts the app.</summary>
        public static Host Start(IDictionary<string, string> env = null)
        {
            var run = Path.GetFullPath("elleLin-run");
            var defaults = new Dictionary<string, string>
            {
                ["ELLELIN_STORAGE"] = Path.Combine(run, "storage"),
                ["ELLELIN_BT_DEVICES"] = Path.Combine(run, "bt-devices.txt"),
                ["ELLELIN_RECEIVERS"] = Path.Combine(run, "receivers"),
                ["ELLELIN_API_LEVEL"] = "31",
                ["ELLELIN_LANGUAGE"] = "de-DE",
                ["ELLELIN_DATA"] = Path.Combine(run, "data"),
            };
            _original ??= defaults.Keys.ToDictionary(name => name, Environment.GetEnvironmentVariable);
            foreach (var name in defaults.Keys)
            {
                string value = null;
                if (env == null || !env.TryGetValue(name, out value) || string.IsNullOrEmpty(value))
                    value = string.IsNullOrEmpty(_original[name]) ? defaults[name] : _original[name];
                Environment.SetEnvironmentVariable(name, value);
            }
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("ELLELIN_STORAGE"));
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("ELLELIN_RECEIVERS"));
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("ELLELIN_DATA"));
            var devices = Environment.GetEnvironmentVariable("ELLELIN_BT_DEVICES");
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(devices)));
            if (!File.Exists(devices))
                File.WriteAllText(devices, "");

            Droid.EnsureMainThread();
            Droid.Run(() =>
            {
                Droid.Reset();
                Platform.Reset();
                Application.ClearCurrent();
                ResetDependencyService();
            });

            var app = Assembly.Load("ElleLin");
            var activityType = app.GetTypes().FirstOrDefault(t =>
                t.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
            if (activityType == null)
                throw new InvalidOperationException("ElleLin has no [Activity(MainLauncher = true)] activity");
            var host = new Host();
            Droid.Run(() =>
            {
                var activity = (Android.App.Activity)Activator.CreateInstance(activityType);
                activity.PerformCreate(null);
            });
            Droid.WaitIdle();
            return host;
        }

        static void ResetDependencyService()
        {
            var flags = BindingFlags.Static | BindingFlags.NonPublic;
            var t = typeof(DependencyService);
            (t.GetField("DependencyTypes", flags)?.GetValue(null) as IList)?.Clear();
            (t.GetField("DependencyImplementations", flags)?.GetValue(null) as IDictionary)?.Clear();
            t.GetField("s_initialized", flags)?.SetValue(null, false);
        }

        public T OnMain<T>(Func<T> f) => Droid.Run(f);

        public void OnMain(Action a) => Droid.Run(a);

        /// <summary>Runs one command, waits until the phone is idle and returns the screen (with new notices).</summary>
        public string Send(string command)
        {
            command = command.Trim();
            var space = command.IndexOf(' ');
            var verb = space < 0 ? command : command.Substring(0, space);
            var rest = space < 0 ? "" : command.Substring(space + 1).Trim();
            string error = null;
            try
            {
                switch (verb)
                {
                    case "tap":
                        error = Droid.Run(() => Tap(rest, false));
                        break;
                    case "hold":
                        error = Droid.Run(() => Tap(rest, true));
                        break;
                    case "type":
                        // Sets the whole text at once and raises Completed, unlike a real
                        // keyboard, which changes the text key by key and completes only on its
                        // done key.
                        error = Droid.Run(() => Type(rest));
                        break;
                    case "back":
                        Droid.Run(Back);
                        break;
                    case "menu":
                        Droid.Run(() =>
                        {
                            var flyout = Platform.VisiblePages().OfType<FlyoutPage>().FirstOrDefault();
                            if (flyout != null)
                                flyout.IsPresented = true;
                        });
                        break;
                    case "home":
                        // Home only raises the Forms sleep event, while a real Android Home press
                        // also pauses and stops the activity.
                        Droid.Run(() => Application.Current?.SendSleep());
                        break;
                    case "open":
                        // Open only raises the Forms resume event, without bringing the activity
                        // back through its own lifecycle as Android does.
                        Droid.Run(() => Application.Current?.SendResume());
                        break;
                    default:
                        error = "unknown command: " + command + " (tap TEXT, hold TEXT, type TEXT VALUE, back, menu, quit)";
                        break;
                }
            }
            catch (Exception e)
            {
                error = "error: " + e.GetBaseException().Message;
            }
            Droid.WaitIdle();
            var screen = TakeScreen();
            return error == null ? screen : error + "\n" + screen;
        }

        /// <summary>The screen and the notices not yet taken (they stay for the next Send).</summary>
        public string Screen()
        {
            lock (_notices)
                _notices.AddRange(Droid.TakeNotices());
            var text = Droid.Run(() => Render(Build()));
            lock (_notices)
                return _notices.Count == 0 ? text : text + "-- " + string.Join("\n-- ", _notices) + "\n";
        }

        /// <summary>The screen; its notices are shown only this once.</summary>
        public string TakeScreen()
        {
            var text = Screen();
            lock (_notices)
                _notices.Clear();
            return text;
        }

        /// <summary>Polls the screen until it contains text (at most 15 s); throws with the last screen otherwise.</summary>
        public string WaitFor(string text)
        {
            var end = Environment.TickCount64 + 15000;
            while (true)
            {
                Droid.WaitIdle(100, 2000);
                var screen = Screen();
                if (screen.Contains(text))
                    return screen;
                if (Environment.TickCount64 > end)
                    throw new TimeoutException("'" + text + "' not on screen:\n" + screen);
                System.Threading.Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            try
            {
                Droid.Run(() => Application.Current?.SendSleep());
            }
            catch (Exception)
            {
            }
            Droid.Run(() =>
            {
                Droid.Reset();
                Platform.Reset();
            });
        }

        // ---- commands (main thread) ----

        /// <summary>The nodes whose text or AutomationId contains text: exact case first, then any case.</summary>
        static IEnumerable<Node> Matching(List<Node> nodes, string text) =>
            nodes.Where(n => n.Matches(text, StringComparison.Ordinal)).Concat(nodes.Where(n => n.Matches(text, StringComparison.OrdinalIgnoreCase)));

        string Tap(string text, bool hold)
        {
            var action = Matching(Build().Nodes, text).Select(n => hold ? HoldAction(n) : n.Tap).FirstOrDefault(a => a != null);
            if (action == null)
                return "nothing to " + (hold ? "hold" : "tap") + ": " + text;
            action();
            return null;
        }

        string Type(string rest)
        {
            var space = rest.IndexOf(' ');
            var text = space < 0 ? rest : rest.Substring(0, space);
            var value = space < 0 ? "" : rest.Substring(space + 1);
            var entry = Matching(Build().Nodes, text).Where(n => !n.Disabled).Select(n => n.Element).OfType<Entry>().FirstOrDefault();
            if (entry == null)
                return "no entry: " + text;
            Platform.SetFocus(entry, true);
            entry.Text = value;
            entry.SendCompleted();
            Platform.SetFocus(entry, false);
            return null;
        }

        /// <summary>Back: an open dialog keeps it (the app's dialogs are not cancelable), a focused entry's control takes it, else the activity.</summary>
        void Back()
        {
            if (Droid.Dialogs.Count > 0)
                return;
            var control = Droid.FocusedEntry == null || Droid.Popups.Count > 0 ? null : (Platform.GetRenderer(Droid.FocusedEntry) as EntryRenderer)?.Control;
            if (control != null && control.OnKeyPreIme(Android.Views.Keycode.Back,
                    new Android.Views.KeyEvent(Android.Views.KeyEventActions.Down, Android.Views.Keycode.Back)))
                return;
            Droid.CurrentActivity?.OnBackPressed();
        }

        /// <summary>The nearest TouchEffect long press command from the element up.</summary>
        static Action HoldAction(Node node)
        {
            if (node.Disabled)
                return null;
            for (Element e = node.Element; e != null && !(e is Page); e = e.Parent)
            {
                var action = CommandAction(TouchEffect.GetLongPressCommand(e), TouchEffect.GetLongPressCommandParameter(e));
                if (action != null)
                    return action;
            }
            return null;
        }

        static Action CommandAction(ICommand command, object parameter) => command == null ? null : () =>
        {
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        };

        // ---- screen ----

        sealed class Node
        {
            public string Text;
            public Element Element;
            public Action Tap;
            public bool Disabled;
            public string Indent = "";

            public bool Matches(string text, StringComparison comparison) =>
                (Text ?? "").IndexOf(text, comparison) >= 0 || (Element?.AutomationId ?? "").IndexOf(text, comparison) >= 0;
        }

        sealed class ScreenModel
        {
            public string Title;
            public List<Node> Nodes = new List<Node>();
        }

        sealed class Row
        {
            public Element Root;
            public Action Tap;
        }

        static string Render(ScreenModel model)
        {
            var sb = new StringBuilder();
            sb.Append("== ").Append(model.Title).Append(" ==\n");
            foreach (var node in model.Nodes)
                sb.Append(node.Indent).Append(node.Text).Append(node.Disabled && IsActionable(node) ? " (disabled)" : "").Append('\n');
            if (Droid.KeyboardUp && Droid.FocusedEntry != null)
                sb.Append("(keyboard up: ").Append(EntryTitle(Droid.FocusedEntry)).Append(")\n");
            return sb.ToString();
        }

        static bool IsActionable(Node node) =>
            node.Element is Button || node.Element is ImageButton || node.Element is Entry || node.Element is Switch ||
            node.Indent != "" || FindTap(node.Element, null) != null;

        ScreenModel Build()
        {
            var model = new ScreenModel();
            if (Droid.Dialogs.Count > 0)
            {
                var dialog = Droid.Dialogs[Droid.Dialogs.Count - 1];
                model.Title = "dialog: " + dialog.Title;
                if (!string.IsNullOrEmpty(dialog.Message))
                    model.Nodes.Add(new Node { Text = dialog.Message });
                for (int i = 0; i < dialog.Buttons.Count; i++)
                {
                    int index = i;
                    model.Nodes.Add(new Node { Text = "[" + dialog.Buttons[i].Text + "]", Tap = () => dialog.Press(index) });
                }
                return model;
            }
            if (Droid.Popups.Count > 0)
            {
                var popup = Droid.Popups[Droid.Popups.Count - 1];
                model.Title = "popup: " + PageName(popup);
                Walk(popup, model.Nodes, false, null, "");
                return model;
            }
            var page = Application.Current?.MainPage;
            if (page == null)
            {
                model.Title = "(no app)";
                return model;
            }
            while (true)
            {
                if (page is NavigationPage nav && Platform.Top(nav) != null)
                    page = Platform.Top(nav);
                else if (page is FlyoutPage flyout && flyout.IsPresented && flyout.Flyout != null)
                {
                    model.Title = "menu: " + PageName(flyout.Flyout);
                    Walk(flyout.Flyout, model.Nodes, false, null, "");
                    return model;
                }
                else if (page is FlyoutPage detail && detail.Detail != null)
                    page = detail.Detail;
                else
                    break;
            }
            model.Title = PageName(page);
            Walk(page, model.Nodes, false, null, "");
            return model;
        }

        static string PageName(Page page) =>
            string.IsNullOrEmpty(page.Title) ? "(" + page.GetType().Name + ")" : page.Title + " (" + page.GetType().Name + ")";

        static string EntryTitle(Entry entry) => entry.GetType().GetProperty("Title")?.GetValue(entry) as string;

        void Walk(Element element, List<Node> nodes, bool disabled, Row row, string indent)
        {
            if (element is VisualElement ve)
            {
                if (!ve.IsVisible)
                    return;
                Platform.Attach(ve);
                disabled |= !ve.IsEnabled;
            }
            void Add(string text, Action tap) =>
                nodes.Add(new Node { Text = text, Element = element, Disabled = disabled, Indent = indent, Tap = disabled ? null : tap ?? FindTap(element, row) });
            switch (element)
            {
                case TabbedPage tabs:
                    foreach (var tab in tabs.Children)
                    {
                        nodes.Add(new Node { Text = "-- tab " + (tab == tabs.CurrentPage ? "*" : "") + tab.Title + " --", Element = tab, Tap = () => tabs.CurrentPage = tab });
                        Walk(tab, nodes, disabled, row, indent);
                    }
                    return;
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text))
                        Add(label.Text, null);
                    return;
                case Button button:
                    Add("[" + button.Text + "]", () => button.SendClicked());
                    return;
                case ImageButton imageButton:
                    Add("[" + ImageName(imageButton.Source, imageButton) + "]", () => imageButton.SendClicked());
                    return;
                case Image image:
                    var overlay = OverlayTap(image);
                    if (overlay != null)
                        Add("[" + ImageName(image.Source, image) + "]", overlay);
                    return;
                case Entry entry:
                    Add("[" + EntryTitle(entry) + ": " + entry.Text + "]", () => Platform.SetFocus(entry, true));
                    return;
                case Switch sw:
                    Add(NearbyLabel(sw) + (sw.IsToggled ? "on" : "off"), () => sw.IsToggled = !sw.IsToggled);
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                        Add("(busy)", null);
                    return;
                case ProgressBar progress:
                    Add("(progress " + Math.Round(progress.Progress * 100) + "%)", null);
                    return;
                case OxyPlot.Xamarin.Forms.PlotView plot:
                    foreach (var bar in plot.BarLabels())
                        Add(bar, null);
                    return;
                case WebView web:
                    foreach (var line in HtmlText((web.Source as HtmlWebViewSource)?.Html))
                        Add(line, null);
                    return;
                case ListView list:
                    WalkList(list, nodes, disabled, indent);
                    return;
                case CollectionView collection:
                    WalkCollection(collection, nodes, disabled, indent);
                    return;
                case ContentPage page:
                    if (page.Content != null)
                        Walk(page.Content, nodes, disabled, row, indent);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, nodes, disabled, row, indent);
        }

        /// <summary>The rows of a list (the app's are all view cells); a row without texts shows as "(row)".</summary>
        void WalkList(ListView list, List<Node> nodes, bool disabled, string indent)
        {
            var items = list.TemplatedItems;
            for (int i = 0; i < items.Count; i++)
            {
                int index = i;
                var cell = (ViewCell)items[i];
                var rowDisabled = disabled || !cell.IsEnabled;
                var row = new Row { Root = cell, Tap = () => list.NotifyRowTapped(index, cell) };
                int first = nodes.Count;
                Walk(cell.View, nodes, rowDisabled, row, indent + "  ");
                if (nodes.Count == first)
                    nodes.Add(new Node { Text = "(row)", Element = cell, Disabled = rowDisabled, Tap = rowDisabled ? null : row.Tap });
                nodes[first].Indent = indent + "- ";
            }
        }

        void WalkCollection(CollectionView collection, List<Node> nodes, bool disabled, string indent)
        {
            if (!_itemViews.TryGetValue(collection, out var views))
                _itemViews[collection] = views = new Dictionary<object, View>();
            var items = (collection.ItemsSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            foreach (var stale in views.Keys.Where(k => !items.Contains(k)).ToList())
                views.Remove(stale);
            foreach (var item in items)
            {
                if (!views.TryGetValue(item, out var view))
                {
                    view = (View)collection.ItemTemplate.CreateContent();
                    view.BindingContext = item;
                    view.Parent = collection;
                    views[item] = view;
                }
                int first = nodes.Count;
                Walk(view, nodes, disabled, null, indent + "  ");
                if (nodes.Count > first)
                    nodes[first].Indent = indent + "- ";
            }
        }

        /// <summary>The nearest tap gesture or TouchEffect command from the element up (to its row), else the row's tap.</summary>
        static Action FindTap(Element element, Row row)
        {
            for (var e = element; e != null && !(e is Page); e = e.Parent)
            {
                if (e is View view)
                {
                    var gesture = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (gesture != null)
                        return () => gesture.SendTapped(view);
                }
                var command = CommandAction(TouchEffect.GetCommand(e), TouchEffect.GetCommandParameter(e));
                if (command != null)
                    return command;
                if (row != null && e == row.Root)
                    return row.Tap;
            }
            return row?.Tap;
        }

        /// <summary>
        /// An image under a tap area: a later sibling in the same grid cell with its own tap gesture takes
        /// the touch (as it lies on top); null when there is none.
        /// </summary>
        static Action OverlayTap(Image image)
        {
            if (!(image.Parent is Grid grid))
                return null;
            var over = grid.Children.Skip(grid.Children.IndexOf(image) + 1).FirstOrDefault(v => v.IsVisible &&
                Grid.GetRow(v) == Grid.GetRow(image) && Grid.GetColumn(v) == Grid.GetColumn(image) &&
                v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
            var gesture = over?.GestureRecognizers.OfType<TapGestureRecognizer>().First();
            return gesture == null ? null : () => gesture.SendTapped(over);
        }

        static string ImageName(ImageSource source, Element element) => (source as FileImageSource)?.File ?? element.AutomationId ?? "image";

        static string NearbyLabel(View view)
        {
            if (view.Parent is Layout<View> layout)
            {
                int index = layout.Children.IndexOf(view);
                var label = layout.Children.Take(index).OfType<Label>().LastOrDefault(l => l.IsVisible)
                    ?? layout.Children.Skip(index + 1).OfType<Label>().FirstOrDefault(l => l.IsVisible);
                if (label != null)
                    return label.Text + ": ";
            }
            return "";
        }

        static IEnumerable<string> HtmlText(string html)
        {
            if (string.IsNullOrEmpty(html))
                yield break;
            var text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<(br|/p|/h\d|/li|/div|/tr|/title)[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", "");
            foreach (var line in System.Net.WebUtility.HtmlDecode(text).Split('\n'))
            {
                var trimmed = line.Trim();
                if (trimmed != "")
                    yield return trimmed;
            }
        }
    }
}
