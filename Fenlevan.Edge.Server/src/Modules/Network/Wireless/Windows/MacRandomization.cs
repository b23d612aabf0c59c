/*
 * Maps the enableRandomization and randomizationSeed elements, each written only while its
 * nullable value is set.
 */
using System.Xml.Serialization;
namespace Fenlevan.Edge.Server.Modules.Network.Wireless.Windows;

public class MacRandomization
{
   [XmlElement("enableRandomization")]
   public bool? EnableRandomization { get; set; }
   public bool ShouldSerializeEnableRandomization() => EnableRandomization.HasValue;

   [XmlElement("randomizationSeed")]
   public int? RandomizationSeed { get; set; }
   /// <summary>
   /// An unset seed is left out instead of being written as zero.
   /// </summary>
   public bool ShouldSerializeRandomizationSeed() => RandomizationSeed.HasValue;
}
