/*
 * Gathers what one protocol verification run needs into one object: the protocol document, message
 * build items, pre-population questions, protocol-type rules, the schema file name, the user's
 * values and a wrapper for the root node. Parsed results are kept in static dictionaries that
 * every instance shares. The keys are each input document's unformatted XML text, or the protocol
 * type for rules, so repeated runs with the same inputs reuse the parsed objects. Each cache is
 * locked on its own dictionary while it is read or filled.
 */
namespace LORVARA.Gateway.ProtocolVerification.Parameters
{
    using ProtocolXmlRules;
    using System.Linq;
    using System.Xml.Linq;
    using Parameters.Build;
    using Parameters.ItemToCheck;
    using System.Collections.Generic;

    internal class UserInputParameters
    {
        /// <summary>
        /// Keys are document text without formatting; values are stored as deferred queries, not
        /// lists.
        /// </summary>
        private static Dictionary<string, IEnumerable<SchemaTypeMapper>>        CacheSchemaTypeMappers   = new Dictionary<string, IEnumerable<SchemaTypeMapper>>        ();
        private static Dictionary<string, IEnumerable<BuildMessageItem>>        CacheBuildMessageItems   = new Dictionary<string, IEnumerable<BuildMessageItem>>        ();
        private static Dictionary<string, IEnumerable<PrePopFromSource>>        CachePrePopFromSource    = new Dictionary<string, IEnumerable<PrePopFromSource>>        ();
        /// <summary>
        /// One Rules object per protocol type, shared by every instance that uses that type.
        /// </summary>
        private static Dictionary<ProtocolType, Rules>                          CacheRules               = new Dictionary<ProtocolType, Rules>                          ();
        public  XDocument                                                       ProtocolXml              { get; private set; }
        public  IEnumerable<BuildMessageItem>                                   BuildMessageItems        { get; private set; }
        public  IEnumerable<PrePopFromSource>                                   PrePopsFromSource        { get; private set; }
        public  Rules                                                           Rules                    { get; private set; }
        public  string                                                          SchemaValidationFilename { get; private set; }
        public  IDictionary<string, string>                                     UserInputValues          { get; private set; }
        public  NodeToCheck                                                     NodeToCheck              { get; private set; }

        public UserInputParameters(XDocument protocolXml, XDocument buildXml, XDocument schemaTypeMappersXml, XDocument prePopFromSourceXml, XDocument prePopFromRequestXml, string schemaValidationFilename, ProtocolType protocolType, IDictionary<string, string> userInputValues)
        {
            this.ProtocolXml = protocolXml;
            // Mappers are fetched first because the build items below are constructed with them.
            var schemaTypeMappers =                     GetSchemaTypeMappers(schemaTypeMappersXml);
            this.BuildMessageItems =                    GetBuildMessageItems(buildXml, schemaTypeMappers);
            var prePopFromSource =                      GetPrePopFromSource(prePopFromSourceXml);
            // The request questions document is optional; when it is null only the source
            // questions are used.
            var prePopFromRequest =                     prePopFromRequestXml == null ? null : GetPrePopFromSource(prePopFromRequestXml);
            // When both exist, request questions follow source questions in one materialized list;
            // otherwise the cached source sequence is used as is.
            this.PrePopsFromSource =                    prePopFromRequest == null ? prePopFromSource : prePopFromSource.Concat(prePopFromRequest).ToList();
            this.Rules =                                GetRules(protocolType);
            this.SchemaValidationFilename =             schemaValidationFilename;
            this.UserInputValues =                      userInputValues;
            // Built last and given this instance, so every property above is already assigned when
            // NodeToCheck is created; a document with no root gives a null NodeToCheck.
            this.NodeToCheck =                          this.ProtocolXml.Root == null ? null : new NodeToCheck(this, this.ProtocolXml.Root);
        }

        /// <summary>
        /// Empties only the build-message-item cache, so schema mappers, pre-pop questions and
        /// rules stay cached; the cache is static, so the effect reaches every instance.
        /// </summary>
        public void ClearCaches()
        {
            lock (UserInputParameters.CacheBuildMessageItems)
            {
                UserInputParameters.CacheBuildMessageItems.Clear();
            }
        }

        private IEnumerable<SchemaTypeMapper> GetSchemaTypeMappers(XDocument xml)
        {
            var xmlString = xml.ToString(SaveOptions.DisableFormatting);
            lock (UserInputParameters.CacheSchemaTypeMappers)
            {
                if (!UserInputParameters.CacheSchemaTypeMappers.ContainsKey(xmlString))
                {
                    // A deferred query is stored, so each enumeration creates new SchemaTypeMapper
                    // objects from the elements of the first document cached under this text.
                    UserInputParameters.CacheSchemaTypeMappers[xmlString] = xml.Element("SchemaTypeMapperDocument").Elements("schematypes").Elements("schematype").Select(n => new SchemaTypeMapper(n));
                }
                return UserInputParameters.CacheSchemaTypeMappers[xmlString];
            }
        }

        private IEnumerable<BuildMessageItem> GetBuildMessageItems(XDocument xml, IEnumerable<SchemaTypeMapper> schemaTypeMappers)
        {
            var xmlString = xml.ToString(SaveOptions.DisableFormatting);
            lock (UserInputParameters.CacheBuildMessageItems)
            {
                // The key is the build XML text alone, so a hit returns items built with the
                // mappers that were passed when the entry was first created.
                if (!UserInputParameters.CacheBuildMessageItems.ContainsKey(xmlString))
                {
                    // ToList constructs every BuildMessageItem once, while the lock is held.
                    UserInputParameters.CacheBuildMessageItems[xmlString] = xml.Element("message").Elements("messageitem").Select(n => new BuildMessageItem(n, schemaTypeMappers)).ToList();
                }
                return UserInputParameters.CacheBuildMessageItems[xmlString];
            }
        }

        private IEnumerable<PrePopFromSource> GetPrePopFromSource(XDocument xml)
        {
            var xmlString = xml.ToString(SaveOptions.DisableFormatting);
            lock (UserInputParameters.CachePrePopFromSource)
            {
                if (!UserInputParameters.CachePrePopFromSource.ContainsKey(xmlString))
                {
                    // Also stored as a deferred query, so new PrePopFromSource objects are created
                    // on each enumeration.
                    UserInputParameters.CachePrePopFromSource[xmlString] = xml.Element("questions").Elements("question").Select(n => new PrePopFromSource(n));
                }
                return UserInputParameters.CachePrePopFromSource[xmlString];
            }
        }

        private Rules GetRules(ProtocolType protocolType)
        {
            lock (UserInputParameters.CacheRules)
            {
                if (!UserInputParameters.CacheRules.ContainsKey(protocolType))
                {
                    // Created on the first request for a protocol type and reused after that.
                    UserInputParameters.CacheRules[protocolType] = new Rules(protocolType);
                }
                return UserInputParameters.CacheRules[protocolType];
            }
        }
    }
}
