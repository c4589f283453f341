/*
 * Holds process-wide static state that any script can read or overwrite: service identifiers, the
 * last server time, flags marking one-time setup, and the current user's name card and sprite
 * homepage data. CSprite is a plain record of public fields with zero or empty defaults.
 */
using System;
using KBEngine;
using UnityEngine;

public class GlobalData
{
	public static string NIMAPPKEY = "YOUR_NIM_APP_KEY";                                     ///网易云信appKey
	public static string AGORAAPPID = "YOUR_AGORA_APP_ID";                                   ///集成声网SDK、声网录制sdk的AppID
	public static string sAppWebsite = "https://www.app-download.example";                   ///App下载地址
	public static string COMMNIMTOKEN = "123456789";
	public static UInt32 iServerTime = 0;                                                    ///服务器时间
	/// <summary>
	/// Starts at 0 alongside iServerTime, and nothing in this class updates either, so both stay 0
	/// until assigned from outside.
	/// </summary>
	public static float fTimeFromStartToGetSrvTime = 0;
	public static bool bHasCreatedClientApp = false;
	public static bool bHasCreatedAppMgr = false;
	public static bool bLoadStartSceneByModifyPwd = false;
	public static string avatarFilePath = string.Empty;                                       ///当前自己上传的头像存储位置
	/// <summary>
	/// Both objects are created at class initialisation, so reads find a default instance rather
	/// than null unless a caller replaces it.
	/// </summary>
	public static NAME_CARD nameCard = new NAME_CARD();                                       ///名片 
	public static CSprite spriteData = new CSprite();                                         ///精灵主页数据
}

public class CSprite
{
	public UInt64 dbID = 0;
	public string userID = string.Empty;
	public string avatar = string.Empty;
	public string nickname = string.Empty;
	public Byte spriteLevel = 0;
	public float feeText = 0;
	public float feeVoice = 0;
	public float feeRTVoice = 0;
	public float feeRTVideo = 0;
}
