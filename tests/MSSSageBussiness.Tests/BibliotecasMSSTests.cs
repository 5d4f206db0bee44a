/*
 * Checks the helper libraries that the business layer relies on: parsing numbers, dates and times
 * from MSS text, slicing and quoting strings, decrypting MSS-encrypted text, and looking up
 * parameters and the map between MSS and ERP document codes. Bad input is expected to give a
 * neutral value (0, an empty string, or null with a message) rather than throw.
 */
using MSSDatabase;
using MSSDriver;
using MSSDUtils;
using System;
using Xunit;

namespace MSSSageBussiness.Tests
{
    public class BibliotecasMSSTests : Ajuda
    {
        [Fact]
        public void Conversoes_de_numeros_datas_e_horas()
        {
            // Empty or malformed text such as 1,2,x gives 0, not an exception.
            Assert.Equal(1234.5m, cConversions.sysStringToDecimal("1234.5"));
            Assert.Equal(0m, cConversions.sysStringToDecimal(""));
            Assert.Equal(0m, cConversions.sysStringToDecimal("1,2,x"));
            Assert.Equal(-7, cConversions.sysStringToInt("-7"));
            Assert.Equal(0, cConversions.sysStringToInt("abc"));
            Assert.Equal(2.5, cConversions.sysStringToDouble("2.5"));
            Assert.Equal(0, cConversions.sysStringToDouble(""));

            Assert.Equal(new DateTime(2026, 12, 14), cConversions.sysMSSDateToDateTime("20261214093005"));
            Assert.Equal("09:30:05", cConversions.sysMSSTimeFormated("20261214093005", true));
            // Seconds appear only when the flag is true, and a bare HHmmss works as well as the
            // full 14-character stamp.
            Assert.Equal("09:30", cConversions.sysMSSTimeFormated("093005", false));
            Assert.Equal("2026-12-14T09:30:05", cConversions.sysMSSDateTimeFormated("20261214093005", 0));
        }

        [Fact]
        public void Textos_curtos_campos_em_falta_e_plicas()
        {
            Assert.Equal("b", cStrings.sysExtractString("a|b|c", 2, cStrings.sMSSSEPACL));
            Assert.Equal("", cStrings.sysExtractString("a|b|c", 4, cStrings.sMSSSEPACL));
            Assert.Equal("ab", cStrings.sysLeft("ab", 5));
            Assert.Equal("", cStrings.sysMiddle("ab", 5));
            // The offset is zero-based: ENCRYPTED: is ten characters long, so offset 10 leaves
            // just the payload.
            Assert.Equal("xyz", cStrings.sysMiddle("ENCRYPTED:xyz", 10));
            Assert.Equal("'O''Neil'", cStrings.sysQuotedStr("O'Neil"));
        }

        [Fact]
        public void Decrypt_MSS_desencripta_e_recusa_texto_errado()
        {
            cEncryption.Decrypt_MSS(Encriptar("segredo", "senha", "extra"), "senha", "extra", out string sRes, out string sMsg);
            Assert.Equal(("segredo", ""), (sRes, sMsg));

            cEncryption.Decrypt_MSS("não é base64", "senha", "extra", out sRes, out sMsg);
            Assert.Equal("", sRes);
            Assert.StartsWith("Erro a desencriptar", sMsg);
        }

        [Fact]
        public void Parametros_e_tipos_de_documento()
        {
            Assert.Equal("EUR", cDatabase.pGetParValue("CFGMoedaDefault"));
            Assert.Equal("", cDatabase.pGetParValue("CFGNaoExiste"));

            Assert.Equal("FAC", cDriver.pGetDocumentByMSSCode("FT", out string sMsg)["DOCERP"]);
            Assert.Equal("", sMsg);
            Assert.Equal("FT", cDriver.pGetDocumentByERPCode("FAC", out sMsg)["DOCMSS"]);
            // An unknown code gives null, and the message names the code.
            Assert.Null(cDriver.pGetDocumentByMSSCode("XX", out sMsg));
            Assert.Contains("XX", sMsg);
        }
    }
}
