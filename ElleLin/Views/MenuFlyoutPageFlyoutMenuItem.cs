using System;

namespace ElleLin.Views
{
    /// <summary>
    /// One entry of the flyout menu: the page type it opens.
    /// </summary>
    public class MenuFlyoutPageFlyoutMenuItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string IconSrc { get; set; }
        public Type TargetType { get; set; }
    }
}
