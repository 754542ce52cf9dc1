namespace ChatBridge.Services;

/// <summary>
/// Keeps the settings in a JSON file at the path it is created with.
/// </summary>
public sealed class SettingsService : ISettingsService
{
    private readonly string path;

    public SettingsService(string path)
    {
        this.path = path;
    }

    /// <summary>
    /// Writes the whole settings object to the file as JSON, overwriting it.
    /// </summary>
    public void Save(ChatBridge.Models.AppSettings settings) => System.IO.File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(settings));
}
