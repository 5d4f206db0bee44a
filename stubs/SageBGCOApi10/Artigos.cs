// Stand-in da API do pacote de gestão (não é o pacote): leitura dos dados mestre de artigos que
// um teste ou um chamador põe em Memoria (artigos, custos médios por armazém), e dos lotes dos
// documentos guardados.
using System;
using System.Linq;
using VBA;

namespace SageBGCOApi10
{
    public class Artigos
    {
        public string Nome { get; set; } = "";
        public string FORMUL { get; set; } = "";
        // código do artigo da taxa associada (ex. direito autoral), "" quando não tem
        public string ArtigoTaxa { get; set; } = "";

        public int Ler(string Cod, string FichXML = "")
        {
            Artigos art;
            if (!Memoria.Artigos.TryGetValue(Cod, out art))
                return -1;

            Nome = art.Nome;
            FORMUL = art.FORMUL;
            ArtigoTaxa = art.ArtigoTaxa;
            return 0;
        }
    }

    public class ArtigosArmazens
    {
        public decimal CustoMedio { get; set; }

        public int Ler(string Artigo, string Armazem, string FichXML = "")
        {
            decimal dCusto;
            if (!Memoria.CustosMedios.TryGetValue(Memoria.Chave(Artigo, Armazem), out dCusto))
                return -1;

            CustoMedio = dCusto;
            return 0;
        }
    }

    public class LotesReader
    {
        // os lotes guardados desse artigo, armazém e código de lote
        public Collection LerPorNossoLote(string Artigo, string Armazem, string Lote)
        {
            return new Collection(Memoria.DocumentosComerciais.Values.SelectMany(doc => doc.Lotes)
                                  .Where(l => l.campos.Artigo == Artigo && l.campos.Armazem == Armazem && l.campos.CodigoLote == Lote));
        }
    }

    public class Unidades
    {
    }
}
