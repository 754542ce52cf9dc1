/*
 * Supplies the user-interface text for five display languages from a fixed in-memory table and
 * keeps the chosen language in the application settings. The constructor picks the starting
 * language from the settings object it is handed, falls back to English, and writes the result
 * back into that object without saving it. Views read text through the string indexer, which looks
 * the key up in the current language's table and returns the key itself when nothing matches.
 * SetLanguage is the only way to switch at runtime: it validates the code, updates the shared
 * settings object, persists it through the settings service, and then raises change notifications
 * so bound text refreshes. The string table and code list are static and shared, while each
 * instance tracks its own current language.
 */
namespace ChatBridge.Services;

/// <summary>
/// Works as a binding source: it implements INotifyPropertyChanged and exposes a string indexer, so
/// a view can bind each label to one key and have all of them re-read after a language switch. Each
/// instance holds a single current language and a reference to one settings object. The language
/// only changes through SetLanguage, which is also the only place that saves or raises events.
/// </summary>
public sealed class LocalizationService : System.ComponentModel.INotifyPropertyChanged
{
    /// <summary>
    /// The settings instance passed in at construction, kept by reference. Both the constructor and
    /// SetLanguage write UiLanguage into it, so the caller's settings object reflects the active
    /// language, and it is the object handed to Save.
    /// </summary>
    private readonly ChatBridge.Models.AppSettings settings;
    /// <summary>
    /// Persistence dependency used only by SetLanguage. The constructor never calls it, so a
    /// language corrected at startup stays unsaved until a later save.
    /// </summary>
    private readonly ISettingsService settingsService;
    /// <summary>
    /// The active language code, kept exactly as it was accepted. It can therefore differ in letter
    /// case from the entries in SupportedLanguageCodes: SetLanguage("EN") while "ja" is active
    /// stores "EN". Lookups still work because the outer table compares codes ignoring case. After
    /// construction, only SetLanguage assigns it.
    /// </summary>
    private string currentLanguageCode;

