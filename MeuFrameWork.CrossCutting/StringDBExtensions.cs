/*
 * Turns search text into a LIKE pattern: " ab c " becomes "%ab%c%". Blank input is returned
 * unchanged.
 */
namespace MeuFrameWork.CrossCutting
{
    public static class StringDBExtensions
    {
        public static string ToLikeSelect(this string value)
        {
            return !string.IsNullOrWhiteSpace(value) ?
                $"%{value.Trim().Replace(" ", "%")}%" : value;
        }
    }
}
