/*
 * Models a user with names, login and logout times, and a PIN hash.
 */
using HotChocolate;

namespace Fenlevan.Edge.Server.Database.Models;

public class User
{
    public required string UserName { get; set; }

    public required string FirstName { get; set; }

    public required string LastName { get; set; }

    public DateTime? LoggedIn { get; set; }

    public DateTime? LoggedOut { get; set; }
    /// <summary>
    /// Left out of the GraphQL schema so clients cannot query the hash.
    /// </summary>
    [GraphQLIgnore]
    public required string PinHash { get; set; }
}
