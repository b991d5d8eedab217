/*
 * Shows short and long toasts and modal dialogs, posting every call to the main thread. Each
 * dialog returns a task that completes with the button the user pressed.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using ElleLin.Models;

namespace ElleLin
{
    /// <summary>
    /// IMessage on Android: toasts and alert dialogs. Keys show their text; a plain text passes
    /// through Translate unchanged.
    /// </summary>
    public class Message : IMessage
    {
        public void ShortAlert(string message, bool translate = false)
        {
            Show(message, ToastLength.Short);
        }

        public void LongAlert(string message)
        {
            Show(message, ToastLength.Long);
        }

        private static void Show(string message, ToastLength length)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() => Toast.MakeText(Application.Context, message.Translate(), length).Show());
        }

        public Task<bool> MsgBox(string title, string text)
        {
            return ShowDialog(title, text, "OK", null);
        }

        public Task<bool> Confirm(string title, string text, string yes, string no)
        {
            return ShowDialog(title, text, yes, no);
        }

        private static Task<bool> ShowDialog(string title, string text, string yes, string no)
        {
            // Only a button handler completes this task. The dialog is not cancelable and always
            // has a positive button, so the task resolves only when the user presses a button.
            var result = new TaskCompletionSource<bool>();
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                var builder = new AlertDialog.Builder(Application.Context)
                    .SetTitle(title)
                    .SetMessage(text)
                    .SetCancelable(false)
                    .SetPositiveButton(yes, (sender, args) => result.TrySetResult(true));
                // A null no shows only the positive button, which is how MsgBox gets a single OK.
                if (no != null)
                {
                    builder.SetNegativeButton(no, (sender, args) => result.TrySetResult(false));
                }

                builder.Show();
            });
            // Returned at once, before the dialog appears; callers await it to get the choice.
            return result.Task;
        }
    }
}
