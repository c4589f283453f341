/*
 * Persists small client settings through Unity PlayerPrefs, always as strings: the auto-login flag
 * and saved credentials, free-registration credentials, per-user one-shot tips, a notice date and
 * avatar URLs. Booleans are written as the text "true" or "false" and read back by comparing with
 * a default, so an unset key yields a fixed answer. Per-user and per-id keys are built by joining
 * the given id to a fixed name.
 */
using UnityEngine;

public class GlobalPrefs
{
	private const string S_NULL = "";
	private const string S_TRUE = "true";
	private const string S_FALSE = "false";
	private const string S_TIME = "1970-01-01";
	public static void SetAutoLogin(bool bEnable)
	{
		string sVal = bEnable ? S_TRUE : S_FALSE;
		PlayerPrefs.SetString("sCanAutoLogin", sVal);
	}

	public static bool IsAutoLogin()
	{
		// Defaults to false, so auto-login stays off until SetAutoLogin(true) has run; any stored
		// text other than exactly "true" also reads as false.
		string sVal = PlayerPrefs.GetString("sCanAutoLogin", S_FALSE);
		return sVal == S_TRUE;
	}

	/// <summary>
	/// Calling with no arguments overwrites both values with empty strings, which the getters
	/// cannot tell apart from never having saved.
	/// </summary>
	public static void SetAutoLoginTelAndPwd(string sTel = "", string sPwd = "")
	{
		PlayerPrefs.SetString("sTel", sTel);
		PlayerPrefs.SetString("sPwd", sPwd);
	}

	public static string GetAutoLoginTelOrPwd(bool bGetTel)
	{
		if (bGetTel)
		{
			return PlayerPrefs.GetString("sTel", string.Empty);
		}
		return PlayerPrefs.GetString("sPwd", string.Empty);
	}

	public static void SetFreeRegLoginTelAndPwd(string sTel = "", string sPwd = "")
	{
		PlayerPrefs.SetString("sFreeRegLoginTel", sTel);
		PlayerPrefs.SetString("sFreeRegLoginPwd", sPwd);
	}

	public static string GetFreeRegLoginTelOrPwd(bool bGetTel)
	{
		if (bGetTel)
		{
			return PlayerPrefs.GetString("sFreeRegLoginTel", string.Empty);
		}
		return PlayerPrefs.GetString("sFreeRegLoginPwd", string.Empty);
	}

	/// <summary>
	/// 屏蔽显示类型为iType的提示，目前只有对应GlobalConst.eDeleayTipsType的提示
	/// </summary>
	public static void DisableShowOnceTips(byte iType, string sUserID = "")
	{
		// An iType outside these three cases writes nothing; with the default empty sUserID the
		// keys become "RepOrder" and "CloseCamera", shared by every user.
		switch (iType)
		{
			case (byte)GlobalConst.eDeleayTipsType.WuC: PlayerPrefs.SetString("GuideWuC", S_FALSE); break;
			case (byte)GlobalConst.eDeleayTipsType.RepeatOrder: PlayerPrefs.SetString(sUserID + "RepOrder", S_FALSE); break;
			case (byte)GlobalConst.eDeleayTipsType.CloseCamera: PlayerPrefs.SetString(sUserID + "CloseCamera", S_FALSE); break;
		}
	}

	public static bool IsShowOnceTips(byte iType, string sUserID = "")
	{
		string sVal = string.Empty;
		// Unset keys default to "true", so a tip shows until disabled, while an unknown iType
		// leaves sVal empty and returns false.
		switch (iType)
		{
			case (byte)GlobalConst.eDeleayTipsType.WuC: sVal = PlayerPrefs.GetString("GuideWuC", S_TRUE); break;
			case (byte)GlobalConst.eDeleayTipsType.RepeatOrder: sVal = PlayerPrefs.GetString(sUserID + "RepOrder", S_TRUE); break;
			case (byte)GlobalConst.eDeleayTipsType.CloseCamera: sVal = PlayerPrefs.GetString(sUserID + "CloseCamera", S_TRUE); break;
		}
		return sVal == S_TRUE;
	}

	/// <summary>
	/// 刷新通知更新时间
	/// </summary>
	public static void RefreshNoticeTime(string sUserID)
	{
		// Keeps the first 10 characters of the converted server time, the same length as the
		// S_TIME default returned when nothing is stored.
		string str = GlobalTools.ConvertStringToDateTime(GlobalTools.GetServerTime().ToString()).Substring(0, 10);
		PlayerPrefs.SetString(sUserID + "Notice", str);
	}

	public static string GetNoticeTime(string sUserID)
	{
		return PlayerPrefs.GetString(sUserID + "Notice", S_TIME);
	}

	/// <summary>
	/// 更新头像获取到的url, 只有头像更新过的才会更新url
	/// </summary>
	public static void SetAvatarUrl(string sDBID, string sUrl)
	{
		PlayerPrefs.SetString("sAvatar" + sDBID, sUrl);
	}

	public static string GetAvatarUrl(string sDBID)
	{
		return PlayerPrefs.GetString("sAvatar" + sDBID, string.Empty);
	}
}
