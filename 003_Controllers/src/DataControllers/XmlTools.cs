/*
 * Converts between the msg type and the XML text the native library exchanges. One direction
 * serializes without a declaration or namespaces; the other fills a new msg through
 * xmlparser.parseXmlMsg.
 */
using System.Xml;
using System.Xml.Serialization;
using system.ZalsaTix;
using system.ZalsaTix.controllers;

namespace WorkerBusWayService.DataControllers
{
    public static class XmlTools
    {
        // The message as the AMI library takes it: no XML declaration and no namespaces.
        public static string CleanXmlAmiAPI(msg xmlMsg)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(msg));
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding its
            // xsi and xsd declarations.
            namespaces.Add("", "");

            using (StringWriter writer = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(xmlWriter, xmlMsg, namespaces);
                }
                return writer.ToString();
            }
        }

        public static msg ConvertToXmlAPI(string sXml)
        {
            msg xmlMsg = new msg();
            xmlparser.parseXmlMsg(sXml, ref xmlMsg);
            return xmlMsg;
        }
    }
}