    /// <summary>
    /// Raised only by SetLanguage, and only when the language really changes. Each switch raises it
    /// twice: once for the indexer and once for CurrentLanguageCode, in that order. Handlers run
    /// synchronously on the thread that called SetLanguage, after the settings have already been
    /// saved.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// The accepted language codes, in the order LanguageCodes reports them. Each one also names a
    /// dictionary in Resources. A code added here without a matching table entry would pass
    /// IsSupported but make every indexer lookup fall back to the raw key.
    /// </summary>
    private static readonly string[] SupportedLanguageCodes = ["ja", "en", "fr", "zh-TW", "ko"];
    /// <summary>
    /// The string table. The outer dictionary maps a language code to that language's texts and
    /// compares codes with OrdinalIgnoreCase, so "ZH-tw" finds the "zh-TW" entry. The inner
    /// dictionaries use the default comparer, so text keys are case-sensitive and "buttonpaste"
    /// does not find "ButtonPaste". Entries are written with index initializers, so a key repeated
    /// within one language keeps its last value instead of throwing. GeminiHttpError,
    /// StatusProviderChanged and HotKeyError hold a {0} placeholder, and the indexer returns them
    /// unformatted. Embedded \n breaks lay out the multi-line shortcut, about and help texts.
    /// </summary>
    private static readonly System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IReadOnlyDictionary<string, string>> Resources =
        new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IReadOnlyDictionary<string, string>>(System.StringComparer.OrdinalIgnoreCase)
        {
            ["ja"] = new System.Collections.Generic.Dictionary<string, string>
            {
                ["ButtonHistory"] = "履歴", ["TooltipHistory"] = "保存した原文を表示",
                ["HistoryTitle"] = "原文履歴",
                ["HistoryDescription"] = "保存した原文を選択してください。ダブルクリックでも入力欄へ戻せます。",
                ["HistoryUse"] = "選択した原文を使う", ["HistoryDelete"] = "選択した履歴を削除",
                ["HistoryClear"] = "すべて削除", ["HistoryClose"] = "閉じる",
                ["StatusHistoryLoaded"] = "原文履歴を読み込みました",
                ["GeminiApiKeyMissing"] = "Gemini APIキーが未登録です。設定メニューから登録してください。",
                ["GeminiRateLimit"] = "Gemini APIの利用制限に達しました。少し待ってから再試行してください。",
                ["GeminiInvalidKey"] = "Gemini APIキーが無効か、APIの権限がありません。",
                ["GeminiHttpError"] = "Gemini APIがエラーを返しました。HTTP {0}",
                ["GeminiEmptyResult"] = "Gemini APIから翻訳結果を取得できませんでした。安全フィルターでブロックされた可能性があります。",
                ["GeminiTimeout"] = "Gemini APIがタイムアウトしました。通信状態を確認してください。",
                ["GeminiConnection"] = "Gemini APIへ接続できません。インターネット接続を確認してください。",
                ["GeminiUnexpected"] = "Gemini翻訳中に予期しないエラーが発生しました。",
                ["WindowTitle"] = "ChatBridge", ["Minimize"] = "最小化", ["Close"] = "閉じる",
                ["MenuTranslate"] = "翻訳", ["MenuSettings"] = "設定", ["MenuHelp"] = "ヘルプ", ["MenuLanguage"] = "表示言語",
                ["ActionPaste"] = "貼り付け", ["ActionTranslate"] = "翻訳実行", ["ActionCopyResult"] = "翻訳結果をコピー",
                ["ActionClear"] = "入力内容をクリア", ["ActionSwap"] = "翻訳元と翻訳先を入れ替え",
                ["SettingsGeminiApiKey"] = "Gemini APIキー...", ["SettingsTopmost"] = "常に最前面に表示",
                ["SettingsGlobalHotKey"] = "グローバルショートカット", ["HelpShortcuts"] = "ショートカットキー",
                ["HelpGeminiApi"] = "Gemini APIの使い方", ["HelpAbout"] = "このアプリについて",
                ["LanguageAuto"] = "自動判定", ["LanguageJapanese"] = "日本語", ["LanguageEnglish"] = "英語",
                ["LanguageFrench"] = "フランス語", ["LanguageChinese"] = "繁體中文（台灣）", ["LanguageKorean"] = "한국어",
                ["LabelSource"] = "翻訳元", ["LabelTarget"] = "翻訳先", ["LabelOriginal"] = "原文",
                ["LabelResult"] = "翻訳結果", ["LabelService"] = "翻訳サービス", ["LabelOpacity"] = "透明度",
                ["ButtonPaste"] = "貼り付け", ["ButtonTranslate"] = "翻訳", ["ButtonCopy"] = "コピー", ["ButtonClear"] = "クリア", ["ButtonCancel"] = "キャンセル",
                ["TooltipSwap"] = "翻訳元と翻訳先を入れ替え", ["TooltipProvider"] = "Mockは動作確認用、Geminiは実際の翻訳APIです。",
                ["ProviderMock"] = "Mock（動作確認用）", ["ProviderGemini"] = "Gemini（実翻訳）",
                ["StatusReady"] = "準備完了", ["StatusPasted"] = "クリップボードから貼り付けました",
                ["StatusTranslating"] = "翻訳中...", ["StatusComplete"] = "翻訳が完了しました",
                ["StatusCancelled"] = "翻訳をキャンセルしました", ["StatusCancelling"] = "翻訳をキャンセルしています...",
                ["StatusCopied"] = "翻訳結果をコピーしました",
                ["StatusCleared"] = "入力内容をクリアしました", ["StatusProviderChanged"] = "翻訳サービスを{0}に変更しました",
                ["ErrorClipboardEmpty"] = "クリップボードに貼り付け可能な文字列がありません。", ["ErrorClipboardRead"] = "クリップボードを読み込めませんでした。",
                ["ErrorInputRequired"] = "翻訳する文章を入力してください。", ["ErrorTargetRequired"] = "翻訳先言語を選択してください。",
                ["ErrorTranslation"] = "翻訳処理中に予期しないエラーが発生しました。", ["ErrorNoResult"] = "コピーする翻訳結果がありません。",
                ["ErrorCopy"] = "翻訳結果をクリップボードへコピーできませんでした。",
                ["HotKeyInUse"] = "Ctrl + Shift + Tは他のアプリで使用中のため登録できません。",
                ["HotKeyError"] = "グローバルショートカットを登録できませんでした。エラーコード: {0}",
                ["ApiKeyTitle"] = "Gemini APIキー",
                ["ApiKeyDescription"] = "入力したキーはJSONへ保存せず、Windows資格情報マネージャーへ保存します。",
                ["ApiKeyRegistered"] = "登録済み", ["ApiKeyNotRegistered"] = "未登録", ["ApiKeyUnknown"] = "確認できません",
                ["ApiKeySaved"] = "Gemini APIキーを保存しました", ["ApiKeySaveError"] = "Gemini APIキーを保存できませんでした。",
                ["ApiKeyDeleted"] = "保存済みのGemini APIキーを削除しました", ["ApiKeyDeleteError"] = "Gemini APIキーを削除できませんでした。",
                ["ButtonDelete"] = "削除", ["ButtonSave"] = "保存", ["ButtonClose"] = "閉じる", ["SettingsSaveError"] = "設定を保存できませんでした。",
                ["ShortcutsTitle"] = "ショートカットキー", ["ShortcutsBody"] = "Ctrl + V：クリップボードから貼り付け\nCtrl + Enter：翻訳実行\nCtrl + Shift + C：翻訳結果をコピー\nCtrl + L：入力内容をクリア\nCtrl + Shift + T：表示・非表示",
                ["AboutTitle"] = "ChatBridgeについて", ["AboutBody"] = "ChatBridge\n手動コピー＆ペースト方式の翻訳オーバーレイです。\nゲーム画面・プロセス・メモリ・OCRにはアクセスしません。",
                ["HelpTitle"] = "Gemini APIの使い方",
                ["HelpHeading"] = "Geminiを使って翻訳するには",
                ["HelpLink"] = "Google AI StudioでAPIキーを作成する",
                ["HelpClose"] = "閉じる",
                ["HelpBody"] = "Google AI StudioでAPIキーを作成し、このアプリに登録するとGemini翻訳を使えます。\n\n1. 「Google AI StudioでAPIキーを作成する」ボタンを押し、Googleアカウントでログインします。\n2. Google AI Studioで「Create API key」を選び、新しいキーを作成します。\n3. 作成したキーをコピーし、このアプリの「設定」→「Gemini APIキー」に貼り付けて保存します。\n4. 画面下部の翻訳サービスを「Gemini（実翻訳）」に変更します。\n5. 原文と翻訳先を選び、「翻訳」を押します。\n\nAPIキーはこのアプリのJSONには保存せず、Windows資格情報マネージャーに保存します。キーは他の人に見せないでください。Google AI Studio側の利用制限や料金については、Googleの案内を確認してください。",
            },
            ["en"] = new System.Collections.Generic.Dictionary<string, string>
            {
                ["ButtonHistory"] = "History", ["TooltipHistory"] = "Show saved original text",
                ["HistoryTitle"] = "Original text history",
                ["HistoryDescription"] = "Select a saved original text. You can also double-click an item to use it.",
                ["HistoryUse"] = "Use selected", ["HistoryDelete"] = "Delete selected",
                ["HistoryClear"] = "Clear all", ["HistoryClose"] = "Close",
                ["StatusHistoryLoaded"] = "Original text loaded",
                ["GeminiApiKeyMissing"] = "No Gemini API key is registered. Add one from Settings.",
                ["GeminiRateLimit"] = "The Gemini API usage limit has been reached. Please try again later.",
                ["GeminiInvalidKey"] = "The Gemini API key is invalid or does not have permission.",
                ["GeminiHttpError"] = "The Gemini API returned an error (HTTP {0}).",
                ["GeminiEmptyResult"] = "No translation was returned by Gemini. A safety filter may have blocked the response.",
                ["GeminiTimeout"] = "The Gemini API timed out. Check your connection.",
                ["GeminiConnection"] = "Gemini could not be reached. Check your internet connection.",
                ["GeminiUnexpected"] = "An unexpected error occurred during Gemini translation.",
                ["WindowTitle"] = "ChatBridge", ["Minimize"] = "Minimize", ["Close"] = "Close",
                ["MenuTranslate"] = "Translate", ["MenuSettings"] = "Settings", ["MenuHelp"] = "Help", ["MenuLanguage"] = "Language",
                ["ActionPaste"] = "Paste", ["ActionTranslate"] = "Translate", ["ActionCopyResult"] = "Copy translation", ["ActionClear"] = "Clear input", ["ActionSwap"] = "Swap source and target",
                ["SettingsGeminiApiKey"] = "Gemini API key...", ["SettingsTopmost"] = "Always on top", ["SettingsGlobalHotKey"] = "Global shortcut",
                ["HelpShortcuts"] = "Keyboard shortcuts", ["HelpGeminiApi"] = "How to use the Gemini API", ["HelpAbout"] = "About this app",
                ["LanguageAuto"] = "Auto-detect", ["LanguageJapanese"] = "日本語", ["LanguageEnglish"] = "English", ["LanguageFrench"] = "Français", ["LanguageChinese"] = "繁體中文（台灣）", ["LanguageKorean"] = "한국어",
                ["LabelSource"] = "Source", ["LabelTarget"] = "Target", ["LabelOriginal"] = "Original text", ["LabelResult"] = "Translation", ["LabelService"] = "Translation service", ["LabelOpacity"] = "Opacity",
                ["ButtonPaste"] = "Paste", ["ButtonTranslate"] = "Translate", ["ButtonCopy"] = "Copy", ["ButtonClear"] = "Clear", ["ButtonCancel"] = "Cancel", ["TooltipSwap"] = "Swap source and target", ["TooltipProvider"] = "Mock is for testing; Gemini uses the real translation API.",
                ["ProviderMock"] = "Mock (testing)", ["ProviderGemini"] = "Gemini (real translation)",
                ["StatusReady"] = "Ready", ["StatusPasted"] = "Pasted from the clipboard", ["StatusTranslating"] = "Translating...", ["StatusComplete"] = "Translation complete", ["StatusCancelled"] = "Translation cancelled", ["StatusCancelling"] = "Cancelling translation...", ["StatusCopied"] = "Translation copied", ["StatusCleared"] = "Input cleared", ["StatusProviderChanged"] = "Translation service changed to {0}",
                ["ErrorClipboardEmpty"] = "There is no text to paste from the clipboard.", ["ErrorClipboardRead"] = "The clipboard could not be read.", ["ErrorInputRequired"] = "Enter some text to translate.", ["ErrorTargetRequired"] = "Select a target language.",
                ["ErrorTranslation"] = "An unexpected error occurred while translating.", ["ErrorNoResult"] = "There is no translation to copy.", ["ErrorCopy"] = "The translation could not be copied to the clipboard.",
                ["HotKeyInUse"] = "Ctrl + Shift + T is already being used by another app.", ["HotKeyError"] = "The global shortcut could not be registered. Error code: {0}",
                ["ApiKeyTitle"] = "Gemini API key", ["ApiKeyDescription"] = "Your key is stored in Windows Credential Manager, not in a JSON file.", ["ApiKeyRegistered"] = "Registered", ["ApiKeyNotRegistered"] = "Not registered", ["ApiKeyUnknown"] = "Unavailable",
                ["ApiKeySaved"] = "Gemini API key saved", ["ApiKeySaveError"] = "The Gemini API key could not be saved.", ["ApiKeyDeleted"] = "Saved Gemini API key deleted", ["ApiKeyDeleteError"] = "The Gemini API key could not be deleted.",
                ["ButtonDelete"] = "Delete", ["ButtonSave"] = "Save", ["ButtonClose"] = "Close", ["SettingsSaveError"] = "The settings could not be saved.",
                ["ShortcutsTitle"] = "Keyboard shortcuts", ["ShortcutsBody"] = "Ctrl + V: Paste from the clipboard\nCtrl + Enter: Translate\nCtrl + Shift + C: Copy the translation\nCtrl + L: Clear the input\nCtrl + Shift + T: Show or hide the window",
                ["AboutTitle"] = "About ChatBridge", ["AboutBody"] = "ChatBridge\nA translation overlay that uses manual copy and paste.\nIt does not access the game screen, process, memory, or OCR.",
                ["HelpTitle"] = "How to use the Gemini API",
                ["HelpHeading"] = "Translate with Gemini",
                ["HelpLink"] = "Create an API key in Google AI Studio",
                ["HelpClose"] = "Close",
                ["HelpBody"] = "Create a Gemini API key in Google AI Studio and register it in this app.\n\n1. Press the “Create an API key in Google AI Studio” button, then sign in with your Google account.\n2. In Google AI Studio, choose “Create API key” and create a new key.\n3. Copy the key, then open “Settings” → “Gemini API key” in this app and save it.\n4. Change the translation service at the bottom of the window to “Gemini (real translation)”.\n5. Select the source and target languages, then click “Translate”.\n\nThe key is stored in Windows Credential Manager, not in this app’s JSON settings. Do not share it with anyone. Check Google’s guidance for AI Studio usage limits and billing.",
            },
            ["fr"] = new System.Collections.Generic.Dictionary<string, string>
            {
                ["ButtonHistory"] = "Historique", ["TooltipHistory"] = "Afficher les textes originaux enregistrés",
                ["HistoryTitle"] = "Historique des textes originaux",
                ["HistoryDescription"] = "Sélectionnez un texte original enregistré. Vous pouvez aussi double-cliquer dessus pour l’utiliser.",
                ["HistoryUse"] = "Utiliser la sélection", ["HistoryDelete"] = "Supprimer la sélection",
                ["HistoryClear"] = "Tout effacer", ["HistoryClose"] = "Fermer",
                ["StatusHistoryLoaded"] = "Texte original chargé",
                ["GeminiApiKeyMissing"] = "Aucune clé API Gemini n’est enregistrée. Ajoutez-en une depuis les paramètres.",
                ["GeminiRateLimit"] = "La limite d’utilisation de l’API Gemini est atteinte. Réessayez plus tard.",
                ["GeminiInvalidKey"] = "La clé API Gemini est invalide ou n’a pas les autorisations nécessaires.",
                ["GeminiHttpError"] = "L’API Gemini a renvoyé une erreur (HTTP {0}).",
                ["GeminiEmptyResult"] = "Gemini n’a renvoyé aucune traduction. Un filtre de sécurité a peut-être bloqué la réponse.",
                ["GeminiTimeout"] = "L’API Gemini a expiré. Vérifiez votre connexion.",
                ["GeminiConnection"] = "Impossible de joindre Gemini. Vérifiez votre connexion Internet.",
                ["GeminiUnexpected"] = "Une erreur inattendue est survenue pendant la traduction Gemini.",
                ["WindowTitle"] = "ChatBridge", ["Minimize"] = "Réduire", ["Close"] = "Fermer",
                ["MenuTranslate"] = "Traduction", ["MenuSettings"] = "Paramètres", ["MenuHelp"] = "Aide", ["MenuLanguage"] = "Langue",
                ["ActionPaste"] = "Coller", ["ActionTranslate"] = "Traduire", ["ActionCopyResult"] = "Copier la traduction", ["ActionClear"] = "Effacer la saisie", ["ActionSwap"] = "Inverser la source et la cible",
                ["SettingsGeminiApiKey"] = "Clé API Gemini...", ["SettingsTopmost"] = "Toujours au premier plan", ["SettingsGlobalHotKey"] = "Raccourci global",
                ["HelpShortcuts"] = "Raccourcis clavier", ["HelpGeminiApi"] = "Utiliser l’API Gemini", ["HelpAbout"] = "À propos",
                ["LanguageAuto"] = "Détection automatique", ["LanguageJapanese"] = "日本語", ["LanguageEnglish"] = "English", ["LanguageFrench"] = "Français", ["LanguageChinese"] = "繁體中文（台灣）", ["LanguageKorean"] = "한국어",
                ["LabelSource"] = "Source", ["LabelTarget"] = "Cible", ["LabelOriginal"] = "Texte original", ["LabelResult"] = "Traduction", ["LabelService"] = "Service de traduction", ["LabelOpacity"] = "Opacité",
                ["ButtonPaste"] = "Coller", ["ButtonTranslate"] = "Traduire", ["ButtonCopy"] = "Copier", ["ButtonClear"] = "Effacer", ["ButtonCancel"] = "Annuler", ["TooltipSwap"] = "Inverser la source et la cible", ["TooltipProvider"] = "Mock sert aux tests ; Gemini utilise la vraie API de traduction.",
                ["ProviderMock"] = "Mock (test)", ["ProviderGemini"] = "Gemini (traduction réelle)",
                ["StatusReady"] = "Prêt", ["StatusPasted"] = "Texte collé depuis le presse-papiers", ["StatusTranslating"] = "Traduction en cours...", ["StatusComplete"] = "Traduction terminée", ["StatusCancelled"] = "Traduction annulée", ["StatusCancelling"] = "Annulation de la traduction...", ["StatusCopied"] = "Traduction copiée", ["StatusCleared"] = "Saisie effacée", ["StatusProviderChanged"] = "Service changé pour {0}",
                ["ErrorClipboardEmpty"] = "Aucun texte à coller dans le presse-papiers.", ["ErrorClipboardRead"] = "Impossible de lire le presse-papiers.", ["ErrorInputRequired"] = "Saisissez un texte à traduire.", ["ErrorTargetRequired"] = "Sélectionnez une langue cible.",
                ["ErrorTranslation"] = "Une erreur inattendue est survenue pendant la traduction.", ["ErrorNoResult"] = "Aucune traduction à copier.", ["ErrorCopy"] = "Impossible de copier la traduction dans le presse-papiers.",
                ["HotKeyInUse"] = "Ctrl + Shift + T est déjà utilisé par une autre application.", ["HotKeyError"] = "Impossible d’enregistrer le raccourci global. Code d’erreur : {0}",
                ["ApiKeyTitle"] = "Clé API Gemini", ["ApiKeyDescription"] = "La clé est enregistrée dans le Gestionnaire d’identifiants Windows, pas dans un fichier JSON.", ["ApiKeyRegistered"] = "Enregistrée", ["ApiKeyNotRegistered"] = "Non enregistrée", ["ApiKeyUnknown"] = "Indisponible",
                ["ApiKeySaved"] = "Clé API Gemini enregistrée", ["ApiKeySaveError"] = "Impossible d’enregistrer la clé API Gemini.", ["ApiKeyDeleted"] = "Clé API Gemini supprimée", ["ApiKeyDeleteError"] = "Impossible de supprimer la clé API Gemini.",
                ["ButtonDelete"] = "Supprimer", ["ButtonSave"] = "Enregistrer", ["ButtonClose"] = "Fermer", ["SettingsSaveError"] = "Impossible d’enregistrer les paramètres.",
                ["ShortcutsTitle"] = "Raccourcis clavier", ["ShortcutsBody"] = "Ctrl + V : Coller depuis le presse-papiers\nCtrl + Entrée : Traduire\nCtrl + Maj + C : Copier la traduction\nCtrl + L : Effacer la saisie\nCtrl + Maj + T : Afficher ou masquer la fenêtre",
                ["AboutTitle"] = "À propos de ChatBridge", ["AboutBody"] = "ChatBridge\nUn overlay de traduction utilisant le copier-coller manuel.\nIl n’accède ni à l’écran, ni au processus, ni à la mémoire du jeu, et n’utilise pas l’OCR.",
                ["HelpTitle"] = "Utiliser l’API Gemini",
                ["HelpHeading"] = "Traduire avec Gemini",
                ["HelpLink"] = "Créer une clé API dans Google AI Studio",
                ["HelpClose"] = "Fermer",
                ["HelpBody"] = "Créez une clé API Gemini dans Google AI Studio, puis enregistrez-la dans cette application.\n\n1. Cliquez sur le bouton « Créer une clé API dans Google AI Studio », puis connectez-vous avec votre compte Google.\n2. Dans Google AI Studio, choisissez « Create API key » et créez une nouvelle clé.\n3. Copiez la clé, puis ouvrez « Paramètres » → « Clé API Gemini » et enregistrez-la.\n4. En bas de la fenêtre, choisissez « Gemini (traduction réelle) ».\n5. Sélectionnez les langues source et cible, puis cliquez sur « Traduire ».\n\nLa clé est enregistrée dans le Gestionnaire d’identifiants Windows, et non dans les paramètres JSON. Ne la partagez avec personne. Consultez les informations de Google pour les limites d’utilisation et la facturation d’AI Studio.",
            },
            ["zh-TW"] = new System.Collections.Generic.Dictionary<string, string>
            {
                ["ButtonHistory"] = "歷史記錄", ["TooltipHistory"] = "顯示儲存的原文",
                ["HistoryTitle"] = "原文歷史記錄",
                ["HistoryDescription"] = "請選擇已儲存的原文，也可以連按兩下直接使用。",
                ["HistoryUse"] = "使用選取的原文", ["HistoryDelete"] = "刪除選取的記錄",
                ["HistoryClear"] = "全部刪除", ["HistoryClose"] = "關閉",
                ["StatusHistoryLoaded"] = "已載入原文歷史記錄",
                ["GeminiApiKeyMissing"] = "尚未註冊 Gemini API 金鑰。請從設定中新增。",
                ["GeminiRateLimit"] = "已達 Gemini API 使用限制，請稍後再試。",
                ["GeminiInvalidKey"] = "Gemini API 金鑰無效或沒有使用權限。",
                ["GeminiHttpError"] = "Gemini API 回傳錯誤（HTTP {0}）。",
                ["GeminiEmptyResult"] = "Gemini 沒有回傳翻譯結果，可能被安全篩選器阻擋。",
                ["GeminiTimeout"] = "Gemini API 連線逾時，請確認網路狀態。",
                ["GeminiConnection"] = "無法連線到 Gemini，請確認網際網路連線。",
                ["GeminiUnexpected"] = "Gemini 翻譯時發生未預期的錯誤。",
                ["WindowTitle"] = "ChatBridge", ["Minimize"] = "最小化", ["Close"] = "關閉",
                ["MenuTranslate"] = "翻譯", ["MenuSettings"] = "設定", ["MenuHelp"] = "說明", ["MenuLanguage"] = "顯示語言",
                ["ActionPaste"] = "貼上", ["ActionTranslate"] = "執行翻譯", ["ActionCopyResult"] = "複製翻譯結果", ["ActionClear"] = "清除輸入", ["ActionSwap"] = "交換來源與目標語言",
                ["SettingsGeminiApiKey"] = "Gemini API 金鑰...", ["SettingsTopmost"] = "永遠顯示在最上層", ["SettingsGlobalHotKey"] = "全域快速鍵",
                ["HelpShortcuts"] = "快速鍵", ["HelpGeminiApi"] = "Gemini API 使用方式", ["HelpAbout"] = "關於此應用程式",
                ["LanguageAuto"] = "自動偵測", ["LanguageJapanese"] = "日本語", ["LanguageEnglish"] = "English", ["LanguageFrench"] = "Français", ["LanguageChinese"] = "繁體中文（台灣）", ["LanguageKorean"] = "한국어",
                ["LabelSource"] = "來源語言", ["LabelTarget"] = "目標語言", ["LabelOriginal"] = "原文", ["LabelResult"] = "翻譯結果", ["LabelService"] = "翻譯服務", ["LabelOpacity"] = "透明度",
                ["ButtonPaste"] = "貼上", ["ButtonTranslate"] = "翻譯", ["ButtonCopy"] = "複製", ["ButtonClear"] = "清除", ["ButtonCancel"] = "取消", ["TooltipSwap"] = "交換來源與目標語言", ["TooltipProvider"] = "Mock 用於測試；Gemini 使用實際的翻譯 API。",
                ["ProviderMock"] = "Mock（測試用）", ["ProviderGemini"] = "Gemini（實際翻譯）",
                ["StatusReady"] = "準備完成", ["StatusPasted"] = "已從剪貼簿貼上", ["StatusTranslating"] = "翻譯中...", ["StatusComplete"] = "翻譯完成", ["StatusCancelled"] = "已取消翻譯", ["StatusCancelling"] = "正在取消翻譯...", ["StatusCopied"] = "已複製翻譯結果", ["StatusCleared"] = "已清除輸入", ["StatusProviderChanged"] = "翻譯服務已變更為 {0}",
                ["ErrorClipboardEmpty"] = "剪貼簿中沒有可貼上的文字。", ["ErrorClipboardRead"] = "無法讀取剪貼簿。", ["ErrorInputRequired"] = "請輸入要翻譯的文字。", ["ErrorTargetRequired"] = "請選擇目標語言。",
                ["ErrorTranslation"] = "翻譯時發生未預期的錯誤。", ["ErrorNoResult"] = "沒有可複製的翻譯結果。", ["ErrorCopy"] = "無法將翻譯結果複製到剪貼簿。",
                ["HotKeyInUse"] = "Ctrl + Shift + T 已被其他應用程式使用。", ["HotKeyError"] = "無法註冊全域快速鍵。錯誤代碼：{0}",
                ["ApiKeyTitle"] = "Gemini API 金鑰", ["ApiKeyDescription"] = "金鑰不會儲存於 JSON，而是儲存在 Windows 認證管理員中。", ["ApiKeyRegistered"] = "已註冊", ["ApiKeyNotRegistered"] = "尚未註冊", ["ApiKeyUnknown"] = "無法確認",
                ["ApiKeySaved"] = "Gemini API 金鑰已儲存", ["ApiKeySaveError"] = "無法儲存 Gemini API 金鑰。", ["ApiKeyDeleted"] = "已刪除儲存的 Gemini API 金鑰", ["ApiKeyDeleteError"] = "無法刪除 Gemini API 金鑰。",
                ["ButtonDelete"] = "刪除", ["ButtonSave"] = "儲存", ["ButtonClose"] = "關閉", ["SettingsSaveError"] = "無法儲存設定。",
                ["ShortcutsTitle"] = "快速鍵", ["ShortcutsBody"] = "Ctrl + V：從剪貼簿貼上\nCtrl + Enter：執行翻譯\nCtrl + Shift + C：複製翻譯結果\nCtrl + L：清除輸入\nCtrl + Shift + T：顯示或隱藏視窗",
                ["AboutTitle"] = "關於 ChatBridge", ["AboutBody"] = "ChatBridge\n使用手動複製與貼上的翻譯浮動視窗。\n不會讀取遊戲畫面、程序、記憶體，也不使用 OCR。",
                ["HelpTitle"] = "Gemini API 使用方式",
                ["HelpHeading"] = "使用 Gemini 翻譯",
                ["HelpLink"] = "在 Google AI Studio 建立 API 金鑰",
                ["HelpClose"] = "關閉",
                ["HelpBody"] = "請先在 Google AI Studio 建立 Gemini API 金鑰，再將它註冊到本應用程式。\n\n1. 按下「在 Google AI Studio 建立 API 金鑰」按鈕，再使用 Google 帳戶登入。\n2. 在 Google AI Studio 中選擇「Create API key」，建立新的金鑰。\n3. 複製金鑰，接著在本應用程式開啟「設定」→「Gemini API 金鑰」並儲存。\n4. 將視窗下方的翻譯服務改為「Gemini（實際翻譯）」。\n5. 選擇來源與目標語言，按下「翻譯」。\n\n金鑰不會儲存在本應用程式的 JSON 設定，而是存放於 Windows 認證管理員。請勿將金鑰提供給他人。使用限制與計費方式請參考 Google AI Studio 的說明。",
            },
            ["ko"] = new System.Collections.Generic.Dictionary<string, string>
            {
                ["ButtonHistory"] = "기록", ["TooltipHistory"] = "저장된 원문 보기",
                ["HistoryTitle"] = "원문 기록",
                ["HistoryDescription"] = "저장된 원문을 선택하세요. 항목을 두 번 클릭해도 사용할 수 있습니다.",
                ["HistoryUse"] = "선택한 원문 사용", ["HistoryDelete"] = "선택한 기록 삭제",
                ["HistoryClear"] = "모두 삭제", ["HistoryClose"] = "닫기",
                ["StatusHistoryLoaded"] = "원문 기록을 불러왔습니다",
                ["HotKeyInUse"] = "Ctrl + Shift + T가 다른 앱에서 사용 중입니다.", ["HotKeyError"] = "전역 단축키를 등록할 수 없습니다. 오류 코드: {0}",
                ["GeminiApiKeyMissing"] = "Gemini API 키가 등록되지 않았습니다. 설정에서 추가하세요.",
                ["GeminiRateLimit"] = "Gemini API 사용량 한도에 도달했습니다. 잠시 후 다시 시도하세요.",
                ["GeminiInvalidKey"] = "Gemini API 키가 올바르지 않거나 권한이 없습니다.",
                ["GeminiHttpError"] = "Gemini API에서 오류를 반환했습니다(HTTP {0}).",
                ["GeminiEmptyResult"] = "Gemini에서 번역 결과를 받지 못했습니다. 안전 필터가 응답을 차단했을 수 있습니다.",
                ["GeminiTimeout"] = "Gemini API 시간이 초과되었습니다. 연결 상태를 확인하세요.",
                ["GeminiConnection"] = "Gemini에 연결할 수 없습니다. 인터넷 연결을 확인하세요.",
                ["GeminiUnexpected"] = "Gemini 번역 중 예기치 않은 오류가 발생했습니다.",
                ["WindowTitle"] = "ChatBridge", ["Minimize"] = "최소화", ["Close"] = "닫기", ["MenuTranslate"] = "번역", ["MenuSettings"] = "설정",
                ["MenuHelp"] = "도움말", ["MenuLanguage"] = "표시 언어", ["ActionPaste"] = "붙여넣기", ["ActionTranslate"] = "번역 실행", ["ActionCopyResult"] = "번역 결과 복사", ["ActionClear"] = "입력 지우기",
                ["ActionSwap"] = "원문과 대상 언어 바꾸기", ["SettingsGeminiApiKey"] = "Gemini API 키...", ["SettingsTopmost"] = "항상 위에 표시", ["SettingsGlobalHotKey"] = "전역 단축키", ["HelpShortcuts"] = "단축키", ["HelpGeminiApi"] = "Gemini API 사용 방법", ["HelpAbout"] = "앱 정보", ["LanguageAuto"] = "자동 감지", ["LanguageJapanese"] = "日本語", ["LanguageEnglish"] = "English", ["LanguageFrench"] = "Français", ["LanguageChinese"] = "繁體中文（台灣）", ["LanguageKorean"] = "한국어",
                ["LabelSource"] = "원문 언어", ["LabelTarget"] = "대상 언어", ["LabelOriginal"] = "원문", ["LabelResult"] = "번역 결과", ["LabelService"] = "번역 서비스", ["LabelOpacity"] = "투명도", ["ButtonPaste"] = "붙여넣기", ["ButtonTranslate"] = "번역",
                ["ButtonCopy"] = "복사", ["ButtonClear"] = "지우기", ["ButtonCancel"] = "취소", ["TooltipSwap"] = "원문과 대상 언어 바꾸기", ["TooltipProvider"] = "Mock은 테스트용이고 Gemini는 실제 번역 API를 사용합니다.", ["ProviderMock"] = "Mock (테스트용)",
                ["ProviderGemini"] = "Gemini (실제 번역)", ["StatusReady"] = "준비 완료", ["StatusPasted"] = "클립보드에서 붙여넣었습니다", ["StatusTranslating"] = "번역 중...", ["StatusComplete"] = "번역이 완료되었습니다", ["StatusCancelled"] = "번역을 취소했습니다", ["StatusCancelling"] = "번역을 취소하는 중...", ["StatusCopied"] = "번역 결과를 복사했습니다",
                ["StatusCleared"] = "입력을 지웠습니다", ["StatusProviderChanged"] = "번역 서비스가 {0}(으)로 변경되었습니다", ["ErrorClipboardEmpty"] = "클립보드에 붙여넣을 문자가 없습니다.", ["ErrorClipboardRead"] = "클립보드를 읽을 수 없습니다.",
                ["ErrorInputRequired"] = "번역할 문장을 입력하세요.", ["ErrorTargetRequired"] = "대상 언어를 선택하세요.", ["ErrorTranslation"] = "번역 중 예기치 않은 오류가 발생했습니다.", ["ErrorNoResult"] = "복사할 번역 결과가 없습니다.", ["ErrorCopy"] = "번역 결과를 클립보드에 복사할 수 없습니다.",
                ["ApiKeyTitle"] = "Gemini API 키", ["ApiKeyDescription"] = "입력한 키는 JSON 파일이 아니라 Windows 자격 증명 관리자에 저장됩니다.", ["ApiKeyRegistered"] = "등록됨", ["ApiKeyNotRegistered"] = "등록되지 않음", ["ApiKeyUnknown"] = "확인할 수 없음",
                ["ApiKeySaved"] = "Gemini API 키를 저장했습니다", ["ApiKeySaveError"] = "Gemini API 키를 저장할 수 없습니다.", ["ApiKeyDeleted"] = "저장된 Gemini API 키를 삭제했습니다", ["ApiKeyDeleteError"] = "Gemini API 키를 삭제할 수 없습니다.",
                ["ButtonDelete"] = "삭제", ["ButtonSave"] = "저장", ["ButtonClose"] = "닫기", ["SettingsSaveError"] = "설정을 저장할 수 없습니다.", ["ShortcutsTitle"] = "단축키",
                ["ShortcutsBody"] = "Ctrl + V: 클립보드에서 붙여넣기\nCtrl + Enter: 번역 실행\nCtrl + Shift + C: 번역 결과 복사\nCtrl + L: 입력 지우기\nCtrl + Shift + T: 창 표시 또는 숨기기",
                ["AboutTitle"] = "ChatBridge 정보", ["AboutBody"] = "ChatBridge\n수동 복사 및 붙여넣기 방식의 번역 오버레이입니다.\n게임 화면, 프로세스, 메모리, OCR에 접근하지 않습니다.",
                ["HelpTitle"] = "Gemini API 사용 방법", ["HelpHeading"] = "Gemini로 번역하기",
                ["HelpLink"] = "Google AI Studio에서 API 키 만들기",
                ["HelpClose"] = "닫기",
                ["HelpBody"] = "Google AI Studio에서 Gemini API 키를 만들고 이 앱에 등록하면 Gemini 번역을 사용할 수 있습니다.\n\n1. “Google AI Studio에서 API 키 만들기” 버튼을 누른 뒤 Google 계정으로 로그인합니다.\n2. Google AI Studio에서 “Create API key”를 선택하고 새 키를 만듭니다.\n3. 키를 복사한 뒤 이 앱의 “설정” → “Gemini API 키”에서 붙여넣고 저장합니다.\n4. 창 하단의 번역 서비스를 “Gemini (실제 번역)”으로 변경합니다.\n5. 원문과 대상 언어를 선택한 뒤 “번역”을 누릅니다.\n\n키는 이 앱의 JSON 설정 파일이 아니라 Windows 자격 증명 관리자에 저장됩니다. 다른 사람에게 키를 공유하지 마세요. 사용량 제한과 요금은 Google AI Studio 안내를 확인하세요.",
            },
        };

