// Stand-in for the Unity editor's component clipboard (UnityEditorInternal.ComponentUtility): copy a
// component's serialized values, paste them onto a component of the same type.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEditorInternal
{
    public static class ComponentUtility
    {
        static Type copiedType;
        static readonly List<(FieldInfo field, object value)> copied = new List<(FieldInfo, object)>();

        /// <summary>Serialized fields: public ones and [SerializeField] ones, not static, readonly or [NonSerialized].</summary>
        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        public static bool CopyComponent(Component component)
        {
            if (component == null) return false;
            copiedType = component.GetType();
            copied.Clear();
            foreach (FieldInfo f in Serialized(copiedType))
                copied.Add((f, f.GetValue(component) is Array a ? a.Clone() : f.GetValue(component)));
            return true;
        }

        public static bool PasteComponentValues(Component component)
        {
            if (component == null || component.GetType() != copiedType) return false;
            foreach (var (field, value) in copied)
                field.SetValue(component, value is Array a ? a.Clone() : value);
            return true;
        }
    }
}
