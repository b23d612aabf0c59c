using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus.Login;

/// <summary>
/// Proxy for org.freedesktop.login1.User on one user's object path; Login1Service.CreateUser makes it.
/// </summary>
internal class User : Login1Object
{
    public User(Login1Service service, ObjectPath path) : base(service, path)
    {
    }
}
