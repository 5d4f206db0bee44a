// Stand-in da API do pacote de gestão (não é o pacote): a ficha de fornecedor, a classe sobre a
// interface _Fornecedores do primeiro commit.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SageBGCOApi10
{
    [ComImport, Guid("702D327C-B00E-4DA9-8EAD-770B5FB1BC7B"), CoClass(typeof(FornecedoresClass))]
    public interface Fornecedores : _Fornecedores
    {
    }

    public class FornecedoresClass : Entidade<FornecedoresClass>, Fornecedores
    {
        public string PAÍS { get; set; } = "";

        public short Validar(ref short Operacao)
        {
            return Validar(Operacao);
        }

        protected override Dictionary<string, FornecedoresClass> Tabela
        {
            get { return Memoria.Fornecedores; }
        }
    }
}
