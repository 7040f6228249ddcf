/*
 * Drives MessageXmlSchemaValidation.ValidateWithTemporaryAttributes with a small schema and a
 * data-entry document. Validate writes the schema to a temporary file, wraps the given body in the
 * schema's root element, runs the validation and deletes the file in every case. The tests show
 * that questionId, rowIndex and columnId attributes do not count as errors, that an invalid node
 * tied to a question comes back as an errors document labelled from the data entry, and that one
 * with no question raises GatewayException.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using LORVARA.Gateway.SharedLogic.Constants;
using LORVARA.Gateway.SharedLogic.Exceptions;
using LORVARA.Gateway.SharedLogic.MessageXmlCreation;
using Xunit;

namespace VeltetraTests
{
    public class MessageXmlSchemaValidationTests
    {
        /// <summary>
        /// Weight is an optional xs:decimal, so a non-numeric weight such as "heavy" is how these
        /// tests break the schema.
        /// </summary>
        const string Xsd = @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:referral' xmlns='urn:referral' elementFormDefault='qualified'>
  <xs:element name='Referral'>
    <xs:complexType>
      <xs:sequence>
        <xs:element name='Surname' type='xs:string' />
        <xs:element name='Weight' type='xs:decimal' minOccurs='0' />
      </xs:sequence>
    </xs:complexType>
  </xs:element>
</xs:schema>";

        /// <summary>
        /// Labels for errors come from here: surname has a field label, and the observations table
        /// has row 1 with a weight column labelled Weight.
        /// </summary>
        const string DataEntryXml = "<prtobjcts><prtobjct id='surname' fieldlabel='Surname' /><prtobjct id='observations' tablelabel='Observations'><row id='1'><column id='weight' columnlabel='Weight' /></row></prtobjct></prtobjcts>";

        static void Validate(string body)
        {
            var xsd = Path.GetTempFileName();
            File.WriteAllText(xsd, Xsd);
            try
            {
                var messageXml = new XmlDocument();
                // Body elements need the ref prefix to land in urn:referral, which the schema
                // demands because elementFormDefault is qualified.
                messageXml.LoadXml("<ref:Referral xmlns:ref='urn:referral'>" + body + "</ref:Referral>");
                var dataEntryXml = new XmlDocument();
                dataEntryXml.LoadXml(DataEntryXml);
                MessageXmlSchemaValidation.ValidateWithTemporaryAttributes(xsd, "urn:referral", messageXml, dataEntryXml, false);
            }
            finally
            {
                File.Delete(xsd);
            }
        }

        [Fact]
        public void TemporaryAttributesAreNotErrors()
        {
            Validate("<ref:Surname questionId='surname'>Smith</ref:Surname><ref:Weight questionId='observations' rowIndex='1' columnId='weight'>70.5</ref:Weight>");
        }

        [Fact]
        public void InvalidNodeOfAQuestionRaisesTheErrorsXml()
        {
            var exception = Assert.Throws<MessageXmlSchemaValidationException>(() => Validate("<ref:Surname questionId='surname'>Smith</ref:Surname><ref:Weight questionId='observations' rowIndex='1' columnId='weight'>heavy</ref:Weight>"));

            // The error is traced back through questionId to prtobjct observations, giving
            // questionText from its tablelabel and columnText from the columnlabel of the column
            // whose id matches columnId.
            var error = (XmlElement)exception.SchemaErrors.SelectSingleNode("/errors/error");
            Assert.Equal("observations", error.GetAttribute("questionId"));
            Assert.Equal("Observations", error.GetAttribute("questionText"));
            Assert.Equal("Weight", error.GetAttribute("columnText"));
            Assert.Equal("1", error.GetAttribute("rowIndex"));
            Assert.Equal("Invalid value", error.GetAttribute("message"));
        }

        [Fact]
        public void InvalidNodeOfNoQuestionRaisesGatewayException()
        {
            var exception = Assert.Throws<GatewayException>(() => Validate("<ref:Surname>Smith</ref:Surname><ref:Weight>heavy</ref:Weight>"));

            // Without questionId the error cannot be tied to a question, so the message carries
            // the error count and the error code name instead.
            Assert.StartsWith("Internal schema validation errors count=1:", exception.Message);
            Assert.Contains("InvalidDatatype", exception.Message);
        }

        [Fact]
        public void ErrorCodesNameOneErrorEach()
        {
            // A duplicate number would make the distinct count smaller than the total count.
            var codes = Enum.GetValues(typeof(ErrorEnum)).Cast<int>().ToList();

            Assert.Equal(codes.Count, codes.Distinct().Count());
        }
    }
}
