// Stand-in da API do pacote de gestão (não é o pacote): base comum dos registos que o stand-in
// guarda em Memoria (Ler, Inserir, Alterar, Remover, Validar e as mensagens).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SageBGCOApi10
{
    public abstract class Registo<T> where T : Registo<T>
    {
        private string sUltimaMensagem = "";
        private string sMensagens = "";
        private int iUltimoErro = 0;

        protected abstract Dictionary<string, T> Tabela { get; }
        protected abstract string Chave();
        // o que falta ao registo para ser válido, "" quando nada falta
        protected abstract string pEmFalta();

        // preenche o objeto com o registo guardado: 0, ou -1 quando não existe
        protected int pLer(string sChave)
        {
            T reg;
            if (!Tabela.TryGetValue(sChave, out reg))
                return -1;

            foreach (PropertyInfo p in typeof(T).GetProperties())
                if (p.CanWrite)
                    p.SetValue(this, p.GetValue(reg));

            return 0;
        }

        public virtual int Inserir()
        {
            return Tabela.ContainsKey(Chave()) ? pErro("O registo já existe (" + Chave() + ")") : pGravar();
        }

        public int Alterar()
        {
            return Tabela.ContainsKey(Chave()) ? pGravar() : pErro("O registo não existe (" + Chave() + ")");
        }

        public int Remover()
        {
            return Tabela.Remove(Chave()) ? 0 : pErro("O registo não existe (" + Chave() + ")");
        }

        public short Validar(short Operacao = 0)
        {
            return (short)pErro(pEmFalta());
        }

        public string UltimaMensagem()
        {
            return sUltimaMensagem;
        }

        public string UltimoErro()
        {
            return iUltimoErro.ToString();
        }

        public string AllLogFileMessages
        {
            get { return sMensagens; }
        }

        private int pGravar()
        {
            Tabela[Chave()] = (T)MemberwiseClone();
            return 0;
        }

        private int pErro(string sMsg)
        {
            sUltimaMensagem = sMsg;
            iUltimoErro = sMsg == "" ? 0 : 1;
            if (sMsg != "")
                sMensagens += sMsg + Environment.NewLine;

            return iUltimoErro;
        }
    }
}
