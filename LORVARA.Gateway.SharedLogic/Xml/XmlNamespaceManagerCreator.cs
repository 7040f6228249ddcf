using System;
using System.Xml;
using System.Xml.XPath;


namespace LORVARA.Gateway.SharedLogic.Xml
{
    /// <summary>
    /// The XML Namespace Manager Creator
    /// </summary>
    public static class XmlNamespaceManagerCreator
    {
	    #region Methods

	    /// <summary>
	    /// Creates an XML Namespace Manager based on an existing XML Document
	    /// </summary>
	    /// <param name="xmlDocument">an XML Document</param>
	    /// <returns>an XMLNamespaceManager</returns>
	    public static XmlNamespaceManager Create(XmlDocument xmlDocument)
	    {
		    // create an XMLNamespaceManager
		    XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);

		    // iterate through the attributes in the root element
		    foreach ( XmlAttribute attr in xmlDocument.SelectSingleNode("/*").Attributes )
		    {
                // check if it's an xml namespace		
                if (attr.Prefix == "xmlns")
			    {
				    // add the namespace to the namespace manager
				    namespaceManager.AddNamespace(attr.LocalName, attr.Value);
			    }
		    }
                    
		    return namespaceManager;
	    }

        //
        // Overloaded to take a defaultPrefix, eg. "gen" and a defaultAddress and if the two together are well formed (non-empty)
        // they are added to the returned XmlNamespaceManager as a mapping.  
        // Also takes a parameter to supply a list of all Schema XML namespaces
        // and if supplied is added as default mappings to the returned XmlNamespaceManager.

        /// <summary>
        /// Creates an XML Namespace Manager based on an existing XML Document and a default namespace
        /// </summary>
        /// <param name="xmlDocument">an XML Document</param>
        /// <param name="defaultPrefix">namespace prefix, eg. gen, ref</param>
        /// <param name="defaultAddress">namespace url</param>
        /// <param name="schemasXmlDoc">a list of all schema namespaces to ensure they are added</param>
        /// <returns>an XMLNamespaceManager</returns>
        public static XmlNamespaceManager Create( XmlDocument xmlDocument, string defaultPrefix, string defaultAddress, XmlDocument schemasXmlDoc)
        {
            // create an XMLNamespaceManager
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);

            // The default mapping is added before the schema list, so a schema entry with the same
            // id never replaces it.
            if (!string.IsNullOrWhiteSpace(defaultPrefix) && !string.IsNullOrWhiteSpace(defaultAddress))
            {
                namespaceManager.AddNamespace(defaultPrefix, defaultAddress);
            }

            if (schemasXmlDoc != null)
            {
                // Each namespace element must carry both id and name attributes, or the indexer
                // returns null and reading Value throws.
                XmlNodeList nss = schemasXmlDoc.SelectNodes("//namespaces/namespace");
                foreach (XmlNode ns in nss)
                {
                    if (ns.Name.CompareTo("namespace") == 0)
                    {
                        string prefix = ns.Attributes["id"].Value;
                        // If an id repeats, the first mapping wins. Without this check
                        // AddNamespace would overwrite it.
                        if (!namespaceManager.HasNamespace(prefix))
                        {
                            string nsUrl = ns.Attributes["name"].Value;
                            namespaceManager.AddNamespace(prefix, nsUrl);
                        }
                    }
                }
            }

            return namespaceManager;
        }

        #endregion
    }
}
