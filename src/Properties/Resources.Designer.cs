using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Properties
{
    [DebuggerNonUserCode]
    [GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder" , "4.0.0.0" )]
    internal class Resources2
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources2()
        {
        }

        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if( object.ReferenceEquals( resourceMan , null ) )
                {
                    ResourceManager temp = new ResourceManager( "RENMETEC.Properties.Resources" , typeof( Resources2 ).Assembly );
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}
