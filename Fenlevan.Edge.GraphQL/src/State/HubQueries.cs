using System;
using System.CodeDom.Compiler;
using System.Net.Http;
using System.Runtime.CompilerServices;

namespace Fenlevan.Edge.GraphQL.State
{
    // Hub Result Types
    
    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record ResultData 
    {
        public ResultData(string __typename, global::System.Collections.Generic.IReadOnlyList<ErrorData>? errors = default)
        {
            this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
            Errors = errors;
        }
        /// <summary>
        /// Gets the name of this type.
        /// </summary>
        public string __typename { get; init; }

        /// <summary>
        /// List of errors that occurred during the operation
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<ErrorData>? Errors { get; init; }
        
        public override string ToString()
        {
            global::System.Text.StringBuilder builder = new();
            builder.Append("ResultData");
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
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<ErrorData>?>.Default.GetHashCode(this.Errors);
                return hash;
            }
        }


        public virtual bool Equals(ResultData? other)
        {
            return ReferenceEquals(this, other) || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(this.__typename, other.__typename)
                && global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<ErrorData>?>.Default.Equals(this.Errors, other.Errors));
        }
    }

    /// <summary>
    /// A connection to a list of sites with pagination information
    /// </summary>
    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record SitesConnectionData 
    {
        public SitesConnectionData(string __typename, global::System.Collections.Generic.IReadOnlyList<SiteData>? nodes = default, PageInfoData? pageInfo = default)
        {
            this.__typename = __typename ?? throw new ArgumentNullException(nameof(__typename));
            Nodes = nodes;
            PageInfo = pageInfo;
        }
        /// <summary>
        /// Gets the name of this type.
        /// </summary>
        public string __typename { get; init; }

        /// <summary>
        /// List of sites in this page of results
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<SiteData>? Nodes { get; init; }

        /// <summary>
        /// Pagination information
        /// </summary>
        public PageInfoData? PageInfo { get; init; }
        
        public override string ToString()
        {
            global::System.Text.StringBuilder builder = new();
            builder.Append("SitesConnectionData");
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
            builder.Append(", Nodes = ");
            builder.Append(Nodes);
            builder.Append(", PageInfo = ");
            builder.Append(PageInfo);
            return true;
        }


        public override int GetHashCode()
        {
            unchecked
            {
                int hash = EqualityContract.GetHashCode();
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.__typename);
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<SiteData>?>.Default.GetHashCode(this.Nodes);
                hash = (hash * -1521134295) + global::System.Collections.Generic.EqualityComparer<PageInfoData?>.Default.GetHashCode(this.PageInfo);
                return hash;
            }
        }


        public virtual bool Equals(SitesConnectionData? other)
        {
            return ReferenceEquals(this, other) || (other is not null
                && EqualityContract == other.EqualityContract
                && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(this.__typename, other.__typename)
                && global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IReadOnlyList<SiteData>?>.Default.Equals(this.Nodes, other.Nodes)
                && global::System.Collections.Generic.EqualityComparer<PageInfoData?>.Default.Equals(this.PageInfo, other.PageInfo));
        }
    }
}
