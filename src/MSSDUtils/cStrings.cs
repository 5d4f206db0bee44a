using System;

namespace MSSDUtils
{
    /// <summary>
    /// Funções de texto do MSS. As listas de campos extra (colunas ...ACL) são campos unidos por
    /// sMSSSEPACL; um valor pode trazer o carácter de controlo ETX (sMSSETX).
    /// </summary>
    public class cStrings
    {
        // -------------------------------------------
        // Separadores
        // -------------------------------------------
        public static readonly string sMSSSEPACL = "|";
        public static readonly char sMSSETX = (char)3;

        // -------------------------------------------
        // Campo n (base 1) de uma lista, "" quando não existe
        // -------------------------------------------
        public static string sysExtractString(string sTexto, int iCampo, string sSep)
        {
            string[] sCampos = (sTexto ?? "").Split(new string[] { sSep }, StringSplitOptions.None);

            if (iCampo < 1 || iCampo > sCampos.Length)
                return "";

            return sCampos[iCampo - 1];
        }

        // -------------------------------------------
        // Os primeiros n caracteres (seguro em textos curtos)
        // -------------------------------------------
        public static string sysLeft(string sTexto, int iNum)
        {
            sTexto = sTexto ?? "";
            return sTexto.Length <= iNum ? sTexto : sTexto.Substring(0, iNum);
        }

        // -------------------------------------------
        // O resto depois dos primeiros n caracteres
        // -------------------------------------------
        public static string sysMiddle(string sTexto, int iNum)
        {
            sTexto = sTexto ?? "";
            return sTexto.Length <= iNum ? "" : sTexto.Substring(iNum);
        }

        // -------------------------------------------
        // Texto entre plicas para filtros de DataTable.Select
        // -------------------------------------------
        public static string sysQuotedStr(string sTexto)
        {
            return "'" + (sTexto ?? "").Replace("'", "''") + "'";
        }
    }
}
