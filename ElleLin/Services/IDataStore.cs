namespace ElleLin.Services
{
    /// <summary>
    /// Key-value store of the settings; on Android the shared preferences (DataStore).
    /// </summary>
    public interface IDataStore
    {
        void Save(string key, string data);
        string Load(string key);
    }
}
