/*
 * Defines string names of account events as constants in two classes: AccountEvents_Out under the
 * server-push heading and AccountEvents_In under the client-report heading. Every value equals its
 * member name, and most outbound names are "On" followed by an inbound name, pairing a request
 * with its reply. Some outbound names have no request counterpart and some requests have no reply
 * name. Being const, the values are copied into calling code at compile time, so changing one
 * needs a rebuild of every assembly that uses it.
 */
using UnityEngine;

namespace KBEngine
{
    namespace U3DEvents
    {
        //////////////////////////////////////////////////// 服务器下发 //////////////////////////////////////////////

        public class AccountEvents_Out
        {
            /// <summary>
            /// No inbound entry named LoginSuccessfully exists, so this name stands alone rather
            /// than answering a listed request.
            /// </summary>
            public const string OnLoginSuccessfully = "OnLoginSuccessfully";
            public const string OnHello = "OnHello";
            /// <summary>
            /// This and OnSetPelveVexNotice pair with GetPelveVexNotice and SetPelveVexNotice in
            /// AccountEvents_In; keep both sides spelled alike.
            /// </summary>
            public const string OnGetPelveVexNotice = "OnGetPelveVexNotice";
            public const string OnSetPelveVexNotice = "OnSetPelveVexNotice";
            /// <summary>
            /// The watchdog pair mirrors CallWatchDog and ResetWatchDog below.
            /// </summary>
            public const string OnCallWatchDog = "OnCallWatchDog";
            public const string OnResetWatchDog = "OnResetWatchDog";
            /// <summary>
            /// Only OnSetNameCard exists for setting, while the inbound side has both SetNameCard
            /// and ModifyNameCard.
            /// </summary>
            public const string OnReqNameCard = "OnReqNameCard";
            public const string OnSetNameCard = "OnSetNameCard";
            public const string OnUpdateAvatar = "OnUpdateAvatar";
            public const string OnAddAvatarToPool = "OnAddAvatarToPool";
            public const string OnGetRandomAvatarFromPool = "OnGetRandomAvatarFromPool";
            public const string OnApplyForSprite = "OnApplyForSprite";
            public const string OnReqSpriteList = "OnReqSpriteList";
            /// <summary>
            /// Sprite list and homepage replies pair with ReqSpriteList and ReqSpriteHomePage.
            /// </summary>
            public const string OnReqSpriteHomePage = "OnReqSpriteHomePage";
            public const string OnReqAlipayOrder = "OnReqAlipayOrder";
            public const string OnReqWechatPayOrder = "OnReqWechatPayOrder";
            /// <summary>
            /// OnCoinChange and OnCashChange have no same-named request; CashIn on the inbound side
            /// has no OnCashIn reply name.
            /// </summary>
            public const string OnCoinChange = "OnCoinChange";
            public const string OnSetInviter = "OnSetInviter";
            public const string OnReqCurrencyList = "OnReqCurrencyList";
            /// <summary>
            /// SwitchSpriteState, SetServeFee and ApplyLevelUp each have a matching On name here.
            /// </summary>
            public const string OnSwitchSpriteState = "OnSwitchSpriteState";
            public const string OnSetServeFee = "OnSetServeFee";
            public const string OnCashChange = "OnCashChange";
            public const string OnApplyLevelUp = "OnApplyLevelUp";
            public const string OnModifyHomePagePhoto = "OnModifyHomePagePhoto";
            public const string OnModifyCharacter = "OnModifyCharacter";
            public const string OnChangeOrderNoticeType = "OnChangeOrderNoticeType";
            public const string OnSetOrderNoticeTel = "OnSetOrderNoticeTel";
            /// <summary>
            /// No inbound name matches this award event.
            /// </summary>
            public const string OnRecvInviterAward = "OnRecvInviterAward";
            public const string OnGetFootSteps = "OnGetFootSteps";
            /// <summary>
            /// These two outcome names carry no key type, while inbound searching is split into
            /// SearchSomeOneByUserID and SearchSomeOneByDBID.
            /// </summary>
            public const string OnSearchSomeOneSuccess = "OnSearchSomeOneSuccess";
            public const string OnSearchSomeOneFailed = "OnSearchSomeOneFailed";
            public const string OnReqFlameList = "OnReqFlameList";
            /// <summary>
            /// The single BuyFlame request has two outcome names instead of one On name.
            /// </summary>
            public const string OnBuyFlameSuccess = "OnBuyFlameSuccess";   /// 结算成功
            public const string OnBuyFlameFailed = "OnBuyFlameFailed";     /// 余额不足
            public const string OnGenPelveVexOrder = "OnGenPelveVexOrder";
            public const string OnSpriteAcceptOrder = "OnSpriteAcceptOrder";
            /// <summary>
            /// Timeout, forced break and new-order names have no inbound counterpart, unlike
            /// OnGenPelveVexOrder, OnSpriteAcceptOrder, OnFinishOrder and OnCommentOrder.
            /// </summary>
            public const string OnOrderTimeOut = "OnOrderTimeOut";
            public const string OnForceBreakOrder = "OnForceBreakOrder";
            public const string OnReceiveNewOrder = "OnReceiveNewOrder";
            public const string OnFinishOrder = "OnFinishOrder";
            public const string OnCommentOrder = "OnCommentOrder";
            public const string OnReqMsgList = "OnReqMsgList";
            public const string OnComplain = "OnComplain";
            public const string OnReqCashOutData = "OnReqCashOutData";
            public const string OnCashOut = "OnCashOut";
            /// <summary>
            /// OnMoneyGivenMe has no inbound counterpart.
            /// </summary>
            public const string OnMoneyGivenMe = "OnMoneyGivenMe";
            public const string OnModifyRealName = "OnModifyRealName";
            public const string OnReqIllegalList = "OnReqIllegalList";
            public const string OnDelFromIllegalList = "OnDelFromIllegalList";
            public const string OnReqIllegalOrderList = "OnReqIllegalOrderList";
            public const string OnShowOrHideSprite = "OnShowOrHideSprite";
            public const string OnBrushCommentForSprite = "OnBrushCommentForSprite";
            /// <summary>
            /// The monitor read and write names pair with MonitorReadData and MonitorWriteData.
            /// </summary>
            public const string OnMonitorReadData = "OnMonitorReadData";
            public const string OnMonitorWriteData = "OnMonitorWriteData";
            public const string OnFirstCharge = "OnFirstCharge";
            public const string OnReqAlbum = "OnReqAlbum";
            public const string OnUploadOnePhoto = "OnUploadOnePhoto";
            public const string OnDeleteOnePhoto = "OnDeleteOnePhoto";
            public const string OnILikeThisPhoto = "OnILikeThisPhoto";

