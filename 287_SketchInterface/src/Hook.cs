using System;
using System.IO;
using System.Reflection;

namespace Sketch.Interface
{
    /// <summary>
    /// Resolves add-on modules by name at run time. When GetModuleExtension is set, it replaces all
    /// file-based loading in GetDocModule and GetModule.
    /// </summary>
    public static class Hook
    {
        private const string SKETCH_DOCUMENTS = @"SKETCHDOCUMENTS";
        private const string UI_DLL = @"Sketch.UI.dll";
        private const string UI_MODULE = @"Sketch.UI.WrapUIModule";
        private const string DOC_DLL = @"Sketch.Busi.dll";
        private const string DOC_MODULE = @"Sketch.Busi.WrapDocModule";


        /// <summary>
        /// Takes an assembly name or path plus a type name. When set, its result is returned
        /// without caching and without the constructor args passed to GetModule.
        /// </summary>
        public static Func<string, string, object> GetModuleExtension { get; set; }

        static private IDocModule _docModule;

        public static IDocModule GetDocModule()
        {
            return GetDocModule(null);
        }

        public static IDocModule GetDocModule(string fullFilename)
        {
            // The extension is checked before the cache, so a set extension bypasses a cached
            // _docModule.
            if (GetModuleExtension != null)
            {
                return GetModuleExtension(DOC_DLL, DOC_MODULE) as IDocModule;
            }

            // The instance is cached once created. A null result is not cached, so loading is
            // tried again on the next call.
            if (_docModule == null)
            {
                // Assembly.Load throws for a missing assembly (it never answers null), so the
                // fallback below is reached through the catch.
                Assembly appDll = null;
                try
                {
                    appDll = Assembly.Load(DOC_DLL);
                }
                catch (FileNotFoundException)
                {
                }
                if ((Object)appDll == null)
                {
                    //Fall back to loading the app dll from the folder of this assembly
                    try
                    {
                        FileInfo thisAssemblyFile = new FileInfo(typeof(Hook).Assembly.Location);
                        appDll = Assembly.LoadFrom(Path.Combine(thisAssemblyFile.DirectoryName, DOC_DLL));
                    }
                    catch (FileNotFoundException)
                    {
                    }
                }
                if ((Object)appDll == null)
                    return null;

                // The direct cast throws if the created type does not implement IDocModule.
                _docModule = (IDocModule)appDll.CreateInstance(DOC_MODULE);
            }
            return _docModule;
        }

        static private IUIModule _uiModule;
        public static IUIModule GetUIModule()
        {
            if (_uiModule == null)
            {
                _uiModule = GetModule(Path.Combine(GetAssemblyFile().DirectoryName, UI_DLL), UI_MODULE) as IUIModule;
                // The module next to this assembly takes priority; the web path is only tried as a
                // second choice.
                if (_uiModule == null)
                {
                    string webpath = GetWebBasePath();
                    if (webpath != null)
                    {
                        _uiModule = GetModule(Path.Combine(webpath, UI_DLL), UI_MODULE) as IUIModule;
                    }
                }
            }
            return _uiModule;
        }

        private const string OPENGL_DLL = @"Sketch.Busi.Render3D.dll";
        private const string OPENGL_MODULE = @"Opengl.RENDER_3D";
        public static IRenderBase3d GetOpenglModule()
        {
            // This method does not cache, so each call loads and creates a new renderer instance.
            IRenderBase3d renderer = GetModule(Path.Combine(GetAssemblyFile().DirectoryName, OPENGL_DLL), OPENGL_MODULE) as IRenderBase3d;

            if (renderer == null)
            {
                string webpath = GetWebBasePath();
                if (webpath != null)
                {
                    renderer = GetModule(Path.Combine(webpath, OPENGL_DLL), OPENGL_MODULE) as IRenderBase3d;
                }
            }
            return renderer;
        }

        private const string FILAMENT_DLL = @"Sketch.Render.dll";
        private const string FILAMENT_MODULE = @"Sketch.Render.RenderAPIEngine";
        public static IRenderBase3d GetFilamentModule(IHost iHost)
        {
            // The host is passed as the constructor argument, so the render type needs a
            // constructor that accepts an IHost.
            object[] argsForCreateInstance = new object[] { iHost };
            IRenderBase3d renderer = GetModule(Path.Combine(GetAssemblyFile().DirectoryName, FILAMENT_DLL), FILAMENT_MODULE, argsForCreateInstance) as IRenderBase3d;

            return renderer;
        }

        private const string FILAMENT_UPDATER = @"Sketch.Render.RenderAssetUpdater";
        private static IRenderAssetUpdater _renderAssetUpdater;
        public static IRenderAssetUpdater GetRenderAssetUpdater()
        {
            if (_renderAssetUpdater == null)
            {
                _renderAssetUpdater = GetModule(Path.Combine(GetAssemblyFile().DirectoryName, FILAMENT_DLL), FILAMENT_UPDATER) as IRenderAssetUpdater;
 
            }
            return _renderAssetUpdater;
        }

        public static FileInfo GetAssemblyFile()
        {
            return GetAssemblyFile(typeof(Hook).Assembly);
        }
        private static FileInfo GetAssemblyFile(Assembly assembly)
        {
            // URI to file name (also under Mono, where the drive-less file:/// URI left a relative path).
            return new FileInfo(new Uri(assembly.CodeBase).LocalPath);

		}

        public static string GetWebBasePath()
        {
            return null;
        }

        /// <summary>
        /// Returns null when the file does not exist. A file that exists but fails to load lets the
        /// exception from LoadFrom propagate. The type name lookup is case-sensitive.
        /// </summary>
        /// <summary>
        /// Called by Ixrerio.Busi.ProjMerge on an estimate that holds a copy of another estimate's
        /// sketch (its SKETCHDOCUMENTS element), to move the sketch's group and item IDs onto the IDs
        /// that pasting that estimate's groupings and line items gave them (remapData: old group ID to
        /// the new group and its old-to-new item IDs), with parentGrpID as the new parent group and
        /// rootGrpCode the pasted root group's code. The tree holds no form of this remapping (neither
        /// the sketch module's IDocument nor Sketch.Busi has one, and the sketch XML's ID attributes are
        /// not written down here), so it is not supported: merging an estimate that has a sketch stops here.
        /// </summary>
        public static void FixGrpAndItemIDs(Core.Sys.XactDoc projDoc, Core.Sys.SysSortedList<int, ItemRemapData> remapData, int parentGrpID, string rootGrpCode)
        {
            throw new NotSupportedException("Moving a merged sketch onto new group and item IDs is not available.");
        }

        public static Object GetModule(string assemblyFileName, string typeName, object[] args = null)
        {
            if (GetModuleExtension != null)
            {
                return GetModuleExtension(assemblyFileName, typeName);
            }

            Object module = null;

            if (File.Exists(assemblyFileName))
            {
                module = Assembly.LoadFrom(assemblyFileName).CreateInstance(typeName, false, BindingFlags.Default, null, args, null, null);
            }
            else
            {
                module = null;
            }

            return module;
        }
    }
}
