// Stand-in for Android.Views and Android.Views.InputMethods of Mono.Android: views, keys, the keyboard.
using Android.App;

namespace Android.Views
{
    public enum Keycode
    {
        Back = 4,
    }

    public enum KeyEventActions
    {
        Down = 0,
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }

    public class View : Java.Lang.Object
    {
        public View(Android.Content.Context context)
        {
            Context = context;
        }

        public Android.Content.Context Context { get; }

        /// <summary>
        /// Width and Height are fixed here; Android's come from layout.
        /// </summary>
        public int Width { get; } = 688;

        public int Height { get; } = 96;

        public Android.Graphics.Drawables.Drawable Background { get; set; }

        public Android.OS.IBinder WindowToken { get; } = new WindowBinder();

        class WindowBinder : Java.Lang.Object, Android.OS.IBinder
        {
        }
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>True while an entry has focus.</summary>
        public bool IsAcceptingText => Host.FocusedEntry != null;

        /// <summary>Hides the keyboard; true only if it was up.</summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, int flags)
        {
            // The token and flags are ignored here, unlike Android.
            if (!Host.KeyboardUp)
                return false;
            Host.KeyboardUp = false;
            return true;
        }
    }
}
