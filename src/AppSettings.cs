namespace ChatBridge.Models;

/// <summary>
/// The application's stored settings, written to the JSON settings file as a whole.
/// </summary>
public sealed class AppSettings
{
    /// <summary>
    /// The display language code; LocalizationService replaces an empty or unsupported one with "en".
    /// </summary>
    public string UiLanguage { get; set; } = string.Empty;
}
