/*
 * Builds a data-entry XML document by combining a protocol definition with values posted from a
 * form. Create wraps the protocol and build-message documents under a new objectlist root and runs
 * two XSLT passes over it, the first expanding objects and the second sorting them. It then walks
 * every prtobjct element and writes the form values onto fields and onto table rows. After that,
 * each listed hidden field is appended as an hdnfld element, and for the final message a hidden
 * field can also be appended as an extra field object. The helpers are static and work only on the
 * document and the collection passed in; the properties just carry the constructor arguments into
 * Create.
 */
namespace LORVARA.Gateway.SharedLogic.DataEntryXmlCreation
{
    using System;
    using System.Collections.Specialized;
    using System.Xml;

    using LORVARA.Gateway.SharedLogic.Exceptions;
    using LORVARA.Gateway.SharedLogic.Xml;

    internal class DataEntryXmlCreateFromValues
    {
        private XmlDocument ProtocolXml { get; set; }

        private NameValueCollection FormValues { get; set; }

        private XmlDocument BuildMessageXml { get; set; }

        private string PhyscialPathToObjectsOnProtocols { get; set; }

        private string PhysicalPathToObjectSort { get; set; }

        private XmlDocument MessageParkInfoHiddenFields { get; set; }

        private bool CreateForFinalMessageXml { get; set; }

        public DataEntryXmlCreateFromValues(
            XmlDocument protocolXml,
            NameValueCollection formValues,
            XmlDocument buildMessageXml,
            string physcialPathToObjectsOnProtocols,
            string physicalPathToObjectSort,
            XmlDocument messageParkInfoHiddenFields,
            bool createForFinalMessageXml)
        {
            // Arguments are stored unchecked; a null protocol or build-message document fails only
            // when Create reads its DocumentElement.
            this.ProtocolXml = protocolXml;
            this.FormValues = formValues;
            this.BuildMessageXml = buildMessageXml;
            this.PhyscialPathToObjectsOnProtocols = physcialPathToObjectsOnProtocols;
            this.PhysicalPathToObjectSort = physicalPathToObjectSort;
            this.MessageParkInfoHiddenFields = messageParkInfoHiddenFields;
            this.CreateForFinalMessageXml = createForFinalMessageXml;
        }

        public XmlDocument Create()
        {
            // 0. create temporary park_xml that has:
            //      park_xml
            //       objectlist
            //        protocol
            //        buildmessagedata
            var temporaryParkXml = XmlUtility.LoadXmlString("<objectlist></objectlist>");
            // ImportNode with deep copy is required because nodes owned by another XmlDocument
            // cannot be appended here directly; the protocol goes in first and the build-message
            // data second.
            temporaryParkXml.DocumentElement.AppendChild(temporaryParkXml.ImportNode(ProtocolXml.DocumentElement, true));
            temporaryParkXml.DocumentElement.AppendChild(temporaryParkXml.ImportNode(BuildMessageXml.DocumentElement, true));

            // 1. run the exploding algorithm to expand compound objects
            temporaryParkXml.LoadXml(XmlTransform.TransformWithCache(temporaryParkXml, PhyscialPathToObjectsOnProtocols));
            
            // 2. sort the objects
            temporaryParkXml.LoadXml(XmlTransform.TransformWithCache(temporaryParkXml, PhysicalPathToObjectSort));

            // 3. go through temporaryParkXml and populate the fields with the values from formValues 
            //    NOTE:
            //          - ignore deleted interactive forms table rows & columns
            //          - add IAF column's visibility to temporaryParkXml                    
            var valuesWithDeletedRemoved = RemoveUnwantedFormValues(FormValues);
            // Each XSLT result is reloaded into the same document, so from here on only the sorted
            // output exists; it must contain the prtobjct elements, an hdnflds element when any
            // hidden field is listed, and a prtobjcts element for the final pass. The same
            // filtered collection feeds every later step.
            AddFormValuesToProtocolObjects(temporaryParkXml, valuesWithDeletedRemoved);

            // 4. add hidden fields to dataEntryXml
            AddHiddenValuesToParkXml(temporaryParkXml, MessageParkInfoHiddenFields, valuesWithDeletedRemoved);

            // 5. add schema 'hiddenfields' to temporaryParkXml - only needed when creating the final 'levelxml'
            if (CreateForFinalMessageXml)
            {
                // Runs after the form values are applied, so the objects it appends get no
                // carriage-return stripping, check-box mapping or interactive-forms state.
                AddHiddenSchemaObjectsToParkXml(temporaryParkXml, MessageParkInfoHiddenFields, valuesWithDeletedRemoved);
            }

            return XmlUtility.UpdateXmlDeclerationToNoEncoding(temporaryParkXml);
        }

