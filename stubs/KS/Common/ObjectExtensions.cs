// Stand-in for the KS.Common extension methods (outside KS library that can't be had): null/DBNull-safe conversions.
using System;
using System.Globalization;

namespace KS.Common
{
    public static class ObjectExtensions
    {
        public static string SafeString(this object o)
        {
            return o == null || o is DBNull ? "" : o.ToString();
        }

        public static int SafeInt(this object o, int def = 0)
        {
            if (o == null || o is DBNull)
                return def;
            if (o is bool)
                return (bool)o ? 1 : 0;
            try
            {
                if (o is IConvertible && !(o is string))
                    return Convert.ToInt32(o, CultureInfo.InvariantCulture);
                double d;
                if (double.TryParse(o.ToString().Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out d))
                    return Convert.ToInt32(d);
            }
            catch (Exception)
            {
            }
            return def;
        }

        public static bool SafeBool(this object o)
        {
            if (o == null || o is DBNull)
                return false;
            if (o is bool)
                return (bool)o;
            string s = o.ToString().Trim();
            if (s.Equals("true", StringComparison.OrdinalIgnoreCase))
                return true;
            double d;
            return double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d) && d != 0;
        }

        public static double SafeDouble(this object o)
        {
            if (o == null || o is DBNull)
                return 0;
            try
            {
                if (o is IConvertible && !(o is string))
                    return Convert.ToDouble(o, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
            double d;
            string s = o.ToString().Trim();
            if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ||
                double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d))
                return d;
            return 0;
        }
    }
}