    /// <summary>
    /// Exposes the shared static array read-only, in its canonical casing and fixed order (ja, en,
    /// fr, zh-TW, ko). It does not depend on the current language or on any instance state, so
    /// every instance returns the same list.
    /// </summary>
    public System.Collections.Generic.IReadOnlyList<string> LanguageCodes => SupportedLanguageCodes;
    /// <summary>
    /// Read-only view of the active code. Its change notification comes from SetLanguage. It keeps
    /// the casing of whatever value was accepted, so compare it against LanguageCodes ignoring case
    /// rather than with ordinal equality.
    /// </summary>
    public string CurrentLanguageCode => currentLanguageCode;
    /// <summary>
    /// Translates one text key for the current language. A miss at either level returns the key
    /// itself, so a missing translation appears on screen as its identifier instead of an empty
    /// string or an exception. There is no fallback to English. For example, with "ko" active,
    /// this["StatusReady"] returns the Korean text and this["NoSuchKey"] returns "NoSuchKey".
    /// </summary>
    public string this[string key]
    {
        // The first TryGetValue finds the current language's dictionary. It succeeds because the
        // constructor and SetLanguage only ever store supported codes, and the outer comparer
        // ignores case. The second TryGetValue finds the key, case-sensitively. A null key makes
        // the inner Dictionary throw ArgumentNullException instead of falling back to the key.
        get => Resources.TryGetValue(currentLanguageCode, out var strings) && strings.TryGetValue(key, out var value) ? value : key;
    }