        /// <summary>
        /// Works on a copy, so the caller's collection is unchanged; any key containing
        /// DELETEDDYNAFIELD is dropped, by an ordinal, case-sensitive substring test.
        /// </summary>
        private static NameValueCollection RemoveUnwantedFormValues(NameValueCollection formValues)
        {
            var result = new NameValueCollection(formValues);
            // AllKeys is an array snapshot, which is what allows Remove inside this loop.
            foreach (var controlId in result.AllKeys)
            {
                if (controlId.Contains("DELETEDDYNAFIELD"))
                {
                    result.Remove(controlId);
                }
            }

            return result;
        }

        private static void AddFormValuesToProtocolObjects(XmlDocument temporaryParkXml, NameValueCollection formValues)
        {
            // The handlers only add rows to an object and remove its column children; they never
            // add or remove prtobjct elements, so this live list stays stable while it is
            // iterated.
            foreach (XmlElement protocolObject in temporaryParkXml.GetElementsByTagName("prtobjct"))
            {
                // Forces an explicit end tag when the element has no children, so it is written as
                // an open and close pair instead of a self-closing tag.
                protocolObject.IsEmpty = false;
                // The objecttype attribute must be present; it is lower-cased, so "Field" and
                // "FIELD" both match.
                var objectType = protocolObject.Attributes["objecttype"].Value.ToLower();
                switch (objectType)
                {
                    case "field":
                        AddFormValueToProtocolField(protocolObject, formValues);
                        break;
                    case "table":
                        AddFormValuesToProtocolTable(protocolObject, formValues);
                        break;
                    case "generictable":
                        AddFormValuesToProtocolTable(protocolObject, formValues);
                        break;
                    default:
                        {
                            // An unknown type aborts the whole build rather than skipping the
                            // object.
                            throw new GatewayException("Unhandled protocol object type " + objectType);
                        }
                }
            }
        }

        private static void AddFormValueToProtocolField(XmlElement protocolObject, NameValueCollection formValues)
        {
            var id = protocolObject.Attributes["id"].Value.ToLower();

            // If a key was posted more than once, NameValueCollection returns the values joined by
            // commas, e.g. "a" and "b" give "a,b".
            var value = formValues[id];
            if (!string.IsNullOrEmpty(value))
            {
                // Strips carriage returns so "x\r\ny" is stored as "x\ny".
                value = value.Replace("\r", string.Empty);
            }

            protocolObject.SetAttribute("value", value);
            protocolObject.SetAttribute("fieldlabel", formValues[id + "_hiddenName"]);

            // Check boxes need the type attribute; when the box's key is absent the plain value
            // set above is kept.
            if (protocolObject.Attributes["type"].Value == "check" && formValues[id] != null)
            {
                // Example: "on" with checkedvalue "Y" gives "Y", "on" with no checkedvalue gives
                // "true", and any other posted text clears the value.
                if (formValues[id].ToLower() == "on")
                {
                    var checkedValue = protocolObject.GetAttribute("checkedvalue");
                    if (checkedValue.Length != 0)
                    {
                        protocolObject.SetAttribute("value", checkedValue);
                    }
                    else
                    {
                        protocolObject.SetAttribute("value", "true");
                    }
                }
                else
                {
                    protocolObject.SetAttribute("value", string.Empty);
                }
            }
            //
            // Added logic to add IAF state attribs to Protocol Objects
            //
            var iaf_state = formValues[id + "_iaf_state"];
            // Applied last, so a value carried in the state string overrides the one just written.
            if (iaf_state != null)
            {
                AddIAFStateToProtocolObject(protocolObject, iaf_state);
            }
        }

