// The host's part: what Unity does for the app. It hands the engine stand-in the four scenes by
// build index and the table of which app scripts a panel, prefab or dialog resource carries, loads
// scene 0 with the login panel shown, then runs the commands read from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using KBEngine;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    // Field or resource names whose scripts don't follow the UIX / XCtl convention.
    static readonly Dictionary<string, string[]> Exceptions = new Dictionary<string, string[]>
    {
        { "panelVoice", new[] { "UIChatVoice" } },
        { "panelFree", new[] { "UIChatFree" } },
        { "panelFreeChatMode", new[] { "UIChatFree" } },
        { "panelTopic", new[] { "UIChatTopic" } },
        { "panelStory", new[] { "UIChatStory" } },
        { "panelEmotion", new[] { "UIChatEmotion" } },
        { "panelGame", new[] { "UIChatGame" } },
        { "panelLover", new[] { "UIChatLover" } },
        { "panelCustom", new[] { "UIChatCustom" } },
        { "panelRTVoice", new[] { "UIChatRTVoice" } },
        { "panelRTVideo", new[] { "UIChatRTVideo" } },
        { "panelSelArea", new[] { "AreaPicker" } },
        { "panelSelBirthday", new[] { "BirthdayPicker" } },
        { "panelLevelAndReturnRegFee", new[] { "UILvAndRegFee" } },
        { "panelShowProtocol", new[] { "UserProtocolCtl" } },
        { "prefabUserProtocol", new string[0] },
        { "prefabPrivacyProtocol", new string[0] },
        { "PREFAB_ILLEGAL", new[] { "CIllegalMgr" } },
        { "prefabClientApp", new[] { "KBEngine.ClientApp" } },
        { "prefabAppMgr", new[] { "CAppMgr", "CNIM" } },
        { "prefabXiItemLeft", new[] { "XiItemCtl" } },
        { "prefabXiItemRight", new[] { "XiItemCtl" } },
        { "prefabCoinListItem", new[] { "CurrencyItemCtl" } },
        { "prefabCoinCharge", new[] { "UICoinCharge", "CPay" } },
        { "panelCashIn", new[] { "UICashIn", "CPay" } },
        { "panelFirstCharge", new[] { "UIFirstCharge", "CPay" } },
        { "panelLevelUp", new[] { "UILevelUp", "CPay" } },
        { "prefabPact", new string[0] },
        { "prefabSelTopic", new[] { "TopicBtnCtl" } },
        { "prefabSexAndGirl", new[] { "SexAndAgeCtl" } },
        { "prefabVoiceMsgMine", new[] { "VoiceItemCtl" } },
        { "prefabVoiceMsgOther", new[] { "VoiceItemCtl" } },
        { "goProvince", new[] { "AreaPickerRoll" } },
        { "goCity", new[] { "AreaPickerRoll" } },
        { "goYear", new[] { "BirthdayPickerRoll" } },
        { "goMonth", new[] { "BirthdayPickerRoll" } },
        { "goDay", new[] { "BirthdayPickerRoll" } },
        { "goBigRawImg", new[] { "agora_gaming_rtc.VideoSurface" } },
        { "goSmallRawImg", new[] { "agora_gaming_rtc.VideoSurface" } },
        { "panelNamecard", new[] { "UINamecard", "GenAvatar" } },
        { "panelNameCard", new[] { "UINamecard", "GenAvatar" } },
        { "panelModifyNamecard", new[] { "UIModifyNameCard", "GenAvatar" } },
        { "goEmptyAvatarPool", new[] { "UIIllegalAvatarPool", "GenAvatar" } },
        { "panelSelectLevel", new[] { "UISelectLevel", "CPay" } },
        { "IOSAlbumCamera", new[] { "IOSAlbumCamera" } },
    };

    // Scene names the scripts look up with Find or name a field -> the placeholder that stands for each.
    static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>
    {
        { "Canvas", "CMainMgr" },
        { "Panel_HomePage", "panelHomePage" },
        { "Panel_BindTel", "panelBindTel" },
        { "Panel_Wu_C2_Setting", "panelSetting" },
        { "Panel_Wu_S2_CashAndCoin", "panelCashAndCoin" },
        { "transPanelChooseChatMode", "panelChooseChatMode" },
        { "panelFreeChatMode", "panelFree" },
    };

    // Placeholders the scene held deeper -> the path they sit in (StandIn.Parents): a list's content sits in
    // its scroll view; the chat-mode screens and the order panels sit in the home page's mode chooser.
    static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
    {
        { "transContent", "./ScrollView/Viewport" },
        { "panelChooseChatMode", "panelHomePage" },
        { "panelTopic", "panelChooseChatMode" },
        { "panelStory", "panelChooseChatMode" },
        { "panelEmotion", "panelChooseChatMode" },
        { "panelGame", "panelChooseChatMode" },
        { "panelLover", "panelChooseChatMode" },
        { "panelCustom", "panelChooseChatMode" },
        { "panelGenOrder", "panelChooseChatMode" },
        { "panelWait", "panelChooseChatMode" },
    };

    // The home page's mode chooser holds the seven mode screens (the first one shown), then the order panels.
    static readonly string[] ChatModes = { "panelFree", "panelTopic", "panelStory", "panelEmotion", "panelGame", "panelLover", "panelCustom", "panelGenOrder", "panelWait" };

    // The chat panel's bar buttons hold the icons that a skin recolours.
    static readonly string[] ChatIcons = { "btnFinishChat/Img_FinishOrder", "btnThreeDot/Img_ThreeDot", "btnSwitch/Img_Switch" };

    public static readonly Type[][] Scenes =
    {
        new[] { Find("CStartMgr") },
        new[] { Find("CMainMgr"), Find("UIMenu") },
        new[] { Find("CApplyMgr"), Find("UIPact") },
        new[] { Find("CChatMgr") },
    };

    static Type Find(string sName)
    {
        return typeof(CStartMgr).Assembly.GetTypes().FirstOrDefault(t => t.FullName == sName || (t.Namespace == null && string.Equals(t.Name, sName, StringComparison.OrdinalIgnoreCase)));
    }

    // The scripts a placeholder named sName carries, asked for by a script of type owner (null for Resources).
    public static Type[] ScriptsFor(Type owner, string sName)
    {
        if (sName == "panelSetting")
        {
            return new[] { Find(owner != null && owner.Name == "UIWuS" ? "UISettingS" : "UISettingC") };
        }
        if (owner != null && owner.Name == "UIIllegal" && sName.StartsWith("goEmpty"))
        {
            // The older all-in-one admin panel's pages hold its own controls, not the newer page scripts.
            return sName == "goEmptyAvatarPool" ? new[] { Find("GenAvatar") } : new Type[0];
        }
        string[] names = null;
        if (sName != null && !Exceptions.TryGetValue(sName, out names))
        {
            string sBase = sName.Substring(sName.LastIndexOf('/') + 1);
            foreach (string sPrefix in new[] { "goEmpty", "panel", "prefab", "Prefab_", "Img_", "PREFAB_", "go" })
            {
                if (sBase.StartsWith(sPrefix))
                {
                    sBase = (sPrefix == "goEmpty" ? "Illegal" : string.Empty) + sBase.Substring(sPrefix.Length);
                    break;
                }
            }
            names = new[] { "UI" + sBase, sBase + "Ctl" }.Where(n => Find(n) != null).Take(1).ToArray();
        }
        return (names ?? new string[0]).Select(Find).ToArray();
    }

    // Unity's part before the first frame: the scene list, the placeholder table, the SMS server.
    public static PRELOGIN.PreLoginServer Setup(int iSmsPort)
    {
        StandIn.Reset();
        StandIn.Scenes = Scenes.ToList();
        StandIn.ScriptsFor = ScriptsFor;
        StandIn.Shown.Add("panelLogin");
        StandIn.Shown.Add("goEmptyWatchDog");
        StandIn.ChildrenFor = t => t.Name == "GenAvatar" ? new[] { "IOSAlbumCamera" } : t.Name == "UIChooseChatMode" ? ChatModes : t.Name == "UIChatVoice" ? ChatIcons : null;
        foreach (KeyValuePair<string, string> alias in Aliases)
        {
            StandIn.Aliases[alias.Key] = alias.Value;
        }
        foreach (KeyValuePair<string, string> holder in Parents)
        {
            StandIn.Parents[holder.Key] = holder.Value;
        }
        GameServer.instance = new GameServer();
        PRELOGIN.PreLoginServer smsServer = new PRELOGIN.PreLoginServer(iSmsPort);
        smsServer.Start();
        PreLogin.iPort = smsServer.Port;
        return smsServer;
    }

    // Loads scene 0, which opens on its login panel.
    public static void Start()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        StandIn.Frame();
    }

    // The first live object of that name (active ones only unless bAny).
    public static GameObject Active(string sName, bool bAny = false)
    {
        return StandIn.Objects().FirstOrDefault(go => go.name == sName && (bAny || go.activeInHierarchy));
    }

    public static bool Click(string sName)
    {
        return StandIn.Click(StandIn.Objects().FirstOrDefault(go => go.name == sName && go.activeInHierarchy && (Has<Button>(go) || Has<Toggle>(go))) ?? Active(sName));
    }

    // Types into an input field, or picks entry N of a drop-down.
    public static bool Type(string sName, string sText)
    {
        Dropdown dropdown = StandIn.Objects().Where(go => go.name == sName && go.activeInHierarchy).Select(go => Get<Dropdown>(go)).FirstOrDefault(d => d != null);
        int iValue;
        if (dropdown != null && int.TryParse(sText, out iValue))
        {
            StandIn.Dispatch(() => dropdown.value = iValue);
            return true;
        }
        return StandIn.Enter(StandIn.Objects().FirstOrDefault(go => go.name == sName && go.activeInHierarchy && Has<InputField>(go)), sText);
    }

    // Looks for a component without adding one (the engine adds a missing UI component on GetComponent).
    static bool Has<T>(GameObject go) where T : Component
    {
        return Get<T>(go) != null;
    }

    static T Get<T>(GameObject go) where T : Component
    {
        return go.GetComponentsInChildren<T>().FirstOrDefault(c => c.gameObject == go);
    }

    // The active objects that show a text, one line each.
    public static IEnumerable<string> Show()
    {
        foreach (GameObject go in StandIn.Objects().Where(g => g.activeInHierarchy))
        {
            InputField input = Get<InputField>(go);
            Text txt = Get<Text>(go);
            if (input != null)
            {
                yield return go.name + " [" + input.text + "]";
            }
            else if (txt != null && !string.IsNullOrEmpty(txt.text) && (go.transform.parent == null || !Has<InputField>(go.transform.parent.gameObject)))
            {
                yield return go.name + ": " + txt.text;
            }
            else if (Has<MonoBehaviour>(go) && go.name.StartsWith("panel"))
            {
                yield return go.name + " (" + Get<MonoBehaviour>(go).GetType().Name + ")";
            }
        }
    }

    public static string Run(string sLine)
    {
        string[] parts = sLine.Trim().Split(new[] { ' ' }, 3);
        string sArg = parts.Length > 1 ? sLine.Trim().Substring(parts[0].Length + 1) : string.Empty;
        switch (parts[0])
        {
            case "show":
                return string.Join("\n", Show());
            case "click":
                return Click(sArg) ? "ok" : "no such button: " + sArg;
            case "type":
                return parts.Length == 3 && Type(parts[1], parts[2]) ? "ok" : "no such input field: " + sArg;
            case "wait":
                // Frames with a little real time between them, so network replies on other threads arrive.
                for (float f = float.Parse(sArg, System.Globalization.CultureInfo.InvariantCulture); f > 0f; f -= StandIn.FrameTime)
                {
                    System.Threading.Thread.Sleep(10);
                    StandIn.Frame();
                }
                return "ok";
            case "calls":
                return string.Join("\n", GameServer.instance.calls.Select(c => c.Key + " " + Newtonsoft.Json.JsonConvert.SerializeObject(c.Value)));
            case "reply":
                StandIn.Dispatch(() => GameServer.instance.CallClientJson(parts[1], parts.Length == 3 ? parts[2] : "[]"));
                return "ok";
            case "kick":
                StandIn.Dispatch(() => GameServer.instance.Kick(ushort.Parse(sArg)));
                return "ok";
            default:
                return "commands: show, click NAME, type NAME TEXT, wait SECONDS, calls, reply METHOD JSON-ARRAY, kick CODE, quit";
        }
    }
}

public static class Program
{
    public static void Main()
    {
        Host.Setup(PreLogin.iPort);
        Host.Start();
        Console.WriteLine(string.Join("\n", Host.Show()));
        string sLine;
        while ((sLine = Console.ReadLine()) != null && sLine.Trim() != "quit")
        {
            if (sLine.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine(Host.Run(sLine));
            StandIn.Frame();
        }
    }
}
