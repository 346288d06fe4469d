/*
 * Registers dependencies by convention. DLLs beside the executing assembly whose path contains a
 * layer marker from _lista are loaded, every type whose name contains BaseInstaller is found, and
 * its registration method is called with the container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MeuFrameWork.CrossCutting {
    public static class AbstractInstaller {
        private readonly static string[] _lista = new string[]
        {
            ".Apresentacao.",
            ".Apresentation.",
            ".Servico.",
            ".Service.",
            ".AppService.",
            ".Repositorio.",
            ".Repository.",
            ".Aplicacao.",
            ".Aplication.",
            ".Infra.",
            ".Infrastructure.",
            ".Dominio.",
            ".Domain."
        }; 

        public static void AddInstall(this IAbstractContainer container)
        {
            GetAssemblies()
                .ForEach(assembly => GetTypesAssembly(assembly).ForEach(type => InstallType(type, container)));
        }

        public static void InstallType(Type type, IAbstractContainer container)
        {
            // Takes the first public method whose name starts with Add, else Install; if neither
            // exists, method is null and the call throws. The null target means the method must be
            // static and take the container as its only argument.
            var method = type.GetMethods().FirstOrDefault(m => m.Name.StartsWith("Add")) ?? type.GetMethod("Install");
            method.Invoke(null, new IAbstractContainer[] { container });
        }

        private static List<Assembly> GetAssemblies() 
        {
            var list = new List<Assembly>();
            var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // This is a plain substring test on the full path, so Vendas.Servico.dll matches
            // ".Servico.".
            Func<string, bool> where = (f) => _lista.Any(a => f.Contains(a));
            var files = Directory.GetFiles(dir, "*.dll").Where(where);
            foreach (var file in files)
                list.Add(Assembly.LoadFile(file));
            return list;
        }

        private static List<Type> GetTypesAssembly(Assembly assembly) => assembly.GetTypes().Where(t => t.Name.Contains("BaseInstaller")).ToList();
    }
}
