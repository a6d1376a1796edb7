// The engine's and the Android side's part, played by hand: builds the scene the game would load,
// then runs one host event a line from standard input and prints what came of it.
using System;
using System.Globalization;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static readonly string[] Menus = { "ShopMenu", "GameMenu", "RevivePanel", "BoosterPopup", "GarageMenu", "LanguageMenuPopup" };
    static int calls, toasts;

    public static void Main(string[] args)
    {
        Application.platform = RuntimePlatform.Android;
        BuildScene(sdk =>
        {
            foreach (var (name, value) in args.Select(a => a.Split('=', 2)).Select(p => (p[0], p[1])))
            {
                if (name == "platform") Application.platform = Enum.Parse<RuntimePlatform>(value);
                else if (name == "channel") AndroidJavaObject.Channel = value;
                else if (typeof(SDKManager).GetField(name) is { } f) f.SetValue(sdk, Convert(value, f.FieldType));
                else Console.WriteLine($"unknown setting: {name}");
            }
        });
        Report();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine($"{line}: {e.Message}"); }
            Report();
        }
    }

    /// <summary>
    /// The scene: SDKManager (set as the inspector would), the menus with their buttons, and the
    /// language popup, closed, with one SetLanguage button a language.
    /// </summary>
    public static void BuildScene(Action<SDKManager> inspector)
    {
        Make("SDKManager", inspector);
        Make<MenuController>("MenuController", m => m.gemsText = new GameObject("GemsText").AddComponent<TextMeshProUGUI>());
        Make<ShopMenu>("ShopMenu", s => (s.freeGemsButton, s.freeChestItemButton) = (MakeButton("FreeGems"), MakeButton("FreeChestItem")));
        Make<GameMenu>("GameMenu", g =>
        {
            g.reviveButton = MakeButton("Revive");
            g.revivePanel = new GameObject("RevivePanel");
            g.revivePanel.SetActive(false);
        });
        Make<BoosterPopup>("BoosterPopup", b => b.boosterVideoAdButton = MakeButton("BoosterVideoAd"));
        Make<GarageMenu>("GarageMenu", g => (g.tryTankButton, g.shownTank) = (MakeButton("TryTank"), 3));
        Make<LanguageMenuPopup>("LanguageMenuPopup", p => p.languageSetButtons = new[] { "English", "Chinese", "Japanese" }.Select(l =>
        {
            var setLanguage = MakeButton(l).gameObject.AddComponent<SetLanguage>();
            setLanguage._Language = l;
            return setLanguage;
        }).ToArray(), false);
    }

    static void Make<T>(string name, Action<T> set, bool open = true) where T : MonoBehaviour, new()
    {
        var go = new GameObject(name);
        go.SetActive(false);
        set(go.AddComponent<T>());
        go.SetActive(open);
    }

    static Button MakeButton(string name) => new GameObject(name).AddComponent<Button>();

    public static GameObject Named(string name) =>
        Engine.Objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException($"unknown name {name}");

    static object Convert(string value, Type type) =>
        type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// One host event: frame, wait, key, open, click, send or call.
    /// </summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "frame": Engine.RunFrame(1 / 60f); break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); i > 0; i--)
                    Engine.RunFrame(1 / 60f);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.RunFrame(1 / 60f);
                break;
            case "open": Named(words[1]).SetActive(true); break;
            case "click":
                var button = Named(words[1]).GetComponent<Button>() ?? throw new ArgumentException($"{words[1]} is no button");
                if (button.interactable) button.onClick.Invoke();
                else Console.WriteLine($"{words[1]} is not interactable, not pressed");
                break;
            case "send": GameObject.Find("SDKManager").SendMessage(words[1], words.ElementAtOrDefault(2)); break;
            case "call":
                var method = typeof(SDKManager).GetMethod(words[1]) ?? throw new ArgumentException($"unknown method {words[1]}");
                method.Invoke(SDKManager.Instance, method.GetParameters()
                    .Select((p, i) => i + 2 < words.Length ? Convert(words[i + 2], p.ParameterType) : p.DefaultValue).ToArray());
                break;
            default: Console.WriteLine($"unknown event: {line}"); break;
        }
    }

    static void Report()
    {
        foreach (var call in AndroidJavaObject.Calls.Skip(calls)) Console.WriteLine($"android: {call}");
        foreach (var toast in AndroidJavaObject.Toasts.Skip(toasts)) Console.WriteLine($"toast: {toast}");
        (calls, toasts) = (AndroidJavaObject.Calls.Count, AndroidJavaObject.Toasts.Count);
        var popup = Named("LanguageMenuPopup").GetComponent<LanguageMenuPopup>();
        Console.WriteLine($"gems text: {Named("GemsText").GetComponent<TextMeshProUGUI>().text} | language: {LocalizationManager.CurrentLanguage}" +
            $" | open: {string.Join(' ', Menus.Where(m => Named(m).activeSelf))}" +
            $" | buttons: {string.Join(' ', popup.languageSetButtons.Select(b => $"{b._Language}={(b.GetComponent<Button>().interactable ? "on" : "off")}"))}" +
            $" | gems {PlayerDataManager.Gems}, chests {PlayerDataManager.Chests}, boosters {PlayerDataManager.Boosters}, tank to try {PlayerDataManager.TankToTry}" +
            (Application.HasQuit ? " | quit" : ""));
    }
}
