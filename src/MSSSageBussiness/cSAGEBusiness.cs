/*
 * Writes MSS records for clients, suppliers, commercial documents and receipts into the
 * SageBGCOApi10 business API, and returns each outcome as a Boolean plus a message. pInitAPI must
 * run first: it creates and starts the shared BaseBusiness session from values read through
 * cDatabase.pGetParValue, and pDisposeAPI ends that session. Each save method looks its record up
 * with Ler, fills the API object from DataRow columns, calls Validar, and then writes with
 * Inserir, Alterar or Remover. After a document or receipt is inserted, it can also be posted to
 * accounting. Most API objects live in static fields, so concurrent calls would share and
 * overwrite them. Failures are thrown inside each save method and caught into sMsg.
 */
using MSSDUtils;
using MSSDatabase;
using MSSDriver;
using System;
using System.IO;
using System.Reflection;
using System.Data;
using VBA;

namespace MSSSageBussiness
{
    /// <summary>
    /// Static class with no instance state. The four save methods (pCliente, pFornecedor,
    /// pDocumento, pRecibo) return sMsg == "", so true means no exception reached their catch
    /// block.
    /// </summary>
    public class cSAGEBusiness
    {
        // -------------------------------------------
        // Variables
        // -------------------------------------------
        //
        private static SageBGCOApi10.BaseBusiness BusinessApp = null;
        /// <summary>
        /// Header, current line and current lot of the commercial document that pDocumento is
        /// building. pDocumento's finally block sets each of them back to null.
        /// </summary>
        private static SageBGCOApi10.DocumentoComercial BusinessDocComercial = null;
        private static SageBGCOApi10.DocumentosGcLin BusinessDocComercialLin = null;
        private static SageBGCOApi10.LotesLinha BusinessDocComercialLote = null;
        /// <summary>
        /// Used by pCliente for the save. pDocumento also uses it to read the client's VENDED. Each
        /// use creates a fresh object before calling Ler.
        /// </summary>
        private static SageBGCOApi10.Clientes BusinessCliente = null;
        /// <summary>
        /// Receipt header and receipt line objects, used only by pRecibo and cleared in its finally
        /// block.
        /// </summary>
        private static SageBGCOApi10.DocumentoFinanceiro BusinessDocFinanceiro = null;
        private static SageBGCOApi10.DocumentosCcLin BusinessDocFinanceiroLin = null;
        /// <summary>
        /// pDocumento reads this per line for order categories 1 and 5, to take the article's
        /// CustoMedio in the chosen warehouse as the unit price.
        /// </summary>
        private static SageBGCOApi10.ArtigosArmazens BusinessArtArmazem = null;
        /// <summary>
        /// Bank data attached to the commercial document, created only when the first payment row
        /// has DCPVLC above zero.
        /// </summary>
        private static SageBGCOApi10.Bancos BusinessBancos = null;
        /// <summary>
        /// Accounting document. It is created only after a successful Inserir when DOCLigaContab is
        /// "1", and nulled in both document methods' finally blocks.
        /// </summary>
        private static SageBGCOApi10.DocumentoContabilistico BusinessDocContab = null;
        private static SageBGCOApi10.Fornecedores BusinessFornecedor = null;
        private static SageBGCOApi10.Unidades unidades = null;
        /// <summary>
        /// Shared by pDocumento's description check, its formula block and pGetArtTaxa. Each use
        /// creates a new object and calls Ler, so whatever was loaded earlier is overwritten.
        /// </summary>
        private static SageBGCOApi10.Artigos BusinessArtigos = null;
        // -------------------------------------------
        # region cli pCliente(DataRow dtCLI, DataRow drCurrentSalesman, out sMsg)
        // -------------------------------------------
        // Gravar Cliente (API)
        // -------------------------------------------
        public static Boolean pCliente(DataRow dtCLI, DataRow drCurrentSalesman, out string sMsg)
        {
            // The return value is derived from sMsg at the end, so it must start empty.
            sMsg = "";

            try
            {

                // A fresh object per call, so values from a previously saved client cannot leak
                // into this one.
                BusinessCliente = new SageBGCOApi10.Clientes();
                // The Ler result only chooses the later branch and gates VENDED: -1 leads to
                // Inserir, and any other value to Alterar. All other fields are filled the same
                // way in both cases.
                int iRet = BusinessCliente.Ler(dtCLI["CLICOD"].ToString(), "");

                BusinessCliente.Codigo = dtCLI["CLICOD"].ToString();
                BusinessCliente.Nome = dtCLI["CLINOM"].ToString();
                BusinessCliente.Morada = dtCLI["CLIMOR"].ToString();
                BusinessCliente.LOCAL_ = dtCLI["CLILOC"].ToString();
                BusinessCliente.CDPOST = dtCLI["CLICPT"].ToString();
                BusinessCliente.NCONTR = dtCLI["CLINCT"].ToString();
                BusinessCliente.PLAFON = cConversions.sysStringToDecimal(dtCLI["CLIPLA"].ToString());
                // short.Parse throws on an empty or non-numeric CLIPRC. The catch then turns that
                // exception into sMsg, and nothing is saved.
                BusinessCliente.TPPREC = short.Parse(dtCLI["CLIPRC"].ToString());
                BusinessCliente.TELEF = dtCLI["CLITEL"].ToString();
                BusinessCliente.TELEX = dtCLI["CLITLM"].ToString();
                BusinessCliente.Fax = dtCLI["CLIFAX"].ToString();
                BusinessCliente.REGVCT = dtCLI["CLICVD"].ToString();
                BusinessCliente.Email = dtCLI["CLIEML"].ToString();
                BusinessCliente.OBSERV = dtCLI["CLIOBS"].ToString();
                BusinessCliente.DESCCO = dtCLI["CLITDC"].ToString();
                BusinessCliente.NIB = dtCLI["CLINIB"].ToString();
                BusinessCliente.REGIVA = dtCLI["CLIIVA"].ToString();

                // The salesman (field 10 of CLIACL, split on sMSSSEPACL, with sMSSETX characters
                // removed) is set only when Ler returned -1. For other results VENDED keeps
                // whatever the object held after Ler.
                if (iRet == -1)
                    BusinessCliente.VENDED = cStrings.sysExtractString(dtCLI["CLIACL"].ToString(), 10, cStrings.sMSSSEPACL).Replace(cStrings.sMSSETX.ToString(), "");

                // The currency comes from the CFGMoedaDefault parameter, not from the client row.
                BusinessCliente.Moeda = cDatabase.pGetParValue("CFGMoedaDefault");

                // Zone and country are taken from the current salesman row, so a client inherits
                // the zone and sub-zone of whoever syncs it.
                BusinessCliente.ZONAGE = drCurrentSalesman["USRZona"].ToString();
                BusinessCliente.PAIS = drCurrentSalesman["USRSubZona"].ToString();
                // The company site is field 12 of CLIACL, split and stripped the same way as the
                // salesman field.
                BusinessCliente.SitioDaEmpresa = cStrings.sysExtractString(dtCLI["CLIACL"].ToString(), 12, cStrings.sMSSSEPACL).Replace(cStrings.sMSSETX.ToString(), "");

                // Only CLITIP "P" (in any case) sets PotencialCliente to 1. Other values leave it
                // as the object holds it.
                if (dtCLI["CLITIP"].ToString().ToUpper() == "P") BusinessCliente.PotencialCliente = 1;

                // Maps CLITPC to TPCRED: "S" gives 1 and "N" gives 2. Anything else, including an
                // empty value, falls to 3.
                switch (dtCLI["CLITPC"].ToString())
                {
                    // tipo de crédito do cliente
                    case "S":   // Crédito liquidado mensalmente
                        BusinessCliente.TPCRED = 1;
                        break;
                    case "N":   // Crédito não liquidado mensalmente
                        BusinessCliente.TPCRED = 2;
                        break;
                    default:    // Pronto pagamento ( força pronto pagamento )
                        BusinessCliente.TPCRED = 3;
                        break;
                }

                // plafon de cliente
                if (dtCLI["CLIPLA"].ToString() != "")
                    BusinessCliente.PLAFON = cConversions.sysStringToDecimal(dtCLI["CLIPLA"].ToString());

                // se o cliente é stp simplificado por exemplo
                if (cStrings.sysExtractString(dtCLI["CLIACL"].ToString(), 4, cStrings.sMSSSEPACL).Replace(cStrings.sMSSETX.ToString(), "") == "S")
                    BusinessCliente.SujeitoPassivo_Simplifica = 2;

                // valida a informação introduzida
                if (BusinessCliente.Validar(0) != 0)
                    throw new Exception("Erro a validar dados do cliente (" + BusinessCliente.UltimaMensagem() + ")");

                // alterar
                if (iRet != -1)
                {
                    // Alterar reuses iRet. Any non-zero result aborts, with the API's
                    // UltimaMensagem in the text.
                    iRet = BusinessCliente.Alterar();

                    if (iRet != 0)
                        throw new Exception("Erro a alterar dados do cliente (" + BusinessCliente.UltimaMensagem() + ")");
                }
                // inserir
                else
                {
                    // Reached only when Ler returned -1. A non-zero Inserir result aborts the same
                    // way as Alterar.
                    iRet = BusinessCliente.Inserir();

                    if (iRet != 0)
                        throw new Exception("Erro a inserir dados do cliente (" + BusinessCliente.UltimaMensagem() + ")");

                }
            }
            catch (Exception exc)
            {
                // Parse errors, validation errors and API errors all end here. Only the message is
                // kept, and the half-filled client object remains in the static field.
                sMsg = exc.Message;
            }
            finally
            {

            }

            // True only when no exception set sMsg.
            return (sMsg == "");
        }
        // -------------------------------------------
        #endregion
        // -------------------------------------------