    /// <summary>
    /// Sets the starting language from settings.UiLanguage without saving and without raising
    /// events. A value matching a supported code in any letter case is kept exactly as given, while
    /// null, empty or unknown values become "en". For example, UiLanguage "de" yields "en", and
    /// "KO" is kept as "KO".
    /// </summary>
    public LocalizationService(ChatBridge.Models.AppSettings settings, ISettingsService settingsService)
    {
        // The reference is kept rather than copied, so later SetLanguage calls update and save
        // this same settings object.
        this.settings = settings;
        // Stored for SetLanguage only; the constructor itself performs no save.
        this.settingsService = settingsService;
        // IsSupported returns false for null, so settings without any language value still start
        // in English, and the indexer always has a table to look in.
        currentLanguageCode = IsSupported(settings.UiLanguage) ? settings.UiLanguage : "en";
        // Writes the resolved code back, so the settings object holds a supported value from
        // construction on. The change exists only in memory until something calls Save, such as
        // the next successful SetLanguage.
        settings.UiLanguage = currentLanguageCode;
    }

    /// <summary>
    /// Switches the display language at runtime. Unsupported codes, and the code already active
    /// (compared ignoring case), are ignored silently: no state change, no save, no notification.
    /// Otherwise the steps run in this order: update the field, update settings, save, notify. As a
    /// result, handlers that read the indexer or the settings already see the new language.
    /// </summary>
    public void SetLanguage(string languageCode)
    {
        // Because the equality check ignores case, SetLanguage("JA") while "ja" is active does
        // nothing, which also skips a redundant save. A null or empty code fails IsSupported and
        // returns here before any state is touched.
        if (!IsSupported(languageCode) || string.Equals(currentLanguageCode, languageCode, System.StringComparison.OrdinalIgnoreCase)) return;
        // Stored with the caller's casing, not the canonical form from SupportedLanguageCodes; the
        // outer table's comparer makes that harmless for lookups.
        currentLanguageCode = languageCode;
        // Keeps the settings object in step with the field so the value handed to Save is the new
        // language.
        settings.UiLanguage = languageCode;
        // Persisting happens before notifying. If Save throws, the exception propagates with
        // currentLanguageCode and settings.UiLanguage already changed and neither notification
        // raised, so bound text keeps showing the old language until something re-reads the
        // indexer.
        settingsService.Save(settings);
        // "Item[]" is the conventional property name for an indexer change. Raising it makes every
        // binding to this[key] re-read its key at once, so all visible text switches language
        // without a separate notification per key.
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Item[]"));
        // A separate notification for consumers that track the language code itself rather than
        // the translated texts; it is raised after the indexer notification.
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(CurrentLanguageCode)));
    }

    /// <summary>
    /// A linear, case-insensitive scan of the five supported codes. string.Equals with one null
    /// argument returns false, so null and empty input are rejected. Both the constructor and
    /// SetLanguage rely on this check to keep currentLanguageCode a key that exists in Resources.
    /// </summary>
    private static bool IsSupported(string languageCode) => System.Linq.Enumerable.Any(SupportedLanguageCodes, code => string.Equals(code, languageCode, System.StringComparison.OrdinalIgnoreCase));
}
