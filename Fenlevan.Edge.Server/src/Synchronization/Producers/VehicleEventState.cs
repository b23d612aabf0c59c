/*
 * Records vehicle lifecycle events (application start and stop, idle start and end, load pickup
 * and drop-off, user login and logout) as database rows and keeps the shared app state in step
 * with them. Each public method of VehicleEventState queues one work item; when the queue runs it,
 * EnqueueWorkAsync builds an EventStateContext from the supplied services, runs the step and saves
 * once. Before writing an event, the context checks the app state. Where the new event would
 * contradict it, the context first writes corrective events a few milliseconds earlier, so the
 * stored sequence stays paired. Correlation keys link events across work items through
 * VehicleEventCorrelations rows.
 */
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
using System.Reflection;

namespace Fenlevan.Edge.Server.Synchronization.Producers
{
    public partial class VehicleEventState
    {
        private readonly EventQueue _queue;

        public VehicleEventState(EventQueue queue)
        {
            _queue = queue;
        }

        /// <summary>
        /// Repairs the record after an unclean shutdown: if the state still says powered on, a
        /// corrective stop is written at lastUpdated (or now when that is null), which also closes
        /// any open load, movement and login. The user is resumed only when lastUpdated is within
        /// five minutes of now: with lastUpdated 12:00:00, a run at 12:04 gives threshold 11:59 and
        /// resumes, while a run at 12:06 gives 12:01 and does not.
        /// </summary>
        public async Task ApplicationStarted(DateTime? lastUpdated)
        {
            await EnqueueWorkAsync(async context =>
            {
                // The started event carries the process start time in UTC, not the time this work
                // item runs.
                var started = System.Diagnostics.Process.GetCurrentProcess().StartTime.ToUniversalTime();

                // The username is captured before the corrective stop because that stop's logout
                // clears it from the state.
                string? resumeUsername = null;
                if (context.State.IsPoweredOn)
                {
                    context.Logger.LogWarning("Application state is powered on {lastUpdated}, suspected crash", lastUpdated);
                    if (lastUpdated.HasValue && !string.IsNullOrWhiteSpace(context.State.Username))
                    {
                        var resumeThreshold = DateTime.UtcNow.Subtract(TimeSpan.FromMinutes(5));
                        if (resumeThreshold <= lastUpdated.Value)
                            resumeUsername = context.State.Username;
                    }

                    await context.CreateApplicationStoppedAsync(lastUpdated ?? DateTime.UtcNow, true);
                }

                await context.CreateApplicationStartedAsync(started);
                if (!string.IsNullOrWhiteSpace(resumeUsername))
                {
                    context.Logger.LogWarning("Resuming as {username} due to suspected crash", resumeUsername);
                    await context.CreateUserLoggedInAsync(DateTime.UtcNow, resumeUsername);
                }
            });
        }

        public async ValueTask ApplicationStopped()
        {
            await EnqueueWorkAsync(async context =>
            {
                // Timestamps come from DateTime.UtcNow inside the work item, so they reflect when
                // the queue runs the item rather than when the method was called.
                await context.CreateApplicationStoppedAsync(DateTime.UtcNow);
            });
        }

        public async ValueTask IdleStarted()
        {
            await EnqueueWorkAsync(async context =>
            {
                await context.CreateIdleStartAsync(DateTime.UtcNow);
            });
        }

        public async ValueTask IdleEnded()
        {
            await EnqueueWorkAsync(async context =>
            {
                await context.CreateIdleEndAsync(DateTime.UtcNow);
            });
        }

        public async ValueTask LoadPickedUp()
        {
            await EnqueueWorkAsync(async context =>
            {
                await context.CreatePickupAsync(DateTime.UtcNow);
            });
        }

        public async ValueTask LoadDroppedOff()
        {
            await EnqueueWorkAsync(async context =>
            {
                await context.CreateDropOffAsync(DateTime.UtcNow);
            });
        }

        public async ValueTask UserLoggedIn(string username)
        {
            await EnqueueWorkAsync(async context =>
            {
                await context.CreateUserLoggedInAsync(DateTime.UtcNow, username);
            });
        }

