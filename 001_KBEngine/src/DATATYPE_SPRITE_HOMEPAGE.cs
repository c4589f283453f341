/*
 * Reads and writes a SPRITE_HOMEPAGE as four strings, then four floats, then two nested lists.
 * Both lists are handled by their own DATATYPE helpers, which write into the same stream. Reading
 * and writing depend on the same field order.
 */
namespace KBEngine
{
	using UnityEngine;
	using System.IO;
	using KBEngine;
	using System.Net.Sockets;
	
	public class DATATYPE_SPRITE_HOMEPAGE : DATATYPE_BASE
	{
		/// <summary>
		/// These helpers are created once per instance and reused for every record this converter
		/// reads or writes.
		/// </summary>
		DATATYPE_STEP_ITEM_LIST footStepList_DataType = new DATATYPE_STEP_ITEM_LIST();
		DATATYPE_SPRITE_COMMENT_LIST commentList_DataType = new DATATYPE_SPRITE_COMMENT_LIST();

		public DATATYPE_SPRITE_HOMEPAGE()
		{
		}

        public SPRITE_HOMEPAGE createFromStreamEx(MemoryStream stream)
        {
            SPRITE_HOMEPAGE v = new SPRITE_HOMEPAGE();
			v.NIMAccount = stream.readUnicode();
			v.homePagePhoto = stream.readUnicode();
			v.userID = stream.readUnicode();
			v.sign = stream.readUnicode();
			v.feeText = stream.readFloat();
			v.feeVoice = stream.readFloat();
			v.feeRTVoice = stream.readFloat();
			v.feeRTVideo = stream.readFloat();
			// The nested lists follow the eight fixed fields, so reordering any field here or in
			// addToStreamEx breaks compatibility with the stream layout.
			v.footStepList = footStepList_DataType.createFromStreamEx(stream);
			v.commentList = commentList_DataType.createFromStreamEx(stream);

			return v;
        }
		
        /// <summary>
        /// This must mirror createFromStreamEx exactly, field by field, because the reader recovers
        /// values by position only.
        /// </summary>
        public void addToStreamEx(Bundle stream, SPRITE_HOMEPAGE v)
		{
			stream.writeUnicode(v.NIMAccount);
			stream.writeUnicode(v.homePagePhoto);
			stream.writeUnicode(v.userID);
			stream.writeUnicode(v.sign);
			stream.writeFloat(v.feeText);
			stream.writeFloat(v.feeVoice);
			stream.writeFloat(v.feeRTVoice);
			stream.writeFloat(v.feeRTVideo);
			footStepList_DataType.addToStreamEx(stream, v.footStepList);
			commentList_DataType.addToStreamEx(stream, v.commentList);
        }
	}
}
