using System;

namespace SoldeVex.Mobile.API.Controllers
{
    public static class Utility
    {
        /// <summary>
        /// Parses with the current culture and drops the time of day, so the yyyyMMdd digits become
        /// one number where later days compare larger.
        /// </summary>
        public static long strDatetimeToLong(string strdate)
        {
            DateTime toConvert = DateTime.Parse(strdate);
            string stringDateTime = toConvert.ToString("yyyyMMdd");
            return Convert.ToInt64(stringDateTime);
        }

        public static bool CompareBizProcId(this string bizProcId, string targetedBizProcId)
        {
            // Case-insensitive substring match, so "ABC" matches a target of "ab"; a null on
            // either side throws.
            return bizProcId.ToLower().Contains(targetedBizProcId.ToLower());
        }
    }
}
