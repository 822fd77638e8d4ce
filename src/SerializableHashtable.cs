/*
 * A Hashtable that XmlSerializer can write and read through IXmlSerializable. WriteXml emits each
 * entry as a Key element and a Value element, each tagged with its assembly-qualified type name.
 * ReadXml walks the same layout, and processKeyValuePairNode uses those type names to build one
 * serializer per key and per value. Writer and reader must agree on the element names and their
 * order.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Newtonsoft.Json;

namespace Services.PUBLIC
{
    public class SerializableHashtable : Hashtable, IXmlSerializable
    {
        #region Serialization Implementation

        public SerializableHashtable() { }

        public void WriteXml(System.Xml.XmlWriter writer)
        {           
            writer.WriteStartElement("KeyValuePairs");

            foreach (Object key in this.Keys)
            {
                writer.WriteStartElement("KeyValuePair");

                writer.WriteStartElement("Key");
                // The type name is stored with the key so the reader can rebuild the exact type;
                // that type's assembly must be loadable when reading.
                writer.WriteAttributeString("Type", key.GetType().AssemblyQualifiedName);
                XmlSerializer keySerializer = new XmlSerializer(key.GetType());
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                Object value = this[key];
                // A null value is written with type Object so that a serializer can still be
                // created for it.
                Type valueType = null == value ? typeof(Object) : value.GetType();
                writer.WriteStartElement("Value");
                writer.WriteAttributeString("Type", valueType.AssemblyQualifiedName);
                XmlSerializer valueSerializer = new XmlSerializer(valueType);
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        public XmlSchema GetSchema() { return null; }
        
        public void ReadXml(System.Xml.XmlReader reader)
        {
            this.Clear();

            // Name of the element wrapping the table. It is remembered so the loop can stop when
            // the reader comes back to that name, at its end tag, and step past it.
            string readerLocalName= reader.LocalName;

            while (reader.Read())
            {
                if (reader.LocalName == "KeyValuePairs") reader.Read();                
                if (reader.LocalName == "KeyValuePair")
                {
                    processKeyValuePairNode(reader);
                    // Moves the reader on from the end of the entry's Value content toward the
                    // next entry or the closing tags.
                    reader.Read();                    
                }
                if (readerLocalName == reader.LocalName)
                {
                    reader.Read();
                    break;
                }
            }
        }
        
        private void processKeyValuePairNode(XmlReader reader)
        {            
            // Each Read steps one node: onto Key, into its serialized content, past the Key end
            // tag to Value, then into the value's content. Each Deserialize call consumes one
            // whole element.
            reader.Read();
            ensureExpectedNode(reader, "Key");           
            Type keyType = getTypeFromCurrentNode(reader);
            XmlSerializer keySerializer = new XmlSerializer(keyType);
            reader.Read();
            Object key = keySerializer.Deserialize(reader);
            reader.Read();
            
            ensureExpectedNode(reader, "Value");           
            Type valueType = getTypeFromCurrentNode(reader);
            XmlSerializer valueSerializer = new XmlSerializer(valueType);
            reader.Read();
            Object value = valueSerializer.Deserialize(reader);            
            
            // Hashtable.Add throws on a repeated key, so duplicate keys in the XML stop the read.
            this.Add(key, value);
        }

        private void ensureExpectedNode(XmlReader reader, string expectedLocalName)
        {
            if (reader.LocalName != expectedLocalName)
                throw new ApplicationException("SerializableHashtable Deserialization Error: Expected node '" + expectedLocalName + "' but found node '" + reader.LocalName + "'.");
        }

        private Type getTypeFromCurrentNode(XmlReader reader)
        {
            String typeName = reader.GetAttribute("Type");            
            // Type.GetType returns null when the named type cannot be resolved.
            return Type.GetType(typeName);
        }

        #endregion
    }
}
