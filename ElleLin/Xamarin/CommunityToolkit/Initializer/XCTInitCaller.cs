using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        /// <summary>
        /// Runs the community toolkit's one-time initialisation through XCT.Init.
        /// </summary>
        public void CallInit()
        {
            XCT.Init();
        }
    }
}