        // -------------------------------------------
        // Gravar Fornecedor (API)
        // -------------------------------------------
        public static Boolean pFornecedor(DataRow dtCLI, DataRow drCurrentSalesman, out string sMsg)
        {
            // The return value is derived from sMsg, so it starts empty.
            sMsg = "";

            try
            {
                // The supplier is read from a row with the same CLI column layout that pCliente
                // uses.
                BusinessFornecedor = new SageBGCOApi10.Fornecedores();
                // For example, CLICOD "F.123" becomes sCod "123". That value is used both for the
                // Ler lookup and for the saved Codigo.
                string sCod = dtCLI["CLICOD"].ToString();
                // The "F." prefix is removed so the supplier code matches the package. A code
                // shorter than 2 characters is kept as it is.
                if (cStrings.sysLeft(sCod, 2).ToUpper() == "F.")
                    sCod = sCod.Substring(2, sCod.Length - 2);

                // As in pCliente, -1 selects Inserir and any other value selects Alterar.
                int iRet = BusinessFornecedor.Ler(sCod, "");

                BusinessFornecedor.Codigo = sCod;
                BusinessFornecedor.Nome = dtCLI["CLINOM"].ToString();
                BusinessFornecedor.Morada = dtCLI["CLIMOR"].ToString();
                BusinessFornecedor.LOCAL_ = dtCLI["CLILOC"].ToString();
                BusinessFornecedor.CDPOST = dtCLI["CLICPT"].ToString();
                BusinessFornecedor.NCONTR = dtCLI["CLINCT"].ToString();
                // A supplier gets no zone, salesman, credit type or potential flag, unlike a
                // client in pCliente.
                BusinessFornecedor.PLAFON = cConversions.sysStringToDecimal(dtCLI["CLIPLA"].ToString());
                BusinessFornecedor.TELEF = dtCLI["CLITEL"].ToString();
                BusinessFornecedor.TELEX = dtCLI["CLITLM"].ToString();
                BusinessFornecedor.Fax = dtCLI["CLIFAX"].ToString();
                BusinessFornecedor.REGVCT = dtCLI["CLICVD"].ToString();
                BusinessFornecedor.Email = dtCLI["CLIEML"].ToString();
                BusinessFornecedor.OBSERV = dtCLI["CLIOBS"].ToString();
                BusinessFornecedor.DESCCO = dtCLI["CLITDC"].ToString();
                BusinessFornecedor.NIB = dtCLI["CLINIB"].ToString();
                BusinessFornecedor.REGIVA = dtCLI["CLIIVA"].ToString();

                // The currency comes from the CFGMoedaDefault parameter.
                BusinessFornecedor.Moeda = cDatabase.pGetParValue("CFGMoedaDefault");

                // The country comes from USRSubZona on the current salesman row.
                BusinessFornecedor.PAÍS = drCurrentSalesman["USRSubZona"].ToString();
                BusinessFornecedor.SitioDaEmpresa = cStrings.sysExtractString(dtCLI["CLIACL"].ToString(), 12, cStrings.sMSSSEPACL).Replace(cStrings.sMSSETX.ToString(), "");


                // valida a informação introduzida
                short iRet1 = 0;
                // Here Validar takes a short by reference, initialised to 0. Only its return value
                // decides whether to abort.
                if (BusinessFornecedor.Validar(ref iRet1) != 0)
                    throw new Exception("Erro a validar dados do fornecedor (" + BusinessFornecedor.UltimaMensagem() + ")");

                // alterar
                if (iRet != -1)
                {
                    // A non-zero Alterar result aborts with UltimaMensagem.
                    iRet = BusinessFornecedor.Alterar();

                    if (iRet != 0)
                        throw new Exception("Erro a alterar dados do fornecedor (" + BusinessFornecedor.UltimaMensagem() + ")");
                }
                // inserir
                else
                {
                    // A non-zero Inserir result aborts with UltimaMensagem.
                    iRet = BusinessFornecedor.Inserir();

                    if (iRet != 0)
                        throw new Exception("Erro a inserir dados do fornecedor (" + BusinessFornecedor.UltimaMensagem() + ")");

                }
            }
            catch (Exception exc)
            {
                // Any failure above ends here, and only its message is kept.
                sMsg = exc.Message;
            }
            finally
            {

            }

            // True only when no exception set sMsg.
            return (sMsg == "");
        }
        // -------------------------------------------
        // Gravar documento (API)
        // -------------------------------------------
        public static Boolean pDocumento(
            DataRow dtDCC,
            DataRow[] dtDCL,
            DataTable dtDCT,
            DataTable dtDCG,
            DataRow[] dtDCP,
            DataTable dtTipoDocBanNxt,
            DataRow drCurrentSalesman,
            string sCategoria,
            out string sMsg
                                     )
        {
            // pGetDocumentByMSSCode and the origin-document lookups write into sMsg, so the final
            // return depends on what those calls leave in it.
            sMsg = "";
            // Receives the error flag from CalculaTotaisCabecalho in the rounding step.
            bool bErr = false;

            try
            {
                DataRow drDocument;

                // A row from the RCC table is a receipt routed to the document method. It is
                // rejected before any API object is created.
                if (dtDCC.Table.TableName == "RCC")
                    throw new Exception("Erro de conferência de categoria de documento. Existem recibos configurados com categoria diferente de Recibo");

                // Maps the MSS type DCCTPD to its configuration row. DOCERP, DOCCateg,
                // DOCDirection, DOCVndCli and DOCLigaContab from this row steer every later
                // branch.
                drDocument = cDriver.pGetDocumentByMSSCode(dtDCC["DCCTPD"].ToString(), out sMsg);
                // A fresh document object per call. The finally block nulls it again.
                BusinessDocComercial = new SageBGCOApi10.DocumentoComercial();

                // The third-party code, which loses its "F." prefix only for supplier categories 6
                // and 7.
                string sCLI = dtDCC["DCCCLI"].ToString();
                // Faturas a fornecedor o mss define com o prefixo "F." deverá ser retirado na interface
                if (sCategoria == "6" || sCategoria == "7")
                {
                    // Supplier invoices, categories 6 and 7, drop the "F." prefix so the code
                    // matches the supplier in the package. A code shorter than 2 characters is kept
                    // as it is.
                    if (cStrings.sysLeft(sCLI, 2).ToUpper() == "F.")
                        sCLI = sCLI.Substring(2, sCLI.Length - 2);
                }

                // The key is the ERP type, number DCCNDC, series DCCSER, and the first four
                // characters of DCCDTA converted to a number as the year. A result of 0 means the
                // document already exists.
                int iRet = BusinessDocComercial.Ler(drDocument["DOCERP"].ToString(),
                                                    cConversions.sysStringToInt(dtDCC["DCCNDC"].ToString()),
                                                    (short)cConversions.sysStringToInt(dtDCC["DCCSER"].ToString()),
                                                    (short)cConversions.sysStringToInt(cStrings.sysLeft(dtDCC["DCCDTA"].ToString(), 4)),
                                                    ""
                                                   );

                // O documento já existe, ver o que fazer
                if (iRet == 0)
                {
                    // anular
                    if (dtDCC["DCCANU"].ToString() == "S")
                    {
                        // An existing document flagged DCCANU "S" is removed and the method
                        // returns true at once, with no rebuild. The finally block still clears
                        // the static objects.
                        if (BusinessDocComercial.Remover() != 0)
                            throw new Exception("Erro a anular o documento (" + BusinessDocComercial.UltimaMensagem() + ")");
                        return true;
                    }

                    // Any other existing document is refused, so the same number cannot be
                    // integrated twice.
                    throw new Exception("O documento já existe e não pode ser re-integrado");

                }

                // criar documento
                BusinessDocComercial.cab.TipoDocumento = drDocument["DOCERP"].ToString();

                // The origin is Finalizado only for DCCTIP "A" or "G" that carries a DCCSIG
                // signature. Every other combination gets NaoAplicavel.
                if (dtDCC["DCCTIP"].ToString() == "A" || dtDCC["DCCTIP"].ToString() == "G")
                    if (dtDCC["DCCSIG"].ToString() != "")
                        BusinessDocComercial.Origem = SageBGCOApi10.eOrigemDocumento.Finalizado;
                    else
                        BusinessDocComercial.Origem = SageBGCOApi10.eOrigemDocumento.NaoAplicavel;
                else
                    BusinessDocComercial.Origem = SageBGCOApi10.eOrigemDocumento.NaoAplicavel;

                // The series is converted to short, so it must fit that range.
                BusinessDocComercial.cab.Serie = (short)cConversions.sysStringToInt(dtDCC["DCCSER"].ToString());

                // Category 1 sends 0 as the number. Other categories send the MSS number DCCNDC.
                if (drDocument["DOCCateg"].ToString() == "1") // nota de encomenda
                    BusinessDocComercial.cab.NossoNoDocumento = 0;
                else
                    BusinessDocComercial.cab.NossoNoDocumento = cConversions.sysStringToInt(dtDCC["DCCNDC"].ToString());

                // Year and date come from DCCDTA, just as in the Ler key, so the header matches
                // the lookup.
                BusinessDocComercial.cab.Ano = (short)cConversions.sysStringToInt(cStrings.sysLeft(dtDCC["DCCDTA"].ToString(), 4));
                BusinessDocComercial.cab.Data = cConversions.sysMSSDateToDateTime(dtDCC["DCCDTA"].ToString()).ToShortDateString();
                // The sector is taken from the current salesman, not from the document.
                BusinessDocComercial.cab.Sector = drCurrentSalesman["USRSeccao"].ToString();

                // moeda de trabalho
                BusinessDocComercial.cab.Moeda = cDatabase.pGetParValue("CFGMoedaDefault");

                // For a cancelled document, the reason defaults to "Anulado MSS" when DCCMTA is
                // empty, and NumeroViasEmitidas is set to -1.
                if (dtDCC["DCCANU"].ToString() == "S")
                {
                    BusinessDocComercial.cab.MotivoAnulacao = dtDCC["DCCMTA"].ToString();
                    if (dtDCC["DCCMTA"].ToString() == "")
                        BusinessDocComercial.cab.MotivoAnulacao = "Anulado MSS";
                    BusinessDocComercial.cab.NumeroViasEmitidas = -1;
                }

                // cabeçalho
                // -------------------------------------------
                if (drDocument["DOCCateg"].ToString() == "1" || drDocument["DOCCateg"].ToString() == "5") // nota de encomenda
                {
                    // Tipo de Entidade Interveniente TIP_0_4_1																	 
                    // Valor	Descrição
                    // 0 Cliente
                    // 1 Fornecedor
                    // 2 Armazém Empresa
                    // 3 Entidades Diversas
                    // 4 Outro Armazém da Empresa
                    // -1 NãoAplicável

                    // armazém da empresa técnica do doc
                    if (drDocument["DOCDirection"].ToString() == "2")
                        BusinessDocComercial.cab.Terceiro = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 3, cStrings.sMSSSEPACL);
                    else if (drDocument["DOCDirection"].ToString() == "3")
                        BusinessDocComercial.cab.Terceiro = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 4, cStrings.sMSSSEPACL);

                    // dados do cliente
                    BusinessCliente = new SageBGCOApi10.Clientes();
                    // The client is read only so that VENDED can be copied when DOCVndCli is 1.
                    BusinessCliente.Ler(sCLI, "");

                    // DOCVndCli 1 takes the salesman from the client record. DOCVndCli 2 takes
                    // field 38 of DCCACL. Any other value leaves Vendedor unset.
                    if (cConversions.sysStringToInt(drDocument["DOCVndCli"].ToString()) == 1)
                        BusinessDocComercial.cab.Vendedor = BusinessCliente.VENDED;
                    if (cConversions.sysStringToInt(drDocument["DOCVndCli"].ToString()) == 2)
                        BusinessDocComercial.cab.Vendedor =
                             cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 38, cStrings.sMSSSEPACL).Replace(cStrings.sMSSETX.ToString(), "");

