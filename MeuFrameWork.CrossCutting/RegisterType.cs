/*
 * Describes a registration: the type to register and its lifetime, which is Singleton unless
 * stated otherwise.
 */
using System;

namespace MeuFrameWork.CrossCutting {
    public class RegisterType {
        public Type ElementType { get; set; }
        public RegisterStyle Style { get; set; }

        public RegisterType(Type elementType, RegisterStyle style = RegisterStyle.Singleton)
        {
            ElementType = elementType;
            Style = style;
        }
    }

    /// <summary>
    /// Each helper overwrites Style in place and returns nothing, so calls can't be chained, and
    /// the last one called wins.
    /// </summary>
    public static class RegisterTypeExtensions {
        public static void PerSingleton(this RegisterType register) => register.Style = RegisterStyle.Singleton;
        public static void PerTransient(this RegisterType register) => register.Style = RegisterStyle.Transient;
        public static void PerScope(this RegisterType register) => register.Style = RegisterStyle.Scope;
    }
}
