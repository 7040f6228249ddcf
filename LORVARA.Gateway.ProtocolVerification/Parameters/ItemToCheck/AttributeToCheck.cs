/*
 * Snapshots one XML attribute's name, value and source position for later checks.
 */
using System.Xml;
using System.Xml.Linq;

namespace LORVARA.Gateway.ProtocolVerification.Parameters.ItemToCheck
{
	internal class AttributeToCheck
	{
		public IXmlLineInfo LineInfo { get; private set; }
		public string Name { get; private set; }
		public string Value { get; private set; }

		public AttributeToCheck(XAttribute attribute)
		{
			// XAttribute implements IXmlLineInfo, so the attribute itself supplies the line
			// position.
			LineInfo = attribute;
			Name = attribute.Name.ToString();
			Value = attribute.Value;
		}
	}
}
