/*
 * Reads and writes a member of an object graph by reflection. It follows a dot-separated path in
 * which each segment names a public field or property, optionally followed by an integer index in
 * brackets, such as "Owner.Items[2].Name". GetValue and SetValue split the path and walk it one
 * segment at a time through GetFieldValue, which tries a field before a property and then applies
 * any index. Reading stops and returns null at a null value, while writing throws. Missing members
 * and values that cannot be indexed raise plain Exception objects built by CheckNull and
 * CheckTrue.
 */
using System;
using System.Reflection;
using System.Collections;

namespace Codice.Client.Extension
{
    public class ObjectSolver
    {
        /// <summary>
        /// Returns null for a null target or a null or empty path, and as soon as any segment
        /// resolves to null. Callers therefore cannot tell a missing value from a null one, but an
        /// unknown member name still throws from GetFieldValue.
        /// </summary>
        public static object GetValue(
            object target,
            string property)
        {
            if (target == null
                || property == null
                || property == string.Empty)
                return null;

            string[] fieldAndIndexes = property.Split(new char[] { '.' });
            object currentTarget = target;
            foreach (string field in fieldAndIndexes)
            {
                currentTarget = GetFieldValue(currentTarget, field);
                if (currentTarget == null)
                    return null;
            }
            return currentTarget;
        }

        static object GetFieldValue(
            object target,
            string property)
        {
            // The index is parsed from the raw segment, while the member lookup strips the bracket
            // part. So "Items[3]" looks up the member Items and then takes element 3; -1 means the
            // segment has no index.
            int arrayIndex = GetIntArrayIndex(property);
            FieldInfo field = GetField(target.GetType(), property);

            if (field != null)
                return GetObjectFieldValue(field, arrayIndex, target);

            // Reached only when no public field matches; a name that matches neither a field nor a
            // property throws, with the segment and the target in the message.
            PropertyInfo prop = GetProperty(target.GetType(), property);
            CheckNull(
                prop,
                "Property '{0}' not found on object [{1}]",
                property, target);
            return GetObjectPropertyValue(prop, arrayIndex, target);
        }

        static object GetObjectFieldValue(
            FieldInfo field,
            int arrayIndex,
            object target)
        {
            Object val = null;

            if (arrayIndex == -1)
                val = field.GetValue(target);
            else
                val = GetIndexedValue(field.GetValue(target), arrayIndex);
            return val;
        }

        static object GetObjectPropertyValue(
            PropertyInfo prop,
            int arrayIndex,
            object target)
        {
            Object val = null;
            if (arrayIndex == -1)
                val = prop.GetValue(target, null);
            else
            {
                // A property with index parameters is itself an indexer and receives the index
                // directly; otherwise the property's value is fetched and then indexed as a
                // collection.
                if (prop.GetIndexParameters().Length > 0)
                    val = prop.GetValue(target, new object[] { arrayIndex });
                else
                {
                    object theArray = prop.GetValue(target, null);
                    val = GetIndexedValue(theArray, arrayIndex);
                }
            }
            return val;
        }

        static object GetIndexedValue(
            object array,
            int index)
        {
            CheckNull(
                array,
                "Tried to get an indexed value from a null array.");

            Type arrayType = array.GetType();
            // Types that declare a default member, such as List<T> with its Item indexer, are
            // indexed through that member; plain arrays fall through to Array.GetValue, and any
            // other type throws.
            MemberInfo[] indexeds = arrayType.GetDefaultMembers();
            if (indexeds != null && indexeds.Length > 0)
                return GetIndexedPropertyValue(
                    array, index, indexeds);

            CheckTrue(
                arrayType.IsArray,
                "{0} is not an array type",
                arrayType);

            Array theArray = array as Array;
            return theArray.GetValue(index);
        }

        static object GetIndexedPropertyValue(
            object array,
            int index,
            MemberInfo[] props)
        {
            // A Hashtable, whose indexer takes an object key, has no Int32-indexed default member
            // and so ends in the exception below.
            PropertyInfo theProp = GetIntIndexMember(props);
            CheckNull(
                theProp,
                "No property has an integer indexer in the target");

            return theProp.GetValue(
                array,
                new object[] { index });
        }

        /// <summary>
        /// Returns the first property that has any Int32 index parameter, skipping members that are
        /// not properties and properties without parameters; returns null if none qualifies.
        /// </summary>
        static PropertyInfo GetIntIndexMember(IList members)
        {
            foreach (MemberInfo member in members)
            {
                PropertyInfo prop = member as PropertyInfo;
                if (prop == null)
                    continue;

                ParameterInfo[] parms = prop.GetIndexParameters();
                if (parms == null || parms.Length == 0)
                    continue;

                foreach (ParameterInfo parm in parms)
                    if (parm.ParameterType == typeof(Int32))
                        return prop;
            }

            return null;
        }

