/*
 * Compiles C# source files into an assembly with the CodeDOM C# provider, passing references,
 * embedded resources and extra compiler options. It throws CompileException when the results
 * contain errors.
 */
using System.CodeDom.Compiler;
using System.Globalization;
using System.Text;
using Microsoft.CSharp;


namespace SelsaRen.Diff.Shared.Engine.Package
{
    public class Compile
    {
         public static void CompileAssembly(string[] classFiles, string[] resources, string[] references,
                                         string mainClass, string outputFile, string manifestFile , string datFile,
                                         bool generateExecutable, string compilerOptions) 
         {
             var provider = new CSharpCodeProvider();
             var cp = new CompilerParameters();
             cp.GenerateExecutable = generateExecutable;
             cp.OutputAssembly = outputFile;
             cp.MainClass = mainClass;

             foreach (var reference in references) 
             {
                 cp.ReferencedAssemblies.Add(reference);
             }

             var resourceChunk = new StringBuilder();
             foreach (var resource in resources) 
             {
                 // Each resource becomes a quoted /res: option followed by a space. For example,
                 // a.png and b.txt give "/res:a.png" "/res:b.txt" with trailing spaces.
                 resourceChunk.Append(string.Format(CultureInfo.CurrentCulture, "\"/res:{0}\"", resource));
                 resourceChunk.Append(" ");
             }
             // The dat file is embedded through EmbeddedResources, not through the /res: options.
             cp.EmbeddedResources.Add(datFile);
             // A null compilerOptions adds nothing after the resource options.
             cp.CompilerOptions = resourceChunk + " " + (compilerOptions ?? string.Empty);

             CompilerResults results;
             try 
             {
                results = provider.CompileAssemblyFromFile(cp, classFiles);
             }
             catch 
             {
                throw;
             }

             // Warnings alone do not throw; only errors do, and the full results travel with the
             // exception.
             if (results.Errors.HasErrors)
             {
               throw new CompileException(results);
             }

         }

    }
}
