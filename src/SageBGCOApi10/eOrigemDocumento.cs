/*
 * Declares a COM-equivalent enum with four int values; its default, zero, is NaoIndicado.
 */
namespace SageBGCOApi10
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("937D3A45-2332-46A9-A116-7A9F8CEC22BD"), TypeIdentifier("d307e235-dda0-4641-9edd-cc7e5900bd83", "SageBGCOApi10.eOrigemDocumento")]
    public enum eOrigemDocumento
    {
        Finalizado = 2,
        NaoAplicavel = 1,
        NaoIndicado = 0,
        Preparacao = 3
    }
}
