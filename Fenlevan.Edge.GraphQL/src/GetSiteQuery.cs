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
    public class GetSiteQuery
        : global::Fenlevan.Edge.GraphQL.IGetSiteQuery
        , global::StrawberryShake.IOperationRequestFactory
    {
        private readonly global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IGetSiteResult> _operationExecutor;
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _uUIDFormatter;
        public GetSiteQuery(global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IGetSiteResult> operationExecutor, global::StrawberryShake.Serialization.ISerializerResolver serializerResolver) => (_operationExecutor, _uUIDFormatter) = (operationExecutor ?? throw new global::System.ArgumentNullException(nameof(operationExecutor)), serializerResolver.GetInputValueFormatter("UUID"));
        
        System.Type global::StrawberryShake.IOperationRequestFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IGetSiteResult);
        
        public async global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IGetSiteResult>> ExecuteAsync(global::System.Guid siteId, global::System.Threading.CancellationToken cancellationToken = default)
        {
            global::StrawberryShake.OperationRequest request = CreateRequest(siteId);
            return await _operationExecutor.ExecuteAsync(request, cancellationToken).ConfigureAwait(false);
        }
        
        public global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IGetSiteResult>> Watch(global::System.Guid siteId, global::System.Nullable<global::StrawberryShake.ExecutionStrategy> strategy = null)
        {
            global::StrawberryShake.OperationRequest request = CreateRequest(siteId);
            return _operationExecutor.Watch(request, strategy);
        }
        
        private global::StrawberryShake.OperationRequest CreateRequest(global::System.Guid siteId)
        {
            var variables = new global::System.Collections.Generic.Dictionary<string, object?>();
            variables.Add("siteId", FormatSiteId(siteId));
            return CreateRequest(variables);
        }
        
        private global::StrawberryShake.OperationRequest CreateRequest(global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
        {
            return new global::StrawberryShake.OperationRequest(id: global::Fenlevan.Edge.GraphQL.GetSiteQueryDocument.Instance.Hash.Value, name: "GetSite", document: global::Fenlevan.Edge.GraphQL.GetSiteQueryDocument.Instance, variables: variables);
        }
        
        private object? FormatSiteId(global::System.Guid value) => _uUIDFormatter.Format(value);
        
        global::StrawberryShake.OperationRequest global::StrawberryShake.IOperationRequestFactory.Create(global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
            => CreateRequest(variables);
    }
}
