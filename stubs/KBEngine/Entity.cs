// Stand-in for the KBEngine client plugin's entities: Entity is the client side of a server entity
// (the generated AccountBase and the app's Account build on it), and EntityCall sends method calls
// to its base or cell part on the server.
namespace KBEngine
{
    using System;
    using UnityEngine;

    public class Entity
    {
        public Int32 id;
        public string className = string.Empty;
        public Vector3 position;
        public Vector3 direction;
        public bool inited;
        public bool inWorld;

        public bool isPlayer()
        {
            return KBEngineApp.app != null && KBEngineApp.app.entity_id == id;
        }

        public virtual void __init__()
        {
        }

        public virtual void onDestroy()
        {
        }

        public virtual void onGetBase()
        {
        }

        public virtual void onGetCell()
        {
        }

        public virtual void onLoseCell()
        {
        }

        public virtual EntityCall getBaseEntityCall()
        {
            return null;
        }

        public virtual EntityCall getCellEntityCall()
        {
            return null;
        }

        public virtual void onRemoteMethodCall(Method method, MemoryStream stream)
        {
        }

        public virtual void onUpdatePropertys(Property prop, MemoryStream stream)
        {
        }

        public virtual void callPropertysSetMethods()
        {
        }

        public virtual void onPositionChanged(Vector3 oldValue)
        {
        }

        public virtual void onDirectionChanged(Vector3 oldValue)
        {
        }
    }

    public class EntityCall
    {
        public enum ENTITYCALL_TYPE
        {
            ENTITYCALL_TYPE_CELL = 0,
            ENTITYCALL_TYPE_BASE = 1
        }

        public Int32 id;
        public string className = string.Empty;
        public ENTITYCALL_TYPE type;
        public Bundle bundle;

        // Starts the call's packet with the entity id and the method's id, so the server can decode it.
        public Bundle newCall(string methodName)
        {
            Method method = null;
            ScriptModule module;
            if (type == ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE && EntityDef.moduledefs.TryGetValue(className, out module))
                module.base_methods.TryGetValue(methodName, out method);
            if (method == null)
            {
                Debug.LogError("EntityCall::newCall: " + className + " has no " + type + " method " + methodName);
                return null;
            }

            bundle = new Bundle();
            bundle.writeInt32(id);
            bundle.writeUint16(method.methodUtype);
            return bundle;
        }

        // Sends the packet that newCall started (the callers pass null).
        public void sendCall(Bundle inbundle)
        {
            bundle.send(KBEngineApp.app.networkInterface());
            bundle = null;
        }
    }
}
