// Small working replacement for Mono.Xml.SecurityParser from the Unity runtime's core library,
// which .NET lacks. It hands the parsing on to System.Xml and builds the SecurityElement tree.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement mRoot;

        public void LoadXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            mRoot = ToElement(doc.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return mRoot;
        }

        private static SecurityElement ToElement(XmlElement node)
        {
            SecurityElement element = new SecurityElement(node.Name);
            // SecurityElement keeps attribute values escaped and unescapes them in Attribute().
            foreach (XmlAttribute attribute in node.Attributes)
                element.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
            foreach (XmlNode child in node.ChildNodes)
            {
                XmlElement childElement = child as XmlElement;
                if (childElement != null)
                    element.AddChild(ToElement(childElement));
            }
            return element;
        }
    }
}
