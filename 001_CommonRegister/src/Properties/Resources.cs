/*
 * Holds the exception message texts as get-only properties, each returning the same fixed string
 * on every read, with no lookup by culture.
 */
namespace CommonRegister.Properties
{
    /// <summary>
    /// Messages of the library's own exceptions.
    /// </summary>
    internal static class Resources
    {
        internal static string ResourceDictionaryHelper_ProductInfoIsNull
        {
            get { return "The product info must not be null."; }
        }

        internal static string ResourceDictionaryHelper_ProductNameIsNull
        {
            get { return "The product info must have a product name."; }
        }
    }
}
