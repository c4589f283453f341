// Stand-in for the KBEngine client plugin's entity definitions: a script module (entity class) with
// its properties and its client, base and cell methods, as 001_KBEngine/src/EntityDef.cs fills them.
namespace KBEngine
{
    using System;
    using System.Collections.Generic;

    public class ScriptModule
    {
        public Type script;
        public bool usePropertyDescrAlias;
        public bool useMethodDescrAlias;
        public Dictionary<string, Property> propertys = new Dictionary<string, Property>();
        public Dictionary<UInt16, Property> idpropertys = new Dictionary<UInt16, Property>();
        public Dictionary<string, Method> methods = new Dictionary<string, Method>();
        public Dictionary<UInt16, Method> idmethods = new Dictionary<UInt16, Method>();
        public Dictionary<string, Method> base_methods = new Dictionary<string, Method>();
        public Dictionary<UInt16, Method> idbase_methods = new Dictionary<UInt16, Method>();

        public ScriptModule(string modulename)
        {
            // The client's entity class of the same name, e.g. KBEngine.Account.
            script = Type.GetType("KBEngine." + modulename);
        }
    }

    public class Method
    {
        public string name;
        public UInt16 methodUtype;
        public Int16 aliasID;
        public List<DATATYPE_BASE> args;
    }

    public class Property
    {
        // Distribution flags of the entity definition: who holds the value and who sees it.
        public const UInt32 FLAG_CELL_PUBLIC_AND_OWN = 0x8;
        public const UInt32 FLAG_OWN_CLIENT = 0x10;
        public const UInt32 FLAG_BASE_AND_CLIENT = 0x20;

        public string name;
        public UInt16 properUtype;
        public UInt32 properFlags;
        public Int16 aliasID;
        public object defaultVal;

        public bool isBase()
        {
            return properFlags == FLAG_BASE_AND_CLIENT;
        }

        public bool isOwnerOnly()
        {
            return properFlags == FLAG_CELL_PUBLIC_AND_OWN || properFlags == FLAG_OWN_CLIENT;
        }
    }
}
