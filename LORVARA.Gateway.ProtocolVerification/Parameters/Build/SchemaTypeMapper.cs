/*
 * Captures a schema type element's id and the ids of its descendant value elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using LORVARA.Gateway.ProtocolVerification.Utility;

namespace LORVARA.Gateway.ProtocolVerification.Parameters.Build
{
	internal class SchemaTypeMapper
	{
		public string Id { get; private set; }
		public IEnumerable<string> ValueIds { get; private set; }

		public SchemaTypeMapper(XElement schemaTypeNode)
		{
			Id = schemaTypeNode.GetValueOrDefault("id");
			// Value elements without an id attribute are skipped, and ToList fixes the list when
			// the object is constructed.
			ValueIds = schemaTypeNode.Descendants("value").Where(n => n.Attribute("id") != null).Select(n => n.Attribute("id").Value).ToList();
		}
	}
}
