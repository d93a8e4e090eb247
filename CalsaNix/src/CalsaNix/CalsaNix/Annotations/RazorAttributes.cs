using System;

namespace CalsaNix.Annotations
{
  /// <summary>
  /// A non-standard attribute that Resharper uses to provide code completion, navigation, and
  /// similar features for Razor markup.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
  public sealed class RazorInjectionAttribute : Attribute
  {
    /// <summary>Create an instance of the <see cref="RazorInjectionAttribute" />.</summary>
    /// <param name="type">The name of the type to be injected into the template page.</param>
    /// <param name="fieldName">The name of the field that will hold the injected instance.</param>
    public RazorInjectionAttribute(string type, string fieldName)
    {
      // The type is kept as a name string, not a System.Type, so nothing is resolved or checked
      // here; null or empty values are stored as given.
      Type = type;
      // Both setters are private, so the values are fixed at construction. Each instance describes
      // one injected field, and an assembly may carry several.
      FieldName = fieldName;
    }

    /// <summary>Gets the type of the instance to be injected.</summary>
    public string Type { get; private set; }
    /// <summary>Gets the name of the field to hold the injected instance.</summary>
    public string FieldName { get; private set; }
  }

  /// <summary>
  /// Non-standard attribute used to mark a common Razor helper method.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorHelperCommonAttribute : Attribute { }

  /// <summary>
  /// Non-standard attribute used to indicate a property that holds a Razor layout.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class RazorLayoutAttribute : Attribute { }

  /// <summary>
  /// Non-standard attribute used to indicate a helper method that handles rendering unescaped string
  /// literals in a Razor template.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteLiteralMethodAttribute : Attribute { }

  /// <summary>
  /// Non-standard attribute used to indicate a helper method that renders an arbitrary C# expression to the output.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteMethodAttribute : Attribute { }

  /// <summary>
  /// Non-standard attribute used to indicate a that a method parameter is intended for direct output from a Razor template.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class RazorWriteMethodParameterAttribute : Attribute { }
}