                    // Both values are 4. For TipoTerceiro, the table above lists 4 as another
                    // company warehouse.
                    BusinessDocComercial.cab.TipoPreco = 4;
                    BusinessDocComercial.cab.TipoTerceiro = 4;
                    // The VAT regime comes from the CFGIVALocal parameter, not from the document
                    // row.
                    BusinessDocComercial.cab.RegimeIva = cDatabase.pGetParValue("CFGIVALocal");
                }
                else
                {
                  

                    // Non-order categories take the VAT regime from DCCREG and use sCLI as the
                    // third party.
                    BusinessDocComercial.cab.RegimeIva = dtDCC["DCCREG"].ToString();
                    BusinessDocComercial.cab.Terceiro = sCLI;


                    // dados do cliente
                    if (sCategoria == "6" || sCategoria == "7")
                    {
                        // fornecedor
                        BusinessFornecedor = new SageBGCOApi10.Fornecedores();
                        // Suppliers are read here but not copied into the document. The salesman
                        // is set only in the client branch.
                        BusinessFornecedor.Ler(sCLI, "");
                    }
                    else
                    {
                        // cliente
                        BusinessCliente = new SageBGCOApi10.Clientes();
                        // Same DOCVndCli rule as the order branch: 1 uses the client's VENDED, and
                        // 2 uses field 38 of DCCACL.
                        BusinessCliente.Ler(sCLI, "");
                        if (cConversions.sysStringToInt(drDocument["DOCVndCli"].ToString()) == 1)
                            BusinessDocComercial.cab.Vendedor = BusinessCliente.VENDED;
                        if (cConversions.sysStringToInt(drDocument["DOCVndCli"].ToString()) == 2)
                            BusinessDocComercial.cab.Vendedor =
                              cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 38, cStrings.sMSSSEPACL).Replace(cStrings.sMSSETX.ToString(), "");
                    }

                    // caso seja pronto pagamento não deverá existir prazo de pagamento
                    if (dtDCC["DCCTIP"].ToString() == "P")
                        BusinessDocComercial.cab.DataVencimento = cConversions.sysMSSDateToDateTime(dtDCC["DCCDTE"].ToString()).ToShortDateString();
                    else
                        BusinessDocComercial.cab.DataVencimento = cConversions.sysMSSDateToDateTime(dtDCC["DCCDTV"].ToString()).ToShortDateString();


                    // Only DCCTSF "FS" sets the flag; other values leave it as the object holds
                    // it. The result is 1 when the condition "country not PT with field 26 filled,
                    // or DCCNCT filled, not 999999990 and not starting with 1 or 2" is false, and
                    // also when the country is AO with DCCNCT 999999999. Every other case gives 2.
                    // Example: country PT with DCCNCT starting 5 gives 2.
                    if (dtDCC["DCCTSF"].ToString() == "FS") // STP
                    // Country     DCTPF 
                    // safT-Term -> Member State Code   -> DM00
                    // NSS       -> Country code to TIN -> OL00

