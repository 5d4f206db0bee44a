/*
 * Declares a COM interface whose DocumentoComercial and DocumentoFinanceiro methods each take a
 * document object by reference, alongside Inserir, UltimaMensagem and Validar; every call is
 * forwarded to the COM object.
 */
namespace SageBGCOApi10
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("B16AA2B3-6DF2-4F05-AD2B-6B10794EE951"), TypeIdentifier]
    public interface _DocumentoContabilistico
    {
        /// <summary>
        /// Passed by reference, so the COM object may hand back a different document instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000c)]
        int DocumentoComercial([In, Out, MarshalAs(UnmanagedType.Interface)] ref SageBGCOApi10.DocumentoComercial Documento);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000e)]
        int DocumentoFinanceiro([In, Out, MarshalAs(UnmanagedType.Interface)] ref SageBGCOApi10.DocumentoFinanceiro Documento);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030011)]
        int Inserir();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030014)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string UltimaMensagem();
        /// <summary>
        /// Omitting Operacao passes 0, the declared default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030016)]
        short Validar([In] short Operacao=0);
    }
}
