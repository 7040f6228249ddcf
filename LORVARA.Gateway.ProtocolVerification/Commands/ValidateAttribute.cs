/*
 * Checks one attribute of a parsed protocol node against the rules entries that allow an attribute
 * with that name, and returns a list of validation results. Validate finds the matching rule
 * attribute entries on the node's rules definition. If there are none, it reports the node's
 * undefined-attribute action; otherwise ValidateAttributeProcess runs each entry's validation
 * modes by dispatching on CheckType to one private check per mode. Each check yields one result:
 * Pass, or the mode's configured ResultType, sometimes with a message. The checks read the node,
 * its entity root, parent and siblings, its build message item, its pre-population data and the
 * user input values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORVARA.Gateway.ProtocolVerification.Parameters;
using LORVARA.Gateway.ProtocolVerification.Parameters.Build;
using LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck;
using LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal static class ValidateAttribute
    {
        public static IEnumerable<ValidationResult> Validate(UserInputParameters userInputParameters, NodeToCheck nodeToCheck, AttributeToCheck attributeToCheck)
        {
            var result = new List<ValidationResult>();

            // Names are matched exactly and case-sensitively, and rule entries with blank names
            // are skipped; the query is materialized once so that Any and the loop below read the
            // same list.
            IEnumerable<RulesAttributeNode> attribNodes = nodeToCheck.RulesDefinedNode.RulesAttributesAllowed
                .Where(n => !string.IsNullOrWhiteSpace(n.Name) && n.Name.Equals(attributeToCheck.Name))
                .ToList();
            if (!attribNodes.Any())
            {
                // With no matching entry, exactly one result is returned, typed by the rules
                // node's UndefinedAttributeAction with check type AttributeNotDefined.
                result.Add(ValidationResult.CreateAndSet(nodeToCheck.RulesDefinedNode.UndefinedAttributeAction, CheckType.AttributeNotDefined));
            }
            else
            {
                // If several rule entries share the attribute's name, each one contributes its own
                // results, appended in rules order.
                foreach (RulesAttributeNode attribNode in attribNodes)
                {
                    result.AddRange(ValidateAttributeProcess(userInputParameters, nodeToCheck, attributeToCheck, attribNode.ValidationModes));
                }
            }

            return result;
        }
        
        /// <summary>
        /// Returns one result per validation mode, in mode order; an empty mode list gives an empty
        /// result list.
        /// </summary>
        private static IEnumerable<ValidationResult> ValidateAttributeProcess(UserInputParameters userInputParameters, NodeToCheck nodeToCheck, AttributeToCheck attributeToCheck, IEnumerable<RulesValidationMode> validationModes)
        {
            var result = new List<ValidationResult>();
            foreach (RulesValidationMode validationMode in validationModes)
            {
                switch (validationMode.CheckType)
                {
                    case CheckType.Deprecated:
                        result.Add(CheckDeprecated(validationMode));
                        break;
                    case CheckType.NotRecommended:
                        result.Add(CheckNotRecommended(validationMode));
                        break;
                    case CheckType.HasValue:
                        result.Add(CheckHasValue(attributeToCheck, validationMode));
                        break;
                    case CheckType.IsBoolean:
                        result.Add(CheckIsBoolean(attributeToCheck, validationMode));
                        break;
                    case CheckType.IsNumeric:
                        result.Add(CheckIsNumeric(attributeToCheck, validationMode));
                        break;
                    case CheckType.IsSpecifiedValue:
                        result.Add(CheckIsSpecifiedValue(attributeToCheck, validationMode));
                        break;
                    case CheckType.IsUserInputValue:
                        result.Add(CheckIsUserInputValue(userInputParameters, attributeToCheck, validationMode));
                        break;
                    case CheckType.IsQuestionIdAllowed:
                        result.Add(CheckIsQuestionIdAllowed(nodeToCheck, validationMode));
                        break;
                    case CheckType.IsQuestionIdUnique:
                        result.Add(CheckIsQuestionIdUnique(userInputParameters, nodeToCheck, validationMode));
                        break;
                    case CheckType.OtherAttributeValueRequired:
                        result.Add(CheckOtherAttributeValue(nodeToCheck, validationMode, otherAttributeRequried: true));
                        break;
                    case CheckType.OtherAttributeValueOptional:
                        result.Add(CheckOtherAttributeValue(nodeToCheck, validationMode, otherAttributeRequried: false));
                        break;
                    // The field and table variants share one check each: both object kinds go to
                    // CheckPrePopObject and both property kinds to CheckPrePopProperty.
                    case CheckType.PrePopObjectField:
                        result.Add(CheckPrePopObject(nodeToCheck, validationMode));
                        break;
                    case CheckType.PrePopPropertyField:
                        result.Add(CheckPrePopProperty(nodeToCheck, validationMode));
                        break;
                    case CheckType.PrePopObjectTable:
                        result.Add(CheckPrePopObject(nodeToCheck, validationMode));
                        break;
                    case CheckType.PrePopPropertyTable:
                        result.Add(CheckPrePopProperty(nodeToCheck, validationMode));
                        break;
                    case CheckType.IsColumnIdAllowed:
                        result.Add(CheckIsColumnIdAllowed(nodeToCheck, validationMode));
                        break;
                    case CheckType.IsColumnIdUnique:
                        result.Add(CheckIsColumnIdUnique(nodeToCheck, validationMode));
                        break;
                    default:
                        // Any CheckType without a case here ends validation with an exception
                        // instead of being skipped, so a new CheckType needs a case added here.
                        throw new Exception($"Unknown validation mode: {validationMode.CheckType.ToString()}");
                }
            }
            return result;
        }

        /// <summary>
        /// Deprecated and NotRecommended do not look at the value: the attribute being present is
        /// enough to yield the configured result type.
        /// </summary>
        private static ValidationResult CheckDeprecated(    RulesValidationMode validationMode)
        {
            return ValidationResult.CreateAndSet(validationMode.ResultType, validationMode.CheckType);
        }
        private static ValidationResult CheckNotRecommended(RulesValidationMode validationMode)
        {
            return ValidationResult.CreateAndSet(validationMode.ResultType, validationMode.CheckType);
        }
        private static ValidationResult CheckHasValue(AttributeToCheck attributeToCheck, RulesValidationMode validationMode)
        {
            // Blank means null, empty or whitespace only, so a value of "  " gets the configured
            // type and "0" passes.
            ResultType rt = string.IsNullOrWhiteSpace(attributeToCheck.Value) ? validationMode.ResultType : ResultType.Pass;
            return ValidationResult.CreateAndSet(rt, validationMode.CheckType);
        }
        private static ValidationResult CheckIsBoolean(AttributeToCheck attributeToCheck, RulesValidationMode validationMode)
        {
            // The match ignores case through ToLower: "True" and "FALSE" pass, while "1", "yes"
            // and " true" (no trimming) get the configured type.
            ResultType rt = (new string[] { "true", "false" }).Contains(attributeToCheck.Value.ToLower()) ? ResultType.Pass : validationMode.ResultType;
            return ValidationResult.CreateAndSet(rt, validationMode.CheckType);
        }
        private static ValidationResult CheckIsNumeric(AttributeToCheck attributeToCheck, RulesValidationMode validationMode)
        {
            int integer;
            // int.TryParse accepts only 32-bit integers: "42" and "-7" pass, but "3.5", "" and
            // "3000000000" (beyond Int32 range) get the configured type.
            ResultType rt = int.TryParse(attributeToCheck.Value.ToLower(), out integer) ? ResultType.Pass : validationMode.ResultType;
            return ValidationResult.CreateAndSet(rt, validationMode.CheckType);
        }
        private static ValidationResult CheckIsSpecifiedValue(AttributeToCheck attributeToCheck, RulesValidationMode validationMode)
        {
            // When the mode has no AllowedValues, no value can pass.
            ResultType rt = validationMode.AllowedValues != null && validationMode.AllowedValues.Contains(attributeToCheck.Value) ? ResultType.Pass : validationMode.ResultType;
            return ValidationResult.CreateAndSet(rt, validationMode.CheckType);
        }
        private static ValidationResult CheckIsUserInputValue(UserInputParameters userInputParameters, AttributeToCheck attributeToCheck, RulesValidationMode validationMode)
        {
            // The mode's UserInputValue names a key in UserInputValues; if the name is blank or
            // the key is absent, the expected value stays null. Equals(null) is then false, so the
            // check fails and the message reads "Expected: " with nothing after it.
            string value = !string.IsNullOrWhiteSpace(validationMode.UserInputValue) && userInputParameters.UserInputValues.ContainsKey(validationMode.UserInputValue)
                ? userInputParameters.UserInputValues[validationMode.UserInputValue]
                : null;
            ResultType rt = attributeToCheck.Value.Equals(value) ? ResultType.Pass : validationMode.ResultType;
            return ValidationResult.CreateAndSet(rt, validationMode.CheckType, $"Expected: {value}");
        }
        private static ValidationResult CheckIsQuestionIdAllowed(NodeToCheck nodeToCheck, RulesValidationMode validationMode)
        {
            // Passes only when a build message item is attached to the node; the attribute value
            // itself is not examined.
            ResultType rt = nodeToCheck.BuildMessageItem != null ? ResultType.Pass : validationMode.ResultType;
            return ValidationResult.CreateAndSet(rt, validationMode.CheckType);
        }
        private static ValidationResult CheckIsQuestionIdUnique(UserInputParameters userInputParameters, NodeToCheck nodeToCheck, RulesValidationMode validationMode)
        {
            // Passes when the entity root has an id and ChildrenSharingId, called on the top-level
            // node from the user input parameters, counts zero other users of it; a missing id
            // fails whatever the count.
            ResultType rt = (nodeToCheck.EntityRoot.IdAttr != null && userInputParameters.NodeToCheck.ChildrenSharingId(nodeToCheck.EntityRoot) == 0) ? ResultType.Pass : validationMode.ResultType;
            return ValidationResult.CreateAndSet(rt, validationMode.CheckType);
        }
        private static ValidationResult CheckOtherAttributeValue(NodeToCheck nodeToCheck, RulesValidationMode validationMode, bool otherAttributeRequried)
        {
            ValidationResult result;
            // OtherAttr is a key/value pair; this finds the first attribute on the same node whose
            // name equals the key.
            AttributeToCheck attribute = nodeToCheck.AttributesToCheck.FirstOrDefault(o => o.Name.Equals(validationMode.OtherAttr.Key));
            if (attribute == null)
            {
                // When the other attribute is absent, the required mode fails with the configured
                // type and the optional mode passes.
                result = otherAttributeRequried ?
                    ValidationResult.CreateAndSet(validationMode.ResultType, validationMode.CheckType, $"{validationMode.OtherAttr.Key} must be present")
                    : ValidationResult.CreateAndSet(ResultType.Pass, validationMode.CheckType, $"{validationMode.OtherAttr.Key} is OK to be missing");
            }
            else
            {
                // When the other attribute is present, both modes pass only on an exact match with
                // OtherAttr.Value, so "optional" relaxes only the absence case.
                result = attribute.Value.Equals(validationMode.OtherAttr.Value) ?
                    ValidationResult.CreateAndSet(ResultType.Pass, validationMode.CheckType, $"attribute {validationMode.OtherAttr.Key} has the expected value {validationMode.OtherAttr.Value}")
                    : ValidationResult.CreateAndSet(validationMode.ResultType, validationMode.CheckType, $"{validationMode.OtherAttr.Key} must equal {validationMode.OtherAttr.Value}");
            }
            return result;
        }
        private static ValidationResult CheckPrePopObject(NodeToCheck nodeToCheck, RulesValidationMode validationMode)
        {
            // Fails only when the node has no PrePopFromSourceItem and its object-only collection
            // exists but is empty; a null collection or a non-empty one passes.
            ResultType rt = (nodeToCheck.PrePopFromSourceItem != null || nodeToCheck.PrePopFromSourceItemConsiderObjectOnly == null || nodeToCheck.PrePopFromSourceItemConsiderObjectOnly.Count() != 0) ? ResultType.Pass : validationMode.ResultType;
            return ValidationResult.CreateAndSet(rt, validationMode.CheckType);
        }
        private static ValidationResult CheckPrePopProperty(NodeToCheck nodeToCheck, RulesValidationMode validationMode)
        {
            // Outcomes are checked in this order. First, if the entity root has no
            // PrePopFromSourceItem and the node's object-only collection is non-null and empty, it
            // fails with "object value not allowed". Next, if the root has no item or the item's
            // Properties lacks the node's PropertyAttr, it fails naming the property and object.
            // Otherwise it passes. This check reads the item from EntityRoot, whereas
            // CheckPrePopObject reads it from the node itself.
            return nodeToCheck.EntityRoot.PrePopFromSourceItem == null && nodeToCheck.PrePopFromSourceItemConsiderObjectOnly != null && nodeToCheck.PrePopFromSourceItemConsiderObjectOnly.Count() == 0 ? ValidationResult.CreateAndSet(validationMode.ResultType, validationMode.CheckType, "PrePopulation object value not allowed") : nodeToCheck.EntityRoot.PrePopFromSourceItem == null || !nodeToCheck.EntityRoot.PrePopFromSourceItem.Properties.Contains(nodeToCheck.PropertyAttr) ? ValidationResult.CreateAndSet(validationMode.ResultType, validationMode.CheckType, string.Format("'{0}' is not allowed with object '{1}'", nodeToCheck.PropertyAttr, nodeToCheck.EntityRoot.ObjectAttr)) : ValidationResult.CreateAndSet(ResultType.Pass, validationMode.CheckType, string.Format("'{0}' is allowed with object '{1}'", nodeToCheck.PropertyAttr, nodeToCheck.EntityRoot.ObjectAttr));
        }
        private static ValidationResult CheckIsColumnIdAllowed(NodeToCheck nodeToCheck, RulesValidationMode validationMode)
        {
            ResultType result;
            // Precedence is a SiblingCheckOnlyWhen entry for this node's id first, then generic
            // dyna tables, then the build message item of the entity root.
            if (validationMode.SiblingCheckOnlyWhen != null && validationMode.SiblingCheckOnlyWhen.ContainsKey(nodeToCheck.IdAttr))
            {
                string siblingCheck = validationMode.SiblingCheckOnlyWhen[nodeToCheck.IdAttr];
                // Passes when some sibling under the same parent has a non-blank id equal to the
                // mapped id; for example, with the map {"B":"A"}, a node with id "B" passes only
                // if a sibling with id "A" exists.
                result = (nodeToCheck.ParentNodeToCheck.ChildNodesToCheck.Where(n => !string.IsNullOrWhiteSpace(n.IdAttr))
                    .FirstOrDefault(n => n.IdAttr.Equals(siblingCheck)) != null) ? ResultType.Pass : validationMode.ResultType;
            }
            else if (nodeToCheck.IsGenericDynaTable)
            {
                // Inside a generic dyna table, any column id is accepted.
                result = ResultType.Pass;
            }
            else
            {
                BuildMessageItem buildMessageItem = nodeToCheck.EntityRoot == null ? null : nodeToCheck.EntityRoot.BuildMessageItem;
                if (buildMessageItem != null && buildMessageItem.Action != null && buildMessageItem.Action.IsIdRowToInfoValue)
                {
                    // For a RowInfoToValue action, the id itself is not checked: only the item
                    // type decides, and tablegroup, table and dynatable pass.
                    result = (new BuildMessageItemType[]
                        {
                            BuildMessageItemType.tablegroup,
                            BuildMessageItemType.table,
                            BuildMessageItemType.dynatable
                        }).Contains(buildMessageItem.Type) ? ResultType.Pass : validationMode.ResultType;
                }
                else
                {
                    // Otherwise the node's id must appear among the ValueIds of the schema type
                    // mapper linked to the action; a missing entity root, item, action or mapper
                    // gives the configured type.
                    SchemaTypeMapper schemaTypeMapper = buildMessageItem == null || buildMessageItem.Action == null ? null : buildMessageItem.Action.SchemaTypeMapper;
                    result = schemaTypeMapper != null && schemaTypeMapper.ValueIds.Any(o => o.Equals(nodeToCheck.IdAttr))
                        ? ResultType.Pass
                        : validationMode.ResultType;
                }
            }
            return ValidationResult.CreateAndSet(result, validationMode.CheckType);
        }
        private static ValidationResult CheckIsColumnIdUnique(NodeToCheck nodeToCheck, RulesValidationMode validationMode)
        {
            // Passes when ChildrenSharingId on the entity root counts zero other children sharing
            // this node's id.
            ResultType rt = nodeToCheck.EntityRoot.ChildrenSharingId(nodeToCheck) == 0 ? ResultType.Pass : validationMode.ResultType;
            return ValidationResult.CreateAndSet(rt, validationMode.CheckType);
        }
    }
}
