using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Trimble.Ssi.Connection;

namespace ElleLin.Models
{
    /// <summary>
    /// Toasts and dialogs; the texts may be resource keys or plain texts.
    /// </summary>
    public interface IMessage
    {
        void ShortAlert(string message, bool translate = false);
        void LongAlert(string message);
        Task<bool> MsgBox(string title, string text);
        Task<bool> Confirm(string title, string text, string yes, string no);
    }

    /// <summary>
    /// What the shared code asks of the phone's system.
    /// </summary>
    public interface IOsSpecific
    {
        string AppVersion { get; }
        string OSVersion { get; }
        string DeviceName { get; }
        string StorageLocation { get; }
        bool CheckBluetoothIsEnabled(bool ask);
        void CheckBluetoothIsEnabledAndRun(Action action);
        bool IsBluetoothIsEnabled();
        void EnableBluetooth();
        IEnumerable<InstrumentInfo> ScanBluetoothDevices();
        void StopScanBluetoothDevices();
        bool CheckLocationServiceIsEnabled();
        void OpenSettings();
        ICommunicator GetBluetoothCommunicator(string address);
    }
}
