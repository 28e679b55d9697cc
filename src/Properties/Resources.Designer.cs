namespace AlmeVo.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   Vrac uloenou instanci tdy ResourceManager použitou touto tdou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlmeVo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Pepisuje aktuln vlastnost CurrentUICulture vltu aktuln vltu
        ///   pro vyhledvn prostedk pomoc tto tdy pro pmo typovanou vltu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap HAVblink {
            get {
                object obj = ResourceManager.GetObject("HAVblink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap HAVoff {
            get {
                object obj = ResourceManager.GetObject("HAVoff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap HAVon {
            get {
                object obj = ResourceManager.GetObject("HAVon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TMAXoff {
            get {
                object obj = ResourceManager.GetObject("TMAXoff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TMAXon {
            get {
                object obj = ResourceManager.GetObject("TMAXon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TMINoff {
            get {
                object obj = ResourceManager.GetObject("TMINoff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TMINon {
            get {
                object obj = ResourceManager.GetObject("TMINon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VLOCKAblink {
            get {
                object obj = ResourceManager.GetObject("VLOCKAblink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VLOCKAoff {
            get {
                object obj = ResourceManager.GetObject("VLOCKAoff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Vyhledá lokalizovaný prostedek název typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VLOCKAon {
            get {
                object obj = ResourceManager.GetObject("VLOCKAon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
