namespace MivoLia.Services.Interfaces
{
    /// <summary>
    /// The tray icon's clicks, taken from the native tray control once Init has registered them.
    /// </summary>
    public interface ITrayService
    {
        void Init();
    }
}
