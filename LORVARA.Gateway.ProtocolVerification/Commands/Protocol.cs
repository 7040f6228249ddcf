/*
 * Root of the command tree. It owns the top Protocol result, which has no parent, and when the
 * protocol XML has a root element it runs the schema check and then validates the root node.
 */
using System.Collections.Generic;
using LORVARA.Gateway.ProtocolVerification.Parameters;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    /// <remarks>
    /// Workflow:
    ///   Validate xml against schema.
    ///   Validate core node configuration.
    /// </remarks>
    internal class Protocol : CommandBase
    {
        /// <param name="userInputParameters"></param>
        public Protocol(UserInputParameters userInputParameters) : base(userInputParameters)
        {
            this.ValidationResult = ValidationResult.Create(ValidationType.Protocol);
        }

        protected override List<CommandBase> CreateChildValidations()
        {
            var validations = new List<CommandBase>();

            // With no root element, neither child is created, so Validate returns the bare
            // Protocol result with nothing beneath it.
            if (this.UserInputParameters.ProtocolXml.Root != null)
            {
                validations.Add(new ValidateAgainstSchema(this));
                validations.Add(new Node(this, this.UserInputParameters.NodeToCheck));
            }

            return validations;
        }
    }
}
