/*
 * Static helpers for the client: name-based lookup of scene objects and components, phone and
 * password input checks, event-trigger wiring, age and timestamp conversion, a server clock, and
 * avatar image loading and caching. The server clock depends on InitServerTime storing a server
 * timestamp and a realtime mark in GlobalData before GetServerTime or IsLocalTimeDeviateTooMuch
 * read them. The avatar coroutines write PNG bytes to the path from GetMyAvatarFilePath.
 * IsNewestAvatar keeps the last seen URL per ID in GlobalPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.IO;
using System.Collections.Generic;
using System;

public class GlobalTools
{
    /// <summary>
    /// Returns null when the object is missing, which the lookup already logs. It logs a second
    /// error when the object exists but has no T component.
    /// </summary>
    public static T GetComponentInChildrenByName<T>(string gameObjectName, Transform parent = null) where T : Component
    {
        GameObject gameObj = GetGameObjectInChildren(gameObjectName, parent);
        if (gameObj == null)
        {
            return null;
        }
        T t = gameObj.GetComponent<T>();
        if (t == null)
        {
            Debug.LogErrorFormat("没有找到名为{0}的组件{1}", gameObjectName, typeof(T).ToString());
        }
        return t;
    }

    public static GameObject GetGameObjectInChildren(string gameObjectName, Transform parent)
    {
        // With no parent this falls back to GameObject.Find, which only finds active objects. With
        // a parent it walks the whole subtree, inactive children included.
        GameObject gameObj = parent == null ? GameObject.Find(gameObjectName) : _GetGameObjectInChildren(gameObjectName, parent);
        if (gameObj == null)
        {
            Debug.LogErrorFormat("没有找到名为{0}的游戏物体", gameObjectName);
        }
        return gameObj;
    }

    /// <summary>
    /// Depth-first search: each child's name is tested before its own subtree, so the first match
    /// in that order wins. The parent itself is never compared.
    /// </summary>
    private static GameObject _GetGameObjectInChildren(string gameObjectName, Transform parent)
    {
        foreach (Transform subTrans in parent)
        {
            if (subTrans.name == gameObjectName)
            {
                return subTrans.gameObject;
            }
            GameObject gameobj = _GetGameObjectInChildren(gameObjectName, subTrans);
            if (gameobj != null)
            {
                return gameobj;
            }
        }
        return null;
    }

    public static bool IsAllowableTel(string sTel)
    {
        // Only the length is checked, so any 11-character string passes, whether or not it is
        // digits.
        return sTel.Length == 11;
    }

    public static bool IsAllowablePassword(string str)
    {
        // An empty string has no characters to reject, so it passes.
        foreach (char c in str)
        {
            if (!IsNumberOrLetter(c) && !IsAllowableChar(c))
            {
                return false;
            }
        }
        return true;
    }

    public static bool IsNumberOrLetter(char c)
    {
        // Only ASCII letters and digits count here, so letters from other scripts fail.
        if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
        {
            return true;
        }
        return false;
    }

    public static bool IsAllowableChar(char c)
    {
        // Space is not in this set, so a password containing a space is rejected.
        string strOtherChars = "`~!@#$%^&*()-_=+[{]}\\|;:'\",<.>/?";
        int index = strOtherChars.IndexOf(c);
        if (index == -1)
        {
            return false;
        }
        return true;
    }

    public static void AddTriggersListener(GameObject obj, EventTriggerType eventID, UnityAction<BaseEventData> action)
    {
        // Reuses an existing EventTrigger or adds one. Each call appends a new entry, so
        // registering the same action twice makes it fire twice per event.
        EventTrigger trigger = obj.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = obj.AddComponent<EventTrigger>();
        }
        if (trigger.triggers.Count == 0)
        {
            trigger.triggers = new List<EventTrigger.Entry>();
        }
        UnityAction<BaseEventData> callback = new UnityAction<BaseEventData>(action);
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventID;
        entry.callback.AddListener(callback);
        trigger.triggers.Add(entry);
    }

    public static int GetAgeByBirthDate(string birthday)
    {
        // Expects year, month and day separated by dots. Fewer than three parts throws
        // IndexOutOfRangeException, and non-numeric parts throw FormatException.
        string[] temp = birthday.Split('.');
        int year = Convert.ToInt32(temp[0]);
        int month = Convert.ToInt32(temp[1]);
        int day = Convert.ToInt32(temp[2]);
        DateTime date1 = new DateTime(year, month, day);

        DateTime date2 = DateTime.Now;
        int age = date2.Year - date1.Year;
        // Before this year's birthday the raw year difference is one too many: for a birthday of
        // month 5 day 20 checked on month 5 day 19, the difference is lowered by one.
        if (date2.Month < date1.Month || (date2.Month == date1.Month && date2.Day < date1.Day))
        {
            age--;
        }
        // A birth date in the future gives a negative difference, which is clamped to 0.
        return (age < 0) ? 0 : age;
    }

    //获取unix后10个数字时间戳
    public static long GetUnixTimestamp10()
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Convert.ToInt64 rounds the fractional seconds to the nearest whole number instead of
        // truncating, so the result can be up to half a second ahead.
        return Convert.ToInt64(ts.TotalSeconds);
    }
    //获取unix后13个数字时间戳
    public static long GetUnixTimestamp13()
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalMilliseconds);
    }

    //初始化服务器时间
    public static void InitServerTime(uint iTime)
    {
        // Must run before GetServerTime. The realtime mark recorded here is the base that later
        // elapsed time is measured from.
        GlobalData.iServerTime = iTime;
        GlobalData.fTimeFromStartToGetSrvTime = Time.realtimeSinceStartup;
    }

    //得到服务器时间
    public static uint GetServerTime()
    {
        float fTimeFromStartToNow = Time.realtimeSinceStartup - GlobalData.fTimeFromStartToGetSrvTime;
        // Elapsed realtime is truncated to whole seconds. For example, server time 1000 with 2.9 s
        // elapsed gives 1002.
        return GlobalData.iServerTime + (uint)fTimeFromStartToNow;
    }

    //判断本机时间与服务器时间的偏差是否过大，禁止通过修改本地时间进行破解
    public static bool IsLocalTimeDeviateTooMuch()
    {
        // Both values are in seconds, and the uint is widened to long so the result can be
        // negative. A positive offset means the local clock is ahead of the server clock.
        long offset = GetUnixTimestamp10() - GetServerTime();
        if (offset < -2678400 || offset > 63072000)//允许本机时间慢31天以内、快两年以内
        {
            return true;
        }
        return false;
    }

    public static string ConvertStringToDateTime(string timeStamp)
    {
        // The epoch is shifted into the current local time zone, so the result reads as local
        // wall-clock time.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by ten million, turning them into
        // 100-nanosecond ticks. For example, "60" becomes 600000000 ticks, one minute after the
        // epoch.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime dt = dtStart.Add(toNow);
        return dt.Year.ToString() + "-" + dt.Month.ToString("D2") + "-" + dt.Day.ToString("D2") + " " + dt.Hour.ToString("D2") + ":" + dt.Minute.ToString("D2");
    }

    /// <summary>
    /// 将时间戳转化为月日 mm月dd日
    /// </summary>
    /// <param name="timestamp">时间戳</param>
    /// <returns>month月day日</returns>
    public static string ConvertTimestampToYueAndRi(uint timestamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long lTime = long.Parse(timestamp.ToString() + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime dt = dtStart.Add(toNow);
        // Month and day are not zero-padded here, unlike in ConvertStringToDateTime.
        return dt.Month.ToString() + "月" + dt.Day.ToString() + "日";
    }

    /// <summary>
    /// 获取头像缓存文件路径
    /// </summary>
    public static string GetMyAvatarFilePath()
    {
        // The user's own avatar is keyed by the name card's userID. Other users' avatars below are
        // keyed by database ID and use a different file-name pattern.
        return Application.persistentDataPath + "/" + GlobalData.nameCard.userID + "Avatar.png";
    }
    public static string GetCachedAvatarFilePathByDBID(ulong dbID)
    {
        return Application.persistentDataPath + "/Avatar" + dbID.ToString() + ".png";
    }

    public static bool IsNewestAvatar(ulong dbID, string sAvatarUrl)
    {
        string sDBID = dbID.ToString();
        // A mismatch records the new URL right away, before any download. A later call with the
        // same URL then reports it as newest even if that download never succeeded.
        if (GlobalPrefs.GetAvatarUrl(sDBID) == sAvatarUrl)
        {
            return true;
        }
        else
        {
            GlobalPrefs.SetAvatarUrl(sDBID, sAvatarUrl);
            return false;
        }
    }

    /// <summary>
    /// 通过远程服务器地址下载图片
    /// </summary>
    public static IEnumerator LoadImgByUrl(string sUrl, RawImage rawImg, bool bSaveAsAvatar = false)
    {
        WWW www = new WWW(sUrl);
        yield return www;
        // On a failed request the displayed image is left unchanged and no file is written.
        if (www.error != null)
        {
            yield break;
        }
        rawImg.texture = www.texture;
        if (bSaveAsAvatar)
        {
            var bytes = ((Texture2D)rawImg.texture).EncodeToPNG();
            File.WriteAllBytes(GetMyAvatarFilePath(), bytes);
        }
    }

    /// <summary>
    /// 通过图片URl加载图片
    /// </summary>
    public static IEnumerator LoadImgByUrl(string sUrl, Image img)
    {
        WWW www = new WWW(sUrl);
        yield return www;
        Texture2D texture = www.texture;
        // The sprite covers the whole texture, and a pivot of 0.5, 0.5 centres it.
        img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// 通过本地路径加载图片
    /// </summary>
    public static IEnumerator LoadImgByFilePath(string sFilePath, RawImage rawImg, bool bSaveAsAvatar = false)
    {
        WWW www = new WWW("file://" + sFilePath);
        yield return www;
        if (www.error != null)
        {
            yield break;
        }
        rawImg.texture = www.texture;
        if (bSaveAsAvatar)
        {
            var bytes = ((Texture2D)rawImg.texture).EncodeToPNG();
            File.WriteAllBytes(GetMyAvatarFilePath(), bytes);
        }
    }

    /// <summary>
    /// Stores the downloaded image, re-encoded as PNG, at the user's own avatar path without
    /// displaying it. A failed request leaves the old file in place.
    /// </summary>
    public static IEnumerator SaveAvatarByUrl(string sUrl)
    {
        WWW www = new WWW(sUrl);
        yield return www;
        if (www.error != null)
        {
            yield break;
        }
        var bytes = www.texture.EncodeToPNG();
        File.WriteAllBytes(GetMyAvatarFilePath(), bytes);
    }

    public static IEnumerator SaveAvatarByFilePath(string sFilePath)
    {
        WWW www = new WWW("file://" + sFilePath);
        yield return www;
        if (www.error != null)
        {
            yield break;
        }
        var bytes = www.texture.EncodeToPNG();
        File.WriteAllBytes(GetMyAvatarFilePath(), bytes);
    }

    /// <summary>
    /// 用于判断ID的各位数字是否互不重复
    /// </summary>
    public static bool IsLegalID(int n)
    {
        // Reads seven decimal digits from the low end and returns false at the first matching
        // pair. Numbers below 1000000 are padded with leading zeros, so 12345 fails because two
        // padded zeros match, while 1234567 passes. From 10000000 up, nBit6 is at least 10 and can
        // never equal a digit.
        int nBit0 = n % 10;
        int nBit1 = (n % 100) / 10;
        if (nBit1 == nBit0)
        {
            return false;
        }
        int nBit2 = (n % 1000) / 100;
        if (nBit2 == nBit1 || nBit2 == nBit0)
        {
            return false;
        }
        int nBit3 = (n % 10000) / 1000;
        if (nBit3 == nBit2 || nBit3 == nBit1 || nBit3 == nBit0)
        {
            return false;
        }
        int nBit4 = (n % 100000) / 10000;
        if (nBit4 == nBit3 || nBit4 == nBit2 || nBit4 == nBit1 || nBit4 == nBit0)
        {
            return false;
        }
        int nBit5 = (n % 1000000) / 100000;
        if (nBit5 == nBit4 || nBit5 == nBit3 || nBit5 == nBit2 || nBit5 == nBit1 || nBit5 == nBit0)
        {
            return false;
        }
        int nBit6 = n / 1000000;
        if (nBit6 == nBit5 || nBit6 == nBit4 || nBit6 == nBit3 || nBit6 == nBit2 || nBit6 == nBit1 || nBit6 == nBit0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 用于判断当前客户端是否为系统客户端
    /// </summary>
    public static bool IsBoss()
    {
        // Only this exact userID string counts as the system client.
        return GlobalData.nameCard.userID == "1023457";
    }

    /// <summary>
    /// 得到用于NIM登录的ACT
    /// </summary>
    public static string GetNIMLoginAct(ushort iNimAct)
    {
        // Pads the value to ten digits and prefixes 4, so 123 becomes "40000000123".
        return "4" + string.Format("{0:d10}", iNimAct);
    }

    /// <summary>
    /// 判断用户是否绑定了手机号
    /// </summary>
    public static bool IsBindTel()
    {
        // A stored value beginning with '4', like those GetNIMLoginAct builds, or an empty one
        // counts as no bound phone number.
        string sAct = GlobalPrefs.GetAutoLoginTelOrPwd(true);
        if (sAct != string.Empty && sAct[0] != '4')
        {
            return true;
        }
        return false;
    }
}
