namespace Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo;

/// <summary>
/// Delegate for activating an instance of a type.
/// </summary>
/// <returns>The activated instance.</returns>
internal delegate object? Activator();

/// <summary>
/// Delegate for adding an item to a collection.
/// </summary>
/// <param name="instance">The collection instance.</param>
/// <param name="item">The item to add.</param>
internal delegate void AddToCollection(object instance, object? item);

/// <summary>
/// Delegate for adding a key/value pair to a dictionary.
/// </summary>
/// <param name="instance">The dictionary instance.</param>
/// <param name="key">The key to add.</param>
/// <param name="item">The item to add.</param>
internal delegate void AddToDictionary(object instance, object key, object? item);

/// <summary>
/// Delegate for accessing a property value on an instance.
/// </summary>
/// <param name="instance">The source instance.</param>
/// <returns>The property value.</returns>
internal delegate object? Getter(object instance);

/// <summary>
/// Delegate for setting a property value on an instance.
/// </summary>
/// <param name="instance">The source instance.</param>
/// <param name="value">The value to assign.</param>
internal delegate void Setter(object instance, object? value);

/// <summary>
/// Delegate for boxing a nested instance for format uplift.
/// </summary>
/// <param name="instance">The instance to box.</param>
/// <returns>The boxed instance.</returns>
internal delegate object? BoxInstanceMethod(object instance);

/// <summary>
/// Delegate for creating an instance from a string value.
/// </summary>
/// <param name="args">The source string.</param>
/// <returns>The created instance.</returns>
internal delegate object? CreateFromStringMethod(string args);

/// <summary>
/// Delegate for type static initialization.
/// </summary>
internal delegate void StaticInitializer();
