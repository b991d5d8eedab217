// Stand-in for Android.App of Mono.Android: activities, the application context and alert dialogs.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>Entry point for the host: runs OnCreate as Android does when it starts the activity.</summary>
        public void PerformCreate(Bundle savedInstanceState)
        {
            Host.CurrentActivity = this;
            OnCreate(savedInstanceState);
        }

        public virtual void OnBackPressed()
        {
        }
    }

    public static class Application
    {
        /// <summary>The running activity.</summary>
        public static Context Context => Host.CurrentActivity;
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class AlertDialog : Java.Lang.Object
    {
        /// <summary>The app's dialogs are all not cancelable: only a button closes them.</summary>
        public class Builder : Java.Lang.Object
        {
            readonly HostDialog _dialog = new HostDialog();

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                _dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, handler);

            public Builder SetCancelable(bool cancelable) => this;

            Builder AddButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.Buttons.Add((text, () => handler?.Invoke(this, new DialogClickEventArgs())));
                return this;
            }

            public void Show() => Host.ShowDialog(_dialog);
        }
    }

    /// <summary>An open dialog as the host shows it: title, message and buttons to press.</summary>
    public class HostDialog
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public List<(string Text, Action OnPress)> Buttons { get; } = new List<(string, Action)>();

        /// <summary>Closes the dialog and runs the button's handler (call on the main thread).</summary>
        public void Press(int index)
        {
            Host.Dialogs.Remove(this);
            Buttons[index].OnPress();
        }
    }
}
