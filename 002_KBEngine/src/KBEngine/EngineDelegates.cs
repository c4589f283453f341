/*
 * Declares the callback signatures the KBEngine layer uses to report engine events: space geometry
 * mappings, connection results, entity control changes, account creation replies, database ids,
 * error and kick codes, and version mismatches.
 */
namespace KBEngine
{
    public delegate void OnAddSpaceGeometryMappingHandler(string resPath);
    public delegate void OnConnectionStateHandler(bool success);
    public delegate void OnControlledHandler(Entity entity, bool isControlled);
    public delegate void OnCreateAccountResultHandler(ushort retCode, byte[] datas);
    public delegate void OnDBIDHandler(ulong dbid);
    public delegate void OnEngineErrorHanlder(ushort errorCode);
    public delegate void OnEntityHandler(Entity entity);
    public delegate void OnKickedHandler(ushort failedCode);
    public delegate void OnVersionNotMatchHandler(string verInfo, string serverVerInfo);
}
