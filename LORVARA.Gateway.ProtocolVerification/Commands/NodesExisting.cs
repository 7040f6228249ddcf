/*
 * Creates a Node command for every child node, which is where validation recurses down the
 * document, grouped under an Existing result.
 */
using System.Collections.Generic;
using System.Linq;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class NodesExisting : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }

        public NodesExisting(CommandBase parent, NodeToCheck nodeToCheck) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(ValidationType.Existing));
        }

        protected override List<CommandBase> CreateChildValidations()
        {
            // A null child list ends the recursion at this node with an empty group. Cast turns
            // the Node list into a List<CommandBase>.
            return this.NodeToCheck.ChildNodesToCheck == null ? new List<CommandBase>() : this.NodeToCheck.ChildNodesToCheck.Select(o => new Node(this, o)).Cast<CommandBase>().ToList();
        }
    }
}
