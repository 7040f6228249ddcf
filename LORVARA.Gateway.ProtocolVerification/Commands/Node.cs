/*
 * Validates one node. If no rule definition matched it, a single NodeNotAllowed child reports the
 * failure. Otherwise it checks the node's attributes and then its child nodes, and through Nodes
 * and NodesExisting the walk recurses into every child node.
 */
using System.Collections.Generic;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class Node : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }

        /// <param name="parent"></param>
        /// <param name="nodeToCheck"></param>
        public Node(CommandBase parent, NodeToCheck nodeToCheck) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(nodeToCheck));
        }

        protected override List<CommandBase> CreateChildValidations()
        {
            List<CommandBase> validations = new List<CommandBase>();

            // A null rule definition skips the attribute and child checks, which read that
            // definition.
            if (this.NodeToCheck.RulesDefinedNode == null)
            {
                validations.Add(new NodeNotAllowed(this, this.NodeToCheck));
            }
            else
            {
                validations.Add(new NodeAttributes(this, this.NodeToCheck));
                validations.Add(new Nodes(this, this.NodeToCheck));
            }

            return validations;
        }
    }
}
