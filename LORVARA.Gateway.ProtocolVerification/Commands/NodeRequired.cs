/*
 * Checks that a child node required by the rules is among the node's children. It passes when a
 * child with the rule's name exists and otherwise sets the rule's own result type for a missing
 * child.
 */
using System.Linq;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class NodeRequired : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }

        private RulesDefinedNode RulesDefinedNode { get; set; }

        public NodeRequired(CommandBase parent, NodeToCheck nodeToCheck, RulesDefinedNode rulesDefinedNode) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.RulesDefinedNode = rulesDefinedNode;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(RulesDefinedNode));
        }

        protected override void MyValidation()
        {
            // Only the first same-named child is needed, so duplicates still pass. The lookup
            // reads ChildNodesToCheck directly, so that list must be non-null here.
            if (NodeToCheck.ChildNodesToCheck.FirstOrDefault(o => o.Name.Equals(this.RulesDefinedNode.Name)) == null)
            {
                this.ValidationResult.SetResult(RulesDefinedNode.RulesChildrenRequiredMissing, "Node not found");
            }
            else
            {
                this.ValidationResult.SetResult(ResultType.Pass, "Node exists");
            }
        }
    }
}
