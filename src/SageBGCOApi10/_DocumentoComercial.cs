/*
 * Declares the COM interface for a commercial document that .NET code calls through interop; no
 * logic runs in managed code, and each member access is forwarded to the COM object behind it.
 * Callers can read or replace the cab and Bancos objects, set Origem and read a currency total.
 * The methods pass line and lot objects or document keys to the COM object and get back int or
 * short results or BSTR messages. The Guid and TypeIdentifier attributes let this embedded
 * declaration be matched to the COM type by identity rather than by assembly.
 */
namespace SageBGCOApi10
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("5504897C-DC4E-4111-A8D8-5E6434CE08B2"), TypeIdentifier]
    public interface _DocumentoComercial
    {
        /// <summary>
        /// The getter and setter share one DispId, as COM property accessors do, and differ only by
        /// invoke kind; the object crosses as an interface pointer.
        /// </summary>
        [DispId(0x40030006)]
        SageBGCOData10.DLDocumentosGcCab cab { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030006)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030006)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// Write-only: no getter is declared, so callers can set the origin but never read it back
        /// through this interface. The enum crosses as its int value.
        /// </summary>
        [DispId(0x6803003f)]
        SageBGCOApi10.eOrigemDocumento Origem { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803003f)] set; }
        /// <summary>
        /// Read-only. It is marshaled as OLE CURRENCY, a 64-bit integer scaled by 10,000, so a
        /// total of 99.95 crosses as 999500.
        /// </summary>
        [DispId(0x6803002b)]
        decimal TotalDocumentoComIVA { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803002b)] [return: MarshalAs(UnmanagedType.Currency)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030065)]
        short AdicionaLote([In, MarshalAs(UnmanagedType.Interface)] LotesLinha Lote);
        /// <summary>
        /// FichXML may be left out, and the C# compiler then supplies the empty-string default at
        /// the call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003006c)]
        int Ler([In, MarshalAs(UnmanagedType.BStr)] string Tipodoc, [In] int NumDoc, [In] short Serie, [In] short Ano, [In, MarshalAs(UnmanagedType.BStr)] string FichXML="");
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003006d)]
        short AdicionaLinha([In, MarshalAs(UnmanagedType.Interface)] DocumentosGcLin Linha);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003006f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string UltimaMensagem();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030070)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string UltimoErro();
        /// <summary>
        /// VeioRecalculaCabecalho is passed by reference, so the COM object can change it and the
        /// caller sees the new value. If a caller omits it, a temporary holding false is used and
        /// any change is lost.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030073)]
        void CalculaTotaisCabecalho([In, Optional, DefaultParameterValue(false)] bool DocumentoOriginal, [In, Out, Optional, DefaultParameterValue(false)] ref bool VeioRecalculaCabecalho);
        /// <summary>
        /// NovaLinha is passed by reference, so the COM object may fill it in or replace the line
        /// object the caller holds. Each of the seven flags defaults to true when it is omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030079)]
        short SugereValoresLin([In, Out, MarshalAs(UnmanagedType.Interface)] ref DocumentosGcLin NovaLinha, [In, Out, Optional, DefaultParameterValue(true)] ref bool SugereUnidade, [In, Out, Optional, DefaultParameterValue(true)] ref bool SugereData, [In, Out, Optional, DefaultParameterValue(true)] ref bool SugereDescricao, [In, Out, Optional, DefaultParameterValue(true)] ref bool SugereQuantidade, [In, Out, Optional, DefaultParameterValue(true)] ref bool SugerePrUnit, [In, Out, Optional, DefaultParameterValue(true)] ref bool SugereDesconto, [In, Out, Optional, DefaultParameterValue(true)] ref bool SugereIva);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030087)]
        int Inserir();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003008e)]
        int Remover();
        /// <summary>
        /// When Operacao is omitted, C# passes default(short), which is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030097)]
        short Validar([In, Optional] short Operacao);
        [DispId(0x68030012)]
        Bancos Bancos { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030012)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030012)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }
}
