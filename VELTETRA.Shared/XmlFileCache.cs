/*
 * Wraps one XML file path with lazily parsed XmlDocument and XDocument views, and keeps a
 * process-wide dictionary so that repeated GetFromCache calls for the same path string share one
 * instance.
 */
using System.IO;
using System.Xml.Linq;
using System.Xml;

namespace ZalreRo
{
    public class XmlFileCache
    {
        XmlDocument xmlDocument;
        XDocument xDocument;
        public string Filename { get; private set; }

        public static XmlFileCache GetFromCache(string filename)
        {
            // A missing file gets an uncached instance, so once the file exists a later call will
            // create and cache a real entry.
            if (!System.IO.File.Exists(filename))
            {
                return GetFromFresh(filename);
            }
            lock (Cache)
            {
                if (!Cache.ContainsKey(filename))
                {
                    Cache.Add(filename, GetFromFresh(filename));
                }
                return Cache[filename];
            }
        }
        public static XmlFileCache GetFromFresh(string filename)
        {
            var xFC = new XmlFileCache();
            xFC.Filename = filename;
            return xFC;
        }

        public XmlDocument XmlDocument
        {
            get
            {
                // The file is parsed once per instance; while it is missing this returns null and
                // tries again on the next read.
                if (xmlDocument == null && System.IO.File.Exists(Filename))
                {
                    xmlDocument = LORVARA.Gateway.SharedLogic.Xml.XmlUtility.LoadXmlFile(Filename);
                }
                return xmlDocument;
            }
        }
        public XDocument XDocument
        {
            get
            {
                if (xDocument == null && System.IO.File.Exists(Filename))
                {
                    xDocument = XDocument.Load(Filename);
                }
                return xDocument;
            }
        }

        /// <summary>
        /// The dictionary is keyed by the exact path string and is only ever added to; access to it
        /// is guarded by locking the dictionary itself.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, XmlFileCache> Cache = new System.Collections.Generic.Dictionary<string, XmlFileCache>();
    }
}
