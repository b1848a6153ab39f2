/*
 * Declares an internal, sealed, non-inherited, single-use marker attribute for structs, classes,
 * interfaces, methods and return values, itself tagged with EmbeddedAttribute.
 */
namespace System.Runtime.CompilerServices
{
    [global::System.AttributeUsage(global::System.AttributeTargets.Struct | global::System.AttributeTargets.Class | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Method | global::System.AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    [global::Microsoft.CodeAnalysis.EmbeddedAttribute]
    internal sealed class IsReadOnlyAttribute : global::System.Attribute { }
}
