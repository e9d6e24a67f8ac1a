/*
 * Builds resized-image URLs: FormatImageUrl picks a domain prefix and appends the file path that
 * FormatExtension rewrites with the size values before the extension.
 */
using System.Web;
using System.IO;

namespace Comm.Helper.WebHelper.CommonImageSize
{
    /// <summary>
    /// 读取设置图片规则
    /// </summary>
    public class ImagesRuleComm
    {
        public static string FormatImageUrl(int[] array, string image, string domain)
        {
            string result = string.Empty;
            // An empty or null domain falls back to the site-wide DomainFile setting read by
            // WebHelpers.
            if (string.IsNullOrEmpty(domain))
            {
                result =WebHelpers.DomainFile ;
            }
            else
            {
                result = domain;
            }
            result += FormatExtension(array, image);
            return result;
        }
        public static string FormatExtension(int[] array, string image)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(image))
            {
                // The path is cut at the last dot and the two sizes are inserted, so "pic/a.jpg"
                // with [200, 100] becomes "pic/a-200-100.jpg". A null or empty image, or one with
                // no dot, returns empty. The array needs at least two elements.
                if (image.LastIndexOf('.') != -1)
                    result = image.Substring(0, image.LastIndexOf('.')) + "-" + array[0] + "-" + array[1] + Path.GetExtension(image);
            }
            return result;
        }
    }
}
