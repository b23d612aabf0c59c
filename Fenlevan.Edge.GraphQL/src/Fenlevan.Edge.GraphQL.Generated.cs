#pragma warning disable 1591

namespace Fenlevan.Edge.GraphQL
{
    using System;
    using System.Text.Json;
    using System.Collections.Generic;
    using System.Collections.Concurrent;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using StrawberryShake;
    using StrawberryShake.Json;
    using StrawberryShake.Serialization;
    using StrawberryShake.Transport;

    /// <summary>
    /// Maps VehicleMotionState between its three wire strings and its enum members. The set is
    /// closed, so any string or value outside it throws GraphQLClientException in either direction
    /// instead of passing through unchanged.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class VehicleMotionStateSerializer
        : global::StrawberryShake.Serialization.IInputValueFormatter
        , global::StrawberryShake.Serialization.ILeafValueParser<
            string,
            global::Fenlevan.Edge.GraphQL.VehicleMotionState>
    {
        /// <summary>
        /// Schema name of the enum this serializer handles, exposed so a serializer resolver can
        /// key it by name.
        /// </summary>
        public string TypeName => "VehicleMotionState";

        #region Parser
        /// <summary>
        /// Matching is exact and case-sensitive. "MOVING" yields Moving, but "moving", an empty
        /// string or null falls to the discard arm and throws. The offending text goes into the
        /// message, and a null shows as '' because string concatenation treats null as empty.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.VehicleMotionState Parse(
            string serializedValue)
        {
            return serializedValue switch
            {
                "UNKNOWN" => global::Fenlevan.Edge.GraphQL.VehicleMotionState.Unknown,
                "STATIC" => global::Fenlevan.Edge.GraphQL.VehicleMotionState.Static,
                "MOVING" => global::Fenlevan.Edge.GraphQL.VehicleMotionState.Moving,
                _ => throw new global::StrawberryShake.GraphQLClientException(
                    "String value '" + serializedValue +
                    "' can't be converted to enum VehicleMotionState")
            };
        }
        #endregion

