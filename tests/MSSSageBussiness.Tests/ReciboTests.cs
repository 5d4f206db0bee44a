/*
 * Drives cSAGEBusiness.pRecibo with an MSS receipt header (RCC), lines naming the paid documents
 * (RCL) and one cheque payment row (RCP), then inspects the financial documents stored in Memoria
 * under type REC. It covers the prompt-payment discount spread over the lines, the bank data
 * copied from the payment, the accounting document produced, and the refusal, duplicate and
 * cancellation paths.
 */
using SageBGCOApi10;
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace MSSSageBussiness.Tests
{
    public class ReciboTests : Ajuda
    {
        private static DataRow Cab(int iNdc, string sExtra = "")
        {
            // Header for 100 with a 2% discount rate (RCCTXD) and discount value 2, customer C10,
            // series 1.
            return Linha("RCC", "RCCTPD=RE;RCCNDC=" + iNdc + ";RCCSER=1;RCCDTA=20261214;RCCCLI=C10;RCCVLR=100;RCCVLD=2;RCCTXD=2;" + sExtra);
        }

        private static DataRow Lin(string sValor, string sDot = "FT")
        {
            // Each line settles document FT 25 of series 1, dated 14 December 2026.
            return Linha("RCL", "RCLDOT=" + sDot + ";RCLDOS=1;RCLDON=25;RCLDDO=20261214;RCLVLR=" + sValor);
        }

        private static bool Recibo(DataRow drRCC, DataRow[] drsRCL, out string sMsg, string sPagamento = "RCPVLC=0")
        {
            // The payment amount defaults to RCPVLC=0, which the tests use to get a receipt
            // without bank movement data.
            return cSAGEBusiness.pRecibo(drRCC, drsRCL, new[] { Linha("RCP", "RCPTIP=CH;RCPBAN=BPI;RCPNMC=555;" + sPagamento) }, null, dtBAN, drUSR, "EUR", out sMsg);
        }

        private static DocumentoFinanceiroClass Guardado(int iNum)
        {
            return Memoria.DocumentosFinanceiros[Memoria.Chave("REC", iNum, 1, 2026)];
        }

        [Fact]
        public void pRecibo_publica_o_recibo_com_desconto_de_pronto_pagamento()
        {
            int iContab = Memoria.DocumentosContabilisticos.Count;

            Assert.True(Recibo(Cab(10), new[] { Lin("60"), Lin("40") }, out string sMsg, "RCPVLC=98;RCPDTC=20261220"), sMsg);

            DocumentoFinanceiroClass rec = Guardado(10);
            // 2% of 60 is 1.2, leaving 58.8 paid; 2% of 40 is 0.8, leaving 39.2; together they
            // match the payment of 98.
            Assert.Equal(new[] { "FAC:1:25:2026:1.2:58.8", "FAC:1:25:2026:0.8:39.2" },
                         rec.Linhas.Select(l => string.Join(":", l.TipoDocumentoLiq, l.SerieDoLiquidado, l.NumeroDocumentoLiq, l.Anol, l.ValorDesconto, l.ValorPago)));
            Assert.Equal(("C10", "EUR", "CH", "LX", "0001", "000123456789", "BCO"), (rec.cab.Terceiro, rec.cab.Moeda, rec.cab.ModoDePagamento, rec.cab.PracaBanco, rec.cab.AgenciaEmpresa, rec.cab.ContaBncEmpresa, rec.cab.BancoEmpresa));
            // The value date comes from RCPDTC (20 December).
            Assert.Equal(("BPI", "555", "CHQ", new DateTime(2026, 12, 20).ToShortDateString()), (rec.cab.Banco, rec.cab.NoDocBancario, rec.cab.TpDocMvBnc, rec.cab.DataValor));

            // Memoria is static and shared, so only the growth of the accounting list is checked.
            Assert.Equal(iContab + 1, Memoria.DocumentosContabilisticos.Count);
            Assert.Equal(10, Memoria.DocumentosContabilisticos[iContab].Financeiro.cab.NumeroDocumento);
        }

        [Fact]
        public void pRecibo_credito_tipo_desconhecido_e_pagamentos()
        {
            // -50 a 2%: desconto 1, ValorPago (-50 + 1) x -1 = 49
            Assert.True(Recibo(Cab(11), new[] { Lin("-50", "XX") }, out string sMsg, "RCPVLC=49;RCPDTC="), sMsg);
            DocumentoFinanceiroClass rec = Guardado(11);
            Assert.Equal(("XX", 1m, 49m), (rec.Linhas[0].TipoDocumentoLiq, rec.Linhas[0].ValorDesconto, rec.Linhas[0].ValorPago));
            // An empty RCPDTC leaves the value date empty while the cheque type is still set.
            Assert.Equal(("CHQ", ""), (rec.cab.TpDocMvBnc, rec.cab.DataValor));

            Assert.True(Recibo(Cab(12), new[] { Lin("100") }, out sMsg), sMsg);
            // With a payment amount of 0 the bank movement type, customer bank and company bank
            // stay empty.
            Assert.Equal(("", "", ""), (Guardado(12).cab.TpDocMvBnc, Guardado(12).cab.Banco, Guardado(12).cab.BancoEmpresa));
        }

        [Fact]
        public void pRecibo_recusa_documentos_e_repetidos_e_anula()
        {
            Assert.False(Recibo(Linha("DCC", "DCCTPD=FT"), new DataRow[0], out string sMsg));
            Assert.StartsWith("Erro de conferência", sMsg);

            Assert.True(Recibo(Cab(13), new[] { Lin("100") }, out sMsg), sMsg);
            Assert.False(Recibo(Cab(13), new[] { Lin("100") }, out sMsg));
            Assert.Equal("Recibo já existe", sMsg);

            Assert.True(Recibo(Cab(13, "RCCANU=S"), new[] { Lin("100") }, out sMsg), sMsg);
            Assert.False(Memoria.DocumentosFinanceiros.ContainsKey(Memoria.Chave("REC", 13, 1, 2026)));

            // um registo que o pacote não consegue remover: a anulação falha
            Memoria.DocumentosFinanceiros[Memoria.Chave("REC", 14, 1, 2026)] = new DocumentoFinanceiroClass();
            Assert.False(Recibo(Cab(14, "RCCANU=S"), new[] { Lin("100") }, out sMsg));
            Assert.StartsWith("Erro a anular o recibo", sMsg);
        }
    }
}
