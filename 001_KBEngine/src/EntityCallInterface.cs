/*
 * Builds outgoing remote method calls for two entity kinds, split into classes by the side of the
 * entity each call is addressed to: base or cell. Only the base-side account class has methods.
 * Each method follows the same sequence: ask the inherited newCall for a bundle under the remote
 * method's name, stop silently if none comes back, write each argument in declaration order with a
 * width-specific writer, then call sendCall. The receiver decodes arguments by position, so each
 * method's write order and types must stay in step with the remote method's definition.
 */
namespace KBEngine
{
  using UnityEngine; 
  using System; 
    /// <summary>
    /// Base-side call surface for the account entity; each public method maps one-to-one to a
    /// remote method whose name is the literal string passed to newCall.
    /// </summary>
    public class EntityBaseEntityCall_AccountBase : EntityCall
    {
		/// <summary>
		/// Setting type to the base variant here is the only thing that distinguishes this class
		/// from the cell-side class below apart from its methods; the inherited helpers can read it
		/// when addressing the call.
		/// </summary>
		public EntityBaseEntityCall_AccountBase() 
		{
			type = EntityCall.ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}

		/// <summary>
		/// When newCall returns null, the method returns before writing or sending anything, and
		/// the caller gets no indication that the call was dropped; every method in this class
		/// handles that case the same way.
		/// </summary>
		public void AddAvatarToPool(string arg1)
		{
			KBEngine.Bundle _bundle = newCall("AddAvatarToPool");
			if(_bundle == null)
				return;

			// Arguments go into the inherited bundle member, not the local _bundle; the local
			// variable serves only for the null check.
			bundle.writeUnicode(arg1);
		    // sendCall must come after all writes, since a write placed after it would not be part
		    // of this call.
		    sendCall(null);
		}

		/// <summary>
		/// Two strings in a fixed order; swapping arg1 and arg2 at a call site still sends
		/// successfully but the receiver reads them in the wrong roles.
		/// </summary>
		public void AddOneFootStep(string arg1, string arg2)
		{
			KBEngine.Bundle _bundle = newCall("AddOneFootStep");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUnicode(arg2);
		    sendCall(null);
		}

		/// <summary>
		/// Layout is three unicode strings followed by two single bytes, so arg4 and arg5 can only
		/// carry 0 to 255.
		/// </summary>
		public void ApplyForSprite(string arg1, string arg2, string arg3, byte arg4, byte arg5)
		{
			KBEngine.Bundle _bundle = newCall("ApplyForSprite");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUnicode(arg2);
			bundle.writeUnicode(arg3);
			bundle.writeUint8(arg4);
			bundle.writeUint8(arg5);
		    sendCall(null);
		}

		/// <summary>
		/// Same argument layout as ApplyForSprite but a separate remote name, so a change to one
		/// method's layout does not carry over to the other.
		/// </summary>
		public void ApplyForSpriteFree(string arg1, string arg2, string arg3, byte arg4, byte arg5)
		{
			KBEngine.Bundle _bundle = newCall("ApplyForSpriteFree");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUnicode(arg2);
			bundle.writeUnicode(arg3);
			bundle.writeUint8(arg4);
			bundle.writeUint8(arg5);
		    sendCall(null);
		}

		/// <summary>
		/// Two single-byte values; the receiver tells them apart only by position.
		/// </summary>
		public void ApplyLevelUp(byte arg1, byte arg2)
		{
			KBEngine.Bundle _bundle = newCall("ApplyLevelUp");
			if(_bundle == null)
				return;

			bundle.writeUint8(arg1);
			bundle.writeUint8(arg2);
		    sendCall(null);
		}

		public void BindTel(string arg1, string arg2)
		{
			KBEngine.Bundle _bundle = newCall("BindTel");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUnicode(arg2);
		    sendCall(null);
		}

