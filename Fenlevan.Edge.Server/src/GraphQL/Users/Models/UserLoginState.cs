/*
 * Names the two outcomes of a user login attempt, numbered from one.
 */
namespace Fenlevan.Edge.Server.GraphQL.Users.Models;

public enum UserLoginState
{
    Success = 1,
    InvalidUsernameOrPin = 2
}
