using System.Globalization;

namespace VALLAREX.Localization
{
    /// <summary>
    /// The callback called when the <see cref="System.Windows.FrameworkElement.LanguageProperty" /> is
    /// requested. Usually this means that the language of the application changed.
    /// </summary>
    /// <param name="culture">Culture.</param>
    /// <param name="uiCulture">UI culture.</param>
    /// <param name="parameter">Parameter.</param>
    /// <returns>String, so that converter can be used in data binding as well.</returns>
    public delegate object LocalizationCallback(CultureInfo culture, CultureInfo uiCulture, object parameter);
}
