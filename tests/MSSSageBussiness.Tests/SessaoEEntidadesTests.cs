/*
 * Exercises session setup and teardown (pInitAPI, pDisposeAPI) and the customer and supplier
 * upserts (pCliente, pFornecedor) against the package state held in Memoria. Customers and
 * suppliers share one CLI row layout.
 */
using MSSDatabase;
using SageBGCOApi10;
using System.Data;
using Xunit;

namespace MSSSageBussiness.Tests
{
    public class SessaoEEntidadesTests : Ajuda
    {
        private static DataRow Cliente(string sCod, string sNome, string sExtra = "")
        {
            // CLIACL is split at |: the fourth field is the S or N flag read back as
            // PotencialCliente, the tenth starts with the salesperson code and the twelfth is the
            // website.
            return Linha("CLI", "CLICOD=" + sCod + ";CLINOM=" + sNome + ";CLIPRC=1;CLIPLA=1500.5;CLIACL=|||S||||||V01\u0003||www.loja.pt;" + sExtra);
        }

        [Fact]
        public void pInitAPI_abre_a_sessao_com_os_parametros()
        {
            Assert.True(cSAGEBusiness.pInitAPI(out string sMsg), sMsg);
            Assert.Equal(("api", "DEMO", "mss", "mss"), (Memoria.Sessao.PercIni, Memoria.Sessao.Empresa, Memoria.Sessao.Login, Memoria.Sessao.Password));
        }

        [Fact]
        public void pInitAPI_desencripta_a_palavra_chave_e_recusa_sem_empresa()
        {
            // The password parameter is prefixed ENCRYPTED: and is expected in the session already
            // decrypted.
            Parametros("CFGToPCPassword=ENCRYPTED:" + Encriptar("s3gr3do", cDatabase.sEncryptionPassword, cDatabase.sEncryptionExtraKey));
            Assert.True(cSAGEBusiness.pInitAPI(out string sMsg), sMsg);
            Assert.Equal("s3gr3do", Memoria.Sessao.Password);

            Parametros("CFGEmpresa=");
            Assert.False(cSAGEBusiness.pInitAPI(out sMsg));
            Assert.Equal("Erro a inicializar API (1)", sMsg);
        }

        [Fact]
        public void pDisposeAPI_termina_uma_so_vez()
        {
            cSAGEBusiness.pInitAPI(out _);
            int iAntes = Memoria.iTerminar;
            cSAGEBusiness.pDisposeAPI();
            cSAGEBusiness.pDisposeAPI();
            // Only the first dispose terminates the API; after it the session is null.
            Assert.Equal(iAntes + 1, Memoria.iTerminar);
            Assert.Null(Memoria.Sessao);
        }

        [Fact]
        public void pCliente_insere_o_cliente()
        {
            Assert.True(cSAGEBusiness.pCliente(Cliente("C1", "Loja Um", "CLITPC=S;CLITIP=P"), drUSR, out string sMsg), sMsg);

            Clientes cli = Memoria.Clientes["C1"];
            Assert.Equal(("Loja Um", "V01", "EUR", "Z1", "PT", "www.loja.pt"), (cli.Nome, cli.VENDED, cli.Moeda, cli.ZONAGE, cli.PAIS, cli.SitioDaEmpresa));
            // CLITPC S is expected as TPCRED 1, and the credit limit 1500.5 lands in PLAFON.
            Assert.Equal((1, 1, 2, 1500.5m), (cli.TPCRED, cli.PotencialCliente, cli.SujeitoPassivo_Simplifica, cli.PLAFON));
        }

        [Fact]
        public void pCliente_altera_sem_mudar_o_vendedor_e_mapeia_o_credito()
        {
            cSAGEBusiness.pCliente(Cliente("C2", "Loja Dois", "CLITPC=N"), drUSR, out _);
            Assert.Equal(2, Memoria.Clientes["C2"].TPCRED);

            DataRow dr = Cliente("C2", "Loja Dois Lda", "CLITPC=X");
            dr["CLIACL"] = "|||N||||||V99";
            Assert.True(cSAGEBusiness.pCliente(dr, drUSR, out string sMsg), sMsg);

            Clientes cli = Memoria.Clientes["C2"];
            // On update the name changes but salesperson V01 stays though the row says V99; CLITPC
            // N gave 2, another letter gives 3, and flag N gives PotencialCliente 0.
            Assert.Equal(("Loja Dois Lda", "V01", 3, 0), (cli.Nome, cli.VENDED, cli.TPCRED, cli.PotencialCliente));
        }

        [Fact]
        public void pCliente_sem_nome_e_recusado()
        {
            Assert.False(cSAGEBusiness.pCliente(Cliente("C3", ""), drUSR, out string sMsg));
            Assert.Equal("Erro a validar dados do cliente (Nome em falta)", sMsg);
            // A failed validation stores nothing, and the message wraps the validation reason.
            Assert.False(Memoria.Clientes.ContainsKey("C3"));
        }

        [Fact]
        public void pFornecedor_tira_o_prefixo_e_altera()
        {
            Assert.True(cSAGEBusiness.pFornecedor(Cliente("F.123", "Fornecedor"), drUSR, out string sMsg), sMsg);
            Assert.True(cSAGEBusiness.pFornecedor(Cliente("F.123", "Fornecedor SA"), drUSR, out sMsg), sMsg);

            Assert.Equal(("Fornecedor SA", "PT"), (Memoria.Fornecedores["123"].Nome, Memoria.Fornecedores["123"].PAÍS));
            // The F. prefix is removed, so both calls hit code 123 and the second one updates it.
            Assert.False(Memoria.Fornecedores.ContainsKey("F.123"));
        }

        [Fact]
        public void pFornecedor_com_codigo_de_um_caracter()
        {
            Assert.True(cSAGEBusiness.pFornecedor(Cliente("7", "Sete"), drUSR, out string sMsg), sMsg);
            // A one-character code has no prefix to remove and is stored as it is.
            Assert.Equal("Sete", Memoria.Fornecedores["7"].Nome);
        }
    }
}
