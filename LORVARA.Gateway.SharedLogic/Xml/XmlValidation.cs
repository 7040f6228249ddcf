/*
 * Checks an XmlDocument against an XSD file and returns each schema problem as a typed error with
 * an XPath to where it was found. The static entry point makes a fresh instance, so the tracking
 * state belongs to one run only. Validation works on a copy of the document whose root declares
 * the target namespace as its default. While the validating reader walks that copy, the read loop
 * keeps a stack of open elements and, for each open level, the names of the children seen so far.
 * The validation callback fires inside reader.Read() and uses these stacks to build the XPath. It
 * sorts the message into a type by matching its text and throws on any message it does not
 * recognise.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using LORVARA.Gateway.SharedLogic.Exceptions;

namespace LORVARA.Gateway.SharedLogic.Xml
{
	#region XmlValidationErrorType
	public enum XmlValidationErrorType
	{
		ExtraAttribute,
		MissingAttribute,
		InvalidChild,
		MissingContent,
		TooLong,
		TooShort,
		InvalidDatatype,
		CannotContainText,
		UndeclaredId,
		UnknownError
	}
	#endregion

	#region XmlValidation
	public class XmlValidation
	{
		#region Private Members
		/// <summary>
		/// Open non-empty elements, innermost on top; enumerating a Stack yields the top first,
		/// which lets the XPath builder walk outward.
		/// </summary>
		private Stack<string> ValidationNodes { get; set; }
		/// <summary>
		/// One stack per open level holding the names of the children met so far at that level;
		/// index 0 is document level, the last entry is the level under the innermost open element.
		/// </summary>
		private List<Stack<string>> ValidationNodeChildren { get; set; } 
		private IList<XmlValidationError> ValidationErrors { get; set; } 
		#endregion

		#region ValidateEntireDocument
		/// <summary>
		/// Validates an entire document using schema validation.
		/// </summary>
		/// <param name="document">Document to validate.</param>
		/// <param name="schemaFilename">Filename of the schema to use for validation.</param>
		/// <param name="targetNamespace">The namespace.</param>
		/// <returns>Returns a generic list of validation errors.</returns>
		public static IList<XmlValidationError> ValidateEntireDocument(XmlDocument document, string schemaFilename, string targetNamespace)
		{
			// A new instance per call keeps the stacks and error list of separate validations
			// apart.
			XmlValidation validation = new XmlValidation();
			return validation.ValidateCompleteDocument(document, schemaFilename, targetNamespace);
		}

		private IList<XmlValidationError> ValidateCompleteDocument(XmlDocument document, string schemaFilename, string targetNamespace)
		{
			ValidationNodes = new Stack<string>();
			ValidationNodeChildren = new List<Stack<string>>();

			// The document level needs its stack before the root is read, so the root's name has
			// somewhere to be recorded.
			ValidationNodeChildren.Add(new Stack<string>());
			ValidationErrors = new List<XmlValidationError>();

            // create a mutable version of the document, and give it the target namespace
            XmlDocument validationDoc = XmlUtility.LoadXmlString(document.OuterXml);
            // When the copy is re-read from OuterXml, unprefixed elements then fall into
            // targetNamespace, which is the namespace the schema is registered under.
            validationDoc.DocumentElement.SetAttribute("xmlns", targetNamespace);

			XmlReaderSettings readerSettings = new XmlReaderSettings();
			readerSettings.Schemas.Add(targetNamespace, schemaFilename);
			readerSettings.ValidationType = ValidationType.Schema;
			// The handler runs during reader.Read(), before the loop below records the node being
			// read, so it sees the stacks as they stood just before that node.
			readerSettings.ValidationEventHandler += new ValidationEventHandler(ValidateCompleteDocument_CallBack);

            // create a reader based off the validation doc's outer xml, with our shiny new namespace attribute
			XmlTextReader txtReader = new XmlTextReader(new StringReader(validationDoc.OuterXml));
			txtReader.XmlResolver = null;
			XmlReader reader = XmlReader.Create(txtReader, readerSettings);

			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						// Every element, including empty ones, is counted among its parent's
						// children, so later same-named siblings get the right position.
						ValidationNodeChildren[ValidationNodeChildren.Count - 1].Push(reader.Name);
						
						// Empty elements produce no EndElement, so opening a level for them would
						// leave the stacks unbalanced.
						if (!reader.IsEmptyElement)
						{
							ValidationNodes.Push(reader.Name);
							ValidationNodeChildren.Add(new Stack<string>());
						}
						break;
					case XmlNodeType.EndElement:
						ValidationNodes.Pop();
						// Stacks compare by reference, so this removes the last level, the one
						// that belonged to the closed element.
						ValidationNodeChildren.Remove(ValidationNodeChildren[ValidationNodeChildren.Count - 1]);
						break;
				}
			}

			// An empty list means the document passed validation.
			return ValidationErrors;
		}

		private void ValidateCompleteDocument_CallBack(object sender, ValidationEventArgs args)
		{
			XmlValidationError error = new XmlValidationError();

			error.Message = args.Message;

			// The patterns are tried in order and the first match sets the type; the invalid-child
			// capture group is not used, because the name comes from the reader.
			Regex extraAttributeRegex = new Regex("The '.*' attribute is not declared");
			Regex requiredAttributeRegex = new Regex("The required attribute '.*' is missing.");
			Regex invalidChildRegex = new Regex("The element '.*' .* has invalid child element '(.*?)'");
			Regex missingContentRegex = new Regex("The element '.*' .* has incomplete content");
			Regex tooLongRegex = new Regex("The actual length is greater than the MaxLength value");
			Regex tooShortRegex = new Regex("The actual length is less than the MinLength value");
			Regex invalidDatatypeRegex = new Regex("The value '.*' is invalid according to its datatype");
			Regex undeclaredIdRegex = new Regex("Reference to undeclared ID is '.*'.");


			if (extraAttributeRegex.IsMatch(args.Message))
			{
				error.Type = XmlValidationErrorType.ExtraAttribute;
				error.XPath = ValidateCompleteDocument_GetXPath(null);
			}
			else if (requiredAttributeRegex.IsMatch(args.Message))
			{
				error.Type = XmlValidationErrorType.MissingAttribute;
				error.XPath = ValidateCompleteDocument_GetXPath(null);
			}
			else if (invalidChildRegex.IsMatch(args.Message))
			{
				error.Type = XmlValidationErrorType.InvalidChild;
				// The reader is on the offending child, which is not yet recorded, so its name is
				// passed in to end the path at that child rather than at its parent.
				error.XPath = ValidateCompleteDocument_GetXPath(((XmlReader)sender).Name);
			}
			else if (missingContentRegex.IsMatch(args.Message))
			{
				error.Type = XmlValidationErrorType.MissingContent;
				error.XPath = ValidateCompleteDocument_GetXPath(null);
			}
			else if (tooLongRegex.IsMatch(args.Message))
			{
				error.Type = XmlValidationErrorType.TooLong;
				error.XPath = ValidateCompleteDocument_GetXPath(null);
			}
			else if (tooShortRegex.IsMatch(args.Message))
			{
				error.Type = XmlValidationErrorType.TooShort;
				error.XPath = ValidateCompleteDocument_GetXPath(null);
			}
			else if (invalidDatatypeRegex.IsMatch(args.Message))
			{
				error.Type = XmlValidationErrorType.InvalidDatatype;
				error.XPath = ValidateCompleteDocument_GetXPath(null);
			}
			else if (undeclaredIdRegex.IsMatch(args.Message))
			{
				error.Type = XmlValidationErrorType.UndeclaredId;
				error.XPath = ValidateCompleteDocument_GetXPath(null);
			}
			else
			{
				// Thrown from within reader.Read(), so an unrecognised message ends the whole
				// validation.
				throw new GatewayException("Unhandled validation message: " + args.Message);
			}


			ValidationErrors.Add(error);
		}

		/// <summary>
		/// The path is built from the innermost level outward, with no leading slash. For example,
		/// with &lt;a&gt;&lt;b/&gt;&lt;b&gt;&lt;d/&gt; where d is invalid, the stacks hold [b, a]
		/// and the levels [a], [b, b] and an empty level, which gives "a/b[position()=2]/d".
		/// </summary>
		private string ValidateCompleteDocument_GetXPath(string additionalNodeName)
		{
			string xpath = string.Empty;
			int nodeChildIndex = ValidationNodeChildren.Count - 1;

			if (additionalNodeName != null)
			{
				xpath = additionalNodeName;
				// Starts at 1 because the extra element is not in its level yet, so its position
				// is one more than the same-named siblings already seen.
				int positionCount = 1;

				foreach (string nodeName in ValidationNodeChildren[nodeChildIndex])
				{
					if (additionalNodeName == nodeName)
					{
						positionCount++;
					}
				}

				if (positionCount > 1)
				{
					xpath += string.Format("[position()={0}]", positionCount.ToString());
				}
			}

			foreach (string nodeName in ValidationNodes)
			{
				// Step up one level, to the stack that lists this ancestor and its earlier
				// siblings.
				nodeChildIndex--;

				if (!string.IsNullOrEmpty(xpath))
				{
					xpath = string.Format("/{0}", xpath);
				}

				// Starts at 0 because the ancestor is already in its parent's level, so the count
				// equals its own position.
				int positionCount = 0;

				foreach (string nodeChildName in ValidationNodeChildren[nodeChildIndex])
				{
					if (nodeName == nodeChildName)
					{
						positionCount++;
					}
				}

				if (positionCount > 1)
				{
					xpath = string.Format("[position()={0}]{1}", positionCount.ToString(), xpath);
				}

				xpath = nodeName + xpath;
			}

			return xpath;
		}
		#endregion
	}
	#endregion

	#region XmlValidationError
	/// <summary>
	/// One classified problem: Type comes from message matching, XPath from the element stacks, and
	/// Message is the validator's raw text.
	/// </summary>
	public class XmlValidationError
	{
		public XmlValidationErrorType Type;
		public string XPath;
		public string Message;
	}
	#endregion
}
