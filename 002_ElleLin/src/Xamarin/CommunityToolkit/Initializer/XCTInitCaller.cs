using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    /// <summary>
    /// Wraps XCT.Init so one call can initialize the toolkit.
    /// </summary>
    internal sealed class XCTInitCaller
    {
        public void CallInit() => XCT.Init();
    }
}
