// Stand-in da API do pacote de gestão (não é o pacote): base comum dos documentos comerciais e
// financeiros, guardados em Memoria por tipo, número, série e ano.
using System;
using System.Collections.Generic;

namespace SageBGCOApi10
{
    public abstract class Documento<T, TLin> : Registo<T> where T : Documento<T, TLin>
    {
        public List<TLin> Linhas { get; set; } = new List<TLin>();

        // tipo, número, série, ano e terceiro do cabeçalho
        protected abstract (string sTipo, int iNum, short iSerie, short iAno, string sTerceiro) Cabecalho();

        public int Ler(string Tipodoc, int NumDoc, short Serie, short Ano, string FichXML = "")
        {
            return pLer(Memoria.Chave(Tipodoc, NumDoc, Serie, Ano));
        }

        public short AdicionaLinha(TLin Linha)
        {
            Linhas.Add(Linha);
            return 0;
        }

        protected override string Chave()
        {
            var cab = Cabecalho();
            return Memoria.Chave(cab.sTipo, cab.iNum, cab.iSerie, cab.iAno);
        }

        protected override string pEmFalta()
        {
            var cab = Cabecalho();
            return cab.sTipo == "" ? "Tipo de documento em falta" : cab.sTerceiro == "" ? "Terceiro em falta" : Linhas.Count == 0 ? "Documento sem linhas" : "";
        }
    }
}
