/*
 * Declares the COM interface for a financial document. Through it, callers replace or read the cab
 * object, pass a document key to Ler, add line objects, and call Inserir, Remover and Validar.
 * Each call returns an int or short result or a BSTR message, and all work happens in the COM
 * object.
 */
namespace SageBGCOApi10
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("C971DF0A-0F33-4EE1-9109-05CC06A7F0D1"), TypeIdentifier]
    public interface _DocumentoFinanceiro
    {
        [DispId(0x40030000)]
        SageBGCOData10.DLDocumentosCcCab cab { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030000)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030000)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// FichXML may be omitted, and the compiler then inserts its empty-string default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030007)]
        int Ler([In, MarshalAs(UnmanagedType.BStr)] string Tipodoc, [In] int NumDoc, [In] short Serie, [In] short Ano, [In, MarshalAs(UnmanagedType.BStr)] string FichXML="");
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030008)]
        short AdicionaLinha([In, MarshalAs(UnmanagedType.Interface)] DocumentosCcLin Linha);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string UltimaMensagem();
        /// <summary>
        /// Read-only, with no setter declared; the value comes back as a BSTR converted to a .NET
        /// string.
        /// </summary>
        [DispId(0x68030000)]
        string AllLogFileMessages { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030000)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030012)]
        int Inserir();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030017)]
        int Remover();
        /// <summary>
        /// Operacao is optional and has no declared default, so C# callers that omit it pass 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030019)]
        short Validar([In, Optional] short Operacao);
    }
}
