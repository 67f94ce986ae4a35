/*
 * Holds extension settings read from XML and merges a global copy with a local copy, field by
 * field. ObjectMerger walks the public fields of a configuration by reflection. A plain field
 * takes the local value unless that value still equals the type's default. An array field is
 * joined element by element, matched on a key field. The key fields come from the ObjectDescriptor
 * list that a configuration returns from GetSubDescriptors, and that list must be passed to
 * ObjectMerger.SetDescriptors before any array is merged, because every merge reads it from one
 * static field.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized; // HybridDictionary
using System.Xml.Serialization;

namespace Codice.Client.Extension
{
    /// <summary>
    /// One field mapping, serialized under the XML type name Map; each member is an XML attribute
    /// that is left out of the output while it holds its empty default.
    /// </summary>
    [XmlTypeAttribute("Map")]
    public class ExtensionFieldMapping
    {
        [DefaultValueAttribute("")]
        [XmlAttributeAttribute ("from")]
        public string From = "";

        [DefaultValueAttribute("")]
        [XmlAttributeAttribute("to")]
        public string To = "";

        [XmlAttributeAttribute("bounds")]
        [DefaultValueAttribute("")]
        public string Bounds = "";
    }

    public class BaseExtensionConfiguration
    {
        /// <summary>
        /// Sets the prefix only while it is still the empty string, so a value already loaded is
        /// kept; a null prefix is also left alone, since it does not equal string.Empty.
        /// </summary>
        public void SetDefaultAttributePrefix(string prefix)
        {
            if (AttributePrefix == string.Empty)
                AttributePrefix = prefix;
        }
        /// <summary>
        /// Lists the keys ObjectMerger uses to pair array elements; the single entry here pairs
        /// field mappings by their To value, so a global and a local mapping with the same target
        /// merge into one.
        /// </summary>
        public virtual IList GetSubDescriptors()
        {
            IList descriptors = new ArrayList();

            descriptors.Add(new ObjectDescriptor(typeof(ExtensionFieldMapping),
                typeof(ExtensionFieldMapping).GetField("To")));
            return descriptors;
        }

        public string BranchPrefix = "scm";
        public ExtensionWorkingMode WorkingMode =
            ExtensionWorkingMode.TaskOnBranch;

        // Attribute prefix for TaskOnChangeset
        public string AttributePrefix = string.Empty;

        [XmlArrayAttribute("FieldMappings")]
        [DefaultValueAttribute(null)]
        public ExtensionFieldMapping[] FieldMappings = null;
    }

    // Defines required keys to compare or sort objects
    public class ObjectDescriptor
    {
        public ObjectDescriptor(Type type, System.Reflection.FieldInfo keyField)
        {
            Type = type;
            KeyField = keyField;
        }

        public Type Type;
        public System.Reflection.FieldInfo KeyField;
    }

    public class ObjectMerger
    {
        /// <summary>
        /// Builds a fresh instance of the type of whichever argument is not null (local when both
        /// are set) and uses it as the reference for default field values; with one side null the
        /// other comes back unchanged, with both null the result is null.
        /// </summary>
        public static object Merge(object global, object local)
        {
            object defaultValue = null;
            if (global == null)
            {
                if (local == null) return null;
                defaultValue = local;
            }
            if (local == null)
            {
                if (global == null) return null;
                defaultValue = global;
            }

            if (defaultValue == null)
                defaultValue = local;

            Object result = ConstructObject(defaultValue.GetType());
            return Merge(global, local, result);
        }
        /// <summary>
        /// Returns the non-null side unchanged if one side is missing; otherwise builds a new
        /// object of local's runtime type and fills every public field, treating a local field that
        /// equals the same field of _default as unset so global shows through.
        /// </summary>
        public static object Merge(object global, object local, object _default)
        {
            if (local == null)
                return (global == null) ? _default : global;
            if (global == null)
                return (local == null) ? _default : local;

            Object result = ConstructObject(local.GetType());

            MergeFields(global, local, _default, result);
            return result;
        }

        /// <summary>
        /// Needs a public parameterless constructor; without one GetConstructor yields null and the
        /// Invoke call throws.
        /// </summary>
        public static Object ConstructObject(Type t)
        {
            System.Reflection.ConstructorInfo constructor =
                t.GetConstructor(new Type[] { });
            return constructor.Invoke(new Object[] { });
        }

        static void MergeFields(object initial, object overrides,
            object _default, object result)
        {
            System.Reflection.FieldInfo[] fields = overrides.GetType().GetFields();
            foreach (System.Reflection.FieldInfo field in fields)
                ApplyFieldValueToResult(field, initial, overrides, result, _default);
        }
        static void ApplyFieldValueToResult(System.Reflection.FieldInfo field,
            object initial, object overrides, object result,
            object _default)
        {
            object fieldInOverrides = field.GetValue(overrides);
            object fieldInInitial = field.GetValue(initial);

            if (field.FieldType.IsArray)
                field.SetValue(result,
                    GetArrayField(fieldInInitial, fieldInOverrides));
            else
            {
                // A non-null default means an overrides value equal to it counts as not set, and
                // the initial value is used. Example: BranchPrefix defaults to scm; global task
                // with local scm gives task, while local bug gives bug. Enum fields always take
                // this branch, because their boxed default is never null.
                object defValue = field.GetValue(_default);
                if (defValue != null)
                {
                    if (defValue.Equals(fieldInOverrides))
                        field.SetValue(result, fieldInInitial);
                    else
                        field.SetValue(result, fieldInOverrides);
                }
                else
                {
                    if (fieldInOverrides == null)
                        field.SetValue(result, fieldInInitial);
                    else
                        field.SetValue(result, fieldInOverrides);
                }
            }
        }

        /// <summary>
        /// Elements of initial come first, in their order, each merged with the overrides element
        /// that has the same key or kept as it is; overrides elements with no match follow. Example
        /// keyed on To: initial {Title, Status} and overrides {Status, Owner} give Title, merged
        /// Status, Owner. A null initial returns overrides itself.
        /// </summary>
        static Object GetArrayField(object initial, object overrides)
        {
            if (initial == null)
                return overrides;

            ArrayList result = new ArrayList();

            // Add elements from initial that doesn't exist in overrides
            System.Reflection.FieldInfo keyField = null;
            // The key field is resolved once, from the runtime type of the first element, and
            // reused for every element of both arrays.
            foreach (Object initialObject in (Array) initial)
            {
                if (keyField == null)
                    keyField = GetKeyForObject(initialObject.GetType());

                if (keyField == null)
                    return null;

                object keyFieldValue = keyField.GetValue(initialObject);
                bool bProcessed = false;
                if (overrides != null)
                {
                    foreach (Object overridesObject in (Array)overrides)
                    {
                        object fieldValue = keyField.GetValue(overridesObject);
                        // Only the first overrides element with an equal key is merged; a later
                        // one with the same key also matches in the second loop, so it is neither
                        // merged nor appended.
                        if (keyFieldValue.Equals(fieldValue))
                        {
                            // Combine elements of primary with the element
                            // in overridesObject
                            object combinedObject = Merge(initialObject,
                                overridesObject);
                            result.Add(combinedObject);
                            bProcessed = true;
                            break;
                        }
                    }
                }
                // CopyObject returns the same instance, so the merged array shares these elements
                // with its inputs.
                if (!bProcessed)
                    result.Add(CopyObject(initialObject));
            }

            // Add elements from override that doesn't exist in initial
            if (overrides != null)
            {
                foreach (object overridesObject in (Array)overrides)
                {
                    // When initial is empty the key field is still unset here, so it is resolved
                    // from the first overrides element.
                    if (keyField == null)
                        keyField = GetKeyForObject(overridesObject.GetType());

                    object overrideObjectKey =
                        keyField.GetValue(overridesObject);
                    bool bProcessed = false;

                    foreach (Object initialObject in (Array)initial)
                    {
                        object initialObjectKey = keyField.GetValue(
                            initialObject);

                        if (initialObjectKey.Equals(overrideObjectKey))
                        {
                            bProcessed = true;
                            break;
                        }
                    }
                    if (!bProcessed)
                        result.Add(CopyObject(overridesObject));
                }
            }

            return result.ToArray(initial.GetType().GetElementType());
        }

        static Object CopyObject(object obj)
        {
            return obj;
        }

        /// <summary>
        /// Compares the exact runtime type, so a subclass of a registered type is not found; a
        /// missing list or a missing entry throws instead of returning null.
        /// </summary>
        static System.Reflection.FieldInfo GetKeyForObject(Type objType)
        {
            if (mDescriptors == null)
                throw new Exception("No key field defined for requested object type: " + objType);
            foreach (ObjectDescriptor d in mDescriptors)
            {
                if (objType.Equals(d.Type))
                    return d.KeyField;
            }
            throw new Exception("No key field defined for requested object type: " + objType);
        }

        public static void SetDescriptors(IList descriptors)
        {
            mDescriptors = descriptors;  
        }

        static IList mDescriptors;
    }
}
