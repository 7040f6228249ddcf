/*
 * Groups a node's child-node checks under one Nodes result. It first validates each actual child
 * recursively and then checks that every required child is present.
 */
using System.Collections.Generic;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class Nodes : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }

        public Nodes(CommandBase parent, NodeToCheck nodeToCheck) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(ValidationType.Nodes));
        }

        protected override List<CommandBase> CreateChildValidations()
        {
            // Existing runs before Required, so each child's whole subtree is validated and
            // recorded before the required-child results.
            return new List<CommandBase>
            {
                new NodesExisting(this, this.NodeToCheck),
                new NodesRequired(this, this.NodeToCheck)
            };
        }
    }
}
