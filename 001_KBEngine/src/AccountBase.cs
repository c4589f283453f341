/*
 * Abstract client-side base for an account entity: it decodes remote method calls and property
 * updates arriving as byte streams from the server and passes the decoded values to handlers that
 * a subclass supplies. onGetBase and onGetCell create the entity calls that are used to call back
 * to the server's base and cell parts, and onLoseCell drops the cell one. onRemoteMethodCall picks
 * a case by the method's numeric id, reads each argument from the stream in declared order, then
 * calls the matching abstract handler. onUpdatePropertys and callPropertysSetMethods share the
 * position and direction fields and fire their change callbacks only when the inited and inWorld
 * flags allow it.
 */
namespace KBEngine
{
  using UnityEngine; 
  using System; 
  using System.Collections.Generic;
 	
	// Entity类
	public abstract class AccountBase : Entity
	{
		// 与服务端实体关联的base部分
		public EntityBaseEntityCall_AccountBase baseEntityCall = null;
		// 与服务端实体关联的cell部分
		public EntityCellEntityCall_AccountBase cellEntityCall = null;

		/// <summary>
		/// Each abstract handler is called only from onRemoteMethodCall, with its arguments already
		/// decoded in parameter order; a subclass must implement every one, including those it
		/// ignores.
		/// </summary>
		public abstract void OnAddAvatarToPool(UInt16 arg1); 
		public abstract void OnApplyForSprite(NAME_CARD arg1); 
		public abstract void OnApplyLevelUp(NAME_CARD arg1); 
		public abstract void OnBindTel(Byte arg1); 
		public abstract void OnBrushCommentForSprite(Byte arg1); 
		public abstract void OnBuyFlameFailed(Byte arg1); 
		public abstract void OnBuyFlameSuccess(float arg1); 
		public abstract void OnCallWatchDog(WATCH_DOG arg1); 
		public abstract void OnCashChange(float arg1); 
		public abstract void OnCashOut(float arg1); 
		public abstract void OnChangeOrderNoticeType(Byte arg1); 
		public abstract void OnCoinChange(float arg1); 
		public abstract void OnCommentOrder(Byte arg1, float arg2, NAME_CARD arg3); 
		public abstract void OnComplain(float arg1); 
		public abstract void OnDelFromIllegalList(UInt64 arg1); 
		public abstract void OnDeleteOnePhoto(); 
		public abstract void OnFinishOrder(ORDER_DATA arg1); 
		public abstract void OnFirstCharge(Byte arg1, float arg2); 
		public abstract void OnForceBreakOrder(NAME_CARD arg1); 
		public abstract void OnGenPelveVexOrder(Byte arg1); 
		public abstract void OnGetApplyFee(APPLY_FEE_LIST arg1); 
		public abstract void OnGetFootSteps(STEP_ITEM_LIST arg1); 
		public abstract void OnGetRandomAvatarFromPool(string arg1); 
		public abstract void OnGetPelveVexNotice(string arg1); 
		public abstract void OnHello(); 
		public abstract void OnILikeThisPhoto(); 
		public abstract void OnModifyCharacter(string arg1); 
		public abstract void OnModifyHomePagePhoto(string arg1); 
		public abstract void OnModifyRealName(Byte arg1); 
		public abstract void OnMoneyGivenMe(); 
		public abstract void OnMonitorReadData(NAME_CARD arg1, string arg2, string arg3); 
		public abstract void OnMonitorWriteData(Byte arg1); 
		public abstract void OnOrderTimeOut(NAME_CARD arg1); 
		public abstract void OnReceiveNewOrder(ORDER_DATA arg1); 
		/// <summary>
		/// Arguments arrive on the wire as byte, uint16, float, string, string, and that is also
		/// their read order in case 123.
		/// </summary>
		public abstract void OnRecvGift(Byte arg1, UInt16 arg2, float arg3, string arg4, string arg5); 
		public abstract void OnRecvInviterAward(float arg1, Byte arg2); 
		public abstract void OnReqAlbum(ALBUM_ITEM_LIST arg1); 
		public abstract void OnReqAlipayOrder(string arg1); 
		public abstract void OnReqCashOutData(CASH_OUT arg1); 
		public abstract void OnReqCurrencyList(CURRENCY_ITEM_LIST arg1); 
		public abstract void OnReqFlameList(FLAME_ITEM_LIST arg1); 
		public abstract void OnReqIllegalList(ILLEGAL_ITEM_LIST arg1); 
		public abstract void OnReqIllegalOrderList(ILLEGALORDERMGR_ITEM_LIST arg1); 
		public abstract void OnReqMsgList(MESSAGE_ITEM_LIST arg1); 
		public abstract void OnReqNameCard(NAME_CARD arg1, UInt32 arg2); 
		public abstract void OnReqSpriteHomePage(NAME_CARD arg1, STEP_ITEM_LIST arg2, ALBUM_ITEM_LIST arg3, SPRITE_COMMENT_LIST arg4); 
		public abstract void OnReqSpriteList(Int32 arg1, SPRITE_LIST arg2); 
		/// <summary>
		/// All six strings are read one after another in case 76, so arg1 is always the first
		/// string in the stream.
		/// </summary>
		public abstract void OnReqWechatPayOrder(string arg1, string arg2, string arg3, string arg4, string arg5, string arg6); 
		public abstract void OnResetMyData(); 
		public abstract void OnResetWatchDog(); 
		public abstract void OnSearchSomeOneFailed(); 
		public abstract void OnSearchSomeOneSuccess(NAME_CARD arg1, STEP_ITEM_LIST arg2, ALBUM_ITEM_LIST arg3, SPRITE_COMMENT_LIST arg4); 
		public abstract void OnSendGift(); 
		public abstract void OnSetApplyFee(); 
		public abstract void OnSetInviter(Byte arg1); 
		public abstract void OnSetNameCard(NAME_CARD arg1, UInt32 arg2); 
		public abstract void OnSetOrderNoticeTel(string arg1); 
		public abstract void OnSetServeFee(float arg1, float arg2, float arg3, float arg4); 
		public abstract void OnSetPelveVexNotice(); 
		public abstract void OnShowOrHideSprite(Byte arg1); 
		public abstract void OnSignIn(Byte arg1, float arg2); 
		public abstract void OnSpriteAcceptOrder(ORDER_DATA arg1); 
		public abstract void OnSwitchSpriteState(Byte arg1); 
		public abstract void OnUpdateAvatar(string arg1); 
		public abstract void OnUploadOnePhoto(); 
		
