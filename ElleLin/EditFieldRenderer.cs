using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Views.InputMethods;
using System.Collections.Generic;
using System.Linq;
using Trimble.Ssi.Core;
using ElleLin;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ElleLin.EditField), typeof(ElleLin.EditFieldRenderer))]

namespace ElleLin
{
    class EditFieldRenderer : EntryRenderer, DLEditText.OnEditTextKeyBackListener
    {
        EditField _element;
        Context _context;
        /// <summary>
        /// Padding and margin values are in dp and converted with DpToPx.
        /// </summary>
        private static int fillLeft = 7;
        private static int fillRight = 20;
        private static int fillTop = 30;
        private static int fillBottom = 10;
        private static int cntrlLeft = 0;
        private static int cntrlRight = 1;
        private static int cntrlTop = 1;
        private static int cntrlBottom = 1;

        public EditFieldRenderer(Context context) : base(context)
        {
            _context = context;
        }

        protected override FormsEditText CreateNativeControl()
        {
            DLEditText editText = new DLEditText(_context);
            editText.setOnEditTextKeyBackListener(this);
            return editText;
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);
            // This renderer assumes its element is always an EditField.
            _element = (EditField)Element;
            if (Control != null && Element != null)
            {
                _element.Margin = new Xamarin.Forms.Thickness(DpToPx(cntrlLeft), DpToPx(cntrlTop), DpToPx(cntrlRight), DpToPx(cntrlBottom));

                _element.TextColor = _element.IsReadOnly ? Xamarin.Forms.Color.DarkGray : Xamarin.Forms.Color.Black;

                Control.Background = AddEntryStyles(_element);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Focus changes rebuild the background to add or remove the underline.
            if (e.PropertyName == EditField.IsFocusedProperty.PropertyName)
            {
                Control.Background = AddEntryStyles(_element);
            }
        }

        public LayerDrawable AddEntryStyles(EditField editField)
        {
            List<Drawable> elements = new List<Drawable>();
            if (editField.IsFocused)
            {
                Path path = new Path();
                // A strip 1dp high along the bottom edge, drawn only while focused.
                path.AddRect(0, (Control.Height - DpToPx(1)), Control.Width, Control.Height, Path.Direction.Ccw);
                ShapeDrawable drawable = new ShapeDrawable(new PathShape(path, Control.Width, Control.Height));
                drawable.Paint.Color = Color.Rgb(57, 131, 183);
                drawable.Paint.SetStyle(Paint.Style.Stroke);
                elements.Add(drawable);
            }

            TextDrawableBuilder builderText = new TextDrawableBuilder(Context, editField.Title ?? "");
            builderText.SetColor(Color.Black);
            builderText.SetSize(15);
            TextDrawable textDrawable = builderText.Build();
            elements.Add(textDrawable);

            ShapeDrawable fillDrawable = new ShapeDrawable();
            fillDrawable.Paint.Color = Color.Rgb(243, 243, 247);
            fillDrawable.SetPadding(DpToPx(fillLeft), DpToPx(fillTop), DpToPx(fillRight), DpToPx(fillBottom));
            fillDrawable.Paint.SetStyle(Paint.Style.FillAndStroke);
            elements.Add(fillDrawable);

            // LayerDrawable draws index 0 first, so reversing puts the fill at the bottom, then
            // the title, then the underline on top.
            elements.Reverse();

            LayerDrawable layerDrawable = new LayerDrawable(elements.ToArray());
            layerDrawable.SetLayerInset(0, 0, 0, 0, 0);

            return layerDrawable;
        }

        /// <summary>
        /// Truncates: at density 2.0, 7dp gives 14px; at 1.5, 1dp gives 1px.
        /// </summary>
        int DpToPx(int dp)
        {
            return (int)(dp * _context.Resources.DisplayMetrics.Density);
        }

        /// <summary>
        /// DLEditText consumes back, so this method is the only way a back press reaches the
        /// activity.
        /// </summary>
        public void onKeyBack()
        {
            InputMethodManager im = (InputMethodManager)Control.Context.GetSystemService(Context.InputMethodService);
            // While the keyboard is showing, back first closes it; the activity only gets back if
            // hiding fails or no keyboard is up.
            if (im.IsAcceptingText)
            {
                if (!im.HideSoftInputFromWindow(Control.WindowToken, 0))
                {
                    _context.GetActivity().OnBackPressed();
                }
            }
            else
            {
                _context.GetActivity().OnBackPressed();
            }

        }
    }

}
