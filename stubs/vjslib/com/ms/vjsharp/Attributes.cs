// Stand-in for the J# class library (vjslib): the attributes the J# compiler put on the code it emitted.
// They carry Java's modifiers, interfaces and thrown exceptions as metadata only.
using System;

namespace com.ms.vjsharp.cor
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaFlagsAttribute : Attribute
    {
        private readonly int flags;
        public JavaFlagsAttribute(int flags) { this.flags = flags; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaInterfacesAttribute : Attribute
    {
        private readonly string interfaces;
        public JavaInterfacesAttribute(string interfaces) { this.interfaces = interfaces; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaInterfaceAttribute : Attribute
    {
        public JavaInterfaceAttribute() { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class JavaThrownExceptionsAttribute : Attribute
    {
        private readonly string exceptions;
        public JavaThrownExceptionsAttribute(string exceptions) { this.exceptions = exceptions; }
    }

    /// <summary>Marks a class the J# compiler emitted for a Java inner (nested) class.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class InnerAttribute : Attribute
    {
        public InnerAttribute() { }
    }
}
