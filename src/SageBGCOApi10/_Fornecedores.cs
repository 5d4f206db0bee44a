/*
 * Declares, for COM interop, a record-style interface whose string properties and one currency
 * property each have a getter and a setter. It also has five methods that return an int or short
 * result or a BSTR message. A caller sets or reads the properties on a COM object that implements
 * the interface, and the runtime forwards each access to that object. No logic runs in managed
 * code. The Guid and TypeIdentifier attributes let this embedded declaration be matched to the COM
 * type by identity rather than by assembly.
 */
namespace SageBGCOApi10
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport means there is no managed implementation. Instances come from COM, and casting a
    /// COM object to this type makes the runtime query for this Guid; the cast throws
    /// InvalidCastException if the object does not expose the interface.
    /// </summary>
    [ComImport, Guid("702D327C-B00E-4DA9-8EAD-770B5FB1BC7B"), TypeIdentifier]
    public interface _Fornecedores
    {
        /// <summary>
        /// The getter and setter share one DispId, as COM property accessors do, and differ only by
        /// invoke kind. BStr marshaling converts between .NET strings and COM BSTRs in both
        /// directions.
        /// </summary>
        [DispId(0x40030003)]
        string Codigo { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030003)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030003)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030004)]
        string Nome { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030004)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030004)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030006)]
        string Morada { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030006)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030006)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030007)]
        string LOCAL_ { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030007)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030007)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030008)]
        string CDPOST { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030008)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030008)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030009)]
        string TELEF { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030009)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030009)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x4003000a)]
        string Fax { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003000a)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003000a)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x4003000b)]
        string TELEX { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003000b)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003000b)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x4003000c)]
        string NIB { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003000c)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003000c)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The dispatch ids are not contiguous. Each one must stay exactly as declared, because
        /// late-bound calls find members by these numbers.
        /// </summary>
        [DispId(0x40030010)]
        string REGVCT { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030010)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030010)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030014)]
        string REGIVA { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030014)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030014)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030015)]
        string NCONTR { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030015)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030015)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030016)]
        string OBSERV { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030016)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030016)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030017)]
        string Moeda { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030017)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030017)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The identifier contains a non-ASCII letter, which C# accepts, so callers must spell it
        /// with that exact character.
        /// </summary>
        [DispId(0x4003001c)]
        string PAÍS { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003001c)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003001c)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030025)]
        string DESCCO { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030025)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030025)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Marshaled as OLE CURRENCY, a 64-bit integer scaled by 10,000, so 1234.5 crosses as
        /// 12345000. Values are kept to four decimal places, and amounts beyond about ±922 trillion
        /// cannot be converted.
        /// </summary>
        [DispId(0x40030028)]
        decimal PLAFON { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030028)] [return: MarshalAs(UnmanagedType.Currency)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030028)] [param: In, MarshalAs(UnmanagedType.Currency)] set; }
        [DispId(0x40030029)]
        string Email { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030029)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40030029)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x4003002d)]
        string SitioDaEmpresa { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003002d)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4003002d)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Cod is passed as a BSTR. FichXML may be omitted, in which case the C# compiler inserts
        /// the empty-string default at the call site. The int result comes from the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030027)]
        int Ler([In, MarshalAs(UnmanagedType.BStr)] string Cod, [In, MarshalAs(UnmanagedType.BStr)] string FichXML="");
        /// <summary>
        /// Inserir and Alterar take no parameters, so any data they use must already be held by the
        /// COM object, for example through the properties set on the same instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030028)]
        int Inserir();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030029)]
        int Alterar();
        /// <summary>
        /// Operacao is passed by reference, so the COM object can change it and the caller sees the
        /// new value. For COM interfaces, C# lets a caller omit it or pass it without ref. In that
        /// case a temporary holding 0 is used, and any change the COM object makes is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003002c)]
        short Validar([In, Out, Optional] ref short Operacao);
        /// <summary>
        /// The BSTR result is converted to a .NET string, and the marshaler frees the native copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030030)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string UltimaMensagem();
    }
}
