/*
 * Creates one NodeRequired command for each child the node's rule definition requires, grouped
 * under a Required result.
 */
using System.Collections.Generic;
using System.Linq;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class NodesRequired : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }

        public NodesRequired(CommandBase parent, NodeToCheck nodeToCheck) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(ValidationType.Required));
        }

        protected override List<CommandBase> CreateChildValidations()
        {
            // A missing required-children list leaves the group empty. The rule definition itself
            // must be present, which holds because Node builds Nodes only when it is.
            if (NodeToCheck.RulesDefinedNode.RulesChildrenRequired == null)
            {
                return new List<CommandBase>();
            }

            return NodeToCheck.RulesDefinedNode.RulesChildrenRequired.Select(o => new NodeRequired(this, NodeToCheck, o)).Cast<CommandBase>().ToList();
        }
    }
}
