// Stand-in da API do pacote de gestão (não é o pacote): os campos comuns a clientes e
// fornecedores, guardados por código.
using System;

namespace SageBGCOApi10
{
    public abstract class Entidade<T> : Registo<T> where T : Entidade<T>
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Morada { get; set; } = "";
        public string LOCAL_ { get; set; } = "";
        public string CDPOST { get; set; } = "";
        public string NCONTR { get; set; } = "";
        public decimal PLAFON { get; set; }
        public string TELEF { get; set; } = "";
        public string TELEX { get; set; } = "";
        public string Fax { get; set; } = "";
        public string REGVCT { get; set; } = "";
        public string Email { get; set; } = "";
        public string OBSERV { get; set; } = "";
        public string DESCCO { get; set; } = "";
        public string NIB { get; set; } = "";
        public string REGIVA { get; set; } = "";
        public string Moeda { get; set; } = "";
        public string SitioDaEmpresa { get; set; } = "";

        public int Ler(string Cod, string FichXML = "")
        {
            return pLer(Cod);
        }

        protected override string Chave()
        {
            return Codigo;
        }

        protected override string pEmFalta()
        {
            return Codigo == "" ? "Código em falta" : Nome == "" ? "Nome em falta" : "";
        }
    }
}