            /// <summary>
            /// Of these seven names, all but OnRecvGift have a matching request among the last six
            /// inbound names.
            /// </summary>
            public const string OnResetMyData = "OnResetMyData";
            public const string OnSignIn = "OnSignIn";
            public const string OnBindTel = "OnBindTel";
            public const string OnRecvGift = "OnRecvGift";
            public const string OnSendGift = "OnSendGift";
            public const string OnGetApplyFee = "OnGetApplyFee";
            public const string OnSetApplyFee = "OnSetApplyFee";
        }

        //////////////////////////////////////////////////// 客户端上报 //////////////////////////////////////////////

        public class AccountEvents_In
        {
            /// <summary>
            /// Inbound names carry no "On" prefix; Hello pairs with OnHello above.
            /// </summary>
            public const string Hello = "Hello";
            public const string GetPelveVexNotice = "GetPelveVexNotice";
            public const string SetPelveVexNotice = "SetPelveVexNotice";
            public const string CallWatchDog = "CallWatchDog";
            public const string ResetWatchDog = "ResetWatchDog";
            public const string ReqNameCard = "ReqNameCard";
            public const string SetNameCard = "SetNameCard";
            public const string UpdateAvatar = "UpdateAvatar";
            public const string AddAvatarToPool = "AddAvatarToPool";
            public const string GetRandomAvatarFromPool = "GetRandomAvatarFromPool";
            public const string ApplyForSprite = "ApplyForSprite";
            /// <summary>
            /// ApplyForSpriteFree is the only ApplyForSprite variant without its own On name.
            /// </summary>
            public const string ApplyForSpriteFree = "ApplyForSpriteFree";
            public const string ReqSpriteList = "ReqSpriteList";
            public const string ReqSpriteHomePage = "ReqSpriteHomePage";
            public const string ReqAlipayOrder = "ReqAlipayOrder";
            public const string ReqWechatPayOrder = "ReqWechatPayOrder";
            public const string SetInviter = "SetInviter";
            public const string ReqCurrencyList = "ReqCurrencyList";
            public const string SwitchSpriteState = "SwitchSpriteState";
            public const string SetServeFee = "SetServeFee";
            /// <summary>
            /// CashIn and ReturnRegFee have no reply name in AccountEvents_Out.
            /// </summary>
            public const string CashIn = "CashIn";
            public const string ApplyLevelUp = "ApplyLevelUp";
            public const string ReturnRegFee = "ReturnRegFee";
            public const string ModifyHomePagePhoto = "ModifyHomePagePhoto";
            public const string ModifyCharacter = "ModifyCharacter";
            /// <summary>
            /// ModifyNameCard sits beside SetNameCard and ReqNameCard but has no OnModifyNameCard
            /// reply name.
            /// </summary>
            public const string ModifyNameCard = "ModifyNameCard";
            public const string ChangeOrderNoticeType = "ChangeOrderNoticeType";
            public const string SetOrderNoticeTel = "SetOrderNoticeTel";
            /// <summary>
            /// AddOneFootStep has no reply name; GetFootSteps pairs with OnGetFootSteps.
            /// </summary>
            public const string AddOneFootStep = "AddOneFootStep";
            public const string GetFootSteps = "GetFootSteps";
            public const string SearchSomeOneByUserID = "SearchSomeOneByUserID";
            public const string SearchSomeOneByDBID = "SearchSomeOneByDBID";
            public const string ReqFlameList = "ReqFlameList";
            /// <summary>
            /// Results for BuyFlame are the separate OnBuyFlameSuccess and OnBuyFlameFailed names.
            /// </summary>
            public const string BuyFlame = "BuyFlame";
            public const string GenPelveVexOrder = "GenPelveVexOrder";
            public const string SpriteAcceptOrder = "SpriteAcceptOrder";
            /// <summary>
            /// FinishOrder and CommentOrder pair with OnFinishOrder and OnCommentOrder.
            /// </summary>
            public const string FinishOrder = "FinishOrder";
            public const string CommentOrder = "CommentOrder";
            public const string ReqMsgList = "ReqMsgList";
            public const string Complain = "Complain";
            public const string ReqCashOutData = "ReqCashOutData";
            public const string CashOut = "CashOut";
            public const string ModifyRealName = "ModifyRealName";
            /// <summary>
            /// The three illegal-list requests pair with their On names.
            /// </summary>
            public const string ReqIllegalList = "ReqIllegalList";
            public const string DelFromIllegalList = "DelFromIllegalList";
            public const string ReqIllegalOrderList = "ReqIllegalOrderList";
            public const string ShowOrHideSprite = "ShowOrHideSprite";
            public const string BrushCommentForSprite = "BrushCommentForSprite";
            public const string MonitorReadData = "MonitorReadData";
            public const string MonitorWriteData = "MonitorWriteData";
            /// <summary>
            /// Every inbound name from FirstCharge to the end has a matching On name in
            /// AccountEvents_Out.
            /// </summary>
            public const string FirstCharge = "FirstCharge";
            public const string ReqAlbum = "ReqAlbum";
            public const string UploadOnePhoto = "UploadOnePhoto";
            public const string DeleteOnePhoto = "DeleteOnePhoto";
            public const string ILikeThisPhoto = "ILikeThisPhoto";
            public const string ResetMyData = "ResetMyData";
            public const string SignIn = "SignIn";
            public const string BindTel = "BindTel";
            public const string SendGift = "SendGift";
            public const string GetApplyFee = "GetApplyFee";
            public const string SetApplyFee = "SetApplyFee";
        }
    }
}
