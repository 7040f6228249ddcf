/*
 * Attribute text is parsed case-sensitively into these members, so the lowercase names must stay
 * as they are.
 */
namespace LORVARA.Gateway.ProtocolVerification.Parameters.Build
{
    internal enum BuildMessageItemAltId
    {
        none,
        date
    }
}
