/*
 * Parses an object's text into enum T, ignoring case, and returns defaultValue when parsing fails
 * or throws.
 */
using System;

namespace Com.Garnolix.Pos.Enums
{
    public static class EnumsHelper
    {
        public static T ObjectToEnum<T>(object obj, T defaultValue = default(T)) where T : struct
        {
            try
            {
                // Numeric text parses even when the number is undefined, so "7" gives (T)7. A null
                // obj or a non-enum T throws, lands in the catch and returns the default.
                if (Enum.TryParse(obj.ToString(), true, out T result))
                {
                    return result;
                }
            }
            catch { }

            return defaultValue;
        }
    }
}
