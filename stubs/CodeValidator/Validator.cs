// Stand-in for the licence-code library. It has no keys, so it refuses every serial and
// authentication code. The trial date is real: the first-run date is kept in the registry value
// the caller names, and the trial ends that many days later.
using System;
using System.Globalization;
using Microsoft.Win32;

namespace CodeValidator
{
    public class ShortCodeDetails
    {
        public int ProductCode { get; set; }
    }

    public class FullCodeDetails
    {
        /// <summary>0 when the code is valid.</summary>
        public int ReturnCode { get; set; }
        public int ProductCode { get; set; }
        public DateTime ExpiryDate { get; set; }
        public int ExpiryPeriod { get; set; }
    }

    public static class Validator
    {
        /// <summary>Refuses: no serial code is known, so there are no details.</summary>
        public static ShortCodeDetails ValidateSerialCode(string serial)
        {
            return null;
        }

        /// <summary>Refuses every code with return code 1.</summary>
        public static FullCodeDetails ValidateCode(byte[] schoolId, byte[] applicationName, byte[] code)
        {
            return new FullCodeDetails { ReturnCode = 1 };
        }

        /// <summary>
        /// The end of the trial: the first-run date kept in the registry value (written now when
        /// there is none), plus the days given.
        /// </summary>
        public static object GetDemoDate(string valueName, string keyName, int days)
        {
            string stored = Registry.GetValue(keyName, valueName, null) as string;
            if (stored == null)
            {
                stored = DateTime.Now.ToString("o", CultureInfo.InvariantCulture);
                Registry.SetValue(keyName, valueName, stored);
            }
            return DateTime.Parse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).AddDays(days);
        }
    }
}
