/*
 * Builds a tree that mirrors a protocol XML document, pairing each element with its rule
 * definition and linking it to user-supplied build message items and pre-population sources. The
 * public constructors delegate to a private one. It resolves the node's rule, finds the entity
 * root, then recursively builds children for the elements the rule allows, so each child sees its
 * parent's rule and entity root already set. The classification properties (table, date, hidden,
 * dynamic id) read the entity root and branch on the protocol type, throwing for any other type.
 * The build message and pre-pop lookups run last because they depend on those classifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using LORVARA.Gateway.ProtocolVerification.Parameters.Build;
using LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules;
using LORVARA.Gateway.ProtocolVerification.Utility;

namespace LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck
{
	internal class NodeToCheck
	{
		public UserInputParameters UserInputParameters { get; private set; }
		public IXmlLineInfo LineInfo { get; private set; }
		public NodeToCheck ParentNodeToCheck { get; private set; }
		public RulesDefinedNode RulesDefinedNode { get; private set; }
		public string Name { get; private set; }
		public IEnumerable<AttributeToCheck> AttributesToCheck { get; private set; }
		public IEnumerable<NodeToCheck> ChildNodesToCheck { get; private set; }
		public string TypeAttr { get; private set; }
		public string IdAttr { get; private set; }
		/// <summary>
		/// Known id prefix such as admin or fpadmin, or null when the id starts with none of them;
		/// see GetIdPrefix.
		/// </summary>
		public string IdAttrPrefix { get; private set; }
		public string ObjectAttr { get; private set; }
		public string PropertyAttr { get; private set; }
		public BuildMessageItem BuildMessageItem { get; private set; }
		/// <summary>
		/// Null, not empty, when this node is not an entity root or has no object attribute.
		/// </summary>
		public IEnumerable<PrePopFromSource> PrePopFromSourceItemConsiderObjectOnly { get; private set; }
		public PrePopFromSource PrePopFromSourceItem { get; private set; }

		/// <summary>
		/// Nearest node at or above this one whose rule marks it as an entity root, or null if
		/// there is none. Every classification property below reads it.
		/// </summary>
		public NodeToCheck EntityRoot { get; set; }

		/// <summary>
		/// InteractiveForms tables are recognised by element name, and Original tables by the
		/// question type attribute.
		/// </summary>
		public bool IsAnyTableQuestion
		{
			get
			{
				switch(UserInputParameters.Rules.RulesForProtocolType.ProtocolType)
				{
					case ProtocolType.InteractiveForms_1_0:
						return EntityRoot != null && (new[] {"dataTableInput", "layoutTable"}.Contains(EntityRoot.Name));
					case ProtocolType.Original:
						return EntityRoot != null && (new[] {"table", "dynaTable", "giDynaTable"}.Contains(EntityRoot.TypeAttr));
					default:
						throw new Exception("Unknown protocol type");
				}
			}
		}

		public bool IsBasicTable
		{
			get
			{
				switch(UserInputParameters.Rules.RulesForProtocolType.ProtocolType)
				{
					case ProtocolType.InteractiveForms_1_0:
						return EntityRoot != null && EntityRoot.Name.Equals("layoutTable");
					case ProtocolType.Original:
						return EntityRoot != null && EntityRoot.TypeAttr != null && EntityRoot.TypeAttr.Equals("table");
					default:
						throw new Exception("Unknown protocol type");
				}
			}
		}

		/// <summary>
		/// For example, an entity root id of admin_3 has the prefix admin, so this node and the
		/// nodes below it count as dynamic.
		/// </summary>
		public bool IsDynamicId
		{
			get { return EntityRoot != null && !string.IsNullOrWhiteSpace(EntityRoot.IdAttrPrefix); }
		}

		/// <summary>
		/// Every prefix listed here is also in GetIdPrefix, so a generic id is always a dynamic one
		/// too.
		/// </summary>
		public bool IsGenericId
		{
			get { return EntityRoot != null && (new[] {"fpadmin", "structadmin", "protresponse", "retrnreason"}.Contains(EntityRoot.IdAttrPrefix)); }
		}

		public bool IsDateQuestion
		{
			get
			{
				switch(UserInputParameters.Rules.RulesForProtocolType.ProtocolType)
				{
					case ProtocolType.InteractiveForms_1_0:
						return EntityRoot != null && EntityRoot.Name.Equals("dateInput");
					case ProtocolType.Original:
						return EntityRoot != null && EntityRoot.TypeAttr != null && EntityRoot.TypeAttr.Equals("date");
					default:
						throw new Exception("Unknown protocol type");
				}
			}
		}

		public bool IsGenericDynaTable
		{
			get
			{
				switch(UserInputParameters.Rules.RulesForProtocolType.ProtocolType)
				{
					case ProtocolType.InteractiveForms_1_0:
						// For InteractiveForms this holds only for a dataTableInput entity root
						// with a generic id prefix.
						return IsGenericId && !IsBasicTable && IsAnyTableQuestion;
					case ProtocolType.Original:
						return EntityRoot != null && EntityRoot.TypeAttr != null && EntityRoot.TypeAttr.Equals("giDynaTable");
					default:
						throw new Exception("Unknown protocol type");
				}
			}
		}

		public bool IsFieldQuestion
		{
			get { return !IsAnyTableQuestion && !IsDateQuestion; }
		}

		public bool IsHiddenField
		{
			get
			{
				switch(UserInputParameters.Rules.RulesForProtocolType.ProtocolType)
				{
					case ProtocolType.InteractiveForms_1_0:
						return false;
					case ProtocolType.Original:
						return EntityRoot != null && IsFieldQuestion && EntityRoot.TypeAttr != null && EntityRoot.TypeAttr.Equals("hidden");
					default:
						throw new Exception("Unknown protocol type");
				}
			}
		}

		private NodeToCheck(UserInputParameters userInputParameters, XElement nodeToCheck, NodeToCheck parentNodeToCheck, RulesForProtocolType rulesForProtocolType)
		{
			UserInputParameters = userInputParameters;
			LineInfo = nodeToCheck;
			ParentNodeToCheck = parentNodeToCheck;
			Name = nodeToCheck.Name.ToString();
			TypeAttr = GetType(nodeToCheck);
			IdAttr = GetId(nodeToCheck);
			IdAttrPrefix = GetIdPrefix(IdAttr);
			ObjectAttr = GetObjectAttr(nodeToCheck, UserInputParameters.Rules.RulesForProtocolType.ProtocolType);
			PropertyAttr = GetPropertyAttr(nodeToCheck, UserInputParameters.Rules.RulesForProtocolType.ProtocolType);

			// A root node looks up its rule by name and type through the cache, while a child
			// takes its rule from the parent's allowed children. Blank types are passed as null.
			// Children are only built when the parent has a rule, so
			// ParentNodeToCheck.RulesDefinedNode is set whenever the second branch runs.
			RulesDefinedNode = ParentNodeToCheck == null
				? RulesDefinedNode.FindAndCache(rulesForProtocolType, Name, string.IsNullOrWhiteSpace(TypeAttr) ? null : TypeAttr, false)
				: ParentNodeToCheck.RulesDefinedNode.FindFromChildrenAllowed(Name, string.IsNullOrWhiteSpace(TypeAttr) ? null : TypeAttr);

			AttributesToCheck = nodeToCheck.Attributes().Select(n => new AttributeToCheck(n)).ToList();

			// Must come after the rule lookup and before the children are built, because
			// FindEntityRoot reads RulesDefinedNode and each child inherits this node's
			// EntityRoot.
			EntityRoot = FindEntityRoot();

			ChildNodesToCheck = FindAllDescendantNodesToCheck(nodeToCheck);

			// From here on, the lookups depend on EntityRoot and the classifications derived from
			// it.
			BuildMessageItem = FindBuildMessageItem();

			PrePopFromSourceItemConsiderObjectOnly = FindPrePopFromSourceItem_ConsiderObjectOnly();
			// Reads PrePopFromSourceItemConsiderObjectOnly, so it must be assigned second.
			PrePopFromSourceItem = FindPrePopFromSourceItem();
		}

		public NodeToCheck(UserInputParameters userInputParameters, XElement nodeToCheck)
			: this(userInputParameters, nodeToCheck, null, userInputParameters.Rules.RulesForProtocolType)
		{
		}

		public NodeToCheck(UserInputParameters userInputParameters, XElement nodeToCheck, NodeToCheck parentNodeToCheck)
			: this(userInputParameters, nodeToCheck, parentNodeToCheck, parentNodeToCheck.RulesDefinedNode.RulesForProtocolType)
		{
		}

		/// <summary>
		/// Counts the nodes in this subtree whose non-blank id equals nodeToCheck's id, excluding
		/// nodeToCheck itself by reference. For example, if nodeToCheck and two other descendants
		/// all have the id q1, calling this on the root returns 2.
		/// </summary>
		public int ChildrenSharingId(NodeToCheck nodeToCheck)
		{
			int sameIdNodeCount = 0;
			if (!ReferenceEquals(this, nodeToCheck))
			{
				sameIdNodeCount = string.IsNullOrWhiteSpace(nodeToCheck.IdAttr) || string.IsNullOrWhiteSpace(IdAttr) || !IdAttr.Equals(nodeToCheck.IdAttr) ? 0 : 1;
			}

			if (ChildNodesToCheck != null)
			{
				sameIdNodeCount += ChildNodesToCheck.Sum(o => o.ChildrenSharingId(nodeToCheck));
			}

			return sameIdNodeCount;
		}

		private static string GetType(XElement node)
		{
			// Only question elements yield a type; any other element gives null even when it has a
			// type attribute.
			return node.Name.LocalName.Equals("question") ? node.GetValueOrDefault("type") : null;
		}

		private static string GetId(XElement node)
		{
			return node.GetValueOrDefault("id");
		}

		private static string GetPrePopObject(XElement node)
		{
			return node.GetValueOrDefault("prePopObject");
		}

		private static string GetPrePopProperty(XElement node)
		{
			return node.GetValueOrDefault("prePopProperty");
		}

		private static string GetObject(XElement node)
		{
			return node.GetValueOrDefault("object");
		}

		private static string GetProperty(XElement node)
		{
			return node.GetValueOrDefault("property");
		}

		private static string GetIdPrefix(string id)
		{
			var prefixList = new[]
				{
					"admin", "structadmin", "fpadmin", "retrnreason", "investigation", "examination", "protresponse", "verification"
				};
			// Returns the first listed prefix that is followed by an underscore, so structadmin_12
			// gives structadmin. The underscore keeps admin from matching structadmin_12.
			return string.IsNullOrWhiteSpace(id) ? null : prefixList.FirstOrDefault(n => id.StartsWith(n + "_"));
		}

		private static string GetObjectAttr(XElement nodeToCheck, ProtocolType protocolType)
		{
			switch(protocolType)
			{
				case ProtocolType.InteractiveForms_1_0:
					return GetPrePopObject(nodeToCheck);
				case ProtocolType.Original:
					return GetObject(nodeToCheck);
				default:
					throw new Exception("Unknown protocol type");
			}
		}

		private static string GetPropertyAttr(XElement nodeToCheck, ProtocolType protocolType)
		{
			switch(protocolType)
			{
				case ProtocolType.InteractiveForms_1_0:
					return GetPrePopProperty(nodeToCheck);
				case ProtocolType.Original:
					return GetProperty(nodeToCheck);
				default:
					throw new Exception("Unknown protocol type");
			}
		}

		private NodeToCheck FindEntityRoot()
		{
			// Otherwise the node inherits its parent's EntityRoot, which the parent set before
			// building its children.
			return RulesDefinedNode != null && RulesDefinedNode.IsEntityRoot ? this : (ParentNodeToCheck == null ? null : ParentNodeToCheck.EntityRoot);
		}

		private IEnumerable<NodeToCheck> FindAllDescendantNodesToCheck(XElement nodeToCheck)
		{
			var descendants = new List<NodeToCheck>();

			// A node with no rule, or a rule with no allowed children, gets no child nodes.
			if (RulesDefinedNode != null && RulesDefinedNode.RulesChildrenAllowed != null)
			{
				foreach (var chRulesDefinedNode in RulesDefinedNode.RulesChildrenAllowed)
				{
					IEnumerable<XElement> chNodes = null;
					// AllowedDescendants searches all depths, AllowedChildren searches only direct
					// children, and Undefined adds nothing.
					switch(RulesDefinedNode.DescendantCheck)
					{
						case DescendantCheck.AllowedDescendants:
							chNodes = nodeToCheck.Descendants(chRulesDefinedNode.Name);
							break;
						case DescendantCheck.AllowedChildren:
							chNodes = nodeToCheck.Elements(chRulesDefinedNode.Name);
							break;
						case DescendantCheck.Undefined:
							break;
						default:
							throw new Exception("Unknown descendant check option");
					}

					if (chNodes != null)
					{
						chNodes = chNodes.Where(n => RulesDefinedNode.RulesChildrenAllowedNames.Contains(n.Name.ToString()));

						// A rule with a SubType takes only question elements of that type. A rule
						// without one takes only elements whose type is null or blank.
						chNodes = !string.IsNullOrWhiteSpace(chRulesDefinedNode.SubType) ? chNodes.Where(n => GetType(n) != null && GetType(n).Equals(chRulesDefinedNode.SubType)) : chNodes.Where(n => string.IsNullOrWhiteSpace(GetType(n)));
						descendants.AddRange(chNodes.Select(n => new NodeToCheck(UserInputParameters, n, this)).ToList());
					}
				}
			}

			return descendants;
		}

		/// <summary>
		/// Picks the expected item type from this node's classification and returns the first
		/// matching user item. Returns null when there is no entity root id or no item matches.
		/// </summary>
		private BuildMessageItem FindBuildMessageItem()
		{
			IEnumerable<BuildMessageItem> bmis = null;

			if (EntityRoot != null && !string.IsNullOrWhiteSpace(EntityRoot.IdAttr))
			{
				BuildMessageItemType bmiType;
				var altId = BuildMessageItemAltId.none;

				if (!IsAnyTableQuestion)
				{
					if (IsDynamicId)
					{
						bmiType = BuildMessageItemType.group;
						// Only date questions with a generic id prefix are narrowed to items whose
						// AltId is date.
						altId = (IsDateQuestion && IsGenericId ? BuildMessageItemAltId.date : BuildMessageItemAltId.none);
					}
					else
					{
						bmiType = IsHiddenField ? BuildMessageItemType.hidden : BuildMessageItemType.field;
					}
				}
				else
				{
					if (IsDynamicId || IsGenericDynaTable)
					{
						bmiType = BuildMessageItemType.tablegroup;
					}
					else
					{
						bmiType = IsBasicTable ? BuildMessageItemType.table : BuildMessageItemType.dynatable;
					}
				}

				// An item matches on the chosen type, and when hidden was chosen a field item also
				// matches. Without an id prefix, the item id must equal IdAttr exactly; with a
				// prefix it only needs to start with it, so the prefix admin accepts admin_7.
				bmis = UserInputParameters.BuildMessageItems.Where(bmi => (bmi.Type.Equals(bmiType) || !(bmi.Type.Equals(bmiType) || bmiType != BuildMessageItemType.hidden) && bmi.Type.Equals(BuildMessageItemType.field)) && !string.IsNullOrWhiteSpace(bmi.Id) && (string.IsNullOrWhiteSpace(IdAttrPrefix) ? bmi.Id.Equals(IdAttr) : bmi.Id.StartsWith(IdAttrPrefix)));
				if (!altId.Equals(BuildMessageItemAltId.none))
				{
					bmis = bmis.Where(bmi => bmi.AltId.Equals(altId));
				}
			}

			return bmis == null ? null : bmis.FirstOrDefault();
		}

		private IEnumerable<PrePopFromSource> FindPrePopFromSourceItem_ConsiderObjectOnly()
		{
			var questionType = IsAnyTableQuestion ? PrePopFromSourceType.table : PrePopFromSourceType.field;
			// Only entity roots with an object attribute are considered. A match needs the same
			// Object and the table or field type chosen above.
			return RulesDefinedNode != null && RulesDefinedNode.IsEntityRoot && !string.IsNullOrWhiteSpace(ObjectAttr) ? UserInputParameters.PrePopsFromSource.Where(o => o.Object.Equals(ObjectAttr) && o.Type.Equals(questionType)) : null;
		}

		private PrePopFromSource FindPrePopFromSourceItem()
		{
			// Tables take the first object match, while fields need an entry with exactly one
			// property, equal to PropertyAttr.
			return PrePopFromSourceItemConsiderObjectOnly == null ? null : PrePopFromSourceItemConsiderObjectOnly.FirstOrDefault(o => IsAnyTableQuestion || o.Properties != null && o.Properties.Count == 1 && o.Properties[0].Equals(PropertyAttr));
		}
	}
}
