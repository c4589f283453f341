/*
 * Fills static lookup tables that describe entity data: wire data types that can be found by name
 * and by numeric id, and a script module named Account with its properties and methods. Each
 * method carries a numeric utype and an ordered list of argument types. init calls three fillers
 * in a fixed order. initDataTypes makes one instance per primitive type; initDefTypes assigns ids,
 * adds alias names and composite types, then binds every non-null entry; initScriptModules builds
 * the Account signatures by reading argument types back out of id2datatypes. All tables are public
 * static fields, so clear empties them together and reset rebuilds them from nothing.
 */
namespace KBEngine
{
	using System; 
	using System.Collections.Generic;
	using UnityEngine;
	
	/// <summary>
	/// Has only static members, so the tables below are process-wide: every caller sees the same
	/// definitions, and a refill through init or reset replaces them for all callers at once.
	/// </summary>
	public class EntityDef
	{
		/** 
			初始化所有同步脚本
		*/
		public static bool init()
		{
			// Must come first. initDefTypes resolves names such as BOOL and UID by looking up the
			// primitive instances created here, and when that lookup fails it stores null instead
			// of throwing.
			initDataTypes();
			// Must run before the module step, because every argument list there is built from
			// id2datatypes[n]. For example, id2datatypes[12] exists only after this call has
			// registered UNICODE under id 12.
			initDefTypes();			
			// Builds Account last, when every id it reads is already present: the primitive ids 2,
			// 3, 4, 5, 8, 12 and 13, and the composite ids between 22 and 44.
			initScriptModules();						
			return true;
		}
		
		/// <summary>
		/// Clears first so nothing from the previous definitions survives, then rebuilds through
		/// init and passes on its result, which is true whenever no exception escapes.
		/// </summary>
		public static bool reset()
		{
			clear();
			return init();
		}
		
		/// <summary>
		/// Empties all six tables. Dictionary.Clear drops only the table references, so instances
		/// that callers fetched earlier stay usable but are no longer listed. Between clear and the
		/// next init, any id2datatypes[n] or moduledefs indexer lookup throws KeyNotFoundException.
		/// </summary>
		public static void clear()
		{
			// The three type tables are emptied together. If one were left filled, a name or id
			// could still resolve to an instance that the other two no longer list.
			datatype2id.Clear();
			datatypes.Clear();
			id2datatypes.Clear();
			entityclass.Clear();
			moduledefs.Clear();
			idmoduledefs.Clear();
		}
		
		/**
			 服务端数据类型
		*/
	    public static Dictionary< string, ushort > datatype2id = new Dictionary<string, ushort>();
		/// <summary>
		/// Maps a name to its type instance. Several names point at one object (BOOL and UINT8
		/// share the UINT8 instance). A name whose base type was not found during initDefTypes
		/// holds null, which is why the bind loop checks each value.
		/// </summary>
		public static Dictionary< string, DATATYPE_BASE > datatypes = new Dictionary< string, DATATYPE_BASE >();
		/// <summary>
		/// Maps an id to its type instance and is filled only by initDefTypes. Writes go through
		/// the indexer, so when several names get the same id the last write decides what the id
		/// resolves to; id 10 is written four times.
		/// </summary>
		public static Dictionary< ushort, DATATYPE_BASE > id2datatypes = new Dictionary< ushort, DATATYPE_BASE >();
		
		public static Dictionary< string, int > entityclass = new Dictionary< string, int >();
	
		/**
			同步服务端脚本模块
		*/
	    public static Dictionary< string, ScriptModule> moduledefs = new Dictionary<string, ScriptModule>();
	    /// <summary>
	    /// Maps a module id to its module. Account sits at id 1 and is the same object as
	    /// moduledefs["Account"], so a change made through either table is seen through the other.
	    /// </summary>
	    public static Dictionary<ushort, ScriptModule> idmoduledefs = new Dictionary<ushort, ScriptModule>();
		
		/// <summary>
		/// Creates a new instance for each of the 18 primitive type names. It must run before
		/// initDefTypes, which copies these instances under alias names and ids by name lookup;
		/// without them every primitive alias and id would end up null. A second call replaces the
		/// instances, so objects fetched earlier remain the old ones.
		/// </summary>
		public static void initDataTypes()
		{
			// These keys are exact, case-sensitive strings, and initDefTypes repeats them in its
			// item_type_str values. Three of them, UINT8, UINT64 and INT32, get ids only under the
			// aliases BOOL (2), UID (5) and ENTITY_ID (8), so datatype2id has no entry under those
			// three names.
			datatypes["UINT8"] = new DATATYPE_UINT8();
			datatypes["UINT16"] = new DATATYPE_UINT16();
			datatypes["UINT32"] = new DATATYPE_UINT32();
			datatypes["UINT64"] = new DATATYPE_UINT64();
			
			datatypes["INT8"] = new DATATYPE_INT8();
			datatypes["INT16"] = new DATATYPE_INT16();
			datatypes["INT32"] = new DATATYPE_INT32();
			datatypes["INT64"] = new DATATYPE_INT64();
			
			datatypes["FLOAT"] = new DATATYPE_FLOAT();
			datatypes["DOUBLE"] = new DATATYPE_DOUBLE();

			// STRING and UNICODE are separate instances with separate ids, 1 and 12. The Account
			// signatures built later read id 12 many times and id 1 never.
			datatypes["STRING"] = new DATATYPE_STRING();
			datatypes["VECTOR2"] = new DATATYPE_VECTOR2();
			datatypes["VECTOR3"] = new DATATYPE_VECTOR3();
			datatypes["VECTOR4"] = new DATATYPE_VECTOR4();
			// Only PYTHON is created here. PY_DICT, PY_TUPLE and PY_LIST, which initDefTypes also
			// maps to id 10, are not among these keys.
			datatypes["PYTHON"] = new DATATYPE_PYTHON();
			datatypes["UNICODE"] = new DATATYPE_UNICODE();
			datatypes["ENTITYCALL"] = new DATATYPE_ENTITYCALL();
			datatypes["BLOB"] = new DATATYPE_BLOB();
		}

		/// <summary>
		/// Builds the single Account module. Methods whose names start with On get consecutive
		/// aliasIDs 0 to 64 and utypes 62 to 126, and go into methods and idmethods. The other 61
		/// methods get aliasID -1 and utypes 1 to 61, and go into methods, base_methods and
		/// idbase_methods. Argument types come from id2datatypes by id, and its indexer throws
		/// KeyNotFoundException for an id that initDefTypes has not filled.
		/// </summary>
		public static void initScriptModules()
		{
			
			/*-----------------------------------------------------------------------------------------
														Account
			-----------------------------------------------------------------------------------------*/
			ScriptModule sm_Account = new ScriptModule("Account");
			// The module is registered under its name and under module id 1 as one shared object.
			// Indexer assignment silently replaces any Account left from an earlier run.
			moduledefs["Account"] = sm_Account;
			idmoduledefs[1] = sm_Account;


			// Each property is filled field by field, then filed twice: in propertys by name and
			// in idpropertys by aliasID cast to UInt16. position takes alias 0, direction 1 and
			// spaceID 2, so both tables hold three entries when this section ends.
			Property pAccount_position = new Property();
			pAccount_position.name = "position";
										// The three properties use utypes 40000, 40001 and 40002,
										// which lie outside the 1 to 126 range used by the methods
										// below.
										pAccount_position.properUtype = 40000;
						// position and direction both carry flag value 4, and spaceID carries 16.
						// This code only stores the values.
						pAccount_position.properFlags = 4;
												pAccount_position.aliasID = 0;
						// A new UnityEngine.Vector3() is the zero vector (0, 0, 0); direction gets
						// the same default.
						pAccount_position.defaultVal = new UnityEngine.Vector3();
								sm_Account.propertys[pAccount_position.name] = pAccount_position;
						// Set in each property block. After the first block it is already true,
						// and the later assignments leave it unchanged.
						sm_Account.usePropertyDescrAlias = true;
								// aliasID 0 cast to UInt16 stays 0. The cast is needed only
								// because idpropertys is keyed by UInt16.
								sm_Account.idpropertys[(UInt16)pAccount_position.aliasID] = pAccount_position;
				
			Property pAccount_direction = new Property();
			pAccount_direction.name = "direction";
										pAccount_direction.properUtype = 40001;
						pAccount_direction.properFlags = 4;
												// direction takes alias 1, the next free key in
												// idpropertys. Reusing 0 would overwrite position in
												// idpropertys, while propertys, keyed by name, would
												// still list both.
												pAccount_direction.aliasID = 1;
						pAccount_direction.defaultVal = new UnityEngine.Vector3();
								sm_Account.propertys[pAccount_direction.name] = pAccount_direction;
						sm_Account.usePropertyDescrAlias = true;
								sm_Account.idpropertys[(UInt16)pAccount_direction.aliasID] = pAccount_direction;
				
			Property pAccount_spaceID = new Property();
			pAccount_spaceID.name = "spaceID";
										pAccount_spaceID.properUtype = 40002;
						// spaceID differs from the two vector properties in its flags (16) and in
						// its default, which is an unsigned integer rather than a Vector3.
						pAccount_spaceID.properFlags = 16;
												pAccount_spaceID.aliasID = 2;
						// Starts at 0, so the default is 0 unless the parse below produces another
						// value.
						uint pAccount_spaceID_defaultValStr = 0;
						// uint.TryParse writes 0 into the out variable when parsing fails, so a
						// failed parse keeps the default at 0. The bool result is not checked.
						uint.TryParse(string.Empty, out pAccount_spaceID_defaultValStr);
			// The stored default is a uint value, so code reading defaultVal for spaceID must
			// treat it as uint rather than int.
			pAccount_spaceID.defaultVal = pAccount_spaceID_defaultValStr;
								sm_Account.propertys[pAccount_spaceID.name] = pAccount_spaceID;
						sm_Account.usePropertyDescrAlias = true;
								sm_Account.idpropertys[(UInt16)pAccount_spaceID.aliasID] = pAccount_spaceID;
				
			
						// First aliased method. Every On-prefixed block follows the same steps:
						// set name, utype and aliasID, build the argument type list, then register
						// the method in methods by name and in idmethods by aliasID cast to
						// UInt16.
						Method m_Account_OnAddAvatarToPool = new Method();
			m_Account_OnAddAvatarToPool.name = "OnAddAvatarToPool";
			// utype 70 lies in the 62 to 126 range that the On-prefixed methods use. The base
			// methods further down use 1 to 61, so utypes never collide between the two groups in
			// this module.
			m_Account_OnAddAvatarToPool.methodUtype = 70;
			m_Account_OnAddAvatarToPool.aliasID = 0;
			
																				// The list is filled in argument order and then
																				// assigned as is. A method with no arguments, such
																				// as OnDeleteOnePhoto, still gets an empty list
																				// rather than null.
																				List<DATATYPE_BASE> Account_OnAddAvatarToPool_args = new List<DATATYPE_BASE>();
												// id 3 resolves to the UINT16 instance, which
												// initDefTypes registers as item_2, so
												// OnAddAvatarToPool takes a single UINT16.
												Account_OnAddAvatarToPool_args.Add(id2datatypes[3]);
								m_Account_OnAddAvatarToPool.args = Account_OnAddAvatarToPool_args;
						
						// Keyed by name in the same methods table that also holds the base
						// methods. The two groups never share a key, because every method in this
						// group begins with On and none of the base methods do.
						sm_Account.methods[m_Account_OnAddAvatarToPool.name] = m_Account_OnAddAvatarToPool;
						// Set in every aliased block. Once true it stays true, and no block here
						// sets it back to false.
						sm_Account.useMethodDescrAlias = true;
				// aliasID 0 becomes key 0 of idmethods. Aliases run from 0 to 64 without gaps or
				// repeats, so each aliased method has its own key and none overwrites another.
				sm_Account.idmethods[(UInt16)m_Account_OnAddAvatarToPool.aliasID] = m_Account_OnAddAvatarToPool;
									
						// OnApplyForSprite: utype 72, alias 1. Its single argument is id 23, the
						// NAME_CARD composite type that initDefTypes creates as its own instance.
						Method m_Account_OnApplyForSprite = new Method();
			m_Account_OnApplyForSprite.name = "OnApplyForSprite";
			m_Account_OnApplyForSprite.methodUtype = 72;
			m_Account_OnApplyForSprite.aliasID = 1;
			
																				List<DATATYPE_BASE> Account_OnApplyForSprite_args = new List<DATATYPE_BASE>();
												Account_OnApplyForSprite_args.Add(id2datatypes[23]);
								m_Account_OnApplyForSprite.args = Account_OnApplyForSprite_args;
						
						sm_Account.methods[m_Account_OnApplyForSprite.name] = m_Account_OnApplyForSprite;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnApplyForSprite.aliasID] = m_Account_OnApplyForSprite;
									
						// OnApplyLevelUp: utype 83, alias 2, one NAME_CARD argument (id 23).
						// Utypes in this group are not in block order, while aliases are: each
						// block takes the next alias.
						Method m_Account_OnApplyLevelUp = new Method();
			m_Account_OnApplyLevelUp.name = "OnApplyLevelUp";
			m_Account_OnApplyLevelUp.methodUtype = 83;
			m_Account_OnApplyLevelUp.aliasID = 2;
			
																				List<DATATYPE_BASE> Account_OnApplyLevelUp_args = new List<DATATYPE_BASE>();
												Account_OnApplyLevelUp_args.Add(id2datatypes[23]);
								m_Account_OnApplyLevelUp.args = Account_OnApplyLevelUp_args;
						
						sm_Account.methods[m_Account_OnApplyLevelUp.name] = m_Account_OnApplyLevelUp;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnApplyLevelUp.aliasID] = m_Account_OnApplyLevelUp;
									
						// OnBindTel: utype 122, alias 3. id 2 is filed under BOOL and resolves to
						// the UINT8 instance, so the single argument is a BOOL.
						Method m_Account_OnBindTel = new Method();
			m_Account_OnBindTel.name = "OnBindTel";
			m_Account_OnBindTel.methodUtype = 122;
			m_Account_OnBindTel.aliasID = 3;
			
																				List<DATATYPE_BASE> Account_OnBindTel_args = new List<DATATYPE_BASE>();
												Account_OnBindTel_args.Add(id2datatypes[2]);
								m_Account_OnBindTel.args = Account_OnBindTel_args;
						
