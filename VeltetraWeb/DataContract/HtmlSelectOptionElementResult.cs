/*
 * Carries one dropdown option to the browser as JSON, using the lowercase member names as the JSON
 * names; selected holds the option's value when it starts selected and null otherwise.
 */
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace VeltetraWeb.DataContract
{
    [DataContract]
    public class HtmlSelectOptionElementResult
    {
        public HtmlSelectOptionElementResult(XElement element)
        {
            value = element.Attribute("value") == null ? null : element.Attribute("value").Value;
            // Without a description attribute the display text falls back to the value.
            text = element.Attribute("description") == null ? value : element.Attribute("description").Value;
            selected = element.Attribute("initialValue") == null ? null : element.Attribute("initialValue").Value;
        }

        public HtmlSelectOptionElementResult(string value, bool selected)
        {
            this.value = value;
            text = value;
            this.selected = selected ? value : null;
        }

        [DataMember]
        public string value { get; set; }
        [DataMember]
        public string text { get; set; }
        [DataMember]
        public string selected { get; set; }
    }
}
