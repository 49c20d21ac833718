/*
 * Keeps a process-wide registry of emitter types keyed by short class name, so two types sharing a
 * name in different namespaces cannot both be held.
 */
using System;
using System.Collections.Generic;

namespace Editor.Plugins.NodeEditor
{
    public static class ParticleEmitterType
    {
        public static void addEmitterType(Type type)
        {
            mEmitterTypes[type.Name] = type;
        }
        public static Type[] getEmitterTypes()
        {
            // Returns a snapshot array, so later registrations do not change it.
            Type[] types = new Type[mEmitterTypes.Count];
            int index = 0;
            foreach(var pair in mEmitterTypes)
            {
                types[index++] = pair.Value;
            }
            return types;
        }
        public static bool isEmitterTypesEmpty()
        {
            return mEmitterTypes.Count <= 0;
        }
        public static string getClassFullName(string className)
        {
            // An unknown or unregistered name yields an empty string rather than null.
            if(mEmitterTypes.ContainsKey(className))
            {
                return mEmitterTypes[className].FullName;
            }
            return string.Empty;
        }
        public static Dictionary<string,Type> mEmitterTypes = new Dictionary<string, Type>();

    }
}
