/*
 * Maps auto and manual connection modes to their lowercase XML serialization names.
 */
namespace Fenlevan.Edge.Server.Modules.Network.Wireless.Windows;

using System.Xml.Serialization;

public enum ConnectionMode
{
    [XmlEnum("auto")]
    Auto = 0,

    [XmlEnum("manual")]
    Manual = 1
}
