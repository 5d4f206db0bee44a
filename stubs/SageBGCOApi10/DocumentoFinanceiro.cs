// Stand-in da API do pacote de gestão (não é o pacote): o documento financeiro (recibo), guardado
// por tipo, número, série e ano.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SageBGCOApi10
{
    [ComImport, Guid("C971DF0A-0F33-4EE1-9109-05CC06A7F0D1"), CoClass(typeof(DocumentoFinanceiroClass))]
    public interface DocumentoFinanceiro : _DocumentoFinanceiro
    {
    }

    public class DocumentoFinanceiroClass : Documento<DocumentoFinanceiroClass, DocumentosCcLin>, DocumentoFinanceiro
    {
        public SageBGCOData10.DLDocumentosCcCab cab { get; set; } = new SageBGCOData10.DLDocumentosCcCab();

        protected override Dictionary<string, DocumentoFinanceiroClass> Tabela
        {
            get { return Memoria.DocumentosFinanceiros; }
        }

        protected override (string sTipo, int iNum, short iSerie, short iAno, string sTerceiro) Cabecalho()
        {
            return (cab.TipoDocumento, cab.NumeroDocumento, cab.Serie, cab.Ano, cab.Terceiro);
        }
    }
}
