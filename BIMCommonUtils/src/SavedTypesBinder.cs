namespace BIMCommonUtils
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Lets a binary formatter read only the types that the program's saved files hold: every type of the
    /// given types' assemblies, the primitives, strings, decimals, dates, time spans and GUIDs, and the lists,
    /// observable collections and arrays of admitted types. Any other type in a stream is refused.
    /// </summary>
    public class SavedTypesBinder : SerializationBinder
    {
        private static readonly Type[] SystemTypes = { typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid), typeof(List<>), typeof(ObservableCollection<>) };

        private readonly Assembly[] assemblies;

        /// <param name="savedTypes">Types of the saved data; every type of their assemblies is admitted.</param>
        public SavedTypesBinder(params Type[] savedTypes)
        {
            assemblies = savedTypes.Select(type => type.Assembly).ToArray();
        }

        /// <exception cref="SerializationException">The stream names a type that is not admitted.</exception>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !Admits(type))
            {
                throw new SerializationException(string.Format("The type {0}, {1} is not admitted.", typeName, assemblyName));
            }

            return type;
        }

        private bool Admits(Type type)
        {
            if (type.IsArray)
            {
                return Admits(type.GetElementType());
            }

            // A nested type, such as the observable collection's monitor, goes with the type that declares it.
            Type definition = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
            bool admitted = type.IsPrimitive || assemblies.Contains(type.Assembly)
                || SystemTypes.Contains(definition) || SystemTypes.Contains(definition.DeclaringType);
            return admitted && type.GetGenericArguments().All(Admits);
        }
    }
}