        public async ValueTask UserLoggedOut(bool initiatedByUser)
        {
            await EnqueueWorkAsync(async context =>
            {
                await context.CreateUserLoggedOutAsync(DateTime.UtcNow, initiatedByUser);
            });
        }

        /// <summary>
        /// Services are resolved from the provider the queue hands in, once per run. All tracked
        /// changes from the work, including corrective events and user updates, are written by the
        /// single SaveChangesAsync after it; if the work throws, that save is not reached.
        /// </summary>
        private async ValueTask EnqueueWorkAsync(Func<EventStateContext, Task> work)
        {
            await _queue.Enqueue(async sp =>
            {
                var logger = sp.GetRequiredService<ILogger<VehicleEventState>>();
                var state = sp.GetRequiredService<IAppState>();
                var db = sp.GetRequiredService<ApplicationDbContext>();
                var context = new EventStateContext(logger, state, db);
                await work.Invoke(context);
                await db.SaveChangesAsync();
            });
        }

        private partial class EventStateContext
        {
            /// <summary>
            /// Keys used in VehicleEvent.Properties; UserNameKey is also read back when updating
            /// the state and the user row.
            /// </summary>
            private const string CorrectionKey = "correction";
            private const string UserNameKey = "username";
            private const string InitiatedByUserKey = "initiated_by_user";
            private const string SystemUptimeKey = "system_uptime";

            /// <summary>
            /// Maps an event type to the type whose stored correlation row it consumes; built once
            /// by reflection from CorrelateWithAttribute on the enum members.
            /// </summary>
            private static readonly Dictionary<VehicleEventType, VehicleEventType> CorrelationLookup = InitializeEventTypeCorrelations();

            private readonly ILogger _logger;
            private readonly IAppState _state;
            private readonly ApplicationDbContext _db;

            public EventStateContext(ILogger logger, IAppState state, ApplicationDbContext context)
            {
                _logger = logger;
                _state = state;
                _db = context;
            }

            public ILogger Logger => _logger;
            public IAppState State => _state;

            /// <summary>
            /// Builds the event from the current state, assigns its correlation key, adds it to the
            /// context and applies it to the state at once, so a later check in the same work item
            /// sees the new state; the corrective cascades depend on that. The state username is
            /// written before configure runs, so configure can overwrite it, as a login does with
            /// the new user's name.
            /// </summary>
            private async Task<VehicleEvent> CreateAndApplyEventAsync(VehicleEventType type, DateTime timestamp, Action<VehicleEvent>? configure = null, bool isCorrection = false)
            {
                LogCreatingEventTypeAtTimestampCorrectionIsCorrection(type, timestamp, isCorrection);
                var vehicleEvent = new VehicleEvent
                {
                    Type = type,
                    Timestamp = timestamp,
                    Translation = State.VehicleTranslation.Copy(),
                    Rotation = State.VehicleRotation.Copy(),
                    Localized = State.IsLocalized,
                    CameraSessionId = State.CameraSessionId,
                };

                // Types with a lookup entry take the key from the row stored under their paired
                // type and delete that row, closing the pair; when no such row exists the key
                // stays unset.
                if (CorrelationLookup.TryGetValue(type, out var correlationTypeKey))
                {
                    var correlation = await _db.VehicleEventCorrelations.FindAsync(correlationTypeKey);
                    if (correlation != null)
                    {
                        vehicleEvent.CorrelationKey = correlation.CorrelationKey;
                        _db.VehicleEventCorrelations.Remove(correlation);
                    }
                }
                else
                {
                    // Types without an entry open a new time-ordered version 7 key and store it
                    // under their own type, replacing any earlier row of that type, so the next
                    // correlated event picks up the newest key.
                    vehicleEvent.CorrelationKey = Guid.CreateVersion7();

                    var correlation = new VehicleEventCorrelation(type, vehicleEvent.CorrelationKey.Value);
                    // A row of this type already marked for removal in this work item is dropped
                    // from tracking, so the later save does not delete the upserted key.
                    var pendingEntry = _db.ChangeTracker.Entries<VehicleEventCorrelation>().FirstOrDefault(e => e.Entity.Type == type);
                    if (pendingEntry != null)
                        pendingEntry.State = EntityState.Detached;
                    // The upsert is run here against the database, not at the final save.
                    await _db.VehicleEventCorrelations
                        .Upsert(correlation)
                        .On(x => x.Type)
                        .WhenMatched((existing, insert) => new VehicleEventCorrelation()
                        {
                            Type = insert.Type,
                            CorrelationKey = insert.CorrelationKey,
                        })
                        .RunAndReturnAsync();
                }

                if (isCorrection)
                    vehicleEvent.Properties[CorrectionKey] = "edge";
                if (State.Username is string username)
                    vehicleEvent.Properties[UserNameKey] = username;

                configure?.Invoke(vehicleEvent);
                _db.VehicleEvents.Add(vehicleEvent);

                await UpdateStateAsync(vehicleEvent);
                return vehicleEvent;
            }

