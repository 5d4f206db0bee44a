// Stand-in da API do pacote de gestão (não é o pacote): as linhas dos documentos, os lotes de uma
// linha, as fórmulas de uma linha e os dados bancários, só com os campos que o cSAGEBusiness usa.
using System;

namespace SageBGCOApi10
{
    public class DocumentosGcLin
    {
        public short TipoTerceiro { get; set; }
        public short TipoDeLinha { get; set; }
        public short NumeroDaLinha { get; set; }
        public string Armazem { get; set; } = "";
        public string Artigo { get; set; } = "";
        public string Descricao { get; set; } = "";
        public string Unidade { get; set; } = "";
        public string Vendedor { get; set; } = "";
        public string DataMvStock { get; set; } = "";
        public string Desconto { get; set; } = "";
        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal Valor { get; set; }
        public decimal IvaLinhas { get; set; }
        public decimal TaxaIva { get; set; }
        public decimal DescontoValor { get; set; }
        public decimal TaxaDesconto { get; set; }
        public decimal ValorDescontoLinhaOriginal { get; set; }
        public decimal ValorDescontoLinha { get; set; }
        public decimal Factor { get; set; }
        public string Ordoc { get; set; } = "";
        public int Ornum { get; set; }
        public short Orserie { get; set; }
        public short Orano { get; set; }
        public short LinhaOriginal { get; set; }
        public short OrAreaGestao { get; set; }
        public short LinhaAnulada { get; set; }
    }

    public class DocumentosCcLin
    {
        public string TipoDocumentoLiq { get; set; } = "";
        public short SerieDoLiquidado { get; set; }
        public int NumeroDocumentoLiq { get; set; }
        public short Anol { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorDesconto { get; set; }
    }

    public class LotesLinha
    {
        public class Campos
        {
            public string Armazem { get; set; } = "";
            public string Artigo { get; set; } = "";
            public string CodigoLote { get; set; } = "";
            public string VossoLote { get; set; } = "";
            public string DataValidade { get; set; } = "";
        }

        public Campos campos { get; } = new Campos();
        public decimal QuantidadeMovimentada { get; set; }
        public decimal QuantidadeAnterior { get; set; }
        public short NumeroLinhaDocComercial { get; set; }
    }

    public class FormulasMovLinha
    {
        public class Campos
        {
            public string TipoDeDocumento { get; set; } = "";
            public int NumeroDoDocumento { get; set; }
            public short Serie { get; set; }
            public short Ano { get; set; }
            public short LinhaDoDocumento { get; set; }
            public string Formula { get; set; } = "";
            public double ValorDaFormula { get; set; }
            public decimal ValorDaVariavel1 { get; set; }
            public decimal ValorDaVariavel2 { get; set; }
            public decimal ValorDaVariavel3 { get; set; }
        }

        public string Artigo { get; set; } = "";
        public Campos campos { get; } = new Campos();
        public short NumeroLinhaDocComercial { get; set; }

        public int Inserir()
        {
            Memoria.Formulas.Add(this);
            return 0;
        }
    }

    public class Bancos
    {
        public string bancoEmpresa { get; set; } = "";
        public string balcaoEmpresa { get; set; } = "";
        public string contaEmpresa { get; set; } = "";
        public string BancoCliente { get; set; } = "";
        public string DocumentoBancario { get; set; } = "";
        public string NumeroDocumento { get; set; } = "";
        public string Praca { get; set; } = "";
    }
}
