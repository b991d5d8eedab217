// Stand-in for the Android host: starts the launcher activity and plays the phone for a person or a test
// (screen as text; tap, hold, type, back, menu).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Droid = Android.App.Host;

namespace AndroidHost
{
    public sealed class Host : IDisposable
    {
        static readonly string[] Settings =
        {
            "ELLELIN_STORAGE", "ELLELIN_BT_DEVICES", "ELLELIN_RECEIVERS", "ELLELIN_API_LEVEL", "ELLELIN_LANGUAGE", "ELLELIN_DATA",
        };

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
            if (_original == null)
                _original = Settings.ToDictionary(s => s, Environment.GetEnvironmentVariable);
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
            foreach (var name in Settings)
            {
                string value = null;
                if (env != null && env.TryGetValue(name, out var v) && !string.IsNullOrEmpty(v))
                    value = v;
                value = value ?? (string.IsNullOrEmpty(_original[name]) ? defaults[name] : _original[name]);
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
                        Droid.Run(() => Application.Current?.SendSleep());
                        break;
                    case "open":
                        Droid.Run(() => Application.Current?.SendResume());
                        break;
                    case "quit":
                        Dispose();
                        return "bye";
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

        /// <summary>Polls the screen until it contains text; throws with the last screen otherwise.</summary>
        public string WaitFor(string text, int timeoutMs = 15000)
        {
            var end = Environment.TickCount64 + timeoutMs;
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

        string Tap(string text, bool hold)
        {
            var nodes = Build().Nodes;
            foreach (var pass in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                foreach (var node in nodes.Where(n => n.Matches(text, pass)))
                {
                    var action = hold ? HoldAction(node) : node.Tap;
                    if (action != null)
                    {
                        action();
                        return null;
                    }
                }
            }
            return "nothing to " + (hold ? "hold" : "tap") + ": " + text;
        }

        string Type(string rest)
        {
            string text, value;
            if (rest.StartsWith("\""))
            {
                var close = rest.IndexOf('"', 1);
                text = close < 0 ? rest.Substring(1) : rest.Substring(1, close - 1);
                value = close < 0 ? "" : rest.Substring(close + 1).TrimStart();
            }
            else
            {
                var space = rest.IndexOf(' ');
                text = space < 0 ? rest : rest.Substring(0, space);
                value = space < 0 ? "" : rest.Substring(space + 1);
            }
            foreach (var pass in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                var node = Build().Nodes.FirstOrDefault(n => n.Element is Entry && !n.Disabled && n.Matches(text, pass));
                if (node != null)
                {
                    var entry = (Entry)node.Element;
                    Platform.SetFocus(entry, true);
                    entry.Text = value;
                    entry.SendCompleted();
                    Platform.SetFocus(entry, false);
                    return null;
                }
            }
            return "no entry: " + text;
        }

        void Back()
        {
            if (Droid.Dialogs.Count > 0)
            {
                var dialog = Droid.Dialogs[Droid.Dialogs.Count - 1];
                if (dialog.Cancelable)
                    dialog.Cancel();
                return;
            }
            var entry = Droid.FocusedEntry;
            if (entry != null && Droid.Popups.Count == 0)
            {
                var control = (Platform.GetRenderer(entry) as EntryRenderer)?.Control;
                if (control != null && control.OnKeyPreIme(Android.Views.Keycode.Back,
                        new Android.Views.KeyEvent(Android.Views.KeyEventActions.Down, Android.Views.Keycode.Back)))
                    return;
                if (Droid.KeyboardUp)
                {
                    Droid.KeyboardUp = false;
                    return;
                }
            }
            Droid.CurrentActivity?.OnBackPressed();
        }

        static Action HoldAction(Node node)
        {
            if (node.Disabled)
                return null;
            for (Element e = node.Element; e != null && !(e is Page); e = e.Parent)
            {
                var command = Xamarin.CommunityToolkit.Effects.TouchEffect.GetLongPressCommand(e);
                if (command != null)
                {
                    var parameter = Xamarin.CommunityToolkit.Effects.TouchEffect.GetLongPressCommandParameter(e);
                    return () =>
                    {
                        if (command.CanExecute(parameter))
                            command.Execute(parameter);
                    };
                }
            }
            return null;
        }

        // ---- screen ----

        sealed class Node
        {
            public string Text;
            public Element Element;
            public Action Tap;
            public bool Disabled;
            public string Indent = "";

            public bool Matches(string text, StringComparison comparison) =>
                (Text ?? "").IndexOf(text, comparison) >= 0 ||
                (Element?.AutomationId ?? "").IndexOf(text, comparison) >= 0 ||
                (Element is Entry entry && ((entry.Placeholder ?? "").IndexOf(text, comparison) >= 0 ||
                    (EntryTitle(entry) ?? "").IndexOf(text, comparison) >= 0));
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
                sb.Append(node.Indent).Append(node.Text).Append(node.Disabled && node.Tap == null && IsActionable(node) ? " (disabled)" : "").Append('\n');
            if (Droid.KeyboardUp && Droid.FocusedEntry != null)
                sb.Append("(keyboard up: ").Append(EntryTitle(Droid.FocusedEntry) ?? Droid.FocusedEntry.Placeholder).Append(")\n");
            return sb.ToString();
        }

        static bool IsActionable(Node node) =>
            node.Element is Button || node.Element is ImageButton || node.Element is Entry || node.Element is Switch || node.Element is ListView ||
            node.Element is CheckBox || node.Indent != "" || HasGesture(node.Element);

        static bool HasGesture(Element element)
        {
            for (var e = element; e != null && !(e is Page); e = e.Parent)
            {
                if ((e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) ||
                    Xamarin.CommunityToolkit.Effects.TouchEffect.GetCommand(e) != null)
                    return true;
            }
            return false;
        }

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
                    model.Nodes.Add(new Node { Text = "[" + dialog.Buttons[i] + "]", Tap = () => dialog.Press(index) });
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
            Node Add(string text, Action tap)
            {
                var node = new Node { Text = text, Element = element, Disabled = disabled, Indent = indent };
                node.Tap = disabled ? null : tap ?? FindTap(element, row);
                nodes.Add(node);
                return node;
            }
            switch (element)
            {
                case TabbedPage tabs:
                    foreach (var child in tabs.Children)
                    {
                        var tab = child;
                        nodes.Add(new Node { Text = "-- tab " + (tab == tabs.CurrentPage ? "*" : "") + tab.Title + " --", Element = tab, Tap = () => tabs.CurrentPage = tab });
                        Walk(tab, nodes, disabled, row, indent);
                    }
                    return;
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (!string.IsNullOrEmpty(text))
                        Add(text, null);
                    return;
                case Button button:
                    Add("[" + button.Text + "]", () => button.SendClicked());
                    return;
                case ImageButton imageButton:
                    var source = (imageButton.Source as FileImageSource)?.File ?? imageButton.AutomationId ?? "image";
                    Add("[" + source + "]", () => ((IButtonController)imageButton).SendClicked());
                    return;
                case Image image when OverlayTap(image) != null:
                    Add("[" + ((image.Source as FileImageSource)?.File ?? image.AutomationId ?? "image") + "]", disabled ? null : OverlayTap(image));
                    return;
                case Entry entry:
                    var name = EntryTitle(entry) ?? entry.Placeholder ?? "";
                    var value = entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text;
                    Add("[" + name + ": " + value + "]", () => Platform.SetFocus(entry, true));
                    return;
                case Switch sw:
                    Add(NearbyLabel(sw) + (sw.IsToggled ? "on" : "off"), () => sw.IsToggled = !sw.IsToggled);
                    return;
                case CheckBox box:
                    Add(NearbyLabel(box) + (box.IsChecked ? "[x]" : "[ ]"), () => box.IsChecked = !box.IsChecked);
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
                    if (web.Source is HtmlWebViewSource html)
                        foreach (var line in HtmlText(html.Html))
                            Add(line, null);
                    else if (web.Source is UrlWebViewSource url)
                        Add("(web " + url.Url + ")", null);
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

        void WalkList(ListView list, List<Node> nodes, bool disabled, string indent)
        {
            var items = list.TemplatedItems;
            for (int i = 0; i < items.Count; i++)
            {
                int index = i;
                var cell = items[i];
                WalkCell(cell, nodes, disabled, indent, () => list.NotifyRowTapped(index, cell));
            }
        }

        void WalkCell(Cell cell, List<Node> nodes, bool disabled, string indent, Action tap)
        {
            disabled |= !cell.IsEnabled;
            var row = new Row { Root = cell, Tap = tap };
            int first = nodes.Count;
            switch (cell)
            {
                case ViewCell viewCell when viewCell.View != null:
                    Walk(viewCell.View, nodes, disabled, row, indent + "  ");
                    break;
                case TextCell textCell:
                    nodes.Add(new Node { Text = textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " / " + textCell.Detail), Element = cell, Disabled = disabled, Tap = disabled ? null : tap, Indent = indent + "  " });
                    break;
                case SwitchCell switchCell:
                    nodes.Add(new Node { Text = switchCell.Text + ": " + (switchCell.On ? "on" : "off"), Element = cell, Disabled = disabled, Tap = disabled ? null : () => switchCell.On = !switchCell.On, Indent = indent + "  " });
                    break;
            }
            if (nodes.Count == first)
                nodes.Add(new Node { Text = "(row)", Element = cell, Disabled = disabled, Tap = disabled ? null : tap, Indent = indent + "  " });
            nodes[first].Indent = indent + "- ";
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
                    var template = collection.ItemTemplate;
                    if (template is DataTemplateSelector selector)
                        template = selector.SelectTemplate(item, collection);
                    view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                    view.BindingContext = item;
                    view.Parent = collection;
                    views[item] = view;
                }
                var row = new Row { Root = view, Tap = () => Select(collection, item) };
                int first = nodes.Count;
                Walk(view, nodes, disabled, row, indent + "  ");
                if (nodes.Count > first)
                    nodes[first].Indent = indent + "- ";
            }
        }

        static void Select(CollectionView collection, object item)
        {
            if (collection.SelectionMode == SelectionMode.Single)
                collection.SelectedItem = item;
            else if (collection.SelectionMode == SelectionMode.Multiple)
            {
                if (collection.SelectedItems.Contains(item))
                    collection.SelectedItems.Remove(item);
                else
                    collection.SelectedItems.Add(item);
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
                var command = Xamarin.CommunityToolkit.Effects.TouchEffect.GetCommand(e);
                if (command != null)
                {
                    var parameter = Xamarin.CommunityToolkit.Effects.TouchEffect.GetCommandParameter(e);
                    return () =>
                    {
                        if (command.CanExecute(parameter))
                            command.Execute(parameter);
                    };
                }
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
            var text = System.Text.RegularExpressions.Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "",
                System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\s+", " ");
            text = System.Text.RegularExpressions.Regex.Replace(text, @"<(br|/p|/h\d|/li|/div|/tr|/title)[^>]*>", "\n",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            text = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]+>", "");
            foreach (var line in System.Net.WebUtility.HtmlDecode(text).Split('\n'))
            {
                var trimmed = line.Trim();
                if (trimmed != "")
                    yield return trimmed;
            }
        }
    }
}
