using System;
using System.CodeDom.Compiler;
using System.Net.Http;
using System.Runtime.CompilerServices;

namespace Fenlevan.Edge.GraphQL.State
{
    // Hub Registration Result Types
    
    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record ResultOfHubRegistrationResultData 
    {
        public ResultOfHubRegistrationResultData(string __typename, HubRegistrationResultData? value = default, global::System.Collections.Generic.IReadOnlyList<ErrorData>? errors = default)
        {
            this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
            Value = value;
            Errors = errors;
        }
        /// <summary>
        /// Gets the name of this type.
        /// </summary>
        public string __typename { get; init; }

        /// <summary>
        /// The result value if the operation was successful
        /// </summary>
        public HubRegistrationResultData? Value { get; init; }

        /// <summary>
        /// List of errors that may have occurred while executing this operation
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<ErrorData>? Errors { get; init; }
        
        public override string ToString()
        {
            global::System.Text.StringBuilder builder = new();
            builder.Append("ResultOfHubRegistrationResultData");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }


        protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("__typename = ");
            builder.Append(__typename);
            builder.Append(", Value = ");
            builder.Append(Value);
            builder.Append(", Errors = ");
            builder.Append(Errors);
            return true;
        }


        public override int GetHashCode()
        {
            unchecked
            {
                int hash = EqualityContract.GetHashCode();
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.__typename);
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<HubRegistrationResultData?>.Default.GetHashCode(this.Value);
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<ErrorData>?>.Default.GetHashCode(this.Errors);
                return hash;
            }
        }


        public virtual bool Equals(ResultOfHubRegistrationResultData? other)
        {
            return ReferenceEquals(this, other) || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(this.__typename, other.__typename)
                && global::System.Collections.Generic.EqualityComparer<HubRegistrationResultData?>.Default.Equals(this.Value, other.Value)
                && global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<ErrorData>?>.Default.Equals(this.Errors, other.Errors));
        }
    }

    /// <summary>
    /// Result of hub registration operations
    /// </summary>
    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record HubRegistrationResultData 
    {
        public HubRegistrationResultData(string __typename, string? clientId = default, string? clientSecret = default)
        {
            this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
            ClientId = clientId;
            ClientSecret = clientSecret;
        }
        /// <summary>
        /// Gets the name of this type.
        /// </summary>
        public string __typename { get; init; }

        /// <summary>
        /// The client ID for the registered hub
        /// </summary>
        public string? ClientId { get; init; }

        /// <summary>
        /// The client secret for the registered hub 
        /// </summary>
        public string? ClientSecret { get; init; }
        
        public override string ToString()
        {
            global::System.Text.StringBuilder builder = new();
            builder.Append("HubRegistrationResultData");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }


        protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("__typename = ");
            builder.Append(__typename);
            builder.Append(", ClientId = ");
            builder.Append(ClientId);
            builder.Append(", ClientSecret = ");
            builder.Append(ClientSecret);
            return true;
        }


        public override int GetHashCode()
        {
            unchecked
            {
                int hash = EqualityContract.GetHashCode();
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.__typename);
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(this.ClientId);
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(this.ClientSecret);
                return hash;
            }
        }


        public virtual bool Equals(HubRegistrationResultData? other)
        {
            return ReferenceEquals(this, other) || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(this.__typename, other.__typename)
                && global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(this.ClientId, other.ClientId)
                && global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(this.ClientSecret, other.ClientSecret));
        }
    }

    /// <summary>
    /// Represents an error that occurred during hub operations
    /// </summary>
    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record ErrorData 
    {
        public ErrorData(string __typename, string? code = default, string? message = default)
        {
            this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
            Code = code;
            Message = message;
        }
        /// <summary>
        /// Gets the name of this type.
        /// </summary>
        public string __typename { get; init; }

        /// <summary>
        /// The error code identifying the type of error
        /// </summary>
        public string? Code { get; init; }

        /// <summary>
        /// A human-readable description of the error
        /// </summary>
        public string? Message { get; init; }
        
        public override string ToString()
        {
            global::System.Text.StringBuilder builder = new();
            builder.Append("ErrorData");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }


        protected virtual bool PrintMembers(global::System.Text.StringBuilder builder)
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("__typename = ");
            builder.Append(__typename);
            builder.Append(", Code = ");
            builder.Append(Code);
            builder.Append(", Message = ");
            builder.Append(Message);
            return true;
        }


        public override int GetHashCode()
        {
            unchecked
            {
                int hash = EqualityContract.GetHashCode();
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.__typename);
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(this.Code);
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(this.Message);
                return hash;
            }
        }


        public virtual bool Equals(ErrorData? other)
        {
            return ReferenceEquals(this, other) || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(this.__typename, other.__typename)
                && global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(this.Code, other.Code)
                && global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(this.Message, other.Message));
        }
    }
}
