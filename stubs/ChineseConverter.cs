// Replacement for Microsoft's ChineseConverter (not served): hands the conversion on to ICU4N's
// transliterators.
using ICU4N.Text;

namespace Microsoft.International.Converters.TraditionalChineseToSimplifiedConverter
{
    /// <summary>
    /// Converts Chinese text between script forms, choosing the transliterator by direction.
    /// </summary>
    public enum ChineseConversionDirection
    {
        SimplifiedToTraditional,
        TraditionalToSimplified
    }

    public static class ChineseConverter
    {
        public static string Convert(string text, ChineseConversionDirection direction)
        {
            string id = direction == ChineseConversionDirection.TraditionalToSimplified
                ? "Traditional-Simplified" : "Simplified-Traditional";
            return Transliterator.GetInstance(id).Transliterate(text);
        }
    }
}
