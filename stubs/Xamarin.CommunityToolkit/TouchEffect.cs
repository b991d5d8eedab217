// Stand-in for Xamarin.CommunityToolkit: the TouchEffect attached properties (the host runs them on tap
// and hold) and XCT.Init.
using System.Windows.Input;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Effects")]

namespace Xamarin.CommunityToolkit.Effects
{
    /// <summary>
    /// Setting these properties in this stub attaches no platform effect, unlike the toolkit, so a
    /// touch runs the commands only where the host reads them through the getters.
    /// </summary>
    public static class TouchEffect
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(TouchEffect), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(TouchEffect), null);

        public static readonly BindableProperty LongPressCommandProperty =
            BindableProperty.CreateAttached("LongPressCommand", typeof(ICommand), typeof(TouchEffect), null);

        public static readonly BindableProperty LongPressCommandParameterProperty =
            BindableProperty.CreateAttached("LongPressCommandParameter", typeof(object), typeof(TouchEffect), null);

        public static ICommand GetCommand(BindableObject bindable) => (ICommand)bindable.GetValue(CommandProperty);

        public static object GetCommandParameter(BindableObject bindable) => bindable.GetValue(CommandParameterProperty);

        public static ICommand GetLongPressCommand(BindableObject bindable) => (ICommand)bindable.GetValue(LongPressCommandProperty);

        public static object GetLongPressCommandParameter(BindableObject bindable) => bindable.GetValue(LongPressCommandParameterProperty);
    }
}

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init()
        {
        }
    }
}
