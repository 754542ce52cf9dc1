namespace ChatBridge.Services;

/// <summary>
/// Persists the application's settings.
/// </summary>
public interface ISettingsService
{
    /// <summary>
    /// Saves the whole settings object, replacing what was stored before.
    /// </summary>
    void Save(ChatBridge.Models.AppSettings settings);
}
