namespace Fenlevan.Edge.Server.Modules.Network.Wireless.Windows;

using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Unrecognized child elements are captured and written back unchanged, keeping vendor data intact.
/// </summary>
public class IHV
{
   // equivalent of wildcard process="lax" minOccurs="0" maxOccurs="unbounded"
   [XmlAnyElement]
   public List<XmlElement>? Elements { get; set; }
}
