/*
 * Maps IBSS and ESS connection types to identically named XML values.
 */
namespace Fenlevan.Edge.Server.Modules.Network.Wireless.Windows;

using System.Xml.Serialization;

public enum ConnectionType
{
    [XmlEnum("IBSS")]
    IBSS = 0,

    [XmlEnum("ESS")]
    ESS = 1
}
