/*
 * Keeps a process-wide registry of affector types keyed by short class name, so registering a
 * second type with the same name replaces the first.
 */
using System;
using System.Collections.Generic;

namespace Editor.Plugins.NodeEditor
{
    public static class ParticleAffectorType
    {
        public static void addAffectorType(Type type)
        { 
            mAffectorTypes[type.Name] = type;
        }
        public static Type[] getAffectorTypes()
        {
            // Copies the values into a new array in dictionary enumeration order; an empty
            // registry gives an empty array.
            Type[] types = new Type[mAffectorTypes.Count];
            int index = 0;
            foreach (var pair in mAffectorTypes)
            {
                types[index++] = pair.Value;
            }
            return types;
        }
        public static bool isAffectorTypesEmpty()
        {
            return mAffectorTypes.Count <= 0;
        }
        public static string getClassFullName(string className)
        {
            // Gives an empty string, not null, for a name that was never registered.
            if (mAffectorTypes.ContainsKey(className))
            {
                return mAffectorTypes[className].FullName;
            }
            return string.Empty;
        }
        public static Dictionary<string, Type> mAffectorTypes = new Dictionary<string, Type>();

    }
}
