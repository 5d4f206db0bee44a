// Stand-in da API do pacote de gestão (não é o pacote): o armazém em memória, por processo, de
// tudo o que o stand-in recebe, e os dados mestre (artigos, custos médios) que um teste ou um
// chamador preenche.
using System;
using System.Collections.Generic;

namespace SageBGCOApi10
{
    public static class Memoria
    {
        // sessão aberta por BaseBusiness.Iniciar (null depois de Terminar)
        public static BaseBusiness Sessao = null;
        public static int iTerminar = 0;

        public static Dictionary<string, Clientes> Clientes = new Dictionary<string, Clientes>();
        public static Dictionary<string, FornecedoresClass> Fornecedores = new Dictionary<string, FornecedoresClass>();

        // documentos por Chave(tipo, número, série, ano)
        public static Dictionary<string, DocumentoComercialClass> DocumentosComerciais = new Dictionary<string, DocumentoComercialClass>();
        public static Dictionary<string, DocumentoFinanceiroClass> DocumentosFinanceiros = new Dictionary<string, DocumentoFinanceiroClass>();
        public static List<DocumentoContabilisticoClass> DocumentosContabilisticos = new List<DocumentoContabilisticoClass>();
        public static List<FormulasMovLinha> Formulas = new List<FormulasMovLinha>();

        // dados mestre: artigos por código, custo médio por Chave(artigo, armazém)
        public static Dictionary<string, Artigos> Artigos = new Dictionary<string, Artigos>();
        public static Dictionary<string, decimal> CustosMedios = new Dictionary<string, decimal>();

        public static string Chave(params object[] oPartes)
        {
            return string.Join("|", oPartes);
        }
    }
}