                    // Não liquidado a particular em Portugal
                    // OU NAO OPERACAO COMERCIAL EM PORTUGAL  E NUMERO CONTRIBUINTE VAZIO
                    // OU Liquidado a particular com numferos de contribuinte (EX. Facturacao para o Angola, nao necessita condigos)
                    // OU MOCAMBIQUE A PARTICULAR (não tem medida de segurança atribuida)
                        if (!((cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 48, cStrings.sMSSSEPACL) != "PT"
                            &&
                               cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 26, cStrings.sMSSSEPACL) != "")
                            ||
                            (dtDCC["DCCNCT"].ToString() != "999999990"
                            && dtDCC["DCCNCT"].ToString() != ""
                            && cStrings.sysLeft(dtDCC["DCCNCT"].ToString(), 1) != "1"
                            && cStrings.sysLeft(dtDCC["DCCNCT"].ToString(), 1) != "2"))
                            ||
                            cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 48, cStrings.sMSSSEPACL) == "AO" && dtDCC["DCCNCT"].ToString() == "999999999"
                           )

                        BusinessDocComercial.cab.SujeitoPassivo_Simplifica = 1;
                    else
                        BusinessDocComercial.cab.SujeitoPassivo_Simplifica = 2;

                    // These five header fields are copied straight from the MSS row, and only for
                    // non-order categories.
                    BusinessDocComercial.cab.DescontoCabecalho = cConversions.sysStringToDecimal(dtDCC["DCCDCG"].ToString());
                    BusinessDocComercial.cab.Observacoes = dtDCC["DCCOBS"].ToString();
                    BusinessDocComercial.cab.DescontoPagamento = dtDCC["DCCDPP"].ToString();
                    BusinessDocComercial.cab.NumeroContribuinte = dtDCC["DCCNCT"].ToString();
                    // The payment term code comes from DCCCVD, while the due date above comes from
                    // DCCDTE for DCCTIP "P" and from DCCDTV otherwise.
                    BusinessDocComercial.cab.PrazoDePagamento = dtDCC["DCCCVD"].ToString();
                }

                // IVA incluído
                if (cDatabase.pGetParValue("CFGIVAInc") == "1")
                    BusinessDocComercial.cab.IVAIncluido = 1;
                else
                    BusinessDocComercial.cab.IVAIncluido = 0;

                // Dados de guia de transporte/cabeça transporte
                if (dtDCC["DCCTIP"].ToString() == "G")
                {
                    // Guia de transporte
                    BusinessDocComercial.cab.Matricula = dtDCC["DCCVIA"].ToString();
                    // For a transport guide (DCCTIP "G"), the loading date and the loading time
                    // are both converted from the same field 21 of DCCACL.
                    BusinessDocComercial.cab.DataCarga = cConversions.sysMSSDateToDateTime(
                                                                 cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 21, cStrings.sMSSSEPACL)).ToShortDateString();
                    BusinessDocComercial.cab.HoraCarga = cConversions.sysMSSTimeFormated(
                                                                 cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 21, cStrings.sMSSSEPACL), true);
                    // Address, postcode and locality are joined as "address, postcode locality"
                    // and cut to 80 characters by sysLeft.
                    BusinessDocComercial.cab.LocalCarga = cStrings.sysLeft(dtDCC["DCCMOR"].ToString() + ", " + dtDCC["DCCCPT"].ToString() + " " + dtDCC["DCCLOC"].ToString(), 80);
                }
                else
                {// Documentos a viajar (com exceção da Gt)
                    // Every other document loads on its own date and hour, DCCDTA and DCCHOR.
                    BusinessDocComercial.cab.DataCarga = cConversions.sysMSSDateToDateTime(dtDCC["DCCDTA"].ToString()).ToShortDateString();
                    BusinessDocComercial.cab.HoraCarga = cConversions.sysMSSTimeFormated(dtDCC["DCCHOR"].ToString(), true);
                    // The delivery address is used only when DCCEMO is filled and differs from the
                    // billing address DCCMOR. Otherwise the billing fields fill the unloading
                    // address.
                    if (dtDCC["DCCMOR"].ToString() != dtDCC["DCCEMO"].ToString() && dtDCC["DCCEMO"].ToString() != "")
                    {
                        // Carregar os campos de entrega
                        BusinessDocComercial.cab.CodigoPostalDescarga = dtDCC["DCCECP"].ToString();
                        BusinessDocComercial.cab.LocalDescarga = dtDCC["DCCELO"].ToString();
                        BusinessDocComercial.cab.MoradaDescarga = dtDCC["DCCEMO"].ToString();
                        BusinessDocComercial.cab.PaisDescarga = dtDCC["DCCEPA"].ToString();
                    }
                    else
                    {
                        // Carregar os campos de facturação
                        BusinessDocComercial.cab.CodigoPostalDescarga = dtDCC["DCCCPT"].ToString();
                        BusinessDocComercial.cab.LocalDescarga = dtDCC["DCCLOC"].ToString();
                        BusinessDocComercial.cab.MoradaDescarga = dtDCC["DCCMOR"].ToString();
                        BusinessDocComercial.cab.PaisDescarga = dtDCC["DCCPAI"].ToString();
                    }
                }

                // When DCCLCE is empty, OndeEntregarDoc keeps the object's own value.
                if (dtDCC["DCCLCE"].ToString() != "")
                    BusinessDocComercial.cab.OndeEntregarDoc = dtDCC["DCCLCE"].ToString();

                // Dados do código da AT
                if (cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 13, cStrings.sMSSSEPACL) != "")
                    BusinessDocComercial.cab.ATDocCodeID = cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 13, cStrings.sMSSSEPACL);

                // Hash e assinatura
                if (dtDCC["DCCSIG"].ToString() != "")
                {
                    // Signed documents carry hash, control and certificate data.
                    BusinessDocComercial.cab.HashSign = dtDCC["DCCSIG"].ToString();
                    BusinessDocComercial.cab.HashControl = dtDCC["DCCSIV"].ToString();
                    // The certificate number defaults to "0240" when field 2 of DCCACL is empty.
                    // int.Parse throws on non-numeric text, and the value is then cast to short.
                    string sVal = "0240";

                    if (cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 2, cStrings.sMSSSEPACL) != "")
                        sVal = cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 2, cStrings.sMSSSEPACL);


                    BusinessDocComercial.cab.HashCertificate = (short)int.Parse(sVal);
                    // Built as DOCERP, a space, the series, a slash and the number. For example,
                    // DOCERP "FT", series 1 and number 25 give "FT 1/25".
                    BusinessDocComercial.cab.InvoiceNo = drDocument["DOCERP"].ToString() + " " + dtDCC["DCCSER"].ToString() + "/" + dtDCC["DCCNDC"].ToString();
                    // DCCDTA and DCCHOR are concatenated and passed to sysMSSDateTimeFormated as
                    // one value.
                    BusinessDocComercial.cab.SystemEntryDate = cConversions.sysMSSDateTimeFormated(dtDCC["DCCDTA"].ToString() + dtDCC["DCCHOR"].ToString(), 0);
                }

                // Every document is marked approved on its own date. The approver is field 38 of
                // DCCACL, the same field that DOCVndCli 2 uses for the salesman.
                BusinessDocComercial.cab.EncAprovada = 1; // aprovada
                BusinessDocComercial.cab.DataAprovacao = BusinessDocComercial.cab.Data;
                BusinessDocComercial.cab.ResponsavelApro = cStrings.sysExtractString(dtDCC["DCCACL"].ToString(), 38, cStrings.sMSSSEPACL).Replace(cStrings.sMSSETX.ToString(), "");

                // linhas
                // -------------------------------------------
                int iAcrAux = 0;
                string sAA = "";

                // Each MSS line becomes a type-1 line, optionally followed by its lots and a
                // type-2 fee line.
                foreach (DataRow drDCL in dtDCL)
                {
                    BusinessDocComercialLin = new SageBGCOApi10.DocumentosGcLin();
                    // The line copies the header's TipoTerceiro, which is 4 for categories 1 and
                    // 5.
                    BusinessDocComercialLin.TipoTerceiro = BusinessDocComercial.cab.TipoTerceiro;
                    BusinessDocComercialLin.TipoDeLinha = 1;
                    BusinessDocComercialLin.NumeroDaLinha = (short)(cConversions.sysStringToInt(drDCL["DCLLIN"].ToString()) + iAcrAux);

                    // Armazém
                    if (drDocument["DOCCateg"].ToString() == "1" || drDocument["DOCCateg"].ToString() == "5") // nota de encomenda
                    {
                        // For categories 1 and 5, the line warehouse uses the opposite USRACL
                        // field from the header's Terceiro: direction 2 uses field 4 here and
                        // field 3 in the header. Other directions leave Armazem unset.
                        if (drDocument["DOCDirection"].ToString() == "2")
                            BusinessDocComercialLin.Armazem = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 4, cStrings.sMSSSEPACL);
                        else if (drDocument["DOCDirection"].ToString() == "3")
                            BusinessDocComercialLin.Armazem = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 3, cStrings.sMSSSEPACL);
                    }
                    else
                        BusinessDocComercialLin.Armazem = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 4, cStrings.sMSSSEPACL);

                    BusinessDocComercialLin.Artigo = drDCL["DCLART"].ToString();

                    // The quantity is DCLQT2, or DCLQTM when DCLTCL is "Q".
                    BusinessDocComercialLin.Quantidade = cConversions.sysStringToDecimal(drDCL["DCLQT2"].ToString());
                    if (drDCL["DCLTCL"].ToString() == "Q")
                        BusinessDocComercialLin.Quantidade = cConversions.sysStringToDecimal(drDCL["DCLQTM"].ToString());

                    // nota de encomenda
                    if (drDocument["DOCCateg"].ToString() == "1" || drDocument["DOCCateg"].ToString() == "5")
                    {
                        // Order categories price each line at the article's average cost in
                        // warehouse sAA. If the direction is neither 2 nor 3, sAA keeps the
                        // previous line's warehouse.
                        BusinessArtArmazem = new SageBGCOApi10.ArtigosArmazens();

                        // armazém da empresa técnica do doc
                        if (drDocument["DOCDirection"].ToString() == "2")
                            sAA = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 4, cStrings.sMSSSEPACL);
                        else if (drDocument["DOCDirection"].ToString() == "3")
                            sAA = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 3, cStrings.sMSSSEPACL);

                        BusinessArtArmazem.Ler(BusinessDocComercialLin.Artigo, sAA, "");
                        // The cost read here is overwritten by the factor step below when the
                        // line's units differ.
                        BusinessDocComercialLin.PrecoUnitario = BusinessArtArmazem.CustoMedio;
                        BusinessDocComercialLin.DataMvStock = BusinessDocComercial.cab.Data;
                        BusinessArtArmazem = null;
                    }
                    // documentos valorizados
                    else
                    {
                        // Valued documents take price, VAT and discounts from the MSS line. DCLTXI
                        // fills both IvaLinhas and TaxaIva.
                        BusinessDocComercialLin.PrecoUnitario = cConversions.sysStringToDecimal(drDCL["DCLPRU"].ToString());
                        BusinessDocComercialLin.IvaLinhas = cConversions.sysStringToDecimal(drDCL["DCLTXI"].ToString());
                        BusinessDocComercialLin.TaxaIva = cConversions.sysStringToDecimal(drDCL["DCLTXI"].ToString());
                        // The four discount rates are joined with "+", for example "10+5+0+0".
                        // pCalDesc turns that string into one rate for category 7.
                        BusinessDocComercialLin.Desconto = drDCL["DCLTDC"].ToString() + "+" +
                                                           drDCL["DCLTD2"].ToString() + "+" +
                                                           drDCL["DCLTD3"].ToString() + "+" +
                                                           drDCL["DCLTD4"].ToString();
                        BusinessDocComercialLin.DescontoValor = cConversions.sysStringToDecimal(drDCL["DCLVD1"].ToString());

                        // Faturas a fornecedor
                        if (sCategoria == "7")
                            BusinessDocComercialLin.TaxaDesconto = pCalDesc(BusinessDocComercialLin.Desconto);

                        // The original and the current line discount value both get DCLVLD.
                        BusinessDocComercialLin.ValorDescontoLinhaOriginal = cConversions.sysStringToDecimal(drDCL["DCLVLD"].ToString());
                        BusinessDocComercialLin.ValorDescontoLinha = cConversions.sysStringToDecimal(drDCL["DCLVLD"].ToString());
                    }

                    // unidade do artigo
                    BusinessDocComercialLin.Unidade = drDCL["DCLUN2"].ToString();
                    // When a second unit is set and differs from DCLUND, the price is scaled by
                    // DCLQTD / DCLQT2. Example: 12 / 1 gives factor 12, so a price of 0.5 becomes
                    // 6. decimal.Parse throws on empty values, and a DCLQT2 of 0 throws on
                    // division.
                    if (drDCL["DCLUN2"].ToString() != "" && drDCL["DCLUND"].ToString() != drDCL["DCLUN2"].ToString())
                    {
                        BusinessDocComercialLin.Factor = decimal.Parse(drDCL["DCLQTD"].ToString()) / decimal.Parse(drDCL["DCLQT2"].ToString());
                        BusinessDocComercialLin.PrecoUnitario = BusinessDocComercialLin.PrecoUnitario * BusinessDocComercialLin.Factor;
                    }

                    // inerir o vendedor
                    BusinessDocComercialLin.Vendedor = BusinessDocComercial.cab.Vendedor;

                    // Set to false when the MSS description is kept, so SugereValoresLin does not
                    // replace it.
                    bool bAdicionaDescricao = true;

                    //Verificar se descrição é diferente do nome do artigo
                    BusinessArtigos = new SageBGCOApi10.Artigos();
                    BusinessArtigos.Ler(BusinessDocComercialLin.Artigo, "");

                    // The MSS description is kept only when it is non-empty and differs, ignoring
                    // case, from the article's Nome in the package.
                    if (drDCL["DCLDSA"].ToString() != "" && drDCL["DCLDSA"].ToString().ToUpper() != BusinessArtigos.Nome.ToUpper())
                    {
                        // alterar descrição de artigo
                        BusinessDocComercialLin.Descricao = drDCL["DCLDSA"].ToString();
                        bAdicionaDescricao = false;
                    }

                    // sugerir valores
                    // -------------------------------------------
                    if (drDocument["DOCCateg"].ToString() == "1" || drDocument["DOCCateg"].ToString() == "5")
                        BusinessDocComercial.SugereValoresLin(BusinessDocComercialLin,
                                                              true, // total das linhas
                                                              true, // pvp
                                                              bAdicionaDescricao, // descrição
                                                              false, // peso,
                                                              false, // preço
                                                              false,  // stocks
                                                              true // Guid para o Bookmark
                                                              );
                    else
                        // Ofertas
                        if (cDatabase.pGetParValue("CFGAddTipoLinha") == "1" &&
                           (drDCL["DCLTPL"].ToString() == "O" || drDCL["DCLTPL"].ToString() == "B"))
                    {
                        //descrição da oferta
                        if (drDCL["DCLTPL"].ToString() == "O")
                            BusinessDocComercialLin.Descricao = drDCL["DCLDSA"].ToString() + " (Oferta)";
                        else
                            BusinessDocComercialLin.Descricao = drDCL["DCLDSA"].ToString() + " (Bonus)";

                        // Offer "O" and bonus "B" lines, allowed when CFGAddTipoLinha is "1", get
                        // a suffix on the description. Only PVP is then suggested, so the new text
                        // and the MSS price stay. Order categories instead suggest totals, PVP,
                        // the description and a bookmark GUID.
                        BusinessDocComercial.SugereValoresLin(BusinessDocComercialLin,
                                                              false, //Total  das linhas
                                                              true, // PVP
                                                              false, // Descrição
                                                              false, // Peso
                                                              false, // Preço
                                                               false, // Stocks
                                                               false // Guid para o Bookmark
                                                               );
                    }
                    else
                        BusinessDocComercial.SugereValoresLin(BusinessDocComercialLin,
                                                              false, // Total das linhas
                                                              true,  // PVP
                                                              bAdicionaDescricao, // Alterarjm a descrição
                                                              false, // Peso
                                                              false, // Preço
                                                              false,  // Stocks
                                                              false // Guid para o Bookmark
                                                              );


                    // A per-line DCLDTE replaces the stock movement date set earlier for order
                    // categories.
                    if (drDCL["DCLDTE"].ToString() != "")
                        BusinessDocComercialLin.DataMvStock = cConversions.sysMSSDateToDateTime(drDCL["DCLDTE"].ToString()).ToShortDateString();

                    // informação de transformação
                    if (drDCL["DCLOTP"].ToString() != "")
                    {
                        // DCLOTP is tried first as an ERP code and then as an MSS code. When
                        // neither lookup finds a row, the raw code becomes the origin type.
                        DataRow drDoc = cDriver.pGetDocumentByERPCode(drDCL["DCLOTP"].ToString(), out sMsg);

                        string sOrigDoc = "";

                        if (drDoc == null)
                            drDoc = cDriver.pGetDocumentByMSSCode(drDCL["DCLOTP"].ToString(), out sMsg);

                        if (drDoc == null)
                            sOrigDoc = drDCL["DCLOTP"].ToString();
                        else
                            sOrigDoc = drDoc["DOCERP"].ToString();

                        // The lookups above can leave cDriver's not-found message in sMsg even
                        // when the raw code is used, so it is cleared as in pRecibo.
                        sMsg = "";

                        // Origin type, number, series, year and line let the package link this
                        // line to the document it was transformed from.
                        BusinessDocComercialLin.Ordoc = sOrigDoc;
                        BusinessDocComercialLin.Ornum = cConversions.sysStringToInt(drDCL["DCLOND"].ToString());
                        BusinessDocComercialLin.Orserie = (short)cConversions.sysStringToInt(drDCL["DCLOSR"].ToString());
                        BusinessDocComercialLin.Orano = (short)cConversions.sysStringToInt(drDCL["DCLOEX"].ToString());
                        BusinessDocComercialLin.LinhaOriginal = (short)cConversions.sysStringToInt(drDCL["DCLOLN"].ToString());
                    }

                    // On a cancelled document every line is flagged with -1.
                    if (dtDCC["DCCANU"].ToString() == "S")
                        BusinessDocComercialLin.LinhaAnulada = -1;

                    // Fornulas em vez de dimensões 
                    if (drDCL["DCLCMP"].ToString() != "" && drDCL["DCLCMP"].ToString() != "0" || drDCL["DCLLGR"].ToString() != "" && drDCL["DCLLGR"].ToString() != "0" || drDCL["DCLALT"].ToString() != "" && drDCL["DCLALT"].ToString() != "0")
                    {
                        // The formula row is created when any of length, width or height is
                        // non-empty and not "0". It is keyed to the header's type, series, number,
                        // year and this line's number.
                        SageBGCOApi10.FormulasMovLinha BusinessDocComercialLinFormula = new SageBGCOApi10.FormulasMovLinha();
                        BusinessArtigos = new SageBGCOApi10.Artigos();
                        BusinessArtigos.Ler(BusinessDocComercialLin.Artigo, "");

                        BusinessDocComercialLinFormula.Artigo = BusinessDocComercialLin.Artigo;
                        BusinessDocComercialLinFormula.campos.Ano = BusinessDocComercial.cab.Ano;
                        BusinessDocComercialLinFormula.campos.Formula = BusinessArtigos.FORMUL;
                        BusinessDocComercialLinFormula.campos.LinhaDoDocumento = BusinessDocComercialLin.NumeroDaLinha;
                        BusinessDocComercialLinFormula.campos.NumeroDoDocumento = BusinessDocComercial.cab.NossoNoDocumento;
                        BusinessDocComercialLinFormula.campos.Serie = BusinessDocComercial.cab.Serie;
                      
                        BusinessDocComercialLinFormula.campos.TipoDeDocumento = BusinessDocComercial.cab.TipoDocumento;


                        // The formula value is DCLQTM / DCLQT2. For example, 6 / 2 gives 3.
                        BusinessDocComercialLinFormula.campos.ValorDaFormula = cConversions.sysStringToDouble(drDCL["DCLQTM"].ToString()) / cConversions.sysStringToDouble(drDCL["DCLQT2"].ToString());
                        BusinessDocComercialLinFormula.campos.ValorDaVariavel1 = cConversions.sysStringToDecimal(drDCL["DCLCMP"].ToString());
                        BusinessDocComercialLinFormula.campos.ValorDaVariavel2 = cConversions.sysStringToDecimal(drDCL["DCLLGR"].ToString());
                        BusinessDocComercialLinFormula.campos.ValorDaVariavel3 = cConversions.sysStringToDecimal(drDCL["DCLALT"].ToString());
                        BusinessDocComercialLinFormula.NumeroLinhaDocComercial = BusinessDocComercialLin.NumeroDaLinha;
                        // Inserir is called before AdicionaLinha below, and its result is not
                        // checked here.
                        BusinessDocComercialLinFormula.Inserir();
                    }

                    // inserir linha
                    if (BusinessDocComercial.AdicionaLinha(BusinessDocComercialLin) == 0)
                    {
                        // The lot rows for this line are matched on year, type, series, number and
                        // the unshifted MSS line number.
                        string sFilterDCT = "DCTEXR = '{0}' AND DCTTPD = '{1}' AND DCTSER = '{2}' AND DCTNDC = '{3}' AND DCTLIN = '{4}'";
                        DataRow[] drsDCT = null;

                        // With no DCT table the line is added without lots.
                        if (dtDCT != null)
                        {
                            drsDCT = dtDCT.Select(string.Format(sFilterDCT,
                                                                         drDCL["DCLEXR"].ToString(),
                                                                         drDCL["DCLTPD"].ToString(),
                                                                         drDCL["DCLSER"].ToString(),
                                                                         drDCL["DCLNDC"].ToString(),
                                                                         drDCL["DCLLIN"].ToString()
                                                               )
                                               );


                            // adicionar lotes
                            if (drsDCT != null)
                            {
                                foreach (DataRow drDCT in drsDCT)
                                {
                                  
                                    SageBGCOApi10.LotesReader BusinessLoteReader = new SageBGCOApi10.LotesReader();
                                    BusinessDocComercialLote = new SageBGCOApi10.LotesLinha();
                                    decimal dQtd = cConversions.sysStringToDecimal(drDCT["DCTQTD"].ToString());

                                    string sLote = "";
                                    string sNLote = "";
                                    bool IsNewLote = false;
                                    // When field 1 of DCTACL is filled, it becomes VossoLote.
                                    // Otherwise DCTLOT is used for both codes, and LerPorNossoLote
                                    // checks whether that lot already exists for the article in
                                    // the line's warehouse.
                                    string sDCTACL = cStrings.sysExtractString(drDCT["DCTACL"].ToString(), 1, cStrings.sMSSSEPACL);


                                    if (sDCTACL != "")
                                    {
                                        sLote = drDCT["DCTLOT"].ToString();
                                        sNLote = cStrings.sysExtractString(drDCT["DCTACL"].ToString(), 1, cStrings.sMSSSEPACL); 
                                    }
                                    else
                                    {
                                        sLote = drDCT["DCTLOT"].ToString();
                                        sNLote = drDCT["DCTLOT"].ToString();

                                        Collection LoteExiste = BusinessLoteReader.LerPorNossoLote(drDCL["DCLART"].ToString(), BusinessDocComercialLin.Armazem, drDCT["DCTLOT"].ToString());
                                        // IsNewLote becomes true only when the reader returns an
                                        // empty Collection.
                                        if (LoteExiste.Count() == 0)
                                            IsNewLote = true;
                                    }

                                    // armazém
                                    if (drDocument["DOCCateg"].ToString() == "1" || drDocument["DOCCateg"].ToString() == "5") // nota de encomenda
                                    {
                                        // The lot warehouse follows the same rule as the line
                                        // warehouse above.
                                        if (drDocument["DOCDirection"].ToString() == "2")
                                            BusinessDocComercialLote.campos.Armazem = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 4, cStrings.sMSSSEPACL);
                                        else if (drDocument["DOCDirection"].ToString() == "3")
                                            BusinessDocComercialLote.campos.Armazem = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 3, cStrings.sMSSSEPACL);
                                    }
                                    else
                                        BusinessDocComercialLote.campos.Armazem = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 4, cStrings.sMSSSEPACL);



                                    BusinessDocComercialLote.campos.Artigo = drDCL["DCLART"].ToString();
                                    BusinessDocComercialLote.campos.CodigoLote = sLote;
                                    BusinessDocComercialLote.QuantidadeMovimentada = dQtd;
                                    // Uses the same shifted number as the line just added, so the
                                    // lot attaches to it.
                                    BusinessDocComercialLote.NumeroLinhaDocComercial = (short)(cConversions.sysStringToInt(drDCL["DCLLIN"].ToString()) + iAcrAux);
                                    BusinessDocComercialLote.campos.VossoLote = sNLote;

                                    if (drDCT["DCTDVL"].ToString() != "")
                                        BusinessDocComercialLote.campos.DataValidade = cConversions.sysMSSDateToDateTime(drDCT["DCTDVL"].ToString()).ToShortDateString();

                                    if (BusinessDocComercialLin.OrAreaGestao == 4)
                                    {
                                        // Quando há lotes o Sage obriga a que esta linha tenha a quantidade anterior para continuar a não dar erro
                                        BusinessDocComercialLote.QuantidadeAnterior = BusinessDocComercialLote.QuantidadeMovimentada;
                                    }

                                    // A lot the package rejects aborts the whole document, with
                                    // the error code and the message.
                                    if (BusinessDocComercial.AdicionaLote(BusinessDocComercialLote) != 0)
                                        throw new Exception(BusinessDocComercial.UltimoErro() + ":" + BusinessDocComercial.UltimaMensagem());

                                    BusinessDocComercialLote = null;
                                }
                            }

                        }

                    }
                    else
                        throw new Exception(BusinessDocComercial.UltimoErro() + ":" + BusinessDocComercial.UltimaMensagem());


                    // Cleared here because the fee block may put a new line object in the same
                    // field.
                    BusinessDocComercialLin = null;

                    // Linhas de Taxas - direito autoral por exemplo

                    if (cDatabase.pGetParValue("CFGDirAutor") == "1")
                    {
                        // Fee lines are added only when CFGDirAutor is "1".
                        decimal dTaxa = 0;

                        // CFGDirAutorCampo picks DCLI1V, DCLI2V or DCLI3V as the fee amount. Any
                        // other value leaves 0, and then no fee line is added.
                        switch (cDatabase.pGetParValue("CFGDirAutorCampo"))
                        {
                            case "1":
                                dTaxa = cConversions.sysStringToDecimal(drDCL["DCLI1V"].ToString());
                                break;
                            case "2":
                                dTaxa = cConversions.sysStringToDecimal(drDCL["DCLI2V"].ToString());
                                break;
                            case "3":
                                dTaxa = cConversions.sysStringToDecimal(drDCL["DCLI3V"].ToString());
                                break;
                        }

                        if (dTaxa > 0)
                        {
                            // A positive fee on an article with no linked fee article aborts the
                            // whole document.
                            string sTaxa = pGetArtTaxa(drDCL["DCLART"].ToString());
                            if (sTaxa == "")
                                throw new Exception("O artigo não tem nenhuma taxa assoaciada");

                            BusinessDocComercialLin = new SageBGCOApi10.DocumentosGcLin();
                            // The counter is raised before numbering, so the fee line takes the
                            // next number and every later line shifts by one.
                            iAcrAux = iAcrAux + 1;
                            BusinessDocComercialLin.TipoDeLinha = 2;
                            BusinessDocComercialLin.NumeroDaLinha = (short)(cConversions.sysStringToInt(drDCL["DCLLIN"].ToString()) + iAcrAux);

                            // Armazém
                            if (drDocument["DOCCateg"].ToString() == "1" || drDocument["DOCCateg"].ToString() == "5")
                            {
                                if (drDocument["DOCDirection"].ToString() == "2")
                                    BusinessDocComercialLin.Armazem = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 4, cStrings.sMSSSEPACL);
                                else if (drDocument["DOCDirection"].ToString() == "3")
                                    BusinessDocComercialLin.Armazem = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 3, cStrings.sMSSSEPACL);
                            }
                            else
                                BusinessDocComercialLin.Armazem = cStrings.sysExtractString(drCurrentSalesman["USRACL"].ToString(), 4, cStrings.sMSSSEPACL);

                            BusinessDocComercialLin.Artigo = sTaxa;
                            // Suggestion runs before quantity, price, VAT and discount are set, so
                            // those explicit values replace the suggested ones.
                            BusinessDocComercial.SugereValoresLin(BusinessDocComercialLin,
                                                             true, // total das linhas 
                                                             true, // pvp
                                                             true, // descrição
                                                             false, // peso
                                                             false, // preço
                                                             false,// stocks
                                                             false // Book mark GUID
                                                            );
                            BusinessDocComercialLin.Quantidade = cConversions.sysStringToDecimal(drDCL["DCLQT2"].ToString());
                            // The price is the per-unit fee from the MSS line. For example, DCLQT2
                            // 3 with a fee of 0.10 gives 3 × 0.10.
                            BusinessDocComercialLin.PrecoUnitario = dTaxa;
                            BusinessDocComercialLin.TaxaIva = cConversions.sysStringToDecimal(drDCL["DCLTXI"].ToString());
                            BusinessDocComercialLin.Desconto = "0";
                            BusinessDocComercialLin.TaxaDesconto = 0;

                            if (BusinessDocComercial.AdicionaLinha(BusinessDocComercialLin) != 0)
                                throw new Exception("Erro ao adicionar linha de taxa (" + BusinessDocComercial.UltimaMensagem() + ")");

                            BusinessDocComercialLin = null;
                        }
                    }// direito autoral
                }// linhas


                // pagamentos
                // -------------------------------------------
                if (dtDCP != null)
                {
                    // An empty array behaves like null: no payment mode is set.
                    if (dtDCP.Length != 0)
                    {
                        // o sage suporta apenas um meio de pagamento
                        DataRow drDCP = dtDCP[0];

                        // The payment mode is set even when the amount is zero. Bank data is added
                        // only for a positive DCPVLC.
                        BusinessDocComercial.cab.ModoDePagamento = drDCP["DCPTIP"].ToString();

                        if (cConversions.sysStringToDecimal(drDCP["DCPVLC"].ToString()) > 0)
                        {
                            BusinessBancos = new SageBGCOApi10.Bancos();
                            BusinessDocComercial.Bancos = BusinessBancos;
                            BusinessDocComercial.Bancos.bancoEmpresa = cDatabase.pGetParValue("CFGBancoEmp");
                            BusinessDocComercial.Bancos.BancoCliente = drDCP["DCPBAN"].ToString();
                            // The payment code is mapped to a bank document type through
                            // dtTipoDocBanNxt. The result is "" when the code has no match.
                            BusinessDocComercial.Bancos.DocumentoBancario = pGetPagDocBan(drDCP["DCPTIP"].ToString(), dtTipoDocBanNxt);
                            BusinessDocComercial.Bancos.NumeroDocumento = drDCP["DCPNMC"].ToString();
                            BusinessDocComercial.Bancos.Praca = drCurrentSalesman["USRpraca"].ToString();
                            BusinessDocComercial.Bancos.balcaoEmpresa = cDatabase.pGetParValue("CFGBalcaoEmp");
                            BusinessDocComercial.Bancos.contaEmpresa = cDatabase.pGetParValue("CFGNContaEmp");
                        }
                    }
                }


                // ARREDONDAMENTO DO DOCUMENTO
                // -------------------------------------------
                // Faturas e faturas recibo
                if (drDocument["DOCCateg"].ToString() == "2" || drDocument["DOCCateg"].ToString() == "3")
                {
                    // For categories 2 and 3, totals are computed first, so the package total with
                    // VAT can be compared with the MSS total DCCTDC.
                    BusinessDocComercial.CalculaTotaisCabecalho(false, ref bErr);
                    decimal dDif = cConversions.sysStringToDecimal(dtDCC["DCCTDC"].ToString()) - BusinessDocComercial.TotalDocumentoComIVA;
                    // Only a positive gap up to 0.05 adds a line. Example: 100.03 against 100.00
                    // adds 0.03. A negative gap or a larger one adds nothing.
                    if (dDif > 0 && dDif <= 0.05m)
                    {
                        BusinessDocComercialLin = new SageBGCOApi10.DocumentosGcLin();
                        BusinessDocComercialLin.Artigo = "ARRED";
                        // The "ARRED" line has quantity 1 and a price equal to the gap rounded to
                        // 2 decimals, and Valor is set to the same amount.
                        BusinessDocComercialLin.PrecoUnitario = Math.Round(cConversions.sysStringToDecimal(dtDCC["DCCTDC"].ToString()) - BusinessDocComercial.TotalDocumentoComIVA, 2);
                        BusinessDocComercialLin.TipoDeLinha = 1;
                        BusinessDocComercialLin.Descricao = "Arredondamento";
                        BusinessDocComercialLin.Valor = BusinessDocComercialLin.PrecoUnitario;
                        BusinessDocComercialLin.Quantidade = 1;

                        if (BusinessDocComercial.AdicionaLinha(BusinessDocComercialLin) != 0)
                            throw new Exception(BusinessDocComercial.UltimoErro() + ":" + BusinessDocComercial.UltimaMensagem());
                    }
                }


                // validar
                // -------------------------------------------
                if (BusinessDocComercial.Validar(0) != 0)
                    throw new Exception("Erro a validar o documento (" + BusinessDocComercial.UltimaMensagem() + ")");

                // inserir
                // -------------------------------------------
                iRet = BusinessDocComercial.Inserir();

                // A cancelled document is inserted first and then removed, so the package records
                // it before deleting it.
                if (iRet == 0)
                {
                    // o documento foi integrado, caso se trate de uma anulação então deverá remover o documento
                    if (dtDCC["DCCANU"].ToString() == "S")
                    {
                        if (BusinessDocComercial.Remover() != 0)
                            throw new Exception("Erro a anular o documento (" + BusinessDocComercial.UltimaMensagem() + ")");
                    }
                    // documenos contabilisticos
                    else if (drDocument["DOCLigaContab"].ToString() == "1")
                    {
                        // With DOCLigaContab "1", an accounting document is built from the
                        // inserted commercial document, then validated and inserted. Either
                        // failure aborts with its message.
                        BusinessDocContab = new SageBGCOApi10.DocumentoContabilistico();
                        BusinessDocContab.DocumentoComercial(BusinessDocComercial);
                        iRet = BusinessDocContab.Validar(0);
                        if (iRet == 0)
                        {
                            iRet = BusinessDocContab.Inserir();
                            if (iRet != 0)
                                throw new Exception("Erro ao inserir documento na contabilidade (" + BusinessDocContab.UltimaMensagem() + ")");

                        }
                        else
                            throw new Exception("Erro ao validar documento na contabilidade (" + BusinessDocContab.UltimaMensagem() + ")");

                        BusinessDocContab = null;
                    }
                }
                else
                    throw new Exception("Erro ao inserir documento (" + BusinessDocComercial.UltimaMensagem() + ")");
            }
            catch (Exception exc)
            {
                // Any thrown error ends here. Changes made through the API before the failure are
                // not undone in this method.
                sMsg = exc.Message;
            }
            finally
            {
                // Only the document, line, lot and accounting fields are cleared here. The client,
                // supplier, article and bank fields keep their last objects.
                if (BusinessDocContab != null)
                    BusinessDocContab = null;

                if (BusinessDocComercialLote != null)
                    BusinessDocComercialLote = null;

                if (BusinessDocComercialLin != null)
                    BusinessDocComercialLin = null;

                if (BusinessDocComercial != null)
                    BusinessDocComercial = null;
            }

            // True only when sMsg is empty at the end, including any message left by the lookups.
            return (sMsg == "");
        }
        // -------------------------------------------
        // Inicializar API
        // -------------------------------------------
        // https://help.sagetimestar.com/NovoSage/Helppts10/Menu/Temas/API/Object_Model/pesquisa_e_consulta.htm?Highlight=Carregar

        public static Boolean pInitAPI(out string sMsg)
        {
            // The method returns false on each failure path and true only after Iniciar returns 0.
            sMsg = "";

            // iniciação base da API
            try
            {
                // If the API object cannot be created, the method returns false with the exception
                // text before any configuration is read.
                BusinessApp = new SageBGCOApi10.BaseBusiness();
            }
            catch (Exception exc)
            {
                sMsg = exc.Message;
                return false;
            }

            // iniciar API
            try
            {
                // The log folder is the folder of the running assembly, with a trailing backslash
                // so file names can be appended.
                BusinessApp.PercLOG = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                // Ini path, company and login all come from configuration parameters.
                BusinessApp.PercIni = cDatabase.pGetParValue("CFGPathAPI");
                BusinessApp.Empresa = cDatabase.pGetParValue("CFGEmpresa");
                BusinessApp.Login = cDatabase.pGetParValue("CFGToPCUserName");

                string sPass = cDatabase.pGetParValue("CFGToPCPassword");
                string sDecPass;
                // A value prefixed with "ENCRYPTED:" is decrypted from the text after the prefix,
                // using cDatabase's key values. Any other value is passed through as it is.
                if (cStrings.sysLeft(sPass, "ENCRYPTED:".Length) == "ENCRYPTED:")
                {
                    cEncryption.Decrypt_MSS(cStrings.sysMiddle(sPass, "ENCRYPTED:".Length), cDatabase.sEncryptionPassword, cDatabase.sEncryptionExtraKey, out sDecPass, out sMsg);
                    // se for encriptada tem a palavra ENCRYPTED: e a palavra chae
                    BusinessApp.Password = sDecPass;
                }
                else // se o password não estiver encriptado
                    BusinessApp.Password = sPass;

                // API debug mode is switched on for every session.
                BusinessApp.set_Api_Debug(true);

                // A non-zero code from Iniciar is put into the message, for example "Erro a
                // inicializar API (5)".
                int iRes = BusinessApp.Iniciar();
                if (iRes != 0)
                {
                    sMsg = "Erro a inicializar API (" + iRes + ")";
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                sMsg = exc.Message;
                return false;
            }
        }
        // -------------------------------------------
        // FAZER O CALCULO DA % DE DESCONTO (Faturas a fornecedores)
        // -------------------------------------------
        private static decimal pCalDesc(string sStrDesc)
        {
            // The count of discount parts is taken from the "+" splits of the original text.
            int iTNum = sStrDesc.Split('+').Length;
            // Commas become dots before each part is converted.
            string sStrNum = sStrDesc.Replace(",", ".");
            decimal dtot = 1;

            // Each part is applied to what is left of the price, using a 1-based index into the
            // "+" parts.
            for (int i = 1; i <= iTNum; i++)
                dtot = dtot * (100 - cConversions.sysStringToDecimal(cStrings.sysExtractString(sStrNum, i, "+"))) / 100;

            // Example: "10+5" gives 0.90 × 0.95 = 0.855, which becomes 100 − 85.5 = 14.5.
            dtot = 100 - dtot * 100;

            // The rate is rounded to 4 decimals before it is stored in TaxaDesconto.
            return Math.Round(dtot, 4);

        }
        // -------------------------------------------
        // Get Taxas de desconto
        // -------------------------------------------
        private static string pGetArtTaxa(string sArtigo)
        {
            // código do artigo da taxa associada ao artigo, "" quando não tem
            BusinessArtigos = new SageBGCOApi10.Artigos();
            // A failed read returns "" rather than throwing. pDocumento then treats "" as a
            // missing fee article.
            if (BusinessArtigos.Ler(sArtigo, "") != 0)
                return "";

            // This read replaces whatever object BusinessArtigos held before.
            return BusinessArtigos.ArtigoTaxa;
        }
        // -------------------------------------------
        // Tabela nextar de documentos verificar se existe
        // Tipo de documento banccario a apartir do código do meio pagamento
        // -------------------------------------------
        private static string pGetPagDocBan(string sCodPag, DataTable dtTipoDocBanNxt)
        {
            // The code is quoted with sysQuotedStr before it goes into the Select filter on
            // CODIGO.
            DataRow[] drs = dtTipoDocBanNxt.Select("CODIGO= " + cStrings.sysQuotedStr(sCodPag));

            // No match returns "". pDocumento and pRecibo then set an empty bank document type.
            if (drs.Length == 0)
            {
                return "";
            }
            else
            {
                // The first match wins when CODIGO appears more than once.
                DataRow dr = drs[0];

                if (dr != null)
                    return dr["DOCBAN"].ToString();
                else
                    return "";
            }


        }
        // -------------------------------------------
        // Gravar Recibo (API)
        // -------------------------------------------
        public static Boolean pRecibo(
                                        DataRow dtRCC,
                                        DataRow[] dtRCL,
                                        DataRow[] dtRCP,
                                        DataTable dtRCI,
                                        DataTable dtTipoDocBanNxt,
                                        DataRow drCurrentSalesman,
                                        string sMoeda,
                                        out string sMsg)
        {

            // The return value is derived from sMsg, so it starts empty.
            sMsg = "";
            try
            {
                DataRow drDocument;

                // A row from the DCC table is a commercial document routed to the receipt method,
                // and it is rejected.
                if (dtRCC.Table.TableName == "DCC")
                    throw new Exception("Erro de conferência de categoria de documento. Existem documentos configurados com categoria de Recibo");

                // pDocumento's type lookup is reused here, keyed by RCCTPD.
                drDocument = cDriver.pGetDocumentByMSSCode(dtRCC["RCCTPD"].ToString(), out sMsg);
                BusinessDocFinanceiro = new SageBGCOApi10.DocumentoFinanceiro();

                // The key is type, number, series, and the first four characters of RCCDTA as the
                // year. A result of 0 means the receipt exists.
                int iRet = BusinessDocFinanceiro.Ler(drDocument["DOCERP"].ToString(),
                                                     cConversions.sysStringToInt(dtRCC["RCCNDC"].ToString()),
                                                     (short)cConversions.sysStringToInt(dtRCC["RCCSER"].ToString()),
                                                     (short)cConversions.sysStringToInt(cStrings.sysLeft(dtRCC["RCCDTA"].ToString(), 4)),
                                                     ""
                                                     );


                // An existing receipt flagged RCCANU "S" is removed and no new one is built. Any
                // other existing receipt aborts with "Recibo já existe".
                if (iRet == 0)
                {
                    // eliminar
                    // ---------------------------------------
                    if (dtRCC["RCCANU"].ToString() == "S")
                    {
                        if (BusinessDocFinanceiro.Remover() != 0)
                            throw new Exception("Erro a anular o recibo (" + BusinessDocFinanceiro.UltimaMensagem() + ")");
                        // The field is cleared right after removal. The finally block would also
                        // clear it.
                        BusinessDocFinanceiro = null;
                    }
                    else
                        // existe e tem a mesma data do mss ( alterar)
                        throw new Exception("Recibo já existe");

                }
                else
                {
                    // cabeçalho
                    // -------------------------------------------
                    BusinessDocFinanceiro.cab.TipoDocumento = drDocument["DOCERP"].ToString();
                    BusinessDocFinanceiro.cab.Serie = (short)cConversions.sysStringToInt(dtRCC["RCCSER"].ToString());
                    BusinessDocFinanceiro.cab.NumeroDocumento = cConversions.sysStringToInt(dtRCC["RCCNDC"].ToString());
                    BusinessDocFinanceiro.cab.Ano = (short)cConversions.sysStringToInt(cStrings.sysLeft(dtRCC["RCCDTA"].ToString(), 4));
                    BusinessDocFinanceiro.cab.Data = cConversions.sysMSSDateToDateTime(dtRCC["RCCDTA"].ToString()).ToShortDateString();
                    BusinessDocFinanceiro.cab.Sector = drCurrentSalesman["USRSeccao"].ToString();
                    // The currency comes from the sMoeda argument, unlike pDocumento, which reads
                    // CFGMoedaDefault.
                    BusinessDocFinanceiro.cab.Moeda = sMoeda;
                    BusinessDocFinanceiro.cab.Terceiro = dtRCC["RCCCLI"].ToString();
                    // The receipt's third-party type is fixed at 2, per the existing inline
                    // comment.
                    BusinessDocFinanceiro.cab.TipoTerceiro = 2; // cliente

                    // banco
                    BusinessDocFinanceiro.cab.AgenciaEmpresa = "";
                    // Bank fields start empty, so a receipt without a positive payment carries no
                    // bank data.
                    BusinessDocFinanceiro.cab.ContaBncEmpresa = "";
                    BusinessDocFinanceiro.cab.BancoEmpresa = "";
                    BusinessDocFinanceiro.cab.PracaBanco = "";
                    BusinessDocFinanceiro.cab.Banco = "";
                    BusinessDocFinanceiro.cab.NoDocBancario = "";


                    // pagamento
                    if (dtRCP != null)
                        if (dtRCP.Length != 0)
                        {
                            // Only the first payment row is used, as in pDocumento.
                            DataRow drRCP = dtRCP[0];

                            BusinessDocFinanceiro.cab.ModoDePagamento = drRCP["RCPTIP"].ToString();

                            // pagamentos com valor
                            if (cConversions.sysStringToDecimal(drRCP["RCPVLC"].ToString()) > 0)
                            {
                                // Company bank, branch and account come from configuration.
                                // PracaBanco is set from USRpraca twice, with the same value each
                                // time.
                                BusinessDocFinanceiro.cab.PracaBanco = drCurrentSalesman["USRpraca"].ToString();
                                BusinessDocFinanceiro.cab.AgenciaEmpresa = cDatabase.pGetParValue("CFGBalcaoEmp");
                                BusinessDocFinanceiro.cab.ContaBncEmpresa = cDatabase.pGetParValue("CFGNContaEmp");
                                BusinessDocFinanceiro.cab.BancoEmpresa = cDatabase.pGetParValue("CFGBancoEmp");
                                BusinessDocFinanceiro.cab.PracaBanco = drCurrentSalesman["USRpraca"].ToString();

                                BusinessDocFinanceiro.cab.Banco = drRCP["RCPBAN"].ToString();
                                BusinessDocFinanceiro.cab.NoDocBancario = drRCP["RCPNMC"].ToString();
                                BusinessDocFinanceiro.cab.TpDocMvBnc = pGetPagDocBan(drRCP["RCPTIP"].ToString(), dtTipoDocBanNxt);

                                // An empty RCPDTC leaves DataValor as "".
                                if (drRCP["RCPDTC"].ToString() == "")
                                    BusinessDocFinanceiro.cab.DataValor = "";
                                else
                                    BusinessDocFinanceiro.cab.DataValor = cConversions.sysMSSDateToDateTime(drRCP["RCPDTC"].ToString()).ToShortDateString();

                            }
                            // pagamentos à consignação
                            else
                                BusinessDocFinanceiro.cab.TpDocMvBnc = "";
                        }


                    // lnhas
                    // -------------------------------------------
                    decimal dTotaliPag;
                    decimal dTotaliPag1;
                    decimal ddes;
                    string sDoc;

                    // dTotaliPag is the part of the receipt total RCCVLR still to be assigned, and
                    // dTotaliPag1 is the part of the discount RCCVLD still to be assigned.
                    dTotaliPag = cConversions.sysStringToDecimal(dtRCC["RCCVLR"].ToString());
                    dTotaliPag1 = cConversions.sysStringToDecimal(dtRCC["RCCVLD"].ToString());

                    foreach (DataRow drRCL in dtRCL)
                    {
                        // An unknown MSS type falls back to the raw RCLDOT code as the settled
                        // document type.
                        DataRow drDoc = cDriver.pGetDocumentByMSSCode(drRCL["RCLDOT"].ToString(), out sMsg);
                        if (drDoc == null)
                            sDoc = drRCL["RCLDOT"].ToString();
                        else
                            sDoc = drDoc["DOCERP"].ToString();

                        sMsg = "";

                        // criar a linha de liquidação
                        BusinessDocFinanceiroLin = new SageBGCOApi10.DocumentosCcLin();
                        BusinessDocFinanceiroLin.TipoDocumentoLiq = sDoc;
                        BusinessDocFinanceiroLin.SerieDoLiquidado = (short)cConversions.sysStringToInt(drRCL["RCLDOS"].ToString());
                        // Series and number identify the document being settled, and its year is
                        // set further down.
                        BusinessDocFinanceiroLin.NumeroDocumentoLiq = cConversions.sysStringToInt(drRCL["RCLDON"].ToString());

                        // calcular o valor de desconto para pronto pagamento
                        if (cConversions.sysStringToDecimal(drRCL["RCLVLR"].ToString()) < 0)
                        {
                            // When this line's value equals the total still unassigned, it takes
                            // all the remaining discount. Otherwise it gets RCCTXD percent of its
                            // absolute value.
                            if (dTotaliPag == cConversions.sysStringToDecimal(drRCL["RCLVLR"].ToString()))
                                ddes = dTotaliPag1;
                            else
                            {
                                ddes = cConversions.sysStringToDecimal(drRCL["RCLVLR"].ToString()) * (-1);
                                ddes = ddes * cConversions.sysStringToDecimal(dtRCC["RCCTXD"].ToString()) / 100;
                            }

                            // ValorPago is the line value less the discount, with the sign
                            // flipped. For a line of -50 at RCCTXD 2 the discount is 50 * 2 / 100
                            // = 1, so ValorPago is (-50 + 1) * -1 = 49 and ValorDesconto stays
                            // positive.
                            BusinessDocFinanceiroLin.ValorPago = (cConversions.sysStringToDecimal(drRCL["RCLVLR"].ToString()) + ddes) * (-1);
                        }
                        else
                        {
                            if (dTotaliPag == cConversions.sysStringToDecimal(drRCL["RCLVLR"].ToString()))
                                ddes = dTotaliPag1;
                            else
                            {
                                ddes = cConversions.sysStringToDecimal(drRCL["RCLVLR"].ToString());
                                ddes = ddes * cConversions.sysStringToDecimal(dtRCC["RCCTXD"].ToString()) / 100;
                            }

                            BusinessDocFinanceiroLin.ValorPago = cConversions.sysStringToDecimal(drRCL["RCLVLR"].ToString()) - ddes;
                        }

                        // Both running totals drop by this line's share, so the last matching line
                        // absorbs any rounding in the discount.
                        dTotaliPag1 = dTotaliPag1 - ddes;
                        dTotaliPag = dTotaliPag - cConversions.sysStringToDecimal(drRCL["RCLVLR"].ToString());

                        // The settled document's year is the first four characters of RCLDDO.
                        BusinessDocFinanceiroLin.Anol = (short)cConversions.sysStringToInt(cStrings.sysLeft(drRCL["RCLDDO"].ToString(), 4));
                        BusinessDocFinanceiroLin.ValorDesconto = ddes;


                        // A rejected line aborts the whole receipt, with UltimaMensagem.
                        iRet = BusinessDocFinanceiro.AdicionaLinha(BusinessDocFinanceiroLin);
                        if (iRet != 0)
                            throw new Exception("Erro ao adicionar linha do recibo (" + BusinessDocFinanceiro.UltimaMensagem() + ")");


                        BusinessDocFinanceiroLin = null;
                    }



                    // validar
                    // -------------------------------------------
                    if (BusinessDocFinanceiro.Validar(0) != 0)
                        throw new Exception("Erro ao validar recibo (" + BusinessDocFinanceiro.UltimaMensagem() + ")");


                    // inserir
                    // -------------------------------------------
                    iRet = BusinessDocFinanceiro.Inserir();

                    // A cancelled receipt is inserted and then removed, just like cancelled
                    // commercial documents.
                    if (iRet == 0)
                    {
                        // anular documento caso seja um anulado
                        if (dtRCC["RCCANU"].ToString() == "S")
                        {
                            iRet = BusinessDocFinanceiro.Remover();
                            if (iRet != 0)
                                throw new Exception("Erro a anular o recibo (" + BusinessDocFinanceiro.UltimaMensagem() + ")");

                        }
                        // documenos contabilisticos
                        else if (drDocument["DOCLigaContab"].ToString() == "1")
                        {
                            // With DOCLigaContab "1", the accounting document is built from the
                            // inserted receipt. Validation or insertion errors abort with their
                            // message.
                            BusinessDocContab = new SageBGCOApi10.DocumentoContabilistico();
                            BusinessDocContab.DocumentoFinanceiro(BusinessDocFinanceiro);
                            iRet = BusinessDocContab.Validar(0);
                            if (iRet == 0)
                            {
                                iRet = BusinessDocContab.Inserir();
                                if (iRet != 0)
                                    throw new Exception("Erro ao inserir documento na contabilidade (" + BusinessDocContab.UltimaMensagem() + ")");

                            }
                            else
                                throw new Exception("Erro ao validar documento na contabilidade (" + BusinessDocContab.UltimaMensagem() + ")");

                            BusinessDocContab = null;
                        }
                    }
                    else
                        throw new Exception("Erro ao inserir recibo (" + BusinessDocFinanceiro.AllLogFileMessages + ")");
                }
            }
            catch (Exception exc)
            {
                // Any thrown error ends here, and only its message is kept.
                sMsg = exc.Message;
            }
            finally
            {
                // Only the accounting, receipt line and receipt header fields are cleared.
                if (BusinessDocContab != null)
                    BusinessDocContab = null;

                if (BusinessDocFinanceiroLin != null)
                    BusinessDocFinanceiroLin = null;

                if (BusinessDocFinanceiro != null)
                    BusinessDocFinanceiro = null;
            }

            // True only when no error left text in sMsg.
            return sMsg == "";
        }
        // -------------------------------------------
        // Disposal da aplicação do SAGE 
       // -------------------------------------------
        public static void pDisposeAPI()
        {
            // Calling this before pInitAPI, or a second time, does nothing because the field is
            // null. After Terminar, pInitAPI must run again before any save method.
            if (BusinessApp != null)
            {
                BusinessApp.Terminar();
                BusinessApp = null;
            }
        }

    }
}
