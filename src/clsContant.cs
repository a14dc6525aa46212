using System;
using System.Globalization;

namespace ulbempworkplan
{
    /// <summary>
    /// clsContant: values and date conversions shared by the pages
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
    }
}
