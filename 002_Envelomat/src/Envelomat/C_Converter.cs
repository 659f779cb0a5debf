/*
 * Converts values to and from strings through their TypeDescriptor converters, using the shared
 * _culture, set to en-US, so that number and date text does not depend on the machine's locale. A
 * null object, type or string yields null instead of a conversion.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace Envelomat
{
    public class C_Converter
    {
        /// <summary>
        /// Public and writable, so a change here affects both directions for every caller.
        /// </summary>
        public static CultureInfo _culture = CultureInfo.GetCultureInfo("en-US");

        public static string ConvertToString(object obj)
        {
            if (obj != null)
            {
                TypeConverter typeConverter = TypeDescriptor.GetConverter(obj.GetType());
                return typeConverter.ConvertToString(null, _culture, obj);
            }
            return null;
        }

        public static object ConvertFromString(Type objectType, string fromString)
        {
            object objResult = null;
            if (objectType != null && fromString != null)
            {
                TypeConverter typeConverter = TypeDescriptor.GetConverter(objectType);
                objResult = typeConverter.ConvertFromString(null, _culture, fromString);
            }
            return objResult;
        }
    }
}
