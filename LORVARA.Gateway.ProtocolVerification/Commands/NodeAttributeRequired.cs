/*
 * Checks that one attribute the rules mark as required appears on the node. It passes when a
 * same-named attribute exists and otherwise uses the result type the rule itself specifies.
 */
using System.Linq;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class NodeAttributeRequired : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }
        private RulesAttributeNode RulesAttributeNode { get; set; }

        public NodeAttributeRequired(CommandBase parent, NodeToCheck nodeToCheck, RulesAttributeNode rulesAttributeNode) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.RulesAttributeNode = rulesAttributeNode;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(rulesAttributeNode));
        }

        protected override void MyValidation()
        {
            // Matching uses Name.Equals against the rule's name, and the first match is enough, so
            // duplicate attributes still count as present. Required is non-null here because
            // NodeAttributesRequired only builds this command for rules with Required set.
            if (NodeToCheck.AttributesToCheck.FirstOrDefault(o => o.Name.Equals(this.RulesAttributeNode.Name)) == null)
            {
                this.ValidationResult.SetResult(this.RulesAttributeNode.Required.ResultType, "Attribute not found");
            }
            else
            {
                this.ValidationResult.SetResult(ResultType.Pass, "Attribute exists");
            }
        }
    }
}
