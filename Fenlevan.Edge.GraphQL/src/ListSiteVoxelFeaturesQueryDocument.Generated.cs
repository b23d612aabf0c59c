using System;
using System.CodeDom.Compiler;
using System.Net.Http;
using System.Text.Json;
using StrawberryShake;
using StrawberryShake.Serialization;
using StrawberryShake.Transport.Http;

namespace Fenlevan.Edge.GraphQL
{
    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public class ListSiteVoxelFeaturesQueryDocument
        : global::StrawberryShake.IDocument
    {
        public static global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesQueryDocument Instance { get; } = new global::Fenlevan.Edge.GraphQL.ListSiteVoxelFeaturesQueryDocument();
        
        public global::StrawberryShake.DocumentHash Hash { get; } = new global::StrawberryShake.DocumentHash("md5Hash", "0c8f95ef420e71028f93c4f4535e26ac");
        
        private ListSiteVoxelFeaturesQueryDocument()
        {
        }
        
        /// <inheritdoc />
        public global::StrawberryShake.OperationKind Kind => global::StrawberryShake.OperationKind.Query;
        
        /// <inheritdoc />
        public global::System.ReadOnlySpan<byte> Body => new byte[]{113, 117, 101, 114, 121, 32, 76, 105, 115, 116, 83, 105, 116, 101, 86, 111, 120, 101, 108, 70, 101, 97, 116, 117, 114, 101, 115, 40, 36, 115, 105, 116, 101, 73, 100, 58, 32, 85, 85, 73, 68, 33, 44, 32, 36, 109, 97, 112, 73, 100, 58, 32, 73, 110, 116, 33, 44, 32, 36, 115, 105, 110, 99, 101, 58, 32, 68, 97, 116, 101, 84, 105, 109, 101, 44, 32, 36, 97, 102, 116, 101, 114, 58, 32, 83, 116, 114, 105, 110, 103, 44, 32, 36, 108, 105, 109, 105, 116, 58, 32, 73, 110, 116, 41, 32, 123, 32, 115, 105, 116, 101, 86, 111, 120, 101, 108, 70, 101, 97, 116, 117, 114, 101, 115, 40, 115, 105, 116, 101, 73, 100, 58, 32, 36, 115, 105, 116, 101, 73, 100, 44, 32, 109, 97, 112, 73, 100, 58, 32, 36, 109, 97, 112, 73, 100, 44, 32, 115, 105, 110, 99, 101, 58, 32, 36, 115, 105, 110, 99, 101, 44, 32, 97, 102, 116, 101, 114, 58, 32, 36, 97, 102, 116, 101, 114, 44, 32, 108, 105, 109, 105, 116, 58, 32, 36, 108, 105, 109, 105, 116, 41, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 110, 111, 100, 101, 115, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 100, 101, 115, 99, 114, 105, 112, 116, 111, 114, 32, 105, 115, 68, 101, 108, 101, 116, 101, 100, 32, 111, 98, 115, 101, 114, 118, 101, 114, 72, 101, 97, 100, 105, 110, 103, 32, 115, 99, 111, 114, 101, 32, 116, 105, 109, 101, 115, 116, 97, 109, 112, 32, 120, 32, 121, 32, 122, 32, 125, 32, 112, 97, 103, 101, 73, 110, 102, 111, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 101, 110, 100, 67, 117, 114, 115, 111, 114, 32, 104, 97, 115, 78, 101, 120, 116, 80, 97, 103, 101, 32, 125, 32, 125, 32, 125};
        
        /// <inheritdoc />
        public override string ToString() => global::System.Text.Encoding.UTF8.GetString(Body);
    }
}
