/*
 * Supplies the dropdown data from two sources: the Configuration.xml file in the application's
 * DataDirectory, queried by XPath, and folders on disk whose names become message types and schema
 * versions. All XPath queries go through GetXpath, which reads the file again through DataSource
 * on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using System.Xml.XPath;

namespace VeltetraWeb.BusinessLogic
{
    public static class ConfigurationData
    {
        /// <summary>
        /// Joins the DataDirectory value with Configuration.xml; each get reads and parses the file
        /// afresh, and a missing file makes Load throw.
        /// </summary>
        static XDocument DataSource
        {
            get { return XDocument.Load(string.Format(@"{0}\Configuration.xml", AppDomain.CurrentDomain.GetData("DataDirectory"))); }
        }

        public static IEnumerable<XElement> LoadProtocolTypes()
        {
            return GetXpath("/Configuration/ProtocolTypes/item[string-length(@value) > 0]");
        }

        public static IEnumerable<XElement> LoadProtocolSchemaVersions(string protocolType)
        {
            return GetXpath(string.Format("/Configuration/ProtocolTypes/item[@value='{0}']/ProtocolSchemaVersions/item[string-length(@value) > 0]", protocolType));
        }

        public static IEnumerable<XElement> LoadPrePopulationMethods()
        {
            return GetXpath("/Configuration/PrePopulationMethods/item");
        }

        public static IEnumerable<string> LoadMessageTypes(string sharedMessageTypesPath)
        {
            var messageTypesFolder = new DirectoryInfo(sharedMessageTypesPath);
            // A name with any uppercase letter is kept as it is; an all-lowercase name is
            // title-cased with the current thread's culture, so 'referral' becomes 'Referral'
            // while 'eReferral' stays unchanged.
            return messageTypesFolder.GetDirectories().Select(d => d.Name.Any(c => char.IsUpper(c)) ? d.Name : Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(d.Name));
        }

        public static IEnumerable<string> LoadMessageTypeSchemaVersions(string sharedMessageTypePath)
        {
            var messageTypeFolder = new DirectoryInfo(sharedMessageTypePath);
            return messageTypeFolder
                .GetDirectories("Schema-*")
                .Select(d =>
                        {
                            // A Schema- folder counts only if it holds exactly one file for each
                            // of the four patterns; then 'Schema-2.1' yields '2.1', otherwise null
                            // is returned and filtered out below.
                            return d.GetFiles("Build*.xml").Length == 1
                                && d.GetFiles("*-reference.xml").Length == 1
                                && d.GetFiles("*-template.xml").Length == 1
                                && d.GetFiles("SchemaTypeMappers.xml").Length == 1
                                    ? d.Name.Replace("Schema-", string.Empty)
                                    : null;
                        })
                .Where(s => s != null);
        }

        public static bool IsDefaultMessageType(string messageTypeName)
        {
            // True only when exactly one Defaults entry matches; zero or several matches give
            // false.
            return GetXpath(string.Format("/Configuration/MessageTypes/Defaults[@name='{0}' and @isDefault='true']", messageTypeName)).Count() == 1;
        }

        public static bool IsDefaultSchema(string messageTypeName, string schema)
        {
            return GetXpath(string.Format("/Configuration/MessageTypes/Defaults[@name='{0}' and @schemaDefault='{1}']", messageTypeName, schema)).Count() == 1;
        }

        private static IEnumerable<XElement> GetXpath(string xpath)
        {
            return DataSource != null && DataSource.Root != null ? DataSource.Root.XPathSelectElements(xpath) : new List<XElement>();
        }
    }
}
