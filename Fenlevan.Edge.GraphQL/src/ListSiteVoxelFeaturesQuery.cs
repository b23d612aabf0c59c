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
    public class ListSiteVoxelFeaturesQuery
        : global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesQuery
        , global::StrawberryShake.IOperationRequestFactory
    {
        private readonly global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesResult> _operationExecutor;
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _uUIDFormatter;
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _intFormatter;
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _dateTimeFormatter;
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _stringFormatter;
        public ListSiteVoxelFeaturesQuery(global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesResult> operationExecutor, global::StrawberryShake.Serialization.ISerializerResolver serializerResolver) => (_operationExecutor, _uUIDFormatter, _intFormatter, _dateTimeFormatter, _stringFormatter) = (operationExecutor ?? throw new global::System.ArgumentNullException(nameof(operationExecutor)), serializerResolver.GetInputValueFormatter("UUID"), serializerResolver.GetInputValueFormatter("Int"), serializerResolver.GetInputValueFormatter("DateTime"), serializerResolver.GetInputValueFormatter("String"));
        
        System.Type global::StrawberryShake.IOperationRequestFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesResult);
        
        public async global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesResult>> ExecuteAsync(global::System.Guid siteId, int mapId, global::System.Nullable<global::System.DateTime> since, string after, global::System.Nullable<int> limit, global::System.Threading.CancellationToken cancellationToken = default)
        {
            global::StrawberryShake.OperationRequest request = CreateRequest(siteId, mapId, since, after, limit);
            return await _operationExecutor.ExecuteAsync(request, cancellationToken).ConfigureAwait(false);
        }
        
        public global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IListSiteVoxelFeaturesResult>> Watch(global::System.Guid siteId, int mapId, global::System.Nullable<global::System.DateTime> since, string after, global::System.Nullable<int> limit, global::System.Nullable<global::StrawberryShake.ExecutionStrategy> strategy = null)
        {
            global::StrawberryShake.OperationRequest request = CreateRequest(siteId, mapId, since, after, limit);
            return _operationExecutor.Watch(request, strategy);
        }
        
        private global::StrawberryShake.OperationRequest CreateRequest(global::System.Guid siteId, int mapId, global::System.Nullable<global::System.DateTime> since, string after, global::System.Nullable<int> limit)
        {
            var variables = new global::System.Collections.Generic.Dictionary<string, object?>();
            variables.Add("siteId", FormatSiteId(siteId));
            variables.Add("mapId", FormatMapId(mapId));
            variables.Add("since", FormatSince(since));
            variables.Add("after", FormatAfter(after));
            variables.Add("limit", FormatLimit(limit));
            return CreateRequest(variables);
        }
        
        private global::StrawberryShake.OperationRequest CreateRequest(global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
        {
            return new global::StrawberryShake.OperationRequest(id: global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesQueryDocument.Instance.Hash.Value, name: "ListSiteVoxelFeatures", document: global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesQueryDocument.Instance, variables: variables);
        }
        
        private object? FormatSiteId(global::System.Guid value) => _uUIDFormatter.Format(value);
        
        private object? FormatMapId(int value) => _intFormatter.Format(value);
        
        private object? FormatSince(global::System.Nullable<global::System.DateTime> value) => value is null ? value : _dateTimeFormatter.Format(value);
        
        private object? FormatAfter(string value) => value is null ? value : _stringFormatter.Format(value);
        
        private object? FormatLimit(global::System.Nullable<int> value) => value is null ? value : _intFormatter.Format(value);
        
        global::StrawberryShake.OperationRequest global::StrawberryShake.IOperationRequestFactory.Create(global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables) => CreateRequest(variables);
    }
}
