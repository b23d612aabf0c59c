/*
 * Wraps a D-Bus connection together with the login1 bus name to address. The factory methods hand
 * this service to each new proxy, so every proxy they create talks over the same connection to the
 * same destination.
 */
#nullable enable
#pragma warning disable 1591

namespace Fenlevan.Edge.Server.DBus.Login
{
    using Tmds.DBus.Protocol;

    internal class Login1Service
    {
        public Connection Connection { get; }
        public string Destination { get; }

        /// <summary>
        /// The connection and destination are fixed once here. Proxies read them back through this
        /// instance when they build each message.
        /// </summary>
        public Login1Service(Connection connection, string destination)
        {
            this.Connection = connection;
            Destination = destination;
        }

        public LogControl1 CreateLogControl1(ObjectPath path) => new LogControl1(this, path);
        public Manager CreateManager(ObjectPath path) => new Manager(this, path);
        public User CreateUser(ObjectPath path) => new User(this, path);
        public Session CreateSession(ObjectPath path) => new Session(this, path);
        public Seat CreateSeat(ObjectPath path) => new Seat(this, path);
    }
}
