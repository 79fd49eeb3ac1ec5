/*
 * Parses an object's ToString text as an int and returns 0 for null or for text int.TryParse
 * rejects, such as "1.5".
 */
namespace Solredex.CC.DigitalHelper
{
    public static class DigitalConvert
    {
        /// <summary>
        /// 转换为整数，不是整数的文本为 0
        /// </summary>
        public static int ToInt(object value)
        {
            int result;
            if (value != null && int.TryParse(value.ToString(), out result))
            {
                return result;
            }
            return 0;
        }
    }
}
