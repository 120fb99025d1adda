using System;
using System.Globalization;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Перевод строки в число. Файлы данных приходят из русского Excel, поэтому
    /// дробная часть может отделяться и запятой, и точкой: "12,5" и "12.5".
    /// </summary>
    public class ToDoubleClass
    {
        public static double ConvertToDouble(string stroka)
        {
            return Double.Parse(stroka.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
    }
}
