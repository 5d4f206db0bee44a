using MSSDatabase;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

// o stand-in e o cSAGEBusiness guardam estado estático
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MSSSageBussiness.Tests
{
    public abstract class Ajuda
    {
        private static readonly string sShipped = Path.Combine(AppContext.BaseDirectory, "MSSDatabase.xml");

        // colunas que o cSAGEBusiness lê de cada tabela do chamador
        private static readonly string[][] sColunas =
        {
            new[] { "CLI", "CLICOD CLINOM CLIMOR CLILOC CLICPT CLINCT CLIPLA CLIPRC CLITEL CLITLM CLIFAX CLICVD CLIEML CLIOBS CLITDC CLINIB CLIIVA CLIACL CLITIP CLITPC" },
            new[] { "USR", "USRZona USRSubZona USRSeccao USRACL USRpraca" },
            new[] { "DCC", "DCCTPD DCCCLI DCCNDC DCCSER DCCDTA DCCHOR DCCANU DCCMTA DCCTIP DCCSIG DCCSIV DCCACL DCCREG DCCDTE DCCDTV DCCTSF DCCNCT DCCDCG DCCOBS DCCDPP DCCCVD DCCVIA DCCMOR DCCCPT DCCLOC DCCPAI DCCEMO DCCECP DCCELO DCCEPA DCCLCE DCCTDC" },
            new[] { "DCL", "DCLEXR DCLTPD DCLSER DCLNDC DCLLIN DCLART DCLDSA DCLQTD DCLQT2 DCLQTM DCLTCL DCLUND DCLUN2 DCLPRU DCLTXI DCLTDC DCLTD2 DCLTD3 DCLTD4 DCLVD1 DCLVLD DCLTPL DCLDTE DCLOTP DCLOND DCLOSR DCLOEX DCLOLN DCLCMP DCLLGR DCLALT DCLI1V DCLI2V DCLI3V" },
            new[] { "DCT", "DCTEXR DCTTPD DCTSER DCTNDC DCTLIN DCTQTD DCTLOT DCTACL DCTDVL" },
            new[] { "DCP", "DCPTIP DCPVLC DCPBAN DCPNMC" },
            new[] { "RCC", "RCCTPD RCCNDC RCCSER RCCDTA RCCCLI RCCANU RCCVLR RCCVLD RCCTXD" },
            new[] { "RCL", "RCLDOT RCLDOS RCLDON RCLDDO RCLVLR" },
            new[] { "RCP", "RCPTIP RCPVLC RCPBAN RCPNMC RCPDTC" },
            new[] { "BAN", "CODIGO DOCBAN" },
        };

        // o vendedor atual e a tabela de tipos de documento bancário, como o chamador os passa
        protected static readonly DataRow drUSR = Linha("USR", "USRZona=Z1;USRSubZona=PT;USRSeccao=S1;USRACL=|x|A3|A4;USRpraca=LX");
        protected static readonly DataTable dtBAN = Linha("BAN", "CODIGO=CH;DOCBAN=CHQ").Table;

        protected Ajuda()
        {
            cDatabase.sDatabasePath = sShipped;
        }

        // linha nova da tabela sTabela (ou de dt) a partir de pares "COL=valor;COL=valor"
        protected static DataRow Linha(string sTabela, string sPares, DataTable dt = null)
        {
            if (dt == null)
            {
                dt = new DataTable(sTabela);
                foreach (string sCol in sColunas.First(t => t[0] == sTabela)[1].Split(' '))
                    dt.Columns.Add(sCol);
            }

            DataRow dr = dt.NewRow();
            foreach (string sPar in sPares.Split(';', StringSplitOptions.RemoveEmptyEntries))
                dr[sPar.Split('=')[0]] = sPar.Substring(sPar.IndexOf('=') + 1);

            dt.Rows.Add(dr);
            return dr;
        }

        // texto encriptado como o MSS o guarda: AES com chave e IV de PBKDF2, em Base64
        protected static string Encriptar(string sTexto, string sSenha, string sExtra)
        {
            byte[] bChave = Rfc2898DeriveBytes.Pbkdf2(sSenha, Encoding.UTF8.GetBytes(sExtra), MSSDUtils.cEncryption.iIteracoes, HashAlgorithmName.SHA256, 48);
            Aes aes = Aes.Create();
            aes.Key = bChave[..32];
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(sTexto), bChave[32..]));
        }

        // aponta o cDatabase para uma cópia do ficheiro com os parâmetros "PAR=valor;..." mudados
        protected static void Parametros(string sPares)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(sShipped);
            foreach (string sPar in sPares.Split(';'))
                ds.Tables["PAR"].Select("PARCOD = " + MSSDUtils.cStrings.sysQuotedStr(sPar.Split('=')[0]))[0]["PARVAL"] = sPar.Substring(sPar.IndexOf('=') + 1);

            cDatabase.sDatabasePath = Path.Combine(Path.GetTempPath(), "MSSDatabase-" + Guid.NewGuid() + ".xml");
            ds.WriteXml(cDatabase.sDatabasePath);
        }
    }
}