        private static void AddIAFStateToProtocolObject(XmlElement protocolObject, string iaf_state)
        {
            // The state is comma separated: visibility, display, enabled, required, then an
            // optional value whose own commas are rejoined. Example: "1,block,true,false,a,b" sets
            // visibility "1", display "block", enabled "true", required "false" and value "a,b";
            // exactly four parts, or an empty fifth part, leave the value alone, and fewer than
            // four parts throw.
            var stateParts = iaf_state.Split(',');
            var value = string.Empty;
            if (stateParts.Length < 4)
            {
                throw new GatewayException(string.Format("Invalid interactive forms state passed to addIAFStateToProtocolObject ({0})", iaf_state));
            }
            // concat the value in part[5] so we can handle any commas in the value.
            if (stateParts.Length > 4)
            {
                for (var j = 4; j < stateParts.Length; j++)
                {
                    if (j > 4)
                    {
                        value += ",";
                    }
                    value += stateParts[j];
                }
            }

            protocolObject.SetAttribute("visibility", stateParts[0]);
            protocolObject.SetAttribute("display", stateParts[1]);
            protocolObject.SetAttribute("enabled", stateParts[2]);
            protocolObject.SetAttribute("required", stateParts[3]);
            if (value != string.Empty)
            {
                // For a check box any non-empty value part means checked, so the text itself is
                // replaced by checkedvalue or "true".
                if (protocolObject.GetAttribute("type") == "check")
                {
                    var checkedValue = protocolObject.GetAttribute("checkedvalue");
                    value = checkedValue.Length > 0 ? checkedValue : "true";
                }
                protocolObject.SetAttribute("value", value);
            }
        }

        private static void AddFormValuesToProtocolTable(XmlElement protocolObject, NameValueCollection formValues)
        {
            // Unlike objecttype, this comparison is case-sensitive; "dynaTable" and "giDynaTable"
            // share the dynamic path.
            var tableType = protocolObject.Attributes["type"].Value;
            switch (tableType)
            {
                case "table":
                    AddFormValuesToProtocolFixedTable(protocolObject, formValues);
                    break;
                case "dynaTable":
                    AddFormValuesToProtocolDynamicTable(protocolObject, formValues);
                    break;
                case "giDynaTable":
                    AddFormValuesToProtocolDynamicTable(protocolObject, formValues);
                    break;
                default:
                    {
                        throw new GatewayException("Unhandled protocol object table type " + tableType);
                    }
            }
        }

        /// <summary>
        /// Fills rows that already exist in the object: for rows 1 to rowCount, a copy of every
        /// column template is added to the row with the matching id.
        /// </summary>
        private static void AddFormValuesToProtocolFixedTable(XmlElement protocolObject, NameValueCollection formValues)
        {
            var tableId = protocolObject.Attributes["id"].Value;
            // Convert.ToInt32 turns a missing count (null) into 0, so no row is filled, while
            // non-numeric text throws FormatException.
            var rowCount = Convert.ToInt32(formValues[tableId + "_rowCount"]);
            for (var rowNumber = 1; rowNumber <= rowCount; rowNumber++)
            {
                // The id is compared as a number in XPath; a row must exist for every id up to
                // rowCount, since a missing one leaves currentRow null for AppendChild.
                var currentRow = protocolObject.SelectSingleNode("row[@id=" + rowNumber + "]");

                XmlElement clonedColumn;
                foreach (
                    XmlNode column in protocolObject.SelectNodes("column"))
                {
                    // A deep clone keeps the templates intact for the next row; they are removed
                    // only after all rows are built.
                    clonedColumn = (XmlElement)column.Clone();
                    // The clone is attached before its value is set because AutoValueColumn
                    // inspects its sibling columns through ParentNode; only columns earlier in
                    // template order are filled by then.
                    currentRow.AppendChild(clonedColumn);
                    AddFormValueToTableColumn(clonedColumn, tableId, rowNumber, formValues);
                }
            }
            RemoveExtraColumnsFromProtocolTable(protocolObject);
        }

