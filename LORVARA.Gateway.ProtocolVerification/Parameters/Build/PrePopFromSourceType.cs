/*
 * Holds two source kinds, field or table, which are parsed case-sensitively from attribute text.
 */
namespace LORVARA.Gateway.ProtocolVerification.Parameters.Build
{
    internal enum PrePopFromSourceType { field, table }

}