        #region Formatter
        /// <summary>
        /// Takes object to fit the untyped IInputValueFormatter contract. A boxed
        /// VehicleMotionState.Static matches its constant pattern and returns "STATIC". A null, a
        /// value of another type such as a boxed int, or an integer cast to the enum outside the
        /// three members all reach the discard arm and throw.
        /// </summary>
        public object Format(object runtimeValue)
        {
            return runtimeValue switch
            {
                global::Fenlevan.Edge.GraphQL.VehicleMotionState.Unknown => "UNKNOWN",
                global::Fenlevan.Edge.GraphQL.VehicleMotionState.Static => "STATIC",
                global::Fenlevan.Edge.GraphQL.VehicleMotionState.Moving => "MOVING",
                _ => throw new global::StrawberryShake.GraphQLClientException(
                    $"Enum VehicleMotionState value '{runtimeValue}' " +
                    "can't be converted to string")
            };
        }
        #endregion
    }

    /// <summary>
    /// Same two-way mapping for AssetBundleType, which has only two members. Anything outside
    /// SHARED and SITE throws GraphQLClientException whether parsing or formatting.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class AssetBundleTypeSerializer
        : global::StrawberryShake.Serialization.IInputValueFormatter
        , global::StrawberryShake.Serialization.ILeafValueParser<
            string,
            global::Fenlevan.Edge.GraphQL.AssetBundleType>
    {
        /// <summary>
        /// Name by which this serializer is looked up; it has to equal the enum's name in the
        /// schema.
        /// </summary>
        public string TypeName => "AssetBundleType";

        #region Parser
        /// <summary>
        /// "SITE" returns AssetBundleType.Site, while "site" or any third string throws. A server
        /// response carrying an enum value not listed here therefore fails to parse rather than
        /// mapping to a default.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.AssetBundleType Parse(
            string serializedValue)
        {
            return serializedValue switch
            {
                "SHARED" => global::Fenlevan.Edge.GraphQL.AssetBundleType.Shared,
                "SITE" => global::Fenlevan.Edge.GraphQL.AssetBundleType.Site,
                _ => throw new global::StrawberryShake.GraphQLClientException(
                    "String value '" + serializedValue +
                    "' can't be converted to enum AssetBundleType")
            };
        }
        #endregion

        #region Formatter
        /// <summary>
        /// Only boxed AssetBundleType values match the two constant patterns. For example, Shared
        /// returns "SHARED", and anything else, including null, throws with the value shown in the
        /// message.
        /// </summary>
        public object Format(object runtimeValue)
        {
            return runtimeValue switch
            {
                global::Fenlevan.Edge.GraphQL.AssetBundleType.Shared => "SHARED",
                global::Fenlevan.Edge.GraphQL.AssetBundleType.Site => "SITE",
                _ => throw new global::StrawberryShake.GraphQLClientException(
                    $"Enum AssetBundleType value '{runtimeValue}' " +
                    "can't be converted to string")
            };
        }
        #endregion
    }

    /// <summary>
    /// Holds the RegisterVehicle mutation's text and identity in one shared object. The private
    /// constructor leaves the static Instance as the way to obtain it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class RegisterVehicleMutationDocument
        : global::StrawberryShake.IDocument
    {
        /// <summary>
        /// Hash whose Value RegisterVehicleMutation sends as the request id. It is a fixed literal
        /// rather than computed from Body at run time, so the two stay in step only if both are
        /// updated together.
        /// </summary>
        public global::StrawberryShake.DocumentHash Hash { get; } =
            new global::StrawberryShake.DocumentHash(
                "md5Hash",
                "3830d901eacee51c2323a62771c6b51a");

        /// <summary>
        /// Private so that no second copy is created outside the class; callers use Instance.
        /// </summary>
        private RegisterVehicleMutationDocument()
        {
        }

        /// <summary>
        /// Marks the document as a mutation for the executor and transport.
        /// </summary>
        public global::StrawberryShake.OperationKind Kind =>
            global::StrawberryShake.OperationKind.Mutation;

        /// <summary>
        /// Operation text as UTF-8 bytes, exposed as a read-only span so readers cannot write into
        /// it.
        /// </summary>
        public global::System.ReadOnlySpan<byte> Body => new byte[]
        {
            109,117,116,97,116,105,111,110,32,82,101,103,105,115,116,101,114,86,101,104,105,99,108,101,
            40,36,105,110,112,117,116,58,32,82,101,103,105,115,116,101,114,86,101,104,105,99,108,
            101,73,110,112,117,116,33,41,32,123,32,114,101,103,105,115,116,101,114,86,101,104,105,99,
            108,101,40,105,110,112,117,116,58,32,36,105,110,112,117,116,41,32,123,32,95,95,116,121,112,
            101,110,97,109,101,32,118,97,108,117,101,32,123,32,95,95,116,121,112,101,110,97,109,101,32,
            99,108,105,101,110,116,73,100,32,99,108,105,101,110,116,83,101,99,114,101,116,32,125,32,101,
            114,114,111,114,115,32,123,32,95,95,116,121,112,101,110,97,109,101,32,99,111,100,101,32,109,
            101,115,115,97,103,101,32,125,32,125,32,125,
        };

        /// <summary>
        /// Decodes Body as UTF-8 so the operation text can be read as an ordinary string.
        /// </summary>
        public override string ToString()
            => global::System.Text.Encoding.UTF8.GetString(Body);

        /// <summary>
        /// Created once when the type is initialized; both the request id and the document
        /// reference in RegisterVehicleMutation come from this instance.
        /// </summary>
        public static global::Fenlevan.Edge.GraphQL.RegisterVehicleMutationDocument Instance { get; }
            = new global::Fenlevan.Edge.GraphQL.RegisterVehicleMutationDocument();
    }

    /// <summary>
    /// Entry point for the RegisterVehicle mutation. It rejects a null input, formats it, wraps it
    /// in an OperationRequest and hands that to the executor. Through IOperationRequestFactory,
    /// code holding only a variables dictionary can build the same request shape.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class RegisterVehicleMutation
        : global::Fenlevan.Edge.GraphQL.IRegisterVehicleMutation
        , global::StrawberryShake.IOperationRequestFactory
    {
        /// <summary>
        /// Sends requests and produces results typed as IRegisterVehicleResult. It is required, so
        /// the constructor refuses null.
        /// </summary>
        private readonly global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IRegisterVehicleResult> _operationExecutor;
        /// <summary>
        /// Resolved once by schema type name and reused for every request this instance builds.
        /// </summary>
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _registerVehicleInputFormatter;

        /// <summary>
        /// Only operationExecutor is null-checked. serializerResolver is dereferenced straight away
        /// without a check, so passing null throws NullReferenceException.
        /// </summary>
        public RegisterVehicleMutation(
            global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IRegisterVehicleResult> operationExecutor,
            global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _operationExecutor = operationExecutor ??
                throw new global::System.ArgumentNullException(nameof(operationExecutor));
            // The string is the key handed to the resolver, so it must match the input type's name
            // in the schema.
            _registerVehicleInputFormatter = serializerResolver.GetInputValueFormatter("RegisterVehicleInput");
        }

        /// <summary>
        /// Tells generic users of IOperationRequestFactory which result interface this factory's
        /// requests yield. The explicit implementation keeps it off the class's public members.
        /// </summary>
        global::System.Type global::StrawberryShake.IOperationRequestFactory.ResultType { get; } =
            typeof(global::Fenlevan.Edge.GraphQL.IRegisterVehicleResult);

        /// <summary>
        /// Because the method is async, a null input does not throw at the call. It returns a task
        /// faulted with ArgumentNullException, raised before the executor is reached.
        /// ConfigureAwait(false) means the continuation does not resume on the caller's
        /// synchronization context.
        /// </summary>
        public async global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IRegisterVehicleResult>> ExecuteAsync(
            global::Fenlevan.Edge.GraphQL.RegisterVehicleInput input,
            global::System.Threading.CancellationToken cancellationToken = default)
        {
            var request = CreateRequest(input);
            return await _operationExecutor.ExecuteAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Not async, so a null input throws ArgumentNullException directly from Watch before any
        /// observable exists. A null strategy is forwarded unchanged for the executor to interpret.
        /// </summary>
        public global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IRegisterVehicleResult>> Watch(
            global::Fenlevan.Edge.GraphQL.RegisterVehicleInput input,
            global::System.Nullable<global::StrawberryShake.ExecutionStrategy> strategy = null)
        {
            var request = CreateRequest(input);
            return _operationExecutor.Watch(request, strategy);
        }

        /// <summary>
        /// Builds a new dictionary on each call with exactly one entry. Its key "input" is the
        /// GraphQL variable name the formatted value is sent under.
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::Fenlevan.Edge.GraphQL.RegisterVehicleInput input)
        {
            var variables = new global::System.Collections.Generic.Dictionary<string, object?>();
            variables.Add("input", FormatInput(input));
            return CreateRequest(variables);
        }

        /// <summary>
        /// Shared by the typed path and the factory path. Every request carries the document hash
        /// as id, the fixed name "RegisterVehicle", the singleton document, no files and the
        /// default request strategy. The dictionary is passed through as given, with no formatting
        /// or checks here.
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
        {
            return new global::StrawberryShake.OperationRequest(
                id: global::Fenlevan.Edge.GraphQL.RegisterVehicleMutationDocument.Instance.Hash.Value,
                name: "RegisterVehicle",
                document: global::Fenlevan.Edge.GraphQL.RegisterVehicleMutationDocument.Instance,
                variables: variables,
                files: default,
                strategy: global::StrawberryShake.RequestStrategy.Default);
        }

        /// <summary>
        /// Rejects null with an ArgumentNullException naming value, so ExecuteAsync and Watch
        /// report a missing input the same way. A non-null input is turned by the resolved
        /// formatter into the object placed in the variables.
        /// </summary>
        private object FormatInput(
            global::Fenlevan.Edge.GraphQL.RegisterVehicleInput value)
        {
            if (value is null)
            {
                throw new global::System.ArgumentNullException(nameof(value));
            }
            return _registerVehicleInputFormatter.Format(value);
        }

        /// <summary>
        /// Explicit factory member that skips FormatInput, so the dictionary it receives must
        /// already hold formatted values under the expected keys.
        /// </summary>
        global::StrawberryShake.OperationRequest global::StrawberryShake.IOperationRequestFactory.Create(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
            => CreateRequest(variables);
    }

    /// <summary>
    /// Document for the SaveVehicleEvents mutation, with the same singleton layout as the other
    /// mutation documents: fixed hash, kind, UTF-8 body and a private constructor.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class SaveVehicleEventsMutationDocument
        : global::StrawberryShake.IDocument
    {
        /// <summary>
        /// Fixed hash literal whose Value becomes the id of each SaveVehicleEvents request; editing
        /// Body alone leaves it unchanged.
        /// </summary>
        public global::StrawberryShake.DocumentHash Hash { get; } =
            new global::StrawberryShake.DocumentHash(
                "md5Hash",
                "444b9ff60a0da27822e09d4ba7ae8931");

        /// <summary>
        /// Keeps Instance as the only way to get this document.
        /// </summary>
        private SaveVehicleEventsMutationDocument()
        {
        }

        /// <summary>
        /// Marks the document as a mutation.
        /// </summary>
        public global::StrawberryShake.OperationKind Kind =>
            global::StrawberryShake.OperationKind.Mutation;

        /// <summary>
        /// SaveVehicleEvents operation text stored as UTF-8 bytes behind a read-only span.
        /// </summary>
        public global::System.ReadOnlySpan<byte> Body => new byte[]
        {
            109,117,116,97,116,105,111,110,32,83,97,118,101,86,101,104,105,99,108,101,69,118,101,110,116,
            115,40,36,105,110,112,117,116,58,32,83,97,118,101,86,101,104,105,99,108,101,69,118,101,110,
            116,115,73,110,112,117,116,33,41,32,123,32,115,97,118,101,86,101,104,105,99,108,101,69,118,
            101,110,116,115,40,105,110,112,117,116,58,32,36,105,110,112,117,116,41,32,123,32,95,95,116,
            121,112,101,110,97,109,101,32,101,114,114,111,114,115,32,123,32,95,95,116,121,112,101,110,97,
            109,101,32,99,111,100,101,32,109,101,115,115,97,103,101,32,125,32,125,32,125,
        };

        /// <summary>
        /// Gives the operation text as a string by UTF-8 decoding Body.
        /// </summary>
        public override string ToString()
            => global::System.Text.Encoding.UTF8.GetString(Body);

        /// <summary>
        /// Single shared instance that SaveVehicleEventsMutation reads for both the request id and
        /// the document.
        /// </summary>
        public static global::Fenlevan.Edge.GraphQL.SaveVehicleEventsMutationDocument Instance { get; }
            = new global::Fenlevan.Edge.GraphQL.SaveVehicleEventsMutationDocument();
    }

    /// <summary>
    /// Turns a SaveVehicleEventsInput into a SaveVehicleEvents request and passes it to the
    /// executor. It follows the same construct, format, wrap and execute sequence as
    /// RegisterVehicleMutation.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class SaveVehicleEventsMutation
        : global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsMutation
        , global::StrawberryShake.IOperationRequestFactory
    {
        /// <summary>
        /// Executor that sends the request and yields ISaveVehicleEventsResult values.
        /// </summary>
        private readonly global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsResult> _operationExecutor;
        /// <summary>
        /// Formatter for SaveVehicleEventsInput, looked up once at construction.
        /// </summary>
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _saveVehicleEventsInputFormatter;

        /// <summary>
        /// A null executor throws ArgumentNullException, while a null resolver throws
        /// NullReferenceException on the lookup below.
        /// </summary>
        public SaveVehicleEventsMutation(
            global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsResult> operationExecutor,
            global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _operationExecutor = operationExecutor ??
                throw new global::System.ArgumentNullException(nameof(operationExecutor));
            // Lookup key; it must equal the schema's name for this input type.
            _saveVehicleEventsInputFormatter = serializerResolver.GetInputValueFormatter("SaveVehicleEventsInput");
        }

        /// <summary>
        /// Result interface reported to generic factory users, kept off the public surface by
        /// explicit implementation.
        /// </summary>
        global::System.Type global::StrawberryShake.IOperationRequestFactory.ResultType { get; } =
            typeof(global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsResult);

        /// <summary>
        /// A null input surfaces as a faulted task rather than a synchronous throw, because the
        /// check runs inside this async method.
        /// </summary>
        public async global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsResult>> ExecuteAsync(
            global::Fenlevan.Edge.GraphQL.SaveVehicleEventsInput input,
            global::System.Threading.CancellationToken cancellationToken = default)
        {
            var request = CreateRequest(input);
            return await _operationExecutor.ExecuteAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Throws synchronously on null input, since the request is built before the executor's
        /// observable is returned.
        /// </summary>
        public global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsResult>> Watch(
            global::Fenlevan.Edge.GraphQL.SaveVehicleEventsInput input,
            global::System.Nullable<global::StrawberryShake.ExecutionStrategy> strategy = null)
        {
            var request = CreateRequest(input);
            return _operationExecutor.Watch(request, strategy);
        }

        /// <summary>
        /// One-entry variables map; the formatted input is stored under "input".
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::Fenlevan.Edge.GraphQL.SaveVehicleEventsInput input)
        {
            var variables = new global::System.Collections.Generic.Dictionary<string, object?>();
            variables.Add("input", FormatInput(input));
            return CreateRequest(variables);
        }

        /// <summary>
        /// Assembles the request from the document singleton. Its id is the hash, its name is
        /// "SaveVehicleEvents", it has no files, and it uses the default strategy.
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
        {
            return new global::StrawberryShake.OperationRequest(
                id: global::Fenlevan.Edge.GraphQL.SaveVehicleEventsMutationDocument.Instance.Hash.Value,
                name: "SaveVehicleEvents",
                document: global::Fenlevan.Edge.GraphQL.SaveVehicleEventsMutationDocument.Instance,
                variables: variables,
                files: default,
                strategy: global::StrawberryShake.RequestStrategy.Default);
        }

        /// <summary>
        /// Null check and formatting step shared by ExecuteAsync and Watch; the factory path
        /// bypasses it.
        /// </summary>
        private object FormatInput(
            global::Fenlevan.Edge.GraphQL.SaveVehicleEventsInput value)
        {
            if (value is null)
            {
                throw new global::System.ArgumentNullException(nameof(value));
            }
            return _saveVehicleEventsInputFormatter.Format(value);
        }

        /// <summary>
        /// Builds a request from caller-supplied variables without formatting them.
        /// </summary>
        global::StrawberryShake.OperationRequest global::StrawberryShake.IOperationRequestFactory.Create(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
            => CreateRequest(variables);
    }

    /// <summary>
    /// Document for the SaveVehicleTelemetry mutation, exposed only through its Instance singleton.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class SaveVehicleTelemetryMutationDocument
        : global::StrawberryShake.IDocument
    {
        /// <summary>
        /// Constant hash sent as the request id of SaveVehicleTelemetry requests; it is not derived
        /// from Body when the program runs.
        /// </summary>
        public global::StrawberryShake.DocumentHash Hash { get; } =
            new global::StrawberryShake.DocumentHash(
                "md5Hash",
                "390fedf3fcdfc3c48f61548dcb5dd3b0");

        /// <summary>
        /// Private, so Instance is the single object of this type.
        /// </summary>
        private SaveVehicleTelemetryMutationDocument()
        {
        }

        /// <summary>
        /// Declares the operation a mutation.
        /// </summary>
        public global::StrawberryShake.OperationKind Kind =>
            global::StrawberryShake.OperationKind.Mutation;

        /// <summary>
        /// SaveVehicleTelemetry operation text in UTF-8, readable but not writable through the
        /// span.
        /// </summary>
        public global::System.ReadOnlySpan<byte> Body => new byte[]
        {
            109,117,116,97,116,105,111,110,32,83,97,118,101,86,101,104,105,99,108,101,84,101,108,
            101,109,101,116,114,121,40,36,105,110,112,117,116,58,32,83,97,118,101,86,101,104,105,99,108,
            101,84,101,108,101,109,101,116,114,121,73,110,112,117,116,33,41,32,123,32,115,97,118,101,86,
            101,104,105,99,108,101,84,101,108,101,109,101,116,114,121,40,105,110,112,117,116,58,32,36,105,
            110,112,117,116,41,32,123,32,95,95,116,121,112,101,110,97,109,101,32,101,114,114,111,114,115,
            32,123,32,95,95,116,121,112,101,110,97,109,101,32,99,111,100,101,32,109,101,115,115,97,103,
            101,32,125,32,125,32,125,
        };

        /// <summary>
        /// UTF-8 decoding of Body, returning the operation as text.
        /// </summary>
        public override string ToString()
            => global::System.Text.Encoding.UTF8.GetString(Body);

        /// <summary>
        /// Created once at type initialization and shared by every SaveVehicleTelemetry request.
        /// </summary>
        public static global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryMutationDocument Instance { get; }
            = new global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryMutationDocument();
    }

    /// <summary>
    /// Request builder and caller for SaveVehicleTelemetry. An input object passes through
    /// FormatInput and CreateRequest before the executor sends it; only the factory path skips the
    /// formatting.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class SaveVehicleTelemetryMutation
        : global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryMutation
        , global::StrawberryShake.IOperationRequestFactory
    {
        /// <summary>
        /// Executor for requests whose results are ISaveVehicleTelemetryResult.
        /// </summary>
        private readonly global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryResult> _operationExecutor;
        /// <summary>
        /// Formatter resolved by the name "SaveVehicleTelemetryInput" and reused for every request.
        /// </summary>
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _saveVehicleTelemetryInputFormatter;

        /// <summary>
        /// Checks only the executor for null; the resolver is used directly.
        /// </summary>
        public SaveVehicleTelemetryMutation(
            global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryResult> operationExecutor,
            global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _operationExecutor = operationExecutor ??
                throw new global::System.ArgumentNullException(nameof(operationExecutor));
            _saveVehicleTelemetryInputFormatter = serializerResolver.GetInputValueFormatter("SaveVehicleTelemetryInput");
        }

        /// <summary>
        /// Result type advertised through the factory interface.
        /// </summary>
        global::System.Type global::StrawberryShake.IOperationRequestFactory.ResultType { get; } =
            typeof(global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryResult);

        /// <summary>
        /// Formatting happens before the executor call, so a formatter exception, like a null
        /// input, ends up in the returned task.
        /// </summary>
        public async global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryResult>> ExecuteAsync(
            global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryInput input,
            global::System.Threading.CancellationToken cancellationToken = default)
        {
            var request = CreateRequest(input);
            return await _operationExecutor.ExecuteAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds the request eagerly, so null or unformattable input throws here rather than when
        /// the observable is subscribed.
        /// </summary>
        public global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryResult>> Watch(
            global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryInput input,
            global::System.Nullable<global::StrawberryShake.ExecutionStrategy> strategy = null)
        {
            var request = CreateRequest(input);
            return _operationExecutor.Watch(request, strategy);
        }

        /// <summary>
        /// Creates a fresh dictionary per call, so requests never share variable maps.
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryInput input)
        {
            var variables = new global::System.Collections.Generic.Dictionary<string, object?>();
            variables.Add("input", FormatInput(input));
            return CreateRequest(variables);
        }

        /// <summary>
        /// Final request shape: the hash id, the name "SaveVehicleTelemetry", the document
        /// singleton, no files and the default strategy.
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
        {
            return new global::StrawberryShake.OperationRequest(
                id: global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryMutationDocument.Instance.Hash.Value,
                name: "SaveVehicleTelemetry",
                document: global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryMutationDocument.Instance,
                variables: variables,
                files: default,
                strategy: global::StrawberryShake.RequestStrategy.Default);
        }

        /// <summary>
        /// Throws ArgumentNullException for null; otherwise returns the formatter's object form of
        /// the input.
        /// </summary>
        private object FormatInput(
            global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryInput value)
        {
            if (value is null)
            {
                throw new global::System.ArgumentNullException(nameof(value));
            }
            return _saveVehicleTelemetryInputFormatter.Format(value);
        }

        /// <summary>
        /// Factory entry that forwards the given variables untouched.
        /// </summary>
        global::StrawberryShake.OperationRequest global::StrawberryShake.IOperationRequestFactory.Create(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
            => CreateRequest(variables);
    }

    /// <summary>
    /// Document for the SaveVoxelMapFeatures mutation, built the same way as the other mutation
    /// documents.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class SaveVoxelMapFeaturesMutationDocument
        : global::StrawberryShake.IDocument
    {
        /// <summary>
        /// Hash literal used as the id of SaveVoxelMapFeatures requests; it stays fixed unless
        /// edited alongside Body.
        /// </summary>
        public global::StrawberryShake.DocumentHash Hash { get; } =
            new global::StrawberryShake.DocumentHash(
                "md5Hash",
                "78b09917878090daae9fe14f623db1a8");

        /// <summary>
        /// Private to keep Instance the only instance.
        /// </summary>
        private SaveVoxelMapFeaturesMutationDocument()
        {
        }

        /// <summary>
        /// Identifies the operation as a mutation.
        /// </summary>
        public global::StrawberryShake.OperationKind Kind =>
            global::StrawberryShake.OperationKind.Mutation;

        /// <summary>
        /// SaveVoxelMapFeatures operation text as UTF-8 bytes.
        /// </summary>
        public global::System.ReadOnlySpan<byte> Body => new byte[]
        {
            109,117,116,97,116,105,111,110,32,83,97,118,101,86,111,120,101,108,77,97,112,70,101,97,116,
            117,114,101,115,40,36,105,110,112,117,116,58,32,83,97,118,101,86,111,120,101,108,77,97,112,
            70,101,97,116,117,114,101,115,73,110,112,117,116,33,41,32,123,32,115,97,118,101,86,111,120,
            101,108,77,97,112,70,101,97,116,117,114,101,115,40,105,110,112,117,116,58,32,36,105,110,112,
            117,116,41,32,123,32,95,95,116,121,112,101,110,97,109,101,32,101,114,114,111,114,115,32,123,
            32,95,95,116,121,112,101,110,97,109,101,32,99,111,100,101,32,109,101,115,115,97,103,101,32,
            125,32,125,32,125,
        };

        /// <summary>
        /// Returns Body decoded from UTF-8.
        /// </summary>
        public override string ToString()
            => global::System.Text.Encoding.UTF8.GetString(Body);

        /// <summary>
        /// Shared singleton read by SaveVoxelMapFeaturesMutation for the id and the document.
        /// </summary>
        public static global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesMutationDocument Instance { get; }
            = new global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesMutationDocument();
    }

    /// <summary>
    /// Sends SaveVoxelMapFeatures requests built from a SaveVoxelMapFeaturesInput, along the same
    /// path as the other mutation classes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class SaveVoxelMapFeaturesMutation
        : global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesMutation
        , global::StrawberryShake.IOperationRequestFactory
    {
        /// <summary>
        /// Executor producing ISaveVoxelMapFeaturesResult results.
        /// </summary>
        private readonly global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesResult> _operationExecutor;
        /// <summary>
        /// Formatter for SaveVoxelMapFeaturesInput, resolved once.
        /// </summary>
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _saveVoxelMapFeaturesInputFormatter;

        /// <summary>
        /// Rejects a null executor; a null resolver fails when dereferenced.
        /// </summary>
        public SaveVoxelMapFeaturesMutation(
            global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesResult> operationExecutor,
            global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _operationExecutor = operationExecutor ??
                throw new global::System.ArgumentNullException(nameof(operationExecutor));
            // The name passed here selects which input formatter is used.
            _saveVoxelMapFeaturesInputFormatter = serializerResolver.GetInputValueFormatter("SaveVoxelMapFeaturesInput");
        }

        /// <summary>
        /// Result type exposed for generic request factories.
        /// </summary>
        global::System.Type global::StrawberryShake.IOperationRequestFactory.ResultType { get; } =
            typeof(global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesResult);

        /// <summary>
        /// A null input comes back as a faulted task, because the argument check runs inside the
        /// async body.
        /// </summary>
        public async global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesResult>> ExecuteAsync(
            global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesInput input,
            global::System.Threading.CancellationToken cancellationToken = default)
        {
            var request = CreateRequest(input);
            return await _operationExecutor.ExecuteAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Request creation runs before returning the observable, so input errors throw straight
        /// from this call.
        /// </summary>
        public global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesResult>> Watch(
            global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesInput input,
            global::System.Nullable<global::StrawberryShake.ExecutionStrategy> strategy = null)
        {
            var request = CreateRequest(input);
            return _operationExecutor.Watch(request, strategy);
        }

        /// <summary>
        /// Single-entry variables map keyed "input".
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesInput input)
        {
            var variables = new global::System.Collections.Generic.Dictionary<string, object?>();
            variables.Add("input", FormatInput(input));
            return CreateRequest(variables);
        }

        /// <summary>
        /// Uses the document hash as id together with the name "SaveVoxelMapFeatures", no files and
        /// the default strategy.
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
        {
            return new global::StrawberryShake.OperationRequest(
                id: global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesMutationDocument.Instance.Hash.Value,
                name: "SaveVoxelMapFeatures",
                document: global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesMutationDocument.Instance,
                variables: variables,
                files: default,
                strategy: global::StrawberryShake.RequestStrategy.Default);
        }

        /// <summary>
        /// Null is refused; non-null input is converted by the stored formatter.
        /// </summary>
        private object FormatInput(
            global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesInput value)
        {
            if (value is null)
            {
                throw new global::System.ArgumentNullException(nameof(value));
            }
            return _saveVoxelMapFeaturesInputFormatter.Format(value);
        }

        /// <summary>
        /// Bypasses FormatInput, so the variables must arrive already formatted.
        /// </summary>
        global::StrawberryShake.OperationRequest global::StrawberryShake.IOperationRequestFactory.Create(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
            => CreateRequest(variables);
    }

    /// <summary>
    /// Document for the UpdateVehicle mutation, reachable only through Instance.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class UpdateVehicleMutationDocument
        : global::StrawberryShake.IDocument
    {
        /// <summary>
        /// Fixed hash sent as the UpdateVehicle request id.
        /// </summary>
        public global::StrawberryShake.DocumentHash Hash { get; } =
            new global::StrawberryShake.DocumentHash(
                "md5Hash",
                "a5d49ba310a05dd40455eb6483bbee49");

        /// <summary>
        /// Private constructor; Instance is the sole object.
        /// </summary>
        private UpdateVehicleMutationDocument()
        {
        }

        /// <summary>
        /// Mutation kind for this document.
        /// </summary>
        public global::StrawberryShake.OperationKind Kind =>
            global::StrawberryShake.OperationKind.Mutation;

        /// <summary>
        /// UpdateVehicle operation text in UTF-8 form.
        /// </summary>
        public global::System.ReadOnlySpan<byte> Body => new byte[]
        {
            109,117,116,97,116,105,111,110,32,85,112,100,97,116,101,86,101,104,105,99,108,101,
            40,36,105,110,112,117,116,58,32,85,112,100,97,116,101,86,101,104,105,99,108,101,73,110,112,
            117,116,33,41,32,123,32,117,112,100,97,116,101,86,101,104,105,99,108,101,40,105,110,112,117,
            116,58,32,36,105,110,112,117,116,41,32,123,32,95,95,116,121,112,101,110,97,109,101,32,101,
            114,114,111,114,115,32,123,32,95,95,116,121,112,101,110,97,109,101,32,99,111,100,101,32,109,
            101,115,115,97,103,101,32,125,32,125,32,125,
        };

        /// <summary>
        /// UTF-8 decoding of Body into the operation text.
        /// </summary>
        public override string ToString()
            => global::System.Text.Encoding.UTF8.GetString(Body);

        /// <summary>
        /// Single instance referenced by every UpdateVehicle request.
        /// </summary>
        public static global::Fenlevan.Edge.GraphQL.UpdateVehicleMutationDocument Instance { get; }
            = new global::Fenlevan.Edge.GraphQL.UpdateVehicleMutationDocument();
    }

    /// <summary>
    /// Builds and runs UpdateVehicle requests from an UpdateVehicleInput, following the same
    /// format, wrap and execute steps as the other mutation classes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class UpdateVehicleMutation
        : global::Fenlevan.Edge.GraphQL.IUpdateVehicleMutation
        , global::StrawberryShake.IOperationRequestFactory
    {
        /// <summary>
        /// Executor for IUpdateVehicleResult results; null is rejected in the constructor.
        /// </summary>
        private readonly global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult> _operationExecutor;
        /// <summary>
        /// Formatter for UpdateVehicleInput, fetched once by name.
        /// </summary>
        private readonly global::StrawberryShake.Serialization.IInputValueFormatter _updateVehicleInputFormatter;

        /// <summary>
        /// Null-checks the executor only; the resolver is called immediately.
        /// </summary>
        public UpdateVehicleMutation(
            global::StrawberryShake.IOperationExecutor<global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult> operationExecutor,
            global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _operationExecutor = operationExecutor ??
                throw new global::System.ArgumentNullException(nameof(operationExecutor));
            _updateVehicleInputFormatter = serializerResolver.GetInputValueFormatter("UpdateVehicleInput");
        }

        /// <summary>
        /// Advertises IUpdateVehicleResult as this factory's result type.
        /// </summary>
        global::System.Type global::StrawberryShake.IOperationRequestFactory.ResultType { get; } =
            typeof(global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult);

        /// <summary>
        /// Input errors, including null, reach the caller through the returned task rather than as
        /// a synchronous exception.
        /// </summary>
        public async global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult>> ExecuteAsync(
            global::Fenlevan.Edge.GraphQL.UpdateVehicleInput input,
            global::System.Threading.CancellationToken cancellationToken = default)
        {
            var request = CreateRequest(input);
            return await _operationExecutor.ExecuteAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Input is validated and formatted before the observable is obtained, so errors throw
        /// here.
        /// </summary>
        public global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult>> Watch(
            global::Fenlevan.Edge.GraphQL.UpdateVehicleInput input,
            global::System.Nullable<global::StrawberryShake.ExecutionStrategy> strategy = null)
        {
            var request = CreateRequest(input);
            return _operationExecutor.Watch(request, strategy);
        }

        /// <summary>
        /// Fresh one-entry dictionary per request, keyed "input".
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::Fenlevan.Edge.GraphQL.UpdateVehicleInput input)
        {
            var variables = new global::System.Collections.Generic.Dictionary<string, object?>();
            variables.Add("input", FormatInput(input));
            return CreateRequest(variables);
        }

        /// <summary>
        /// Request with the hash as id, the name "UpdateVehicle", the document singleton, no files
        /// and the default strategy.
        /// </summary>
        private global::StrawberryShake.OperationRequest CreateRequest(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
        {
            return new global::StrawberryShake.OperationRequest(
                id: global::Fenlevan.Edge.GraphQL.UpdateVehicleMutationDocument.Instance.Hash.Value,
                name: "UpdateVehicle",
                document: global::Fenlevan.Edge.GraphQL.UpdateVehicleMutationDocument.Instance,
                variables: variables,
                files: default,
                strategy: global::StrawberryShake.RequestStrategy.Default);
        }

        /// <summary>
        /// Throws ArgumentNullException for null and otherwise returns the formatted value.
        /// </summary>
        private object FormatInput(
            global::Fenlevan.Edge.GraphQL.UpdateVehicleInput value)
        {
            if (value is null)
            {
                throw new global::System.ArgumentNullException(nameof(value));
            }
            return _updateVehicleInputFormatter.Format(value);
        }

        /// <summary>
        /// Factory path; the variables are used as passed.
        /// </summary>
        global::StrawberryShake.OperationRequest global::StrawberryShake.IOperationRequestFactory.Create(
            global::System.Collections.Generic.IReadOnlyDictionary<string, object?> variables)
            => CreateRequest(variables);
    }

    /// <summary>
    /// Document for the GetSite query. It is built like the mutation documents, but its Kind is
    /// Query.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class GetSiteQueryDocument
        : global::StrawberryShake.IDocument
    {
        /// <summary>
        /// Fixed hash literal identifying the GetSite document; like the others, it is not
        /// recomputed from Body.
        /// </summary>
        public global::StrawberryShake.DocumentHash Hash { get; } =
            new global::StrawberryShake.DocumentHash(
                "md5Hash",
                "2aef1bc9f58fe6869e7342ba29274f2f");

        /// <summary>
        /// Private so Instance stays the only object of this type.
        /// </summary>
        private GetSiteQueryDocument()
        {
        }

        /// <summary>
        /// Marks this document as a query rather than a mutation.
        /// </summary>
        public global::StrawberryShake.OperationKind Kind =>
            global::StrawberryShake.OperationKind.Query;

        /// <summary>
        /// GetSite query text stored as UTF-8 bytes behind a read-only span.
        /// </summary>
        public global::System.ReadOnlySpan<byte> Body => new byte[]
        {
            113,117,101,114,121,32,71,101,116,83,105,116,101,40,36,115,105,116,101,73,100,58,32,85,
            85,73,68,33,41,32,123,32,115,105,116,101,115,40,119,104,101,114,101,58,32,123,32,105,100,58,
            32,123,32,101,113,58,32,36,115,105,116,101,73,100,32,125,32,125,41,32,123,32,95,95,116,121,
            112,101,110,97,109,101,32,110,111,100,101,115,32,123,32,95,95,116,121,112,101,110,97,109,101,
            32,105,100,32,110,97,109,101,32,97,115,115,101,116,66,117,110,100,108,101,32,123,32,95,95,116,
            121,112,101,110,97,109,101,32,105,100,32,116,121,112,101,32,98,117,110,100,108,101,32,123,32,
            95,95,116,121,112,101,110,97,109,101,32,99,111,110,116,101,110,116,76,101,110,103,116,104,32,
            99,111,110,116,101,110,116,84,121,112,101,32,101,84,97,103,32,117,114,108,32,125,32,125,32,118,
            111,120,101,108,77,97,112,115,32,123,32,95,95,116,121,112,101,110,97,109,101,32,100,105,109,
            101,110,115,105,111,110,82,101,115,111,108,117,116,105,111,110,32,104,101,97,100,105,110,103,82,
            101,115,111,108,117,116,105,111,110,32,105,100,32,100,101,108,101,116,101,84,104,114,101,115,
            104,111,108,100,32,125,32,125,32,125,32,125,
        };

        /// <summary>
        /// Decodes Body from UTF-8 to give the query text as a string.
        /// </summary>
        public override string ToString()
            => global::System.Text.Encoding.UTF8.GetString(Body);

        /// <summary>
        /// Singleton created on type initialization and shared by every user of this document.
        /// </summary>
        public static global::Fenlevan.Edge.GraphQL.GetSiteQueryDocument Instance { get; }
            = new global::Fenlevan.Edge.GraphQL.GetSiteQueryDocument();
    }
}
