// Stand-in for the DynamicTypeDescriptor library: ProviderInstaller, written from the project's callers.
// Install gives one object its own TypeDescriptionProvider. Its properties marked with
// PropertyFlags.ExpandIEnumerable show expanded in a PropertyGrid, one sub-item per element, each
// edited through the element's own converter and properties; the property's Editor, Category,
// Description and DisplayName stay as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace DynamicTypeDescriptor
{
    public static class ProviderInstaller
    {
        public static void Install(object instance)
        {
            // TypeDescriptor holds the instance weakly and the provider keeps no reference to it, so
            // short-lived instances are not kept alive.
            TypeDescriptor.AddProvider(new InstanceProvider(TypeDescriptor.GetProvider(instance)), instance);
        }
    }

    class InstanceProvider : TypeDescriptionProvider
    {
        public InstanceProvider(TypeDescriptionProvider parent) : base(parent)
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new InstanceTypeDescriptor(base.GetTypeDescriptor(objectType, instance));
        }
    }

    class InstanceTypeDescriptor : CustomTypeDescriptor
    {
        public InstanceTypeDescriptor(ICustomTypeDescriptor parent) : base(parent)
        {
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return expand(base.GetProperties());
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return expand(base.GetProperties(attributes));
        }

        static PropertyDescriptorCollection expand(PropertyDescriptorCollection properties)
        {
            PropertyDescriptor[] list = new PropertyDescriptor[properties.Count];
            for (int i = 0; i < list.Length; i++)
            {
                PropertyStateFlagsAttribute flags = (PropertyStateFlagsAttribute)properties[i].Attributes[typeof(PropertyStateFlagsAttribute)];
                bool expandIt = flags != null && (flags.Flags & PropertyFlags.ExpandIEnumerable) != 0
                    && typeof(IEnumerable).IsAssignableFrom(properties[i].PropertyType);
                list[i] = expandIt ? new ExpandedPropertyDescriptor(properties[i]) : properties[i];
            }
            return new PropertyDescriptorCollection(list, true);
        }
    }

    // The marked property as it was, with a converter that lists its elements.
    class ExpandedPropertyDescriptor : PropertyDescriptor
    {
        PropertyDescriptor mInner;

        public ExpandedPropertyDescriptor(PropertyDescriptor inner) : base(inner)
        {
            mInner = inner;
        }

        public override TypeConverter Converter { get { return new ElementsConverter(mInner.Converter); } }
        public override Type ComponentType { get { return mInner.ComponentType; } }
        public override Type PropertyType { get { return mInner.PropertyType; } }
        public override bool IsReadOnly { get { return mInner.IsReadOnly; } }
        public override string DisplayName { get { return mInner.DisplayName; } }
        public override string Category { get { return mInner.Category; } }
        public override string Description { get { return mInner.Description; } }
        public override object GetEditor(Type editorBaseType) { return mInner.GetEditor(editorBaseType); }
        public override object GetValue(object component) { return mInner.GetValue(component); }
        public override void SetValue(object component, object value) { mInner.SetValue(component, value); }
        public override bool CanResetValue(object component) { return mInner.CanResetValue(component); }
        public override void ResetValue(object component) { mInner.ResetValue(component); }
        public override bool ShouldSerializeValue(object component) { return mInner.ShouldSerializeValue(component); }
    }

    // Shows the collection's text as its own converter does, and its elements as sub-properties.
    class ElementsConverter : TypeConverter
    {
        TypeConverter mInner;

        public ElementsConverter(TypeConverter inner)
        {
            mInner = inner;
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            List<PropertyDescriptor> items = new List<PropertyDescriptor>();
            IEnumerable elements = value as IEnumerable;
            if (elements != null)
            {
                int i = 0;
                foreach (object element in elements)
                {
                    items.Add(new ElementPropertyDescriptor(value.GetType(), i++, element));
                }
            }
            return new PropertyDescriptorCollection(items.ToArray(), true);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return mInner.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return mInner.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return mInner.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return mInner.ConvertFrom(context, culture, value);
        }
    }

    // Element number index of the collection; its converter and editor are those of its own type.
    class ElementPropertyDescriptor : PropertyDescriptor
    {
        Type mListType;
        Type mElementType;
        int mIndex;

        public ElementPropertyDescriptor(Type listType, int index, object element) : base("[" + index + "]", null)
        {
            mListType = listType;
            mIndex = index;
            mElementType = element != null ? element.GetType() : typeof(object);
        }

        public override Type ComponentType { get { return mListType; } }
        public override Type PropertyType { get { return mElementType; } }
        public override bool IsReadOnly { get { return !typeof(IList).IsAssignableFrom(mListType); } }

        public override object GetValue(object component)
        {
            IList list = component as IList;
            return list != null ? list[mIndex] : ((IEnumerable)component).Cast<object>().ElementAt(mIndex);
        }

        public override void SetValue(object component, object value)
        {
            ((IList)component)[mIndex] = value;
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
    }
}