        /// <summary>
        /// Creates new row elements with ids 1 to rowCount, appended after the column templates,
        /// each holding copies of every template.
        /// </summary>
        private static void AddFormValuesToProtocolDynamicTable(XmlElement protocolObject, NameValueCollection formValues)
        {
            var tableId = protocolObject.Attributes["id"].Value;
            var rowCount = Convert.ToInt32(formValues[tableId + "_rowCount"]);
            for (var rowNumber = 1; rowNumber <= rowCount; rowNumber++)
            {
                var currentRow = protocolObject.OwnerDocument.CreateElement("row");
                currentRow.SetAttribute("id", rowNumber.ToString());

                XmlElement clonedColumn;
                foreach (
                    XmlNode column in protocolObject.SelectNodes("column"))
                {
                    clonedColumn = (XmlElement)column.Clone();
                    currentRow.AppendChild(clonedColumn);
                    AddFormValueToTableColumn(clonedColumn, tableId, rowNumber, formValues);
                }
                // The row is attached only after its columns are filled; AutoValueColumn looks
                // only at the row itself, so this order is enough.
                protocolObject.AppendChild(currentRow);
            }
            RemoveExtraColumnsFromProtocolTable(protocolObject);
        }

        /// <summary>
        /// An autovalue column wins, then a calculated column; otherwise the posted value is read
        /// from a key like "meds___dose_2" for table "meds", column "dose", row 2. The table id is
        /// used as is, not lower-cased.
        /// </summary>
        private static void AddFormValueToTableColumn(
            XmlElement protocolTableColumn, string tableId, int rowNumber, NameValueCollection formValues)
        {
            if (AutoValueColumn(protocolTableColumn))
            {
                return;
            }

            if (CalculatedColumn(protocolTableColumn, tableId, rowNumber, formValues))
            {
                return;
            }

            var columnId = protocolTableColumn.Attributes["id"].Value;
            var value = formValues[tableId + "___" + columnId + "_" + rowNumber.ToString()];
            protocolTableColumn.SetAttribute("value", value);
        }

        /// <summary>
        /// Deletes the template columns that are direct children of the table, leaving only the
        /// filled row elements.
        /// </summary>
        private static void RemoveExtraColumnsFromProtocolTable(XmlElement protocolTable)
        {
            foreach (XmlNode extraColumn in protocolTable.SelectNodes("column"))
            {
                extraColumn.ParentNode.RemoveChild(extraColumn);
            }
        }

        /// <summary>
        /// Returns false when there is no autovalue; otherwise writes the autovalue, or an empty
        /// value in the cases below, and returns true so no posted value is read.
        /// </summary>
        private static bool AutoValueColumn(XmlElement protocolTableColumn)
        {
            var autoValue = protocolTableColumn.GetAttribute("autovalue");
            if (string.IsNullOrEmpty(autoValue))
            {
                return false;
            }

            //
            // This chunk is to address the behavior in the Regimen Table
            //

            // Bug fix for bug #8396 - Row headers appear on the intake/administration
            // Poor Implementation, but it the first time around on AutoValue columns
            // This is because the autoValue columns have default values that we don't 
            // want included if the other columns haven't been filled in by the user.  This is 
            // Driven off the Time Dimension column, if it's null or empty, then we'll empty the
            // autovalue value in that column also.  And this is only done on those two columns (time
            // dimension and drug name in the R/I table.
            if (protocolTableColumn.GetAttribute("id") == "timedimension")
            {
                // Blanks the time dimension when any calculated column in the same row already
                // holds an empty value.
                int checkNodeCount = protocolTableColumn.ParentNode.SelectNodes("column[@calculate='true' and @value='']").Count;
                if (checkNodeCount > 0)
                {
                    autoValue = string.Empty;
                }
            }

            // second part here is so that to fill in the Trigger name, so that the
            // association with the rest of the row is more apparent.
            if (protocolTableColumn.GetAttribute("id") == "trigger")
            {
                // Blanks the trigger when a drugname column in the same row holds an empty value;
                // only columns already appended to the row are seen, so this depends on column
                // order.
                int checkNodeCount = protocolTableColumn.ParentNode.SelectNodes("column[@id='drugname' and @value='']").Count;
                if (checkNodeCount > 0)
                {
                    autoValue = string.Empty;
                }
            }

            protocolTableColumn.SetAttribute("value", autoValue);
            return true;
        }

