/*
 * Checks one attribute present on a node. The attribute's result is set to Fail when the node has
 * no rule definition; otherwise it collects the results ValidateAttribute returns for that
 * attribute.
 */
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class NodeAttributeExisting : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }
        private AttributeToCheck AttributeToCheck { get; set; }

        public NodeAttributeExisting(CommandBase parent, NodeToCheck nodeToCheck, AttributeToCheck attributeToCheck) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.AttributeToCheck = attributeToCheck;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(attributeToCheck));
        }

        protected override void MyValidation()
        {
            if (NodeToCheck.RulesDefinedNode == null)
            {
                this.ValidationResult.SetResult(ResultType.Fail, "Node not allowed");
            }
            else
            {
                // The returned results are appended beneath this attribute's result rather than
                // set on it directly.
                this.ValidationResult.ValidationResults.AddRange(ValidateAttribute.Validate(this.UserInputParameters, NodeToCheck, AttributeToCheck));
            }
        }
    }
}
