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
        { "Img_Province", new[] { "AreaPickerRoll" } },
        { "Img_City", new[] { "AreaPickerRoll" } },
        { "Img_Year", new[] { "BirthdayPickerRoll" } },
        { "Img_Month", new[] { "BirthdayPickerRoll" } },
        { "Img_Day", new[] { "BirthdayPickerRoll" } },
        { "Img_Heart", new[] { "UnityEngine.UI.Image" } },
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
        { "panelSettingS", "panelSetting" },
        { "goYear", "Img_Year" },
        { "goMonth", "Img_Month" },
        { "goDay", "Img_Day" },
        { "goProvince", "Img_Province" },
        { "goCity", "Img_City" },
        { "scrollViewLing", "ScrollView" },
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

    // Scene and prefab content under a script (StandIn.ChildrenFor): the answer toggles of the apply test's
    // seven questions (toggle1A..toggle7D, the letter in the name), the picker wheels' nine rows named 0 to 8,
    // the like button's heart, the first-visit guide's art (the second line shown later), the character
    // prefab's tag buttons (shown after the cover fades).
    static readonly Dictionary<string, string[]> Children = new Dictionary<string, string[]>
    {
        { "GenAvatar", new[] { "IOSAlbumCamera" } },
        { "UIChooseChatMode", ChatModes },
        { "UIChatVoice", ChatIcons },
        { "UITest", Enumerable.Range(1, 7).SelectMany(q => "ABCD".Select(c => "tgQuestion" + q + "/toggle" + q + c)).ToArray() },
        { "BirthdayPicker", Rows("Img_Year", "Img_Month", "Img_Day") },
        { "AreaPicker", Rows("Img_Province", "Img_City") },
        { "UIAlbum", new[] { "btnLike/Img_Heart" } },
        { "UIWuC", new[] { "transGuide/RawImg_Line1", "transGuide/RawImg_Line2", "transGuide/RawImg_Bg2" } },
        { "SelCharacterCtl", new[] { "温柔", "可爱", "高冷" }.Select(s => "emptyCharacterBtns/btn" + s + "=" + s).ToArray() },
    };

    static string[] Rows(params string[] wheels)
    {
        return wheels.SelectMany(w => Enumerable.Range(0, 9).Select(i => w + "/" + i)).ToArray();
    }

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
        if (owner != null && owner.Name == "UITest" && sName.StartsWith("t"))
        {
            return new[] { sName.StartsWith("tgQuestion") ? typeof(ToggleGroup) : typeof(Toggle) };
        }
        if (owner != null && owner.Name == "SelCharacterCtl" && sName.StartsWith("btn"))
        {
            return new[] { typeof(Button), Find("CharacterBtnCtl") };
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
        StandIn.ChildrenFor = t => Children.TryGetValue(t.Name, out string[] children) ? children : null;
        StandIn.InScene.Add("prefabSexAndAge");
        StandIn.InScene.Add("prefabSexAndGirl");
        StandIn.Hidden.Add("RawImg_Line2");
        StandIn.Hidden.Add("emptyCharacterBtns");
        StandIn.Heights["prefabLingItem"] = 237f;
        foreach (KeyValuePair<string, string> alias in Aliases)
        {
            StandIn.Aliases[alias.Key] = alias.Value;
        }
        foreach (KeyValuePair<string, string> holder in Parents)
        {
            StandIn.Parents[holder.Key] = holder.Value;
        }
        GameServer.instance = server = new GameServer();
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

    // The game server, also while the app can't reach it.
    static GameServer server;

    // The live objects of that name, or at that path ("PARENT/NAME": below an object named PARENT).
    static IEnumerable<GameObject> Named(string sPath)
    {
        string[] steps = sPath.Split('/');
        IEnumerable<Transform> found = StandIn.Objects().Where(go => go.name == steps[0]).Select(go => go.transform);
        foreach (string sStep in steps.Skip(1))
        {
            found = found.SelectMany(t => t.Cast<Transform>().Where(c => c.name == sStep)).ToArray();
        }
        return found.Select(t => t.gameObject);
    }

    // The first live object of that name or path (active ones only unless bAny).
    public static GameObject Active(string sName, bool bAny = false)
    {
        return Named(sName).FirstOrDefault(go => bAny || go.activeInHierarchy);
    }

    public static bool Click(string sName)
    {
        return StandIn.Click(Named(sName).FirstOrDefault(go => go.activeInHierarchy && (Has<Button>(go) || Has<Toggle>(go))) ?? Active(sName));
    }

    // Types into an input field, or picks entry N of a drop-down.
    public static bool Type(string sName, string sText)
    {
        Dropdown dropdown = Named(sName).Where(go => go.activeInHierarchy).Select(go => Get<Dropdown>(go)).FirstOrDefault(d => d != null);
        int iValue;
        if (dropdown != null && int.TryParse(sText, out iValue))
        {
            StandIn.Dispatch(() => dropdown.value = iValue);
            return true;
        }
        return StandIn.Enter(Named(sName).FirstOrDefault(go => go.activeInHierarchy && Has<InputField>(go)), sText);
    }

    // A finger pressed on the object, dragged up (pixels > 0) or down 60 pixels a frame (10 ms each, as the
    // app times a flick by the clock), held still a frame, lifted.
    public static bool Drag(string sName, int iPixels)
    {
        GameObject go = Active(sName);
        if (go == null)
        {
            return false;
        }
        Input.mousePosition = new Vector3(0f, 0f, 0f);
        StandIn.Fire(go, UnityEngine.EventSystems.EventTriggerType.PointerDown);
        StandIn.Fire(go, UnityEngine.EventSystems.EventTriggerType.BeginDrag);
        for (int iY = 0; iY != iPixels; StandIn.Frame())
        {
            System.Threading.Thread.Sleep(10);
            iY += Math.Sign(iPixels) * Math.Min(60, Math.Abs(iPixels - iY));
            Input.mousePosition = new Vector3(0f, iY, 0f);
            StandIn.Fire(go, UnityEngine.EventSystems.EventTriggerType.Drag);
        }
        StandIn.Frame();
        StandIn.Fire(go, UnityEngine.EventSystems.EventTriggerType.PointerUp);
        StandIn.Fire(go, UnityEngine.EventSystems.EventTriggerType.EndDrag);
        return true;
    }

    // An IM message from the current order's other party reaches the app.
    static void Deliver(NIM.NIMIMMessage message)
    {
        ORDER_DATA order = GlobalData.nameCard.orderData;
        message.SenderID = GlobalTools.GetNIMLoginAct(GlobalData.nameCard.dbID == order.dbIDClient ? order.NIMActServer : order.NIMActClient);
        StandIn.Dispatch(() => NIM.TalkAPI.Deliver(message));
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
            case "drag":
                return parts.Length == 3 && Drag(parts[1], int.Parse(parts[2])) ? "ok" : "no such object: " + sArg;
            case "type":
                return Type(parts[1], parts.Length == 3 ? parts[2] : string.Empty) ? "ok" : "no such input field: " + sArg;
            case "back":
                StandIn.Press(KeyCode.Escape);
                return "ok";
            case "pause":
                StandIn.Pause(float.Parse(sArg, System.Globalization.CultureInfo.InvariantCulture));
                return "ok";
            case "network":
                Application.internetReachability = sArg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                return "ok";
            case "photo":
                if (!System.IO.File.Exists(sArg))
                {
                    return "no such file: " + sArg;
                }
                NativeGallery.NextPickedFile = NativeCamera.NextPhotoFile = System.IO.Path.GetFullPath(sArg);
                return "ok";
            case "text":
                Deliver(new NIM.NIMTextMessage { TextContent = sArg });
                return "ok";
            case "voice":
                if (!System.IO.File.Exists(sArg))
                {
                    return "no such file: " + sArg;
                }
                long lSize = new System.IO.FileInfo(sArg).Length;
                Deliver(new NIM.NIMAudioMessage { AudioAttachment = new NIM.NIMAudioAttachment { RemoteUrl = "file://" + System.IO.Path.GetFullPath(sArg), Size = lSize, Duration = (int)(lSize / NIMAudio.AudioAPI.BYTES_PER_MS) } });
                return "ok";
            case "version":
                StandIn.Dispatch(() => server.ScriptVersionMismatch());
                return "ok";
            case "server":
                GameServer.instance = sArg == "off" ? null : server;
                return "ok";
            case "wait":
                // Frames with a little real time between them, so network replies on other threads arrive.
                for (float f = float.Parse(sArg, System.Globalization.CultureInfo.InvariantCulture); f > 0f; f -= StandIn.FrameTime)
                {
                    System.Threading.Thread.Sleep(10);
                    StandIn.Frame();
                }
                return "ok";
            case "calls":
                return string.Join("\n", server.calls.Select(c => c.Key + " " + Newtonsoft.Json.JsonConvert.SerializeObject(c.Value)));
            case "reply":
                StandIn.Dispatch(() => server.CallClientJson(parts[1], parts.Length == 3 ? parts[2] : "[]"));
                return "ok";
            case "kick":
                StandIn.Dispatch(() => server.Kick(ushort.Parse(sArg)));
                return "ok";
            default:
                return "commands: show, click NAME, type NAME [TEXT], drag NAME PIXELS, wait SECONDS, back, pause SECONDS, network off|on, photo FILE, text TEXT, voice FILE, calls, reply METHOD JSON-ARRAY, kick CODE, version, server off|on, quit";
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
            try
            {
                Console.WriteLine(Host.Run(sLine));
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is OverflowException)
            {
                Console.WriteLine("bad arguments: " + sLine);
            }
            StandIn.Frame();
        }
    }
}
