using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Diagnostics;
using System.Linq;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;

namespace NORREFEN.SelraTor.Data
{
    // workbench class, fast, dirty, simple, flawed in many ways
    // but good for testing
    public sealed class DummyCompiler
    {
        private readonly bool reuseAssemblies;
        private Assembly[] baseAssemblies = null;
        private readonly String buildPath = null;
        private SortedList<String, AssemblyData>allData = null;
        private Exception lastErr = null;

        // ............................................................

        //==========================
        /// <summary>
        /// Simple class dedicated to compiling TClasses/embedded referencing classes.
        /// This class is crap internally, but works for testing purposes.
        /// </summary>
        /// <param name="path"> Location of the personal structures </param>
        /// <param name="baseAssemblies"> Assemblies to compile, together with their dependencies </param>
        /// <param name="validateVersion"> Reuse already built assemblies when their version is current </param>
        public DummyCompiler(String path, Assembly[] baseAssemblies, Boolean validateVersion)
        {
            buildPath = path ?? throw new ArgumentNullException("path");
            this.baseAssemblies = baseAssemblies ?? throw new ArgumentNullException("baseAssemblies");
            this.reuseAssemblies = validateVersion;
        }

        //==========================
        /// <summary>
        /// Last error occured during compilation.
        /// </summary>
        public Exception LastError
        {
            get { return lastErr; }
        }

        //==========================
        /// <summary>
        /// Checks whether an assembly with the name of the given file is already in the list.
        /// </summary>
        /// <param name="assemblies">Assemblies collected so far</param>
        /// <param name="path">File name or path of the assembly</param>
        /// <returns>True when found, false otherwise</returns>
        private static Boolean SeekAssembly(List<AssemblyData> assemblies, String path)
        {
            // Only the file name without extension is compared, so the directory and extension are
            // ignored.
            path = Path.GetFileNameWithoutExtension(path);
            foreach (AssemblyData d in assemblies)
            {
                if (String.Compare(d.Name, path, StringComparison.OrdinalIgnoreCase) == 0) return true;
            }

            return false;
        }

