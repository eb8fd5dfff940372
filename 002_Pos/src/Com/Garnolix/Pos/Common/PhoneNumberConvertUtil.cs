/*
 * Masks a phone number for display by keeping its first three and last four characters, so
 * 12345678901 becomes 123****8901.
 */
namespace Com.Garnolix.Pos.Common
{
    public class PhoneNumberConvertUtil
    {
        /// <summary>
        /// 手机号脱敏
        /// </summary>
        /// <param name="phone">原手机号</param>
        /// <returns></returns>
        public static string PhoneDesensitization(string phone)
        {
            if (string.IsNullOrEmpty(phone)) { return phone; }
            try
            {
                var frontPhone = phone.Substring(0, 3);
                var backPhone = phone.Substring(phone.Length - 4, 4);
                return frontPhone + "****" + backPhone;
            }
            catch
            {
                // A string shorter than four characters makes Substring throw and is returned
                // unchanged.
                return phone;
            }
        }
    }
}
