/*
 * Declares an attribute that records a RESTful API path string, and an exception that carries such
 * a path as its message.
 */
using System;

namespace Net.WWW {
    public class HttpMessageAttribute : Attribute {
        public HttpMessageAttribute(string api) {
            RestfulApi = api;
        }
        public string RestfulApi { get; }
    }

    public class AlreadyHttpMessageBindingException : Exception {
        public AlreadyHttpMessageBindingException(string attributeRestfulApi)
            : base(attributeRestfulApi) {
        }
    }
}
