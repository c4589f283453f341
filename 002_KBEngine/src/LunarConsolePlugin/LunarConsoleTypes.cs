/*
 * Declares shared types for a console plugin: flag and type enums for console variables, a gesture
 * kind, and callbacks for variable changes and native messages. The internal namespace adds
 * filters for actions, methods and reflected types, a listener interface for registry changes, and
 * the argument kinds a persistent listener can carry.
 */
using System.Collections.Generic;
using System.Reflection;

namespace LunarConsolePlugin
{
    /// <summary>
    /// Hidden and NoArchive are distinct single bits and None is zero, so flags can be combined
    /// with | and tested with &amp;.
    /// </summary>
    public enum CFlags
    {
        None = 0,
        Hidden = 2,
        NoArchive = 4,
    }

    public delegate void CVarChangedDelegate(CVar cvar);

    public enum CVarType
    {
        Boolean = 0,
        Integer = 1,
        Float = 2,
        String = 3,
    }

    public enum Gesture
    {
        None = 0,
        SwipeDown = 1,
    }

    internal delegate void LunarConsoleNativeMessageCallback(string message);
    internal delegate void LunarConsoleNativeMessageHandler(IDictionary<string, string> data);
}

namespace LunarConsolePluginInternal
{
    internal delegate bool CActionFilter(CAction action);

    public interface ICRegistryDelegate
    {
        void OnActionRegistered(CRegistry registry, CAction action);
        void OnActionUnregistered(CRegistry registry, CAction action);
        void OnVariableRegistered(CRegistry registry, LunarConsolePlugin.CVar cvar);
        void OnVariableUpdated(CRegistry registry, LunarConsolePlugin.CVar cvar);
    }

    public delegate bool ListMethodsFilter(MethodInfo method);

    public enum LunarPersistentListenerMode
    {
        Void = 0,
        Bool = 1,
        Int = 2,
        Float = 3,
        String = 4,
        Object = 5,
    }

    public delegate bool ReflectionTypeFilter(System.Type type);
}
