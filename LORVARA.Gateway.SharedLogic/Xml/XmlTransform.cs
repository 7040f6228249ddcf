using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Xsl;
using System.Xml;
using System.Xml.XPath;
using System.IO;


namespace LORVARA.Gateway.SharedLogic.Xml
{
    /// <summary>
    /// Static class to provide caching of XslCompiledTransforms
    /// </summary>
    /// <remarks>There is scope for cleaning old entries out of the cache!</remarks>
    public static class XmlTransform
    {
        #region Members / Properties
        /// <summary>
        /// Keyed by the caller's cache key, usually the stylesheet path. Entries are only removed
        /// by ClearCache, so a changed stylesheet file is not reloaded until then. A null key
        /// throws from the dictionary.
        /// </summary>
        private static readonly Dictionary<string, XslCompiledTransform> XslCompiledTransformCache = new Dictionary<string, XslCompiledTransform>();
        #endregion

        #region Aux Methods

        /// <summary>
        /// Clears the static cache
        /// </summary>
        public static void ClearCache()
        {
            lock (XslCompiledTransformCache)
            {
                XslCompiledTransformCache.Clear();
            }
        }

        /// <summary>
        /// Returns null when nothing is stored under the key. Callers treat null as the signal to
        /// compile.
        /// </summary>
        public static XslCompiledTransform RetrieveCachedStylesheetTransform(string cacheKey)
        {
            lock (XslCompiledTransformCache)
            {
                if (XslCompiledTransformCache.ContainsKey(cacheKey))
                {
                    return XslCompiledTransformCache[cacheKey];
                }
            }

            return null;
        }
        #endregion

        #region Xml Transforms

        public static string TransformUsingMsxml2(string xml, string stylesheet)
        {
            //load xml
            Interop.MSXML2.DOMDocumentClass xmlDOM = new Interop.MSXML2.DOMDocumentClass();
            xmlDOM.async = false;
            // With async off, loadXML completes before the document is used.
            xmlDOM.loadXML(xml);

            //load xslt document
            Interop.MSXML2.FreeThreadedDOMDocumentClass xslDOM = new Interop.MSXML2.FreeThreadedDOMDocumentClass();
            xslDOM.async = false;
            // An MSXML XSLTemplate only accepts a free-threaded DOM as its stylesheet, which is
            // why this document uses a different class from the input document.
            xslDOM.loadXML(stylesheet);

            //load xslt
            Interop.MSXML2.XSLTemplateClass xslt = new Interop.MSXML2.XSLTemplateClass();
            xslt.stylesheet = xslDOM;

            //processor
            Interop.MSXML2.IXSLProcessor xslPro = xslt.createProcessor();

            //Assigned source xml to 'input' property
            xslPro.input = xmlDOM;
            // Stays empty when transform() reports failure, so callers get an empty string rather
            // than an exception.
            string result = string.Empty;

            //Check if transformation is success or not? 
            if (xslPro.transform() == true)
            {
                System.Text.StringBuilder resultString = new System.Text.StringBuilder();
                result = resultString.Append(xslPro.output).ToString();
            }

            return result;
        }

        public static string TransformUsingXslCompiledTransform(string xml, string stylesheet)
        {
            //load xml
            TextReader inputReader = new StringReader(xml);
            XPathDocument inputDoc = new XPathDocument(inputReader);

            // setup the xsl transform
            XsltSettings xsltSettings = new XsltSettings(true, true);
            xsltSettings.EnableScript = true;

            // load the stylesheet
            TextReader stylesheetReader = new StringReader(stylesheet);
            XmlTextReader xmlStylesheetReader = new XmlTextReader(stylesheetReader);
            // Passing null as the resolver to Load below means xsl:import, xsl:include and
            // external references in the stylesheet are not resolved.
            xmlStylesheetReader.XmlResolver = null;

            // create a target for the transormation
            TextWriter outputWriter = new StringWriter();
            // Writing through an XmlWriter means the stylesheet's xsl:output settings are not
            // applied. The Transform overload below writes to a TextWriter, where they are
            // applied.
            XmlTextWriter xmlOutputWriter = new XmlTextWriter(outputWriter);


            // bind the stylesheet to the transformer
            XslCompiledTransform xlst = new XslCompiledTransform();
            xlst.Load(xmlStylesheetReader, xsltSettings, null);

            // do the transform
            xlst.Transform(inputDoc, xmlOutputWriter);

            // return the string
            return outputWriter.ToString();
        }

