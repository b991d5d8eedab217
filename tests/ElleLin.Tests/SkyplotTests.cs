/*
 * Checks the skyplot page: marker placement on the sky view, the status tab grouped by
 * constellation, and the SNR bar chart. Each test connects with a satellite list, opens the page
 * from the survey screen, and later rewrites satellites.txt to feed updates. The status-card
 * asserts show how an input line reads: constellation, PRN, Winkel (angle), Höhe (height), L1 SNR
 * and L2 SNR, then a field no test asserts, then a used flag.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ElleLin.Models;
using ElleLin.ViewModels;
using ElleLin.Views;
using OxyPlot.Xamarin.Forms;
using Xamarin.Forms;
using Xunit;

namespace ElleLin.Tests
{
    public class SkyplotTests
    {
        static Phone OpenSkyplot(string satellites)
        {
            var phone = Phone.Connected("", satellites);
            phone.Send("tap Anzahl der Satelliten");
            phone.WaitFor("(Skyplot)");
            return phone;
        }

        /// <summary>
        /// The skyplot page is the last entry of the main navigation stack.
        /// </summary>
        static Skyplot Page(Phone phone) =>
            phone.Host.OnMain(() => (Skyplot)((NavigationPage)Application.Current.MainPage).Navigation.NavigationStack.Last());

        /// <summary>
        /// Overwrites the connected receiver's satellite list; the page then picks up the change by
        /// itself.
        /// </summary>
        static void Satellites(Phone phone, string lines) =>
            File.WriteAllText(Path.Combine(phone.Receivers, "00-11-22-33-44-55", "satellites.txt"), lines);

        /// <summary>
        /// Cuts the screen text down to the status tab, from its header to the SNR tab header.
        /// </summary>
        static string StatusTab(string screen) =>
            screen.Substring(screen.IndexOf("-- tab Satelliten Status --")).Split("-- tab Satelliten-SNR --")[0];

        [Fact]
        public void SkyViewHasAMarkerPerSatellitePlacedFromItsDirectionAndRingedWhenUsed()
        {
            using var phone = OpenSkyplot("Gps 5 90 0 40 30 0 1\nGlonass 3 270 60 45 35 0 0\n");
            // SkyDrawLayout is private and is read by reflection. Each marker is a Grid bound to a
            // SatelliteStatus, and its first child is the ring.
            var layout = phone.Host.OnMain(() => (AbsoluteLayout)typeof(Skyplot)
                .GetField("SkyDrawLayout", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Page(phone)));
            (int, Rectangle, bool)[] Markers() => phone.Host.OnMain(() => layout.Children.OfType<Grid>()
                .Select(g => (((SatelliteStatus)g.BindingContext).PRN, AbsoluteLayout.GetLayoutBounds(g), g.Children[0].IsVisible)).ToArray());

            // PRN 5 at angle 90, height 0 sits at the right edge (1, 0.5) and is ringed because
            // its used flag is 1. PRN 3 at 270, 60 sits a third of the way in from the left and
            // has no ring.
            Assert.Equal(new[] { (5, new Rectangle(1, 0.5, 30, 30), true), (3, new Rectangle(0.333333, 0.5, 30, 30), false) },
                Markers().Select(m => (m.Item1, Round(m.Item2), m.Item3)));

            // The new list drops the Glonass satellite and adds Beidou 20, both in the tab and
            // among the markers.
            Satellites(phone, "Gps 5 90 0 40 30 0 1\nBeidou 20 0 90 38 30 0 1\n");
            Assert.DoesNotContain("Glonass", StatusTab(phone.WaitFor("Beidou")));
            Assert.Equal(new[] { 5, 20 }, Markers().Select(m => m.Item1));
        }

        /// <summary>
        /// Rounds to six places so trigonometric results such as 0.33333333 match the literals;
        /// sizes are left alone.
        /// </summary>
        static Rectangle Round(Rectangle r) => new Rectangle(System.Math.Round(r.X, 6), System.Math.Round(r.Y, 6), r.Width, r.Height);

        [Fact]
        public void StatusTabGroupsByConstellationAndExpandsToCardsThatStayOnUpdates()
        {
            using var phone = OpenSkyplot("Glonass 3 270 60 45 35 0 1\nGps 5 90 45 40 30 0 1\nGps 7 180 10 33 20 0 0\n");
            // Gps, with two satellites, is listed above Glonass even though Glonass comes first in
            // the input.
            Assert.Contains("Gps\n/ 2 SV\n[ic_arrow_down]\nGlonass\n/ 1 SV\n[ic_arrow_down]\n", StatusTab(phone.Host.Screen()));

            // The first arrow expands Gps into one card per satellite.
            var expanded = StatusTab(phone.Send("tap ic_arrow_down"));
            Assert.Contains("Gps\n/ 2 SV\n[ic_arrow_up]\nSV5\nWinkel\n90\nHöhe\n45\nMittel L1 C / No\n40\nMittel L2 C / No\n30\nSV7\n", expanded);
            var card = phone.Host.OnMain(() => ((SkyPlotViewModel)Page(phone).BindingContext).SatelliteGroups[0][0]);

            // The card shows the new SV5 values yet stays the same object, so cards are updated in
            // place.
            Satellites(phone, "Glonass 3 270 60 45 35 0 1\nGps 5 95 46 41 31 0 1\nGps 7 180 10 33 20 0 0\n");
            Assert.Contains("SV5\nWinkel\n95\nHöhe\n46\nMittel L1 C / No\n41\nMittel L2 C / No\n31\n", StatusTab(phone.WaitFor("\n95\n")));
            Assert.Same(card, phone.Host.OnMain(() => ((SkyPlotViewModel)Page(phone).BindingContext).SatelliteGroups[0][0]));
        }

        [Fact]
        public void SnrTabDrawsABarPerSatelliteEachSecondWhileTheAppIsActiveUntilThePageGoes()
        {
            // Bars are labelled with PRN and clamped L1 SNR, so Galileo's 120 is drawn as 100.
            using var phone = OpenSkyplot("Gps 5 90 45 40 30 0 1\nGalileo 11 0 90 120 -5 0 1\n");
            phone.WaitFor("5 40\n11 100\n");
            var plot = phone.Host.OnMain(() => ((Grid)((ContentPage)Page(phone).Children[2]).Content).Children.OfType<PlotView>().Single());

            // With the app in the background the status tab still updates, but the plot keeps its
            // old bars until the app is opened again.
            phone.Send("home");
            Satellites(phone, "Gps 5 90 45 41 30 0 1\nGps 7 180 10 33 20 0 0\n");
            phone.WaitFor("/ 2 SV");
            Thread.Sleep(1500);
            Assert.Contains("5 40\n11 100\n", phone.Host.Screen());
            phone.Send("open");
            phone.WaitFor("5 41\n7 33\n");

            // Once the page is left, the plot gets no further updates.
            phone.Send("back");
            Satellites(phone, "Gps 5 90 45 42 30 0 1\n");
            phone.WaitFor("1 / 1");
            Thread.Sleep(1500);
            Assert.Equal(new[] { "5 41", "7 33" }, phone.Host.OnMain(() => plot.BarLabels()));
        }

        [Fact]
        public void MarkerPositionAndSnrClampRules()
        {
            // The expected points fit a distance from centre of 0.5 × (90 − height) / 90, with
            // angle 0 at the top and 90 at the right. For example, 270, 45 gives distance 0.25, so
            // x = 0.5 − 0.25. Height 90 is the centre whatever the angle, and a negative height
            // lands where 0 would.
            Assert.Equal(new Rectangle(0.5, 0.5, 30, 30), SatelliteStatus.PositionOf(123, 90));
            Assert.Equal(new Rectangle(0.5, 0, 30, 30), Round(SatelliteStatus.PositionOf(0, 0)));
            Assert.Equal(new Rectangle(0.5, 1, 30, 30), Round(SatelliteStatus.PositionOf(180, 0)));
            Assert.Equal(new Rectangle(0.25, 0.5, 30, 30), Round(SatelliteStatus.PositionOf(270, 45)));
            Assert.Equal(SatelliteStatus.PositionOf(45, 0), SatelliteStatus.PositionOf(45, -10));

            // ClampedSNR1 keeps SNR1 within 0 to 100: −3 becomes 0, 47.5 stays, 130 becomes 100.
            var status = new SatelliteStatus { SNR1 = -3 };
            Assert.Equal(0, status.ClampedSNR1);
            status.SNR1 = 47.5;
            Assert.Equal(47.5, status.ClampedSNR1);
            status.SNR1 = 130;
            Assert.Equal(100, status.ClampedSNR1);
        }
    }
}