		/// <summary>
		/// Protected, so instances exist only through a concrete subclass that implements the
		/// handlers.
		/// </summary>
		protected AccountBase()
		{
		}


		/// <summary>
		/// A new base entity call is built on every call, replacing any earlier one, and it takes
		/// its id and className from this entity, so both must already be set when this runs.
		/// </summary>
		public override void onGetBase()
		{
			baseEntityCall = new EntityBaseEntityCall_AccountBase();
			baseEntityCall.id = id;
			baseEntityCall.className = className;
		}

		/// <summary>
		/// Same pattern for the cell part: a fresh entity call carrying this entity's current id
		/// and className replaces the previous one.
		/// </summary>
		public override void onGetCell()
		{
			cellEntityCall = new EntityCellEntityCall_AccountBase();
			cellEntityCall.id = id;
			cellEntityCall.className = className;
		}
		
		/// <summary>
		/// Once cleared, getCellEntityCall returns null until onGetCell runs again.
		/// </summary>
		public override void onLoseCell()
		{
			cellEntityCall = null;
		}

		/// <summary>
		/// Null until onGetBase has run, so callers must be ready for a null result.
		/// </summary>
		public override EntityCall getBaseEntityCall()
		{
			return baseEntityCall;
		}

		public override EntityCall getCellEntityCall()
		{
			return cellEntityCall;
		}
		
