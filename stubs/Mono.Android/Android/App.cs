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
        public string Theme { get; set; }
    }

    public class Activity : Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            Host.CurrentActivity = this;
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

        public void RunOnUiThread(Action action) => Host.Post(action);
    }

    public static class Application
    {
        /// <summary>The running activity.</summary>
        public static Context Context => Host.CurrentActivity;
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public class AlertDialog : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            readonly HostDialog _dialog = new HostDialog();
            readonly List<EventHandler<DialogClickEventArgs>> _handlers = new List<EventHandler<DialogClickEventArgs>>();

            readonly List<int> _which = new List<int>();

            public Builder(Context context)
            {
                _dialog.OnButton = i => _handlers[i]?.Invoke(this, new DialogClickEventArgs(_which[i]));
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

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, handler, -1);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, handler, -2);

            public Builder SetCancelable(bool cancelable)
            {
                _dialog.Cancelable = cancelable;
                return this;
            }

            Builder AddButton(string text, EventHandler<DialogClickEventArgs> handler, int which)
            {
                _dialog.Buttons.Add(text);
                _handlers.Add(handler);
                _which.Add(which);
                return this;
            }

            public AlertDialog Show()
            {
                Host.ShowDialog(_dialog);
                return new AlertDialog();
            }
        }
    }

    /// <summary>An open dialog as the host shows it: title, message and buttons to press.</summary>
    public class HostDialog
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public List<string> Buttons { get; } = new List<string>();
        public bool Cancelable { get; set; } = true;

        /// <summary>Called on the main thread with the index of the pressed button.</summary>
        public Action<int> OnButton { get; set; }

        /// <summary>Called on the main thread when the dialog is dismissed with back.</summary>
        public Action OnCancel { get; set; }

        /// <summary>Closes the dialog and runs the button's handler (call on the main thread).</summary>
        public void Press(int index)
        {
            Host.Dialogs.Remove(this);
            OnButton?.Invoke(index);
        }

        public void Cancel()
        {
            Host.Dialogs.Remove(this);
            OnCancel?.Invoke();
        }
    }
}
