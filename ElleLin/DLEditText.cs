using Android.Content;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using Android.Runtime;

namespace ElleLin
{
    class DLEditText : FormsEditText
    {
        private OnEditTextKeyBackListener listener;

        public DLEditText(Context context) : base(context)
        {

        }
        /// <summary>
        /// Back is always consumed here, so the default handling never runs and the listener
        /// decides what happens.
        /// </summary>
        public override bool OnKeyPreIme([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                // Only the down event calls the listener, so one press triggers it once.
                if (e.Action == KeyEventActions.Down && null != listener)
                {
                    listener.onKeyBack();
                }
                return true;
            }

            return base.OnKeyPreIme(keyCode, e);
        }

        public void setOnEditTextKeyBackListener(OnEditTextKeyBackListener listener)
        {
            this.listener = listener;
        }
        public interface OnEditTextKeyBackListener
        {
            void onKeyBack();
        }
    }
}