		public void BrushCommentForSprite(string arg1, string arg2, string arg3, string arg4)
		{
			KBEngine.Bundle _bundle = newCall("BrushCommentForSprite");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUnicode(arg2);
			bundle.writeUnicode(arg3);
			bundle.writeUnicode(arg4);
		    sendCall(null);
		}

		/// <summary>
		/// Three single bytes, written in parameter order.
		/// </summary>
		public void BuyFlame(byte arg1, byte arg2, byte arg3)
		{
			KBEngine.Bundle _bundle = newCall("BuyFlame");
			if(_bundle == null)
				return;

			bundle.writeUint8(arg1);
			bundle.writeUint8(arg2);
			bundle.writeUint8(arg3);
		    sendCall(null);
		}

		/// <summary>
		/// A call with no parameters sends only the method name; nothing is written between newCall
		/// and sendCall.
		/// </summary>
		public void CallWatchDog()
		{
			KBEngine.Bundle _bundle = newCall("CallWatchDog");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		/// <summary>
		/// The amount is written as a single-precision float, so a value such as 0.1 goes over the
		/// wire as its nearest float approximation, not an exact decimal.
		/// </summary>
		public void CashIn(float arg1, byte arg2)
		{
			KBEngine.Bundle _bundle = newCall("CashIn");
			if(_bundle == null)
				return;

			bundle.writeFloat(arg1);
			bundle.writeUint8(arg2);
		    sendCall(null);
		}

		/// <summary>
		/// A single float; the same precision limit as CashIn applies.
		/// </summary>
		public void CashOut(float arg1)
		{
			KBEngine.Bundle _bundle = newCall("CashOut");
			if(_bundle == null)
				return;

			bundle.writeFloat(arg1);
		    sendCall(null);
		}

		public void ChangeOrderNoticeType(byte arg1)
		{
			KBEngine.Bundle _bundle = newCall("ChangeOrderNoticeType");
			if(_bundle == null)
				return;

			bundle.writeUint8(arg1);
		    sendCall(null);
		}

		public void CommentOrder(byte arg1, string arg2)
		{
			KBEngine.Bundle _bundle = newCall("CommentOrder");
			if(_bundle == null)
				return;

			bundle.writeUint8(arg1);
			bundle.writeUnicode(arg2);
		    sendCall(null);
		}

		/// <summary>
		/// The 64-bit value is written with writeUint64, so it must fit an unsigned 64-bit range on
		/// both sides.
		/// </summary>
		public void Complain(UInt64 arg1)
		{
			KBEngine.Bundle _bundle = newCall("Complain");
			if(_bundle == null)
				return;

			bundle.writeUint64(arg1);
		    sendCall(null);
		}

		public void DelFromIllegalList(UInt64 arg1)
		{
			KBEngine.Bundle _bundle = newCall("DelFromIllegalList");
			if(_bundle == null)
				return;

			bundle.writeUint64(arg1);
		    sendCall(null);
		}

		public void DeleteOnePhoto(byte arg1)
		{
			KBEngine.Bundle _bundle = newCall("DeleteOnePhoto");
			if(_bundle == null)
				return;

			bundle.writeUint8(arg1);
		    sendCall(null);
		}

		public void FinishOrder()
		{
			KBEngine.Bundle _bundle = newCall("FinishOrder");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		/// <summary>
		/// Same float-then-byte layout as CashIn, under a different remote name.
		/// </summary>
		public void FirstCharge(float arg1, byte arg2)
		{
			KBEngine.Bundle _bundle = newCall("FirstCharge");
			if(_bundle == null)
				return;

			bundle.writeFloat(arg1);
			bundle.writeUint8(arg2);
		    sendCall(null);
		}

		/// <summary>
		/// Mixed layout: one 64-bit value, two bytes, then a string; this order is what the remote
		/// side must read back.
		/// </summary>
		public void GenPelveVexOrder(UInt64 arg1, byte arg2, byte arg3, string arg4)
		{
			KBEngine.Bundle _bundle = newCall("GenPelveVexOrder");
			if(_bundle == null)
				return;

			bundle.writeUint64(arg1);
			bundle.writeUint8(arg2);
			bundle.writeUint8(arg3);
			bundle.writeUnicode(arg4);
		    sendCall(null);
		}

		public void GetApplyFee(byte arg1)
		{
			KBEngine.Bundle _bundle = newCall("GetApplyFee");
			if(_bundle == null)
				return;

			bundle.writeUint8(arg1);
		    sendCall(null);
		}

		/// <summary>
		/// The count is limited to 0 to 65535 by its UInt16 type before it reaches the writer.
		/// </summary>
		public void GetFootSteps(UInt16 arg1)
		{
			KBEngine.Bundle _bundle = newCall("GetFootSteps");
			if(_bundle == null)
				return;

			bundle.writeUint16(arg1);
		    sendCall(null);
		}

		public void GetRandomAvatarFromPool()
		{
			KBEngine.Bundle _bundle = newCall("GetRandomAvatarFromPool");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void GetPelveVexNotice()
		{
			KBEngine.Bundle _bundle = newCall("GetPelveVexNotice");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void Hello()
		{
			KBEngine.Bundle _bundle = newCall("Hello");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		/// <summary>
		/// A 64-bit value followed by one byte.
		/// </summary>
		public void ILikeThisPhoto(UInt64 arg1, byte arg2)
		{
			KBEngine.Bundle _bundle = newCall("ILikeThisPhoto");
			if(_bundle == null)
				return;

			bundle.writeUint64(arg1);
			bundle.writeUint8(arg2);
		    sendCall(null);
		}

		public void ModifyCharacter(string arg1)
		{
			KBEngine.Bundle _bundle = newCall("ModifyCharacter");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
		    sendCall(null);
		}

		public void ModifyHomePagePhoto(string arg1)
		{
			KBEngine.Bundle _bundle = newCall("ModifyHomePagePhoto");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
		    sendCall(null);
		}

		/// <summary>
		/// Six arguments with the byte in third position; SetNameCard below has five with the byte
		/// second, so the two layouts are not interchangeable.
		/// </summary>
		public void ModifyNameCard(string arg1, string arg2, byte arg3, string arg4, string arg5, string arg6)
		{
			KBEngine.Bundle _bundle = newCall("ModifyNameCard");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUnicode(arg2);
			bundle.writeUint8(arg3);
			bundle.writeUnicode(arg4);
			bundle.writeUnicode(arg5);
			bundle.writeUnicode(arg6);
		    sendCall(null);
		}

		public void ModifyRealName(string arg1, string arg2)
		{
			KBEngine.Bundle _bundle = newCall("ModifyRealName");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUnicode(arg2);
		    sendCall(null);
		}

		public void MonitorReadData(byte arg1, string arg2)
		{
			KBEngine.Bundle _bundle = newCall("MonitorReadData");
			if(_bundle == null)
				return;

			bundle.writeUint8(arg1);
			bundle.writeUnicode(arg2);
		    sendCall(null);
		}

		/// <summary>
		/// 64-bit value, byte, then string, in that order.
		/// </summary>
		public void MonitorWriteData(UInt64 arg1, byte arg2, string arg3)
		{
			KBEngine.Bundle _bundle = newCall("MonitorWriteData");
			if(_bundle == null)
				return;

			bundle.writeUint64(arg1);
			bundle.writeUint8(arg2);
			bundle.writeUnicode(arg3);
		    sendCall(null);
		}

		public void ReqAlbum()
		{
			KBEngine.Bundle _bundle = newCall("ReqAlbum");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		/// <summary>
		/// Written as an unsigned 32-bit value; ReqWechatPayOrder uses the same layout under
		/// another name.
		/// </summary>
		public void ReqAlipayOrder(UInt32 arg1)
		{
			KBEngine.Bundle _bundle = newCall("ReqAlipayOrder");
			if(_bundle == null)
				return;

			bundle.writeUint32(arg1);
		    sendCall(null);
		}

		public void ReqCashOutData()
		{
			KBEngine.Bundle _bundle = newCall("ReqCashOutData");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void ReqCurrencyList()
		{
			KBEngine.Bundle _bundle = newCall("ReqCurrencyList");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void ReqFlameList()
		{
			KBEngine.Bundle _bundle = newCall("ReqFlameList");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void ReqIllegalList()
		{
			KBEngine.Bundle _bundle = newCall("ReqIllegalList");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void ReqIllegalOrderList()
		{
			KBEngine.Bundle _bundle = newCall("ReqIllegalOrderList");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void ReqMsgList()
		{
			KBEngine.Bundle _bundle = newCall("ReqMsgList");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void ReqNameCard(string arg1, string arg2)
		{
			KBEngine.Bundle _bundle = newCall("ReqNameCard");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUnicode(arg2);
		    sendCall(null);
		}

		public void ReqSpriteHomePage(UInt64 arg1)
		{
			KBEngine.Bundle _bundle = newCall("ReqSpriteHomePage");
			if(_bundle == null)
				return;

			bundle.writeUint64(arg1);
		    sendCall(null);
		}

		/// <summary>
		/// This is the only call here that uses writeInt32, so negative arguments are carried as
		/// they are instead of being rejected.
		/// </summary>
		public void ReqSpriteList(Int32 arg1)
		{
			KBEngine.Bundle _bundle = newCall("ReqSpriteList");
			if(_bundle == null)
				return;

			bundle.writeInt32(arg1);
		    sendCall(null);
		}

		public void ReqWechatPayOrder(UInt32 arg1)
		{
			KBEngine.Bundle _bundle = newCall("ReqWechatPayOrder");
			if(_bundle == null)
				return;

			bundle.writeUint32(arg1);
		    sendCall(null);
		}

		public void ResetMyData()
		{
			KBEngine.Bundle _bundle = newCall("ResetMyData");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void ResetWatchDog()
		{
			KBEngine.Bundle _bundle = newCall("ResetWatchDog");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void ReturnRegFee()
		{
			KBEngine.Bundle _bundle = newCall("ReturnRegFee");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void SearchSomeOneByDBID(UInt64 arg1)
		{
			KBEngine.Bundle _bundle = newCall("SearchSomeOneByDBID");
			if(_bundle == null)
				return;

			bundle.writeUint64(arg1);
		    sendCall(null);
		}

		public void SearchSomeOneByUserID(string arg1)
		{
			KBEngine.Bundle _bundle = newCall("SearchSomeOneByUserID");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
		    sendCall(null);
		}

		/// <summary>
		/// Three numeric widths in one call: 64-bit, 8-bit, then 16-bit; a mismatch in any width
		/// shifts every later field the receiver reads.
		/// </summary>
		public void SendGift(UInt64 arg1, byte arg2, UInt16 arg3)
		{
			KBEngine.Bundle _bundle = newCall("SendGift");
			if(_bundle == null)
				return;

			bundle.writeUint64(arg1);
			bundle.writeUint8(arg2);
			bundle.writeUint16(arg3);
		    sendCall(null);
		}

		/// <summary>
		/// The argument is serialized by the datatype object registered under id 39 in
		/// EntityDef.id2datatypes, cast to DATATYPE_APPLY_FEE_LIST; if that entry holds an object
		/// of another type, the explicit cast throws, and the wire format is whatever addToStreamEx
		/// writes.
		/// </summary>
		public void SetApplyFee(APPLY_FEE_LIST arg1)
		{
			KBEngine.Bundle _bundle = newCall("SetApplyFee");
			if(_bundle == null)
				return;

		    ((DATATYPE_APPLY_FEE_LIST)EntityDef.id2datatypes[(UInt16)39]).addToStreamEx(bundle, arg1);
		    sendCall(null);
		}

		public void SetInviter(string arg1)
		{
			KBEngine.Bundle _bundle = newCall("SetInviter");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
		    sendCall(null);
		}

		/// <summary>
		/// Five arguments with the byte second, unlike ModifyNameCard.
		/// </summary>
		public void SetNameCard(string arg1, byte arg2, string arg3, string arg4, string arg5)
		{
			KBEngine.Bundle _bundle = newCall("SetNameCard");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUint8(arg2);
			bundle.writeUnicode(arg3);
			bundle.writeUnicode(arg4);
			bundle.writeUnicode(arg5);
		    sendCall(null);
		}

		public void SetOrderNoticeTel(string arg1)
		{
			KBEngine.Bundle _bundle = newCall("SetOrderNoticeTel");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
		    sendCall(null);
		}

		/// <summary>
		/// Four floats with no separators; the receiver tells them apart only by position.
		/// </summary>
		public void SetServeFee(float arg1, float arg2, float arg3, float arg4)
		{
			KBEngine.Bundle _bundle = newCall("SetServeFee");
			if(_bundle == null)
				return;

			bundle.writeFloat(arg1);
			bundle.writeFloat(arg2);
			bundle.writeFloat(arg3);
			bundle.writeFloat(arg4);
		    sendCall(null);
		}

		public void SetPelveVexNotice(string arg1)
		{
			KBEngine.Bundle _bundle = newCall("SetPelveVexNotice");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
		    sendCall(null);
		}

		public void ShowOrHideSprite(string arg1)
		{
			KBEngine.Bundle _bundle = newCall("ShowOrHideSprite");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
		    sendCall(null);
		}

		/// <summary>
		/// A single byte, so the value is limited to 0 to 255.
		/// </summary>
		public void SignIn(byte arg1)
		{
			KBEngine.Bundle _bundle = newCall("SignIn");
			if(_bundle == null)
				return;

			bundle.writeUint8(arg1);
		    sendCall(null);
		}

		public void SpriteAcceptOrder()
		{
			KBEngine.Bundle _bundle = newCall("SpriteAcceptOrder");
			if(_bundle == null)
				return;

		    sendCall(null);
		}

		public void SwitchSpriteState(byte arg1)
		{
			KBEngine.Bundle _bundle = newCall("SwitchSpriteState");
			if(_bundle == null)
				return;

			bundle.writeUint8(arg1);
		    sendCall(null);
		}

		public void UpdateAvatar(string arg1)
		{
			KBEngine.Bundle _bundle = newCall("UpdateAvatar");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
		    sendCall(null);
		}

		/// <summary>
		/// Two strings in fixed order.
		/// </summary>
		public void UploadOnePhoto(string arg1, string arg2)
		{
			KBEngine.Bundle _bundle = newCall("UploadOnePhoto");
			if(_bundle == null)
				return;

			bundle.writeUnicode(arg1);
			bundle.writeUnicode(arg2);
		    sendCall(null);
		}
    }

    /// <summary>
    /// Cell-side call class for the account entity; it declares no remote methods, so its only
    /// effect is setting type to the cell variant.
    /// </summary>
    public class EntityCellEntityCall_AccountBase : EntityCall
    {
		public EntityCellEntityCall_AccountBase() 
		{
			type = EntityCall.ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}
    }

    /// <summary>
    /// Base-side call class for the server-data entity, with no remote methods; only the type tag
    /// is set.
    /// </summary>
    public class EntityBaseEntityCall_ServerDataBase : EntityCall
    {
		public EntityBaseEntityCall_ServerDataBase() 
		{
			type = EntityCall.ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}
    }

    /// <summary>
    /// Cell-side counterpart for the server-data entity, again carrying only the type tag.
    /// </summary>
    public class EntityCellEntityCall_ServerDataBase : EntityCall
    {
		public EntityCellEntityCall_ServerDataBase() 
		{
			type = EntityCall.ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}
    }
}
