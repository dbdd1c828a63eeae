using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Force.DeepCloner.Helpers
{
    /// <summary>
    /// Lazily creates one run-only dynamic assembly and module, then returns that same module on
    /// every later call.
    /// </summary>
    internal static class TypeCreationHelper
    {
        private static ModuleBuilder _moduleBuilder = null;

        internal static ModuleBuilder GetModuleBuilder()
        {
            if (_moduleBuilder == null)
            {
                AssemblyName aName = new AssemblyName(@"DeepClonerCode");
                var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(
                   aName,
                   AssemblyBuilderAccess.Run);
                // The module takes the assembly's simple name, so a single module exists per
                // assembly.
                _moduleBuilder = builder.DefineDynamicModule(aName.Name);
            }

            return _moduleBuilder;
        }

    }
}