            /// <summary>
            /// Only the eight listed types change the state, and any other type leaves it as is;
            /// login takes the username from the event properties, which configure has already
            /// filled.
            /// </summary>
            private async Task UpdateStateAsync(VehicleEvent @event)
            {
                switch (@event.Type)
                {
                    case VehicleEventType.ApplicationStarted:
                        await State.Set(c => c.SetIsPoweredOn(true), true);
                        break;
                    case VehicleEventType.ApplicationStopped:
                        await State.Set(c => c.SetIsPoweredOn(false), true);
                        break;
                    case VehicleEventType.UserLoggedIntoVehicle:
                        await State.Set(c =>
                        {
                            c.SetIsUserLoggedIn(true);
                            c.SetUsername(@event.Properties.GetValueOrDefault(UserNameKey) as string);
                        }, true);
                        break;
                    case VehicleEventType.UserLoggedOffVehicle:
                        await State.Set(c =>
                        {
                            c.SetIsUserLoggedIn(false);
                            c.SetUsername(null);
                        }, true);
                        break;
                    case VehicleEventType.VehiclePickedUpLoad:
                        await State.Set(c => c.SetHasLoad(true), true);
                        break;
                    case VehicleEventType.VehicleDroppedOffLoad:
                        await State.Set(c => c.SetHasLoad(false), true);
                        break;
                    case VehicleEventType.VehicleIdleStart:
                        // Idle start means the vehicle stopped, so IsMoving becomes false; idle
                        // end sets it back to true.
                        await State.Set(c => c.SetIsMoving(false), true);
                        break;
                    case VehicleEventType.VehicleIdleEnd:
                        await State.Set(c => c.SetIsMoving(true), true);
                        break;
                }
            }

            /// <summary>
            /// System uptime is stored only when the helper returns a value.
            /// </summary>
            public async Task CreateApplicationStartedAsync(DateTime timestamp, bool isCorrection = false)
            {
                var uptime = SystemUptimeHelper.GetSystemUptime();

                await CreateAndApplyEventAsync(VehicleEventType.ApplicationStarted, timestamp, e =>
                {
                    if (uptime.HasValue)
                        e.Properties[SystemUptimeKey] = uptime;
                }, isCorrection);
            }

            /// <summary>
            /// Closes anything still open as corrections timed just before the stop so they sort
            /// ahead of it: for a stop at T, the drop-off gets T-3 ms, the idle start T-2 ms and
            /// the logout T-1 ms, marked as not initiated by the user. Each step sees the state
            /// left by the one before.
            /// </summary>
            public async Task CreateApplicationStoppedAsync(DateTime timestamp, bool isCorrection = false)
            {
                if (State.HasLoad)
                    await CreateDropOffAsync(timestamp.AddMilliseconds(-3), true);
                if (State.IsMoving)
                    await CreateIdleStartAsync(timestamp.AddMilliseconds(-2), true);
                if (State.IsUserLoggedIn)
                    await CreateUserLoggedOutAsync(timestamp.AddMilliseconds(-1), false, true);

                await CreateAndApplyEventAsync(VehicleEventType.ApplicationStopped, timestamp, null, isCorrection);
            }