        //==========================
        /// <summary>
        /// Performs the compilation of dependencies
        /// </summary>
        /// <returns>True when success, false otherwise</returns>
        public Boolean Compile()
        {
            List<AssemblyData> ad = null;
            AssemblyData ast = null;
            StringCollection sc = null;
            String FileName;
            Int32 i;
            Int32 indx, indx2;

            try
            {
                ad = new List<AssemblyData>();

                // first the visible/self-compiled assemblies
                // load in all (0 = self), 1-n = dependencies
                for (i = 0; i < baseAssemblies.Length; i++)
                {
                    ast = new AssemblyData(baseAssemblies[i], true, false);

                    // seek all of the dependencies and load them aswell
                    foreach (Assembly referencedAssembly in ast.TryGetReferences())
                    {
                        if (!baseAssemblies.Contains(referencedAssembly))
                        {
                            // The loop bound is read again on every pass, so dependencies appended
                            // here are visited too and their own references get added in turn.
                            // Contains keeps each assembly to a single entry, which is what lets
                            // the loop end.
                            Array.Resize(ref baseAssemblies, baseAssemblies.Length + 1);
                            baseAssemblies[baseAssemblies.Length - 1] = referencedAssembly;
                        }
                    }

                    ad.Add(ast);
                }

                // Now all of the external secured DLL's
                // Required to seek all of the unvisible bin/secured/*.dll --> its not possible to access the dependencies
                // self compiler, load them aswell
                for (indx2 = 0; indx2 < ad.Count; indx2++)
                {
                    sc = new StringCollection();
                    // ad grows inside this loop, so assemblies loaded below have their references
                    // scanned as well.
                    sc.AddRange(ad[indx2].References.Cast<String>().ToArray());

                    // Seek explicitly secured references
                    sc.AddRange(ad[indx2].SecuredReferences.Cast<String>().ToArray());

                    for (indx = 0; indx < sc.Count; indx++)
                    {
                        // check if absolute path has been provided
                        Boolean seekSec = !sc[indx].StartsWith(Environment.CurrentDirectory, StringComparison.OrdinalIgnoreCase);

                        // only with absolute application path, never load relative paths
                        if (seekSec || SeekAssembly(ad, sc[indx])) continue;

                        // load in
                        ad.Add(new AssemblyData(MBS.iSecure.Assembly.LoadFile(Path.Combine(Environment.CurrentDirectory, sc[indx])), true, false));
                        ad[ad.Count - 1].TryGetReferences();
                    }
                }

                // Compile Objects in correct positions, hierarchy required
                for (indx = 0; indx < ad.Count; indx++)
                {
                    // Seek references in the scenario (maybe multiple references, contingency)
                    for (indx2 = 0; indx2 < ad.Count; indx2++)
                    {
                        // CompilePosition counts every reference an entry has to another collected
                        // entry. For example, if A references B and C, and B references C, the
                        // positions are A=2, B=1, C=0.
                        if (indx == indx2) continue;

                        sc = new StringCollection();
                        sc.AddRange(ad[indx].References.Cast<String>().ToArray());
                        sc.AddRange(ad[indx].SecuredReferences.Cast<String>().ToArray());

                        foreach (String reference in sc)
                        {
                            if (Path.GetFileNameWithoutExtension(reference).ToLowerInvariant() == ad[indx2].Name.ToLowerInvariant())
                                ad[indx].CompilePosition++;
                        }
                    }
                }

                // compile in order
                allData = new SortedList<String, AssemblyData>();

                foreach (AssemblyData item in ad)
                {
                    // The two-digit prefix makes the sorted keys come out as "00C", "01B", "02A",
                    // so dependencies compile before the assemblies that use them. This ordering
                    // only holds while positions stay below 100.
                    FileName = String.Format(CultureInfo.InvariantCulture,
                        "{0:d2}", item.CompilePosition) + item.Name;

                    // When two entries have the same position and name, only the first one is
                    // kept.
                    if (!allData.ContainsKey(FileName))
                        allData.Add(FileName, item);
                }

                // Are we reusing assemblies; only if the version differs, regenerate it
                if (Directory.Exists(buildPath) == false)
                {
                    // create and operate there
                    Globals.CreateDirectory(buildPath);
                }
                else
                {
                    // Dummy compile exists, working on it
                    if (reuseAssemblies == true)
                    {
                        String buildFileName;
                        FileVersionInfo fvi;
                        AssemblyData cachedData;

                        // The loop runs backwards because RemoveAt shifts the entries that follow
                        // it.
                        for (i = allData.Count - 1; i >= 0; i--)
                        {
                            cachedData = allData[allData.Keys[i]];
                            buildFileName = Path.Combine(buildPath, cachedData.Name + ".dll");
                            if (!File.Exists(buildFileName)) continue;

                            fvi = FileVersionInfo.GetVersionInfo(buildFileName);
                            // A build whose FileVersion equals this literal is always rebuilt.
                            if (String.Compare(fvi.FileVersion, "<file version>", StringComparison.OrdinalIgnoreCase) == 0) continue;

                            // Built assembly is up to date, no need to compile it again
                            // A removed entry is neither compiled nor deleted by ValidateData
                            // below.
                            if (String.Compare(fvi.FileVersion, cachedData.Version, StringComparison.OrdinalIgnoreCase) == 0)
                                allData.RemoveAt(i);
                        }
                    }

                    // This deletes the existing DLLs of everything still in the list. When reuse
                    // is off, that means every output.
                    ValidateData(allData);
                }
                foreach (KeyValuePair<String, AssemblyData> data in allData)
                {
                    FileName = Path.GetTempFileName();
                    File.WriteAllText(FileName, data.Value.SourceCode);

                    // Compile the target to *.dll
                    CompilerParameters compilerParams = new CompilerParameters(null, buildPath + "\\" + data.Value.Name + ".dll", false)
                    {
                        GenerateExecutable = false,
                        CompilerOptions = "/lib:.\\ /out:"
                    };

                    // fix seeking of the references inside the target folder
                    foreach (String str in data.Value.References)
                        compilerParams.ReferencedAssemblies.Add(str.Replace(Environment.CurrentDirectory, buildPath));

                    // SECURE (already preconfigured)
                    foreach (String str in data.Value.SecuredReferences)
                        compilerParams.ReferencedAssemblies.Add(System.IO.Path.Combine(buildPath, str));

                    // Selects the .NET 4 C# compiler.
                    Dictionary<String, String> providerOptions = new Dictionary<string, string>(StringComparer.Ordinal)
                    {
                        { "CompilerVersion", "v4.0" }
                    };

                    // always create a new compiler instance
                    CodeDomProvider csb = new Microsoft.CSharp.CSharpCodeProvider(providerOptions);
                    // This runs only once: it breaks on success or throws on failure.
                    while (true)
                    {
                        CompilerResults compilerResults = null;

                        compilerResults = csb.CompileAssemblyFromFile(compilerParams, FileName);
                        File.Delete(FileName);

                        // The value is true when the compiler reported anything.
                        // CompilerResults.Errors also holds warnings, so a warning counts as a
                        // failure here too.
                        Boolean hasErrors = compilerResults.Errors.Count > 0;
                        if (!hasErrors)
                            break;

                        String errTxt = String.Empty;

                        foreach (CompilerError ce in compilerResults.Errors)
                            errTxt = errTxt + ce.ErrorText + Environment.NewLine;

                        throw new Exception("Compilation Error" + Environment.NewLine + errTxt);
                    }
                }
            }
            catch (Exception ex)
            {
                // Outputs already built in this run stay in buildPath. lastErr is never cleared,
                // so after a later success it still holds the old exception.
                lastErr = ex;
                return false;
            }

            return true;
        }
        //
        //==========================

        //==========================
        /// <summary>
        /// Validates data presence in the Build Path. Deletes redundant files.
        /// </summary>
        /// <param name="data">Assembly data</param>
        private void ValidateData(SortedList<String, AssemblyData> data)
        {
            String path;
            Boolean exists;

            // A null or empty list deletes nothing.
            if (data == null || data.Count == 0) return;

            foreach (KeyValuePair<String, AssemblyData> d in data)
            {
                path = Path.Combine(buildPath, d.Value.Name + ".dll");
                exists = File.Exists(path);

                if (exists == true)
                    File.Delete(path);
            }
        }
        //
        //==========================

        //==========================
        /// <summary>
        /// Deletes the compiled files from the build path, unless the reuse assemblies setting is on.
        /// </summary>
        public void CleanUp()
        {
            // With reuse on, the built files are kept for the next run. If Compile never ran,
            // allData is null and ValidateData returns without deleting anything.
            if (reuseAssemblies == true) return;
            ValidateData(allData);
        }
        //
        //==========================
    }
}
