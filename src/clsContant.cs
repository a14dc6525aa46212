using System;
using System.Globalization;
using System.Security.Cryptography;

namespace ulbempworkplan
{
    /// <summary>
    /// clsContant: values, date conversions and password hashes shared by the pages
    /// </summary>
    public static class clsContant
    {
        public static int intTempSlNo = 1;

        /// <summary>
        /// convDate_yyymmdd: dd/MM/yyyy from the date box to yyyy-MM-dd for MySQL
        /// </summary>
        public static string convDate_yyymmdd(string strDate)
        {
            DateTime dtValue;
            if (DateTime.TryParseExact(strDate.Trim(), "d/M/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
                return dtValue.ToString("yyyy-MM-dd");
            return strDate;
        }

        /// <summary>
        /// convertDate: a date read back from MySQL to dd/MM/yyyy; text it can't read comes back unchanged
        /// </summary>
        public static string convertDate(string strDate)
        {
            DateTime dtValue;
            if (DateTime.TryParseExact(strDate.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
                return strDate.Trim();
            if (DateTime.TryParse(strDate, CultureInfo.CurrentCulture, DateTimeStyles.None, out dtValue))
                return dtValue.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            return strDate;
        }

        /// <summary>
        /// hashPassword: the password as user_master keeps it, iterations$salt$hash of a new
        /// random salt and PBKDF2 with SHA-256
        /// </summary>
        public static string hashPassword(string strPassword)
        {
            byte[] arrSalt = new byte[16];
            using (RandomNumberGenerator objRandom = RandomNumberGenerator.Create())
                objRandom.GetBytes(arrSalt);
            return hashPassword(strPassword, arrSalt, 100000);
        }

        private static string hashPassword(string strPassword, byte[] arrSalt, int intIterations)
        {
            using (Rfc2898DeriveBytes objKey = new Rfc2898DeriveBytes(strPassword, arrSalt, intIterations, HashAlgorithmName.SHA256))
                return intIterations + "$" + Convert.ToBase64String(arrSalt) + "$" + Convert.ToBase64String(objKey.GetBytes(32));
        }

        /// <summary>
        /// verifyPassword: whether a typed password hashes, with the stored salt, to the stored value
        /// </summary>
        public static bool verifyPassword(string strPassword, string strStored)
        {
            string[] arrParts = strStored.Split('$');
            if (arrParts.Length != 3)
                return false;
            return hashPassword(strPassword, Convert.FromBase64String(arrParts[1]), int.Parse(arrParts[0])) == strStored;
        }
    }
}
