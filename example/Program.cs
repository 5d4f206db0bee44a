// Exemplo: faz o papel do chamador da biblioteca. Lê um ficheiro MSS (DataSet XML: USR, CLI, DCC,
// DCL, DCT, DCP, RCC, RCL, RCP e BAN, os tipos de documento bancário) e envia tudo pelo
// cSAGEBusiness, uma linha por chamada. Uso: dotnet run --project example [-- ficheiro.xml]
using MSSDatabase;
using MSSDriver;
using MSSDUtils;
using MSSSageBussiness;
using System;
using System.Data;
using System.IO;

string sFicheiro = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "exemplo.xml");
DataSet ds = new DataSet();
ds.ReadXml(sFicheiro);
DataRow drUSR = ds.Tables["USR"].Rows[0];
string sMsg;

// as linhas de uma tabela que pertencem ao documento (tipo, série, número)
DataRow[] Filhas(string sTabela, string sPrefixo, string sTpd, string sSer, string sNdc)
{
    if (ds.Tables[sTabela] == null)
        return new DataRow[0];

    return ds.Tables[sTabela].Select(sPrefixo + "TPD = " + cStrings.sysQuotedStr(sTpd) + " AND " + sPrefixo + "SER = " + cStrings.sysQuotedStr(sSer) + " AND " + sPrefixo + "NDC = " + cStrings.sysQuotedStr(sNdc));
}

void Mostrar(string sEnviado, bool bOk, string sMsgRes)
{
    Console.WriteLine(sEnviado + ": " + (bOk ? "ok" : sMsgRes));
}

bool bInit = cSAGEBusiness.pInitAPI(out sMsg);
Mostrar("pInitAPI", bInit, sMsg);
if (!bInit)
    return 1;

foreach (DataRow drCLI in ds.Tables["CLI"].Rows)
{
    string sCod = drCLI["CLICOD"].ToString();
    if (sCod.StartsWith("F."))
        Mostrar("pFornecedor " + sCod + " (" + drCLI["CLINOM"] + ")", cSAGEBusiness.pFornecedor(drCLI, drUSR, out sMsg), sMsg);
    else
        Mostrar("pCliente " + sCod + " (" + drCLI["CLINOM"] + ")", cSAGEBusiness.pCliente(drCLI, drUSR, out sMsg), sMsg);
}

foreach (DataRow drDCC in ds.Tables["DCC"]?.Rows ?? new DataTable().Rows)
{
    string sTpd = drDCC["DCCTPD"].ToString(), sSer = drDCC["DCCSER"].ToString(), sNdc = drDCC["DCCNDC"].ToString();
    DataRow drDoc = cDriver.pGetDocumentByMSSCode(sTpd, out sMsg);
    string sCategoria = drDoc == null ? "" : drDoc["DOCCateg"].ToString();

    bool bOk = cSAGEBusiness.pDocumento(drDCC, Filhas("DCL", "DCL", sTpd, sSer, sNdc), ds.Tables["DCT"], null,
                                        Filhas("DCP", "DCP", sTpd, sSer, sNdc), ds.Tables["BAN"], drUSR, sCategoria, out sMsg);
    Mostrar("pDocumento " + sTpd + " " + sSer + "/" + sNdc + " (" + drDCC["DCCCLI"] + ", total " + drDCC["DCCTDC"] + ")", bOk, sMsg);
}

foreach (DataRow drRCC in ds.Tables["RCC"]?.Rows ?? new DataTable().Rows)
{
    string sTpd = drRCC["RCCTPD"].ToString(), sSer = drRCC["RCCSER"].ToString(), sNdc = drRCC["RCCNDC"].ToString();

    bool bOk = cSAGEBusiness.pRecibo(drRCC, Filhas("RCL", "RCL", sTpd, sSer, sNdc), Filhas("RCP", "RCP", sTpd, sSer, sNdc), null,
                                     ds.Tables["BAN"], drUSR, cDatabase.pGetParValue("CFGMoedaDefault"), out sMsg);
    Mostrar("pRecibo " + sTpd + " " + sSer + "/" + sNdc + " (" + drRCC["RCCCLI"] + ", valor " + drRCC["RCCVLR"] + ")", bOk, sMsg);
}

cSAGEBusiness.pDisposeAPI();
Console.WriteLine("pDisposeAPI: ok");
return 0;
