/*
 * Parsed case-sensitively from attribute text; Undefined is the zero member, so it is the default
 * value.
 */
namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{
    internal enum DescendantCheck
    {
        Undefined,
        AllowedChildren,
        AllowedDescendants
    }
}