            /// <summary>
            /// Drop-off and pickup alternate strictly: a drop-off without a load first records a
            /// pickup 1 ms earlier, and a pickup with a load first records a drop-off. The nested
            /// call finds its own precondition met, so the recursion stops after one level.
            /// </summary>
            public async Task CreateDropOffAsync(DateTime timestamp, bool isCorrection = false)
            {
                if (!State.HasLoad)
                    await CreatePickupAsync(timestamp.AddMilliseconds(-1), true);

                await CreateAndApplyEventAsync(VehicleEventType.VehicleDroppedOffLoad, timestamp, null, isCorrection);
            }

            public async Task CreatePickupAsync(DateTime timestamp, bool isCorrection = false)
            {
                if (State.HasLoad)
                    await CreateDropOffAsync(timestamp.AddMilliseconds(-1), true);

                await CreateAndApplyEventAsync(VehicleEventType.VehiclePickedUpLoad, timestamp, null, isCorrection);
            }

            /// <summary>
            /// Idle start and end alternate the same way on IsMoving: an idle start while not
            /// moving first writes an idle end 1 ms earlier, and the reverse.
            /// </summary>
            public async Task CreateIdleStartAsync(DateTime timestamp, bool isCorrection = false)
            {
                if (!State.IsMoving)
                    await CreateIdleEndAsync(timestamp.AddMilliseconds(-1), true);

                await CreateAndApplyEventAsync(VehicleEventType.VehicleIdleStart, timestamp, null, isCorrection);
            }

            public async Task CreateIdleEndAsync(DateTime timestamp, bool isCorrection = false)
            {
                if (State.IsMoving)
                    await CreateIdleStartAsync(timestamp.AddMilliseconds(-1), true);

                await CreateAndApplyEventAsync(VehicleEventType.VehicleIdleEnd, timestamp, null, isCorrection);
            }

            /// <summary>
            /// A login while someone is still logged in first logs that user out 1 ms earlier.
            /// Afterwards the user row found by that username, if any, gets the login time and is
            /// saved with the rest of the work item.
            /// </summary>
            public async Task CreateUserLoggedInAsync(DateTime timestamp, string username, bool isCorrection = false)
            {
                if (State.IsUserLoggedIn)
                    await CreateUserLoggedOutAsync(timestamp.AddMilliseconds(-1), false, true);

                await CreateAndApplyEventAsync(VehicleEventType.UserLoggedIntoVehicle, timestamp, e =>
                    e.Properties[UserNameKey] = username,
                    isCorrection);

                if (await _db.Users.FindAsync(username) is User user)
                {
                    user.LoggedIn = timestamp;
                    _db.Users.Update(user);
                }
            }

            /// <summary>
            /// The username comes from the event properties, filled from the state before
            /// UpdateStateAsync cleared it; when no user was set, no user row is touched.
            /// </summary>
            public async Task CreateUserLoggedOutAsync(DateTime timestamp, bool initiatedByUser, bool isCorrection = false)
            {
                var @event = await CreateAndApplyEventAsync(VehicleEventType.UserLoggedOffVehicle, timestamp, e =>
                    e.Properties[InitiatedByUserKey] = initiatedByUser,
                    isCorrection);

                if (@event.Properties.TryGetValue(UserNameKey, out var usernameValue) &&
                    await _db.Users.FindAsync(usernameValue) is User user)
                {
                    user.LoggedOut = timestamp;
                    _db.Users.Update(user);
                }
            }

            [LoggerMessage(LogLevel.Information, "Creating event {type} at {timestamp} (Correction: {isCorrection})")]
            private partial void LogCreatingEventTypeAtTimestampCorrectionIsCorrection(VehicleEventType type, DateTime timestamp, bool isCorrection);

            /// <summary>
            /// Only enum members carrying CorrelateWithAttribute get an entry; each field is found
            /// by the member's name.
            /// </summary>
            private static Dictionary<VehicleEventType, VehicleEventType> InitializeEventTypeCorrelations()
            {
                var correlations = new Dictionary<VehicleEventType, VehicleEventType>();

                foreach (var type in Enum.GetValues<VehicleEventType>())
                {
                    var fieldInfo = typeof(VehicleEventType).GetField(type.ToString());
                    var attr = fieldInfo?.GetCustomAttribute<CorrelateWithAttribute>();
                    if (attr != null)
                    {
                        correlations[type] = attr.Type;
                    }
                }

                return correlations;
            }
        }
    }
}
