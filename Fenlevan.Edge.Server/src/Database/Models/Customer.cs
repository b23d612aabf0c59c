/*
 * Holds a customer's id and name; both are required at creation.
 */
namespace Fenlevan.Edge.Server.Database.Models;

public class Customer
{
    public required Guid Id { get; set; }
    public required string Name { get; set; }
}
