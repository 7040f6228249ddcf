/*
 * Creates one NodeAttributeExisting command per attribute found on the node, grouped under an
 * Existing result.
 */
using System.Collections.Generic;
using System.Linq;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class NodeAttributesExisting : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }

        public NodeAttributesExisting(CommandBase parent, NodeToCheck nodeToCheck) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(ValidationType.Existing));
        }

        protected override List<CommandBase> CreateChildValidations()
        {
            // A null attribute list yields no children and leaves the group result empty. Cast is
            // needed because a list of the derived type is not a List<CommandBase>.
            return this.NodeToCheck.AttributesToCheck == null ? new List<CommandBase>() : this.NodeToCheck.AttributesToCheck.Select(o => new NodeAttributeExisting(this, NodeToCheck, o)).Cast<CommandBase>().ToList();
        }
    }
}
