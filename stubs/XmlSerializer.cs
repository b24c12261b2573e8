// Stand-in for OpenNETCF.Runtime.Serializable.XmlSerializer from OpenNETCF's Smart Device
// Framework, which no package registry serves here: the three members BaseClass calls, handing
// on to System.Xml.Serialization.XmlSerializer.
using System;
using System.IO;

namespace OpenNETCF.Runtime.Serializable
{
    public class XmlSerializer
    {
        private System.Xml.Serialization.XmlSerializer _serializer;

        public XmlSerializer(Type type)
        {
            _serializer = new System.Xml.Serialization.XmlSerializer(type);
        }

        public object Deserialize(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return _serializer.Deserialize(stream);
            }
        }

        public void Serialize(object o, string path)
        {
            using (FileStream stream = File.Create(path))
            {
                _serializer.Serialize(stream, o);
            }
        }
    }
}
