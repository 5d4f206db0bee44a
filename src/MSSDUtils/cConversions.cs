using System;
using System.Globalization;

namespace MSSDUtils
{
    /// <summary>
    /// Conversões dos formatos MSS: números com ponto decimal, datas yyyyMMdd, horas HHmmss e
    /// datas-hora yyyyMMddHHmmss. Um valor vazio ou ilegível dá 0.
    /// </summary>
    public class cConversions
    {
        // -------------------------------------------
        // Números
        // -------------------------------------------
        public static decimal sysStringToDecimal(string sValor)
        {
            decimal dRes;
            return decimal.TryParse(sValor, NumberStyles.Float, CultureInfo.InvariantCulture, out dRes) ? dRes : 0;
        }

        public static int sysStringToInt(string sValor)
        {
            int iRes;
            return int.TryParse(sValor, NumberStyles.Integer, CultureInfo.InvariantCulture, out iRes) ? iRes : 0;
        }

        public static double sysStringToDouble(string sValor)
        {
            double dRes;
            return double.TryParse(sValor, NumberStyles.Float, CultureInfo.InvariantCulture, out dRes) ? dRes : 0;
        }

        // -------------------------------------------
        // Datas e horas
        // -------------------------------------------
        public static DateTime sysMSSDateToDateTime(string sData)
        {
            // apenas os primeiros 8 caracteres (yyyyMMdd); uma data ilegível dá DateTime.MinValue
            DateTime dtRes;
            DateTime.TryParseExact(cStrings.sysLeft(sData, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtRes);
            return dtRes;
        }

        public static string sysMSSTimeFormated(string sHora, bool bSeconds)
        {
            // a hora são os últimos 6 dígitos, por isso uma data-hora também serve
            string sHHmmss = (sHora ?? "").PadLeft(6, '0');
            sHHmmss = sHHmmss.Substring(sHHmmss.Length - 6);

            return sHHmmss.Substring(0, 2) + ":" + sHHmmss.Substring(2, 2) + (bSeconds ? ":" + sHHmmss.Substring(4, 2) : "");
        }

        public static string sysMSSDateTimeFormated(string sDataHora, int iFormat)
        {
            DateTime dtRes;
            DateTime.TryParseExact(cStrings.sysLeft(sDataHora, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtRes);

            // formato 0: yyyy-MM-ddTHH:mm:ss
            if (iFormat == 0)
                return dtRes.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

            return dtRes.ToString(CultureInfo.InvariantCulture);
        }
    }
}
