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
    public class ListUsersQueryDocument
        : global::StrawberryShake.IDocument
    {
        public static global::Fenlevan.Edge.GraphQL.ListUsersQueryDocument Instance { get; } = new global::Fenlevan.Edge.GraphQL.ListUsersQueryDocument();
        
        public global::StrawberryShake.DocumentHash Hash { get; } = new global::StrawberryShake.DocumentHash("md5Hash", "1a1ee5ace720cfc347ee70fa17bf361f");
        
        private ListUsersQueryDocument()
        {
        }
        
        /// <inheritdoc />
        public global::StrawberryShake.OperationKind Kind => global::StrawberryShake.OperationKind.Query;
        
        /// <inheritdoc />
        public global::System.ReadOnlySpan<byte> Body => new byte[]{113, 117, 101, 114, 121, 32, 76, 105, 115, 116, 85, 115, 101, 114, 115, 40, 36, 99, 117, 114, 115, 111, 114, 58, 32, 83, 116, 114, 105, 110, 103, 41, 32, 123, 32, 99, 117, 115, 116, 111, 109, 101, 114, 85, 115, 101, 114, 115, 70, 111, 114, 86, 101, 104, 105, 99, 108, 101, 40, 97, 102, 116, 101, 114, 58, 32, 36, 99, 117, 114, 115, 111, 114, 41, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 101, 100, 103, 101, 115, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 99, 117, 114, 115, 111, 114, 32, 110, 111, 100, 101, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 102, 105, 114, 115, 116, 78, 97, 109, 101, 32, 108, 97, 115, 116, 78, 97, 109, 101, 32, 112, 105, 110, 72, 97, 115, 104, 32, 117, 115, 101, 114, 78, 97, 109, 101, 32, 125, 32, 125, 32, 110, 111, 100, 101, 115, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 102, 105, 114, 115, 116, 78, 97, 109, 101, 32, 108, 97, 115, 116, 78, 97, 109, 101, 32, 112, 105, 110, 72, 97, 115, 104, 32, 117, 115, 101, 114, 78, 97, 109, 101, 32, 125, 32, 112, 97, 103, 101, 73, 110, 102, 111, 32, 123, 32, 95, 95, 116, 121, 112, 101, 110, 97, 109, 101, 32, 101, 110, 100, 67, 117, 114, 115, 111, 114, 32, 104, 97, 115, 78, 101, 120, 116, 80, 97, 103, 101, 32, 104, 97, 115, 80, 114, 101, 118, 105, 111, 117, 115, 80, 97, 103, 101, 32, 115, 116, 97, 114, 116, 67, 117, 114, 115, 111, 114, 32, 125, 32, 125, 32, 125};
        
        /// <inheritdoc />
        public override string ToString() => global::System.Text.Encoding.UTF8.GetString(Body);
    }
}
