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

    public class DocumentoFinanceiroClass : Registo<DocumentoFinanceiroClass>, DocumentoFinanceiro
    {
        public SageBGCOData10.DLDocumentosCcCab cab { get; set; } = new SageBGCOData10.DLDocumentosCcCab();
        public List<DocumentosCcLin> Linhas { get; set; } = new List<DocumentosCcLin>();

        public int Ler(string Tipodoc, int NumDoc, short Serie, short Ano, string FichXML = "")
        {
            return pLer(Memoria.Chave(Tipodoc, NumDoc, Serie, Ano));
        }

        public short AdicionaLinha(DocumentosCcLin Linha)
        {
            Linhas.Add(Linha);
            return 0;
        }

        protected override Dictionary<string, DocumentoFinanceiroClass> Tabela
        {
            get { return Memoria.DocumentosFinanceiros; }
        }

        protected override string Chave()
        {
            return Memoria.Chave(cab.TipoDocumento, cab.NumeroDocumento, cab.Serie, cab.Ano);
        }

        protected override string pEmFalta()
        {
            return cab.TipoDocumento == "" ? "Tipo de documento em falta" : cab.Terceiro == "" ? "Terceiro em falta" : Linhas.Count == 0 ? "Documento sem linhas" : "";
        }
    }
}
