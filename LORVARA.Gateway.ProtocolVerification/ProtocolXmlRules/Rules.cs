/*
 * Turns the rules XML into an object tree of node definitions for one protocol type. Rules wraps a
 * RulesForProtocolType built from the shared RulesXml document. Each RulesDefinedNode describes
 * one node kind by name, sub type and entity filter, with its allowed attributes and its required
 * and optional children. Child definitions are resolved through FindAndCache, which first checks
 * the protocol type's AllRulesDefinedNodes list and otherwise builds a node from the matching
 * definition element and adds it there, so later lookups reuse it.
 */
namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Utility;

    internal class Rules
    {
        public RulesForProtocolType RulesForProtocolType { get; private set; }


        public Rules(ProtocolType protocolType)
        {
            // When the shared rules document has no root, RulesForProtocolType stays null.
            if (RulesXml.Rules.Root != null)
            {
                this.RulesForProtocolType = new RulesForProtocolType(RulesXml.Rules, protocolType);
            }
        }
    }

    internal class RulesAttributeNode
    {
        public  string                              Name             { get; private set; }
        public  RulesRequired                       Required         { get; private set; }
        public  IEnumerable<RulesValidationMode>    ValidationModes  { get; private set; }

        public RulesAttributeNode(XElement attributeNode)
        {
            this.Name =           attributeNode.GetValueOrDefault("name");
            // Required is null when the definition has no RequiredAttribute element.
            this.Required =       attributeNode.Element("RequiredAttribute") == null ? null : new RulesRequired(attributeNode.Element("RequiredAttribute"));
            // Materialized list; it is empty when there are no ValidationMode elements.
            this.ValidationModes= attributeNode.Elements("ValidationMode").Select(n => new RulesValidationMode(n)).ToList();
        }
    }

    internal class RulesDefinedNode
    {
        public  RulesForProtocolType            RulesForProtocolType          { get; set; }
        public  string                          Name                          { get; private set; }
        public  string                          SubType                       { get; private set; }
        public  ResultStructures.ResultType     UndefinedAttributeAction      { get; private set; }
        public  DescendantCheck                 DescendantCheck               { get; private set; }
        public  bool                            IsEntityRoot                  { get; private set; }
        public  string                          EntityFilter                  { get; private set; }
        public  IEnumerable<RulesAttributeNode> RulesAttributesAllowed        { get; private set; }
        public  ResultStructures.ResultType     RulesChildrenRequiredMissing  { get; private set; }
        public  IEnumerable<RulesDefinedNode>   RulesChildrenRequired         { get; private set; }
        public  IEnumerable<RulesDefinedNode>   RulesChildrenOptional         { get; private set; }
        public  IEnumerable<RulesDefinedNode>   RulesChildrenAllowed          { get; private set; }
        public  IEnumerable<string>             RulesChildrenAllowedNames     { get; private set; }


        /// <summary>
        /// SetRulesChildrenAllowed must run after both child setters, because it merges the lists
        /// they produce.
        /// </summary>
        public RulesDefinedNode(RulesForProtocolType rulesForProtocolType, XElement definitionNode)
        {
            this.RulesForProtocolType =                 rulesForProtocolType;
            this.Name =                                 RulesDefinedNode.GetName(definitionNode);
            this.SubType =                              RulesDefinedNode.GetSubType(definitionNode);
            // Defaults when the definition omits them: undefined attributes give a Warning, the
            // descendant check is Undefined and entityRoot is false.
            this.UndefinedAttributeAction =             RulesDefinedNode.GetUndefinedAttributeAction(definitionNode);
            this.DescendantCheck =                      RulesDefinedNode.GetDescendantCheck(definitionNode);
            this.IsEntityRoot =                         RulesDefinedNode.GetIsEntityRoot(definitionNode);
            this.EntityFilter =                         RulesDefinedNode.GetEntityFilter(definitionNode);
            this.RulesAttributesAllowed=                definitionNode.Elements("Attribute").Select(n => new RulesAttributeNode(n)).ToList();
            this.SetRulesChildrenRequired(definitionNode);
            this.SetRulesChildrenOptional(definitionNode);
            this.SetRulesChildrenAllowed();
        }

        /// <summary>
        /// Only the first RequiredNodes element is read. Without one, missing required children
        /// count as Fail and RulesChildrenRequired stays null.
        /// </summary>
        public void SetRulesChildrenRequired(XElement definedNode)
        {
            var rulesChildrenRequired =                 definedNode.Elements("RequiredNodes").FirstOrDefault();
            if (rulesChildrenRequired != null)
            {
                this.RulesChildrenRequiredMissing =         rulesChildrenRequired.GetValueOrDefault("resultType", ResultStructures.ResultType.Fail);
                // These lookups do not throw on an unknown definition, so the list can hold null
                // entries.
                this.RulesChildrenRequired =                rulesChildrenRequired.Elements("DefinedNode").Select(n => RulesDefinedNode.FindAndCache(this.RulesForProtocolType, n)).ToList();
            }
            else
            {
                this.RulesChildrenRequiredMissing =         ResultStructures.ResultType.Fail;
            }
        }

        public void SetRulesChildrenOptional(XElement definedNode)
        {
            // Only the first OptionalNodes element is read; without one RulesChildrenOptional
            // stays null.
            var rulesChildrenOptional =                 definedNode.Elements("OptionalNodes").FirstOrDefault();
            if (rulesChildrenOptional != null)
            {
                this.RulesChildrenOptional =                rulesChildrenOptional.Elements("DefinedNode").Select(n => RulesDefinedNode.FindAndCache(this.RulesForProtocolType, n)).ToList();
            }
        }

        /// <summary>
        /// Puts required children first and optional children after them into RulesChildrenAllowed,
        /// then builds RulesChildrenAllowedNames aligned by index, with null for each null entry.
        /// With neither group both stay null; with only one group RulesChildrenAllowed is that same
        /// list.
        /// </summary>
        public void SetRulesChildrenAllowed()
        {
            if (this.RulesChildrenRequired != null) { this.RulesChildrenAllowed = this.RulesChildrenRequired; }
            if (this.RulesChildrenOptional != null) { this.RulesChildrenAllowed = this.RulesChildrenAllowed == null ? this.RulesChildrenOptional : this.RulesChildrenAllowed.Concat(this.RulesChildrenOptional).ToList(); }
            if (this.RulesChildrenAllowed != null)  { this.RulesChildrenAllowedNames = this.RulesChildrenAllowed.Select(n => n == null ? null : n.Name).ToList(); }
        }

        public static RulesDefinedNode FindAndCache(RulesForProtocolType rulesForProtocolType, XElement definitionNode)
        {
            // Used for child references: the reference's entity filter takes part in the match,
            // and a missing definition yields null instead of an exception.
            return RulesDefinedNode.FindAndCache(rulesForProtocolType, rulesForProtocolType.AllRulesDefinedNodes, RulesDefinedNode.GetName(definitionNode), RulesDefinedNode.GetSubType(definitionNode), RulesDefinedNode.GetEntityFilter(definitionNode), throwErrorIfMissing: false);
        }

        /// <summary>
        /// The filter is passed as null, which matches any entity filter; by default an unknown
        /// name and sub type throws.
        /// </summary>
        public static RulesDefinedNode FindAndCache(RulesForProtocolType rulesForProtocolType, string name, string subType, bool throwErrorIfMissing = true)
        {
            return RulesDefinedNode.FindAndCache(rulesForProtocolType, rulesForProtocolType.AllRulesDefinedNodes, name, subType, null, throwErrorIfMissing);
        }

        public RulesDefinedNode FindFromChildrenAllowed(string name, string subType)
        {
            // Searches only this node's allowed children, with no entity-filter matching, and
            // leaves the shared cache untouched.
            return RulesDefinedNode.Find(this.RulesChildrenAllowed, name, subType);
        }

        #region Static Methods


        private static string GetName(XElement definitionNode)
        {
            return definitionNode.GetValueOrDefault("name");
        }

        private static string GetSubType(XElement definitionNode)
        {
            return definitionNode.GetValueOrDefault("subType");
        }

        private static ResultStructures.ResultType GetUndefinedAttributeAction(XElement definitionNode)
        {
            return definitionNode.GetValueOrDefault("undefinedAttributeAction", ResultStructures.ResultType.Warning);
        }

        private static DescendantCheck GetDescendantCheck(XElement definitionNode)
        {
            return definitionNode.GetValueOrDefault("descendantCheck", DescendantCheck.Undefined);
        }

        private static bool GetIsEntityRoot(XElement definitionNode)
        {
            return definitionNode.GetValueOrDefault("entityRoot", false);
        }

        private static string GetEntityFilter(XElement definitionNode)
        {
            return definitionNode.GetValueOrDefault("entityFilter");
        }

        /// <summary>
        /// Looks in the cache list first, then in the raw definition elements. A newly built node
        /// is added only after its constructor, including all of its own child lookups, has
        /// returned. For example, name Item, sub type X and no filter give the error text
        /// "Undefined node type (Item, X)".
        /// </summary>
        private static RulesDefinedNode FindAndCache(RulesForProtocolType rulesForProtocolType, IList<RulesDefinedNode> cacheList, string name, string subType, string entityFilter, bool throwErrorIfMissing = true)
        {
            var result = RulesDefinedNode.Find(cacheList, name, subType, entityFilter);
            if (result == null)
            {
                result = RulesDefinedNode.Find(rulesForProtocolType, name, subType, entityFilter);
                if (result != null)
                {
                    cacheList.Add(result);
                }
            }

            if (result == null && throwErrorIfMissing)
            {
                throw new Exception(string.Format("Undefined node type ({0}{1}{2})", name, string.IsNullOrWhiteSpace(subType) ? string.Empty : string.Format(", {0}", subType), string.IsNullOrWhiteSpace(entityFilter) ? string.Empty : string.Format(", {0}", entityFilter)));
            }

            return result;
        }

        private static RulesDefinedNode Find(IEnumerable<RulesDefinedNode> cacheList, string name, string subType, string entityFilter = null)
        {
            return cacheList.FirstOrDefault(o => RulesDefinedNode.IsMatch(name, subType, entityFilter, o.Name, o.SubType, o.EntityFilter));
        }

        private static RulesDefinedNode Find(RulesForProtocolType rulesForProtocolType, string name, string subType, string entityFilter = null)
        {
            // Takes the first matching element in AllRulesDefinedNodesXElements, and each call
            // constructs a new node from it.
            var foundNode = rulesForProtocolType.AllRulesDefinedNodesXElements.FirstOrDefault(n => RulesDefinedNode.IsMatch(name, subType, entityFilter, RulesDefinedNode.GetName(n), RulesDefinedNode.GetSubType(n), RulesDefinedNode.GetEntityFilter(n)));
            return foundNode == null ? null : new RulesDefinedNode(rulesForProtocolType, foundNode);
        }

        /// <summary>
        /// The name must be non-null and equal. Sub types match when both are null or equal; a null
        /// on only one side never matches. A null search filter matches any node. Otherwise the
        /// node's filter is read as a semicolon list: "B" matches "A;B" but not a null filter, and
        /// an empty or blank search also matches a node that has no filter.
        /// </summary>
        private static bool IsMatch(string searchName, string searchType, string searchEntityFilter, string checkName, string checkType, string checkEntityFilter)
        {
            return checkName != null && checkName.Equals(searchName) && ((checkType == null && searchType == null) || (checkType != null && checkType.Equals(searchType))) && (searchEntityFilter == null || (searchEntityFilter != null && ((checkEntityFilter == null && string.IsNullOrWhiteSpace(searchEntityFilter)) || (checkEntityFilter != null && checkEntityFilter.Split(';').Contains(searchEntityFilter)))));
        }
        #endregion
    }
}
