// Stand-in for the SDK's Trimble.Ssi.Connection: connection types and states, connection parameters and
// the communicator (the open link to a receiver; here the Android Bluetooth socket).
using Android.Bluetooth;

namespace Trimble.Ssi.Connection
{
    public enum ConnectionType
    {
        Bluetooth
    }

    /// <summary>
    /// Connected is the first member, so default(ConnectionState) is Connected: the app's
    /// ConnectingPopUp closes its popup on the default state even while a reconnect runs.
    /// </summary>
    public enum ConnectionState
    {
        Connected,
        Disconnected,
        Connecting,
        Disconnecting,
        ConnectionLost,
        Incompatible
    }

    public interface IConnectionParameter
    {
    }

    public interface IConnectionParameterBluetoothSocketSettings : IConnectionParameter
    {
        ICommunicator Communicator { get; set; }
    }

    /// <summary>
    /// The link to a receiver. Open throws when the receiver cannot be reached.
    /// </summary>
    public interface ICommunicator
    {
        /// <summary>The receiver's address (Bluetooth: "00:11:22:33:44:55").</summary>
        string Address { get; }
        bool IsConnected { get; }
        void Open();
        void Close();
    }

    public class BluetoothCommunicator : ICommunicator
    {
        private readonly BluetoothSocket socket;

        public BluetoothCommunicator(BluetoothSocket socket)
        {
            this.socket = socket;
        }

        public string Address => socket.RemoteDevice.Address;

        public bool IsConnected => socket.IsConnected;

        public void Open()
        {
            socket.Connect();
        }

        public void Close()
        {
            socket.Close();
        }
    }
}
