/*
 * Client-side half of a KBEngine account entity that relays requests and replies between the UI
 * layer and the server. When the plugin initializes the entity, __init__ binds 61 named in-events
 * to same-named methods. Each of those methods forwards its arguments to baseEntityCall, the proxy
 * for the entity's server-side base part. Nothing returns a value: answers arrive later as calls
 * to the On... overrides, and each override re-fires its arguments unchanged as an out-event of
 * the same name. onDestroy removes the bindings, so UI requests reach this object only between
 * those two calls.
 */
namespace KBEngine {
    using UnityEngine;
    /// <summary>
    /// The base class supplies baseEntityCall, id and the On... callbacks overridden below; Account
    /// declares no fields of its own.
    /// </summary>
    public class Account : AccountBase {
        /// <summary>
        /// Nothing is set up here; event binding happens in __init__, so constructing an Account
        /// alone registers no handlers.
        /// </summary>
        public Account() {
        }
        /// <summary>
        /// Gives the entity id as text, so an id of 1025 yields "1025"; it is recomputed on every
        /// read and has nothing to do with the nickname on a name card.
        /// </summary>
        public string Name {
            get {
                return this.id.ToString();
            }
        }
        /// <summary>
        /// Binds each UI request name to a method on this object. The third argument is looked up
        /// by name at runtime, so renaming a method without changing its string leaves the event
        /// unbound, and the compiler will not flag it. All bindings are made before
        /// OnLoginSuccessfully is fired at the end, so listeners reacting to that event can fire
        /// these requests straight away.
        /// </summary>
        public override void __init__() {
            // Each entry uses the same name for the event, the handler method and the
            // baseEntityCall method, so a single search traces a request from UI to server.
            Event.registerIn("Hello", this, "Hello");
            Event.registerIn("GetPelveVexNotice", this, "GetPelveVexNotice");
            Event.registerIn("SetPelveVexNotice", this, "SetPelveVexNotice");
            Event.registerIn("CallWatchDog", this, "CallWatchDog");
            Event.registerIn("ResetWatchDog", this, "ResetWatchDog");
            Event.registerIn("ReqNameCard", this, "ReqNameCard");
            Event.registerIn("SetNameCard", this, "SetNameCard");
            Event.registerIn("UpdateAvatar", this, "UpdateAvatar");
            Event.registerIn("AddAvatarToPool", this, "AddAvatarToPool");
            Event.registerIn("GetRandomAvatarFromPool", this, "GetRandomAvatarFromPool");
            Event.registerIn("ApplyForSprite", this, "ApplyForSprite");
            Event.registerIn("ApplyForSpriteFree", this, "ApplyForSpriteFree");
            Event.registerIn("ReqSpriteList", this, "ReqSpriteList");
            Event.registerIn("ReqSpriteHomePage", this, "ReqSpriteHomePage");
            Event.registerIn("ReqAlipayOrder", this, "ReqAlipayOrder");
            Event.registerIn("ReqWechatPayOrder", this, "ReqWechatPayOrder");
            Event.registerIn("SetInviter", this, "SetInviter");
            Event.registerIn("ReqCurrencyList", this, "ReqCurrencyList");
            Event.registerIn("SwitchSpriteState", this, "SwitchSpriteState");
            Event.registerIn("SetServeFee", this, "SetServeFee");
            Event.registerIn("CashIn", this, "CashIn");
            Event.registerIn("ApplyLevelUp", this, "ApplyLevelUp");
            Event.registerIn("ReturnRegFee", this, "ReturnRegFee");
            Event.registerIn("ModifyHomePagePhoto", this, "ModifyHomePagePhoto");
            Event.registerIn("ModifyCharacter", this, "ModifyCharacter");
            Event.registerIn("ModifyNameCard", this, "ModifyNameCard");
            Event.registerIn("ChangeOrderNoticeType", this, "ChangeOrderNoticeType");
            Event.registerIn("SetOrderNoticeTel", this, "SetOrderNoticeTel");
            Event.registerIn("AddOneFootStep", this, "AddOneFootStep");
            Event.registerIn("GetFootSteps", this, "GetFootSteps");
            Event.registerIn("SearchSomeOneByUserID", this, "SearchSomeOneByUserID");
            Event.registerIn("SearchSomeOneByDBID", this, "SearchSomeOneByDBID");
            Event.registerIn("ReqFlameList", this, "ReqFlameList");
            Event.registerIn("BuyFlame", this, "BuyFlame");
            Event.registerIn("GenPelveVexOrder", this, "GenPelveVexOrder");
            Event.registerIn("SpriteAcceptOrder", this, "SpriteAcceptOrder");
            Event.registerIn("FinishOrder", this, "FinishOrder");
            Event.registerIn("CommentOrder", this, "CommentOrder");
            Event.registerIn("ReqMsgList", this, "ReqMsgList");
            Event.registerIn("Complain", this, "Complain");
            Event.registerIn("ReqCashOutData", this, "ReqCashOutData");
            Event.registerIn("CashOut", this, "CashOut");
            Event.registerIn("ModifyRealName", this, "ModifyRealName");
            Event.registerIn("ReqIllegalList", this, "ReqIllegalList");
            Event.registerIn("DelFromIllegalList", this, "DelFromIllegalList");
            Event.registerIn("ReqIllegalOrderList", this, "ReqIllegalOrderList");
            Event.registerIn("ShowOrHideSprite", this, "ShowOrHideSprite");
            Event.registerIn("BrushCommentForSprite", this, "BrushCommentForSprite");
            Event.registerIn("MonitorReadData", this, "MonitorReadData");
            Event.registerIn("MonitorWriteData", this, "MonitorWriteData");
            Event.registerIn("FirstCharge", this, "FirstCharge");
            Event.registerIn("ReqAlbum", this, "ReqAlbum");
            Event.registerIn("UploadOnePhoto", this, "UploadOnePhoto");
            Event.registerIn("DeleteOnePhoto", this, "DeleteOnePhoto");
            Event.registerIn("ILikeThisPhoto", this, "ILikeThisPhoto");
            Event.registerIn("ResetMyData", this, "ResetMyData");
            Event.registerIn("SignIn", this, "SignIn");
            Event.registerIn("BindTel", this, "BindTel");
            Event.registerIn("SendGift", this, "SendGift");
            Event.registerIn("GetApplyFee", this, "GetApplyFee");
            Event.registerIn("SetApplyFee", this, "SetApplyFee");
            // Tells the UI layer that login succeeded, passing two values in this order: the
            // plugin's entity_uuid and this Account. Listeners can keep the Account to call its
            // methods directly.
            Event.fireOut("OnLoginSuccessfully", new object[] {
                        KBEngineApp.app.entity_uuid,
                        this});
        }
        /// <summary>
        /// Removes every in-event binding that names this object; without this, a later fireIn of a
        /// request name could still invoke methods on a destroyed entity.
        /// </summary>
        public override void onDestroy() {
            Event.deregisterIn(this);
        }
        /// <summary>
        /// From here on, each request method is a one-line relay. Its arguments go to
        /// baseEntityCall unchanged, no reply is awaited and no local state changes, so results
        /// appear only through the On... overrides further down.
        /// </summary>
        public void Hello() {
            this.baseEntityCall.Hello();
        }
        public void GetPelveVexNotice() {
            this.baseEntityCall.GetPelveVexNotice();
        }
        /// <summary>
        /// The notice is sent as a plain string. OnSetPelveVexNotice carries no arguments, while
        /// OnGetPelveVexNotice delivers a notice string.
        /// </summary>
        public void SetPelveVexNotice(string sNotice) {
            this.baseEntityCall.SetPelveVexNotice(sNotice);
        }
        /// <summary>
        /// The related callback, OnCallWatchDog, delivers a WATCH_DOG object; OnResetWatchDog
        /// carries nothing.
        /// </summary>
        public void CallWatchDog() {
            this.baseEntityCall.CallWatchDog();
        }
        public void ResetWatchDog() {
            this.baseEntityCall.ResetWatchDog();
        }
        /// <summary>
        /// Both strings are sent as given; the callback of the same name carries a NAME_CARD plus a
        /// uint iServerTime.
        /// </summary>
        public void ReqNameCard(string sLoginAct, string sLoginPwd) {
            this.baseEntityCall.ReqNameCard(sLoginAct, sLoginPwd);
        }
        /// <summary>
        /// sex is a byte, so only 0–255 can be sent. OnSetNameCard delivers a full NAME_CARD and a
        /// server time rather than echoing these fields.
        /// </summary>
        public void SetNameCard(string nickname, byte sex, string birthday, string area, string sign) {
            this.baseEntityCall.SetNameCard(nickname, sex, birthday, area, sign);
        }
        public void UpdateAvatar(string avatar) {
            this.baseEntityCall.UpdateAvatar(avatar);
        }
        /// <summary>
        /// OnAddAvatarToPool reports a ushort count rather than the avatar string that was added.
        /// </summary>
        public void AddAvatarToPool(string avatar) {
            this.baseEntityCall.AddAvatarToPool(avatar);
        }
        public void GetRandomAvatarFromPool() {
            this.baseEntityCall.GetRandomAvatarFromPool();
        }
        /// <summary>
        /// ApplyForSprite and ApplyForSpriteFree take identical arguments and differ only in the
        /// server method they call. The only callback here with a matching name is
        /// OnApplyForSprite, which carries a NAME_CARD.
        /// </summary>
        public void ApplyForSprite(string sCharacter, string sRealName, string sAlipayAct, byte iLevel, byte iPayType) {
            this.baseEntityCall.ApplyForSprite(sCharacter, sRealName, sAlipayAct, iLevel, iPayType);
        }
        public void ApplyForSpriteFree(string sCharacter, string sRealName, string sAlipayAct, byte iLevel, byte iPayType) {
            this.baseEntityCall.ApplyForSpriteFree(sCharacter, sRealName, sAlipayAct, iLevel, iPayType);
        }
        /// <summary>
        /// iLastIdx is sent as is and comes back as the first value of OnReqSpriteList, so a
        /// listener can tell which page a returned SPRITE_LIST belongs to.
        /// </summary>
        public void ReqSpriteList(int iLastIdx) {
            this.baseEntityCall.ReqSpriteList(iLastIdx);
        }
        public void ReqSpriteHomePage(ulong dbID) {
            this.baseEntityCall.ReqSpriteHomePage(dbID);
        }
        /// <summary>
        /// Both payment-order requests take a uint coin amount, 0 to 4294967295 with no negatives.
        /// Their callbacks differ in shape: OnReqAlipayOrder delivers one string and
        /// OnReqWechatPayOrder six.
        /// </summary>
        public void ReqAlipayOrder(uint iCoin) {
            this.baseEntityCall.ReqAlipayOrder(iCoin);
        }
        public void ReqWechatPayOrder(uint iCoin) {
            this.baseEntityCall.ReqWechatPayOrder(iCoin);
        }
        /// <summary>
        /// The inviter ID is a string; OnSetInviter reports a byte named bSuccess.
        /// </summary>
        public void SetInviter(string sInviterID) {
            this.baseEntityCall.SetInviter(sInviterID);
        }
        public void ReqCurrencyList() {
            this.baseEntityCall.ReqCurrencyList();
        }
        /// <summary>
        /// bOpen is a byte. OnSwitchSpriteState delivers a byte of the same name, so the UI can
        /// show the value from the callback rather than the one it sent.
        /// </summary>
        public void SwitchSpriteState(byte bOpen) {
            this.baseEntityCall.SwitchSpriteState(bOpen);
        }
        /// <summary>
        /// The four fees travel in the order text, voice, RTVoice, RTVideo. OnSetServeFee returns
        /// four floats in that same order, so swapping parameters in either place silently mixes up
        /// the fees.
        /// </summary>
        public void SetServeFee(float fText, float fVoice, float fRTVoice, float fRTVideo) {
            this.baseEntityCall.SetServeFee(fText, fVoice, fRTVoice, fRTVideo);
        }
        /// <summary>
        /// CashIn, ApplyLevelUp and FirstCharge each take an iPayType byte chosen by the caller;
        /// this class never inspects it and only passes it on.
        /// </summary>
        public void CashIn(float fCash, byte iPayType) {
            this.baseEntityCall.CashIn(fCash, iPayType);
        }
        public void ApplyLevelUp(byte iTargetLevel, byte iPayType) {
            this.baseEntityCall.ApplyLevelUp(iTargetLevel, iPayType);
        }
        public void ReturnRegFee() {
            this.baseEntityCall.ReturnRegFee();
        }
        public void ModifyHomePagePhoto(string sUrl) {
            this.baseEntityCall.ModifyHomePagePhoto(sUrl);
        }
        public void ModifyCharacter(string sCharacter) {
            this.baseEntityCall.ModifyCharacter(sCharacter);
        }
        /// <summary>
        /// Unlike SetNameCard, ModifyNameCard sends the avatar together with the card fields.
        /// </summary>
        public void ModifyNameCard(string avatar, string nickname, byte sex, string birthday, string area, string sign) {
            this.baseEntityCall.ModifyNameCard(avatar, nickname, sex, birthday, area, sign);
        }
        public void ChangeOrderNoticeType(byte iType) {
            this.baseEntityCall.ChangeOrderNoticeType(iType);
        }
        public void SetOrderNoticeTel(string sTel) {
            this.baseEntityCall.SetOrderNoticeTel(sTel);
        }
        public void AddOneFootStep(string sContent, string sVoiceUrl) {
            this.baseEntityCall.AddOneFootStep(sContent, sVoiceUrl);
        }
        /// <summary>
        /// usBackCountIdx is a ushort, limited to 0–65535; the result arrives as a STEP_ITEM_LIST
        /// in OnGetFootSteps.
        /// </summary>
        public void GetFootSteps(ushort usBackCountIdx) {
            this.baseEntityCall.GetFootSteps(usBackCountIdx);
        }
        /// <summary>
        /// The only search callbacks here are OnSearchSomeOneSuccess and OnSearchSomeOneFailed.
        /// Neither says whether the lookup was by user ID string or by ulong database ID, so a
        /// caller that needs to know must track its last request itself.
        /// </summary>
        public void SearchSomeOneByUserID(string sUserID) {
            this.baseEntityCall.SearchSomeOneByUserID(sUserID);
        }
        public void SearchSomeOneByDBID(ulong ulDBID) {
            this.baseEntityCall.SearchSomeOneByDBID(ulDBID);
        }
        public void ReqFlameList() {
            this.baseEntityCall.ReqFlameList();
        }
        /// <summary>
        /// Position, sequence and time are each a byte, 0–255. OnBuyFlameSuccess reports a float
        /// cash value, and OnBuyFlameFailed reports a byte result code.
        /// </summary>
        public void BuyFlame(byte iPos, byte iSeq, byte iTime) {
            this.baseEntityCall.BuyFlame(iPos, iSeq, iTime);
        }
        /// <summary>
        /// argv is a single string, so any extra order arguments must already be packed into it by
        /// the caller; the outcome comes back as a byte in OnGenPelveVexOrder.
        /// </summary>
        public void GenPelveVexOrder(ulong dbID, byte iType, byte iMode, string argv) {
            this.baseEntityCall.GenPelveVexOrder(dbID, iType, iMode, argv);
        }
        /// <summary>
        /// SpriteAcceptOrder and FinishOrder send no order identifier, so nothing in the request
        /// itself picks which order is meant.
        /// </summary>
        public void SpriteAcceptOrder() {
            this.baseEntityCall.SpriteAcceptOrder();
        }
        public void FinishOrder() {
            this.baseEntityCall.FinishOrder();
        }
        /// <summary>
        /// iScore is a byte, so 0–255 at most. OnCommentOrder carries a score back, along with a
        /// float amount and a NAME_CARD.
        /// </summary>
        public void CommentOrder(byte iScore, string sContent) {
            this.baseEntityCall.CommentOrder(iScore, sContent);
        }
        public void ReqMsgList() {
            this.baseEntityCall.ReqMsgList();
        }
        public void Complain(ulong dbID) {
            this.baseEntityCall.Complain(dbID);
        }
        public void ReqCashOutData() {
            this.baseEntityCall.ReqCashOutData();
        }
        /// <summary>
        /// fMoney is forwarded as a float; OnCashOut and OnCashChange both deliver float amounts.
        /// </summary>
        public void CashOut(float fMoney) {
            this.baseEntityCall.CashOut(fMoney);
        }
        /// <summary>
        /// OnModifyRealName reports only a byte named bSuccess, not the stored name or account.
        /// </summary>
        public void ModifyRealName(string sRealName, string sAlipayAct) {
            this.baseEntityCall.ModifyRealName(sRealName, sAlipayAct);
        }
        public void ReqIllegalList() {
            this.baseEntityCall.ReqIllegalList();
        }
        /// <summary>
        /// OnDelFromIllegalList echoes a ulong dbID, so a listener can remove that entry from its
        /// own list.
        /// </summary>
        public void DelFromIllegalList(ulong dbID) {
            this.baseEntityCall.DelFromIllegalList(dbID);
        }
        public void ReqIllegalOrderList() {
            this.baseEntityCall.ReqIllegalOrderList();
        }
        public void ShowOrHideSprite(string sUserID) {
            this.baseEntityCall.ShowOrHideSprite(sUserID);
        }
        /// <summary>
        /// All four values are strings, the time included, so the caller alone decides the time
        /// format; OnBrushCommentForSprite reports a byte result code.
        /// </summary>
        public void BrushCommentForSprite(string sUserID, string sNickname, string sTime, string sContent) {
            this.baseEntityCall.BrushCommentForSprite(sUserID, sNickname, sTime, sContent);
        }
        /// <summary>
        /// MonitorReadData selects by a byte type and a string ID, while MonitorWriteData targets a
        /// ulong database ID. Their callbacks deliver three values and a byte result code
        /// respectively.
        /// </summary>
        public void MonitorReadData(byte iType, string sID) {
            this.baseEntityCall.MonitorReadData(iType, sID);
        }
        public void MonitorWriteData(ulong iDBID, byte iType, string sData) {
            this.baseEntityCall.MonitorWriteData(iDBID, iType, sData);
        }
        public void FirstCharge(float fMoney, byte iPayType) {
            this.baseEntityCall.FirstCharge(fMoney, iPayType);
        }
        public void ReqAlbum() {
            this.baseEntityCall.ReqAlbum();
        }
        public void UploadOnePhoto(string sUrl, string sContent) {
            this.baseEntityCall.UploadOnePhoto(sUrl, sContent);
        }
        /// <summary>
        /// idx is a byte, so at most 256 photo positions can be addressed; ILikeThisPhoto pairs
        /// such an index with the owner's database ID.
        /// </summary>
        public void DeleteOnePhoto(byte idx) {
            this.baseEntityCall.DeleteOnePhoto(idx);
        }
        public void ILikeThisPhoto(ulong dbID, byte idx) {
            this.baseEntityCall.ILikeThisPhoto(dbID, idx);
        }
        public void ResetMyData() {
            this.baseEntityCall.ResetMyData();
        }
        public void SignIn(byte bSignInType) {
            this.baseEntityCall.SignIn(bSignInType);
        }
        public void BindTel(string sTel, string sPwd) {
            this.baseEntityCall.BindTel(sTel, sPwd);
        }
        /// <summary>
        /// iCnt is a ushort, 0–65535. OnSendGift carries no arguments, while OnRecvGift delivers
        /// type, count, amount, nickname and avatar.
        /// </summary>
        public void SendGift(ulong dbID, byte iType, ushort iCnt) {
            this.baseEntityCall.SendGift(dbID, iType, iCnt);
        }
        public void GetApplyFee(byte iType) {
            this.baseEntityCall.GetApplyFee(iType);
        }
        /// <summary>
        /// Takes the same APPLY_FEE_LIST type that OnGetApplyFee delivers, so a list received there
        /// can be changed and passed back here.
        /// </summary>
        public void SetApplyFee(APPLY_FEE_LIST lFee) {
            this.baseEntityCall.SetApplyFee(lFee);
        }
        /// <summary>
        /// From here on, each callback is invoked by the plugin when the server calls this client
        /// method. It re-fires its arguments as an out-event of the same name, in parameter order.
        /// Parameterless callbacks send an empty array, so their listeners must take no arguments.
        /// </summary>
        public override void OnHello() {
            Event.fireOut("OnHello", new object[] {
                    });
        }
        public override void OnGetPelveVexNotice(string sNotice) {
            Event.fireOut("OnGetPelveVexNotice", new object[] {
                        sNotice});
        }
        public override void OnSetPelveVexNotice() {
            Event.fireOut("OnSetPelveVexNotice", new object[] {
                    });
        }
        public override void OnCallWatchDog(WATCH_DOG oWatchDog) {
            Event.fireOut("OnCallWatchDog", new object[] {
                        oWatchDog});
        }
        public override void OnResetWatchDog() {
            Event.fireOut("OnResetWatchDog", new object[] {
                    });
        }
        /// <summary>
        /// The array keeps nameCard first and iServerTime second, so a listener for this event must
        /// declare NAME_CARD and uint parameters in that order.
        /// </summary>
        public override void OnReqNameCard(NAME_CARD nameCard, uint iServerTime) {
            Event.fireOut("OnReqNameCard", new object[] {
                        nameCard,
                        iServerTime});
        }
        public override void OnSetNameCard(NAME_CARD nameCard, uint iServerTime) {
            Event.fireOut("OnSetNameCard", new object[] {
                        nameCard,
                        iServerTime});
        }
        public override void OnApplyForSprite(NAME_CARD nameCard) {
            Event.fireOut("OnApplyForSprite", new object[] {
                        nameCard});
        }
        public override void OnReqSpriteList(int iLastIdx, SPRITE_LIST spriteList) {
            Event.fireOut("OnReqSpriteList", new object[] {
                        iLastIdx,
                        spriteList});
        }
        /// <summary>
        /// Sends four values in this order: card, footsteps, album and comments.
        /// OnSearchSomeOneSuccess fires the same four types in the same order, so one listener
        /// signature fits both events.
        /// </summary>
        public override void OnReqSpriteHomePage(NAME_CARD nameCard, STEP_ITEM_LIST lFootstep, ALBUM_ITEM_LIST lAlbum, SPRITE_COMMENT_LIST lComment) {
            Event.fireOut("OnReqSpriteHomePage", new object[] {
                        nameCard,
                        lFootstep,
                        lAlbum,
                        lComment});
        }
        public override void OnReqAlipayOrder(string sOrder) {
            Event.fireOut("OnReqAlipayOrder", new object[] {
                        sOrder});
        }
        /// <summary>
        /// The six strings are forwarded untouched, in declaration order. The array is positional,
        /// so a listener must take them in exactly this order.
        /// </summary>
        public override void OnReqWechatPayOrder(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string sign) {
            Event.fireOut("OnReqWechatPayOrder", new object[] {
                        appId,
                        partnerId,
                        prepayId,
                        nonceStr,
                        timeStamp,
                        sign});
        }
        /// <summary>
        /// No request named CoinChange is registered in __init__, so UI code must listen for this
        /// event on its own rather than after a particular request.
        /// </summary>
        public override void OnCoinChange(float coin) {
            Event.fireOut("OnCoinChange", new object[] {
                        coin});
        }
        public override void OnUpdateAvatar(string avatar) {
            Event.fireOut("OnUpdateAvatar", new object[] {
                        avatar});
        }
        public override void OnAddAvatarToPool(ushort uCurAvatarCnt) {
            Event.fireOut("OnAddAvatarToPool", new object[] {
                        uCurAvatarCnt});
        }
        public override void OnGetRandomAvatarFromPool(string avatar) {
            Event.fireOut("OnGetRandomAvatarFromPool", new object[] {
                        avatar});
        }
        public override void OnSetInviter(byte bSuccess) {
            Event.fireOut("OnSetInviter", new object[] {
                        bSuccess});
        }
        public override void OnReqCurrencyList(CURRENCY_ITEM_LIST listCurrency) {
            Event.fireOut("OnReqCurrencyList", new object[] {
                        listCurrency});
        }
        public override void OnSwitchSpriteState(byte bOpen) {
            Event.fireOut("OnSwitchSpriteState", new object[] {
                        bOpen});
        }
        public override void OnSetServeFee(float fText, float fVoice, float fRTVoice, float fRTVideo) {
            Event.fireOut("OnSetServeFee", new object[] {
                        fText,
                        fVoice,
                        fRTVoice,
                        fRTVideo});
        }
        public override void OnCashChange(float fCash) {
            Event.fireOut("OnCashChange", new object[] {
                        fCash});
        }
        public override void OnApplyLevelUp(NAME_CARD nameCard) {
            Event.fireOut("OnApplyLevelUp", new object[] {
                        nameCard});
        }
        public override void OnModifyHomePagePhoto(string sUrl) {
            Event.fireOut("OnModifyHomePagePhoto", new object[] {
                        sUrl});
        }
        public override void OnModifyCharacter(string sCharacter) {
            Event.fireOut("OnModifyCharacter", new object[] {
                        sCharacter});
        }
        public override void OnChangeOrderNoticeType(byte iType) {
            Event.fireOut("OnChangeOrderNoticeType", new object[] {
                        iType});
        }
        public override void OnSetOrderNoticeTel(string sTel) {
            Event.fireOut("OnSetOrderNoticeTel", new object[] {
                        sTel});
        }
        /// <summary>
        /// Like OnCoinChange and OnCashChange, the callbacks OnRecvInviterAward, OnOrderTimeOut,
        /// OnForceBreakOrder, OnReceiveNewOrder, OnMoneyGivenMe and OnRecvGift have no same-named
        /// request registered above.
        /// </summary>
        public override void OnRecvInviterAward(float fCurrency, byte iType) {
            Event.fireOut("OnRecvInviterAward", new object[] {
                        fCurrency,
                        iType});
        }
        public override void OnGetFootSteps(STEP_ITEM_LIST lstFootStep) {
            Event.fireOut("OnGetFootSteps", new object[] {
                        lstFootStep});
        }
        public override void OnSearchSomeOneSuccess(NAME_CARD nameCard, STEP_ITEM_LIST lFootstep, ALBUM_ITEM_LIST lAlbum, SPRITE_COMMENT_LIST lComment) {
            Event.fireOut("OnSearchSomeOneSuccess", new object[] {
                        nameCard,
                        lFootstep,
                        lAlbum,
                        lComment});
        }
        /// <summary>
        /// The failure event carries an empty array, so its listeners learn only that the search
        /// failed.
        /// </summary>
        public override void OnSearchSomeOneFailed() {
            Event.fireOut("OnSearchSomeOneFailed", new object[] {
                    });
        }
        public override void OnReqFlameList(FLAME_ITEM_LIST listFlame) {
            Event.fireOut("OnReqFlameList", new object[] {
                        listFlame});
        }
        public override void OnBuyFlameSuccess(float fCash) {
            Event.fireOut("OnBuyFlameSuccess", new object[] {
                        fCash});
        }
        /// <summary>
        /// res is a byte result code forwarded unchanged; this class does not interpret it.
        /// </summary>
        public override void OnBuyFlameFailed(byte res) {
            Event.fireOut("OnBuyFlameFailed", new object[] {
                        res});
        }
        public override void OnGenPelveVexOrder(byte res) {
            Event.fireOut("OnGenPelveVexOrder", new object[] {
                        res});
        }
        public override void OnSpriteAcceptOrder(ORDER_DATA orderData) {
            Event.fireOut("OnSpriteAcceptOrder", new object[] {
                        orderData});
        }
        public override void OnOrderTimeOut(NAME_CARD nameCard) {
            Event.fireOut("OnOrderTimeOut", new object[] {
                        nameCard});
        }
        public override void OnForceBreakOrder(NAME_CARD nameCard) {
            Event.fireOut("OnForceBreakOrder", new object[] {
                        nameCard});
        }
        public override void OnReceiveNewOrder(ORDER_DATA orderData) {
            Event.fireOut("OnReceiveNewOrder", new object[] {
                        orderData});
        }
        public override void OnFinishOrder(ORDER_DATA orderData) {
            Event.fireOut("OnFinishOrder", new object[] {
                        orderData});
        }
        /// <summary>
        /// Values go in the order score, amount, card, so a listener needs byte, float and
        /// NAME_CARD parameters in that sequence.
        /// </summary>
        public override void OnCommentOrder(byte iScore, float fMoney, NAME_CARD nameCard) {
            Event.fireOut("OnCommentOrder", new object[] {
                        iScore,
                        fMoney,
                        nameCard});
        }
        public override void OnReqMsgList(MESSAGE_ITEM_LIST listMsg) {
            Event.fireOut("OnReqMsgList", new object[] {
                        listMsg});
        }
        public override void OnComplain(float fScore) {
            Event.fireOut("OnComplain", new object[] {
                        fScore});
        }
        public override void OnReqCashOutData(CASH_OUT dCashOut) {
            Event.fireOut("OnReqCashOutData", new object[] {
                        dCashOut});
        }
        public override void OnCashOut(float fMoney) {
            Event.fireOut("OnCashOut", new object[] {
                        fMoney});
        }
        public override void OnModifyRealName(byte bSuccess) {
            Event.fireOut("OnModifyRealName", new object[] {
                        bSuccess});
        }
        public override void OnReqIllegalList(ILLEGAL_ITEM_LIST lIllegal) {
            Event.fireOut("OnReqIllegalList", new object[] {
                        lIllegal});
        }
        public override void OnDelFromIllegalList(ulong dbID) {
            Event.fireOut("OnDelFromIllegalList", new object[] {
                        dbID});
        }
        public override void OnMoneyGivenMe() {
            Event.fireOut("OnMoneyGivenMe", new object[] {
                    });
        }
        public override void OnReqIllegalOrderList(ILLEGALORDERMGR_ITEM_LIST lOrder) {
            Event.fireOut("OnReqIllegalOrderList", new object[] {
                        lOrder});
        }
        public override void OnShowOrHideSprite(byte iResCode) {
            Event.fireOut("OnShowOrHideSprite", new object[] {
                        iResCode});
        }
        public override void OnBrushCommentForSprite(byte iResCode) {
            Event.fireOut("OnBrushCommentForSprite", new object[] {
                        iResCode});
        }
        /// <summary>
        /// Forwards a NAME_CARD followed by two strings, in the parameter order shown.
        /// </summary>
        public override void OnMonitorReadData(NAME_CARD oNameCard, string sLoginAct, string sLoginPwd) {
            Event.fireOut("OnMonitorReadData", new object[] {
                        oNameCard,
                        sLoginAct,
                        sLoginPwd});
        }
        public override void OnMonitorWriteData(byte iResCode) {
            Event.fireOut("OnMonitorWriteData", new object[] {
                        iResCode});
        }
        public override void OnFirstCharge(byte firstChargeType, float fCoin) {
            Event.fireOut("OnFirstCharge", new object[] {
                        firstChargeType,
                        fCoin});
        }
        public override void OnReqAlbum(ALBUM_ITEM_LIST lAlbum) {
            Event.fireOut("OnReqAlbum", new object[] {
                        lAlbum});
        }
        public override void OnUploadOnePhoto() {
            Event.fireOut("OnUploadOnePhoto", new object[] {
                    });
        }
        public override void OnDeleteOnePhoto() {
            Event.fireOut("OnDeleteOnePhoto", new object[] {
                    });
        }
        public override void OnILikeThisPhoto() {
            Event.fireOut("OnILikeThisPhoto", new object[] {
                    });
        }
        public override void OnResetMyData() {
            Event.fireOut("OnResetMyData", new object[] {
                    });
        }
        /// <summary>
        /// iType and fCoin are forwarded in order; this class keeps no record of sign-ins.
        /// </summary>
        public override void OnSignIn(byte iType, float fCoin) {
            Event.fireOut("OnSignIn", new object[] {
                        iType,
                        fCoin});
        }
        public override void OnBindTel(byte iRes) {
            Event.fireOut("OnBindTel", new object[] {
                        iRes});
        }
        /// <summary>
        /// Sends five values in the order type, count, amount, nickname, avatar. The count is a
        /// ushort, the same type as iCnt in SendGift.
        /// </summary>
        public override void OnRecvGift(byte iType, ushort iCnt, float fMoney, string sNickname, string sAvatar) {
            Event.fireOut("OnRecvGift", new object[] {
                        iType,
                        iCnt,
                        fMoney,
                        sNickname,
                        sAvatar});
        }
        public override void OnSendGift() {
            Event.fireOut("OnSendGift", new object[] {
                    });
        }
        /// <summary>
        /// Delivers the APPLY_FEE_LIST type that SetApplyFee also takes, so the same structure
        /// flows both ways.
        /// </summary>
        public override void OnGetApplyFee(APPLY_FEE_LIST lFee) {
            Event.fireOut("OnGetApplyFee", new object[] {
                        lFee});
        }
        /// <summary>
        /// Like every other override here, this adds no logic, so any handling belongs in the
        /// listeners of these out-events.
        /// </summary>
        public override void OnSetApplyFee() {
            Event.fireOut("OnSetApplyFee", new object[] {
                    });
        }
    }
}
