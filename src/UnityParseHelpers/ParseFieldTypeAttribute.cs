/*
 * Marks a field with a Type that is set once by the constructor and read back through FieldType.
 */
using System;

namespace UnityParseHelpers
{
    [AttributeUsage (AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class ParseFieldTypeAttribute : Attribute
    {
        public ParseFieldTypeAttribute(Type type)
        {
            FieldType = type;
        }

        public Type FieldType { get; private set; }
    }
}
