// Stand-in for the DynamicTypeDescriptor library: the per-property flags read by the descriptor that
// ProviderInstaller.Install puts on an object. Written from the project's callers.
using System;

namespace DynamicTypeDescriptor
{
    [Flags]
    public enum PropertyFlags
    {
        None = 0,
        // There are no resources: the Localize flags leave the texts as given.
        LocalizeDisplayName = 1,
        LocalizeCategoryName = 2,
        LocalizeDescription = 4,
        LocalizeEnumerations = 8,
        // The property grid shows the collection expanded, one sub-item per element.
        ExpandIEnumerable = 16
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyStateFlagsAttribute : Attribute
    {
        public PropertyStateFlagsAttribute(PropertyFlags flags)
        {
            Flags = flags;
        }

        public PropertyFlags Flags { get; private set; }
    }
}
