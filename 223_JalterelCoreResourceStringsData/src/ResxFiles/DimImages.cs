// The generated strongly-typed class over ResxFiles/DimImages.resx (the dimension-control images, base64 strings).
// The tree lacks the resx and its images: it ships empty, so each lookup returns null.
namespace Jalterel.Core.ResourceStrings.Data.ResxFiles {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DimImages {
        
        /// <summary>
        /// This is created on the first read of ResourceManager and reused by every lookup after
        /// that. Nothing resets it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// This stays null until Culture is set. While it is null, each GetString call below
        /// resolves against the calling thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so no instance is needed. The internal constructor keeps code
        /// outside this assembly from creating one.
        /// </summary>
        internal DimImages() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The null check is not locked, so two threads reading at once may each build a
                // manager. The later assignment is the one kept.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name is the namespace plus the class name, and it is searched for
                    // in the assembly that contains this class.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalterel.Core.ResourceStrings.Data.ResxFiles.DimImages", typeof(DimImages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // The field is static, so setting this changes the culture for every later property
            // read on all threads. Setting null returns lookups to each thread's UI culture.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property below reads the string whose key equals the property name, using Culture.
        /// GetString returns null when no resource with that key is found for the culture or its
        /// fallbacks.
        /// </summary>
        public static string BayWinControl {
            get {
                return ResourceManager.GetString("BayWinControl", resourceCulture);
            }
        }
        
        public static string BoxDimControl {
            get {
                return ResourceManager.GetString("BoxDimControl", resourceCulture);
            }
        }
        
        public static string CircleDimControl {
            get {
                return ResourceManager.GetString("CircleDimControl", resourceCulture);
            }
        }
        
        public static string ClerestoryDimControl {
            get {
                return ResourceManager.GetString("ClerestoryDimControl", resourceCulture);
            }
        }
        
        public static string DormerDimControl {
            get {
                return ResourceManager.GetString("DormerDimControl", resourceCulture);
            }
        }
        
        public static string ElevationDimControl {
            get {
                return ResourceManager.GetString("ElevationDimControl", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys are matched exactly, case included. Renaming a property without renaming its
        /// resource entry makes it return null.
        /// </summary>
        public static string GaRoBoDimControl {
            get {
                return ResourceManager.GetString("GaRoBoDimControl", resourceCulture);
            }
        }
        
        public static string HiRoBoDimControl {
            get {
                return ResourceManager.GetString("HiRoBoDimControl", resourceCulture);
            }
        }
        
        public static string IsectCuDimControl {
            get {
                return ResourceManager.GetString("IsectCuDimControl", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unlike its neighbours, this key has no DimControl suffix. The property name and the key
        /// string must still stay identical.
        /// </summary>
        public static string LShapedRoom {
            get {
                return ResourceManager.GetString("LShapedRoom", resourceCulture);
            }
        }
        
        public static string PeakDimControl {
            get {
                return ResourceManager.GetString("PeakDimControl", resourceCulture);
            }
        }
        
        public static string SlCeilDimControl {
            get {
                return ResourceManager.GetString("SlCeilDimControl", resourceCulture);
            }
        }
        
        public static string StairwayDimControl {
            get {
                return ResourceManager.GetString("StairwayDimControl", resourceCulture);
            }
        }
        
        public static string TrapDimControl {
            get {
                return ResourceManager.GetString("TrapDimControl", resourceCulture);
            }
        }
        
        public static string TrayDimControl {
            get {
                return ResourceManager.GetString("TrayDimControl", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with the others, the value is looked up on every read and is not cached in this
        /// class. Only the ResourceManager keeps loaded resource sets.
        /// </summary>
        public static string TriDimControl {
            get {
                return ResourceManager.GetString("TriDimControl", resourceCulture);
            }
        }
    }
}