						sm_Account.methods[m_Account_OnBindTel.name] = m_Account_OnBindTel;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnBindTel.aliasID] = m_Account_OnBindTel;
									
						// OnBrushCommentForSprite: utype 112, alias 4, one BOOL argument (id 2).
						Method m_Account_OnBrushCommentForSprite = new Method();
			m_Account_OnBrushCommentForSprite.name = "OnBrushCommentForSprite";
			m_Account_OnBrushCommentForSprite.methodUtype = 112;
			m_Account_OnBrushCommentForSprite.aliasID = 4;
			
																				List<DATATYPE_BASE> Account_OnBrushCommentForSprite_args = new List<DATATYPE_BASE>();
												Account_OnBrushCommentForSprite_args.Add(id2datatypes[2]);
								m_Account_OnBrushCommentForSprite.args = Account_OnBrushCommentForSprite_args;
						
						sm_Account.methods[m_Account_OnBrushCommentForSprite.name] = m_Account_OnBrushCommentForSprite;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnBrushCommentForSprite.aliasID] = m_Account_OnBrushCommentForSprite;
									
						// OnBuyFlameFailed: utype 94, alias 5, one BOOL argument (id 2). Its
						// success counterpart below takes utype 93 and a different argument type.
						Method m_Account_OnBuyFlameFailed = new Method();
			m_Account_OnBuyFlameFailed.name = "OnBuyFlameFailed";
			m_Account_OnBuyFlameFailed.methodUtype = 94;
			m_Account_OnBuyFlameFailed.aliasID = 5;
			
																				List<DATATYPE_BASE> Account_OnBuyFlameFailed_args = new List<DATATYPE_BASE>();
												Account_OnBuyFlameFailed_args.Add(id2datatypes[2]);
								m_Account_OnBuyFlameFailed.args = Account_OnBuyFlameFailed_args;
						
						sm_Account.methods[m_Account_OnBuyFlameFailed.name] = m_Account_OnBuyFlameFailed;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnBuyFlameFailed.aliasID] = m_Account_OnBuyFlameFailed;
									
						// OnBuyFlameSuccess: utype 93, alias 6. id 13 is FLOAT, registered in
						// initDefTypes as item_11, so the argument is a FLOAT.
						Method m_Account_OnBuyFlameSuccess = new Method();
			m_Account_OnBuyFlameSuccess.name = "OnBuyFlameSuccess";
			m_Account_OnBuyFlameSuccess.methodUtype = 93;
			m_Account_OnBuyFlameSuccess.aliasID = 6;
			
																				List<DATATYPE_BASE> Account_OnBuyFlameSuccess_args = new List<DATATYPE_BASE>();
												Account_OnBuyFlameSuccess_args.Add(id2datatypes[13]);
								m_Account_OnBuyFlameSuccess.args = Account_OnBuyFlameSuccess_args;
						
						sm_Account.methods[m_Account_OnBuyFlameSuccess.name] = m_Account_OnBuyFlameSuccess;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnBuyFlameSuccess.aliasID] = m_Account_OnBuyFlameSuccess;
									
						// OnCallWatchDog: utype 65, alias 7. Its argument is id 42, the WATCH_DOG
						// composite type.
						Method m_Account_OnCallWatchDog = new Method();
			m_Account_OnCallWatchDog.name = "OnCallWatchDog";
			m_Account_OnCallWatchDog.methodUtype = 65;
			m_Account_OnCallWatchDog.aliasID = 7;
			
																				List<DATATYPE_BASE> Account_OnCallWatchDog_args = new List<DATATYPE_BASE>();
												Account_OnCallWatchDog_args.Add(id2datatypes[42]);
								m_Account_OnCallWatchDog.args = Account_OnCallWatchDog_args;
						
						sm_Account.methods[m_Account_OnCallWatchDog.name] = m_Account_OnCallWatchDog;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnCallWatchDog.aliasID] = m_Account_OnCallWatchDog;
									
						// OnCashChange: utype 82, alias 8, one FLOAT argument (id 13).
						Method m_Account_OnCashChange = new Method();
			m_Account_OnCashChange.name = "OnCashChange";
			m_Account_OnCashChange.methodUtype = 82;
			m_Account_OnCashChange.aliasID = 8;
			
																				List<DATATYPE_BASE> Account_OnCashChange_args = new List<DATATYPE_BASE>();
												Account_OnCashChange_args.Add(id2datatypes[13]);
								m_Account_OnCashChange.args = Account_OnCashChange_args;
						
						sm_Account.methods[m_Account_OnCashChange.name] = m_Account_OnCashChange;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnCashChange.aliasID] = m_Account_OnCashChange;
									
						// OnCashOut: utype 105, alias 9, one FLOAT argument (id 13), the same
						// shape as the base method CashOut.
						Method m_Account_OnCashOut = new Method();
			m_Account_OnCashOut.name = "OnCashOut";
			m_Account_OnCashOut.methodUtype = 105;
			m_Account_OnCashOut.aliasID = 9;
			
																				List<DATATYPE_BASE> Account_OnCashOut_args = new List<DATATYPE_BASE>();
												Account_OnCashOut_args.Add(id2datatypes[13]);
								m_Account_OnCashOut.args = Account_OnCashOut_args;
						
						sm_Account.methods[m_Account_OnCashOut.name] = m_Account_OnCashOut;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnCashOut.aliasID] = m_Account_OnCashOut;
									
						// OnChangeOrderNoticeType: utype 86, alias 10, one BOOL argument (id 2).
						Method m_Account_OnChangeOrderNoticeType = new Method();
			m_Account_OnChangeOrderNoticeType.name = "OnChangeOrderNoticeType";
			m_Account_OnChangeOrderNoticeType.methodUtype = 86;
			m_Account_OnChangeOrderNoticeType.aliasID = 10;
			
																				List<DATATYPE_BASE> Account_OnChangeOrderNoticeType_args = new List<DATATYPE_BASE>();
												Account_OnChangeOrderNoticeType_args.Add(id2datatypes[2]);
								m_Account_OnChangeOrderNoticeType.args = Account_OnChangeOrderNoticeType_args;
						
						sm_Account.methods[m_Account_OnChangeOrderNoticeType.name] = m_Account_OnChangeOrderNoticeType;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnChangeOrderNoticeType.aliasID] = m_Account_OnChangeOrderNoticeType;
									
						// OnCoinChange: utype 77, alias 11, one FLOAT argument (id 13).
						Method m_Account_OnCoinChange = new Method();
			m_Account_OnCoinChange.name = "OnCoinChange";
			m_Account_OnCoinChange.methodUtype = 77;
			m_Account_OnCoinChange.aliasID = 11;
			
																				List<DATATYPE_BASE> Account_OnCoinChange_args = new List<DATATYPE_BASE>();
												Account_OnCoinChange_args.Add(id2datatypes[13]);
								m_Account_OnCoinChange.args = Account_OnCoinChange_args;
						
						sm_Account.methods[m_Account_OnCoinChange.name] = m_Account_OnCoinChange;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnCoinChange.aliasID] = m_Account_OnCoinChange;
									
						// OnCommentOrder: utype 101, alias 12. Its three arguments, in order, are
						// BOOL (2), FLOAT (13) and NAME_CARD (23), so args.Count is 3. The base
						// method CommentOrder takes a different list of two.
						Method m_Account_OnCommentOrder = new Method();
			m_Account_OnCommentOrder.name = "OnCommentOrder";
			m_Account_OnCommentOrder.methodUtype = 101;
			m_Account_OnCommentOrder.aliasID = 12;
			
																				List<DATATYPE_BASE> Account_OnCommentOrder_args = new List<DATATYPE_BASE>();
												Account_OnCommentOrder_args.Add(id2datatypes[2]);
												Account_OnCommentOrder_args.Add(id2datatypes[13]);
												Account_OnCommentOrder_args.Add(id2datatypes[23]);
								m_Account_OnCommentOrder.args = Account_OnCommentOrder_args;
						
						sm_Account.methods[m_Account_OnCommentOrder.name] = m_Account_OnCommentOrder;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnCommentOrder.aliasID] = m_Account_OnCommentOrder;
									
						// OnComplain: utype 103, alias 13, one FLOAT argument (id 13).
						Method m_Account_OnComplain = new Method();
			m_Account_OnComplain.name = "OnComplain";
			m_Account_OnComplain.methodUtype = 103;
			m_Account_OnComplain.aliasID = 13;
			
																				List<DATATYPE_BASE> Account_OnComplain_args = new List<DATATYPE_BASE>();
												Account_OnComplain_args.Add(id2datatypes[13]);
								m_Account_OnComplain.args = Account_OnComplain_args;
						
						sm_Account.methods[m_Account_OnComplain.name] = m_Account_OnComplain;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnComplain.aliasID] = m_Account_OnComplain;
									
						// OnDelFromIllegalList: utype 108, alias 14. id 5 is UID, which shares the
						// UINT64 instance, so the argument is an unsigned 64-bit value.
						Method m_Account_OnDelFromIllegalList = new Method();
			m_Account_OnDelFromIllegalList.name = "OnDelFromIllegalList";
			m_Account_OnDelFromIllegalList.methodUtype = 108;
			m_Account_OnDelFromIllegalList.aliasID = 14;
			
																				List<DATATYPE_BASE> Account_OnDelFromIllegalList_args = new List<DATATYPE_BASE>();
												Account_OnDelFromIllegalList_args.Add(id2datatypes[5]);
								m_Account_OnDelFromIllegalList.args = Account_OnDelFromIllegalList_args;
						
						sm_Account.methods[m_Account_OnDelFromIllegalList.name] = m_Account_OnDelFromIllegalList;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnDelFromIllegalList.aliasID] = m_Account_OnDelFromIllegalList;
									
						// OnDeleteOnePhoto: utype 118, alias 15. No Add calls follow, so its
						// argument list is empty with Count 0.
						Method m_Account_OnDeleteOnePhoto = new Method();
			m_Account_OnDeleteOnePhoto.name = "OnDeleteOnePhoto";
			m_Account_OnDeleteOnePhoto.methodUtype = 118;
			m_Account_OnDeleteOnePhoto.aliasID = 15;
			
																				List<DATATYPE_BASE> Account_OnDeleteOnePhoto_args = new List<DATATYPE_BASE>();
													m_Account_OnDeleteOnePhoto.args = Account_OnDeleteOnePhoto_args;
						
						sm_Account.methods[m_Account_OnDeleteOnePhoto.name] = m_Account_OnDeleteOnePhoto;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnDeleteOnePhoto.aliasID] = m_Account_OnDeleteOnePhoto;
									
						// OnFinishOrder: utype 100, alias 16. Its argument is id 22, ORDER_DATA,
						// the first of the composite types that initDefTypes creates directly.
						Method m_Account_OnFinishOrder = new Method();
			m_Account_OnFinishOrder.name = "OnFinishOrder";
			m_Account_OnFinishOrder.methodUtype = 100;
			m_Account_OnFinishOrder.aliasID = 16;
			
																				List<DATATYPE_BASE> Account_OnFinishOrder_args = new List<DATATYPE_BASE>();
												Account_OnFinishOrder_args.Add(id2datatypes[22]);
								m_Account_OnFinishOrder.args = Account_OnFinishOrder_args;
						
						sm_Account.methods[m_Account_OnFinishOrder.name] = m_Account_OnFinishOrder;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnFinishOrder.aliasID] = m_Account_OnFinishOrder;
									
						// OnFirstCharge: utype 115, alias 17, taking BOOL (2) then FLOAT (13). The
						// base FirstCharge lists the same two types in the reverse order.
						Method m_Account_OnFirstCharge = new Method();
			m_Account_OnFirstCharge.name = "OnFirstCharge";
			m_Account_OnFirstCharge.methodUtype = 115;
			m_Account_OnFirstCharge.aliasID = 17;
			
																				List<DATATYPE_BASE> Account_OnFirstCharge_args = new List<DATATYPE_BASE>();
												Account_OnFirstCharge_args.Add(id2datatypes[2]);
												Account_OnFirstCharge_args.Add(id2datatypes[13]);
								m_Account_OnFirstCharge.args = Account_OnFirstCharge_args;
						
						sm_Account.methods[m_Account_OnFirstCharge.name] = m_Account_OnFirstCharge;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnFirstCharge.aliasID] = m_Account_OnFirstCharge;
									
						// OnForceBreakOrder: utype 98, alias 18, one NAME_CARD argument (id 23).
						Method m_Account_OnForceBreakOrder = new Method();
			m_Account_OnForceBreakOrder.name = "OnForceBreakOrder";
			m_Account_OnForceBreakOrder.methodUtype = 98;
			m_Account_OnForceBreakOrder.aliasID = 18;
			
																				List<DATATYPE_BASE> Account_OnForceBreakOrder_args = new List<DATATYPE_BASE>();
												Account_OnForceBreakOrder_args.Add(id2datatypes[23]);
								m_Account_OnForceBreakOrder.args = Account_OnForceBreakOrder_args;
						
						sm_Account.methods[m_Account_OnForceBreakOrder.name] = m_Account_OnForceBreakOrder;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnForceBreakOrder.aliasID] = m_Account_OnForceBreakOrder;
									
						// OnGenPelveVexOrder: utype 95, alias 19, one BOOL argument (id 2).
						Method m_Account_OnGenPelveVexOrder = new Method();
			m_Account_OnGenPelveVexOrder.name = "OnGenPelveVexOrder";
			m_Account_OnGenPelveVexOrder.methodUtype = 95;
			m_Account_OnGenPelveVexOrder.aliasID = 19;
			
																				List<DATATYPE_BASE> Account_OnGenPelveVexOrder_args = new List<DATATYPE_BASE>();
												Account_OnGenPelveVexOrder_args.Add(id2datatypes[2]);
								m_Account_OnGenPelveVexOrder.args = Account_OnGenPelveVexOrder_args;
						
						sm_Account.methods[m_Account_OnGenPelveVexOrder.name] = m_Account_OnGenPelveVexOrder;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnGenPelveVexOrder.aliasID] = m_Account_OnGenPelveVexOrder;
									
						// OnGetApplyFee: utype 125, alias 20. Its argument is id 39,
						// APPLY_FEE_LIST, the same type that the base SetApplyFee takes.
						Method m_Account_OnGetApplyFee = new Method();
			m_Account_OnGetApplyFee.name = "OnGetApplyFee";
			m_Account_OnGetApplyFee.methodUtype = 125;
			m_Account_OnGetApplyFee.aliasID = 20;
			
																				List<DATATYPE_BASE> Account_OnGetApplyFee_args = new List<DATATYPE_BASE>();
												Account_OnGetApplyFee_args.Add(id2datatypes[39]);
								m_Account_OnGetApplyFee.args = Account_OnGetApplyFee_args;
						
						sm_Account.methods[m_Account_OnGetApplyFee.name] = m_Account_OnGetApplyFee;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnGetApplyFee.aliasID] = m_Account_OnGetApplyFee;
									
						// OnGetFootSteps: utype 89, alias 21. Its argument is id 26,
						// STEP_ITEM_LIST.
						Method m_Account_OnGetFootSteps = new Method();
			m_Account_OnGetFootSteps.name = "OnGetFootSteps";
			m_Account_OnGetFootSteps.methodUtype = 89;
			m_Account_OnGetFootSteps.aliasID = 21;
			
																				List<DATATYPE_BASE> Account_OnGetFootSteps_args = new List<DATATYPE_BASE>();
												Account_OnGetFootSteps_args.Add(id2datatypes[26]);
								m_Account_OnGetFootSteps.args = Account_OnGetFootSteps_args;
						
						sm_Account.methods[m_Account_OnGetFootSteps.name] = m_Account_OnGetFootSteps;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnGetFootSteps.aliasID] = m_Account_OnGetFootSteps;
									
						// OnGetRandomAvatarFromPool: utype 71, alias 22. id 12 is UNICODE, the
						// type id that appears most often in this module's signatures.
						Method m_Account_OnGetRandomAvatarFromPool = new Method();
			m_Account_OnGetRandomAvatarFromPool.name = "OnGetRandomAvatarFromPool";
			m_Account_OnGetRandomAvatarFromPool.methodUtype = 71;
			m_Account_OnGetRandomAvatarFromPool.aliasID = 22;
			
																				List<DATATYPE_BASE> Account_OnGetRandomAvatarFromPool_args = new List<DATATYPE_BASE>();
												Account_OnGetRandomAvatarFromPool_args.Add(id2datatypes[12]);
								m_Account_OnGetRandomAvatarFromPool.args = Account_OnGetRandomAvatarFromPool_args;
						
						sm_Account.methods[m_Account_OnGetRandomAvatarFromPool.name] = m_Account_OnGetRandomAvatarFromPool;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnGetRandomAvatarFromPool.aliasID] = m_Account_OnGetRandomAvatarFromPool;
									
						// OnGetPelveVexNotice: utype 63, alias 23, one UNICODE argument (id 12).
						Method m_Account_OnGetPelveVexNotice = new Method();
			m_Account_OnGetPelveVexNotice.name = "OnGetPelveVexNotice";
			m_Account_OnGetPelveVexNotice.methodUtype = 63;
			m_Account_OnGetPelveVexNotice.aliasID = 23;
			
																				List<DATATYPE_BASE> Account_OnGetPelveVexNotice_args = new List<DATATYPE_BASE>();
												Account_OnGetPelveVexNotice_args.Add(id2datatypes[12]);
								m_Account_OnGetPelveVexNotice.args = Account_OnGetPelveVexNotice_args;
						
						sm_Account.methods[m_Account_OnGetPelveVexNotice.name] = m_Account_OnGetPelveVexNotice;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnGetPelveVexNotice.aliasID] = m_Account_OnGetPelveVexNotice;
									
						// OnHello: utype 62, alias 24, no arguments. 62 is the lowest utype in the
						// aliased group, one above 61, the highest base utype, which belongs to
						// SetApplyFee.
						Method m_Account_OnHello = new Method();
			m_Account_OnHello.name = "OnHello";
			m_Account_OnHello.methodUtype = 62;
			m_Account_OnHello.aliasID = 24;
			
																				List<DATATYPE_BASE> Account_OnHello_args = new List<DATATYPE_BASE>();
													m_Account_OnHello.args = Account_OnHello_args;
						
						sm_Account.methods[m_Account_OnHello.name] = m_Account_OnHello;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnHello.aliasID] = m_Account_OnHello;
									
						// OnILikeThisPhoto: utype 119, alias 25, with an empty argument list.
						Method m_Account_OnILikeThisPhoto = new Method();
			m_Account_OnILikeThisPhoto.name = "OnILikeThisPhoto";
			m_Account_OnILikeThisPhoto.methodUtype = 119;
			m_Account_OnILikeThisPhoto.aliasID = 25;
			
																				List<DATATYPE_BASE> Account_OnILikeThisPhoto_args = new List<DATATYPE_BASE>();
													m_Account_OnILikeThisPhoto.args = Account_OnILikeThisPhoto_args;
						
						sm_Account.methods[m_Account_OnILikeThisPhoto.name] = m_Account_OnILikeThisPhoto;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnILikeThisPhoto.aliasID] = m_Account_OnILikeThisPhoto;
									
						// OnModifyCharacter: utype 85, alias 26, one UNICODE argument (id 12).
						Method m_Account_OnModifyCharacter = new Method();
			m_Account_OnModifyCharacter.name = "OnModifyCharacter";
			m_Account_OnModifyCharacter.methodUtype = 85;
			m_Account_OnModifyCharacter.aliasID = 26;
			
																				List<DATATYPE_BASE> Account_OnModifyCharacter_args = new List<DATATYPE_BASE>();
												Account_OnModifyCharacter_args.Add(id2datatypes[12]);
								m_Account_OnModifyCharacter.args = Account_OnModifyCharacter_args;
						
						sm_Account.methods[m_Account_OnModifyCharacter.name] = m_Account_OnModifyCharacter;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnModifyCharacter.aliasID] = m_Account_OnModifyCharacter;
									
						// OnModifyHomePagePhoto: utype 84, alias 27, one UNICODE argument (id 12).
						Method m_Account_OnModifyHomePagePhoto = new Method();
			m_Account_OnModifyHomePagePhoto.name = "OnModifyHomePagePhoto";
			m_Account_OnModifyHomePagePhoto.methodUtype = 84;
			m_Account_OnModifyHomePagePhoto.aliasID = 27;
			
																				List<DATATYPE_BASE> Account_OnModifyHomePagePhoto_args = new List<DATATYPE_BASE>();
												Account_OnModifyHomePagePhoto_args.Add(id2datatypes[12]);
								m_Account_OnModifyHomePagePhoto.args = Account_OnModifyHomePagePhoto_args;
						
						sm_Account.methods[m_Account_OnModifyHomePagePhoto.name] = m_Account_OnModifyHomePagePhoto;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnModifyHomePagePhoto.aliasID] = m_Account_OnModifyHomePagePhoto;
									
						// OnModifyRealName: utype 106, alias 28, one BOOL argument (id 2). The
						// base ModifyRealName takes two UNICODE values instead.
						Method m_Account_OnModifyRealName = new Method();
			m_Account_OnModifyRealName.name = "OnModifyRealName";
			m_Account_OnModifyRealName.methodUtype = 106;
			m_Account_OnModifyRealName.aliasID = 28;
			
																				List<DATATYPE_BASE> Account_OnModifyRealName_args = new List<DATATYPE_BASE>();
												Account_OnModifyRealName_args.Add(id2datatypes[2]);
								m_Account_OnModifyRealName.args = Account_OnModifyRealName_args;
						
						sm_Account.methods[m_Account_OnModifyRealName.name] = m_Account_OnModifyRealName;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnModifyRealName.aliasID] = m_Account_OnModifyRealName;
									
						// OnMoneyGivenMe: utype 109, alias 29, no arguments. No base method with
						// aliasID -1 has the matching name without the On prefix.
						Method m_Account_OnMoneyGivenMe = new Method();
			m_Account_OnMoneyGivenMe.name = "OnMoneyGivenMe";
			m_Account_OnMoneyGivenMe.methodUtype = 109;
			m_Account_OnMoneyGivenMe.aliasID = 29;
			
																				List<DATATYPE_BASE> Account_OnMoneyGivenMe_args = new List<DATATYPE_BASE>();
													m_Account_OnMoneyGivenMe.args = Account_OnMoneyGivenMe_args;
						
						sm_Account.methods[m_Account_OnMoneyGivenMe.name] = m_Account_OnMoneyGivenMe;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnMoneyGivenMe.aliasID] = m_Account_OnMoneyGivenMe;
									
						// OnMonitorReadData: utype 113, alias 30, taking NAME_CARD (23), UNICODE
						// (12) and UNICODE (12). Adding the same id twice appends the same
						// instance twice, so the list has Count 3 with a repeated entry.
						Method m_Account_OnMonitorReadData = new Method();
			m_Account_OnMonitorReadData.name = "OnMonitorReadData";
			m_Account_OnMonitorReadData.methodUtype = 113;
			m_Account_OnMonitorReadData.aliasID = 30;
			
																				List<DATATYPE_BASE> Account_OnMonitorReadData_args = new List<DATATYPE_BASE>();
												Account_OnMonitorReadData_args.Add(id2datatypes[23]);
												Account_OnMonitorReadData_args.Add(id2datatypes[12]);
												Account_OnMonitorReadData_args.Add(id2datatypes[12]);
								m_Account_OnMonitorReadData.args = Account_OnMonitorReadData_args;
						
						sm_Account.methods[m_Account_OnMonitorReadData.name] = m_Account_OnMonitorReadData;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnMonitorReadData.aliasID] = m_Account_OnMonitorReadData;
									
						// OnMonitorWriteData: utype 114, alias 31, one BOOL argument (id 2).
						Method m_Account_OnMonitorWriteData = new Method();
			m_Account_OnMonitorWriteData.name = "OnMonitorWriteData";
			m_Account_OnMonitorWriteData.methodUtype = 114;
			m_Account_OnMonitorWriteData.aliasID = 31;
			
																				List<DATATYPE_BASE> Account_OnMonitorWriteData_args = new List<DATATYPE_BASE>();
												Account_OnMonitorWriteData_args.Add(id2datatypes[2]);
								m_Account_OnMonitorWriteData.args = Account_OnMonitorWriteData_args;
						
						sm_Account.methods[m_Account_OnMonitorWriteData.name] = m_Account_OnMonitorWriteData;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnMonitorWriteData.aliasID] = m_Account_OnMonitorWriteData;
									
						// OnOrderTimeOut: utype 97, alias 32, one NAME_CARD argument (id 23).
						Method m_Account_OnOrderTimeOut = new Method();
			m_Account_OnOrderTimeOut.name = "OnOrderTimeOut";
			m_Account_OnOrderTimeOut.methodUtype = 97;
			m_Account_OnOrderTimeOut.aliasID = 32;
			
																				List<DATATYPE_BASE> Account_OnOrderTimeOut_args = new List<DATATYPE_BASE>();
												Account_OnOrderTimeOut_args.Add(id2datatypes[23]);
								m_Account_OnOrderTimeOut.args = Account_OnOrderTimeOut_args;
						
						sm_Account.methods[m_Account_OnOrderTimeOut.name] = m_Account_OnOrderTimeOut;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnOrderTimeOut.aliasID] = m_Account_OnOrderTimeOut;
									
						// OnReceiveNewOrder: utype 99, alias 33, one ORDER_DATA argument (id 22),
						// like OnFinishOrder and OnSpriteAcceptOrder.
						Method m_Account_OnReceiveNewOrder = new Method();
			m_Account_OnReceiveNewOrder.name = "OnReceiveNewOrder";
			m_Account_OnReceiveNewOrder.methodUtype = 99;
			m_Account_OnReceiveNewOrder.aliasID = 33;
			
																				List<DATATYPE_BASE> Account_OnReceiveNewOrder_args = new List<DATATYPE_BASE>();
												Account_OnReceiveNewOrder_args.Add(id2datatypes[22]);
								m_Account_OnReceiveNewOrder.args = Account_OnReceiveNewOrder_args;
						
						sm_Account.methods[m_Account_OnReceiveNewOrder.name] = m_Account_OnReceiveNewOrder;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReceiveNewOrder.aliasID] = m_Account_OnReceiveNewOrder;
									
						// OnRecvGift: utype 123, alias 34, with five arguments in order: BOOL (2),
						// UINT16 (3), FLOAT (13), UNICODE (12) and UNICODE (12).
						Method m_Account_OnRecvGift = new Method();
			m_Account_OnRecvGift.name = "OnRecvGift";
			m_Account_OnRecvGift.methodUtype = 123;
			m_Account_OnRecvGift.aliasID = 34;
			
																				List<DATATYPE_BASE> Account_OnRecvGift_args = new List<DATATYPE_BASE>();
												Account_OnRecvGift_args.Add(id2datatypes[2]);
												Account_OnRecvGift_args.Add(id2datatypes[3]);
												Account_OnRecvGift_args.Add(id2datatypes[13]);
												Account_OnRecvGift_args.Add(id2datatypes[12]);
												Account_OnRecvGift_args.Add(id2datatypes[12]);
								m_Account_OnRecvGift.args = Account_OnRecvGift_args;
						
						sm_Account.methods[m_Account_OnRecvGift.name] = m_Account_OnRecvGift;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnRecvGift.aliasID] = m_Account_OnRecvGift;
									
						// OnRecvInviterAward: utype 88, alias 35, taking FLOAT (13) then BOOL (2).
						// Position in the list is the only thing that tells these two apart, so
						// the Add order must be kept.
						Method m_Account_OnRecvInviterAward = new Method();
			m_Account_OnRecvInviterAward.name = "OnRecvInviterAward";
			m_Account_OnRecvInviterAward.methodUtype = 88;
			m_Account_OnRecvInviterAward.aliasID = 35;
			
																				List<DATATYPE_BASE> Account_OnRecvInviterAward_args = new List<DATATYPE_BASE>();
												Account_OnRecvInviterAward_args.Add(id2datatypes[13]);
												Account_OnRecvInviterAward_args.Add(id2datatypes[2]);
								m_Account_OnRecvInviterAward.args = Account_OnRecvInviterAward_args;
						
						sm_Account.methods[m_Account_OnRecvInviterAward.name] = m_Account_OnRecvInviterAward;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnRecvInviterAward.aliasID] = m_Account_OnRecvInviterAward;
									
						// OnReqAlbum: utype 116, alias 36. Its argument is id 28, ALBUM_ITEM_LIST.
						Method m_Account_OnReqAlbum = new Method();
			m_Account_OnReqAlbum.name = "OnReqAlbum";
			m_Account_OnReqAlbum.methodUtype = 116;
			m_Account_OnReqAlbum.aliasID = 36;
			
																				List<DATATYPE_BASE> Account_OnReqAlbum_args = new List<DATATYPE_BASE>();
												Account_OnReqAlbum_args.Add(id2datatypes[28]);
								m_Account_OnReqAlbum.args = Account_OnReqAlbum_args;
						
						sm_Account.methods[m_Account_OnReqAlbum.name] = m_Account_OnReqAlbum;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqAlbum.aliasID] = m_Account_OnReqAlbum;
									
						// OnReqAlipayOrder: utype 75, alias 37, one UNICODE argument (id 12). The
						// base ReqAlipayOrder takes a UINT32 (id 4) instead.
						Method m_Account_OnReqAlipayOrder = new Method();
			m_Account_OnReqAlipayOrder.name = "OnReqAlipayOrder";
			m_Account_OnReqAlipayOrder.methodUtype = 75;
			m_Account_OnReqAlipayOrder.aliasID = 37;
			
																				List<DATATYPE_BASE> Account_OnReqAlipayOrder_args = new List<DATATYPE_BASE>();
												Account_OnReqAlipayOrder_args.Add(id2datatypes[12]);
								m_Account_OnReqAlipayOrder.args = Account_OnReqAlipayOrder_args;
						
						sm_Account.methods[m_Account_OnReqAlipayOrder.name] = m_Account_OnReqAlipayOrder;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqAlipayOrder.aliasID] = m_Account_OnReqAlipayOrder;
									
						// OnReqCashOutData: utype 104, alias 38. Its argument is id 24, CASH_OUT.
						Method m_Account_OnReqCashOutData = new Method();
			m_Account_OnReqCashOutData.name = "OnReqCashOutData";
			m_Account_OnReqCashOutData.methodUtype = 104;
			m_Account_OnReqCashOutData.aliasID = 38;
			
																				List<DATATYPE_BASE> Account_OnReqCashOutData_args = new List<DATATYPE_BASE>();
												Account_OnReqCashOutData_args.Add(id2datatypes[24]);
								m_Account_OnReqCashOutData.args = Account_OnReqCashOutData_args;
						
						sm_Account.methods[m_Account_OnReqCashOutData.name] = m_Account_OnReqCashOutData;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqCashOutData.aliasID] = m_Account_OnReqCashOutData;
									
						// OnReqCurrencyList: utype 79, alias 39. Its argument is id 34,
						// CURRENCY_ITEM_LIST.
						Method m_Account_OnReqCurrencyList = new Method();
			m_Account_OnReqCurrencyList.name = "OnReqCurrencyList";
			m_Account_OnReqCurrencyList.methodUtype = 79;
			m_Account_OnReqCurrencyList.aliasID = 39;
			
																				List<DATATYPE_BASE> Account_OnReqCurrencyList_args = new List<DATATYPE_BASE>();
												Account_OnReqCurrencyList_args.Add(id2datatypes[34]);
								m_Account_OnReqCurrencyList.args = Account_OnReqCurrencyList_args;
						
						sm_Account.methods[m_Account_OnReqCurrencyList.name] = m_Account_OnReqCurrencyList;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqCurrencyList.aliasID] = m_Account_OnReqCurrencyList;
									
						// OnReqFlameList: utype 92, alias 40. Its argument is id 38,
						// FLAME_ITEM_LIST.
						Method m_Account_OnReqFlameList = new Method();
			m_Account_OnReqFlameList.name = "OnReqFlameList";
			m_Account_OnReqFlameList.methodUtype = 92;
			m_Account_OnReqFlameList.aliasID = 40;
			
																				List<DATATYPE_BASE> Account_OnReqFlameList_args = new List<DATATYPE_BASE>();
												Account_OnReqFlameList_args.Add(id2datatypes[38]);
								m_Account_OnReqFlameList.args = Account_OnReqFlameList_args;
						
						sm_Account.methods[m_Account_OnReqFlameList.name] = m_Account_OnReqFlameList;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqFlameList.aliasID] = m_Account_OnReqFlameList;
									
						// OnReqIllegalList: utype 107, alias 41. Its argument is id 44,
						// ILLEGAL_ITEM_LIST.
						Method m_Account_OnReqIllegalList = new Method();
			m_Account_OnReqIllegalList.name = "OnReqIllegalList";
			m_Account_OnReqIllegalList.methodUtype = 107;
			m_Account_OnReqIllegalList.aliasID = 41;
			
																				List<DATATYPE_BASE> Account_OnReqIllegalList_args = new List<DATATYPE_BASE>();
												Account_OnReqIllegalList_args.Add(id2datatypes[44]);
								m_Account_OnReqIllegalList.args = Account_OnReqIllegalList_args;
						
						sm_Account.methods[m_Account_OnReqIllegalList.name] = m_Account_OnReqIllegalList;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqIllegalList.aliasID] = m_Account_OnReqIllegalList;
									
						// OnReqIllegalOrderList: utype 110, alias 42. Its argument is id 41,
						// ILLEGALORDERMGR_ITEM_LIST.
						Method m_Account_OnReqIllegalOrderList = new Method();
			m_Account_OnReqIllegalOrderList.name = "OnReqIllegalOrderList";
			m_Account_OnReqIllegalOrderList.methodUtype = 110;
			m_Account_OnReqIllegalOrderList.aliasID = 42;
			
																				List<DATATYPE_BASE> Account_OnReqIllegalOrderList_args = new List<DATATYPE_BASE>();
												Account_OnReqIllegalOrderList_args.Add(id2datatypes[41]);
								m_Account_OnReqIllegalOrderList.args = Account_OnReqIllegalOrderList_args;
						
						sm_Account.methods[m_Account_OnReqIllegalOrderList.name] = m_Account_OnReqIllegalOrderList;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqIllegalOrderList.aliasID] = m_Account_OnReqIllegalOrderList;
									
						// OnReqMsgList: utype 102, alias 43. Its argument is id 32,
						// MESSAGE_ITEM_LIST.
						Method m_Account_OnReqMsgList = new Method();
			m_Account_OnReqMsgList.name = "OnReqMsgList";
			m_Account_OnReqMsgList.methodUtype = 102;
			m_Account_OnReqMsgList.aliasID = 43;
			
																				List<DATATYPE_BASE> Account_OnReqMsgList_args = new List<DATATYPE_BASE>();
												Account_OnReqMsgList_args.Add(id2datatypes[32]);
								m_Account_OnReqMsgList.args = Account_OnReqMsgList_args;
						
						sm_Account.methods[m_Account_OnReqMsgList.name] = m_Account_OnReqMsgList;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqMsgList.aliasID] = m_Account_OnReqMsgList;
									
						// OnReqNameCard: utype 67, alias 44, taking NAME_CARD (23) and UINT32 (4).
						// OnSetNameCard further down has exactly the same two-entry shape.
						Method m_Account_OnReqNameCard = new Method();
			m_Account_OnReqNameCard.name = "OnReqNameCard";
			m_Account_OnReqNameCard.methodUtype = 67;
			m_Account_OnReqNameCard.aliasID = 44;
			
																				List<DATATYPE_BASE> Account_OnReqNameCard_args = new List<DATATYPE_BASE>();
												Account_OnReqNameCard_args.Add(id2datatypes[23]);
												Account_OnReqNameCard_args.Add(id2datatypes[4]);
								m_Account_OnReqNameCard.args = Account_OnReqNameCard_args;
						
						sm_Account.methods[m_Account_OnReqNameCard.name] = m_Account_OnReqNameCard;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqNameCard.aliasID] = m_Account_OnReqNameCard;
									
						// OnReqSpriteHomePage: utype 74, alias 45, with four composite arguments:
						// NAME_CARD (23), STEP_ITEM_LIST (26), ALBUM_ITEM_LIST (28) and
						// SPRITE_COMMENT_LIST (30). OnSearchSomeOneSuccess has the same four, in
						// the same order.
						Method m_Account_OnReqSpriteHomePage = new Method();
			m_Account_OnReqSpriteHomePage.name = "OnReqSpriteHomePage";
			m_Account_OnReqSpriteHomePage.methodUtype = 74;
			m_Account_OnReqSpriteHomePage.aliasID = 45;
			
																				List<DATATYPE_BASE> Account_OnReqSpriteHomePage_args = new List<DATATYPE_BASE>();
												Account_OnReqSpriteHomePage_args.Add(id2datatypes[23]);
												Account_OnReqSpriteHomePage_args.Add(id2datatypes[26]);
												Account_OnReqSpriteHomePage_args.Add(id2datatypes[28]);
												Account_OnReqSpriteHomePage_args.Add(id2datatypes[30]);
								m_Account_OnReqSpriteHomePage.args = Account_OnReqSpriteHomePage_args;
						
						sm_Account.methods[m_Account_OnReqSpriteHomePage.name] = m_Account_OnReqSpriteHomePage;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqSpriteHomePage.aliasID] = m_Account_OnReqSpriteHomePage;
									
						// OnReqSpriteList: utype 73, alias 46, taking ENTITY_ID (8), which shares
						// the INT32 instance, followed by SPRITE_LIST (36).
						Method m_Account_OnReqSpriteList = new Method();
			m_Account_OnReqSpriteList.name = "OnReqSpriteList";
			m_Account_OnReqSpriteList.methodUtype = 73;
			m_Account_OnReqSpriteList.aliasID = 46;
			
																				List<DATATYPE_BASE> Account_OnReqSpriteList_args = new List<DATATYPE_BASE>();
												Account_OnReqSpriteList_args.Add(id2datatypes[8]);
												Account_OnReqSpriteList_args.Add(id2datatypes[36]);
								m_Account_OnReqSpriteList.args = Account_OnReqSpriteList_args;
						
						sm_Account.methods[m_Account_OnReqSpriteList.name] = m_Account_OnReqSpriteList;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqSpriteList.aliasID] = m_Account_OnReqSpriteList;
									
						// OnReqWechatPayOrder: utype 76, alias 47, with six UNICODE arguments. All
						// six entries are the same id 12 instance.
						Method m_Account_OnReqWechatPayOrder = new Method();
			m_Account_OnReqWechatPayOrder.name = "OnReqWechatPayOrder";
			m_Account_OnReqWechatPayOrder.methodUtype = 76;
			m_Account_OnReqWechatPayOrder.aliasID = 47;
			
																				List<DATATYPE_BASE> Account_OnReqWechatPayOrder_args = new List<DATATYPE_BASE>();
												Account_OnReqWechatPayOrder_args.Add(id2datatypes[12]);
												Account_OnReqWechatPayOrder_args.Add(id2datatypes[12]);
												Account_OnReqWechatPayOrder_args.Add(id2datatypes[12]);
												Account_OnReqWechatPayOrder_args.Add(id2datatypes[12]);
												Account_OnReqWechatPayOrder_args.Add(id2datatypes[12]);
												Account_OnReqWechatPayOrder_args.Add(id2datatypes[12]);
								m_Account_OnReqWechatPayOrder.args = Account_OnReqWechatPayOrder_args;
						
						sm_Account.methods[m_Account_OnReqWechatPayOrder.name] = m_Account_OnReqWechatPayOrder;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnReqWechatPayOrder.aliasID] = m_Account_OnReqWechatPayOrder;
									
						// OnResetMyData: utype 120, alias 48, with an empty argument list.
						Method m_Account_OnResetMyData = new Method();
			m_Account_OnResetMyData.name = "OnResetMyData";
			m_Account_OnResetMyData.methodUtype = 120;
			m_Account_OnResetMyData.aliasID = 48;
			
																				List<DATATYPE_BASE> Account_OnResetMyData_args = new List<DATATYPE_BASE>();
													m_Account_OnResetMyData.args = Account_OnResetMyData_args;
						
						sm_Account.methods[m_Account_OnResetMyData.name] = m_Account_OnResetMyData;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnResetMyData.aliasID] = m_Account_OnResetMyData;
									
						// OnResetWatchDog: utype 66, alias 49, with an empty argument list.
						Method m_Account_OnResetWatchDog = new Method();
			m_Account_OnResetWatchDog.name = "OnResetWatchDog";
			m_Account_OnResetWatchDog.methodUtype = 66;
			m_Account_OnResetWatchDog.aliasID = 49;
			
																				List<DATATYPE_BASE> Account_OnResetWatchDog_args = new List<DATATYPE_BASE>();
													m_Account_OnResetWatchDog.args = Account_OnResetWatchDog_args;
						
						sm_Account.methods[m_Account_OnResetWatchDog.name] = m_Account_OnResetWatchDog;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnResetWatchDog.aliasID] = m_Account_OnResetWatchDog;
									
						// OnSearchSomeOneFailed: utype 91, alias 50, no arguments. Its success
						// counterpart takes utype 90 and four arguments.
						Method m_Account_OnSearchSomeOneFailed = new Method();
			m_Account_OnSearchSomeOneFailed.name = "OnSearchSomeOneFailed";
			m_Account_OnSearchSomeOneFailed.methodUtype = 91;
			m_Account_OnSearchSomeOneFailed.aliasID = 50;
			
																				List<DATATYPE_BASE> Account_OnSearchSomeOneFailed_args = new List<DATATYPE_BASE>();
													m_Account_OnSearchSomeOneFailed.args = Account_OnSearchSomeOneFailed_args;
						
						sm_Account.methods[m_Account_OnSearchSomeOneFailed.name] = m_Account_OnSearchSomeOneFailed;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSearchSomeOneFailed.aliasID] = m_Account_OnSearchSomeOneFailed;
									
						// OnSearchSomeOneSuccess: utype 90, alias 51, with the four composite
						// arguments NAME_CARD, STEP_ITEM_LIST, ALBUM_ITEM_LIST and
						// SPRITE_COMMENT_LIST.
						Method m_Account_OnSearchSomeOneSuccess = new Method();
			m_Account_OnSearchSomeOneSuccess.name = "OnSearchSomeOneSuccess";
			m_Account_OnSearchSomeOneSuccess.methodUtype = 90;
			m_Account_OnSearchSomeOneSuccess.aliasID = 51;
			
																				List<DATATYPE_BASE> Account_OnSearchSomeOneSuccess_args = new List<DATATYPE_BASE>();
												Account_OnSearchSomeOneSuccess_args.Add(id2datatypes[23]);
												Account_OnSearchSomeOneSuccess_args.Add(id2datatypes[26]);
												Account_OnSearchSomeOneSuccess_args.Add(id2datatypes[28]);
												Account_OnSearchSomeOneSuccess_args.Add(id2datatypes[30]);
								m_Account_OnSearchSomeOneSuccess.args = Account_OnSearchSomeOneSuccess_args;
						
						sm_Account.methods[m_Account_OnSearchSomeOneSuccess.name] = m_Account_OnSearchSomeOneSuccess;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSearchSomeOneSuccess.aliasID] = m_Account_OnSearchSomeOneSuccess;
									
						// OnSendGift: utype 124, alias 52, with an empty argument list.
						Method m_Account_OnSendGift = new Method();
			m_Account_OnSendGift.name = "OnSendGift";
			m_Account_OnSendGift.methodUtype = 124;
			m_Account_OnSendGift.aliasID = 52;
			
																				List<DATATYPE_BASE> Account_OnSendGift_args = new List<DATATYPE_BASE>();
													m_Account_OnSendGift.args = Account_OnSendGift_args;
						
						sm_Account.methods[m_Account_OnSendGift.name] = m_Account_OnSendGift;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSendGift.aliasID] = m_Account_OnSendGift;
									
						// OnSetApplyFee: utype 126, alias 53, no arguments. 126 is the highest
						// utype given to any method in this module.
						Method m_Account_OnSetApplyFee = new Method();
			m_Account_OnSetApplyFee.name = "OnSetApplyFee";
			m_Account_OnSetApplyFee.methodUtype = 126;
			m_Account_OnSetApplyFee.aliasID = 53;
			
																				List<DATATYPE_BASE> Account_OnSetApplyFee_args = new List<DATATYPE_BASE>();
													m_Account_OnSetApplyFee.args = Account_OnSetApplyFee_args;
						
						sm_Account.methods[m_Account_OnSetApplyFee.name] = m_Account_OnSetApplyFee;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSetApplyFee.aliasID] = m_Account_OnSetApplyFee;
									
						// OnSetInviter: utype 78, alias 54, one BOOL argument (id 2).
						Method m_Account_OnSetInviter = new Method();
			m_Account_OnSetInviter.name = "OnSetInviter";
			m_Account_OnSetInviter.methodUtype = 78;
			m_Account_OnSetInviter.aliasID = 54;
			
																				List<DATATYPE_BASE> Account_OnSetInviter_args = new List<DATATYPE_BASE>();
												Account_OnSetInviter_args.Add(id2datatypes[2]);
								m_Account_OnSetInviter.args = Account_OnSetInviter_args;
						
						sm_Account.methods[m_Account_OnSetInviter.name] = m_Account_OnSetInviter;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSetInviter.aliasID] = m_Account_OnSetInviter;
									
						// OnSetNameCard: utype 68, alias 55, taking NAME_CARD (23) and UINT32 (4),
						// the same list shape as OnReqNameCard.
						Method m_Account_OnSetNameCard = new Method();
			m_Account_OnSetNameCard.name = "OnSetNameCard";
			m_Account_OnSetNameCard.methodUtype = 68;
			m_Account_OnSetNameCard.aliasID = 55;
			
																				List<DATATYPE_BASE> Account_OnSetNameCard_args = new List<DATATYPE_BASE>();
												Account_OnSetNameCard_args.Add(id2datatypes[23]);
												Account_OnSetNameCard_args.Add(id2datatypes[4]);
								m_Account_OnSetNameCard.args = Account_OnSetNameCard_args;
						
						sm_Account.methods[m_Account_OnSetNameCard.name] = m_Account_OnSetNameCard;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSetNameCard.aliasID] = m_Account_OnSetNameCard;
									
						// OnSetOrderNoticeTel: utype 87, alias 56, one UNICODE argument (id 12).
						Method m_Account_OnSetOrderNoticeTel = new Method();
			m_Account_OnSetOrderNoticeTel.name = "OnSetOrderNoticeTel";
			m_Account_OnSetOrderNoticeTel.methodUtype = 87;
			m_Account_OnSetOrderNoticeTel.aliasID = 56;
			
																				List<DATATYPE_BASE> Account_OnSetOrderNoticeTel_args = new List<DATATYPE_BASE>();
												Account_OnSetOrderNoticeTel_args.Add(id2datatypes[12]);
								m_Account_OnSetOrderNoticeTel.args = Account_OnSetOrderNoticeTel_args;
						
						sm_Account.methods[m_Account_OnSetOrderNoticeTel.name] = m_Account_OnSetOrderNoticeTel;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSetOrderNoticeTel.aliasID] = m_Account_OnSetOrderNoticeTel;
									
						// OnSetServeFee: utype 81, alias 57, with four FLOAT arguments (id 13),
						// matching the base SetServeFee entry for entry.
						Method m_Account_OnSetServeFee = new Method();
			m_Account_OnSetServeFee.name = "OnSetServeFee";
			m_Account_OnSetServeFee.methodUtype = 81;
			m_Account_OnSetServeFee.aliasID = 57;
			
																				List<DATATYPE_BASE> Account_OnSetServeFee_args = new List<DATATYPE_BASE>();
												Account_OnSetServeFee_args.Add(id2datatypes[13]);
												Account_OnSetServeFee_args.Add(id2datatypes[13]);
												Account_OnSetServeFee_args.Add(id2datatypes[13]);
												Account_OnSetServeFee_args.Add(id2datatypes[13]);
								m_Account_OnSetServeFee.args = Account_OnSetServeFee_args;
						
						sm_Account.methods[m_Account_OnSetServeFee.name] = m_Account_OnSetServeFee;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSetServeFee.aliasID] = m_Account_OnSetServeFee;
									
						// OnSetPelveVexNotice: utype 64, alias 58, with an empty argument list.
						Method m_Account_OnSetPelveVexNotice = new Method();
			m_Account_OnSetPelveVexNotice.name = "OnSetPelveVexNotice";
			m_Account_OnSetPelveVexNotice.methodUtype = 64;
			m_Account_OnSetPelveVexNotice.aliasID = 58;
			
																				List<DATATYPE_BASE> Account_OnSetPelveVexNotice_args = new List<DATATYPE_BASE>();
													m_Account_OnSetPelveVexNotice.args = Account_OnSetPelveVexNotice_args;
						
						sm_Account.methods[m_Account_OnSetPelveVexNotice.name] = m_Account_OnSetPelveVexNotice;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSetPelveVexNotice.aliasID] = m_Account_OnSetPelveVexNotice;
									
						// OnShowOrHideSprite: utype 111, alias 59, one BOOL argument (id 2). The
						// base ShowOrHideSprite takes a UNICODE value instead.
						Method m_Account_OnShowOrHideSprite = new Method();
			m_Account_OnShowOrHideSprite.name = "OnShowOrHideSprite";
			m_Account_OnShowOrHideSprite.methodUtype = 111;
			m_Account_OnShowOrHideSprite.aliasID = 59;
			
																				List<DATATYPE_BASE> Account_OnShowOrHideSprite_args = new List<DATATYPE_BASE>();
												Account_OnShowOrHideSprite_args.Add(id2datatypes[2]);
								m_Account_OnShowOrHideSprite.args = Account_OnShowOrHideSprite_args;
						
						sm_Account.methods[m_Account_OnShowOrHideSprite.name] = m_Account_OnShowOrHideSprite;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnShowOrHideSprite.aliasID] = m_Account_OnShowOrHideSprite;
									
						// OnSignIn: utype 121, alias 60, taking BOOL (2) then FLOAT (13).
						Method m_Account_OnSignIn = new Method();
			m_Account_OnSignIn.name = "OnSignIn";
			m_Account_OnSignIn.methodUtype = 121;
			m_Account_OnSignIn.aliasID = 60;
			
																				List<DATATYPE_BASE> Account_OnSignIn_args = new List<DATATYPE_BASE>();
												Account_OnSignIn_args.Add(id2datatypes[2]);
												Account_OnSignIn_args.Add(id2datatypes[13]);
								m_Account_OnSignIn.args = Account_OnSignIn_args;
						
						sm_Account.methods[m_Account_OnSignIn.name] = m_Account_OnSignIn;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSignIn.aliasID] = m_Account_OnSignIn;
									
						// OnSpriteAcceptOrder: utype 96, alias 61, one ORDER_DATA argument (id
						// 22).
						Method m_Account_OnSpriteAcceptOrder = new Method();
			m_Account_OnSpriteAcceptOrder.name = "OnSpriteAcceptOrder";
			m_Account_OnSpriteAcceptOrder.methodUtype = 96;
			m_Account_OnSpriteAcceptOrder.aliasID = 61;
			
																				List<DATATYPE_BASE> Account_OnSpriteAcceptOrder_args = new List<DATATYPE_BASE>();
												Account_OnSpriteAcceptOrder_args.Add(id2datatypes[22]);
								m_Account_OnSpriteAcceptOrder.args = Account_OnSpriteAcceptOrder_args;
						
						sm_Account.methods[m_Account_OnSpriteAcceptOrder.name] = m_Account_OnSpriteAcceptOrder;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSpriteAcceptOrder.aliasID] = m_Account_OnSpriteAcceptOrder;
									
						// OnSwitchSpriteState: utype 80, alias 62, one BOOL argument (id 2), like
						// the base SwitchSpriteState.
						Method m_Account_OnSwitchSpriteState = new Method();
			m_Account_OnSwitchSpriteState.name = "OnSwitchSpriteState";
			m_Account_OnSwitchSpriteState.methodUtype = 80;
			m_Account_OnSwitchSpriteState.aliasID = 62;
			
																				List<DATATYPE_BASE> Account_OnSwitchSpriteState_args = new List<DATATYPE_BASE>();
												Account_OnSwitchSpriteState_args.Add(id2datatypes[2]);
								m_Account_OnSwitchSpriteState.args = Account_OnSwitchSpriteState_args;
						
						sm_Account.methods[m_Account_OnSwitchSpriteState.name] = m_Account_OnSwitchSpriteState;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnSwitchSpriteState.aliasID] = m_Account_OnSwitchSpriteState;
									
						// OnUpdateAvatar: utype 69, alias 63, one UNICODE argument (id 12).
						Method m_Account_OnUpdateAvatar = new Method();
			m_Account_OnUpdateAvatar.name = "OnUpdateAvatar";
			m_Account_OnUpdateAvatar.methodUtype = 69;
			m_Account_OnUpdateAvatar.aliasID = 63;
			
																				List<DATATYPE_BASE> Account_OnUpdateAvatar_args = new List<DATATYPE_BASE>();
												Account_OnUpdateAvatar_args.Add(id2datatypes[12]);
								m_Account_OnUpdateAvatar.args = Account_OnUpdateAvatar_args;
						
						sm_Account.methods[m_Account_OnUpdateAvatar.name] = m_Account_OnUpdateAvatar;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnUpdateAvatar.aliasID] = m_Account_OnUpdateAvatar;
									
						// OnUploadOnePhoto: utype 117, alias 64, no arguments. It is the last
						// aliased method, so this module's idmethods ends with keys 0 to 64, which
						// is 65 entries.
						Method m_Account_OnUploadOnePhoto = new Method();
			m_Account_OnUploadOnePhoto.name = "OnUploadOnePhoto";
			m_Account_OnUploadOnePhoto.methodUtype = 117;
			m_Account_OnUploadOnePhoto.aliasID = 64;
			
																				List<DATATYPE_BASE> Account_OnUploadOnePhoto_args = new List<DATATYPE_BASE>();
													m_Account_OnUploadOnePhoto.args = Account_OnUploadOnePhoto_args;
						
						sm_Account.methods[m_Account_OnUploadOnePhoto.name] = m_Account_OnUploadOnePhoto;
						sm_Account.useMethodDescrAlias = true;
				sm_Account.idmethods[(UInt16)m_Account_OnUploadOnePhoto.aliasID] = m_Account_OnUploadOnePhoto;
									
						// Starts the base group. AddAvatarToPool takes utype 9 and one UNICODE
						// argument (id 12). These blocks register into base_methods and
						// idbase_methods instead of idmethods.
						Method m_Account_AddAvatarToPool = new Method();
			m_Account_AddAvatarToPool.name = "AddAvatarToPool";
			m_Account_AddAvatarToPool.methodUtype = 9;
			// -1 marks the methods that are kept out of idmethods. They are never cast to UInt16,
			// where -1 would have become 65535.
			m_Account_AddAvatarToPool.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_AddAvatarToPool_args = new List<DATATYPE_BASE>();
												Account_AddAvatarToPool_args.Add(id2datatypes[12]);
								m_Account_AddAvatarToPool.args = Account_AddAvatarToPool_args;
						
						sm_Account.methods[m_Account_AddAvatarToPool.name] = m_Account_AddAvatarToPool;
						// The base_methods key is a string literal that repeats the name set
						// above. If the name is changed without this literal, the two tables will
						// disagree.
						sm_Account.base_methods["AddAvatarToPool"] = m_Account_AddAvatarToPool;
						// Keyed by utype rather than alias, because every base method shares alias
						// -1 and an alias key would collapse them into one entry. Utypes 1 to 61
						// are each used once, so no entry overwrites another.
						sm_Account.idbase_methods[m_Account_AddAvatarToPool.methodUtype] = m_Account_AddAvatarToPool;
								
						// AddOneFootStep: utype 29, with two UNICODE arguments (id 12 twice).
						Method m_Account_AddOneFootStep = new Method();
			m_Account_AddOneFootStep.name = "AddOneFootStep";
			m_Account_AddOneFootStep.methodUtype = 29;
			m_Account_AddOneFootStep.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_AddOneFootStep_args = new List<DATATYPE_BASE>();
												Account_AddOneFootStep_args.Add(id2datatypes[12]);
												Account_AddOneFootStep_args.Add(id2datatypes[12]);
								m_Account_AddOneFootStep.args = Account_AddOneFootStep_args;
						
						sm_Account.methods[m_Account_AddOneFootStep.name] = m_Account_AddOneFootStep;
						sm_Account.base_methods["AddOneFootStep"] = m_Account_AddOneFootStep;
						sm_Account.idbase_methods[m_Account_AddOneFootStep.methodUtype] = m_Account_AddOneFootStep;
								
						// ApplyForSprite: utype 11, with five arguments: three UNICODE (12)
						// followed by two BOOL (2).
						Method m_Account_ApplyForSprite = new Method();
			m_Account_ApplyForSprite.name = "ApplyForSprite";
			m_Account_ApplyForSprite.methodUtype = 11;
			m_Account_ApplyForSprite.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ApplyForSprite_args = new List<DATATYPE_BASE>();
												Account_ApplyForSprite_args.Add(id2datatypes[12]);
												Account_ApplyForSprite_args.Add(id2datatypes[12]);
												Account_ApplyForSprite_args.Add(id2datatypes[12]);
												Account_ApplyForSprite_args.Add(id2datatypes[2]);
												Account_ApplyForSprite_args.Add(id2datatypes[2]);
								m_Account_ApplyForSprite.args = Account_ApplyForSprite_args;
						
						sm_Account.methods[m_Account_ApplyForSprite.name] = m_Account_ApplyForSprite;
						sm_Account.base_methods["ApplyForSprite"] = m_Account_ApplyForSprite;
						sm_Account.idbase_methods[m_Account_ApplyForSprite.methodUtype] = m_Account_ApplyForSprite;
								
						// ApplyForSpriteFree: utype 12. Its five argument types are identical to
						// ApplyForSprite's, but the list is a separate object, so editing one
						// leaves the other unchanged.
						Method m_Account_ApplyForSpriteFree = new Method();
			m_Account_ApplyForSpriteFree.name = "ApplyForSpriteFree";
			m_Account_ApplyForSpriteFree.methodUtype = 12;
			m_Account_ApplyForSpriteFree.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ApplyForSpriteFree_args = new List<DATATYPE_BASE>();
												Account_ApplyForSpriteFree_args.Add(id2datatypes[12]);
												Account_ApplyForSpriteFree_args.Add(id2datatypes[12]);
												Account_ApplyForSpriteFree_args.Add(id2datatypes[12]);
												Account_ApplyForSpriteFree_args.Add(id2datatypes[2]);
												Account_ApplyForSpriteFree_args.Add(id2datatypes[2]);
								m_Account_ApplyForSpriteFree.args = Account_ApplyForSpriteFree_args;
						
						sm_Account.methods[m_Account_ApplyForSpriteFree.name] = m_Account_ApplyForSpriteFree;
						sm_Account.base_methods["ApplyForSpriteFree"] = m_Account_ApplyForSpriteFree;
						sm_Account.idbase_methods[m_Account_ApplyForSpriteFree.methodUtype] = m_Account_ApplyForSpriteFree;
								
						// ApplyLevelUp: utype 22, with two BOOL arguments (id 2).
						Method m_Account_ApplyLevelUp = new Method();
			m_Account_ApplyLevelUp.name = "ApplyLevelUp";
			m_Account_ApplyLevelUp.methodUtype = 22;
			m_Account_ApplyLevelUp.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ApplyLevelUp_args = new List<DATATYPE_BASE>();
												Account_ApplyLevelUp_args.Add(id2datatypes[2]);
												Account_ApplyLevelUp_args.Add(id2datatypes[2]);
								m_Account_ApplyLevelUp.args = Account_ApplyLevelUp_args;
						
						sm_Account.methods[m_Account_ApplyLevelUp.name] = m_Account_ApplyLevelUp;
						sm_Account.base_methods["ApplyLevelUp"] = m_Account_ApplyLevelUp;
						sm_Account.idbase_methods[m_Account_ApplyLevelUp.methodUtype] = m_Account_ApplyLevelUp;
								
						// BindTel: utype 58, with two UNICODE arguments (id 12).
						Method m_Account_BindTel = new Method();
			m_Account_BindTel.name = "BindTel";
			m_Account_BindTel.methodUtype = 58;
			m_Account_BindTel.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_BindTel_args = new List<DATATYPE_BASE>();
												Account_BindTel_args.Add(id2datatypes[12]);
												Account_BindTel_args.Add(id2datatypes[12]);
								m_Account_BindTel.args = Account_BindTel_args;
						
						sm_Account.methods[m_Account_BindTel.name] = m_Account_BindTel;
						sm_Account.base_methods["BindTel"] = m_Account_BindTel;
						sm_Account.idbase_methods[m_Account_BindTel.methodUtype] = m_Account_BindTel;
								
						// BrushCommentForSprite: utype 48, with four UNICODE arguments (id 12).
						Method m_Account_BrushCommentForSprite = new Method();
			m_Account_BrushCommentForSprite.name = "BrushCommentForSprite";
			m_Account_BrushCommentForSprite.methodUtype = 48;
			m_Account_BrushCommentForSprite.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_BrushCommentForSprite_args = new List<DATATYPE_BASE>();
												Account_BrushCommentForSprite_args.Add(id2datatypes[12]);
												Account_BrushCommentForSprite_args.Add(id2datatypes[12]);
												Account_BrushCommentForSprite_args.Add(id2datatypes[12]);
												Account_BrushCommentForSprite_args.Add(id2datatypes[12]);
								m_Account_BrushCommentForSprite.args = Account_BrushCommentForSprite_args;
						
						sm_Account.methods[m_Account_BrushCommentForSprite.name] = m_Account_BrushCommentForSprite;
						sm_Account.base_methods["BrushCommentForSprite"] = m_Account_BrushCommentForSprite;
						sm_Account.idbase_methods[m_Account_BrushCommentForSprite.methodUtype] = m_Account_BrushCommentForSprite;
								
						// BuyFlame: utype 34, with three BOOL arguments (id 2).
						Method m_Account_BuyFlame = new Method();
			m_Account_BuyFlame.name = "BuyFlame";
			m_Account_BuyFlame.methodUtype = 34;
			m_Account_BuyFlame.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_BuyFlame_args = new List<DATATYPE_BASE>();
												Account_BuyFlame_args.Add(id2datatypes[2]);
												Account_BuyFlame_args.Add(id2datatypes[2]);
												Account_BuyFlame_args.Add(id2datatypes[2]);
								m_Account_BuyFlame.args = Account_BuyFlame_args;
						
						sm_Account.methods[m_Account_BuyFlame.name] = m_Account_BuyFlame;
						sm_Account.base_methods["BuyFlame"] = m_Account_BuyFlame;
						sm_Account.idbase_methods[m_Account_BuyFlame.methodUtype] = m_Account_BuyFlame;
								
						// CallWatchDog: utype 4, with an empty argument list.
						Method m_Account_CallWatchDog = new Method();
			m_Account_CallWatchDog.name = "CallWatchDog";
			m_Account_CallWatchDog.methodUtype = 4;
			m_Account_CallWatchDog.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_CallWatchDog_args = new List<DATATYPE_BASE>();
													m_Account_CallWatchDog.args = Account_CallWatchDog_args;
						
						sm_Account.methods[m_Account_CallWatchDog.name] = m_Account_CallWatchDog;
						sm_Account.base_methods["CallWatchDog"] = m_Account_CallWatchDog;
						sm_Account.idbase_methods[m_Account_CallWatchDog.methodUtype] = m_Account_CallWatchDog;
								
						// CashIn: utype 21, taking FLOAT (13) then BOOL (2).
						Method m_Account_CashIn = new Method();
			m_Account_CashIn.name = "CashIn";
			m_Account_CashIn.methodUtype = 21;
			m_Account_CashIn.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_CashIn_args = new List<DATATYPE_BASE>();
												Account_CashIn_args.Add(id2datatypes[13]);
												Account_CashIn_args.Add(id2datatypes[2]);
								m_Account_CashIn.args = Account_CashIn_args;
						
						sm_Account.methods[m_Account_CashIn.name] = m_Account_CashIn;
						sm_Account.base_methods["CashIn"] = m_Account_CashIn;
						sm_Account.idbase_methods[m_Account_CashIn.methodUtype] = m_Account_CashIn;
								
						// CashOut: utype 42, one FLOAT argument (id 13).
						Method m_Account_CashOut = new Method();
			m_Account_CashOut.name = "CashOut";
			m_Account_CashOut.methodUtype = 42;
			m_Account_CashOut.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_CashOut_args = new List<DATATYPE_BASE>();
												Account_CashOut_args.Add(id2datatypes[13]);
								m_Account_CashOut.args = Account_CashOut_args;
						
						sm_Account.methods[m_Account_CashOut.name] = m_Account_CashOut;
						sm_Account.base_methods["CashOut"] = m_Account_CashOut;
						sm_Account.idbase_methods[m_Account_CashOut.methodUtype] = m_Account_CashOut;
								
						// ChangeOrderNoticeType: utype 27, one BOOL argument (id 2).
						Method m_Account_ChangeOrderNoticeType = new Method();
			m_Account_ChangeOrderNoticeType.name = "ChangeOrderNoticeType";
			m_Account_ChangeOrderNoticeType.methodUtype = 27;
			m_Account_ChangeOrderNoticeType.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ChangeOrderNoticeType_args = new List<DATATYPE_BASE>();
												Account_ChangeOrderNoticeType_args.Add(id2datatypes[2]);
								m_Account_ChangeOrderNoticeType.args = Account_ChangeOrderNoticeType_args;
						
						sm_Account.methods[m_Account_ChangeOrderNoticeType.name] = m_Account_ChangeOrderNoticeType;
						sm_Account.base_methods["ChangeOrderNoticeType"] = m_Account_ChangeOrderNoticeType;
						sm_Account.idbase_methods[m_Account_ChangeOrderNoticeType.methodUtype] = m_Account_ChangeOrderNoticeType;
								
						// CommentOrder: utype 38, taking BOOL (2) then UNICODE (12), two arguments
						// where OnCommentOrder has three.
						Method m_Account_CommentOrder = new Method();
			m_Account_CommentOrder.name = "CommentOrder";
			m_Account_CommentOrder.methodUtype = 38;
			m_Account_CommentOrder.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_CommentOrder_args = new List<DATATYPE_BASE>();
												Account_CommentOrder_args.Add(id2datatypes[2]);
												Account_CommentOrder_args.Add(id2datatypes[12]);
								m_Account_CommentOrder.args = Account_CommentOrder_args;
						
						sm_Account.methods[m_Account_CommentOrder.name] = m_Account_CommentOrder;
						sm_Account.base_methods["CommentOrder"] = m_Account_CommentOrder;
						sm_Account.idbase_methods[m_Account_CommentOrder.methodUtype] = m_Account_CommentOrder;
								
						// Complain: utype 40, one UID argument (id 5, the UINT64 instance).
						Method m_Account_Complain = new Method();
			m_Account_Complain.name = "Complain";
			m_Account_Complain.methodUtype = 40;
			m_Account_Complain.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_Complain_args = new List<DATATYPE_BASE>();
												Account_Complain_args.Add(id2datatypes[5]);
								m_Account_Complain.args = Account_Complain_args;
						
						sm_Account.methods[m_Account_Complain.name] = m_Account_Complain;
						sm_Account.base_methods["Complain"] = m_Account_Complain;
						sm_Account.idbase_methods[m_Account_Complain.methodUtype] = m_Account_Complain;
								
						// DelFromIllegalList: utype 45, one UID argument (id 5).
						Method m_Account_DelFromIllegalList = new Method();
			m_Account_DelFromIllegalList.name = "DelFromIllegalList";
			m_Account_DelFromIllegalList.methodUtype = 45;
			m_Account_DelFromIllegalList.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_DelFromIllegalList_args = new List<DATATYPE_BASE>();
												Account_DelFromIllegalList_args.Add(id2datatypes[5]);
								m_Account_DelFromIllegalList.args = Account_DelFromIllegalList_args;
						
						sm_Account.methods[m_Account_DelFromIllegalList.name] = m_Account_DelFromIllegalList;
						sm_Account.base_methods["DelFromIllegalList"] = m_Account_DelFromIllegalList;
						sm_Account.idbase_methods[m_Account_DelFromIllegalList.methodUtype] = m_Account_DelFromIllegalList;
								
						// DeleteOnePhoto: utype 54, one BOOL argument (id 2).
						Method m_Account_DeleteOnePhoto = new Method();
			m_Account_DeleteOnePhoto.name = "DeleteOnePhoto";
			m_Account_DeleteOnePhoto.methodUtype = 54;
			m_Account_DeleteOnePhoto.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_DeleteOnePhoto_args = new List<DATATYPE_BASE>();
												Account_DeleteOnePhoto_args.Add(id2datatypes[2]);
								m_Account_DeleteOnePhoto.args = Account_DeleteOnePhoto_args;
						
						sm_Account.methods[m_Account_DeleteOnePhoto.name] = m_Account_DeleteOnePhoto;
						sm_Account.base_methods["DeleteOnePhoto"] = m_Account_DeleteOnePhoto;
						sm_Account.idbase_methods[m_Account_DeleteOnePhoto.methodUtype] = m_Account_DeleteOnePhoto;
								
						// FinishOrder: utype 37, with an empty argument list.
						Method m_Account_FinishOrder = new Method();
			m_Account_FinishOrder.name = "FinishOrder";
			m_Account_FinishOrder.methodUtype = 37;
			m_Account_FinishOrder.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_FinishOrder_args = new List<DATATYPE_BASE>();
													m_Account_FinishOrder.args = Account_FinishOrder_args;
						
						sm_Account.methods[m_Account_FinishOrder.name] = m_Account_FinishOrder;
						sm_Account.base_methods["FinishOrder"] = m_Account_FinishOrder;
						sm_Account.idbase_methods[m_Account_FinishOrder.methodUtype] = m_Account_FinishOrder;
								
						// FirstCharge: utype 51, taking FLOAT (13) then BOOL (2), the reverse of
						// OnFirstCharge.
						Method m_Account_FirstCharge = new Method();
			m_Account_FirstCharge.name = "FirstCharge";
			m_Account_FirstCharge.methodUtype = 51;
			m_Account_FirstCharge.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_FirstCharge_args = new List<DATATYPE_BASE>();
												Account_FirstCharge_args.Add(id2datatypes[13]);
												Account_FirstCharge_args.Add(id2datatypes[2]);
								m_Account_FirstCharge.args = Account_FirstCharge_args;
						
						sm_Account.methods[m_Account_FirstCharge.name] = m_Account_FirstCharge;
						sm_Account.base_methods["FirstCharge"] = m_Account_FirstCharge;
						sm_Account.idbase_methods[m_Account_FirstCharge.methodUtype] = m_Account_FirstCharge;
								
						// GenPelveVexOrder: utype 35, with four arguments: UID (5), BOOL (2), BOOL
						// (2) and UNICODE (12).
						Method m_Account_GenPelveVexOrder = new Method();
			m_Account_GenPelveVexOrder.name = "GenPelveVexOrder";
			m_Account_GenPelveVexOrder.methodUtype = 35;
			m_Account_GenPelveVexOrder.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_GenPelveVexOrder_args = new List<DATATYPE_BASE>();
												Account_GenPelveVexOrder_args.Add(id2datatypes[5]);
												Account_GenPelveVexOrder_args.Add(id2datatypes[2]);
												Account_GenPelveVexOrder_args.Add(id2datatypes[2]);
												Account_GenPelveVexOrder_args.Add(id2datatypes[12]);
								m_Account_GenPelveVexOrder.args = Account_GenPelveVexOrder_args;
						
						sm_Account.methods[m_Account_GenPelveVexOrder.name] = m_Account_GenPelveVexOrder;
						sm_Account.base_methods["GenPelveVexOrder"] = m_Account_GenPelveVexOrder;
						sm_Account.idbase_methods[m_Account_GenPelveVexOrder.methodUtype] = m_Account_GenPelveVexOrder;
								
						// GetApplyFee: utype 60, one BOOL argument (id 2).
						Method m_Account_GetApplyFee = new Method();
			m_Account_GetApplyFee.name = "GetApplyFee";
			m_Account_GetApplyFee.methodUtype = 60;
			m_Account_GetApplyFee.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_GetApplyFee_args = new List<DATATYPE_BASE>();
												Account_GetApplyFee_args.Add(id2datatypes[2]);
								m_Account_GetApplyFee.args = Account_GetApplyFee_args;
						
						sm_Account.methods[m_Account_GetApplyFee.name] = m_Account_GetApplyFee;
						sm_Account.base_methods["GetApplyFee"] = m_Account_GetApplyFee;
						sm_Account.idbase_methods[m_Account_GetApplyFee.methodUtype] = m_Account_GetApplyFee;
								
						// GetFootSteps: utype 30, one UINT16 argument (id 3).
						Method m_Account_GetFootSteps = new Method();
			m_Account_GetFootSteps.name = "GetFootSteps";
			m_Account_GetFootSteps.methodUtype = 30;
			m_Account_GetFootSteps.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_GetFootSteps_args = new List<DATATYPE_BASE>();
												Account_GetFootSteps_args.Add(id2datatypes[3]);
								m_Account_GetFootSteps.args = Account_GetFootSteps_args;
						
						sm_Account.methods[m_Account_GetFootSteps.name] = m_Account_GetFootSteps;
						sm_Account.base_methods["GetFootSteps"] = m_Account_GetFootSteps;
						sm_Account.idbase_methods[m_Account_GetFootSteps.methodUtype] = m_Account_GetFootSteps;
								
						// GetRandomAvatarFromPool: utype 10, with an empty argument list.
						Method m_Account_GetRandomAvatarFromPool = new Method();
			m_Account_GetRandomAvatarFromPool.name = "GetRandomAvatarFromPool";
			m_Account_GetRandomAvatarFromPool.methodUtype = 10;
			m_Account_GetRandomAvatarFromPool.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_GetRandomAvatarFromPool_args = new List<DATATYPE_BASE>();
													m_Account_GetRandomAvatarFromPool.args = Account_GetRandomAvatarFromPool_args;
						
						sm_Account.methods[m_Account_GetRandomAvatarFromPool.name] = m_Account_GetRandomAvatarFromPool;
						sm_Account.base_methods["GetRandomAvatarFromPool"] = m_Account_GetRandomAvatarFromPool;
						sm_Account.idbase_methods[m_Account_GetRandomAvatarFromPool.methodUtype] = m_Account_GetRandomAvatarFromPool;
								
						// GetPelveVexNotice: utype 2, with an empty argument list.
						Method m_Account_GetPelveVexNotice = new Method();
			m_Account_GetPelveVexNotice.name = "GetPelveVexNotice";
			m_Account_GetPelveVexNotice.methodUtype = 2;
			m_Account_GetPelveVexNotice.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_GetPelveVexNotice_args = new List<DATATYPE_BASE>();
													m_Account_GetPelveVexNotice.args = Account_GetPelveVexNotice_args;
						
						sm_Account.methods[m_Account_GetPelveVexNotice.name] = m_Account_GetPelveVexNotice;
						sm_Account.base_methods["GetPelveVexNotice"] = m_Account_GetPelveVexNotice;
						sm_Account.idbase_methods[m_Account_GetPelveVexNotice.methodUtype] = m_Account_GetPelveVexNotice;
								
						// Hello: utype 1, the lowest utype in the module, with an empty argument
						// list.
						Method m_Account_Hello = new Method();
			m_Account_Hello.name = "Hello";
			m_Account_Hello.methodUtype = 1;
			m_Account_Hello.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_Hello_args = new List<DATATYPE_BASE>();
													m_Account_Hello.args = Account_Hello_args;
						
						sm_Account.methods[m_Account_Hello.name] = m_Account_Hello;
						sm_Account.base_methods["Hello"] = m_Account_Hello;
						sm_Account.idbase_methods[m_Account_Hello.methodUtype] = m_Account_Hello;
								
						// ILikeThisPhoto: utype 55, taking UID (5) then BOOL (2).
						Method m_Account_ILikeThisPhoto = new Method();
			m_Account_ILikeThisPhoto.name = "ILikeThisPhoto";
			m_Account_ILikeThisPhoto.methodUtype = 55;
			m_Account_ILikeThisPhoto.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ILikeThisPhoto_args = new List<DATATYPE_BASE>();
												Account_ILikeThisPhoto_args.Add(id2datatypes[5]);
												Account_ILikeThisPhoto_args.Add(id2datatypes[2]);
								m_Account_ILikeThisPhoto.args = Account_ILikeThisPhoto_args;
						
						sm_Account.methods[m_Account_ILikeThisPhoto.name] = m_Account_ILikeThisPhoto;
						sm_Account.base_methods["ILikeThisPhoto"] = m_Account_ILikeThisPhoto;
						sm_Account.idbase_methods[m_Account_ILikeThisPhoto.methodUtype] = m_Account_ILikeThisPhoto;
								
						// ModifyCharacter: utype 25, one UNICODE argument (id 12).
						Method m_Account_ModifyCharacter = new Method();
			m_Account_ModifyCharacter.name = "ModifyCharacter";
			m_Account_ModifyCharacter.methodUtype = 25;
			m_Account_ModifyCharacter.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ModifyCharacter_args = new List<DATATYPE_BASE>();
												Account_ModifyCharacter_args.Add(id2datatypes[12]);
								m_Account_ModifyCharacter.args = Account_ModifyCharacter_args;
						
						sm_Account.methods[m_Account_ModifyCharacter.name] = m_Account_ModifyCharacter;
						sm_Account.base_methods["ModifyCharacter"] = m_Account_ModifyCharacter;
						sm_Account.idbase_methods[m_Account_ModifyCharacter.methodUtype] = m_Account_ModifyCharacter;
								
						// ModifyHomePagePhoto: utype 24, one UNICODE argument (id 12).
						Method m_Account_ModifyHomePagePhoto = new Method();
			m_Account_ModifyHomePagePhoto.name = "ModifyHomePagePhoto";
			m_Account_ModifyHomePagePhoto.methodUtype = 24;
			m_Account_ModifyHomePagePhoto.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ModifyHomePagePhoto_args = new List<DATATYPE_BASE>();
												Account_ModifyHomePagePhoto_args.Add(id2datatypes[12]);
								m_Account_ModifyHomePagePhoto.args = Account_ModifyHomePagePhoto_args;
						
						sm_Account.methods[m_Account_ModifyHomePagePhoto.name] = m_Account_ModifyHomePagePhoto;
						sm_Account.base_methods["ModifyHomePagePhoto"] = m_Account_ModifyHomePagePhoto;
						sm_Account.idbase_methods[m_Account_ModifyHomePagePhoto.methodUtype] = m_Account_ModifyHomePagePhoto;
								
						// ModifyNameCard: utype 26, with six arguments: UNICODE, UNICODE, BOOL,
						// then three more UNICODE. That is one more than SetNameCard.
						Method m_Account_ModifyNameCard = new Method();
			m_Account_ModifyNameCard.name = "ModifyNameCard";
			m_Account_ModifyNameCard.methodUtype = 26;
			m_Account_ModifyNameCard.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ModifyNameCard_args = new List<DATATYPE_BASE>();
												Account_ModifyNameCard_args.Add(id2datatypes[12]);
												Account_ModifyNameCard_args.Add(id2datatypes[12]);
												Account_ModifyNameCard_args.Add(id2datatypes[2]);
												Account_ModifyNameCard_args.Add(id2datatypes[12]);
												Account_ModifyNameCard_args.Add(id2datatypes[12]);
												Account_ModifyNameCard_args.Add(id2datatypes[12]);
								m_Account_ModifyNameCard.args = Account_ModifyNameCard_args;
						
						sm_Account.methods[m_Account_ModifyNameCard.name] = m_Account_ModifyNameCard;
						sm_Account.base_methods["ModifyNameCard"] = m_Account_ModifyNameCard;
						sm_Account.idbase_methods[m_Account_ModifyNameCard.methodUtype] = m_Account_ModifyNameCard;
								
						// ModifyRealName: utype 43, with two UNICODE arguments (id 12).
						Method m_Account_ModifyRealName = new Method();
			m_Account_ModifyRealName.name = "ModifyRealName";
			m_Account_ModifyRealName.methodUtype = 43;
			m_Account_ModifyRealName.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ModifyRealName_args = new List<DATATYPE_BASE>();
												Account_ModifyRealName_args.Add(id2datatypes[12]);
												Account_ModifyRealName_args.Add(id2datatypes[12]);
								m_Account_ModifyRealName.args = Account_ModifyRealName_args;
						
						sm_Account.methods[m_Account_ModifyRealName.name] = m_Account_ModifyRealName;
						sm_Account.base_methods["ModifyRealName"] = m_Account_ModifyRealName;
						sm_Account.idbase_methods[m_Account_ModifyRealName.methodUtype] = m_Account_ModifyRealName;
								
						// MonitorReadData: utype 49, taking BOOL (2) then UNICODE (12).
						Method m_Account_MonitorReadData = new Method();
			m_Account_MonitorReadData.name = "MonitorReadData";
			m_Account_MonitorReadData.methodUtype = 49;
			m_Account_MonitorReadData.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_MonitorReadData_args = new List<DATATYPE_BASE>();
												Account_MonitorReadData_args.Add(id2datatypes[2]);
												Account_MonitorReadData_args.Add(id2datatypes[12]);
								m_Account_MonitorReadData.args = Account_MonitorReadData_args;
						
						sm_Account.methods[m_Account_MonitorReadData.name] = m_Account_MonitorReadData;
						sm_Account.base_methods["MonitorReadData"] = m_Account_MonitorReadData;
						sm_Account.idbase_methods[m_Account_MonitorReadData.methodUtype] = m_Account_MonitorReadData;
								
						// MonitorWriteData: utype 50, taking UID (5), BOOL (2) and UNICODE (12),
						// in that order.
						Method m_Account_MonitorWriteData = new Method();
			m_Account_MonitorWriteData.name = "MonitorWriteData";
			m_Account_MonitorWriteData.methodUtype = 50;
			m_Account_MonitorWriteData.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_MonitorWriteData_args = new List<DATATYPE_BASE>();
												Account_MonitorWriteData_args.Add(id2datatypes[5]);
												Account_MonitorWriteData_args.Add(id2datatypes[2]);
												Account_MonitorWriteData_args.Add(id2datatypes[12]);
								m_Account_MonitorWriteData.args = Account_MonitorWriteData_args;
						
						sm_Account.methods[m_Account_MonitorWriteData.name] = m_Account_MonitorWriteData;
						sm_Account.base_methods["MonitorWriteData"] = m_Account_MonitorWriteData;
						sm_Account.idbase_methods[m_Account_MonitorWriteData.methodUtype] = m_Account_MonitorWriteData;
								
						// ReqAlbum: utype 52, with an empty argument list.
						Method m_Account_ReqAlbum = new Method();
			m_Account_ReqAlbum.name = "ReqAlbum";
			m_Account_ReqAlbum.methodUtype = 52;
			m_Account_ReqAlbum.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqAlbum_args = new List<DATATYPE_BASE>();
													m_Account_ReqAlbum.args = Account_ReqAlbum_args;
						
						sm_Account.methods[m_Account_ReqAlbum.name] = m_Account_ReqAlbum;
						sm_Account.base_methods["ReqAlbum"] = m_Account_ReqAlbum;
						sm_Account.idbase_methods[m_Account_ReqAlbum.methodUtype] = m_Account_ReqAlbum;
								
						// ReqAlipayOrder: utype 15, one UINT32 argument (id 4).
						Method m_Account_ReqAlipayOrder = new Method();
			m_Account_ReqAlipayOrder.name = "ReqAlipayOrder";
			m_Account_ReqAlipayOrder.methodUtype = 15;
			m_Account_ReqAlipayOrder.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqAlipayOrder_args = new List<DATATYPE_BASE>();
												Account_ReqAlipayOrder_args.Add(id2datatypes[4]);
								m_Account_ReqAlipayOrder.args = Account_ReqAlipayOrder_args;
						
						sm_Account.methods[m_Account_ReqAlipayOrder.name] = m_Account_ReqAlipayOrder;
						sm_Account.base_methods["ReqAlipayOrder"] = m_Account_ReqAlipayOrder;
						sm_Account.idbase_methods[m_Account_ReqAlipayOrder.methodUtype] = m_Account_ReqAlipayOrder;
								
						// ReqCashOutData: utype 41, with an empty argument list.
						Method m_Account_ReqCashOutData = new Method();
			m_Account_ReqCashOutData.name = "ReqCashOutData";
			m_Account_ReqCashOutData.methodUtype = 41;
			m_Account_ReqCashOutData.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqCashOutData_args = new List<DATATYPE_BASE>();
													m_Account_ReqCashOutData.args = Account_ReqCashOutData_args;
						
						sm_Account.methods[m_Account_ReqCashOutData.name] = m_Account_ReqCashOutData;
						sm_Account.base_methods["ReqCashOutData"] = m_Account_ReqCashOutData;
						sm_Account.idbase_methods[m_Account_ReqCashOutData.methodUtype] = m_Account_ReqCashOutData;
								
						// ReqCurrencyList: utype 18, with an empty argument list.
						Method m_Account_ReqCurrencyList = new Method();
			m_Account_ReqCurrencyList.name = "ReqCurrencyList";
			m_Account_ReqCurrencyList.methodUtype = 18;
			m_Account_ReqCurrencyList.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqCurrencyList_args = new List<DATATYPE_BASE>();
													m_Account_ReqCurrencyList.args = Account_ReqCurrencyList_args;
						
						sm_Account.methods[m_Account_ReqCurrencyList.name] = m_Account_ReqCurrencyList;
						sm_Account.base_methods["ReqCurrencyList"] = m_Account_ReqCurrencyList;
						sm_Account.idbase_methods[m_Account_ReqCurrencyList.methodUtype] = m_Account_ReqCurrencyList;
								
						// ReqFlameList: utype 33, with an empty argument list.
						Method m_Account_ReqFlameList = new Method();
			m_Account_ReqFlameList.name = "ReqFlameList";
			m_Account_ReqFlameList.methodUtype = 33;
			m_Account_ReqFlameList.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqFlameList_args = new List<DATATYPE_BASE>();
													m_Account_ReqFlameList.args = Account_ReqFlameList_args;
						
						sm_Account.methods[m_Account_ReqFlameList.name] = m_Account_ReqFlameList;
						sm_Account.base_methods["ReqFlameList"] = m_Account_ReqFlameList;
						sm_Account.idbase_methods[m_Account_ReqFlameList.methodUtype] = m_Account_ReqFlameList;
								
						// ReqIllegalList: utype 44, with an empty argument list.
						Method m_Account_ReqIllegalList = new Method();
			m_Account_ReqIllegalList.name = "ReqIllegalList";
			m_Account_ReqIllegalList.methodUtype = 44;
			m_Account_ReqIllegalList.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqIllegalList_args = new List<DATATYPE_BASE>();
													m_Account_ReqIllegalList.args = Account_ReqIllegalList_args;
						
						sm_Account.methods[m_Account_ReqIllegalList.name] = m_Account_ReqIllegalList;
						sm_Account.base_methods["ReqIllegalList"] = m_Account_ReqIllegalList;
						sm_Account.idbase_methods[m_Account_ReqIllegalList.methodUtype] = m_Account_ReqIllegalList;
								
						// ReqIllegalOrderList: utype 46, with an empty argument list.
						Method m_Account_ReqIllegalOrderList = new Method();
			m_Account_ReqIllegalOrderList.name = "ReqIllegalOrderList";
			m_Account_ReqIllegalOrderList.methodUtype = 46;
			m_Account_ReqIllegalOrderList.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqIllegalOrderList_args = new List<DATATYPE_BASE>();
													m_Account_ReqIllegalOrderList.args = Account_ReqIllegalOrderList_args;
						
						sm_Account.methods[m_Account_ReqIllegalOrderList.name] = m_Account_ReqIllegalOrderList;
						sm_Account.base_methods["ReqIllegalOrderList"] = m_Account_ReqIllegalOrderList;
						sm_Account.idbase_methods[m_Account_ReqIllegalOrderList.methodUtype] = m_Account_ReqIllegalOrderList;
								
						// ReqMsgList: utype 39, with an empty argument list.
						Method m_Account_ReqMsgList = new Method();
			m_Account_ReqMsgList.name = "ReqMsgList";
			m_Account_ReqMsgList.methodUtype = 39;
			m_Account_ReqMsgList.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqMsgList_args = new List<DATATYPE_BASE>();
													m_Account_ReqMsgList.args = Account_ReqMsgList_args;
						
						sm_Account.methods[m_Account_ReqMsgList.name] = m_Account_ReqMsgList;
						sm_Account.base_methods["ReqMsgList"] = m_Account_ReqMsgList;
						sm_Account.idbase_methods[m_Account_ReqMsgList.methodUtype] = m_Account_ReqMsgList;
								
						// ReqNameCard: utype 6, with two UNICODE arguments (id 12).
						Method m_Account_ReqNameCard = new Method();
			m_Account_ReqNameCard.name = "ReqNameCard";
			m_Account_ReqNameCard.methodUtype = 6;
			m_Account_ReqNameCard.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqNameCard_args = new List<DATATYPE_BASE>();
												Account_ReqNameCard_args.Add(id2datatypes[12]);
												Account_ReqNameCard_args.Add(id2datatypes[12]);
								m_Account_ReqNameCard.args = Account_ReqNameCard_args;
						
						sm_Account.methods[m_Account_ReqNameCard.name] = m_Account_ReqNameCard;
						sm_Account.base_methods["ReqNameCard"] = m_Account_ReqNameCard;
						sm_Account.idbase_methods[m_Account_ReqNameCard.methodUtype] = m_Account_ReqNameCard;
								
						// ReqSpriteHomePage: utype 14, one UID argument (id 5).
						Method m_Account_ReqSpriteHomePage = new Method();
			m_Account_ReqSpriteHomePage.name = "ReqSpriteHomePage";
			m_Account_ReqSpriteHomePage.methodUtype = 14;
			m_Account_ReqSpriteHomePage.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqSpriteHomePage_args = new List<DATATYPE_BASE>();
												Account_ReqSpriteHomePage_args.Add(id2datatypes[5]);
								m_Account_ReqSpriteHomePage.args = Account_ReqSpriteHomePage_args;
						
						sm_Account.methods[m_Account_ReqSpriteHomePage.name] = m_Account_ReqSpriteHomePage;
						sm_Account.base_methods["ReqSpriteHomePage"] = m_Account_ReqSpriteHomePage;
						sm_Account.idbase_methods[m_Account_ReqSpriteHomePage.methodUtype] = m_Account_ReqSpriteHomePage;
								
						// ReqSpriteList: utype 13, one ENTITY_ID argument (id 8, the INT32
						// instance).
						Method m_Account_ReqSpriteList = new Method();
			m_Account_ReqSpriteList.name = "ReqSpriteList";
			m_Account_ReqSpriteList.methodUtype = 13;
			m_Account_ReqSpriteList.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqSpriteList_args = new List<DATATYPE_BASE>();
												Account_ReqSpriteList_args.Add(id2datatypes[8]);
								m_Account_ReqSpriteList.args = Account_ReqSpriteList_args;
						
						sm_Account.methods[m_Account_ReqSpriteList.name] = m_Account_ReqSpriteList;
						sm_Account.base_methods["ReqSpriteList"] = m_Account_ReqSpriteList;
						sm_Account.idbase_methods[m_Account_ReqSpriteList.methodUtype] = m_Account_ReqSpriteList;
								
						// ReqWechatPayOrder: utype 16, one UINT32 argument (id 4), the same shape
						// as ReqAlipayOrder.
						Method m_Account_ReqWechatPayOrder = new Method();
			m_Account_ReqWechatPayOrder.name = "ReqWechatPayOrder";
			m_Account_ReqWechatPayOrder.methodUtype = 16;
			m_Account_ReqWechatPayOrder.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReqWechatPayOrder_args = new List<DATATYPE_BASE>();
												Account_ReqWechatPayOrder_args.Add(id2datatypes[4]);
								m_Account_ReqWechatPayOrder.args = Account_ReqWechatPayOrder_args;
						
						sm_Account.methods[m_Account_ReqWechatPayOrder.name] = m_Account_ReqWechatPayOrder;
						sm_Account.base_methods["ReqWechatPayOrder"] = m_Account_ReqWechatPayOrder;
						sm_Account.idbase_methods[m_Account_ReqWechatPayOrder.methodUtype] = m_Account_ReqWechatPayOrder;
								
						// ResetMyData: utype 56, with an empty argument list.
						Method m_Account_ResetMyData = new Method();
			m_Account_ResetMyData.name = "ResetMyData";
			m_Account_ResetMyData.methodUtype = 56;
			m_Account_ResetMyData.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ResetMyData_args = new List<DATATYPE_BASE>();
													m_Account_ResetMyData.args = Account_ResetMyData_args;
						
						sm_Account.methods[m_Account_ResetMyData.name] = m_Account_ResetMyData;
						sm_Account.base_methods["ResetMyData"] = m_Account_ResetMyData;
						sm_Account.idbase_methods[m_Account_ResetMyData.methodUtype] = m_Account_ResetMyData;
								
						// ResetWatchDog: utype 5, with an empty argument list.
						Method m_Account_ResetWatchDog = new Method();
			m_Account_ResetWatchDog.name = "ResetWatchDog";
			m_Account_ResetWatchDog.methodUtype = 5;
			m_Account_ResetWatchDog.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ResetWatchDog_args = new List<DATATYPE_BASE>();
													m_Account_ResetWatchDog.args = Account_ResetWatchDog_args;
						
						sm_Account.methods[m_Account_ResetWatchDog.name] = m_Account_ResetWatchDog;
						sm_Account.base_methods["ResetWatchDog"] = m_Account_ResetWatchDog;
						sm_Account.idbase_methods[m_Account_ResetWatchDog.methodUtype] = m_Account_ResetWatchDog;
								
						// ReturnRegFee: utype 23, no arguments. No On-prefixed method in this
						// module has the matching name.
						Method m_Account_ReturnRegFee = new Method();
			m_Account_ReturnRegFee.name = "ReturnRegFee";
			m_Account_ReturnRegFee.methodUtype = 23;
			m_Account_ReturnRegFee.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ReturnRegFee_args = new List<DATATYPE_BASE>();
													m_Account_ReturnRegFee.args = Account_ReturnRegFee_args;
						
						sm_Account.methods[m_Account_ReturnRegFee.name] = m_Account_ReturnRegFee;
						sm_Account.base_methods["ReturnRegFee"] = m_Account_ReturnRegFee;
						sm_Account.idbase_methods[m_Account_ReturnRegFee.methodUtype] = m_Account_ReturnRegFee;
								
						// SearchSomeOneByDBID: utype 32, one UID argument (id 5).
						Method m_Account_SearchSomeOneByDBID = new Method();
			m_Account_SearchSomeOneByDBID.name = "SearchSomeOneByDBID";
			m_Account_SearchSomeOneByDBID.methodUtype = 32;
			m_Account_SearchSomeOneByDBID.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SearchSomeOneByDBID_args = new List<DATATYPE_BASE>();
												Account_SearchSomeOneByDBID_args.Add(id2datatypes[5]);
								m_Account_SearchSomeOneByDBID.args = Account_SearchSomeOneByDBID_args;
						
						sm_Account.methods[m_Account_SearchSomeOneByDBID.name] = m_Account_SearchSomeOneByDBID;
						sm_Account.base_methods["SearchSomeOneByDBID"] = m_Account_SearchSomeOneByDBID;
						sm_Account.idbase_methods[m_Account_SearchSomeOneByDBID.methodUtype] = m_Account_SearchSomeOneByDBID;
								
						// SearchSomeOneByUserID: utype 31, one UNICODE argument (id 12).
						Method m_Account_SearchSomeOneByUserID = new Method();
			m_Account_SearchSomeOneByUserID.name = "SearchSomeOneByUserID";
			m_Account_SearchSomeOneByUserID.methodUtype = 31;
			m_Account_SearchSomeOneByUserID.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SearchSomeOneByUserID_args = new List<DATATYPE_BASE>();
												Account_SearchSomeOneByUserID_args.Add(id2datatypes[12]);
								m_Account_SearchSomeOneByUserID.args = Account_SearchSomeOneByUserID_args;
						
						sm_Account.methods[m_Account_SearchSomeOneByUserID.name] = m_Account_SearchSomeOneByUserID;
						sm_Account.base_methods["SearchSomeOneByUserID"] = m_Account_SearchSomeOneByUserID;
						sm_Account.idbase_methods[m_Account_SearchSomeOneByUserID.methodUtype] = m_Account_SearchSomeOneByUserID;
								
						// SendGift: utype 59, taking UID (5), BOOL (2) and UINT16 (3), in that
						// order.
						Method m_Account_SendGift = new Method();
			m_Account_SendGift.name = "SendGift";
			m_Account_SendGift.methodUtype = 59;
			m_Account_SendGift.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SendGift_args = new List<DATATYPE_BASE>();
												Account_SendGift_args.Add(id2datatypes[5]);
												Account_SendGift_args.Add(id2datatypes[2]);
												Account_SendGift_args.Add(id2datatypes[3]);
								m_Account_SendGift.args = Account_SendGift_args;
						
						sm_Account.methods[m_Account_SendGift.name] = m_Account_SendGift;
						sm_Account.base_methods["SendGift"] = m_Account_SendGift;
						sm_Account.idbase_methods[m_Account_SendGift.methodUtype] = m_Account_SendGift;
								
						// SetApplyFee: utype 61. It is the only base method whose argument is a
						// composite type: id 39, APPLY_FEE_LIST.
						Method m_Account_SetApplyFee = new Method();
			m_Account_SetApplyFee.name = "SetApplyFee";
			m_Account_SetApplyFee.methodUtype = 61;
			m_Account_SetApplyFee.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SetApplyFee_args = new List<DATATYPE_BASE>();
												Account_SetApplyFee_args.Add(id2datatypes[39]);
								m_Account_SetApplyFee.args = Account_SetApplyFee_args;
						
						sm_Account.methods[m_Account_SetApplyFee.name] = m_Account_SetApplyFee;
						sm_Account.base_methods["SetApplyFee"] = m_Account_SetApplyFee;
						sm_Account.idbase_methods[m_Account_SetApplyFee.methodUtype] = m_Account_SetApplyFee;
								
						// SetInviter: utype 17, one UNICODE argument (id 12).
						Method m_Account_SetInviter = new Method();
			m_Account_SetInviter.name = "SetInviter";
			m_Account_SetInviter.methodUtype = 17;
			m_Account_SetInviter.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SetInviter_args = new List<DATATYPE_BASE>();
												Account_SetInviter_args.Add(id2datatypes[12]);
								m_Account_SetInviter.args = Account_SetInviter_args;
						
						sm_Account.methods[m_Account_SetInviter.name] = m_Account_SetInviter;
						sm_Account.base_methods["SetInviter"] = m_Account_SetInviter;
						sm_Account.idbase_methods[m_Account_SetInviter.methodUtype] = m_Account_SetInviter;
								
						// SetNameCard: utype 7, with five arguments: UNICODE, BOOL, then three
						// UNICODE.
						Method m_Account_SetNameCard = new Method();
			m_Account_SetNameCard.name = "SetNameCard";
			m_Account_SetNameCard.methodUtype = 7;
			m_Account_SetNameCard.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SetNameCard_args = new List<DATATYPE_BASE>();
												Account_SetNameCard_args.Add(id2datatypes[12]);
												Account_SetNameCard_args.Add(id2datatypes[2]);
												Account_SetNameCard_args.Add(id2datatypes[12]);
												Account_SetNameCard_args.Add(id2datatypes[12]);
												Account_SetNameCard_args.Add(id2datatypes[12]);
								m_Account_SetNameCard.args = Account_SetNameCard_args;
						
						sm_Account.methods[m_Account_SetNameCard.name] = m_Account_SetNameCard;
						sm_Account.base_methods["SetNameCard"] = m_Account_SetNameCard;
						sm_Account.idbase_methods[m_Account_SetNameCard.methodUtype] = m_Account_SetNameCard;
								
						// SetOrderNoticeTel: utype 28, one UNICODE argument (id 12).
						Method m_Account_SetOrderNoticeTel = new Method();
			m_Account_SetOrderNoticeTel.name = "SetOrderNoticeTel";
			m_Account_SetOrderNoticeTel.methodUtype = 28;
			m_Account_SetOrderNoticeTel.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SetOrderNoticeTel_args = new List<DATATYPE_BASE>();
												Account_SetOrderNoticeTel_args.Add(id2datatypes[12]);
								m_Account_SetOrderNoticeTel.args = Account_SetOrderNoticeTel_args;
						
						sm_Account.methods[m_Account_SetOrderNoticeTel.name] = m_Account_SetOrderNoticeTel;
						sm_Account.base_methods["SetOrderNoticeTel"] = m_Account_SetOrderNoticeTel;
						sm_Account.idbase_methods[m_Account_SetOrderNoticeTel.methodUtype] = m_Account_SetOrderNoticeTel;
								
						// SetServeFee: utype 20, with four FLOAT arguments (id 13).
						Method m_Account_SetServeFee = new Method();
			m_Account_SetServeFee.name = "SetServeFee";
			m_Account_SetServeFee.methodUtype = 20;
			m_Account_SetServeFee.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SetServeFee_args = new List<DATATYPE_BASE>();
												Account_SetServeFee_args.Add(id2datatypes[13]);
												Account_SetServeFee_args.Add(id2datatypes[13]);
												Account_SetServeFee_args.Add(id2datatypes[13]);
												Account_SetServeFee_args.Add(id2datatypes[13]);
								m_Account_SetServeFee.args = Account_SetServeFee_args;
						
						sm_Account.methods[m_Account_SetServeFee.name] = m_Account_SetServeFee;
						sm_Account.base_methods["SetServeFee"] = m_Account_SetServeFee;
						sm_Account.idbase_methods[m_Account_SetServeFee.methodUtype] = m_Account_SetServeFee;
								
						// SetPelveVexNotice: utype 3, one UNICODE argument (id 12).
						Method m_Account_SetPelveVexNotice = new Method();
			m_Account_SetPelveVexNotice.name = "SetPelveVexNotice";
			m_Account_SetPelveVexNotice.methodUtype = 3;
			m_Account_SetPelveVexNotice.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SetPelveVexNotice_args = new List<DATATYPE_BASE>();
												Account_SetPelveVexNotice_args.Add(id2datatypes[12]);
								m_Account_SetPelveVexNotice.args = Account_SetPelveVexNotice_args;
						
						sm_Account.methods[m_Account_SetPelveVexNotice.name] = m_Account_SetPelveVexNotice;
						sm_Account.base_methods["SetPelveVexNotice"] = m_Account_SetPelveVexNotice;
						sm_Account.idbase_methods[m_Account_SetPelveVexNotice.methodUtype] = m_Account_SetPelveVexNotice;
								
						// ShowOrHideSprite: utype 47, one UNICODE argument (id 12).
						Method m_Account_ShowOrHideSprite = new Method();
			m_Account_ShowOrHideSprite.name = "ShowOrHideSprite";
			m_Account_ShowOrHideSprite.methodUtype = 47;
			m_Account_ShowOrHideSprite.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_ShowOrHideSprite_args = new List<DATATYPE_BASE>();
												Account_ShowOrHideSprite_args.Add(id2datatypes[12]);
								m_Account_ShowOrHideSprite.args = Account_ShowOrHideSprite_args;
						
						sm_Account.methods[m_Account_ShowOrHideSprite.name] = m_Account_ShowOrHideSprite;
						sm_Account.base_methods["ShowOrHideSprite"] = m_Account_ShowOrHideSprite;
						sm_Account.idbase_methods[m_Account_ShowOrHideSprite.methodUtype] = m_Account_ShowOrHideSprite;
								
						// SignIn: utype 57, one BOOL argument (id 2).
						Method m_Account_SignIn = new Method();
			m_Account_SignIn.name = "SignIn";
			m_Account_SignIn.methodUtype = 57;
			m_Account_SignIn.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SignIn_args = new List<DATATYPE_BASE>();
												Account_SignIn_args.Add(id2datatypes[2]);
								m_Account_SignIn.args = Account_SignIn_args;
						
						sm_Account.methods[m_Account_SignIn.name] = m_Account_SignIn;
						sm_Account.base_methods["SignIn"] = m_Account_SignIn;
						sm_Account.idbase_methods[m_Account_SignIn.methodUtype] = m_Account_SignIn;
								
						// SpriteAcceptOrder: utype 36, with an empty argument list.
						Method m_Account_SpriteAcceptOrder = new Method();
			m_Account_SpriteAcceptOrder.name = "SpriteAcceptOrder";
			m_Account_SpriteAcceptOrder.methodUtype = 36;
			m_Account_SpriteAcceptOrder.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SpriteAcceptOrder_args = new List<DATATYPE_BASE>();
													m_Account_SpriteAcceptOrder.args = Account_SpriteAcceptOrder_args;
						
						sm_Account.methods[m_Account_SpriteAcceptOrder.name] = m_Account_SpriteAcceptOrder;
						sm_Account.base_methods["SpriteAcceptOrder"] = m_Account_SpriteAcceptOrder;
						sm_Account.idbase_methods[m_Account_SpriteAcceptOrder.methodUtype] = m_Account_SpriteAcceptOrder;
								
						// SwitchSpriteState: utype 19, one BOOL argument (id 2).
						Method m_Account_SwitchSpriteState = new Method();
			m_Account_SwitchSpriteState.name = "SwitchSpriteState";
			m_Account_SwitchSpriteState.methodUtype = 19;
			m_Account_SwitchSpriteState.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_SwitchSpriteState_args = new List<DATATYPE_BASE>();
												Account_SwitchSpriteState_args.Add(id2datatypes[2]);
								m_Account_SwitchSpriteState.args = Account_SwitchSpriteState_args;
						
						sm_Account.methods[m_Account_SwitchSpriteState.name] = m_Account_SwitchSpriteState;
						sm_Account.base_methods["SwitchSpriteState"] = m_Account_SwitchSpriteState;
						sm_Account.idbase_methods[m_Account_SwitchSpriteState.methodUtype] = m_Account_SwitchSpriteState;
								
						// UpdateAvatar: utype 8, one UNICODE argument (id 12).
						Method m_Account_UpdateAvatar = new Method();
			m_Account_UpdateAvatar.name = "UpdateAvatar";
			m_Account_UpdateAvatar.methodUtype = 8;
			m_Account_UpdateAvatar.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_UpdateAvatar_args = new List<DATATYPE_BASE>();
												Account_UpdateAvatar_args.Add(id2datatypes[12]);
								m_Account_UpdateAvatar.args = Account_UpdateAvatar_args;
						
						sm_Account.methods[m_Account_UpdateAvatar.name] = m_Account_UpdateAvatar;
						sm_Account.base_methods["UpdateAvatar"] = m_Account_UpdateAvatar;
						sm_Account.idbase_methods[m_Account_UpdateAvatar.methodUtype] = m_Account_UpdateAvatar;
								
						// UploadOnePhoto: utype 53, with two UNICODE arguments. It is the last
						// block, so by the end this method has written 61 keys to base_methods and
						// idbase_methods and 126 keys to methods (65 aliased plus 61 base).
						Method m_Account_UploadOnePhoto = new Method();
			m_Account_UploadOnePhoto.name = "UploadOnePhoto";
			m_Account_UploadOnePhoto.methodUtype = 53;
			m_Account_UploadOnePhoto.aliasID = -1;
			
																				List<DATATYPE_BASE> Account_UploadOnePhoto_args = new List<DATATYPE_BASE>();
												Account_UploadOnePhoto_args.Add(id2datatypes[12]);
												Account_UploadOnePhoto_args.Add(id2datatypes[12]);
								m_Account_UploadOnePhoto.args = Account_UploadOnePhoto_args;
						
						sm_Account.methods[m_Account_UploadOnePhoto.name] = m_Account_UploadOnePhoto;
						sm_Account.base_methods["UploadOnePhoto"] = m_Account_UploadOnePhoto;
						sm_Account.idbase_methods[m_Account_UploadOnePhoto.methodUtype] = m_Account_UploadOnePhoto;
				
		}

		/// <summary>
		/// Gives every type a wire id and completes the type table. For names built on a primitive
		/// type, it looks the base instance up by item_type_str and files it under item_match_str,
		/// so an alias such as BOOL shares the UINT8 object. Composite types from ORDER_DATA onward
		/// are created new here. Each item writes datatypes, then id2datatypes (read back from
		/// datatypes), then datatype2id, and every non-null entry is bound after all 47 items are
		/// in place.
		/// </summary>
		public static void initDefTypes()
		{
			// Traced: BOOL gets id 2. TryGetValue finds UINT8, datatypes["BOOL"] becomes that same
			// object, id2datatypes[2] reads it back, and datatype2id["BOOL"] is set to 2.
			ushort item_1 = (ushort)2;
			String item_match_str_1 = "BOOL";
			String item_type_str_1 = "UINT8";
			// Stays null if TryGetValue misses. The indexer writes below still run, so the name
			// and id get a null entry instead of raising an exception.
			DATATYPE_BASE item_type_dataInst_1 = null;					
			datatypes.TryGetValue(item_type_str_1, out item_type_dataInst_1);							
			datatypes[item_match_str_1] = item_type_dataInst_1;
																// Reads the value just stored instead of the local
																// variable; both are the same reference.
																id2datatypes[item_1] = datatypes[item_match_str_1];
													datatype2id[item_match_str_1] = item_1;
								
			// UINT16 maps onto itself: the lookup returns the instance from initDataTypes and
			// writes it back under the same key, so the only additions are id 3 and its reverse
			// entry.
			ushort item_2 = (ushort)3;
			String item_match_str_2 = "UINT16";
			String item_type_str_2 = "UINT16";
			DATATYPE_BASE item_type_dataInst_2 = null;					
			datatypes.TryGetValue(item_type_str_2, out item_type_dataInst_2);							
			datatypes[item_match_str_2] = item_type_dataInst_2;
																id2datatypes[item_2] = datatypes[item_match_str_2];
													datatype2id[item_match_str_2] = item_2;
								
			// UID takes id 5 and shares the UINT64 instance. Ids do not follow item order here:
			// item_3 gets 5 while item_4 gets 4.
			ushort item_3 = (ushort)5;
			String item_match_str_3 = "UID";
			String item_type_str_3 = "UINT64";
			DATATYPE_BASE item_type_dataInst_3 = null;					
			datatypes.TryGetValue(item_type_str_3, out item_type_dataInst_3);							
			datatypes[item_match_str_3] = item_type_dataInst_3;
																id2datatypes[item_3] = datatypes[item_match_str_3];
													datatype2id[item_match_str_3] = item_3;
								
			ushort item_4 = (ushort)4;
			String item_match_str_4 = "UINT32";
			String item_type_str_4 = "UINT32";
			DATATYPE_BASE item_type_dataInst_4 = null;					
			datatypes.TryGetValue(item_type_str_4, out item_type_dataInst_4);							
			datatypes[item_match_str_4] = item_type_dataInst_4;
																id2datatypes[item_4] = datatypes[item_match_str_4];
													datatype2id[item_match_str_4] = item_4;
								
			// INT8 takes id 6 under its own name. INT16 follows with id 7.
			ushort item_5 = (ushort)6;
			String item_match_str_5 = "INT8";
			String item_type_str_5 = "INT8";
			DATATYPE_BASE item_type_dataInst_5 = null;					
			datatypes.TryGetValue(item_type_str_5, out item_type_dataInst_5);							
			datatypes[item_match_str_5] = item_type_dataInst_5;
																id2datatypes[item_5] = datatypes[item_match_str_5];
													datatype2id[item_match_str_5] = item_5;
								
			ushort item_6 = (ushort)7;
			String item_match_str_6 = "INT16";
			String item_type_str_6 = "INT16";
			DATATYPE_BASE item_type_dataInst_6 = null;					
			datatypes.TryGetValue(item_type_str_6, out item_type_dataInst_6);							
			datatypes[item_match_str_6] = item_type_dataInst_6;
																id2datatypes[item_6] = datatypes[item_match_str_6];
													datatype2id[item_match_str_6] = item_6;
								
			// ENTITY_ID takes id 8 and shares the INT32 instance, so id2datatypes[8] and
			// datatypes["INT32"] are the same object.
			ushort item_7 = (ushort)8;
			String item_match_str_7 = "ENTITY_ID";
			String item_type_str_7 = "INT32";
			DATATYPE_BASE item_type_dataInst_7 = null;					
			datatypes.TryGetValue(item_type_str_7, out item_type_dataInst_7);							
			datatypes[item_match_str_7] = item_type_dataInst_7;
																id2datatypes[item_7] = datatypes[item_match_str_7];
													datatype2id[item_match_str_7] = item_7;
								
			ushort item_8 = (ushort)9;
			String item_match_str_8 = "INT64";
			String item_type_str_8 = "INT64";
			DATATYPE_BASE item_type_dataInst_8 = null;					
			datatypes.TryGetValue(item_type_str_8, out item_type_dataInst_8);							
			datatypes[item_match_str_8] = item_type_dataInst_8;
																id2datatypes[item_8] = datatypes[item_match_str_8];
													datatype2id[item_match_str_8] = item_8;
								
			// STRING takes id 1 although it is the ninth item. Each id is fixed by its own
			// literal, not by the position of its block.
			ushort item_9 = (ushort)1;
			String item_match_str_9 = "STRING";
			String item_type_str_9 = "STRING";
			DATATYPE_BASE item_type_dataInst_9 = null;					
			datatypes.TryGetValue(item_type_str_9, out item_type_dataInst_9);							
			datatypes[item_match_str_9] = item_type_dataInst_9;
																id2datatypes[item_9] = datatypes[item_match_str_9];
													datatype2id[item_match_str_9] = item_9;
								
			// UNICODE takes id 12, the id that the Account signatures in initScriptModules read
			// most often.
			ushort item_10 = (ushort)12;
			String item_match_str_10 = "UNICODE";
			String item_type_str_10 = "UNICODE";
			DATATYPE_BASE item_type_dataInst_10 = null;					
			datatypes.TryGetValue(item_type_str_10, out item_type_dataInst_10);							
			datatypes[item_match_str_10] = item_type_dataInst_10;
																id2datatypes[item_10] = datatypes[item_match_str_10];
													datatype2id[item_match_str_10] = item_10;
								
			ushort item_11 = (ushort)13;
			String item_match_str_11 = "FLOAT";
			String item_type_str_11 = "FLOAT";
			DATATYPE_BASE item_type_dataInst_11 = null;					
			datatypes.TryGetValue(item_type_str_11, out item_type_dataInst_11);							
			datatypes[item_match_str_11] = item_type_dataInst_11;
																id2datatypes[item_11] = datatypes[item_match_str_11];
													datatype2id[item_match_str_11] = item_11;
								
			ushort item_12 = (ushort)14;
			String item_match_str_12 = "DOUBLE";
			String item_type_str_12 = "DOUBLE";
			DATATYPE_BASE item_type_dataInst_12 = null;					
			datatypes.TryGetValue(item_type_str_12, out item_type_dataInst_12);							
			datatypes[item_match_str_12] = item_type_dataInst_12;
																id2datatypes[item_12] = datatypes[item_match_str_12];
													datatype2id[item_match_str_12] = item_12;
								
			// PYTHON, PY_DICT, PY_TUPLE and PY_LIST are all given id 10. datatype2id maps each of
			// the four names to 10, but id2datatypes keeps only the last write, which comes from
			// PY_LIST at item_16.
			ushort item_13 = (ushort)10;
			String item_match_str_13 = "PYTHON";
			String item_type_str_13 = "PYTHON";
			DATATYPE_BASE item_type_dataInst_13 = null;					
			datatypes.TryGetValue(item_type_str_13, out item_type_dataInst_13);							
			datatypes[item_match_str_13] = item_type_dataInst_13;
																id2datatypes[item_13] = datatypes[item_match_str_13];
													datatype2id[item_match_str_13] = item_13;
								
			// Whatever TryGetValue yields for PY_DICT, including null when the key is absent, is
			// what datatypes["PY_DICT"] receives, and it is also what id2datatypes[10] holds until
			// the next write.
			ushort item_14 = (ushort)10;
			String item_match_str_14 = "PY_DICT";
			String item_type_str_14 = "PY_DICT";
			DATATYPE_BASE item_type_dataInst_14 = null;					
			datatypes.TryGetValue(item_type_str_14, out item_type_dataInst_14);							
			datatypes[item_match_str_14] = item_type_dataInst_14;
																id2datatypes[item_14] = datatypes[item_match_str_14];
													datatype2id[item_match_str_14] = item_14;
								
			ushort item_15 = (ushort)10;
			String item_match_str_15 = "PY_TUPLE";
			String item_type_str_15 = "PY_TUPLE";
			DATATYPE_BASE item_type_dataInst_15 = null;					
			datatypes.TryGetValue(item_type_str_15, out item_type_dataInst_15);							
			datatypes[item_match_str_15] = item_type_dataInst_15;
																id2datatypes[item_15] = datatypes[item_match_str_15];
													datatype2id[item_match_str_15] = item_15;
								
			// The last write to id 10, so after this line id2datatypes[10] holds the value found
			// for PY_LIST.
			ushort item_16 = (ushort)10;
			String item_match_str_16 = "PY_LIST";
			String item_type_str_16 = "PY_LIST";
			DATATYPE_BASE item_type_dataInst_16 = null;					
			datatypes.TryGetValue(item_type_str_16, out item_type_dataInst_16);							
			datatypes[item_match_str_16] = item_type_dataInst_16;
																id2datatypes[item_16] = datatypes[item_match_str_16];
													datatype2id[item_match_str_16] = item_16;
								
			// ENTITYCALL takes id 20. This method assigns nothing to ids 18, 19 or 21, so an
			// id2datatypes lookup on them finds no entry here.
			ushort item_17 = (ushort)20;
			String item_match_str_17 = "ENTITYCALL";
			String item_type_str_17 = "ENTITYCALL";
			DATATYPE_BASE item_type_dataInst_17 = null;					
			datatypes.TryGetValue(item_type_str_17, out item_type_dataInst_17);							
			datatypes[item_match_str_17] = item_type_dataInst_17;
																id2datatypes[item_17] = datatypes[item_match_str_17];
													datatype2id[item_match_str_17] = item_17;
								
			// BLOB takes id 11, which sits between the PYTHON group at 10 and UNICODE at 12.
			ushort item_18 = (ushort)11;
			String item_match_str_18 = "BLOB";
			String item_type_str_18 = "BLOB";
			DATATYPE_BASE item_type_dataInst_18 = null;					
			datatypes.TryGetValue(item_type_str_18, out item_type_dataInst_18);							
			datatypes[item_match_str_18] = item_type_dataInst_18;
																id2datatypes[item_18] = datatypes[item_match_str_18];
													datatype2id[item_match_str_18] = item_18;
								
			// VECTOR2, VECTOR3 and VECTOR4 take ids 15, 16 and 17, each resolved to its own
			// instance from initDataTypes.
			ushort item_19 = (ushort)15;
			String item_match_str_19 = "VECTOR2";
			String item_type_str_19 = "VECTOR2";
			DATATYPE_BASE item_type_dataInst_19 = null;					
			datatypes.TryGetValue(item_type_str_19, out item_type_dataInst_19);							
			datatypes[item_match_str_19] = item_type_dataInst_19;
																id2datatypes[item_19] = datatypes[item_match_str_19];
													datatype2id[item_match_str_19] = item_19;
								
			ushort item_20 = (ushort)16;
			String item_match_str_20 = "VECTOR3";
			String item_type_str_20 = "VECTOR3";
			DATATYPE_BASE item_type_dataInst_20 = null;					
			datatypes.TryGetValue(item_type_str_20, out item_type_dataInst_20);							
			datatypes[item_match_str_20] = item_type_dataInst_20;
																id2datatypes[item_20] = datatypes[item_match_str_20];
													datatype2id[item_match_str_20] = item_20;
								
			ushort item_21 = (ushort)17;
			String item_match_str_21 = "VECTOR4";
			String item_type_str_21 = "VECTOR4";
			DATATYPE_BASE item_type_dataInst_21 = null;					
			datatypes.TryGetValue(item_type_str_21, out item_type_dataInst_21);							
			datatypes[item_match_str_21] = item_type_dataInst_21;
																id2datatypes[item_21] = datatypes[item_match_str_21];
													datatype2id[item_match_str_21] = item_21;
								
			// From ORDER_DATA onward, each type is a new instance of its own class rather than a
			// lookup, and its id equals its item number, running from 22 to 47.
			ushort item_22 = (ushort)22;
			String item_match_str_22 = "ORDER_DATA";
						// Constructed directly, so ORDER_DATA never shares an instance with
						// another name. The TryGetValue path above is used only for names built on
						// primitive types.
						DATATYPE_ORDER_DATA item_type_dataInst_22 = new DATATYPE_ORDER_DATA();								datatypes[item_match_str_22] = item_type_dataInst_22;
																id2datatypes[item_22] = datatypes[item_match_str_22];
													datatype2id[item_match_str_22] = item_22;
								
			ushort item_23 = (ushort)23;
			String item_match_str_23 = "NAME_CARD";
						DATATYPE_NAME_CARD item_type_dataInst_23 = new DATATYPE_NAME_CARD();								datatypes[item_match_str_23] = item_type_dataInst_23;
																id2datatypes[item_23] = datatypes[item_match_str_23];
													datatype2id[item_match_str_23] = item_23;
								
			ushort item_24 = (ushort)24;
			String item_match_str_24 = "CASH_OUT";
						DATATYPE_CASH_OUT item_type_dataInst_24 = new DATATYPE_CASH_OUT();								datatypes[item_match_str_24] = item_type_dataInst_24;
																id2datatypes[item_24] = datatypes[item_match_str_24];
													datatype2id[item_match_str_24] = item_24;
								
			ushort item_25 = (ushort)25;
			String item_match_str_25 = "STEP_ITEM";
						DATATYPE_STEP_ITEM item_type_dataInst_25 = new DATATYPE_STEP_ITEM();								datatypes[item_match_str_25] = item_type_dataInst_25;
																id2datatypes[item_25] = datatypes[item_match_str_25];
													datatype2id[item_match_str_25] = item_25;
								
			// STEP_ITEM_LIST takes id 26, which OnGetFootSteps, OnReqSpriteHomePage and
			// OnSearchSomeOneSuccess all read.
			ushort item_26 = (ushort)26;
			String item_match_str_26 = "STEP_ITEM_LIST";
						DATATYPE_STEP_ITEM_LIST item_type_dataInst_26 = new DATATYPE_STEP_ITEM_LIST();								datatypes[item_match_str_26] = item_type_dataInst_26;
																id2datatypes[item_26] = datatypes[item_match_str_26];
													datatype2id[item_match_str_26] = item_26;
								
			// ALBUM_ITEM and ALBUM_ITEM_LIST take ids 27 and 28. The module's signatures refer
			// only to 28.
			ushort item_27 = (ushort)27;
			String item_match_str_27 = "ALBUM_ITEM";
						DATATYPE_ALBUM_ITEM item_type_dataInst_27 = new DATATYPE_ALBUM_ITEM();								datatypes[item_match_str_27] = item_type_dataInst_27;
																id2datatypes[item_27] = datatypes[item_match_str_27];
													datatype2id[item_match_str_27] = item_27;
								
			ushort item_28 = (ushort)28;
			String item_match_str_28 = "ALBUM_ITEM_LIST";
						DATATYPE_ALBUM_ITEM_LIST item_type_dataInst_28 = new DATATYPE_ALBUM_ITEM_LIST();								datatypes[item_match_str_28] = item_type_dataInst_28;
																id2datatypes[item_28] = datatypes[item_match_str_28];
													datatype2id[item_match_str_28] = item_28;
								
			ushort item_29 = (ushort)29;
			String item_match_str_29 = "SPRITE_COMMENT";
						DATATYPE_SPRITE_COMMENT item_type_dataInst_29 = new DATATYPE_SPRITE_COMMENT();								datatypes[item_match_str_29] = item_type_dataInst_29;
																id2datatypes[item_29] = datatypes[item_match_str_29];
													datatype2id[item_match_str_29] = item_29;
								
			// SPRITE_COMMENT_LIST takes id 30, the last of the four composite arguments of
			// OnReqSpriteHomePage.
			ushort item_30 = (ushort)30;
			String item_match_str_30 = "SPRITE_COMMENT_LIST";
						DATATYPE_SPRITE_COMMENT_LIST item_type_dataInst_30 = new DATATYPE_SPRITE_COMMENT_LIST();								datatypes[item_match_str_30] = item_type_dataInst_30;
																id2datatypes[item_30] = datatypes[item_match_str_30];
													datatype2id[item_match_str_30] = item_30;
								
			ushort item_31 = (ushort)31;
			String item_match_str_31 = "MESSAGE_ITEM";
						DATATYPE_MESSAGE_ITEM item_type_dataInst_31 = new DATATYPE_MESSAGE_ITEM();								datatypes[item_match_str_31] = item_type_dataInst_31;
																id2datatypes[item_31] = datatypes[item_match_str_31];
													datatype2id[item_match_str_31] = item_31;
								
			ushort item_32 = (ushort)32;
			String item_match_str_32 = "MESSAGE_ITEM_LIST";
						DATATYPE_MESSAGE_ITEM_LIST item_type_dataInst_32 = new DATATYPE_MESSAGE_ITEM_LIST();								datatypes[item_match_str_32] = item_type_dataInst_32;
																id2datatypes[item_32] = datatypes[item_match_str_32];
													datatype2id[item_match_str_32] = item_32;
								
			ushort item_33 = (ushort)33;
			String item_match_str_33 = "CURRENCY_ITEM";
						DATATYPE_CURRENCY_ITEM item_type_dataInst_33 = new DATATYPE_CURRENCY_ITEM();								datatypes[item_match_str_33] = item_type_dataInst_33;
																id2datatypes[item_33] = datatypes[item_match_str_33];
													datatype2id[item_match_str_33] = item_33;
								
			ushort item_34 = (ushort)34;
			String item_match_str_34 = "CURRENCY_ITEM_LIST";
						DATATYPE_CURRENCY_ITEM_LIST item_type_dataInst_34 = new DATATYPE_CURRENCY_ITEM_LIST();								datatypes[item_match_str_34] = item_type_dataInst_34;
																id2datatypes[item_34] = datatypes[item_match_str_34];
													datatype2id[item_match_str_34] = item_34;
								
			ushort item_35 = (ushort)35;
			String item_match_str_35 = "SPRITE_ITEM";
						DATATYPE_SPRITE_ITEM item_type_dataInst_35 = new DATATYPE_SPRITE_ITEM();								datatypes[item_match_str_35] = item_type_dataInst_35;
																id2datatypes[item_35] = datatypes[item_match_str_35];
													datatype2id[item_match_str_35] = item_35;
								
			ushort item_36 = (ushort)36;
			String item_match_str_36 = "SPRITE_LIST";
						DATATYPE_SPRITE_LIST item_type_dataInst_36 = new DATATYPE_SPRITE_LIST();								datatypes[item_match_str_36] = item_type_dataInst_36;
																id2datatypes[item_36] = datatypes[item_match_str_36];
													datatype2id[item_match_str_36] = item_36;
								
			ushort item_37 = (ushort)37;
			String item_match_str_37 = "FLAME_ITEM";
						DATATYPE_FLAME_ITEM item_type_dataInst_37 = new DATATYPE_FLAME_ITEM();								datatypes[item_match_str_37] = item_type_dataInst_37;
																id2datatypes[item_37] = datatypes[item_match_str_37];
													datatype2id[item_match_str_37] = item_37;
								
			ushort item_38 = (ushort)38;
			String item_match_str_38 = "FLAME_ITEM_LIST";
						DATATYPE_FLAME_ITEM_LIST item_type_dataInst_38 = new DATATYPE_FLAME_ITEM_LIST();								datatypes[item_match_str_38] = item_type_dataInst_38;
																id2datatypes[item_38] = datatypes[item_match_str_38];
													datatype2id[item_match_str_38] = item_38;
								
			// APPLY_FEE_LIST takes id 39 and is read by both OnGetApplyFee and the base
			// SetApplyFee.
			ushort item_39 = (ushort)39;
			String item_match_str_39 = "APPLY_FEE_LIST";
						DATATYPE_APPLY_FEE_LIST item_type_dataInst_39 = new DATATYPE_APPLY_FEE_LIST();								datatypes[item_match_str_39] = item_type_dataInst_39;
																id2datatypes[item_39] = datatypes[item_match_str_39];
													datatype2id[item_match_str_39] = item_39;
								
			ushort item_40 = (ushort)40;
			String item_match_str_40 = "ILLEGALORDERMGR_ITEM";
						DATATYPE_ILLEGALORDERMGR_ITEM item_type_dataInst_40 = new DATATYPE_ILLEGALORDERMGR_ITEM();								datatypes[item_match_str_40] = item_type_dataInst_40;
																id2datatypes[item_40] = datatypes[item_match_str_40];
													datatype2id[item_match_str_40] = item_40;
								
			ushort item_41 = (ushort)41;
			String item_match_str_41 = "ILLEGALORDERMGR_ITEM_LIST";
						DATATYPE_ILLEGALORDERMGR_ITEM_LIST item_type_dataInst_41 = new DATATYPE_ILLEGALORDERMGR_ITEM_LIST();								datatypes[item_match_str_41] = item_type_dataInst_41;
																id2datatypes[item_41] = datatypes[item_match_str_41];
													datatype2id[item_match_str_41] = item_41;
								
			// WATCH_DOG takes id 42, the argument type of OnCallWatchDog.
			ushort item_42 = (ushort)42;
			String item_match_str_42 = "WATCH_DOG";
						DATATYPE_WATCH_DOG item_type_dataInst_42 = new DATATYPE_WATCH_DOG();								datatypes[item_match_str_42] = item_type_dataInst_42;
																id2datatypes[item_42] = datatypes[item_match_str_42];
													datatype2id[item_match_str_42] = item_42;
								
			ushort item_43 = (ushort)43;
			String item_match_str_43 = "ILLEGAL_ITEM";
						DATATYPE_ILLEGAL_ITEM item_type_dataInst_43 = new DATATYPE_ILLEGAL_ITEM();								datatypes[item_match_str_43] = item_type_dataInst_43;
																id2datatypes[item_43] = datatypes[item_match_str_43];
													datatype2id[item_match_str_43] = item_43;
								
			ushort item_44 = (ushort)44;
			String item_match_str_44 = "ILLEGAL_ITEM_LIST";
						DATATYPE_ILLEGAL_ITEM_LIST item_type_dataInst_44 = new DATATYPE_ILLEGAL_ITEM_LIST();								datatypes[item_match_str_44] = item_type_dataInst_44;
																id2datatypes[item_44] = datatypes[item_match_str_44];
													datatype2id[item_match_str_44] = item_44;
								
			// AnonymousArray_45 to AnonymousArray_47 are registered and bound the same way as the
			// named composites, under names that are literal strings and ids equal to their item
			// numbers.
			ushort item_45 = (ushort)45;
			String item_match_str_45 = "AnonymousArray_45";
						DATATYPE_AnonymousArray_45 item_type_dataInst_45 = new DATATYPE_AnonymousArray_45();								datatypes[item_match_str_45] = item_type_dataInst_45;
																id2datatypes[item_45] = datatypes[item_match_str_45];
													datatype2id[item_match_str_45] = item_45;
								
			ushort item_46 = (ushort)46;
			String item_match_str_46 = "AnonymousArray_46";
						DATATYPE_AnonymousArray_46 item_type_dataInst_46 = new DATATYPE_AnonymousArray_46();								datatypes[item_match_str_46] = item_type_dataInst_46;
																id2datatypes[item_46] = datatypes[item_match_str_46];
													datatype2id[item_match_str_46] = item_46;
								
			ushort item_47 = (ushort)47;
			String item_match_str_47 = "AnonymousArray_47";
						DATATYPE_AnonymousArray_47 item_type_dataInst_47 = new DATATYPE_AnonymousArray_47();								datatypes[item_match_str_47] = item_type_dataInst_47;
																id2datatypes[item_47] = datatypes[item_match_str_47];
													datatype2id[item_match_str_47] = item_47;
								
			// Binding runs as a separate pass after all 47 items are written, so no entry is bound
			// while later entries are still missing. Because aliases share objects, one instance
			// can be bound more than once: the UINT8 object is reached through UINT8 and BOOL,
			// UINT64 through UID, and INT32 through ENTITY_ID.
			foreach(string name in datatypes.Keys)
			{
				// Reading datatypes inside this foreach is allowed, but adding or removing a key
				// while the loop runs would make the enumerator throw InvalidOperationException.
				DATATYPE_BASE utype = datatypes[name];
				// Skips names whose base lookup left null in the TryGetValue steps above, so one
				// missing primitive does not stop the other entries from being bound.
				if(utype != null)
				{
					utype.bind();
				}
			}
		}
	}
}
