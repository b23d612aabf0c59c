/*
 * Declares a class with no members, so it carries no child elements.
 */
using System.Xml.Serialization;

namespace Fenlevan.Edge.Server.Modules.Network.Wireless.Windows;

public class Connectivity { }
