/*
 * Turns an XML string into a msg object with XmlSerializer, and hands back null through the ref
 * argument whenever deserialization throws.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace system.ZalsaTix.controllers
{
    public class xmlparser
    {
		public static void parseXmlMsg(string sMsg, ref msg xmlMsg)
		{
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(msg));

				using (StringReader reader = new StringReader(sMsg))
				{
					xmlMsg = (msg)serializer.Deserialize(reader);
				}
			}
			catch (Exception) 
			{
				xmlMsg = null;
			}
		}
    }
}
