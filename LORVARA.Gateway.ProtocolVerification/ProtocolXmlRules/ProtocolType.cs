/*
 * Names must equal the protocol type string joined to the version, with its dots turned into
 * underscores.
 */
namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{
    internal enum ProtocolType
    {
        Original,
        InteractiveForms_1_0
    }
}
