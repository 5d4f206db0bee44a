// Stand-in da API do pacote de gestão (não é o pacote): a sessão. Iniciar aceita qualquer
// utilizador e palavra-chave (não verifica credenciais) e só recusa quando falta a empresa.
using System;

namespace SageBGCOApi10
{
    public class BaseBusiness
    {
        public string PercLOG { get; set; } = "";
        public string PercIni { get; set; } = "";
        public string Empresa { get; set; } = "";
        public string Login { get; set; } = "";
        public string Password { get; set; } = "";
        public bool bApiDebug = false;

        public void set_Api_Debug(bool bDebug)
        {
            bApiDebug = bDebug;
        }

        public int Iniciar()
        {
            if (Empresa == "")
                return 1;

            Memoria.Sessao = this;
            return 0;
        }

        public void Terminar()
        {
            Memoria.iTerminar++;
            Memoria.Sessao = null;
        }
    }
}
