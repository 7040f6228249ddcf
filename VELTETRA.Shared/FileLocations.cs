/*
 * Maps an application root, a message type, a schema version and a protocol setting to file paths
 * in a backslash-separated Shared folder tree. It returns the XML, XSLT and XSD files found there
 * as lazily loaded XmlFileCache objects. Callers set the string properties first, and every getter
 * rebuilds its path from them on each access, so changing a property changes later results. Paths
 * nest: the root gives SharedFolder, which gives the stylesheet, schema and message type folders,
 * and the message type folder gives the per-version schema folders. Most file getters go through
 * the shared cache, while TemplateXml is loaded fresh.
 */
using System;

namespace ZalreRo
{
    public class FileLocations
    {
        public string PhysicalApplicationPath { get; set; }
        public string MessageTypeName { get; set; }
        public string MessageTypeSchemaVersion { get; set; }
        public string ProtocolSchemaVersion { get; set; }
        public string ProtocolType { get; set; }

        public string SharedFolder
        {
            get
            {
                // A separator is added only when the root lacks one, so "C:\app" and "C:\app\"
                // both give "C:\app\Shared". PhysicalApplicationPath must be set, since EndsWith
                // is called on it.
                return $"{PhysicalApplicationPath}{(PhysicalApplicationPath.EndsWith(@"\") ? string.Empty : @"\")}Shared";
            }
        }
        public string PrePopFolder
        {
            get
            {
                return $@"{SharedFolder}\SharedPrePopulation";
            }
        }
        public string StylesheetsFolder
        {
            get
            {
                return string.Format(@"{0}\SharedStylesheets", SharedFolder);
            }
        }

        public XmlFileCache MessageParkInfoHiddenFieldsXml
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{SharedFolder}\SharedMessage\message-parkinfo.xml");
            }
        }
        public string MessageTypesFolder
        {
            get
            {
                return $@"{SharedFolder}\SharedMessageTypes";
            }
        }
        public XmlFileCache PrePopFromSourceXml
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{MessageTypesFolder}\PrePopulationFromSource.xml");
            }
        }
        public string MessageTypeFolder
        {
            get
            {
                // MessageTypeName passes through FolderName, so a name with a slash, or one made
                // only of dots and spaces, throws instead of forming a path outside
                // SharedMessageTypes.
                return $@"{MessageTypesFolder}\{FolderName(MessageTypeName)}";
            }
        }
        public string MessageTypeSchemaAllFolder
        {
            get
            {
                return $@"{MessageTypeFolder}\schema-All";
            }
        }
        public XmlFileCache FilterXslt
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{MessageTypeSchemaAllFolder}\filter.xslt");
            }
        }
        public XmlFileCache FilterSortXslt
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{MessageTypeSchemaAllFolder}\filtersort.xslt");
            }
        }
        public string MessageTypeSchemaFolder
        {
            get
            {
                // Version "2.1" gives the folder "Schema-2.1", and the same FolderName check
                // applies to the version.
                return $@"{MessageTypeFolder}\Schema-{FolderName(MessageTypeSchemaVersion)}";
            }
        }
        public XmlFileCache BuildXml
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{MessageTypeSchemaFolder}\Build{MessageTypeName}.xml");
            }
        }
        public XmlFileCache SchemaTypeMappersXml
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{MessageTypeSchemaFolder}\SchemaTypeMappers.xml");
            }
        }
        public XmlFileCache ReferenceXml
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{MessageTypeSchemaFolder}\{MessageTypeName}-reference.xml");
            }
        }
        public XmlFileCache TemplateXml
        {
            get
            {
                // Unlike the other files, a new instance is built on each access, so the template
                // is read from disk again rather than shared across callers.
                return XmlFileCache.GetFromFresh($@"{MessageTypeSchemaFolder}\{MessageTypeName}-template.xml");
            }
        }
        public XmlFileCache PrePopFromRequestXml
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{MessageTypeSchemaFolder}\PrepopulationFromRequest.xml");
            }
        }
        public XmlFileCache ObjectsOnProtocolsXslt
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{StylesheetsFolder}\ObjectsOnProtocols.xslt");
            }
        }
        public XmlFileCache ObjectSortXslt
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{StylesheetsFolder}\objectsort.xslt");
            }
        }
        public XmlFileCache Protocolform
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{StylesheetsFolder}\protocolform.xslt");
            }
        }

        XmlFileCache OriginalToInternalXslt
        {
            get
            {
                return XmlFileCache.GetFromCache($@"{StylesheetsFolder}\original_protocol_xml_to_internal_v1-0.xslt");
            }
        }
        XmlFileCache InteractiveFormsToInternalXslt
        {
            get
            {
                // Dots in the version become dashes, so "1.2" selects
                // sciGatewayProtocol_v1-2_to_internal_v1-0.xslt. ProtocolSchemaVersion must be
                // non-null here, since Replace is called on it.
                return XmlFileCache.GetFromCache($@"{StylesheetsFolder}\sciGatewayProtocol_v{ProtocolSchemaVersion.Replace('.', '-')}_to_internal_v1-0.xslt");
            }
        }
        public XmlFileCache ProtocolXmlToInternalFormatXslt
        {
            get
            {
                // Matching is exact and case-sensitive, and any other value, including null,
                // throws.
                switch (ProtocolType)
                {
                    case "Original": return OriginalToInternalXslt;
                    case "InteractiveForms": return InteractiveFormsToInternalXslt;
                    default: throw new Exception("Unknown protocol type");
                }
            }
        }

        public string SchemaFolder
        {
            get
            {
                return $@"{SharedFolder}\SharedSchema";
            }
        }
        public XmlFileCache ProtocolSchemaXsd
        {
            get
            {
                // A blank or null version yields null rather than a file, so callers must handle a
                // missing schema; "2.0" maps to sciGatewayProtocol-v2-0.xsd.
                return string.IsNullOrWhiteSpace(ProtocolSchemaVersion) ? null
                    : XmlFileCache.GetFromCache($@"{SchemaFolder}\sciGatewayProtocol-v{ProtocolSchemaVersion.Replace('.', '-')}.xsd");
            }
        }

        static string FolderName(string name)
        {
            // Null and empty names pass through unchanged. Names containing \ or /, and non-empty
            // names made only of dots and spaces, such as ".." or " . ", are rejected.
            if (name != null && (name.IndexOfAny(new[] { '\\', '/' }) >= 0 || (name.Length > 0 && name.Trim('.', ' ').Length == 0)))
            {
                throw new Exception("Invalid folder name");
            }
            return name;
        }
    }
}