        /// <summary>
        /// Any calculate="true" column returns true, even when nothing is written, so it never
        /// takes a posted value; its inputs are the posted values of the columns named by
        /// firstcolumn and secondcolumn in the same row.
        /// </summary>
        private static bool CalculatedColumn(
            XmlElement protocolTableColumn, string tableId, int rowNumber, NameValueCollection formValues)
        {
            var calculate = protocolTableColumn.GetAttribute("calculate");
            if (calculate != "true")
            {
                return false;
            }

            var firstColumn = protocolTableColumn.GetAttribute("firstcolumn");

            var firstDate = string.Empty;
            if (!string.IsNullOrEmpty(firstColumn))
            {
                firstDate =
                    formValues[tableId + "___" + firstColumn + "_" + rowNumber.ToString()];
            }
            var secondColumn = protocolTableColumn.GetAttribute("secondcolumn");

            var secondDate = string.Empty;
            if (!string.IsNullOrEmpty(secondColumn))
            {
                secondDate =
                    formValues[tableId + "___" + secondColumn + "_" + rowNumber.ToString()];
            }

            // Only date columns are computed; for other data types the cloned value stays as it
            // was.
            if (protocolTableColumn.GetAttribute("datatype") == "date")
            {
                if (string.IsNullOrEmpty(firstDate) || string.IsNullOrEmpty(secondDate))
                {
                    protocolTableColumn.SetAttribute("value", "");
                }
                else
                {
                    DateTime firstDateParsed;
                    var successFirstDate = DateTime.TryParse(firstDate, out firstDateParsed);

                    DateTime secondDateParsed;
                    var successSecondDate = DateTime.TryParse(secondDate, out secondDateParsed);
                    
                    // If either date fails to parse, the value is left as cloned from the
                    // template; both parses use the current culture.
                    if (successFirstDate && successSecondDate)
                    {
                        var timeDimensionAbbreviation = protocolTableColumn.GetAttribute("timedimabbr");
                        // Any time dimension abbreviation other than "D" throws, even after both
                        // dates parsed.
                        if (timeDimensionAbbreviation != "D")
                        {
                            throw new GatewayException(
                                "only 'D' (Day) time differences are currently supported in calculated fields");
                        }
                        // Second minus first in days: a second date ten days after the first gives
                        // "10", and twelve hours more gives "10.5", with the decimal separator of
                        // the current culture.
                        protocolTableColumn.SetAttribute("value", (secondDateParsed - firstDateParsed).TotalDays.ToString());
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Every hiddenfield element in the hidden-field document adds one hdnfld under the first
        /// hdnflds element; its value is read by the hiddenfield's id and written under its output
        /// name, so an id that was not posted yields no value.
        /// </summary>
        private static void AddHiddenValuesToParkXml(
            XmlDocument dataEntryXml, XmlDocument messageParkInfoHiddenFields, NameValueCollection values)
        {
            var hiddenFieldList = dataEntryXml.SelectSingleNode("//hdnflds");
            foreach (
                XmlElement hiddenField in messageParkInfoHiddenFields.SelectNodes("//hiddenfield"))
            {
                var id = hiddenField.Attributes["id"].Value;
                var output = hiddenField.Attributes["output"].Value;
                var value = values[id];

                var xmlElement = dataEntryXml.CreateElement("hdnfld");
                xmlElement.SetAttribute("id", output);
                xmlElement.SetAttribute("value", value);

                hiddenFieldList.AppendChild(xmlElement);
            }
        }

        /// <summary>
        /// Only hidden fields marked toschema="true" are turned into text field objects with
        /// dynamic "0" and an empty label, appended under the first prtobjcts element.
        /// </summary>
        private static void AddHiddenSchemaObjectsToParkXml(XmlDocument dataEntryXml, XmlDocument messageParkInfoHiddenFields, NameValueCollection values)
        {
            var objectList = dataEntryXml.SelectSingleNode("//prtobjcts");
            foreach (
                XmlElement hiddenField in messageParkInfoHiddenFields.SelectNodes("//hiddenfield[@toschema='true']"))
            {
                var id = hiddenField.Attributes["id"].Value;
                var output = hiddenField.Attributes["output"].Value;
                var value = values[id];

                var xmlElement = dataEntryXml.CreateElement("prtobjct");
                xmlElement.SetAttribute("id", output);
                xmlElement.SetAttribute("type", "text");
                xmlElement.SetAttribute("objecttype", "field");
                xmlElement.SetAttribute("dynamic", "0");
                xmlElement.SetAttribute("value", value);
                xmlElement.SetAttribute("fieldlabel", "");

                objectList.AppendChild(xmlElement);
            }
        }
    }
}
