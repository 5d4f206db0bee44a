/*
 * Drives cSAGEBusiness.pDocumento with MSS header (DCC), line (DCL), lot (DCT) and payment (DCP)
 * rows, then inspects the commercial documents stored in Memoria, where MSS types arrive as ERP
 * ones (FT as FAC, FR as FRC, FF as VFA, NE as ECL, TR as TRA). The tests cover line pricing and
 * discounts, rounding, tax lines, lots, origin documents, payment and bank data, the accounting
 * document, and the refusal, duplicate and cancellation paths.
 */
using SageBGCOApi10;
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace MSSSageBussiness.Tests
{
    public class DocumentoTests : Ajuda
    {
        private static readonly string sHoje = new DateTime(2026, 12, 14).ToShortDateString();

        private static DataRow Cab(string sTpd, int iNdc, string sExtra = "")
        {
            // Minimal valid header: series 1, dated 14 December 2026, customer C10, due 13 January
            // 2027; sExtra adds fields, and a repeated key such as DCCCLI overrides the default.
            return Linha("DCC", "DCCTPD=" + sTpd + ";DCCNDC=" + iNdc + ";DCCSER=1;DCCDTA=20261214;DCCHOR=093000;DCCCLI=C10;DCCDTV=20270113;DCCREG=1;" + sExtra);
        }

        private static DataRow Lin(string sTpd, int iNdc, int iLin, string sExtra = "")
        {
            // Default line: quantity 2 of article A at 10, VAT 23%, no discounts.
            return Linha("DCL", "DCLEXR=2026;DCLTPD=" + sTpd + ";DCLSER=1;DCLNDC=" + iNdc + ";DCLLIN=" + iLin + ";DCLART=A;DCLUND=UN;DCLUN2=UN;DCLQT2=2;DCLPRU=10;DCLTXI=23;DCLTDC=0;DCLTD2=0;DCLTD3=0;DCLTD4=0;" + sExtra);
        }

        private static bool Documento(DataRow drDCC, DataRow[] drsDCL, string sCat, out string sMsg, DataTable dtDCT = null, DataRow[] drsDCP = null)
        {
            return cSAGEBusiness.pDocumento(drDCC, drsDCL, dtDCT, null, drsDCP, dtBAN, drUSR, sCat, out sMsg);
        }

        private static DocumentoComercialClass Guardado(string sTipo, int iNum)
        {
            return Memoria.DocumentosComerciais[Memoria.Chave(sTipo, iNum, 1, 2026)];
        }

        [Fact]
        public void pDocumento_publica_a_fatura_com_duas_linhas()
        {
            Memoria.Artigos["A"] = new Artigos { Nome = "Artigo A" };
            DataRow[] drsDCL =
            {
                Lin("FT", 25, 1, "DCLDSA=ARTIGO A;DCLTDC=10;DCLTD2=5;DCLVLD=2.9"),
                Lin("FT", 25, 2, "DCLART=B;DCLDSA=Caixa especial;DCLQTD=24;DCLUN2=CX;DCLPRU=1"),
            };

            Assert.True(Documento(Cab("FT", 25, "DCCTDC=50.58"), drsDCL, "2", out string sMsg), sMsg);

            DocumentoComercialClass doc = Guardado("FAC", 25);
            // The approval date is the document date, not the run date, and EncAprovada is
            // expected as 1.
            Assert.Equal(("C10", sHoje, new DateTime(2027, 1, 13).ToShortDateString(), "1", 1, sHoje), (doc.cab.Terceiro, doc.cab.Data, doc.cab.DataVencimento, doc.cab.RegimeIva, doc.cab.EncAprovada, doc.cab.DataAprovacao));
            DocumentosGcLin l1 = doc.Linhas[0], l2 = doc.Linhas[1];
            Assert.Equal(("Artigo A", 10m, 23m, "10+5+0+0", 2.9m), (l1.Descricao, l1.PrecoUnitario, l1.TaxaIva, l1.Desconto, l1.ValorDescontoLinha));
            // 24 units sold as 2 boxes: factor 24 / 2 = 12 and box price 1 x 12 = 12.
            Assert.Equal(("Caixa especial", 12m, 12m, "CX"), (l2.Descricao, l2.Factor, l2.PrecoUnitario, l2.Unidade));
        }

        [Fact]
        public void pDocumento_pagamento_arredondamento_e_contabilidade()
        {
            // Memoria is static and shared, so only the growth of the count is checked.
            int iContab = Memoria.DocumentosContabilisticos.Count;
            DataRow[] drsDCP = { Linha("DCP", "DCPTIP=CH;DCPVLC=24.63;DCPBAN=BPI;DCPNMC=777") };

            // 2 x 10 x 1.23 = 24.60: 0.03 de diferença dá a linha ARRED, 0.06 não
            Assert.True(Documento(Cab("FT", 26, "DCCTDC=24.63"), new[] { Lin("FT", 26, 1) }, "2", out string sMsg, null, drsDCP), sMsg);
            Assert.True(Documento(Cab("FR", 27, "DCCTDC=24.66"), new[] { Lin("FR", 27, 1) }, "3", out sMsg), sMsg);

            DocumentoComercialClass doc = Guardado("FAC", 26);
            Assert.Equal(("ARRED", 0.03m, 1m), (doc.Linhas[1].Artigo, doc.Linhas[1].PrecoUnitario, doc.Linhas[1].Quantidade));
            Assert.Single(Guardado("FRC", 27).Linhas);

            Assert.Equal("CH", doc.cab.ModoDePagamento);
            Bancos ban = doc.Bancos;
            // Bank BPI and number 777 come from the payment row, and payment type CH is expected
            // as bank document CHQ.
            Assert.Equal(("BCO", "BPI", "CHQ", "777", "LX", "0001", "000123456789"), (ban.bancoEmpresa, ban.BancoCliente, ban.DocumentoBancario, ban.NumeroDocumento, ban.Praca, ban.balcaoEmpresa, ban.contaEmpresa));

            Assert.Equal(iContab + 2, Memoria.DocumentosContabilisticos.Count);
            Assert.Equal(26, Memoria.DocumentosContabilisticos[iContab].Comercial.cab.NossoNoDocumento);
        }

        [Fact]
        public void pDocumento_fatura_de_fornecedor_sem_prefixo()
        {
            Assert.True(Documento(Cab("FF", 30, "DCCCLI=F.55;DCCTIP=P;DCCDTE=20261215"), new[] { Lin("FF", 30, 1, "DCLTDC=10;DCLTD2=5") }, "7", out string sMsg), sMsg);

            DocumentoComercialClass doc = Guardado("VFA", 30);
            // The F. prefix is stripped from the supplier code, discounts of 10% and 5% compound
            // to 1 - 0.9 x 0.95 = 14.5%, and the due date comes from DCCDTE instead of DCCDTV.
            Assert.Equal(("55", 14.5m, new DateTime(2026, 12, 15).ToShortDateString()), (doc.cab.Terceiro, doc.Linhas[0].TaxaDesconto, doc.cab.DataVencimento));
        }

        [Fact]
        public void pDocumento_nota_de_encomenda_ao_custo_medio()
        {
            Memoria.CustosMedios[Memoria.Chave("A", "A4")] = 7.25m;
            Memoria.CustosMedios[Memoria.Chave("A", "A3")] = 6.5m;

            // as notas de encomenda vão com o número 0 e recebem o número seguinte da série
            Assert.True(Documento(Cab("NE", 40), new[] { Lin("NE", 40, 1) }, "1", out string sMsg), sMsg);
            Assert.True(Documento(Cab("NE", 42), new[] { Lin("NE", 42, 1) }, "1", out sMsg), sMsg);
            Assert.True(Documento(Cab("TR", 41), new[] { Lin("TR", 41, 1) }, "5", out sMsg), sMsg);

            DocumentoComercialClass doc = Guardado("ECL", 1), tra = Guardado("TRA", 41);
            Assert.Equal(2, Guardado("ECL", 2).cab.NossoNoDocumento);
            // The order goes to third-party type 4 with A3 as third party, priced at the average
            // cost of line warehouse A4 (7.25); the transfer reverses the pair and takes the cost
            // at A3 (6.5).
            Assert.Equal(("A3", 4, "A4", 7.25m), (doc.cab.Terceiro, doc.cab.TipoTerceiro, doc.Linhas[0].Armazem, doc.Linhas[0].PrecoUnitario));
            Assert.Equal(("A4", "A3", 6.5m), (tra.cab.Terceiro, tra.Linhas[0].Armazem, tra.Linhas[0].PrecoUnitario));
        }

        [Fact]
        public void pDocumento_lotes_taxas_e_documento_de_origem()
        {
            Parametros("CFGDirAutor=1;CFGDirAutorCampo=1");
            Memoria.Artigos["A"] = new Artigos { Nome = "Artigo A", ArtigoTaxa = "TAXA" };
            DataTable dtDCT = Linha("DCT", "DCTEXR=2026;DCTTPD=FT;DCTSER=1;DCTNDC=50;DCTLIN=2;DCTQTD=2;DCTLOT=L1;DCTDVL=20271231").Table;
            Linha("DCT", "DCTEXR=2026;DCTTPD=FT;DCTSER=1;DCTNDC=50;DCTLIN=2;DCTQTD=1;DCTLOT=L2;DCTACL=FL9", dtDCT);
            DataRow[] drsDCL =
            {
                Lin("FT", 50, 1, "DCLI1V=0.5;DCLOTP=NE;DCLOND=3"),
                Lin("FT", 50, 2, "DCLART=B;DCLOTP=ZZ;DCLOND=9"),
            };

            Assert.True(Documento(Cab("FT", 50), drsDCL, "2", out string sMsg, dtDCT), sMsg);

            DocumentoComercialClass doc = Guardado("FAC", 50);
            Assert.Equal(new[] { "A:1:1", "TAXA:2:2", "B:3:1" }, doc.Linhas.Select(l => l.Artigo + ":" + l.NumeroDaLinha + ":" + l.TipoDeLinha));
            Assert.Equal((0.5m, 2m), (doc.Linhas[1].PrecoUnitario, doc.Linhas[1].Quantidade));
            // Origin type NE is translated to ECL, and the unknown ZZ is kept as it is.
            Assert.Equal(("ECL", 3, "ZZ", 9), (doc.Linhas[0].Ordoc, doc.Linhas[0].Ornum, doc.Linhas[2].Ordoc, doc.Linhas[2].Ornum));

            Assert.Equal(new[] { "L1:L1:3:2:A4", "L2:FL9:3:1:A4" }, doc.Lotes.Select(l => l.campos.CodigoLote + ":" + l.campos.VossoLote + ":" + l.NumeroLinhaDocComercial + ":" + l.QuantidadeMovimentada + ":" + l.campos.Armazem));
            Assert.Equal(new DateTime(2027, 12, 31).ToShortDateString(), doc.Lotes[0].campos.DataValidade);
        }

        [Fact]
        public void pDocumento_recusa_recibos_e_repetidos_e_anula()
        {
            Assert.False(Documento(Linha("RCC", "RCCTPD=RE"), new DataRow[0], "2", out string sMsg));
            Assert.StartsWith("Erro de conferência", sMsg);

            Assert.True(Documento(Cab("FT", 60), new[] { Lin("FT", 60, 1) }, "2", out sMsg), sMsg);
            Assert.False(Documento(Cab("FT", 60), new[] { Lin("FT", 60, 1) }, "2", out sMsg));
            Assert.Equal("O documento já existe e não pode ser re-integrado", sMsg);

            // With DCCANU=S the existing document is removed and the call succeeds.
            Assert.True(Documento(Cab("FT", 60, "DCCANU=S"), new[] { Lin("FT", 60, 1) }, "2", out sMsg), sMsg);
            Assert.False(Memoria.DocumentosComerciais.ContainsKey(Memoria.Chave("FAC", 60, 1, 2026)));

            // um registo que o pacote não consegue remover: a anulação falha
            Memoria.DocumentosComerciais[Memoria.Chave("FAC", 61, 1, 2026)] = new DocumentoComercialClass();
            Assert.False(Documento(Cab("FT", 61, "DCCANU=S"), new[] { Lin("FT", 61, 1) }, "2", out sMsg));
            Assert.StartsWith("Erro a anular o documento", sMsg);
        }
    }
}
