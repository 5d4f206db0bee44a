using MSSDUtils;
using MSSDatabase;
using System;
using System.Data;

namespace MSSDriver
{
    /// <summary>
    /// Mapeamento dos tipos de documento do MSS para os do ERP (tabela DOC da base de dados).
    /// </summary>
    public class cDriver
    {
        // -------------------------------------------
        // Tipo de documento pelo código MSS
        // -------------------------------------------
        public static DataRow pGetDocumentByMSSCode(string sCode, out string sMsg)
        {
            return pGetDocument("DOCMSS", sCode, out sMsg);
        }

        // -------------------------------------------
        // Tipo de documento pelo código ERP
        // -------------------------------------------
        public static DataRow pGetDocumentByERPCode(string sCode, out string sMsg)
        {
            return pGetDocument("DOCERP", sCode, out sMsg);
        }

        private static DataRow pGetDocument(string sColumn, string sCode, out string sMsg)
        {
            sMsg = "";
            DataRow[] drs = cDatabase.pGetTable("DOC").Select(sColumn + " = " + cStrings.sysQuotedStr(sCode));

            if (drs.Length == 0)
            {
                sMsg = "Tipo de documento não configurado (" + sCode + ")";
                return null;
            }

            return drs[0];
        }
    }
}
