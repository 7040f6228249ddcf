using System;
using System.Xml;
using System.Xml.XPath;
using LORVARA.Gateway.SharedLogic.Exceptions;
using LORVARA.Gateway.SharedLogic;

namespace LORVARA.Gateway.SharedLogic.Xml
{
	#region XmlUtility
	public static class XmlUtility
	{
		#region LoadXmlString
		/// <summary>
		/// Loads the XML string into an XmlDocument.
		/// </summary>
		/// <param name="xml">Xml string.</param>
		/// <returns>XmlDocument object.</returns>
		public static XmlDocument LoadXmlString(string xml)
		{	
			XmlDocument document = new XmlDocument();
			// With no resolver, loading never fetches external DTDs or entities the string
			// references.
			document.XmlResolver = null;
			document.LoadXml(xml);
			return document;
		}
		#endregion
		
		#region LoadXmlFile
		/// <summary>
		/// Loads the XML file into an XmlDocument.
		/// </summary>
		/// <param name="filename">Name of the XML file.</param>
		/// <returns>XmlDocument object.</returns>
		public static XmlDocument LoadXmlFile(string filename)
		{
			XmlDocument document = new XmlDocument();
			// As above: external references in the file are not fetched.
			document.XmlResolver = null;
			document.Load(filename);
			return document;
		}
		#endregion
		
		#region StylesheetContainsScript
		/// <summary>
		/// Returns a boolean indicating whether the stylesheet uses embedded script.
		/// </summary>
		/// <param name="stylesheetToCheck">An xsl stylesheet to check.</param>
		/// <returns>Returns a boolean indicating whether the stylesheet uses embedded script.</returns>
		public static bool StylesheetContainsScript(string stylesheetToCheck)
		{
			// Plain text search after lower-casing. It sees only the literal "msxsl" prefix, does
			// not parse the XML, and throws on null.
			return stylesheetToCheck.ToLower().IndexOf("<msxsl:script") > 0;	
		}
		#endregion 

		#region DoesStylesheetContainVBScript
		/// <summary>
		/// Returns a boolean indicating whether a stylesheet contains vbscript - because vbscript is no
		/// longer supported by .NET.
		/// </summary>
		/// <param name="stylesheetToCheck">Stylesheet to check.</param>
		/// <returns>Returns a boolean indicating whether a stylesheet contains vbscript - 
		/// because vbscript is no longer supported by .NET.</returns>
		public static bool DoesStylesheetContainVBScript(string stylesheetToCheck)
		{
			XmlDocument xmlDoc = XmlUtility.LoadXmlString(stylesheetToCheck);
			XmlNamespaceManager nsmgr = XmlNamespaceManagerCreator.Create(xmlDoc);

			XmlNodeList nodes;
			try
			{
				nodes = xmlDoc.SelectNodes("//msxsl:script", nsmgr);
			}
			catch (XPathException)
			{
				//Stylesheet with no "msxsl" namespace gives an XPathException - there could be legacy
				// STyleshhets with no "msxsl" namespace
				return false;
			}

			foreach(XmlNode node in nodes)
			{
				if(node!=null)
				{
					XmlNode attribute = node.Attributes.GetNamedItem("language");

					// The language is matched case-insensitively, and script blocks without a
					// language attribute don't count.
					if(attribute != null && attribute.Value.ToLower() == "vbscript")
					{
						return true;
					}
				}
			}
			
			return false;
		}
		#endregion

		#region UpdateXmlDeclerationToNoEncoding
		public static XmlDocument UpdateXmlDeclerationToNoEncoding(XmlDocument xmlDocument)
		{
			// Version-only declaration: null encoding and standalone leave those attributes out.
			XmlDeclaration xmlDec = xmlDocument.CreateXmlDeclaration("1.0", null, null);

			if (xmlDocument.FirstChild is XmlDeclaration)
			{
				xmlDocument.ReplaceChild(xmlDec, xmlDocument.FirstChild);
			}
			else
			{
				xmlDocument.InsertBefore(xmlDec, xmlDocument.DocumentElement);
			} 

			// The given document is changed in place; the return value is the same instance.
			return xmlDocument;
		}
		#endregion
	}
	#endregion
}
