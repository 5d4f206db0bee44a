// Stand-in da coleção VBA devolvida pela API do pacote de gestão (não é a biblioteca VBA).
using System;
using System.Collections.Generic;
using System.Linq;

namespace VBA
{
    public class Collection
    {
        private readonly List<object> lItens;

        public Collection(IEnumerable<object> itens)
        {
            lItens = itens.ToList();
        }

        public int Count()
        {
            return lItens.Count;
        }
    }
}
