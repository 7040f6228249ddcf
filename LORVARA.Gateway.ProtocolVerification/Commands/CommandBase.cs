/*
 * Runs a tree of validation commands: Validate first runs a command's own check, then builds its
 * child commands and validates each in turn, giving a depth-first walk. Each child constructor
 * takes its parent, copies the parent's input parameters and adds its own result under the
 * parent's result. The result tree therefore mirrors the command tree and fills in as the walk
 * proceeds.
 */
using System.Collections.Generic;
using System.Linq;
using LORVARA.Gateway.ProtocolVerification.Parameters;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    /// <summary>
    /// Base object used as a classes.
    /// </summary>
    internal abstract class CommandBase
    {
        protected internal UserInputParameters UserInputParameters { get; protected set; }

        protected internal CommandBase Parent { get; private set; }

        private List<CommandBase> ChildValidations { get; set; }

        protected internal ValidationResult ValidationResult { get; set; }

        #region Constructors

        protected internal CommandBase(UserInputParameters userInputParameters)
        {
            this.UserInputParameters = userInputParameters;
        }

        /// <summary>
        /// Chains to the other constructor with the parent's parameters, so a null parent throws
        /// here; only the root command is built without a parent.
        /// </summary>
        protected internal CommandBase(CommandBase parent) : this(parent.UserInputParameters)
        {
            this.Parent = parent;
        }

        #endregion Constructors

        #region Methods

        internal ValidationResult Validate()
        {
            this.MyValidation();

            // Children are built only after this command's own check has run, and their
            // constructors attach their results at once.
            this.ChildValidations = this.CreateChildValidations();

            // ToList forces the lazy Select to run. The returned list is discarded because each
            // child writes into the shared result tree.
            this.ChildValidations.Select(command => command.Validate()).ToList();

            return this.ValidationResult;
        }

        #region Optional Overrides

        /// <summary>
        /// Should be ovveriden if validation is to be done.
        /// </summary>
        protected virtual void MyValidation()
        {
        }

        /// <summary>
        /// Should be overridden if validation has children.
        /// </summary>
        /// <returns></returns>
        protected virtual List<CommandBase> CreateChildValidations()
        {
            return new List<CommandBase>();
        }

        #endregion Optional Overrides

        #endregion Methods
    }
}