		/// <summary>
		/// The stream is read strictly in order, so each case must consume exactly its method's
		/// arguments in declared order; reading one field too many or too few, or in the wrong
		/// order, would shift every later value out of place.
		/// </summary>
		public override void onRemoteMethodCall(Method method, MemoryStream stream)
		{
			// Case ids are not contiguous and are not listed in numeric order; an id with no case
			// falls to the default branch, and its arguments are left unread in the stream.
			switch(method.methodUtype)
			{ 
				case 70: 
				{ 
					UInt16 arg0 = stream.readUint16(); 
					OnAddAvatarToPool(arg0); 
					break; 
				} 
				case 72: 
				{ 
					// Composite arguments are decoded by the datatype object stored in method.args
					// at the same position as the argument, so the index used must equal the
					// parameter's position.
					NAME_CARD arg0 = ((DATATYPE_NAME_CARD)method.args[0]).createFromStreamEx(stream); 
					OnApplyForSprite(arg0); 
					break; 
				} 
				case 83: 
				{ 
					NAME_CARD arg0 = ((DATATYPE_NAME_CARD)method.args[0]).createFromStreamEx(stream); 
					OnApplyLevelUp(arg0); 
					break; 
				} 
				case 122: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnBindTel(arg0); 
					break; 
				} 
				case 112: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnBrushCommentForSprite(arg0); 
					break; 
				} 
				case 94: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnBuyFlameFailed(arg0); 
					break; 
				} 
				case 93: 
				{ 
					float arg0 = stream.readFloat(); 
					OnBuyFlameSuccess(arg0); 
					break; 
				} 
				case 65: 
				{ 
					WATCH_DOG arg0 = ((DATATYPE_WATCH_DOG)method.args[0]).createFromStreamEx(stream); 
					OnCallWatchDog(arg0); 
					break; 
				} 
				case 82: 
				{ 
					float arg0 = stream.readFloat(); 
					OnCashChange(arg0); 
					break; 
				} 
				case 105: 
				{ 
					float arg0 = stream.readFloat(); 
					OnCashOut(arg0); 
					break; 
				} 
				case 86: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnChangeOrderNoticeType(arg0); 
					break; 
				} 
				case 77: 
				{ 
					float arg0 = stream.readFloat(); 
					OnCoinChange(arg0); 
					break; 
				} 
				case 101: 
				{ 
					Byte arg0 = stream.readUint8(); 
					float arg1 = stream.readFloat(); 
					// In case 101 the third argument uses method.args[2] because a byte and a
					// float were read before it; primitives need no datatype object, but the index
					// still counts them.
					NAME_CARD arg2 = ((DATATYPE_NAME_CARD)method.args[2]).createFromStreamEx(stream); 
					OnCommentOrder(arg0, arg1, arg2); 
					break; 
				} 
				case 103: 
				{ 
					float arg0 = stream.readFloat(); 
					OnComplain(arg0); 
					break; 
				} 
				case 108: 
				{ 
					UInt64 arg0 = stream.readUint64(); 
					OnDelFromIllegalList(arg0); 
					break; 
				} 
				// Methods without arguments read nothing from the stream and call their handler at
				// once.
				case 118: 
				{ 
					OnDeleteOnePhoto(); 
					break; 
				} 
				case 100: 
				{ 
					ORDER_DATA arg0 = ((DATATYPE_ORDER_DATA)method.args[0]).createFromStreamEx(stream); 
					OnFinishOrder(arg0); 
					break; 
				} 
				case 115: 
				{ 
					Byte arg0 = stream.readUint8(); 
					float arg1 = stream.readFloat(); 
					OnFirstCharge(arg0, arg1); 
					break; 
				} 
				case 98: 
				{ 
					NAME_CARD arg0 = ((DATATYPE_NAME_CARD)method.args[0]).createFromStreamEx(stream); 
					OnForceBreakOrder(arg0); 
					break; 
				} 
				case 95: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnGenPelveVexOrder(arg0); 
					break; 
				} 
				case 125: 
				{ 
					APPLY_FEE_LIST arg0 = ((DATATYPE_APPLY_FEE_LIST)method.args[0]).createFromStreamEx(stream); 
					OnGetApplyFee(arg0); 
					break; 
				} 
				case 89: 
				{ 
					STEP_ITEM_LIST arg0 = ((DATATYPE_STEP_ITEM_LIST)method.args[0]).createFromStreamEx(stream); 
					OnGetFootSteps(arg0); 
					break; 
				} 
				case 71: 
				{ 
					string arg0 = stream.readUnicode(); 
					OnGetRandomAvatarFromPool(arg0); 
					break; 
				} 
				case 63: 
				{ 
					string arg0 = stream.readUnicode(); 
					OnGetPelveVexNotice(arg0); 
					break; 
				} 
				case 62: 
				{ 
					OnHello(); 
					break; 
				} 
				case 119: 
				{ 
					OnILikeThisPhoto(); 
					break; 
				} 
				case 85: 
				{ 
					string arg0 = stream.readUnicode(); 
					OnModifyCharacter(arg0); 
					break; 
				} 
				case 84: 
				{ 
					string arg0 = stream.readUnicode(); 
					OnModifyHomePagePhoto(arg0); 
					break; 
				} 
				case 106: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnModifyRealName(arg0); 
					break; 
				} 
				case 109: 
				{ 
					OnMoneyGivenMe(); 
					break; 
				} 
				// The name card is decoded first, and only then are the two strings read, matching
				// OnMonitorReadData's parameter order.
				case 113: 
				{ 
					NAME_CARD arg0 = ((DATATYPE_NAME_CARD)method.args[0]).createFromStreamEx(stream); 
					string arg1 = stream.readUnicode(); 
					string arg2 = stream.readUnicode(); 
					OnMonitorReadData(arg0, arg1, arg2); 
					break; 
				} 
				case 114: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnMonitorWriteData(arg0); 
					break; 
				} 
				case 97: 
				{ 
					NAME_CARD arg0 = ((DATATYPE_NAME_CARD)method.args[0]).createFromStreamEx(stream); 
					OnOrderTimeOut(arg0); 
					break; 
				} 
				case 99: 
				{ 
					ORDER_DATA arg0 = ((DATATYPE_ORDER_DATA)method.args[0]).createFromStreamEx(stream); 
					OnReceiveNewOrder(arg0); 
					break; 
				} 
				case 123: 
				{ 
					Byte arg0 = stream.readUint8(); 
					UInt16 arg1 = stream.readUint16(); 
					float arg2 = stream.readFloat(); 
					string arg3 = stream.readUnicode(); 
					string arg4 = stream.readUnicode(); 
					OnRecvGift(arg0, arg1, arg2, arg3, arg4); 
					break; 
				} 
				case 88: 
				{ 
					float arg0 = stream.readFloat(); 
					Byte arg1 = stream.readUint8(); 
					OnRecvInviterAward(arg0, arg1); 
					break; 
				} 
				case 116: 
				{ 
					ALBUM_ITEM_LIST arg0 = ((DATATYPE_ALBUM_ITEM_LIST)method.args[0]).createFromStreamEx(stream); 
					OnReqAlbum(arg0); 
					break; 
				} 
				case 75: 
				{ 
					string arg0 = stream.readUnicode(); 
					OnReqAlipayOrder(arg0); 
					break; 
				} 
				case 104: 
				{ 
					CASH_OUT arg0 = ((DATATYPE_CASH_OUT)method.args[0]).createFromStreamEx(stream); 
					OnReqCashOutData(arg0); 
					break; 
				} 
				case 79: 
				{ 
					CURRENCY_ITEM_LIST arg0 = ((DATATYPE_CURRENCY_ITEM_LIST)method.args[0]).createFromStreamEx(stream); 
					OnReqCurrencyList(arg0); 
					break; 
				} 
				case 92: 
				{ 
					FLAME_ITEM_LIST arg0 = ((DATATYPE_FLAME_ITEM_LIST)method.args[0]).createFromStreamEx(stream); 
					OnReqFlameList(arg0); 
					break; 
				} 
				case 107: 
				{ 
					ILLEGAL_ITEM_LIST arg0 = ((DATATYPE_ILLEGAL_ITEM_LIST)method.args[0]).createFromStreamEx(stream); 
					OnReqIllegalList(arg0); 
					break; 
				} 
				case 110: 
				{ 
					ILLEGALORDERMGR_ITEM_LIST arg0 = ((DATATYPE_ILLEGALORDERMGR_ITEM_LIST)method.args[0]).createFromStreamEx(stream); 
					OnReqIllegalOrderList(arg0); 
					break; 
				} 
				case 102: 
				{ 
					MESSAGE_ITEM_LIST arg0 = ((DATATYPE_MESSAGE_ITEM_LIST)method.args[0]).createFromStreamEx(stream); 
					OnReqMsgList(arg0); 
					break; 
				} 
				case 67: 
				{ 
					NAME_CARD arg0 = ((DATATYPE_NAME_CARD)method.args[0]).createFromStreamEx(stream); 
					UInt32 arg1 = stream.readUint32(); 
					OnReqNameCard(arg0, arg1); 
					break; 
				} 
				case 74: 
				{ 
					// Four composite values in a row, each decoded by method.args at its own index
					// from 0 to 3; case 90 below reads the same layout.
					NAME_CARD arg0 = ((DATATYPE_NAME_CARD)method.args[0]).createFromStreamEx(stream); 
					STEP_ITEM_LIST arg1 = ((DATATYPE_STEP_ITEM_LIST)method.args[1]).createFromStreamEx(stream); 
					ALBUM_ITEM_LIST arg2 = ((DATATYPE_ALBUM_ITEM_LIST)method.args[2]).createFromStreamEx(stream); 
					SPRITE_COMMENT_LIST arg3 = ((DATATYPE_SPRITE_COMMENT_LIST)method.args[3]).createFromStreamEx(stream); 
					OnReqSpriteHomePage(arg0, arg1, arg2, arg3); 
					break; 
				} 
				case 73: 
				{ 
					// The int is read straight from the stream, while the list after it uses
					// method.args[1] because it is the second parameter.
					Int32 arg0 = stream.readInt32(); 
					SPRITE_LIST arg1 = ((DATATYPE_SPRITE_LIST)method.args[1]).createFromStreamEx(stream); 
					OnReqSpriteList(arg0, arg1); 
					break; 
				} 
				case 76: 
				{ 
					string arg0 = stream.readUnicode(); 
					string arg1 = stream.readUnicode(); 
					string arg2 = stream.readUnicode(); 
					string arg3 = stream.readUnicode(); 
					string arg4 = stream.readUnicode(); 
					string arg5 = stream.readUnicode(); 
					OnReqWechatPayOrder(arg0, arg1, arg2, arg3, arg4, arg5); 
					break; 
				} 
				case 120: 
				{ 
					OnResetMyData(); 
					break; 
				} 
				case 66: 
				{ 
					OnResetWatchDog(); 
					break; 
				} 
				case 91: 
				{ 
					OnSearchSomeOneFailed(); 
					break; 
				} 
				case 90: 
				{ 
					NAME_CARD arg0 = ((DATATYPE_NAME_CARD)method.args[0]).createFromStreamEx(stream); 
					STEP_ITEM_LIST arg1 = ((DATATYPE_STEP_ITEM_LIST)method.args[1]).createFromStreamEx(stream); 
					ALBUM_ITEM_LIST arg2 = ((DATATYPE_ALBUM_ITEM_LIST)method.args[2]).createFromStreamEx(stream); 
					SPRITE_COMMENT_LIST arg3 = ((DATATYPE_SPRITE_COMMENT_LIST)method.args[3]).createFromStreamEx(stream); 
					OnSearchSomeOneSuccess(arg0, arg1, arg2, arg3); 
					break; 
				} 
				case 124: 
				{ 
					OnSendGift(); 
					break; 
				} 
				case 126: 
				{ 
					OnSetApplyFee(); 
					break; 
				} 
				case 78: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnSetInviter(arg0); 
					break; 
				} 
				case 68: 
				{ 
					NAME_CARD arg0 = ((DATATYPE_NAME_CARD)method.args[0]).createFromStreamEx(stream); 
					UInt32 arg1 = stream.readUint32(); 
					OnSetNameCard(arg0, arg1); 
					break; 
				} 
				case 87: 
				{ 
					string arg0 = stream.readUnicode(); 
					OnSetOrderNoticeTel(arg0); 
					break; 
				} 
				case 81: 
				{ 
					float arg0 = stream.readFloat(); 
					float arg1 = stream.readFloat(); 
					float arg2 = stream.readFloat(); 
					float arg3 = stream.readFloat(); 
					OnSetServeFee(arg0, arg1, arg2, arg3); 
					break; 
				} 
				case 64: 
				{ 
					OnSetPelveVexNotice(); 
					break; 
				} 
				case 111: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnShowOrHideSprite(arg0); 
					break; 
				} 
				case 121: 
				{ 
					Byte arg0 = stream.readUint8(); 
					float arg1 = stream.readFloat(); 
					OnSignIn(arg0, arg1); 
					break; 
				} 
				case 96: 
				{ 
					ORDER_DATA arg0 = ((DATATYPE_ORDER_DATA)method.args[0]).createFromStreamEx(stream); 
					OnSpriteAcceptOrder(arg0); 
					break; 
				} 
				case 80: 
				{ 
					Byte arg0 = stream.readUint8(); 
					OnSwitchSpriteState(arg0); 
					break; 
				} 
				case 69: 
				{ 
					string arg0 = stream.readUnicode(); 
					OnUpdateAvatar(arg0); 
					break; 
				} 
				case 117: 
				{ 
					OnUploadOnePhoto(); 
					break; 
				} 


				// Unknown method ids are ignored without error.
				default: 
					break; 
			}; 
		}
		
		/// <summary>
		/// Applies one server property update by its property id: 40000 is written to position,
		/// 40001 to direction, and 40002 is read but not stored. Any other id reads nothing from
		/// the stream.
		/// </summary>
		public override void onUpdatePropertys(Property prop, MemoryStream stream)
		{
			switch(prop.properUtype)
			{ 
				case 40001: 
				{ 
				// The old value is kept before the overwrite, so the callback can compare the
				// previous direction with the new one.
				Vector3 oldval_direction = direction;
				direction = stream.readVector3(); 
				
				// Base-side properties notify once the entity is inited; cell-side ones notify
				// only while it is in the world. Otherwise the field still changes, but without a
				// callback.
				if(prop.isBase())
				{
					if(inited)
						onDirectionChanged(oldval_direction);
				}
				else
				{
					if(inWorld)
						onDirectionChanged(oldval_direction);
				}
				
					break; 
				} 
				case 40000: 
				{ 
				// Same pattern as direction: keep the previous position, overwrite it, then notify
				// only when the base or cell condition holds.
				Vector3 oldval_position = position;
				position = stream.readVector3(); 
				
				if(prop.isBase())
				{
					if(inited)
						onPositionChanged(oldval_position);
				}
				else
				{
					if(inWorld)
						onPositionChanged(oldval_position);
				}
				
					break; 
				} 
				case 40002: 
				{ 
					// The uint32 is read and discarded so that the stream moves past this
					// property's bytes; no field receives the value.
					stream.readUint32(); 
					break; 
				} 
				default: 
					break; 
			}; 
		}

		/// <summary>
		/// Replays the change callbacks for position and direction using their current values,
		/// under stricter conditions than onUpdatePropertys, without reading any stream.
		/// </summary>
		public override void callPropertysSetMethods()
		{
			// pdatas is a Dictionary, so looking up an id that is not in it throws
			// KeyNotFoundException.
			ScriptModule sm = EntityDef.moduledefs[className];
			Dictionary<UInt16, Property> pdatas = sm.idpropertys;

			// Nothing is read here, so the old value passed to the callback is the same as the
			// current direction.
			Vector3 oldval_direction = direction;
			// In idpropertys, key 1 holds the direction property and key 0 the position property.
			Property prop_direction = pdatas[1];
			if(prop_direction.isBase())
			{
				// A base-side property fires only when the entity is inited but not yet in the
				// world; once it is in the world, this replay skips it.
				if(inited && !inWorld)
					onDirectionChanged(oldval_direction);
			}
			else
			{
				if(inWorld)
				{ 
					// A cell-side property fires while the entity is in the world, and an
					// owner-only one fires only when this entity is the player.
					if(!prop_direction.isOwnerOnly() || isPlayer())
						onDirectionChanged(oldval_direction);
				}					
			}

			// As with direction, the old value equals the current position, because nothing has
			// changed it since it was read.
			Vector3 oldval_position = position;
			Property prop_position = pdatas[0];
			if(prop_position.isBase())
			{
				if(inited && !inWorld)
					onPositionChanged(oldval_position);
			}
			else
			{
				if(inWorld)
				{ 
					// Owner-only position updates are replayed only for the player entity; for
					// other entities in the world, this branch calls nothing.
					if(!prop_position.isOwnerOnly() || isPlayer())
						onPositionChanged(oldval_position);
				}					
			}
		}
	}
} 
