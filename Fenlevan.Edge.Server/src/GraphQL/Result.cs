/*
 * Carries either a success, optionally with a value, or a list of errors, with implicit
 * conversions so a method can return a value, an Error or an exception directly as its result.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using HotChocolate;

namespace Fenlevan.Edge.Server.GraphQL;

public class Result
{
    public virtual bool IsSuccess { get; init; }
    public IReadOnlyList<Error> Errors { get; init; }
        
    protected Result()
    {
        IsSuccess = true;
        Errors = [];
    }

    /// <summary>
    /// The errors are copied into a new read-only list; an empty sequence still yields a failed
    /// result.
    /// </summary>
    protected Result(IEnumerable<Error> errors)
    {
        var tempErrors = new List<Error>();
        tempErrors.AddRange(errors);
        Errors = tempErrors.AsReadOnly();

        IsSuccess = false;
    }

    /// <summary>
    /// Any exception becomes the generic internal server error; its message and type are not kept.
    /// </summary>
    public static implicit operator Result(Exception _) => new(new[] { Error.InternalServerError() });

    public static implicit operator Result(Error error) => new(new[] { error });
        
    public static Result Success() => new();
}

public class Result<T> : Result
{
    public T? Value { get; init; }

    protected Result(T value) : base()
    {
        Value = value;
    }

    protected Result(IEnumerable<Error> errors) : base(errors)
    {
    }

    public static implicit operator Result<T>(T value) => new(value);

    /// <summary>
    /// Tells the compiler that Value is non-null once IsSuccess is true.
    /// </summary>
    [MemberNotNullWhen(true, nameof(Value))]
    public override bool IsSuccess
    {
        [MemberNotNullWhen(true, nameof(Value))]
        get => base.IsSuccess;

        [MemberNotNullWhen(true, nameof(Value))]
        init => base.IsSuccess = value;
    }

    public static implicit operator Result<T>(Error error) => new(new[] { error });

    public static implicit operator Result<T>(Exception _) => new(new[] { Error.InternalServerError() });

        
    public new static Result<T> Success(T value) => new(value);
}

public record Error(string Message, HttpStatusCode Code)
{
    /// <summary>
    /// For example NotFound&lt;VehicleType&gt;("Id") gives "VehicleType not found for Id"; a null
    /// name leaves the message ending in "for ".
    /// </summary>
    public static Error NotFound<T>(string? propertyName = null) =>
        new(typeof(T).Name + " not found for " + propertyName, HttpStatusCode.NotFound);


    public static Error Conflict<T>() => new(typeof(T).Name + " already exists", HttpStatusCode.Conflict);

    public static Error InternalServerError() => new("InternalServerError", HttpStatusCode.InternalServerError);
}
