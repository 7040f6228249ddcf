/*
 * Attribute text is parsed case-sensitively into these names, and text that matches none of them
 * throws.
 */
namespace LORVARA.Gateway.ProtocolVerification.Parameters.Build
{
    internal enum BuildMessageItemType
    {
        field,
        group,
        table,
        tablegroup,
        dynatable,
        hidden
    }
}
