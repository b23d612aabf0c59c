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
    public class ListCustomersQueryDocument
        : global::StrawberryShake.IDocument
    {
        public static global::Fenlevan.Edge.GraphQL.ListCustomersQueryDocument Instance { get; } = new global::Fenlevan.Edge.GraphQL.ListCustomersQueryDocument();
        
        public global::StrawberryShake.DocumentHash Hash { get; } = new global::StrawberryShake.DocumentHash("md5Hash", "5ea5dc43536b2a003d84d755053a6842");
        
        private ListCustomersQueryDocument()
        {
        }
        
        /// <inheritdoc />
        public global::StrawberryShake.OperationKind Kind => global::StrawberryShake.OperationKind.Query;
        
        /// <inheritdoc />
        public global::System.ReadOnlySpan<byte> Body => new byte[]{113, 117, 101, 114, 121, 32, 76, 105, 115, 116, 67, 117, 115, 116, 111, 109, 101, 114, 115, 40, 36, 99, 117, 114, 115, 111, 114, 58, 32, 83, 116, 114, 105, 110, 103, 41, 32, 123, 32, 99, 117, 115, 116, 111, 109, 101, 114, 115, 40, 97, 102, 116, 101, 114, 58, 32, 36, 99, 117, 114, 115, 111, 114, 41, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 110, 111, 100, 101, 115, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 105, 100, 32, 110, 97, 109, 101, 32, 125, 32, 112, 97, 103, 101, 73, 110, 102, 111, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 104, 97, 115, 78, 101, 120, 116, 80, 97, 103, 101, 32, 101, 110, 100, 67, 117, 114, 115, 111, 114, 32, 125, 32, 125, 32, 125};
        
        /// <inheritdoc />
        public override string ToString() => global::System.Text.Encoding.UTF8.GetString(Body);
    }
}
