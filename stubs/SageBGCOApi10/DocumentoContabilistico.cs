// Stand-in da API do pacote de gestão (não é o pacote): o documento contabilístico de um
// documento comercial ou financeiro, guardado em Memoria.DocumentosContabilisticos.
using System;
using System.Runtime.InteropServices;

namespace SageBGCOApi10
{
    [ComImport, Guid("B16AA2B3-6DF2-4F05-AD2B-6B10794EE951"), CoClass(typeof(DocumentoContabilisticoClass))]
    public interface DocumentoContabilistico : _DocumentoContabilistico
    {
    }

    public class DocumentoContabilisticoClass : DocumentoContabilistico
    {
        public DocumentoComercialClass Comercial = null;
        public DocumentoFinanceiroClass Financeiro = null;
        private string sUltimaMensagem = "";

        public int DocumentoComercial(ref SageBGCOApi10.DocumentoComercial Documento)
        {
            Comercial = (DocumentoComercialClass)Documento;
            return 0;
        }

        public int DocumentoFinanceiro(ref SageBGCOApi10.DocumentoFinanceiro Documento)
        {
            Financeiro = (DocumentoFinanceiroClass)Documento;
            return 0;
        }

        public short Validar(short Operacao = 0)
        {
            sUltimaMensagem = Comercial == null && Financeiro == null ? "Documento de origem em falta" : "";
            return (short)(sUltimaMensagem == "" ? 0 : 1);
        }

        public int Inserir()
        {
            Memoria.DocumentosContabilisticos.Add(this);
            return 0;
        }

        public string UltimaMensagem()
        {
            return sUltimaMensagem;
        }
    }
}
