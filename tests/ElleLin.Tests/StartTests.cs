/*
 * Checks that connecting behind the licence ends on the survey page.
 */
using Xunit;

namespace ElleLin.Tests
{
    public class StartTests
    {
        [Fact]
        public void ConnectingBehindTheLicenceOpensTheSurveyPage()
        {
            using var phone = Phone.Connected("battery=80\n");
            Assert.Contains("SurveyPage", phone.Host.Screen());
        }
    }
}
