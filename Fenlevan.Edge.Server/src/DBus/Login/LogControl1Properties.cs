/*
 * Mutable record grouping three string logging settings, with record value equality.
 */
using Tmds.DBus.Protocol;
namespace Fenlevan.Edge.Server.DBus.Login;
internal record LogControl1Properties
{
  public string LogLevel { get; set; }
  public string LogTarget { get; set; }
  public string SyslogIdentifier { get; set; }
}
