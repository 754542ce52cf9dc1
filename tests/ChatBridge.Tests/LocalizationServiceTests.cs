/*
 * Tests LocalizationService joined to a SettingsService on a temporary file, covering lookups,
 * language fallback, casing, saving and change notifications. xUnit makes a fresh instance of the
 * class for each test, so every test gets its own random path, and Dispose removes that file
 * afterwards. StoredLanguage reads back what was persisted, and a missing file shows that nothing
 * was saved.
 */
namespace ChatBridge.Tests;

/// <summary>
/// Drives LocalizationService joined to a real SettingsService on a temporary file.
/// </summary>
public sealed class LocalizationServiceTests : System.IDisposable
{
    /// <summary>
    /// GetRandomFileName only builds a name and creates no file, so File.Exists stays false until a
    /// save happens.
    /// </summary>
    private readonly string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());

    /// <summary>
    /// File.Delete does not throw for a missing file, so tests that never save still dispose
    /// cleanly.
    /// </summary>
    public void Dispose() => System.IO.File.Delete(path);

    private ChatBridge.Services.LocalizationService Create(ChatBridge.Models.AppSettings settings) =>
        new(settings, new ChatBridge.Services.SettingsService(path));

    /// <summary>
    /// Throws if nothing has been saved yet, so call it only where a save is expected.
    /// </summary>
    private string StoredLanguage() =>
        System.Text.Json.JsonSerializer.Deserialize<ChatBridge.Models.AppSettings>(System.IO.File.ReadAllText(path))!.UiLanguage;

    [Xunit.Fact]
    public void IndexerReadsTheCurrentLanguageAndReturnsAnUnknownKeyAsItself()
    {
        var localization = Create(new ChatBridge.Models.AppSettings { UiLanguage = "ja" });

        Xunit.Assert.Equal("履歴", localization["ButtonHistory"]);
        Xunit.Assert.Equal("NoSuchKey", localization["NoSuchKey"]);
    }

    [Xunit.Fact]
    public void ConstructorFallsBackToEnglishForAnUnsupportedCodeAndWritesItBackWithoutSaving()
    {
        var settings = new ChatBridge.Models.AppSettings { UiLanguage = "de" };

        var localization = Create(settings);

        Xunit.Assert.Equal("en", localization.CurrentLanguageCode);
        Xunit.Assert.Equal("en", settings.UiLanguage);
        Xunit.Assert.Equal("History", localization["ButtonHistory"]);
        // The fallback "en" is written into the settings object in memory, but Save is never
        // called, so no file exists.
        Xunit.Assert.False(System.IO.File.Exists(path));
    }

    [Xunit.Fact]
    public void SupportedCodeKeepsItsCasingAndOnlyTheLanguageLookupIgnoresCase()
    {
        var settings = new ChatBridge.Models.AppSettings { UiLanguage = "JA" };

        var localization = Create(settings);

        Xunit.Assert.Equal("JA", localization.CurrentLanguageCode);
        Xunit.Assert.Equal("JA", settings.UiLanguage);
        Xunit.Assert.Equal("履歴", localization["ButtonHistory"]);
        // Key lookup keeps its case: "buttonhistory" is not found and comes back unchanged.
        Xunit.Assert.Equal("buttonhistory", localization["buttonhistory"]);
    }

    [Xunit.Fact]
    public void SetLanguageSavesTheSettingsThenRaisesTheIndexerAndThenTheCode()
    {
        var localization = Create(new ChatBridge.Models.AppSettings { UiLanguage = "en" });
        var raised = new System.Collections.Generic.List<string>();
        // The handler reads the file while the event is firing, so each entry records what was
        // already stored at that moment.
        localization.PropertyChanged += (_, e) => raised.Add($"{e.PropertyName} after saving {StoredLanguage()}");

        localization.SetLanguage("fr");

        Xunit.Assert.Equal("fr", StoredLanguage());
        Xunit.Assert.Equal("fr", localization.CurrentLanguageCode);
        Xunit.Assert.Equal("Historique", localization["ButtonHistory"]);
        // Both entries show "fr", so the save came before each notification, and the indexer's
        // "Item[]" event came before the code's.
        Xunit.Assert.Equal(["Item[] after saving fr", "CurrentLanguageCode after saving fr"], raised);
    }

    [Xunit.Fact]
    public void SetLanguageIgnoresAnUnsupportedCodeAndTheCurrentCodeInOtherCasing()
    {
        var localization = Create(new ChatBridge.Models.AppSettings { UiLanguage = "en" });
        var raised = new System.Collections.Generic.List<string?>();
        localization.PropertyChanged += (_, e) => raised.Add(e.PropertyName);

        localization.SetLanguage("de");
        // "EN" matches the current "en" when case is ignored, so it counts as no change.
        localization.SetLanguage("EN");

        Xunit.Assert.Equal("en", localization.CurrentLanguageCode);
        Xunit.Assert.Empty(raised);
        Xunit.Assert.False(System.IO.File.Exists(path));
    }

    [Xunit.Fact]
    public void LanguageCodesListsTheDisplayLanguagesInOrder()
    {
        var localization = Create(new ChatBridge.Models.AppSettings { UiLanguage = "ko" });

        Xunit.Assert.Equal(["ja", "en", "fr", "zh-TW", "ko"], localization.LanguageCodes);
        Xunit.Assert.Equal("ko", localization.CurrentLanguageCode);
    }
}
