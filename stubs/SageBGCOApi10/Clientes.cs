// Stand-in da API do pacote de gestão (não é o pacote): a ficha de cliente.
using System;
using System.Collections.Generic;

namespace SageBGCOApi10
{
    public class Clientes : Entidade<Clientes>
    {
        public short TPPREC { get; set; }
        public string VENDED { get; set; } = "";
        public string ZONAGE { get; set; } = "";
        public string PAIS { get; set; } = "";
        public short PotencialCliente { get; set; }
        public short TPCRED { get; set; }
        public short SujeitoPassivo_Simplifica { get; set; }

        protected override Dictionary<string, Clientes> Tabela
        {
            get { return Memoria.Clientes; }
        }
    }
}
