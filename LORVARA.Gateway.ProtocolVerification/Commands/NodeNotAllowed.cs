/*
 * Reports a node that no rule definition matches, always setting Fail with a message naming the
 * node and, when present, its type attribute.
 */
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class NodeNotAllowed : CommandBase
    {
        private NodeToCheck NodeToCheck { get; set; }

        public NodeNotAllowed(CommandBase parent, NodeToCheck nodeToCheck) : base(parent)
        {
            this.NodeToCheck = nodeToCheck;
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(nodeToCheck));
        }

        protected override void MyValidation()
        {
            // For a node named Field with type attribute text, the message ends in "Field, text".
            // A blank or whitespace type attribute leaves just "Field".
            this.ValidationResult.SetResult(ResultType.Fail, string.Format("No suitable validation definition found: {0}{1}", NodeToCheck.Name, string.IsNullOrWhiteSpace(NodeToCheck.TypeAttr) ? string.Empty : string.Format(", {0}", NodeToCheck.TypeAttr)));
        }
    }
}
