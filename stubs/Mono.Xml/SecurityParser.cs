// Stand-in for Mono.Xml.SecurityParser: reads an XML text (with System.Xml) into a SecurityElement tree.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement m_root;

        public void LoadXml(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            m_root = Convert(document.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return m_root;
        }

        private static SecurityElement Convert(XmlElement element)
        {
            SecurityElement result = new SecurityElement(element.Name);
            foreach (XmlAttribute attribute in element.Attributes)
            {
                result.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
            }
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement)
                {
                    result.AddChild(Convert((XmlElement)child));
                }
                else if (child is XmlText)
                {
                    result.Text = SecurityElement.Escape(child.Value);
                }
            }
            return result;
        }
    }
}
