/*
 * Holds the authentication, encryption and optional useOneX elements of an XML wireless profile
 * for XmlSerializer.
 */
using System.Xml.Serialization;
namespace Fenlevan.Edge.Server.Modules.Network.Wireless.Windows;

public class AuthEncryption
{
   [XmlElement("authentication")]
   public string Authentication { get; set; } = string.Empty;
   
   [XmlElement("encryption")]
   public string Encryption { get; set; } = string.Empty;
   
   [XmlElement("useOneX")]
   public bool? UseOneX { get; set; }

   /// <summary>
   /// XmlSerializer finds this method by its name and writes useOneX only while UseOneX is set.
   /// </summary>
   public bool ShouldSerializeUseOneX()
   {
      return UseOneX.HasValue;
   }
}