        /// <summary>
        /// Transforms XML based on a stylesheet specified in an XmlDocument - an XSLT transform is used - stylesheets are cached in an internal Dictionary
        /// </summary>
        /// <param name="source">the source XML</param>
        /// <param name="transformNode">the target stylesheet as an XMLNode</param>
        /// <param name="cacheKey">the cores ID</param>
        /// <returns>transformed XML string</returns>
        public static string TransformWithCache(IXPathNavigable source, IXPathNavigable transformNode, string cacheKey)
        {
            // Compilation happens outside the lock. Two callers with the same key may both
            // compile; only the first is stored, and each still uses its own transform for this
            // call.
            XslCompiledTransform cachedTransform = RetrieveCachedStylesheetTransform(cacheKey);
            if (cachedTransform == null)
            {
                try
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    XmlUrlResolver resolver = new XmlUrlResolver();

                    // Whatever stylesheet is passed, a key that is already cached reuses the
                    // earlier compiled transform.
                    transform.Load(transformNode, new XsltSettings(true, true), resolver);
                    AddToXslCompiledTransformCache(cacheKey, transform);
                    cachedTransform = transform;
                }
                catch (Exception)
                {
                    throw;
                }
            }

            return Transform(source, cachedTransform);
        }

        /// <summary>
        /// Transforms XML based on a stylesheet in a file - an XSLT transform is used - stylesheets are cached in an internal Dictionary
        /// </summary>
        /// <param name="source">the source XML</param>
        /// <param name="transformFilename">the physical path of the target stylesheet</param>
        /// <param name="cacheKey">the cores ID</param>
        /// <param name="argumentList">arguments passed through to the style sheet.</param>
        /// <returns>transformed XML string</returns>
        public static string TransformWithCache(IXPathNavigable source, string transformFilename, string cacheKey, XsltArgumentList argumentList)
        {
            XslCompiledTransform cachedTransform = RetrieveCachedStylesheetTransform(cacheKey);
            if (cachedTransform == null)
            {
                try
                {
                    XslCompiledTransform transform = new XslCompiledTransform();
                    XmlUrlResolver resolver = new XmlUrlResolver();

                    transform.Load(transformFilename, new XsltSettings(true, true), resolver);
                    AddToXslCompiledTransformCache(cacheKey, transform);
                    cachedTransform = transform;
                }
                catch (Exception)
                {
                    throw;
                }
            }

            return Transform(source, cachedTransform, argumentList);
        }

        /// <summary>
        /// Transforms XML based on a stylesheet in a file - an XSLT transform is used - stylesheets are cached in an internal Dictionary
        /// </summary>
        /// <param name="source">the source XML</param>
        /// <param name="transformFilename">the physical path of the target stylesheet</param>
        /// <returns>transformed XML string</returns>
        public static string TransformWithCache(IXPathNavigable source, string transformFilename)
        {
            // The filename doubles as the cache key, so equal path strings share one compiled
            // transform. A different spelling of the same path compiles again.
            return TransformWithCache(source, transformFilename, transformFilename, null);
        }

        /// <summary>
        /// Transforms XML based on a stylesheet in a file - an XSLT transform is used - stylesheets are cached in an internal Dictionary
        /// </summary>
        /// <param name="source">the source XML</param>
        /// <param name="transformFilename">the physical path of the target stylesheet</param>
        /// <param name="argumentList">arguments passed through to the style sheet.</param>
        /// <returns>transformed XML string</returns>
        public static string TransformWithCache(IXPathNavigable source, string transformFilename, XsltArgumentList argumentList)
        {
            return TransformWithCache(source, transformFilename, transformFilename, argumentList);
        }

        /// <summary>
        /// Transforms XML based on a supplied compiled stylesheet
        /// </summary>
        /// <param name="source">the source XML</param>
        /// <param name="transform">the transform specified as an XslCompiledTransform</param>
        /// <returns>transformed XML string</returns>
        public static string Transform(IXPathNavigable source, XslCompiledTransform transform)
        {
            return Transform(source, transform, null);
        }

        /// <summary>
        /// Transforms XML based on a supplied compiled stylesheet
        /// </summary>
        /// <param name="source">the source XML</param>
        /// <param name="transform">the transform specified as an XslCompiledTransform</param>
        /// <param name="argumentList">arguments passed through to the style sheet.</param>
        /// <returns>transformed XML string</returns>
        public static string Transform(IXPathNavigable source, XslCompiledTransform transform, XsltArgumentList argumentList)
        {
            TextWriter writer = new StringWriter();

            // argumentList may be null, meaning no parameters or extension objects are passed.
            transform.Transform(source, argumentList, writer);

            return writer.ToString();
        }


        /// <summary>
        /// Adds an XslCompiledTransform to an internal Dictionary
        /// </summary>
        /// <param name="cacheKey">the hashing key for the object - is usually the transform's filename</param>
        /// <param name="transform">the transform to add to the cache</param>
        private static void AddToXslCompiledTransformCache(string cacheKey, XslCompiledTransform transform)
        {
            if (RetrieveCachedStylesheetTransform(cacheKey) == null)
            {
                lock (XslCompiledTransformCache)
                {
                    // The earlier check and this one run under separate locks. This second check
                    // stops Add from throwing when another caller stored the key in between.
                    if (!((XslCompiledTransformCache.ContainsKey(cacheKey))))
                    {
                        XslCompiledTransformCache.Add(cacheKey, transform);
                    }
                }
            }
        }
        #endregion
    }
}
