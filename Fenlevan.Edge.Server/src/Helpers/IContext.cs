/*
 * Wraps a value of type T in a disposable scope.
 */
namespace Fenlevan.Edge.Server.Helpers;

using System;

public interface IContext<T> : IDisposable
{
    public T Data { get; }
}
