namespace Melrotra.CustomDialog.StatusDialog
{
    using System;
    using System.Globalization;
    using System.Net;
    using System.Windows.Data;

    /// <summary>
    /// Status texts are markup, with paths escaped; this shows them decoded.
    /// </summary>
    public class MarkupTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return WebUtility.HtmlDecode(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
