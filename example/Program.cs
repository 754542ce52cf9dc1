// Starts LocalizationService from a JSON settings file, prints the given keys, changes the display
// language and prints them again. Usage: <settings file> <language code> <key>...
if (args.Length < 2)
{
    System.Console.Error.WriteLine("Usage: dotnet run --project example -- <settings file> <language code> <key>...");
    return 1;
}

var path = args[0];
var settings = System.IO.File.Exists(path)
    ? System.Text.Json.JsonSerializer.Deserialize<ChatBridge.Models.AppSettings>(System.IO.File.ReadAllText(path)) ?? new ChatBridge.Models.AppSettings()
    : new ChatBridge.Models.AppSettings();
var localization = new ChatBridge.Services.LocalizationService(settings, new ChatBridge.Services.SettingsService(path));
localization.PropertyChanged += (_, e) => System.Console.WriteLine($"PropertyChanged: {e.PropertyName}");

System.Console.WriteLine($"Languages: {string.Join(", ", localization.LanguageCodes)}");
PrintStrings();
localization.SetLanguage(args[1]);
PrintStrings();
return 0;

void PrintStrings()
{
    System.Console.WriteLine($"Current language: {localization.CurrentLanguageCode}");
    foreach (var key in args[2..]) System.Console.WriteLine($"  {key}: {localization[key]}");
}
