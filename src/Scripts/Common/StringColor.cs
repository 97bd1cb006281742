/*
 * Wraps a string in a rich-text color tag named by the lowercased enum value:
 * "hi".SetColor(EColor.Red) gives <color=red>hi</color>.
 */
namespace MeldavikYu.Color
{
    /// <summary>
    /// 字串上色
    /// </summary>
    public static class StringColor
    {
        public enum EColor
        {
            Red,
            Green,
        }

        /// <summary>
        /// 加上Unity的rich text顏色標籤
        /// </summary>
        public static string SetColor(this string value, EColor color)
        {
            return string.Format("<color={0}>{1}</color>", color.ToString().ToLower(), value);
        }
    }
}
