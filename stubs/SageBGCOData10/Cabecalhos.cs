// Stand-in dos cabeçalhos de documento da API do pacote de gestão (não é o pacote), só com os
// campos que o cSAGEBusiness usa.
using System;

namespace SageBGCOData10
{
    public class DLDocumentosGcCab
    {
        public string TipoDocumento { get; set; } = "";
        public short Serie { get; set; }
        public int NossoNoDocumento { get; set; }
        public short Ano { get; set; }
        public string Data { get; set; } = "";
        public string Sector { get; set; } = "";
        public string Moeda { get; set; } = "";
        public string MotivoAnulacao { get; set; } = "";
        public short NumeroViasEmitidas { get; set; }
        public string Terceiro { get; set; } = "";
        public short TipoTerceiro { get; set; }
        public string Vendedor { get; set; } = "";
        public short TipoPreco { get; set; }
        public string RegimeIva { get; set; } = "";
        public string DataVencimento { get; set; } = "";
        public short SujeitoPassivo_Simplifica { get; set; }
        public decimal DescontoCabecalho { get; set; }
        public string Observacoes { get; set; } = "";
        public string DescontoPagamento { get; set; } = "";
        public string NumeroContribuinte { get; set; } = "";
        public string PrazoDePagamento { get; set; } = "";
        public short IVAIncluido { get; set; }
        public string Matricula { get; set; } = "";
        public string DataCarga { get; set; } = "";
        public string HoraCarga { get; set; } = "";
        public string LocalCarga { get; set; } = "";
        public string CodigoPostalDescarga { get; set; } = "";
        public string LocalDescarga { get; set; } = "";
        public string MoradaDescarga { get; set; } = "";
        public string PaisDescarga { get; set; } = "";
        public string OndeEntregarDoc { get; set; } = "";
        public string ATDocCodeID { get; set; } = "";
        public string HashSign { get; set; } = "";
        public string HashControl { get; set; } = "";
        public short HashCertificate { get; set; }
        public string InvoiceNo { get; set; } = "";
        public string SystemEntryDate { get; set; } = "";
        public short EncAprovada { get; set; }
        public string DataAprovacao { get; set; } = "";
        public string ResponsavelApro { get; set; } = "";
        public string ModoDePagamento { get; set; } = "";
    }

    public class DLDocumentosCcCab
    {
        public string TipoDocumento { get; set; } = "";
        public short Serie { get; set; }
        public int NumeroDocumento { get; set; }
        public short Ano { get; set; }
        public string Data { get; set; } = "";
        public string Sector { get; set; } = "";
        public string Moeda { get; set; } = "";
        public string Terceiro { get; set; } = "";
        public short TipoTerceiro { get; set; }
        public string ModoDePagamento { get; set; } = "";
        public string AgenciaEmpresa { get; set; } = "";
        public string ContaBncEmpresa { get; set; } = "";
        public string BancoEmpresa { get; set; } = "";
        public string PracaBanco { get; set; } = "";
        public string Banco { get; set; } = "";
        public string NoDocBancario { get; set; } = "";
        public string TpDocMvBnc { get; set; } = "";
        public string DataValor { get; set; } = "";
    }
}
