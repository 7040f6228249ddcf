/*
 * Public static entry point offering two Create overloads. The first builds data-entry XML from
 * posted form values through DataEntryXmlCreateFromValues, and the second builds it from source
 * XML through DataEntryXmlCreateFromSourceXml. Each call creates a new helper, so no state carries
 * over between calls.
 */
namespace LORVARA.Gateway.SharedLogic.DataEntryXmlCreation
{
    using System.Collections.Specialized;
    using System.Xml;

    public class DataEntryXmlCreator
    {
        /// <summary>
        /// The private constructor leaves the static Create methods as the only way in.
        /// </summary>
        private DataEntryXmlCreator()
        {
        }

        public static XmlDocument Create(
            XmlDocument protocolXml, 
            NameValueCollection formValues, 
            XmlDocument buildMessageXml, 
            string physcialPathToObjectsOnProtocols, 
            string physicalPathToObjectSort, 
            XmlDocument messageParkInfoHiddenFields,
            bool createForFinalMessageXml)
        {
            // Arguments are passed through unchanged and in the same order the helper's
            // constructor expects.
            var dataEntryXmlCreateFromValues = new DataEntryXmlCreateFromValues(
                protocolXml, 
                formValues, 
                buildMessageXml, 
                physcialPathToObjectsOnProtocols, 
                physicalPathToObjectSort, 
                messageParkInfoHiddenFields,
                createForFinalMessageXml);
            return dataEntryXmlCreateFromValues.Create();
        }

        public static XmlDocument Create(
            XmlDocument protocolXmlDocument,
            XmlDocument prePopulationSourceXmlDoc,
            XmlDocument prePopulationXmlDoc,
            XmlDocument filterStylesheetXmlDoc,
            XmlDocument filterSortStylesheetXmlDoc,
            XmlDocument requestMessageTypeSchemaXmlDoc,
            string sourceNamespacePrefix,
            string sourceNamespaceUri,
            string applicationName)
            {
            // Likewise forwards every argument unchanged and returns whatever the source-XML
            // helper produces.
            var dataEntryXmlCreateFromSourceXml = new DataEntryXmlCreateFromSourceXml(
                protocolXmlDocument,
                prePopulationSourceXmlDoc,
                prePopulationXmlDoc,
                filterStylesheetXmlDoc,
                filterSortStylesheetXmlDoc,
                requestMessageTypeSchemaXmlDoc,
                sourceNamespacePrefix,
                sourceNamespaceUri,
                applicationName);
            return dataEntryXmlCreateFromSourceXml.Create();
        }
    }
}
