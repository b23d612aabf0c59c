/*
 * Records vehicle lifecycle events for power, user session, load and motion into the database, and
 * keeps the application state flags in step with them. Each public method only enqueues a delegate
 * on EventQueue. That delegate later resolves the database context and IAppState from the provider
 * it is handed, checks the current flag, writes events through CreateEvent and then updates the
 * flag. Repeated or out-of-order calls are therefore judged against the state at run time.
 * CreateEvent also pairs opening and closing event types through a correlation table keyed by
 * event type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Server.Database;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Modules.Models;
using Fenlevan.Edge.Server.StateManagement.Models;
using VehicleEvent = Fenlevan.Edge.Server.Modules.Models.VehicleEvent;

namespace Fenlevan.Edge.Server.Synchronization.Producers;

public class VehicleEventProducer
{
    /// <summary>
    /// Maps each closing event type to the opening type it pairs with, read once from CorrelateWith
    /// attributes on the enum members; types without the attribute are absent and are handled as
    /// opening events.
    /// </summary>
    private static readonly Dictionary<VehicleEventType, VehicleEventType> CorrelationLookup =
        InitializeEventTypeCorrelations();

    private readonly ILogger<VehicleEventProducer> _logger;

    private readonly EventQueue _eventQueue;

    public VehicleEventProducer(ILogger<VehicleEventProducer> logger, EventQueue eventQueue)
    {
        _logger = logger;
        _eventQueue = eventQueue;
    }

    /// <summary>
    /// Reflects over every VehicleEventType member by name; members lacking the attribute are
    /// skipped, so the map may be empty.
    /// </summary>
    private static Dictionary<VehicleEventType, VehicleEventType> InitializeEventTypeCorrelations()
    {
        var mapping = new Dictionary<VehicleEventType, VehicleEventType>();
        foreach (var status in Enum.GetValues<VehicleEventType>())
        {
            if (typeof(VehicleEventType).GetField(status.ToString())
                    ?.GetCustomAttribute<CorrelateWithAttribute>() is { } correlation)
            {
                mapping.Add(status, correlation.Type);
            }
        }

        return mapping;
    }

    /// <summary>
    /// The delegate does not run here; it runs when EventQueue executes it, with the provider and
    /// cancellation token the queue supplies.
    /// </summary>
    private ValueTask QueueEvent(Func<IServiceProvider, CancellationToken, Task> action)
    {
        return _eventQueue.Enqueue(action);
    }

    /// <summary>
    /// Snapshots position, rotation, localization and camera session from app state as they are
    /// when the queued work runs. It then lets configure add properties before correlation is
    /// resolved, so the lookup uses the type as it stands after configure.
    /// </summary>
    private async Task CreateEvent(ApplicationDbContext db, IAppState appState, VehicleEventType type,
        DateTime timestamp, Action<VehicleEvent>? configure, CancellationToken ct)
    {
        var @event = new VehicleEvent
        {
            Type = type,
            Timestamp = timestamp,
            Translation = appState.VehicleTranslation.Copy(),
            Rotation = appState.VehicleRotation.Copy(),
            Localized = appState.IsLocalized,
            CameraSessionId = appState.CameraSessionId,
        };

        configure?.Invoke(@event);

        // Store or remove correlation
        if (CorrelationLookup.TryGetValue(@event.Type, out var originType))
        {
            // Remove correlation
            var correlation = await db.VehicleEventCorrelations.FindAsync(new object[] { originType }, ct);
            if (correlation != null)
            {
                @event.CorrelationKey = correlation.CorrelationKey;
                db.VehicleEventCorrelations.Remove(correlation);
            }
        }
        else
        {
            // Store correlation
            @event.CorrelationKey = Guid.CreateVersion7();

            var correlation = new VehicleEventCorrelation(@event.Type, @event.CorrelationKey.Value);

            await db.VehicleEventCorrelations
                .Upsert(correlation)
                .On(x => x.Type)
                .WhenMatched((existing, insert) => new VehicleEventCorrelation
                {
                    Type = insert.Type,
                    CorrelationKey = insert.CorrelationKey
                })
                .RunAsync(ct);
        }


        // Only the presence of the correction key matters for the log text, not its value.
        var isCorrection = @event.Properties.ContainsKey("correction");
        _logger.LogInformation("Generating {event} Event {correction}", type,
            isCorrection ? "- correction" : string.Empty);

        db.VehicleEvents.Add(@event);

        await db.SaveChangesAsync(ct);
    }

    public ValueTask CreateApplicationStarted()
    {
        return QueueEvent(async (IServiceProvider services, CancellationToken ct) =>
        {
            var db = services.GetRequiredService<ApplicationDbContext>();
            var appState = services.GetRequiredService<IAppState>();

            // Did we power down abruptly, if the app state is still powered on, we must have?
            if (appState.IsPoweredOn)
            {
                // The synthetic stop is stamped with the last state update, or now if there is
                // none, and is marked as a correction; it also closes any open idle, load and user
                // states.
                await CreateApplicationStoppedInternal(db, appState, appState.LastUpdated ?? DateTime.UtcNow, true,
                    ct);
            }

            // The process start time, converted to UTC, is used instead of the time this queued
            // work runs.
            var lastStarted = Process.GetCurrentProcess().StartTime.ToUniversalTime();

            // Get system uptime
            var uptime = SystemUptimeHelper.GetSystemUptime();

            await CreateEvent(db, appState, VehicleEventType.ApplicationStarted, lastStarted,
                e =>
                {
                    // Uptime is added only when the helper returns a value.
                    if (uptime.HasValue) e.Properties["system_uptime"] = uptime;
                }, ct);

            await appState.Set(c => c.SetIsPoweredOn(true));
        });
    }

    public ValueTask CreateApplicationStopped(DateTime timestamp, bool isCorrection)
    {
        return QueueEvent((services, ct) =>
        {
            var db = services.GetRequiredService<ApplicationDbContext>();
            var appState = services.GetRequiredService<IAppState>();
            return CreateApplicationStoppedInternal(db, appState, timestamp, isCorrection, ct);
        });
    }

    /// <summary>
    /// Closes every open state before the stop event, each marked as an edge correction whatever
    /// isCorrection is. The offsets place them before the stop: for a stop at 12:00:00.000, the
    /// load drop-off is at 11:59:59.997, idle start at .998 and user logoff at .999, although they
    /// are written in idle, load, logoff order.
    /// </summary>
    private async Task CreateApplicationStoppedInternal(ApplicationDbContext db, IAppState appState,
        DateTime timestamp,
        bool isCorrection, CancellationToken ct)
    {
        if (appState.IsMoving)
        {
            await CreateEvent(db, appState, VehicleEventType.VehicleIdleStart, timestamp.AddMilliseconds(-2),
                e =>
                {
                    e.Properties["correction"] = "edge";
                    e.Properties["username"] = appState.Username;
                }, ct);
            await appState.Set(c => c.SetIsMoving(false));
        }

        if (appState.HasLoad)
        {
            await CreateEvent(db, appState, VehicleEventType.VehicleDroppedOffLoad, timestamp.AddMilliseconds(-3),
                e =>
                {
                    e.Properties["correction"] = "edge";
                    e.Properties["username"] = appState.Username;
                }, ct);
            await appState.Set(c => c.SetHasLoad(false));
        }

        if (appState.IsUserLoggedIn)
        {
            await CreateEvent(db, appState, VehicleEventType.UserLoggedOffVehicle, timestamp.AddMilliseconds(-1),
                e =>
                {
                    e.Properties["correction"] = "edge";
                    // The username is read before the Set below clears it, because configure runs
                    // inside CreateEvent.
                    e.Properties["username"] = appState.Username;
                    e.Properties["initiated_by_user"] = false;
                }, ct);
            await appState.Set(c =>
            {
                c.SetUsername(null);
                c.SetIsUserLoggedIn(false);
            });
        }

        await CreateEvent(db, appState, VehicleEventType.ApplicationStopped, timestamp,
            e =>
            {
                if (isCorrection) e.Properties["correction"] = "edge";
            }, ct);

        await appState.Set(c => c.SetIsPoweredOn(false));
    }

    public ValueTask UserLoggedIn(string username)
    {
        return QueueEvent(async (services, ct) =>
        {
            var db = services.GetRequiredService<ApplicationDbContext>();
            var appState = services.GetRequiredService<IAppState>();

            // A second login without a logoff first writes an automatic logoff of the previous
            // user, with initiated_by_user false.
            if (appState.IsUserLoggedIn)
            {
                // Log off previous user
                await CreateEvent(db, appState, VehicleEventType.UserLoggedOffVehicle, DateTime.UtcNow,
                    e =>
                    {
                        e.Properties["correction"] = "edge";
                        e.Properties["username"] = appState.Username;
                        e.Properties["initiated_by_user"] = false;
                    }, ct);
                await appState.Set(c =>
                {
                    c.SetUsername(null);
                    c.SetIsUserLoggedIn(false);
                });
            }

            await CreateEvent(db, appState, VehicleEventType.UserLoggedOnToVehicle, DateTime.UtcNow,
                e => { e.Properties["username"] = username; }, ct);

            await appState.Set(c =>
            {
                c.SetIsUserLoggedIn(true);
                c.SetUsername(username);
            });
        });
    }

    public ValueTask UserLoggedOff(bool initiatedByUser, DateTime timestamp, bool isCorrection)
    {
        return QueueEvent(async (services, ct) =>
        {
            var db = services.GetRequiredService<ApplicationDbContext>();
            var appState = services.GetRequiredService<IAppState>();

            // A logoff with no user logged in is ignored, so repeated logoffs write nothing.
            if (!appState.IsUserLoggedIn)
            {
                return;
            }

            await CreateEvent(db, appState, VehicleEventType.UserLoggedOffVehicle, timestamp,
                e =>
                {
                    if (isCorrection) e.Properties["correction"] = "edge";
                    e.Properties["username"] = appState.Username;
                    e.Properties["initiated_by_user"] = initiatedByUser;
                }, ct);

            await appState.Set(c =>
            {
                c.SetUsername(null);
                c.SetIsUserLoggedIn(false);
            });
        });
    }

    public ValueTask LoadPickedUp(CancellationToken cancellationToken = default)
    {
        return QueueEvent(async (services, ct) =>
        {
            var db = services.GetRequiredService<ApplicationDbContext>();
            var appState = services.GetRequiredService<IAppState>();

            // Only the first pickup while no load is held writes an event; here the flag is set
            // before the event is written.
            if (!appState.HasLoad)
            {
                await appState.Set(c => c.SetHasLoad(true));

                // The timestamp is taken when the queued work runs, not when LoadPickedUp was
                // called.
                var timestamp = TimeProvider.System.GetUtcDateTime();
                await CreateEvent(db, appState, VehicleEventType.VehiclePickedUpLoad, timestamp,
                    e => { e.Properties["username"] = appState.Username; }, ct);
            }
        });
    }

    public ValueTask LoadDroppedOff(DateTime timestamp, bool isCorrection)
    {
        return QueueEvent(async (services, ct) =>
        {
            var db = services.GetRequiredService<ApplicationDbContext>();
            var appState = services.GetRequiredService<IAppState>();

            // A drop-off is written only while a load is held.
            if (appState.HasLoad)
            {
                await CreateEvent(db, appState, VehicleEventType.VehicleDroppedOffLoad, timestamp,
                    e =>
                    {
                        if (isCorrection) e.Properties["correction"] = "edge";
                        e.Properties["username"] = appState.Username;
                    }, ct);

                await appState.Set(c => c.SetHasLoad(false));
            }
        });
    }

    public ValueTask IdleStarted(DateTime timestamp, bool isCorrection)
    {
        return QueueEvent(async (services, ct) =>
        {
            var db = services.GetRequiredService<ApplicationDbContext>();
            var appState = services.GetRequiredService<IAppState>();

            // Idle start applies only while moving; IdleEnded is the counterpart that sets the
            // flag back.
            if (appState.IsMoving)
            {
                await CreateEvent(db, appState, VehicleEventType.VehicleIdleStart,
                    timestamp, e =>
                    {
                        if (isCorrection) e.Properties["correction"] = "edge";
                        e.Properties["username"] = appState.Username;
                    }, ct);

                await appState.Set(c => c.SetIsMoving(false));
            }
        });
    }

    public ValueTask IdleEnded()
    {
        return QueueEvent(async (services, ct) =>
        {
            var db = services.GetRequiredService<ApplicationDbContext>();
            var appState = services.GetRequiredService<IAppState>();

            // Motion resumes only from the idle state, and its timestamp is taken when the queued
            // work runs.
            if (!appState.IsMoving)
            {
                var timestamp = TimeProvider.System.GetUtcDateTime();
                await CreateEvent(db, appState, VehicleEventType.VehicleIdleEnd,
                    timestamp, e => { e.Properties["username"] = appState.Username; }, ct);

                await appState.Set(c => c.SetIsMoving(true));
            }
        });
    }
}
