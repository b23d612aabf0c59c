#nullable enable

using System.CodeDom.Compiler;
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using StrawberryShake;
using StrawberryShake.Serialization;

namespace Fenlevan.Edge.GraphQL
{
    /// <summary>
    /// Builds and runs the ListVehicleTypes operation. It holds no result state, so calls with
    /// different cursors do not affect each other.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class ListVehicleTypesQuery : global::Fenlevan.Edge.GraphQL.IListVehicleTypesQuery
    {
        private readonly global::StrawberryShake.IOperationExecutor<IListVehicleTypesResult> _operationExecutor;

        /// <summary>
        /// Formatter for the GraphQL String scalar. It is resolved once in the constructor and
        /// reused for every request.
        /// </summary>
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _stringFormatter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListVehicleTypesQuery"/> class.
        /// </summary>
        public ListVehicleTypesQuery(
            global::StrawberryShake.IOperationExecutor<IListVehicleTypesResult> operationExecutor,
            global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _operationExecutor = operationExecutor ??
                throw new global::System.ArgumentNullException(nameof(operationExecutor));
            // serializerResolver is not null-checked. A null resolver fails here with a
            // NullReferenceException rather than an ArgumentNullException.
            _stringFormatter = serializerResolver.GetInputValueFormatter("String");
        }

        /// <summary>
        /// Lets the executor's generic request pipeline learn which result interface this factory
        /// produces.
        /// </summary>
        global::System.Type global::StrawberryShake.IOperationRequestFactory.ResultType =>
            typeof(global::Fenlevan.Edge.GraphQL.IListVehicleTypesResult);

        /// <summary>
        /// ListVehicleTypes
        /// </summary>
        /// <param name="cursor"></param>
        /// <param name="cancellationToken">
        /// The <see cref="CancellationToken" /> to be used.
        /// </param>
        public async global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IListVehicleTypesResult>> ExecuteAsync(
            string? cursor,
            global::System.Threading.CancellationToken cancellationToken = default)
        {
            // Every call builds a fresh request, so the variables dictionary is never shared
            // between calls.
            var request = CreateRequest(cursor);
            return await _operationExecutor.ExecuteAsync(
                request,
                cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Watches the query result as it changes over time.
        /// </summary>
        /// <remarks>
        /// ListVehicleTypes
        /// </remarks>
        /// <param name="cursor"></param>
        /// <param name="strategy">
        /// <para>
        /// The execution strategy to be applied to the request.
        /// </para>
        /// <para>
        /// <see cref="StrawberryShake.ExecutionStrategy.CacheFirst" />: Looks for a cached result and only executes the request if no result was found.
        /// This strategy might not update on data changes in the cache.
        /// </para>
        /// <para>
        /// <see cref="StrawberryShake.ExecutionStrategy.CacheFirstThenNetwork" />: Looks for a cached result, if a cached result was found, it schedules a network request after
        /// it emitted the cache item, if no result was found, it just executes the network request.
        /// This strategy might not update on data changes in the cache, but will eventually emit a new value when the network result arrives.
        /// </para>
        /// <para>
        /// <see cref="StrawberryShake.ExecutionStrategy.CacheOnly" />: Looks for a cached result, does not perform a network request.
        /// If no result was found, the request will not emit any results.
        /// This strategy might not update on data changes in the cache.
        /// </para>
        /// <para>
        /// <see cref="StrawberryShake.ExecutionStrategy.NetworkOnly" />: Executes just a network request, does not check or update the cache.
        /// </para>
        /// <para>
        /// <see cref="StrawberryShake.ExecutionStrategy.NetworkOnlyThenCache" />: Executes just a network request, updates the cache when the request completes.
        /// </para>
        /// </param>
        public global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IListVehicleTypesResult>> Watch(
            string? cursor,
            global::StrawberryShake.ExecutionStrategy? strategy = null)
        {
            // Watch returns an observable over the same request shape as ExecuteAsync. What it
            // emits depends on the chosen strategy; a null strategy leaves the choice to the
            // executor.
            var request = CreateRequest(cursor);
            return _operationExecutor.Watch(request, strategy);
        }

        /// <summary>
        /// Creates a new GraphQL request.
        /// </summary>
        /// <param name="cursor"></param>
        private global::StrawberryShake.OperationRequest CreateRequest(
            string? cursor)
        {
            var variables = new global::System.Collections.Generic.Dictionary<string, object?>();
            // The "cursor" key is always added, even when the value is null. The request therefore
            // always carries the variable, with an explicit null for the first page.
            variables.Add("cursor", FormatCursor(cursor));
            return CreateRequest(variables);
        }

        private global::StrawberryShake.OperationRequest CreateRequest(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
        {
            // The document hash is sent as the id and the operation name is fixed. Both must match
            // the document registered for ListVehicleTypes.
            return new global::StrawberryShake.OperationRequest(
            id: global::Fenlevan.Edge.GraphQL.ListVehicleTypesQueryDocument.Instance.Hash.Value,
            name: "ListVehicleTypes",
            document: global::Fenlevan.Edge.GraphQL.ListVehicleTypesQueryDocument.Instance,
            variables: variables);
        }

        private object? FormatCursor(string? value)
        {
            // Null skips the formatter and is passed through as-is, so a missing cursor is never
            // formatted as a string.
            if (value is null)
            {
                return value;
            }

            return _stringFormatter.Format(value);
        }

        /// <summary>
        /// Lets the runtime rebuild a request from stored variables. Those variables are used as
        /// given and are not run through FormatCursor again.
        /// </summary>
        global::StrawberryShake.OperationRequest global::StrawberryShake.IOperationRequestFactory.Create(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables) =>
            CreateRequest(variables);
    }
}
