// Stand-in for the maker's Chill.Framework library, written from its callers in this repository.
using System;
using System.Data;
using System.Globalization;

namespace Chill.Framework.Common
{
    /// <summary>Lenient conversions of cell and text values; empty or bad input gives a default.</summary>
    public static class Validator
    {
        /// <summary>Number from a cell or text; null, DBNull, empty or unparsable gives 0.</summary>
        public static decimal ConvertToDecimal(object value)
        {
            decimal result;
            return TryDecimal(value, out result) ? result : 0m;
        }

        /// <summary>Whole number from a cell or text ("3.0" gives 3, fractions are cut off); bad input gives 0.</summary>
        public static int ConvertInteger(object value)
        {
            decimal result;
            if (!TryDecimal(value, out result)) return 0;
            result = decimal.Truncate(result);
            if (result > int.MaxValue || result < int.MinValue) return 0;
            return (int)result;
        }

        /// <summary>Date from a cell or text (current culture first, then invariant); bad input gives DateTime.MinValue.</summary>
        public static DateTime ConvertDateTime(object value)
        {
            if (value is DateTime) return (DateTime)value;
            string text = AsText(value);
            DateTime result;
            if (text.Length > 0 && (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out result)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result)))
                return result;
            return DateTime.MinValue;
        }

        /// <summary>True for null, empty or white-space-only text.</summary>
        public static bool IsNullOrEmpty(string value)
        {
            return value == null || value.Trim().Length == 0;
        }

        /// <summary>A new table with the source's name and columns, holding copies of the rows matching the filter.</summary>
        public static DataTable GetDataTableSourceImportToDuplicateDataTable(DataTable source, string filter)
        {
            if (source == null) return null;
            DataTable result = source.Clone();
            foreach (DataRow row in source.Select(filter ?? string.Empty))
                result.ImportRow(row);
            return result;
        }

        private static bool TryDecimal(object value, out decimal result)
        {
            result = 0m;
            if (value == null || value is DBNull) return false;
            if (!(value is string) && value is IConvertible)
            {
                try { result = Convert.ToDecimal(value, CultureInfo.InvariantCulture); return true; }
                catch (Exception) { }
            }
            string text = AsText(value);
            if (text.Length == 0) return false;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out result)
                || decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out result)
                || decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }

        private static string AsText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            return Convert.ToString(value, CultureInfo.CurrentCulture).Trim();
        }
    }
}
