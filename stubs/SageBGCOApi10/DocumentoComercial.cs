// Stand-in da API do pacote de gestão (não é o pacote): o documento comercial (cabeçalho, linhas,
// lotes e dados bancários), guardado por tipo, número, série e ano.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SageBGCOApi10
{
    [ComImport, Guid("5504897C-DC4E-4111-A8D8-5E6434CE08B2"), CoClass(typeof(DocumentoComercialClass))]
    public interface DocumentoComercial : _DocumentoComercial
    {
    }

    public class DocumentoComercialClass : Documento<DocumentoComercialClass, DocumentosGcLin>, DocumentoComercial
    {
        public SageBGCOData10.DLDocumentosGcCab cab { get; set; } = new SageBGCOData10.DLDocumentosGcCab();
        public eOrigemDocumento Origem { get; set; }
        public decimal TotalDocumentoComIVA { get; set; }
        public Bancos Bancos { get; set; }
        public List<LotesLinha> Lotes { get; set; } = new List<LotesLinha>();

        // inserido com o número 0, recebe o número seguinte do tipo, série e ano (1 quando não há nenhum)
        public override int Inserir()
        {
            if (cab.NossoNoDocumento == 0)
                cab.NossoNoDocumento = Memoria.DocumentosComerciais.Values.Where(d => d.cab.TipoDocumento == cab.TipoDocumento && d.cab.Serie == cab.Serie && d.cab.Ano == cab.Ano)
                                                                           .Select(d => d.cab.NossoNoDocumento).DefaultIfEmpty(0).Max() + 1;

            return base.Inserir();
        }

        public short AdicionaLote(LotesLinha Lote)
        {
            Lotes.Add(Lote);
            return 0;
        }

        public void CalculaTotaisCabecalho(bool DocumentoOriginal, ref bool VeioRecalculaCabecalho)
        {
            decimal dTotal = 0;
            foreach (DocumentosGcLin lin in Linhas)
                dTotal += (lin.Quantidade * lin.PrecoUnitario - lin.ValorDescontoLinha) * (1 + lin.TaxaIva / 100);

            TotalDocumentoComIVA = Math.Round(dTotal, 2);
        }

        // só a descrição é sugerida: o nome do artigo
        public short SugereValoresLin(ref DocumentosGcLin NovaLinha, ref bool SugereUnidade, ref bool SugereData, ref bool SugereDescricao, ref bool SugereQuantidade, ref bool SugerePrUnit, ref bool SugereDesconto, ref bool SugereIva)
        {
            Artigos art = new Artigos();
            if (SugereDescricao && art.Ler(NovaLinha.Artigo, "") == 0)
                NovaLinha.Descricao = art.Nome;

            return 0;
        }

        protected override Dictionary<string, DocumentoComercialClass> Tabela
        {
            get { return Memoria.DocumentosComerciais; }
        }

        protected override (string sTipo, int iNum, short iSerie, short iAno, string sTerceiro) Cabecalho()
        {
            return (cab.TipoDocumento, cab.NossoNoDocumento, cab.Serie, cab.Ano, cab.Terceiro);
        }
    }
}
