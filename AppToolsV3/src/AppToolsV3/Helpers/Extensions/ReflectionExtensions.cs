/*
 * Reads a value by following a dotted path of public property names; for example, "Address.City"
 * reads Address, then City on the result.
 */
namespace AppToolsV3.Helpers.Extensions
{
    public static class ReflectionExtensions
    {
        public static object GetPropValue(this object obj, string name)
        {
            foreach (string part in name.Split('.'))
            {
                if (obj == null)
                    return null;

                System.Reflection.PropertyInfo prop = obj.GetType().GetProperty(part);
                // A missing property or a null along the path ends the walk with null.
                if (prop == null) { return null; }

                obj = prop.GetValue(obj, null);

            }
            return obj;
        }

        public static T GetPropValue<T>(this object obj, string name)
        {
            object retval = GetPropValue(obj, name);
            if (retval == null) { return default; }

            // The cast throws InvalidCastException when the value is not a T.
            return (T)retval;
        }
    }
}
