using System;
using System.Collections.Generic;
using System.IO;
using AndroidHost;
using ElleLin.Services;
using Trimble.Ssi.Driver.CarpoBased.Driver.RSeries.Android;
using Trimble.Ssi.DriverManagement;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElleLin.Tests
{
    /// <summary>
    /// A phone for one test: its own folders (storage, Bluetooth devices in range, simulated
    /// receivers, app data) and the app started in the Android host stand-in.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        public readonly string Dir = Directory.CreateTempSubdirectory("ellelin-test").FullName;
        public Host Host;

        public Phone(string devices = "", int apiLevel = 31, string language = "de-DE", bool start = true)
        {
            File.WriteAllText(DevicesFile, devices);
            ApiLevel = apiLevel;
            Language = language;
            if (start)
            {
                Start();
            }
        }

        public int ApiLevel { get; set; }
        public string Language { get; set; }
        public string Storage => Path.Combine(Dir, "storage");
        public string DevicesFile => Path.Combine(Dir, "devices.txt");
        public string Receivers => Path.Combine(Dir, "receivers");

        public string Start()
        {
            Host = Host.Start(new Dictionary<string, string>
            {
                ["ELLELIN_STORAGE"] = Storage,
                ["ELLELIN_BT_DEVICES"] = DevicesFile,
                ["ELLELIN_RECEIVERS"] = Receivers,
                ["ELLELIN_API_LEVEL"] = ApiLevel.ToString(),
                ["ELLELIN_LANGUAGE"] = Language,
                ["ELLELIN_DATA"] = Path.Combine(Dir, "data"),
            });
            return Host.TakeScreen();
        }

        public string Restart()
        {
            Host.Dispose();
            return Start();
        }

        public string Send(string command) => Host.Send(command);

        public string WaitFor(string text) => Host.WaitFor(text);

        /// <summary>
        /// Makes a simulated receiver's folder: receiver.txt lines, satellites.txt lines and files.
        /// </summary>
        public string Receiver(string address, string settings = "", string satellites = "", params (string name, string content)[] files)
        {
            var folder = Path.Combine(Receivers, address.Replace(':', '-'));
            Directory.CreateDirectory(Path.Combine(folder, "files"));
            File.WriteAllText(Path.Combine(folder, "receiver.txt"), settings);
            File.WriteAllText(Path.Combine(folder, "satellites.txt"), satellites);
            foreach (var (name, content) in files)
            {
                File.WriteAllText(Path.Combine(folder, "files", name), content);
            }

            return folder;
        }

        /// <summary>
        /// Puts the driver where a granted licence would leave it: the licence itself always refuses.
        /// </summary>
        public void BehindLicence()
        {
            Host.OnMain(() =>
            {
                var manager = DependencyService.Get<ReceiverManager>();
                var drivers = (Dictionary<string, IDriver>)typeof(ReceiverManager)
                    .GetField("loadedDrivers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(manager);
                drivers["Trimble.Ssi.Driver.CarpoBased.Driver.RSeries.Android"] = new RSeriesDriver();
            });
        }

        /// <summary>
        /// Starts with one receiver in range behind the licence and connects it from the scan page:
        /// the survey page is on screen afterwards.
        /// </summary>
        public static Phone Connected(string settings = "", string satellites = "", params (string name, string content)[] files)
        {
            var phone = new Phone("R10 Rover;00:11:22:33:44:55\n", start: false);
            phone.Receiver("00:11:22:33:44:55", settings, satellites, files);
            phone.Start();
            phone.BehindLicence();
            phone.WaitFor("R10 Rover");
            phone.Send("tap R10 Rover");
            phone.WaitFor("SurveyPage");
            return phone;
        }

        public void Dispose()
        {
            Host?.Dispose();
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
