/*
 * Holds the result type that a required-node rule reports, read from the element's resultType
 * setting and defaulting to Fail when none is found.
 */
namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{
    using System.Xml.Linq;
    using LORVARA.Gateway.ProtocolVerification.ResultStructures;
    using LORVARA.Gateway.ProtocolVerification.Utility;

    internal class RulesRequired
    {
        public ResultType ResultType { get; private set; }

        public RulesRequired(XElement requiredNode)
        {
            this.ResultType = requiredNode.GetValueOrDefault("resultType", ResultType.Fail);
        }
    }
}
