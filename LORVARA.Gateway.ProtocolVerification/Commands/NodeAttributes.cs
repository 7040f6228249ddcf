/*
 * Groups a node's attribute checks under one Attributes result, with two children that run in
 * order: one checks each attribute the node has, then one checks each attribute the rules require.
 */
using System.Collections.Generic;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class NodeAttributes : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }

        public NodeAttributes(CommandBase parent, NodeToCheck nodeToCheck) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(ValidationType.Attributes));
        }

        protected override List<CommandBase> CreateChildValidations()
        {
            // List order sets the order of their results under the group.
            return new List<CommandBase>
            {
                new NodeAttributesExisting(this, this.NodeToCheck),
                new NodeAttributesRequired(this, this.NodeToCheck)
            };
        }
    }
}
