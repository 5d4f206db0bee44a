using MSSDUtils;
using System;
using System.Data;
using System.IO;

namespace MSSDatabase
{
    /// <summary>
    /// Base de dados do MSS: um ficheiro XML de DataSet (MSSDatabase.xml) com as tabelas PAR
    /// (parâmetros) e DOC (tipos de documento). É lido na primeira utilização, ou de novo quando
    /// sDatabasePath muda.
    /// </summary>
    public class cDatabase
    {
        // -------------------------------------------
        // Variables
        // -------------------------------------------
        //
        public static string sDatabasePath = Path.Combine(AppContext.BaseDirectory, "MSSDatabase.xml");

        // chaves fixas das palavras-chave guardadas com ENCRYPTED:
        public static readonly string sEncryptionPassword = "MSS-Integracao-ERP";
        public static readonly string sEncryptionExtraKey = "MSS.Chave.Extra";

        private static DataSet dsMSS = null;
        private static string sLoadedPath = null;

        // -------------------------------------------
        // Tabela da base de dados
        // -------------------------------------------
        internal static DataTable pGetTable(string sTable)
        {
            if (dsMSS == null || sLoadedPath != sDatabasePath)
            {
                DataSet ds = new DataSet();
                ds.ReadXml(sDatabasePath);
                dsMSS = ds;
                sLoadedPath = sDatabasePath;
            }

            return dsMSS.Tables[sTable];
        }

        // -------------------------------------------
        // Valor de um parâmetro, "" quando não existe
        // -------------------------------------------
        public static string pGetParValue(string sPar)
        {
            DataRow[] drs = pGetTable("PAR").Select("PARCOD = " + cStrings.sysQuotedStr(sPar));

            if (drs.Length == 0)
                return "";

            return drs[0]["PARVAL"].ToString();
        }
    }
}
