namespace RalmeNo.Wrapper.Resource {
    /// <summary>
    ///   فئة مفتاح موارد مجموعة مفاتيح موارد مدارة من نوع سلسلة مخصصة إلخ.
    /// </summary>
    // تمت فئة هذه الفئة تلقائيًا بواسطة الفئة StronglyTypedResourceBuilder
    // بواسطة أداة مثل ResGen أو Visual Studio.
    // لإضافة أو إزالة عضو، قم بتحرير ملف .ResX ثم قم بإعادة تشغيل ResGen
    // باستخدام خيار /str أو أعد بناء مشروع VS الخاص بك.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class WrapperNintexWorkflowResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WrapperNintexWorkflowResource() {
        }
        
        /// <summary>
        ///   إرجاع مثيل ‫ResourceManager‬ ‫الذي تمت مخزنته مؤقتًا بواسطة هذه الفئة.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RalmeNo.Wrapper.Resource.Workflow.Nintex.WrapperNintexWorkflowResource", typeof(WrapperNintexWorkflowResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   تجاوز خاصية CurrentUICulture لموضوع مفتاح الموارد الحالية هذا، وذلك باستخدام
        ///   هذه الفئة ResourceManager.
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
        
        public static string UnSupportedOperator {
            get {
                return ResourceManager.GetString("UnSupportedOperator", resourceCulture);
            }
        }
        
        public static string UnSupportedSetting {
            get {
                return ResourceManager.GetString("UnSupportedSetting", resourceCulture);
            }
        }
        
        public static string Workflow_GetNintexAppFailed {
            get {
                return ResourceManager.GetString("Workflow_GetNintexAppFailed", resourceCulture);
            }
        }
        
        public static string Workflow_ImportNintexFailed {
            get {
                return ResourceManager.GetString("Workflow_ImportNintexFailed", resourceCulture);
            }
        }
        
        public static string Workflow_LegacyAuthenticationFailed {
            get {
                return ResourceManager.GetString("Workflow_LegacyAuthenticationFailed", resourceCulture);
            }
        }
        
        public static string Workflow_NintexReusableWorklfowNotAvailable {
            get {
                return ResourceManager.GetString("Workflow_NintexReusableWorklfowNotAvailable", resourceCulture);
            }
        }
        
        public static string Workflow_PublishNintexFailed {
            get {
                return ResourceManager.GetString("Workflow_PublishNintexFailed", resourceCulture);
            }
        }
        
        public static string Workflow_SharePoint2010WorkflowDeprecated {
            get {
                return ResourceManager.GetString("Workflow_SharePoint2010WorkflowDeprecated", resourceCulture);
            }
        }
    }
}
