/*
 * When constructed, adds an AssemblyResolve handler to the current AppDomain, so assemblies the
 * runtime cannot find are loaded from this assembly's folder or its Lib subfolder.
 */
using System;
using System.IO;
using System.Reflection;

    internal class ILLicenseModule
    {
        public ILLicenseModule()
        {
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Each new instance adds another handler.
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs args)
                                                            {
                                                                // The file looked for is the lowercased simple name
                                                                // plus .dll, so the version and culture in the
                                                                // requested name are ignored.
                                                                var name = new AssemblyName(args.Name).Name.ToLower();
                                                                name += ".dll";
                                                                string file = Path.Combine(assemblyFolder, name);
                                                                string file11 = Path.Combine(assemblyFolder, "Lib", name);
                                                                // The main folder is checked before Lib, and
                                                                // returning null lets resolution fail as usual.
                                                                return File.Exists(file)
                                                                            ? Assembly.LoadFrom(file)
                                                                        : (File.Exists(file11)
                                                                            ? Assembly.LoadFrom(file11)
                                                                            : null);
                                                            };
        }
    }
