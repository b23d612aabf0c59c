using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using StrawberryShake;
using StrawberryShake.Serialization;
using StrawberryShake.Transport.Http;

namespace Fenlevan.Edge.GraphQL
{
    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public class ListUsersQuery
        : global::Fenlevan.Edge.GraphQL.IListUsersQuery
        , global::StrawberryShake.IOperationRequestFactory
    {
        private readonly global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IListUsersResult> _operationExecutor;
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _stringFormatter;
        public ListUsersQuery(global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IListUsersResult> operationExecutor, global::StrawberryShake.Serialization.ISerializerResolver serializerResolver) => (_operationExecutor, _stringFormatter) = (operationExecutor ?? throw new global::System.ArgumentNullException(nameof(operationExecutor)), serializerResolver.GetInputValueFormatter("String"));
        
        System.Type global::StrawberryShake.IOperationRequestFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IListUsersResult);
        
        public async global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IListUsersResult>> ExecuteAsync(string cursor, global::System.Threading.CancellationToken cancellationToken = default)
        {
            global::StrawberryShake.OperationRequest request = CreateRequest(cursor);
            return await _operationExecutor.ExecuteAsync(request, cancellationToken).ConfigureAwait(false);
        }
        
        public global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IListUsersResult>> Watch(string cursor, global::System.Nullable<global::StrawberryShake.ExecutionStrategy> strategy = null)
        {
            global::StrawberryShake.OperationRequest request = CreateRequest(cursor);
            return _operationExecutor.Watch(request, strategy);
        }
        
        private global::StrawberryShake.OperationRequest CreateRequest(string cursor)
        {
            var variables = new global::System.Collections.Generic.Dictionary<string, object?>();
            variables.Add("cursor", FormatCursor(cursor));
            return CreateRequest(variables);
        }
        
        private global::StrawberryShake.OperationRequest CreateRequest(global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
        {
            return new global::StrawberryShake.OperationRequest(id: global::Fenlevan.Edge.GraphQL.ListUsersQueryDocument.Instance.Hash.Value, name: "ListUsers", document: global::Fenlevan.Edge.GraphQL.ListUsersQueryDocument.Instance, variables: variables);
        }
        
        private object? FormatCursor(string value) => value is null ? value : _stringFormatter.Format(value);
        
        global::StrawberryShake.OperationRequest global::StrawberryShake.IOperationRequestFactory.Create(global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables) => CreateRequest(variables);
    }
}
