/*
 * Creates one NodeAttributeRequired command for every attribute rule that has a Required setting,
 * grouped under a Required result.
 */
using System.Collections.Generic;
using System.Linq;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class NodeAttributesRequired : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }

        public NodeAttributesRequired(CommandBase parent, NodeToCheck nodeToCheck) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(ValidationType.Required));
        }

        protected override List<CommandBase> CreateChildValidations()
        {
            // Relies on RulesDefinedNode being set, which holds because Node builds NodeAttributes
            // only when it is non-null. Rules with null Required are skipped; for example, three
            // rules with one required give one child.
            return
                this.NodeToCheck.RulesDefinedNode.RulesAttributesAllowed.Where(o => o.Required != null)
                    .Select(o => new NodeAttributeRequired(this, NodeToCheck, o)).Cast<CommandBase>().ToList();
        }
    }
}
