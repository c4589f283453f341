/*
 * Defines the collection and record types that the DATATYPE converters serialize. The list types
 * add nothing beyond their List element type.
 */
namespace KBEngine
{ 
	using System;
	using UnityEngine;
	using System.Collections.Generic;
	using KBEngine;
	
	public class AVATAR_POOL : List<string>
	{
	}

	public class SERVER_SPRITE_LIST : List<UInt64>
	{
	}

	public class CASHOUTER_DBID_LIST : List<UInt64>
	{
	}

	public class SPRITE_HOMEPAGE
	{
			/// <summary>
			/// String fields start empty, fees start at zero and both nested lists start allocated,
			/// so a new instance can be written without further setup.
			/// </summary>
			public string NIMAccount = string.Empty;
			public string homePagePhoto = string.Empty;
			public string userID = string.Empty;
			public string sign = string.Empty;
			public float feeText = 0.0f;
			public float feeVoice = 0.0f;
			public float feeRTVoice = 0.0f;
			public float feeRTVideo = 0.0f;
			public STEP_ITEM_LIST footStepList = new STEP_ITEM_LIST();
			public SPRITE_COMMENT_LIST commentList = new SPRITE_COMMENT_LIST();
		}
}
