using Xamarin.Forms;

namespace ElleLin
{
    /// <summary>
    /// An entry with a title; on Android EditFieldRenderer draws the title above the text.
    /// </summary>
    public class EditField : Entry
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(EditField), null);

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
