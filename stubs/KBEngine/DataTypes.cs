// Stand-in for the KBEngine client plugin's data types: each reads a boxed value from a MemoryStream
// and writes one to a Bundle. The generated record types (001_KBEngine/src/DATATYPE_*.cs) only hold
// createFromStreamEx/addToStreamEx, which the base class reaches by name.
namespace KBEngine
{
    using System;
    using System.Reflection;
    using UnityEngine;

    public class DATATYPE_BASE
    {
        public virtual void bind()
        {
        }

        /// <summary>
        /// Unlike the KBEngine plugin, whose base class reads nothing and returns null here, this
        /// stub looks up a public createFromStreamEx on the actual subclass by reflection and calls
        /// it. A class without one throws NotSupportedException instead of giving null.
        /// </summary>
        public virtual object createFromStream(MemoryStream stream)
        {
            return call("createFromStreamEx", stream);
        }

        /// <summary>
        /// Likewise, the plugin's base addToStream writes nothing, while this stub forwards to a
        /// public addToStreamEx on the subclass and throws NotSupportedException when there is
        /// none.
        /// </summary>
        public virtual void addToStream(Bundle stream, object v)
        {
            call("addToStreamEx", stream, v);
        }

        private object call(string name, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(name);
            if (method == null)
                throw new NotSupportedException(GetType().Name + " has no " + name);
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class DATATYPE_INT8 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readInt8(); }
        public override void addToStream(Bundle stream, object v) { stream.writeInt8(Convert.ToSByte(v)); }
    }

    public class DATATYPE_INT16 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readInt16(); }
        public override void addToStream(Bundle stream, object v) { stream.writeInt16(Convert.ToInt16(v)); }
    }

    public class DATATYPE_INT32 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readInt32(); }
        public override void addToStream(Bundle stream, object v) { stream.writeInt32(Convert.ToInt32(v)); }
    }

    public class DATATYPE_INT64 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readInt64(); }
        public override void addToStream(Bundle stream, object v) { stream.writeInt64(Convert.ToInt64(v)); }
    }

    public class DATATYPE_UINT8 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUint8(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUint8(Convert.ToByte(v)); }
    }

    public class DATATYPE_UINT16 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUint16(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUint16(Convert.ToUInt16(v)); }
    }

    public class DATATYPE_UINT32 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUint32(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUint32(Convert.ToUInt32(v)); }
    }

    public class DATATYPE_UINT64 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUint64(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUint64(Convert.ToUInt64(v)); }
    }

    public class DATATYPE_FLOAT : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readFloat(); }
        public override void addToStream(Bundle stream, object v) { stream.writeFloat(Convert.ToSingle(v)); }
    }

    public class DATATYPE_DOUBLE : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readDouble(); }
        public override void addToStream(Bundle stream, object v) { stream.writeDouble(Convert.ToDouble(v)); }
    }

    public class DATATYPE_STRING : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readString(); }
        public override void addToStream(Bundle stream, object v) { stream.writeString(Convert.ToString(v)); }
    }

    public class DATATYPE_UNICODE : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readUnicode(); }
        public override void addToStream(Bundle stream, object v) { stream.writeUnicode(Convert.ToString(v)); }
    }

    public class DATATYPE_BLOB : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readBlob(); }
        public override void addToStream(Bundle stream, object v) { stream.writeBlob((byte[])v); }
    }

    // A pickled script object; this client only carries its bytes.
    public class DATATYPE_PYTHON : DATATYPE_BLOB
    {
    }

    // A reference to a server entity; this client only carries its bytes.
    public class DATATYPE_ENTITYCALL : DATATYPE_BLOB
    {
    }

    public class DATATYPE_VECTOR2 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readVector2(); }
        public override void addToStream(Bundle stream, object v) { stream.writeVector2((Vector2)v); }
    }

    public class DATATYPE_VECTOR3 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readVector3(); }
        public override void addToStream(Bundle stream, object v) { stream.writeVector3((Vector3)v); }
    }

    public class DATATYPE_VECTOR4 : DATATYPE_BASE
    {
        public override object createFromStream(MemoryStream stream) { return stream.readVector4(); }
        public override void addToStream(Bundle stream, object v) { stream.writeVector4((Vector4)v); }
    }
}
