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
    public class ListSitesQueryDocument
        : global::StrawberryShake.IDocument
    {
        public static global::Fenlevan.Edge.GraphQL.ListSitesQueryDocument Instance { get; } = new global::Fenlevan.Edge.GraphQL.ListSitesQueryDocument();
        
        public global::StrawberryShake.DocumentHash Hash { get; } = new global::StrawberryShake.DocumentHash("md5Hash", "77abdb970f2f93c8b07ea03eb2602cae");
        
        private ListSitesQueryDocument()
        {
        }
        
        /// <inheritdoc />
        public global::StrawberryShake.OperationKind Kind => global::StrawberryShake.OperationKind.Query;
        
        /// <inheritdoc />
        public global::System.ReadOnlySpan<byte> Body => new byte[]{113, 117, 101, 114, 121, 32, 76, 105, 115, 116, 83, 105, 116, 101, 115, 40, 36, 99, 117, 114, 115, 111, 114, 58, 32, 83, 116, 114, 105, 110, 103, 41, 32, 123, 32, 115, 105, 116, 101, 115, 40, 97, 102, 116, 101, 114, 58, 32, 36, 99, 117, 114, 115, 111, 114, 41, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 110, 111, 100, 101, 115, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 105, 100, 32, 110, 97, 109, 101, 32, 97, 115, 115, 101, 116, 66, 117, 110, 100, 108, 101, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 105, 100, 32, 116, 121, 112, 101, 32, 98, 117, 110, 100, 108, 101, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 99, 111, 110, 116, 101, 110, 116, 76, 101, 110, 103, 116, 104, 32, 99, 111, 110, 116, 101, 110, 116, 84, 121, 112, 101, 32, 101, 84, 97, 103, 32, 117, 114, 108, 32, 125, 32, 125, 32, 118, 111, 120, 101, 108, 77, 97, 112, 115, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 100, 105, 109, 101, 110, 115, 105, 111, 110, 82, 101, 115, 111, 108, 117, 116, 105, 111, 110, 32, 104, 101, 97, 100, 105, 110, 103, 82, 101, 115, 111, 108, 117, 116, 105, 111, 110, 32, 105, 100, 32, 100, 101, 108, 101, 116, 101, 84, 104, 114, 101, 115, 104, 111, 108, 100, 32, 125, 32, 125, 32, 112, 97, 103, 101, 73, 110, 102, 111, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 104, 97, 115, 78, 101, 120, 116, 80, 97, 103, 101, 32, 101, 110, 100, 67, 117, 114, 115, 111, 114, 32, 125, 32, 125, 32, 125};
        
        /// <inheritdoc />
        public override string ToString() => global::System.Text.Encoding.UTF8.GetString(Body);
    }
}
