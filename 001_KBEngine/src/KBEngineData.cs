namespace KBEngine
{
	public class ORDER_DATA
	{
		public string argv = string.Empty;
		public byte state;
		public uint timeGenOrder;
		public uint timeStartCharge;
		public uint timeStopCharge;
		public byte bTimeOut;
		public byte iTryChatMinu;
		public float price;
		public ulong dbIDClient;
		public ulong dbIDServer;
		public string avatarClient = string.Empty;
		public string nicknameClient = string.Empty;
		public string birthdayClient = string.Empty;

		public ushort NIMActClient;
		public ushort NIMActServer;

		public string avatarServer = string.Empty;
		public string nicknameServer = string.Empty;
		public string homePagePhotoServer = string.Empty;

		public byte type;
		public byte mode;
		public byte sexClient;
	}

	public class NAME_CARD
	{
		public ulong dbID;
		public string userID = string.Empty;
		public ushort NIMAct;
		public string avatar = string.Empty;
		public string nickname = string.Empty;
		public byte sex;
		public string birthday = string.Empty;
		public string area = string.Empty;
		public string sign = string.Empty;
		public float coin;
		public byte bHaveCharged;
		public string inviterID = string.Empty;
		public byte bSprite;
		public byte spriteLevel;
		public byte spriteState;
		public string character = string.Empty;
		public string homePagePhoto = string.Empty;
		public byte orderNoticeType;
		public string orderNoticeTel = string.Empty;
		public float feeText;
		public float feeVoice;
		public float feeRTVoice;
		public float feeRTVideo;
		public ORDER_DATA orderData = new ORDER_DATA();
		public uint totalServeTime;
		public uint totalServeCount;
		public uint totalOrderCount;
		public float averageScore;
		public float residueRegFee;
		public float cash;
		public uint timeLastTryChat;
		public byte firstChargeType;
		public byte usedTryChatCntToday;
		public uint timeLastSignIn;
	}

	public class CASH_OUT
	{
		public byte bApplyCashOut;
		public string realName = string.Empty;
		public string alipayAccount = string.Empty;
		public float applyCashCount;
		public uint applyCashTime;
	}

	public class STEP_ITEM
	{
		public string avatar = string.Empty;
		public ulong dbID;
		public string nickname = string.Empty;
		public byte sex;
		public string birthday = string.Empty;
		public byte spriteLevel;
		public string content = string.Empty;
		public uint time;
		public string voiceUrl = string.Empty;
	}

	public class STEP_ITEM_LIST : System.Collections.Generic.List<STEP_ITEM>
	{
	}

	public class ALBUM_ITEM
	{
		public string url = string.Empty;
		public uint uploadTime;
		public string content = string.Empty;
		public uint likeCnt;
	}

	public class ALBUM_ITEM_LIST : System.Collections.Generic.List<ALBUM_ITEM>
	{
	}

	public class SPRITE_COMMENT
	{
		public uint date;
		public string nickname = string.Empty;
		public string content = string.Empty;
	}

	public class SPRITE_COMMENT_LIST : System.Collections.Generic.List<SPRITE_COMMENT>
	{
	}

	public class MESSAGE_ITEM
	{
		public string avatar = string.Empty;
		public ulong dbID;
		public string nickname = string.Empty;
		public uint meetTime;
		public uint totalChatMinute;
		public byte spriteLevel;
	}

	public class MESSAGE_ITEM_LIST : System.Collections.Generic.List<MESSAGE_ITEM>
	{
	}

	public class CURRENCY_ITEM
	{
		public float money;
		public string title = string.Empty;
		public byte type;
		public byte state;
		public string orderNo = string.Empty;
	}

	public class CURRENCY_ITEM_LIST : System.Collections.Generic.List<CURRENCY_ITEM>
	{
	}

	public class SPRITE_ITEM
	{
		public ulong dbID;
		public string avatar = string.Empty;
		public string nickname = string.Empty;
		public string birthday = string.Empty;
		public byte sex;
		public string area = string.Empty;
		public byte spriteLevel;
		public string character = string.Empty;
		public byte spriteState;
		public float averageScore;
	}

	public class SPRITE_LIST : System.Collections.Generic.List<SPRITE_ITEM>
	{
	}

	/// <summary>
	/// Holds a current and a next entry, each with its own dbID, nickname and expire time.
	/// </summary>
	public class FLAME_ITEM
	{
		public ulong curDBID;
		public string curNickname = string.Empty;
		public uint curExpireTime;
		public ulong nextDBID;
		public string nextNickname = string.Empty;
		public uint nextExpireTime;
	}

	public class FLAME_ITEM_LIST : System.Collections.Generic.List<FLAME_ITEM>
	{
	}

	public class APPLY_FEE_LIST : System.Collections.Generic.List<float>
	{
	}

	public class ILLEGALORDERMGR_ITEM
	{
		public string orderKey = string.Empty;
		public uint orderTime;
		public byte orderState;
		public float clientCoin;
		public string serverNickname = string.Empty;
		public string serverTel = string.Empty;
	}

	public class ILLEGALORDERMGR_ITEM_LIST : System.Collections.Generic.List<ILLEGALORDERMGR_ITEM>
	{
	}

	public class WATCH_DOG
	{
		public uint iOrderUserCnt;
		public uint iOlUserCnt;
		public uint iWaitOrderUserCnt;
		public uint iLoginCntToday;
		public uint iSpriteCntAdd;
		public uint iSpriteCnt;
		public uint iUserCntAdd;
		public uint iUserCnt;
		public uint iOrderCntAdd;
		public uint iOrderCnt;
		public uint iGenOrderCntAdd;
		public uint iGenOrderCnt;
		public float fMoneyAdd;
		public float fMoney;

		public float fCashOutMoneyAdd;
		public float fCashOutMoney;

		public uint iFootStepCntAdd;
		public uint iFootStepCnt;

		public uint iAvatarPoolCnt;

		public uint iSignInToday;
		public float fSignInCoinToday;
		public uint iLastSignInTime;

		public uint iLastLoginTime;
		public uint iResetTime;
	}

	/// <summary>
	/// Adds dbID and tel to the cash-out fields found in CASH_OUT.
	/// </summary>
	public class ILLEGAL_ITEM
	{
		public ulong dbID;
		public string realName = string.Empty;
		public string alipayAccount = string.Empty;
		public float applyCashCount;
		public uint applyCashTime;
		public string tel = string.Empty;
	}

	public class ILLEGAL_ITEM_LIST : System.Collections.Generic.List<ILLEGAL_ITEM>
	{
	}
}