        static int GetIntArrayIndex(string property)
        {
            string arrayIndex = GetArrayIndex(property);
            if (arrayIndex == null)
                return -1;

            // A non-numeric index such as "Items[x]" fails to parse and is treated as no index, so
            // the segment yields the whole member instead of throwing.
            try
            {
                return Int32.Parse(arrayIndex);
            }
            catch
            {
                return -1;
            }
        }

        static string GetArrayIndex(string property)
        {
            // Uses the first '[' and the first ']' in the segment, so "a[1][2]" yields "1" and
            // only one level of indexing is applied per segment.
            int startIndex = property.IndexOf('[');
            int endIndex = property.IndexOf(']');

            if (startIndex == -1 || endIndex == -1)
                return null;

            startIndex++;
            string theNumber = property.Substring(startIndex, endIndex - startIndex);
            return theNumber;
        }

        static string GetCleanName(string property)
        {
            int bracketIndex = property.IndexOf('[');
            return bracketIndex == -1 ? property : property.Substring(0, bracketIndex);
        }

        static FieldInfo GetField(Type objType, string property)
        {
            // Type.GetField and Type.GetProperty called with only a name search public members, so
            // private fields and properties are never found.
            return objType.GetField(GetCleanName(property));
        }

        static PropertyInfo GetProperty(Type objType, string property)
        {
            return objType.GetProperty(GetCleanName(property));
        }

        /// <summary>
        /// The message is built with string.Format over args, so the placeholders a caller writes
        /// must match the arguments it passes.
        /// </summary>
        static void CheckNull(
            object target,
            string exceptionMsg,
            params object[] args)
        {
            if (target == null)
                throw new Exception(string.Format(
                    exceptionMsg, args));
        }

        static void CheckTrue(
            bool condition,
            string exceptionMsg,
            params object[] args)
        {
            if (!condition)
                throw new Exception(string.Format(
                    exceptionMsg, args));
        }

        public static void SetValue(
            object target,
            string property,
            Object val)
        {
            CheckTrue(
                target != null
                && property != null
                && property != string.Empty,
                "Invalid property '{0}'", property);

            // All segments except the last are resolved as values to reach the object that owns
            // the member being written; unlike GetValue, a null along the way throws.
            string[] fieldAndIndexes = property.Split(new char[] { '.' });

            CheckTrue(
                fieldAndIndexes.Length > 0,
                "Invalid property specified '{0}'", property);

            object currentTarget = target;

            for (int i = 0; i < fieldAndIndexes.Length - 1; i++)
            {
                string field = fieldAndIndexes[i];
                currentTarget = GetFieldValue(currentTarget, field);
                CheckNull(
                    currentTarget,
                    "Null value for property '{0}' on object [{1}]",
                    field, target);
            }

            SetFieldValue(
                currentTarget,
                fieldAndIndexes[fieldAndIndexes.Length - 1],
                val);
        }

        static void SetFieldValue(
            object target,
            string property,
            object val)
        {
            int arrayIndex = GetIntArrayIndex(property);
            FieldInfo field = GetField(target.GetType(), property);

            if (field != null)
            {
                SetObjectFieldValue(field, arrayIndex, target, val);
                return;
            }

            PropertyInfo prop = GetProperty(target.GetType(), property);
            CheckNull(
                prop,
                "Property '{0}' not found on object [{1}]",
                property, target);
            SetObjectPropertyValue(prop, arrayIndex, target, val);
        }

        static void SetObjectFieldValue(
            FieldInfo field,
            int arrayIndex,
            object target,
            object val)
        {
            if (arrayIndex == -1)
            {
                // A member of type string receives val.ToString(), so an int 42 is stored as "42";
                // other member types get val unchanged, and reflection rejects an incompatible
                // type with an exception.
                if (field.FieldType == typeof(string))
                    field.SetValue(target, val.ToString());
                else
                    field.SetValue(target, val);
                return;
            }

            // An indexed write only replaces an element of a System.Array held by the member.
            // SetArrayValue throws for lists and other collections, although the read path also
            // accepts integer indexers.
            object valueOfTheArrayProp = field.GetValue(target);
            CheckNull(
                valueOfTheArrayProp,
                "Tried to set value on null array");
            SetArrayValue(valueOfTheArrayProp, val, arrayIndex);
        }

        static void SetObjectPropertyValue(
            PropertyInfo prop,
            int arrayIndex,
            object target,
            object val)
        {
            if (arrayIndex == -1)
            {
                if (prop.PropertyType == typeof(string))
                    prop.SetValue(target, val.ToString(), null);
                else
                    prop.SetValue(target, val, null);
                return;
            }

            object theArray = prop.GetValue(target, null);
            CheckNull(
                theArray,
                "Tried to set value on null array");
            SetArrayValue(theArray, val, arrayIndex);
        }

        static void SetArrayValue(
            object target,
            object val,
            int index)
        {
            Array targetArray = target as Array;

            CheckNull(
                targetArray,
                "Try to access {0} item of an array, but the target is not an array, it's ({1})",
                index, target);

            targetArray.SetValue(val, index);
        }
    }
}
