using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.GraphQLClient;

namespace Fenlevan.Edge.Server.Modules;

public class UserService
{
    private readonly ApplicationDbContext _context;
    private readonly Microsoft.Extensions.DependencyInjection.IServiceScopeFactory _scopeFactory;
    /// <summary>
    /// Static because the hasher holds no per-request state and can be shared.
    /// </summary>
    private static readonly PasswordHasher<User> PasswordHasher = new();

    public UserService(ApplicationDbContext context, Microsoft.Extensions.DependencyInjection.IServiceScopeFactory scopeFactory)
    {
        _context      = context;
        _scopeFactory = scopeFactory;
    }
    
    /// <summary>Returns the user with the given username, or null if not found.</summary>
    public async Task<User?> GetUserAsync(string username)
    {
        if (string.IsNullOrWhiteSpace(username))
            return null;
        // FindAsync keys on the username, matching the lookup used during sync.
        return await _context.Users.FindAsync(username);
    }
    
    public Task<bool> VerifyPinAsync(User user, string pin)
    {
        if (user is null)
            return Task.FromResult(false);
		
        // An empty or mismatched pin yields Failed; SuccessRehashNeeded still counts as a match.
        var result = PasswordHasher.VerifyHashedPassword(user, user.PinHash, pin);
		
        return Task.FromResult(result != PasswordVerificationResult.Failed);
    }
    
    /// <summary>
    /// Returns the local cache immediately if it has data, otherwise blocks and syncs from
    /// the server. Pass <paramref name="forceSync"/> = true to always refresh from the server.
    /// </summary>
    public async Task<List<User>> ListAsync(bool forceSync = false, CancellationToken cancellationToken = default)
    {
        // No tracking since this list is returned for reading only.
        var cached = forceSync ? new List<User>() : await _context.Users.AsNoTracking().ToListAsync(cancellationToken);
        // Cached users with LoggedIn set sort first; users returned from a sync keep server order.
        return cached.Count > 0 ? cached.OrderByDescending(u => u.LoggedIn).ToList() : await UpdateUsersFromServerAsync(cancellationToken);
    }

    /// <summary>
    /// Fetches all users from the server, upserts them into the local cache (removing users
    /// no longer present), saves to the database, and returns the fetched list.
    /// </summary>
    private async Task<List<User>> UpdateUsersFromServerAsync(CancellationToken cancellationToken = default)
    {
        // Loaded before the fetch so the removal below compares against the pre-sync contents.
        var existingUsers  = await _context.Users.ToListAsync(cancellationToken);
        await using var scope = _scopeFactory.CreateAsyncScope();
        var graphQLClient  = scope.ServiceProvider.GetRequiredService<Fenlevan.Edge.GraphQL.IGraphQLClient>();
        var fetched = new List<User>();
        await foreach (var user in graphQLClient.ListUsersAsync(cancellationToken))
        {
            fetched.Add(user);

            var existing = _context.Users.Find([user.UserName]);
            if (existing is not null)
            {
                _context.Entry(existing).CurrentValues.SetValues(user);
                _context.Entry(existing).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            }
            else
            {
                _context.Users.Add(user);
            }
        }
		
        // Usernames are compared case-insensitively here, so a user whose name differs only by
        // case from a fetched one is not removed.
        _context.Users.RemoveRange(existingUsers.ExceptBy(fetched.Select(u => u.UserName), u => u.UserName, StringComparer.OrdinalIgnoreCase));
        await _context.SaveChangesAsync(cancellationToken);
        // Returns the fetched objects, not the tracked entities that were updated from them.
        return fetched;
    }
}
