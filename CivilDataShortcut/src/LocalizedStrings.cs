namespace CivilDataShortcut
{
    /// <summary>
    /// The culture that this library's localized resources are looked up in; WDManager sets it.
    /// </summary>
    internal static class LocalizedStrings
    {
        internal static System.Globalization.CultureInfo Culture { set; get; }
    }
}
